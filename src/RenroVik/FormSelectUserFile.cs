using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;

namespace RenroVik
{
    public partial class FormSelectUserFile : Form
    {
        /// <summary>
        /// This is filled by GetUserFilename and must stay in step with listViewFiles rows for
        /// DoOK.
        /// </summary>
        String[] FileList;
        String SelectedFilename;

        public FormSelectUserFile()
        {
            InitializeComponent();
        }

        private void DoOK()
        {
            // Find the seleted item
            for (int I = 0; I < listViewFiles.Items.Count; I++)
            {
                if( listViewFiles.Items[I].Selected )
                {
                    // The list rows were added in FileList order, so a row index is also an index
                    // into FileList. If several rows are selected, the last one wins. If none is
                    // selected, SelectedFilename keeps its previous value.
                    SelectedFilename = FileList[I];
                }
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void DoCancel()
        {
            // Cancelling from the list reports "" to the caller of GetUserFilename.
            SelectedFilename = "";
			this.DialogResult = DialogResult.Cancel;
            this.Close();
        }



        private void btnOK_Click(object sender, EventArgs e)
        {
            DoOK();
        }

        private void FormSelectUserFile_KeyDown(object sender, KeyEventArgs e)
        {
		    // KeyPreview is set, so the form sees Enter and Escape even while the list has focus.
		    if (e.KeyCode == Keys.Enter) 
            {
				DoOK();
	        } 
            else if (e.KeyCode == Keys.Escape) 
            {
				DoCancel();
            }
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            DoCancel();
        }

        string GetIdentifierStringFromFname(string Path, string Prefix, string Suffix, String Filename)
        {
            // Remove stuff to get just the identifier
            int Index;
            string Identifier = Filename;
            // Only the first occurrence of each part is removed. For example,
            // "\Backup\BrataNia\LanveTra_ReceiveItems_42.sdf" gives "42".
            Index = Identifier.IndexOf(Path);
            
            if (Index >= 0)
            {
                Identifier = Identifier.Remove(Index, Path.Length);
            }

            Index = Identifier.IndexOf(Prefix);
            if (Index >= 0)
            {
                Identifier = Identifier.Remove(Index, Prefix.Length);
            }

            Index = Identifier.IndexOf(Suffix);
            if (Index >= 0)
            {
                Identifier = Identifier.Remove(Index, Suffix.Length);
            }
            return Identifier;
        }


        public string GetIdentifierFromFilename(String Filename, Defines.Func TheFunc )
        {
            string Prefix, Suffix;

            // This must match the suffix used in GetUserFilename so that identifiers strip the
            // same way.
            Suffix = ".sdf";
            // The prefix depends on the function, so identifiers are extracted with the same
            // prefix that was used to build the name.
            Prefix = GetPrefixByFunc(TheFunc);

            // This folder must match the one searched in GetUserFilename.
            return GetIdentifierStringFromFname(@"\Backup\BrataNia\", Prefix, Suffix, Filename);
        }

        string GetNewUserFilename(String Path, String Prefix, String Suffix, Defines.Func TheFunc)
        {
            FormGetString GetStringForm;
            String InputString;
            GetStringForm = new FormGetString();

            switch (TheFunc)
            {
                case Defines.Func.ReceiveItems:
                    GetStringForm.Title = "Enter Identifier";
                    GetStringForm.Message = "Enter or scan a number or some text to help you identify this 'Receive Items' file";
                    break;
                default:
                    GetStringForm.Message = "Error - Unknown Function";
                    break;
            }

            // Cancel returns "". In the duplicate loops "" never equals a listed path, so the loop
            // ends and the caller gets "".
            if (GetStringForm.ShowDialog() == DialogResult.Cancel) 
                { GetStringForm.Dispose(); return ""; }

            InputString = GetStringForm.TheString;

            // An empty entry still yields a usable name. For example, "" becomes
            // "\Backup\BrataNia\LanveTra_ReceiveItems_Default.sdf".
            if (InputString.Length == 0) InputString = "Default";
            GetStringForm.Dispose();

            // For example, input "123" gives "\Backup\BrataNia\LanveTra_ReceiveItems_123.sdf". This
            // must have the same form as the paths from Directory.GetFiles, or the duplicate check
            // below will not match.
            return String.Format("{0}{1}{2}{3}",Path, Prefix, InputString, Suffix);
        }
	
        string GetPrefixByFunc(Defines.Func TheFunc)
        {
            switch (TheFunc)
            {
                case Defines.Func.ReceiveItems:         return "LanveTra_ReceiveItems_";
                // An unknown function gets an empty prefix, so the file search matches every .sdf
                // file in the folder.
                default: return "";
            }
        }

        public string GetUserFilename(Defines.Func TheFunc)
        {
            String PreviousName, Filename, MessageString;
            FormQuestion QuestionForm;
            DialogResult Answer;
            Boolean Unique;
            String Prefix;
            String Suffix;

            Prefix = GetPrefixByFunc(TheFunc);
            Suffix = ".sdf";

            // Get list of files
            FileList = Directory.GetFiles(@"\Backup\BrataNia\", Prefix + "*" + Suffix);
            // Listed as \Backup\BrataNia\name, the form GetNewUserFilename builds and the identifier is stripped from.
            FileList = Array.ConvertAll(FileList, f => @"\Backup\BrataNia\" + Path.GetFileName(f));

            // Check whether any files exist
            if (FileList.Length == 0)
            {   // No files - so create new one
                // Get identifier from user
                Filename = GetNewUserFilename(@"\Backup\BrataNia\", Prefix, Suffix, TheFunc);
                // The returned path may not exist yet, so the caller must create or open it.
                return Filename; // Have to return FileName as we don't actually know whether it already exists or not, so need to CreateOrOpen
            }

            // There is only one file, so simply ask whether we should continue with that
            if (FileList.Length == 1)
            {
                PreviousName = GetIdentifierStringFromFname(@"\Backup\BrataNia\", Prefix, Suffix, FileList[0]);

                switch(TheFunc)
                {
                    case Defines.Func.ReceiveItems:
                        MessageString = "A Receive Items file exists with identifer \r\n\r\n" + PreviousName + "\r\n\r\nContinue with this file?\r\n(Select No to start a new one)";
                        break;
                    default:
                        MessageString = "Error - Unknown Function";
                        break;
                }
                QuestionForm = new FormQuestion(MessageString);
                Answer = QuestionForm.ShowDialog();
                QuestionForm.Dispose();

                // Any answer other than No continues with the single existing file.
                if (Answer == DialogResult.No)
                {

                    // Ask for a new name - and check it doesn't match an existing one
                    do
                    {
                
                        // Reset on every pass, so only the latest entry decides whether the loop
                        // repeats.
                        Unique = true;
                        Filename = GetNewUserFilename(@"\Backup\BrataNia\", Prefix, Suffix, TheFunc);
                        // Check there isn't a file with this name
                        for (int I = 0; I < FileList.Length; I++)
                        {
                            // This is an exact string comparison against the full paths that
                            // Directory.GetFiles returned.
                            if (FileList[I] == Filename)
                            {
                                // Need to open a different name
                                switch (TheFunc)
                                {
                                    case Defines.Func.ReceiveItems:
                                        MessageBox.Show("A file with this identifier already exists\r\nPlease enter a different name", "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                                        break;
                                    default:
                                        MessageString = "Error - Unknown Function";
                                        break;
                                }

                                Unique = false;
                            }
                        }
                    }
                    while (Unique == false);
                    return Filename;
                }
                else return FileList[0];
            }

            // Many files exist - so ask whether they want to add to one, or create a new one
            switch (TheFunc)
            {
                case Defines.Func.ReceiveItems:
                    MessageString = "Receive Items files exist\r\n\r\nAdd to an existing file?\r\n\r\n(Select No to start a new one)";
                    break;
                default:
                    MessageString = "Error - Unknown Function";
                    break;
            }

            QuestionForm = new FormQuestion(MessageString);
            Answer = QuestionForm.ShowDialog();
            QuestionForm.Dispose();

            // Any answer other than No goes on to the file list.
            if (Answer == DialogResult.No)
            {
                // Create a new one
				do
                {
                    Unique = true;
                    Filename = GetNewUserFilename(@"\Backup\BrataNia\", Prefix, Suffix, TheFunc);
                    // Check there isn't a file with this name
                    for (int I = 0; I < FileList.Length; I++)
                    {
                        if (FileList[I] == Filename)
                        {
                            // Need to open a different name
                            switch (TheFunc)
                            {
                                case Defines.Func.ReceiveItems:
                                    MessageBox.Show("A file with this identifier already exists\r\nPlease enter a different name", "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                                    break;
                                default:
                                    MessageString = "Error - Unknown Function";
                                    break;
                            }

                            Unique = false;
                        }
                    }
                }
                while (Unique == false);
                return Filename;
            }

            // Not adding to an exisitng one so need to ask which one
            for (int I = 0; I < FileList.Length; I++)
            {
                ListViewItem NewItem = new ListViewItem(GetIdentifierStringFromFname(@"\Backup\BrataNia\", Prefix, Suffix, FileList[I]));
                listViewFiles.Items.Add(NewItem);
            }

            // Select the first item
			listViewFiles.Focus();
            // At least two files exist at this point, so item 0 is always present.
            listViewFiles.Items[0].Selected = true;

            // This runs modally. SelectedFilename is set by DoOK or DoCancel before ShowDialog
            // returns.
            ShowDialog();

            return SelectedFilename;
        }


        private void btnCancel_Click_1(object sender, EventArgs e)
        {
            DoCancel();
        }


    }
}
