/*
 * Works on the SalesTransaction given to the constructor and keeps no totals of its own. Load
 * lists every payment method from the PLU file, and DisplayPayments passes the list to the
 * transaction and sets the four totals from it. DoPickMethod asks for an amount with
 * FormGetNumber, seeded with what the method already holds, and writes it back through
 * AddOrUpdateMOPRecord. DoCancel deletes the transaction's payment records before closing, so a
 * cancelled screen leaves none behind.
 */
using System;
using System.Windows.Forms;
using System.Data;

namespace PeldaLor
{
	/// <summary>
	/// Takes the payments for a sale: the payment methods with what is tendered by each, and the
	/// total, tendered, balance and change. Enter on a method asks its amount (zero removes it).
	/// F2 accepts: an invoice only once what is tendered covers the total, an order with any part
	/// payment. Esc drops the payments.
	/// </summary>
	public class FormPayment : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label labelTitle;
		private System.Windows.Forms.Button buttonClose;
		private System.Windows.Forms.ListView listViewMOP;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label labelTotal;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label labelTendered;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label labelBalance;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label labelChange;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button BtnOk;

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.buttonClose = new System.Windows.Forms.Button();
			this.labelTitle = new System.Windows.Forms.Label();
			this.listViewMOP = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.label1 = new System.Windows.Forms.Label();
			this.labelTotal = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.labelTendered = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.labelBalance = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.labelChange = new System.Windows.Forms.Label();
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
			this.labelTitle.Text = "Payment";
			// 
			// listViewMOP
			// 
			this.listViewMOP.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.listViewMOP.Location = new System.Drawing.Point(5, 30);
			this.listViewMOP.Name = "listViewMOP";
			this.listViewMOP.Size = new System.Drawing.Size(230, 150);
			this.listViewMOP.Columns.Add(this.columnHeader1);
			this.listViewMOP.Columns.Add(this.columnHeader2);
			this.listViewMOP.FullRowSelect = true;
			this.listViewMOP.View = System.Windows.Forms.View.Details;
			this.listViewMOP.TabIndex = 0;
			this.columnHeader1.Text = "Method";
			this.columnHeader1.Width = 120;
			this.columnHeader2.Text = "Amount";
			this.columnHeader2.Width = 100;
			this.columnHeader2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.label1.Location = new System.Drawing.Point(8, 186);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(100, 20);
			this.label1.Text = "Total";
			// 
			// labelTotal
			// 
			this.labelTotal.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.labelTotal.Location = new System.Drawing.Point(110, 186);
			this.labelTotal.Name = "labelTotal";
			this.labelTotal.Size = new System.Drawing.Size(125, 20);
			this.labelTotal.Text = "";
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.label2.Location = new System.Drawing.Point(8, 210);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(100, 20);
			this.label2.Text = "Tendered";
			// 
			// labelTendered
			// 
			this.labelTendered.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.labelTendered.Location = new System.Drawing.Point(110, 210);
			this.labelTendered.Name = "labelTendered";
			this.labelTendered.Size = new System.Drawing.Size(125, 20);
			this.labelTendered.Text = "";
			// 
			// label3
			// 
			this.label3.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.label3.Location = new System.Drawing.Point(8, 234);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(100, 20);
			this.label3.Text = "Balance";
			// 
			// labelBalance
			// 
			this.labelBalance.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.labelBalance.Location = new System.Drawing.Point(110, 234);
			this.labelBalance.Name = "labelBalance";
			this.labelBalance.Size = new System.Drawing.Size(125, 20);
			this.labelBalance.Text = "";
			// 
			// label4
			// 
			this.label4.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.label4.Location = new System.Drawing.Point(8, 258);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(100, 20);
			this.label4.Text = "Change";
			// 
			// labelChange
			// 
			this.labelChange.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.labelChange.Location = new System.Drawing.Point(110, 258);
			this.labelChange.Name = "labelChange";
			this.labelChange.Size = new System.Drawing.Size(125, 20);
			this.labelChange.Text = "";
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
			this.BtnOk.Text = "F2 - OK";
			this.BtnOk.TabStop = false;
			this.BtnOk.Click += new System.EventHandler(this.BtnOK_Click);
			// 
			// FormPayment
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.BackColor = System.Drawing.Color.LightBlue;
			this.ClientSize = new System.Drawing.Size(240, 320);
			this.ControlBox = false;
			this.Controls.Add(this.listViewMOP);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.labelTotal);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.labelTendered);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.labelBalance);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.labelChange);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.BtnOk);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormPayment";
			this.Text = "Payment";
			this.Load += new System.EventHandler(this.FormPayment_Load);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormPayment_KeyDown);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		private LanveTraDownloadCEDB FPLUFile;
		private string FReceiptNb;
		private Defines.Func TheFunc;
		private SalesTransaction FSalesTxn;

		public FormPayment(LanveTraDownloadCEDB PLUFile, string ReceiptNb, Defines.Func FuncType, ref SalesTransaction SalesTxn)
		{
			InitializeComponent();
			FPLUFile = PLUFile;
			FReceiptNb = ReceiptNb;
			TheFunc = FuncType;
			FSalesTxn = SalesTxn;
		}

		private void FormPayment_Load(object sender, EventArgs e)
		{
			DataSet Methods = new DataSet();
			labelTitle.Text = (TheFunc == Defines.Func.ItemSalesOrder) ? "Payment - Order " + FReceiptNb : "Payment " + FReceiptNb;
			// The loop needs a table named Results with a Name column. If no methods come back,
			// nothing can be selected and Enter then does nothing.
			FPLUFile.GetAllPaymentMethods(ref Methods);
			foreach (DataRow Row in Methods.Tables["Results"].Rows)
			{
				ListViewItem Item = new ListViewItem(Row["Name"].ToString());
				// An empty Amount cell is added so each row has both columns before
				// DisplayPayments runs.
				Item.SubItems.Add("");
				listViewMOP.Items.Add(Item);
			}
			if (listViewMOP.Items.Count > 0)
			{
				// The first method is preselected so Enter works at once; DoPickMethod acts only
				// on a selection.
				listViewMOP.Items[0].Selected = true;
				listViewMOP.Items[0].Focused = true;
			}
			DeviceSpecific.KeyboardAlphaModeOff();
			DisplayPayments();
			// The list is not shown yet, so it is made the active control rather than focused.
			this.ActiveControl = listViewMOP;
		}

		private void DisplayPayments()
		{
			FSalesTxn.FillMOPListViewWithMOPsUsed(ref listViewMOP);
			labelTotal.Text = FSalesTxn.GetTotalStr(true);
			labelTendered.Text = FSalesTxn.GetTotalTenderedStr(true);
			// Balance and change are shown as zero when not positive, so an underpaid sale shows
			// zero change and an overpaid one shows zero balance.
			labelBalance.Text = FSalesTxn.GetBalanceDecimal() > 0 ? FSalesTxn.GetBalanceStr(true) : CommonFuncs.PriceToTwoDecimalStr(0, true);
			labelChange.Text = FSalesTxn.GetChangeDecimal() > 0 ? FSalesTxn.GetChangeStr(true) : CommonFuncs.PriceToTwoDecimalStr(0, true);
		}

		/// <summary>
		/// Asks what is tendered by the chosen method, starting from what it holds now.
		/// </summary>
		private void DoPickMethod()
		{
			if (listViewMOP.SelectedIndices.Count == 0)
				return;
			string MOPName = listViewMOP.Items[listViewMOP.SelectedIndices[0]].Text;
			FormGetNumber frmGetNumber = new FormGetNumber();
			frmGetNumber.AllowNegative = false;
			frmGetNumber.Message = String.Format("\r\n\r\nBalance {0}\r\n\r\n{1} Amount:", FSalesTxn.GetBalanceStr(true), MOPName);
			// Seeded with the method's current amount, so OK without typing keeps it.
			frmGetNumber.TheDecimalValue = FSalesTxn.GetTenderedAmountByMOPName(MOPName);
			frmGetNumber.NumDecimalPlaces = 2;
			if (frmGetNumber.ShowDialog() == DialogResult.OK)
			{
				// Only an OK writes; a cancelled prompt leaves the method as it was, though the
				// display is still refreshed below.
				FSalesTxn.AddOrUpdateMOPRecord(FReceiptNb, MOPName, false, frmGetNumber.TheDecimalValue);
			}
			frmGetNumber.Dispose();
			DeviceSpecific.KeyboardAlphaModeOff();
			DisplayPayments();
			listViewMOP.Focus();
		}

		private void DoOK()
		{
			// Only an invoice must be covered; an order closes with any balance, even with nothing
			// tendered.
			if (TheFunc == Defines.Func.ItemSalesInvoice && FSalesTxn.GetBalanceDecimal() > 0)
			{
				MessageBox.Show("The amount tendered does not cover the total", "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
				listViewMOP.Focus();
				return;
			}
			DialogResult = DialogResult.OK;
			this.Close();
		}

		private void DoCancel()
		{
			// This runs before DialogResult is set, whether the form is left by Esc, the Cancel
			// button or X.
			FSalesTxn.DeleteAllTxnMOPRecs();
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
		/// KeyPreview is on: Enter picks the chosen method, F2 accepts, Escape cancels.
		/// </summary>
		private void FormPayment_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
			{
				// Marked handled so Enter, seen here first through KeyPreview, does not also act
				// on the list view.
				e.Handled = true;
				DoPickMethod();
			}
			else if (e.KeyCode == Keys.F2)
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
