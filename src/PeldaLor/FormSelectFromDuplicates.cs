/*
 * A list is built from the download's item records, and the record the user chose is read again
 * when the dialog closes. Load calls ReadItemRecord for indexes 0 up to NbFound - 1; each read
 * makes that record current and exposes its barcode, number and description through the CurrItem
 * properties. Closed reads the selected index once more, so the download is left on that record
 * rather than on the last one Load read.
 */
using System;
using System.Windows.Forms;

namespace PeldaLor
{
	/// <summary>
	/// Lists the items the last search found (barcode, number, description) and leaves the chosen
	/// one as the download's current item. It is left current whichever way the dialog closes, the
	/// first one when none was chosen, since the callers go on with the current item.
	/// </summary>
	public class FormSelectFromDuplicates : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label labelTitle;
		private System.Windows.Forms.Button buttonClose;
		private System.Windows.Forms.Label labelMessage;
		private System.Windows.Forms.ListView listViewItems;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button BtnOk;

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.buttonClose = new System.Windows.Forms.Button();
			this.labelTitle = new System.Windows.Forms.Label();
			this.labelMessage = new System.Windows.Forms.Label();
			this.listViewItems = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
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
			this.labelTitle.Text = "Choose Item";
			// 
			// labelMessage
			// 
			this.labelMessage.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.labelMessage.Location = new System.Drawing.Point(8, 28);
			this.labelMessage.Name = "labelMessage";
			this.labelMessage.Size = new System.Drawing.Size(227, 20);
			this.labelMessage.Text = "Several items have this barcode:";
			// 
			// listViewItems
			// 
			this.listViewItems.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.listViewItems.Location = new System.Drawing.Point(5, 50);
			this.listViewItems.Name = "listViewItems";
			this.listViewItems.Size = new System.Drawing.Size(230, 230);
			this.listViewItems.Columns.Add(this.columnHeader1);
			this.listViewItems.Columns.Add(this.columnHeader2);
			this.listViewItems.Columns.Add(this.columnHeader3);
			this.listViewItems.FullRowSelect = true;
			this.listViewItems.View = System.Windows.Forms.View.Details;
			this.listViewItems.TabIndex = 0;
			this.columnHeader1.Text = "Barcode";
			this.columnHeader1.Width = 70;
			this.columnHeader2.Text = "Number";
			this.columnHeader2.Width = 60;
			this.columnHeader3.Text = "Description";
			this.columnHeader3.Width = 96;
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
			// FormSelectFromDuplicates
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.BackColor = System.Drawing.Color.Khaki;
			this.ClientSize = new System.Drawing.Size(240, 320);
			this.ControlBox = false;
			this.Controls.Add(this.labelMessage);
			this.Controls.Add(this.listViewItems);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.BtnOk);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormSelectFromDuplicates";
			this.Text = "Choose Item";
			this.Closed += new System.EventHandler(this.FormSelectFromDuplicates_Closed);
			this.Load += new System.EventHandler(this.FormSelectFromDuplicates_Load);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormSelectFromDuplicates_KeyDown);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Owned by the caller; this dialog only moves its current record.
		/// </summary>
		private LanveTraDownloadCEDB FPLUFile;
		private int FNbFound;

		public FormSelectFromDuplicates(LanveTraDownloadCEDB PLUFile, int NbFound)
		{
			InitializeComponent();
			FPLUFile = PLUFile;
			FNbFound = NbFound;
		}

		private void FormSelectFromDuplicates_Load(object sender, EventArgs e)
		{
			// The loop stops at the first failed read, so the list can hold fewer than NbFound
			// rows.
			for (int i = 0; i < FNbFound; i++)
			{
				if (!FPLUFile.ReadItemRecord(i))
					break;
				ListViewItem Item = new ListViewItem(FPLUFile.CurrItemBarcode);
				Item.SubItems.Add(FPLUFile.CurrItemNumber);
				Item.SubItems.Add(FPLUFile.CurrItemDescription);
				listViewItems.Items.Add(Item);
			}
			if (listViewItems.Items.Count > 0)
			{
				// The first row is preselected so that Enter with no movement takes it.
				listViewItems.Items[0].Selected = true;
				listViewItems.Items[0].Focused = true;
			}
			listViewItems.Focus();
		}

		private void FormSelectFromDuplicates_Closed(object sender, EventArgs e)
		{
			// For example, with the third row selected SelectedIndices[0] is 2, so record 2 is
			// read; with nothing selected, record 0 is read.
			int Chosen = (listViewItems.SelectedIndices.Count > 0) ? listViewItems.SelectedIndices[0] : 0;
			// This read must come after Load's loop, which leaves the last record it read current.
			FPLUFile.ReadItemRecord(Chosen);
		}

		private void DoOK()
		{
			DialogResult = DialogResult.OK;
			this.Close();
		}

		private void DoCancel()
		{
			DialogResult = DialogResult.Cancel;
			this.Close();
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
		private void FormSelectFromDuplicates_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
			{
				DoOK();
			}
			else if (e.KeyCode == Keys.Escape)
			{
				DoCancel();
			}
		}
	}
}
