/*
 * The dialog takes a transaction identifier, either keyed, scanned or picked from those already
 * stored in the upload file. A caller constructs it with a function type, which only chooses the
 * title, and then calls GetIdentifier. GetIdentifier fills the list, shows the dialog modally,
 * returns the trimmed text and disposes the form. The scanner is enabled only while the text box
 * has focus, and DoOK and DoCancel turn it off before closing.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;

namespace PeldaLor
{
	/// <summary>
	/// Chooses the transaction identifier that scans are saved under: one already used in the upload
	/// file (picked from the list) or a new one keyed or scanned, at most 30 characters.
	/// </summary>
	public class FormSelectTransactionIdentifier : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label labelTitle;
		private System.Windows.Forms.Button buttonClose;
		private System.Windows.Forms.TextBox textBoxIdentifier;
		private System.Windows.Forms.Label labelMessage;
		private System.Windows.Forms.ListBox listBoxUsed;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button BtnOk;

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.buttonClose = new System.Windows.Forms.Button();
			this.labelTitle = new System.Windows.Forms.Label();
			this.textBoxIdentifier = new System.Windows.Forms.TextBox();
			this.labelMessage = new System.Windows.Forms.Label();
			this.listBoxUsed = new System.Windows.Forms.ListBox();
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
			this.labelTitle.Text = "Identifier";
			// 
			// textBoxIdentifier
			// 
			this.textBoxIdentifier.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
			this.textBoxIdentifier.Location = new System.Drawing.Point(5, 30);
			this.textBoxIdentifier.Name = "textBoxIdentifier";
			this.textBoxIdentifier.Size = new System.Drawing.Size(232, 29);
			this.textBoxIdentifier.MaxLength = 30;
			this.textBoxIdentifier.TabIndex = 0;
			this.textBoxIdentifier.GotFocus += new System.EventHandler(this.textBoxIdentifier_GotFocus);
			this.textBoxIdentifier.LostFocus += new System.EventHandler(this.textBoxIdentifier_LostFocus);
			// 
			// labelMessage
			// 
			this.labelMessage.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
			this.labelMessage.Location = new System.Drawing.Point(8, 62);
			this.labelMessage.Name = "labelMessage";
			this.labelMessage.Size = new System.Drawing.Size(227, 36);
			this.labelMessage.Text = "Scan or key an identifier, or pick one used before:";
			// 
			// listBoxUsed
			// 
			this.listBoxUsed.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
			this.listBoxUsed.Location = new System.Drawing.Point(5, 100);
			this.listBoxUsed.Name = "listBoxUsed";
			this.listBoxUsed.Size = new System.Drawing.Size(230, 180);
			this.listBoxUsed.TabIndex = 1;
			this.listBoxUsed.SelectedIndexChanged += new System.EventHandler(this.listBoxUsed_SelectedIndexChanged);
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
			// FormSelectTransactionIdentifier
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.BackColor = System.Drawing.Color.Khaki;
			this.ClientSize = new System.Drawing.Size(240, 320);
			this.ControlBox = false;
			this.Controls.Add(this.textBoxIdentifier);
			this.Controls.Add(this.labelMessage);
			this.Controls.Add(this.listBoxUsed);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.BtnOk);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormSelectTransactionIdentifier";
			this.Text = "Identifier";
			this.Load += new System.EventHandler(this.FormSelectTransactionIdentifier_Load);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormSelectTransactionIdentifier_KeyDown);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Only Stocktake, Labels and AdjustInventory change the title; any other value keeps
		/// "Identifier".
		/// </summary>
		private Defines.Func TheFunc;

		public FormSelectTransactionIdentifier(Defines.Func FuncType)
		{
			InitializeComponent();
			TheFunc = FuncType;
		}

		/// <summary>
		/// Shows the dialog. False when it is cancelled; Identifier is then empty.
		/// </summary>
		public bool GetIdentifier(LanveTraUploadCEDB UserFile, LanveTraDownloadCEDB PLUFile, out string Identifier)
		{
			List<string> UsedTxnIDs;
			// The list is filled before ShowDialog, so the used identifiers are there when the
			// form loads.
			UserFile.GetUsedTxnIDs(out UsedTxnIDs);
			foreach (string UsedTxnID in UsedTxnIDs)
			{
				listBoxUsed.Items.Add(UsedTxnID);
			}

			bool Chosen = (ShowDialog() == DialogResult.OK);
			// The text is read after the dialog closes but before Dispose below.
			Identifier = Chosen ? textBoxIdentifier.Text : "";
			// The form disposes itself, so each instance serves a single call.
			Dispose();
			return Chosen;
		}

		private void FormSelectTransactionIdentifier_Load(object sender, EventArgs e)
		{
			switch (TheFunc)
			{
				case Defines.Func.Stocktake:
					labelTitle.Text = "Count - Identifier";
					break;
				case Defines.Func.Labels:
					labelTitle.Text = "Labels - Identifier";
					break;
				case Defines.Func.AdjustInventory:
					labelTitle.Text = "Adjust Inv. - Identifier";
					break;
			}
			// The keypad starts in numeric mode.
			DeviceSpecific.KeyboardAlphaModeOff();
			textBoxIdentifier.Text = "";
			textBoxIdentifier.Focus();
		}

		private void DoEnableScanner()
		{
			// Removing before adding keeps a single handler when the box gains focus more than
			// once. Removing a handler that is not attached does nothing.
			BLLaserScannerMDA.Scanned -= new BLLaserScannerMDA.LaserEventHandler(BLLaserScannerMDA_Scanned);
			BLLaserScannerMDA.Scanned += new BLLaserScannerMDA.LaserEventHandler(BLLaserScannerMDA_Scanned);
			BLLaserScannerMDA.ScannerEnable();
		}

		private void DoDisableScanner()
		{
			BLLaserScannerMDA.ScannerDisable();
			BLLaserScannerMDA.Scanned -= new BLLaserScannerMDA.LaserEventHandler(BLLaserScannerMDA_Scanned);
		}

		/// <summary>
		/// An empty identifier is not taken; the dialog stays open.
		/// </summary>
		private void DoOK()
		{
			// Whitespace such as "   " trims to length 0, so the dialog stays open and focus
			// returns to the box.
			if (textBoxIdentifier.Text.Trim().Length == 0)
			{
				textBoxIdentifier.Focus();
				return;
			}
			// The trimmed text is what GetIdentifier returns.
			textBoxIdentifier.Text = textBoxIdentifier.Text.Trim();
			DoDisableScanner();
			DialogResult = DialogResult.OK;
			this.Close();
		}

		private void DoCancel()
		{
			DoDisableScanner();
			DialogResult = DialogResult.Cancel;
			this.Close();
		}

		/// <summary>
		/// Picking a used identifier puts it in the box, where Enter takes it.
		/// </summary>
		private void listBoxUsed_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (listBoxUsed.SelectedIndex >= 0)
			{
				// Enter then takes it through DoOK like keyed text.
				textBoxIdentifier.Text = listBoxUsed.SelectedItem.ToString();
			}
		}

		private void textBoxIdentifier_GotFocus(object sender, EventArgs e)
		{
			DoEnableScanner();
		}

		/// <summary>
		/// For example, when the list takes focus, scanning is off until the box has focus again.
		/// </summary>
		private void textBoxIdentifier_LostFocus(object sender, EventArgs e)
		{
			DoDisableScanner();
		}

		/// <summary>
		/// A scan replaces the text and confirms the dialog at once.
		/// </summary>
		void BLLaserScannerMDA_Scanned(string BarcodeStr, string Symbology)
		{
			// MaxLength does not limit text set in code, so the scan is cut here: a 35-character
			// barcode keeps its first 30 characters.
			textBoxIdentifier.Text = BarcodeStr.Length > textBoxIdentifier.MaxLength ? BarcodeStr.Substring(0, textBoxIdentifier.MaxLength) : BarcodeStr;
			DoOK();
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
		private void FormSelectTransactionIdentifier_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
			{
				DoOK();
			}
			else if (e.KeyCode == Keys.Escape)
			{
				DoCancel();
			}
			else if (e.KeyCode == Keys.Down && listBoxUsed.SelectedIndex < listBoxUsed.Items.Count - 1)
			{
				// Up and Down pick from the used identifiers while the box keeps the focus.
				listBoxUsed.SelectedIndex++;
				e.Handled = true;
			}
			else if (e.KeyCode == Keys.Up && listBoxUsed.SelectedIndex > 0)
			{
				listBoxUsed.SelectedIndex--;
				e.Handled = true;
			}
		}
	}
}
