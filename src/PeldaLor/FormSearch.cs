/*
 * Every search screen shares one base form that opens the download database when it loads and
 * closes it when the form closes. DoSearch passes the subclass's TableName and FieldNames to
 * GenericSearch and lists each row of the "Results" table through RowText, in row order. DoOK
 * either searches again or takes the row at the list's selected index, sets SearchResultGuid from
 * its UID and hands the row to ReadResults. The four subclasses only override these hooks; the
 * jobs and tax-code searches also expose extra result fields.
 */
using System;
using System.Windows.Forms;
using System.Data;

namespace PeldaLor
{
	/// <summary>
	/// The search screen that the four searches over the download database share: the text keyed is
	/// looked for (LanveTraDownloadCEDB.GenericSearch) in the table's fields, Up and Down choose a
	/// row, and Enter searches again when the text has changed, else takes the chosen row. OK is
	/// returned only with a row chosen. Each search names its table and fields, how a row is shown,
	/// and reads its results from the chosen row.
	/// </summary>
	public class FormSearch : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label labelTitle;
		private System.Windows.Forms.Button buttonClose;
		private System.Windows.Forms.TextBox textBoxSearch;
		private System.Windows.Forms.Label labelMessage;
		private System.Windows.Forms.ListBox listBoxResults;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button BtnOk;

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.buttonClose = new System.Windows.Forms.Button();
			this.labelTitle = new System.Windows.Forms.Label();
			this.textBoxSearch = new System.Windows.Forms.TextBox();
			this.labelMessage = new System.Windows.Forms.Label();
			this.listBoxResults = new System.Windows.Forms.ListBox();
			this.btnCancel = new System.Windows.Forms.Button();
			this.BtnOk = new System.Windows.Forms.Button();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.SystemColors.Highlight;
			this.panel1.Controls.Add(this.buttonClose);
			this.panel1.Controls.Add(this.labelTitle);
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(240, 24);
			// 
			// buttonClose
			// 
			this.buttonClose.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.buttonClose.Location = new System.Drawing.Point(218, 2);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Size = new System.Drawing.Size(21, 20);
			this.buttonClose.TabStop = false;
			this.buttonClose.Text = "X";
			this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
			// 
			// labelTitle
			// 
			this.labelTitle.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
			this.labelTitle.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.labelTitle.Location = new System.Drawing.Point(4, 4);
			this.labelTitle.Name = "labelTitle";
			this.labelTitle.Size = new System.Drawing.Size(208, 16);
			this.labelTitle.Text = "Search";
			// 
			// textBoxSearch
			// 
			this.textBoxSearch.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
			this.textBoxSearch.Location = new System.Drawing.Point(5, 30);
			this.textBoxSearch.Name = "textBoxSearch";
			this.textBoxSearch.Size = new System.Drawing.Size(232, 29);
			this.textBoxSearch.MaxLength = 30;
			this.textBoxSearch.TabIndex = 0;
			this.textBoxSearch.TextChanged += new System.EventHandler(this.textBoxSearch_TextChanged);
			// 
			// labelMessage
			// 
			this.labelMessage.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
			this.labelMessage.Location = new System.Drawing.Point(8, 62);
			this.labelMessage.Name = "labelMessage";
			this.labelMessage.Size = new System.Drawing.Size(227, 20);
			this.labelMessage.Text = "Key some text and press Ent";
			// 
			// listBoxResults
			// 
			this.listBoxResults.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.listBoxResults.Location = new System.Drawing.Point(5, 84);
			this.listBoxResults.Name = "listBoxResults";
			this.listBoxResults.Size = new System.Drawing.Size(230, 196);
			this.listBoxResults.TabIndex = 1;
			// 
			// btnCancel
			// 
			this.btnCancel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.btnCancel.Location = new System.Drawing.Point(4, 285);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(109, 32);
			this.btnCancel.Text = "Esc - Cancel";
			this.btnCancel.TabStop = false;
			this.btnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
			// 
			// BtnOk
			// 
			this.BtnOk.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.BtnOk.Location = new System.Drawing.Point(129, 285);
			this.BtnOk.Name = "BtnOk";
			this.BtnOk.Size = new System.Drawing.Size(109, 32);
			this.BtnOk.Text = "Ent - OK";
			this.BtnOk.TabStop = false;
			this.BtnOk.Click += new System.EventHandler(this.BtnOK_Click);
			// 
			// FormSearch
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.BackColor = System.Drawing.Color.Khaki;
			this.ClientSize = new System.Drawing.Size(240, 320);
			this.ControlBox = false;
			this.Controls.Add(this.textBoxSearch);
			this.Controls.Add(this.labelMessage);
			this.Controls.Add(this.listBoxResults);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.BtnOk);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormSearch";
			this.Text = "Search";
			this.Closed += new System.EventHandler(this.FormSearch_Closed);
			this.Load += new System.EventHandler(this.FormSearch_Load);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormSearch_KeyDown);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Applied only in FormSearch_Load, so it must be set before the form is shown.
		/// </summary>
		private bool FDefaultNumeric = true;
		/// <summary>
		/// Null until the first search, so it never equals the box's text at first: after Load sets
		/// the text to "", Enter compares null with "" and searches rather than taking a row.
		/// </summary>
		private string FSearchedText = null;
		/// <summary>
		/// Filled by reference by GenericSearch. Its "Results" rows line up with the list's items
		/// by index, which DoOK relies on.
		/// </summary>
		private DataSet FResults = new DataSet();
		/// <summary>
		/// Each form instance has its own connection, opened in Load and closed in Closed.
		/// </summary>
		private LanveTraDownloadCEDB FDownload = new LanveTraDownloadCEDB(@"\Backup\BLData\", "LanveTra_Download.sdf", "barcode");
		/// <summary>
		/// While false, DoSearch leaves the list empty, so every Enter only repeats the search.
		/// </summary>
		private bool FDownloadOpen = false;
		/// <summary>
		/// Set by DoOK just before ReadResults, so subclasses can read it there or after OK.
		/// </summary>
		protected DataRow ChosenRow;

		/// <summary>
		/// Stays Guid.Empty unless the dialog ends with OK.
		/// </summary>
		public Guid SearchResultGuid = Guid.Empty;

		public FormSearch()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The keypad's mode at open: numeric when true, letters when false, as in FormGetString.
		/// </summary>
		public bool DefaultNumeric
		{
			get { return FDefaultNumeric; }
			set { FDefaultNumeric = value; }
		}

		/// <summary>
		/// Hooks the subclasses override; the base returns empty values and a search that does not
		/// run on each key press.
		/// </summary>
		protected virtual string TableName { get { return ""; } }
		protected virtual string[] FieldNames { get { return new string[0]; } }
		protected virtual bool SearchOnKeyPress { get { return false; } }

		protected virtual string RowText(DataRow Row)
		{
			return "";
		}

		protected virtual void ReadResults(DataRow Row)
		{
		}

		/// <summary>
		/// The keypad mode is set before the text box takes focus.
		/// </summary>
		private void FormSearch_Load(object sender, EventArgs e)
		{
			if (FDefaultNumeric)
			{
				DeviceSpecific.KeyboardAlphaModeOff();
			}
			else
			{
				DeviceSpecific.KeyboardAlphaModeOn();
			}
			// Opened once for the searches this screen makes, one a key press with SearchOnKeyPress.
			FDownloadOpen = FDownload.Open();
			textBoxSearch.Text = "";
			textBoxSearch.Focus();
		}

		private void FormSearch_Closed(object sender, EventArgs e)
		{
			FDownload.Close();
		}

		private void DoSearch()
		{
			// Cleared first, so a failed search or a closed database leaves the list empty, and
			// DoOK then searches again instead of taking a row.
			listBoxResults.Items.Clear();
			// Recorded before the open check, so DoOK sees the text as searched even when the
			// database could not be opened.
			FSearchedText = textBoxSearch.Text;
			if (!FDownloadOpen)
				return;
			if (FDownload.GenericSearch(FSearchedText, TableName, FieldNames, ref FResults))
			{
				foreach (DataRow Row in FResults.Tables["Results"].Rows)
				{
					listBoxResults.Items.Add(RowText(Row));
				}
				// The first row is preselected, so Enter straight after a search takes it.
				listBoxResults.SelectedIndex = 0;
				labelMessage.Text = "Up/Down to choose, Ent to take";
			}
			else
			{
				// GenericSearch drops the DataSet when the search fails.
				if (FResults == null)
					FResults = new DataSet();
				labelMessage.Text = "Nothing found";
			}
		}

		private void DoOK()
		{
			// For example, after searching "smi" and then keying "smit", the texts differ and
			// Enter searches again without closing; only a second Enter takes the row.
			if (FSearchedText != textBoxSearch.Text || listBoxResults.Items.Count == 0)
			{
				DoSearch();
				return;
			}
			// The selected index picks the matching row, since DoSearch added one list item per
			// row in order.
			ChosenRow = FResults.Tables["Results"].Rows[listBoxResults.SelectedIndex];
			// The Results rows must carry a UID column holding a Guid, or this cast throws.
			SearchResultGuid = (Guid)ChosenRow["UID"];
			ReadResults(ChosenRow);
			DialogResult = DialogResult.OK;
			this.Close();
		}

		private void DoCancel()
		{
			DialogResult = DialogResult.Cancel;
			this.Close();
		}

		/// <summary>
		/// When SearchOnKeyPress is true, FSearchedText keeps up with every change, so Enter takes
		/// the chosen row at once.
		/// </summary>
		private void textBoxSearch_TextChanged(object sender, EventArgs e)
		{
			if (SearchOnKeyPress)
			{
				DoSearch();
			}
		}

		private void BtnOK_Click(object sender, EventArgs e)
		{
			DoOK();
		}

		private void BtnCancel_Click(object sender, EventArgs e)
		{
			DoCancel();
		}

		private void buttonClose_Click(object sender, EventArgs e)
		{
			DoCancel();
		}

		/// <summary>
		/// KeyPreview is on, so Enter and Escape work whichever control has focus.
		/// </summary>
		private void FormSearch_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
			{
				DoOK();
			}
			else if (e.KeyCode == Keys.Escape)
			{
				DoCancel();
			}
			else if (e.KeyCode == Keys.Down && listBoxResults.SelectedIndex < listBoxResults.Items.Count - 1)
			{
				listBoxResults.SelectedIndex++;
				e.Handled = true;
			}
			else if (e.KeyCode == Keys.Up && listBoxResults.SelectedIndex > 0)
			{
				listBoxResults.SelectedIndex--;
				e.Handled = true;
			}
		}
	}
}

namespace PeldaLor
{
	/// <summary>
	/// Searches first name, last name and card ID, and shows each row as first and last name.
	/// </summary>
	public class FormSearchEmployees : FormSearch
	{
		protected override string TableName { get { return "TblEmployees"; } }
		protected override string[] FieldNames { get { return new string[] { "FirstName", "LastName", "CardID" }; } }

		protected override string RowText(DataRow Row)
		{
			return Row["FirstName"].ToString() + " " + Row["LastName"].ToString();
		}
	}

	/// <summary>
	/// With Options' "Search after every key press" set, each key searches again.
	/// </summary>
	public class FormSearchCustomers : FormSearch
	{
		/// <summary>
		/// Read once, when the form is constructed; it is true when the setting is absent.
		/// </summary>
		private bool FAutoSearch = new BLXMLIniFile(@"\Backup\BLData\", "PeldaLor").GetSetting("General", "AutoSearch", true);

		protected override string TableName { get { return "TblCustomers"; } }
		protected override string[] FieldNames { get { return new string[] { "CompanyName", "FirstName", "LastName", "CardID" }; } }
		protected override bool SearchOnKeyPress { get { return FAutoSearch; } }

		protected override string RowText(DataRow Row)
		{
			// Individuals are named by first and last name, companies by their name.
			if ((bool)Row["IsIndividual"])
				return Row["FirstName"].ToString() + " " + Row["LastName"].ToString();
			return Row["CompanyName"].ToString();
		}
	}

	public class FormSearchJobs : FormSearch
	{
		/// <summary>
		/// Filled only when OK is chosen; it stays "" on cancel.
		/// </summary>
		public string SearchResultNumber = "";

		protected override string TableName { get { return "TblJobs"; } }
		protected override string[] FieldNames { get { return new string[] { "Number", "Name" }; } }

		protected override string RowText(DataRow Row)
		{
			return Row["Number"].ToString() + " " + Row["Name"].ToString();
		}

		protected override void ReadResults(DataRow Row)
		{
			SearchResultNumber = Row["Number"].ToString();
		}
	}

	public class FormSearchTaxCodes : FormSearch
	{
		public string SearchResultCode = "";
		public decimal SearchResultRate = 0;

		protected override string TableName { get { return "TblTaxCodes"; } }
		protected override string[] FieldNames { get { return new string[] { "Code", "Description" }; } }

		protected override string RowText(DataRow Row)
		{
			// For example, Code "T1" with Rate 10 and IsRateNegative true shows "T1", then
			// PercentToStr(-10), then the description.
			return Row["Code"].ToString() + " " + CommonFuncs.PercentToStr(Rate(Row)) + " " + Row["Description"].ToString();
		}

		/// <summary>
		/// The stored rate is unsigned; IsRateNegative gives its sign, as GetTaxCodeAndRate reads it.
		/// </summary>
		private static decimal Rate(DataRow Row)
		{
			// For example, Rate 5 with IsRateNegative true gives -5, and with false gives 5.
			return (bool)Row["IsRateNegative"] ? -(decimal)Row["Rate"] : (decimal)Row["Rate"];
		}

		protected override void ReadResults(DataRow Row)
		{
			SearchResultCode = Row["Code"].ToString();
			SearchResultRate = Rate(Row);
		}
	}
}
