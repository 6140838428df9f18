/*
 * Opens the download and sales databases from the backup data folder when the form loads and keeps
 * both open until the Closed handler closes them. FSale holds the one sale on screen. Each
 * navigation handler reads a sale into it by reference, and DisplaySale then rebuilds every label
 * and the line list from it, taking names from the download database. The arrow keys and F2 run
 * the same handlers as the buttons. If the sales file is missing, a database fails to open, or the
 * count is zero, Load shows a message where needed and closes the form before anything is
 * displayed.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace PeldaLor
{
	/// <summary>
	/// Shows the sales saved in LanveTra_Sales.sdf one at a time, the last first: type, invoice
	/// number, date, customer, employee, lines, freight, total and payments. Up and Down step to the
	/// previous and next sale, Left and Right to the first and last. With the Bluetooth printer set,
	/// F2 reprints the shown sale as a duplicate receipt, through FormItemSales' receipt code.
	/// </summary>
	public class FormViewSales : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label labelTitle;
		private System.Windows.Forms.Button buttonClose;
		private System.Windows.Forms.Label labelType;
		private System.Windows.Forms.Label labelInvoiceNb;
		private System.Windows.Forms.Label labelDate;
		private System.Windows.Forms.Label labelCustomer;
		private System.Windows.Forms.Label labelEmployee;
		private System.Windows.Forms.ListView listViewLines;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.Label labelFreight;
		private System.Windows.Forms.Label labelTotal;
		private System.Windows.Forms.Label labelPayments;
		private System.Windows.Forms.Label labelRecCount;
		private System.Windows.Forms.Button buttonFirst;
		private System.Windows.Forms.Button buttonPrev;
		private System.Windows.Forms.Button buttonNext;
		private System.Windows.Forms.Button buttonLast;
		private System.Windows.Forms.Button buttonPrint;

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.buttonClose = new System.Windows.Forms.Button();
			this.labelTitle = new System.Windows.Forms.Label();
			this.labelType = new System.Windows.Forms.Label();
			this.labelInvoiceNb = new System.Windows.Forms.Label();
			this.labelDate = new System.Windows.Forms.Label();
			this.labelCustomer = new System.Windows.Forms.Label();
			this.labelEmployee = new System.Windows.Forms.Label();
			this.listViewLines = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.labelFreight = new System.Windows.Forms.Label();
			this.labelTotal = new System.Windows.Forms.Label();
			this.labelPayments = new System.Windows.Forms.Label();
			this.labelRecCount = new System.Windows.Forms.Label();
			this.buttonFirst = new System.Windows.Forms.Button();
			this.buttonPrev = new System.Windows.Forms.Button();
			this.buttonNext = new System.Windows.Forms.Button();
			this.buttonLast = new System.Windows.Forms.Button();
			this.buttonPrint = new System.Windows.Forms.Button();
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
			this.labelTitle.Text = "View Sales";
			// 
			// labelType
			// 
			this.labelType.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.labelType.Location = new System.Drawing.Point(4, 27);
			this.labelType.Name = "labelType";
			this.labelType.Size = new System.Drawing.Size(120, 18);
			this.labelType.Text = "";
			// 
			// labelInvoiceNb
			// 
			this.labelInvoiceNb.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.labelInvoiceNb.Location = new System.Drawing.Point(124, 27);
			this.labelInvoiceNb.Name = "labelInvoiceNb";
			this.labelInvoiceNb.Size = new System.Drawing.Size(112, 18);
			this.labelInvoiceNb.Text = "";
			// 
			// labelDate
			// 
			this.labelDate.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.labelDate.Location = new System.Drawing.Point(4, 45);
			this.labelDate.Name = "labelDate";
			this.labelDate.Size = new System.Drawing.Size(232, 18);
			this.labelDate.Text = "";
			// 
			// labelCustomer
			// 
			this.labelCustomer.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.labelCustomer.Location = new System.Drawing.Point(4, 63);
			this.labelCustomer.Name = "labelCustomer";
			this.labelCustomer.Size = new System.Drawing.Size(232, 18);
			this.labelCustomer.Text = "";
			// 
			// labelEmployee
			// 
			this.labelEmployee.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.labelEmployee.Location = new System.Drawing.Point(4, 81);
			this.labelEmployee.Name = "labelEmployee";
			this.labelEmployee.Size = new System.Drawing.Size(232, 18);
			this.labelEmployee.Text = "";
			// 
			// listViewLines
			// 
			this.listViewLines.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
			this.listViewLines.Location = new System.Drawing.Point(4, 101);
			this.listViewLines.Name = "listViewLines";
			this.listViewLines.Size = new System.Drawing.Size(232, 110);
			this.listViewLines.Columns.Add(this.columnHeader1);
			this.listViewLines.Columns.Add(this.columnHeader2);
			this.listViewLines.Columns.Add(this.columnHeader3);
			this.listViewLines.FullRowSelect = true;
			this.listViewLines.View = System.Windows.Forms.View.Details;
			this.listViewLines.TabIndex = 0;
			this.columnHeader1.Text = "Description";
			this.columnHeader1.Width = 110;
			this.columnHeader2.Text = "Qty";
			this.columnHeader2.Width = 50;
			this.columnHeader3.Text = "Total";
			this.columnHeader3.Width = 66;
			// 
			// labelFreight
			// 
			this.labelFreight.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.labelFreight.Location = new System.Drawing.Point(4, 213);
			this.labelFreight.Name = "labelFreight";
			this.labelFreight.Size = new System.Drawing.Size(232, 18);
			this.labelFreight.Text = "";
			// 
			// labelTotal
			// 
			this.labelTotal.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.labelTotal.Location = new System.Drawing.Point(4, 231);
			this.labelTotal.Name = "labelTotal";
			this.labelTotal.Size = new System.Drawing.Size(232, 18);
			this.labelTotal.Text = "";
			// 
			// labelPayments
			// 
			this.labelPayments.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.labelPayments.Location = new System.Drawing.Point(4, 249);
			this.labelPayments.Name = "labelPayments";
			this.labelPayments.Size = new System.Drawing.Size(232, 18);
			this.labelPayments.Text = "";
			// 
			// labelRecCount
			// 
			this.labelRecCount.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.labelRecCount.Location = new System.Drawing.Point(4, 267);
			this.labelRecCount.Name = "labelRecCount";
			this.labelRecCount.Size = new System.Drawing.Size(232, 18);
			this.labelRecCount.Text = "";
			// 
			// buttonFirst
			// 
			this.buttonFirst.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.buttonFirst.Location = new System.Drawing.Point(4, 285);
			this.buttonFirst.Name = "buttonFirst";
			this.buttonFirst.Size = new System.Drawing.Size(36, 32);
			this.buttonFirst.Text = "|<";
			this.buttonFirst.TabStop = false;
			this.buttonFirst.Click += new System.EventHandler(this.buttonFirst_Click);
			// 
			// buttonPrev
			// 
			this.buttonPrev.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.buttonPrev.Location = new System.Drawing.Point(42, 285);
			this.buttonPrev.Name = "buttonPrev";
			this.buttonPrev.Size = new System.Drawing.Size(36, 32);
			this.buttonPrev.Text = "<";
			this.buttonPrev.TabStop = false;
			this.buttonPrev.Click += new System.EventHandler(this.buttonPrev_Click);
			// 
			// buttonNext
			// 
			this.buttonNext.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.buttonNext.Location = new System.Drawing.Point(80, 285);
			this.buttonNext.Name = "buttonNext";
			this.buttonNext.Size = new System.Drawing.Size(36, 32);
			this.buttonNext.Text = ">";
			this.buttonNext.TabStop = false;
			this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
			// 
			// buttonLast
			// 
			this.buttonLast.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.buttonLast.Location = new System.Drawing.Point(118, 285);
			this.buttonLast.Name = "buttonLast";
			this.buttonLast.Size = new System.Drawing.Size(36, 32);
			this.buttonLast.Text = ">|";
			this.buttonLast.TabStop = false;
			this.buttonLast.Click += new System.EventHandler(this.buttonLast_Click);
			// 
			// buttonPrint
			// 
			this.buttonPrint.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.buttonPrint.Location = new System.Drawing.Point(158, 285);
			this.buttonPrint.Name = "buttonPrint";
			this.buttonPrint.Size = new System.Drawing.Size(80, 32);
			this.buttonPrint.Text = "F2 Print";
			this.buttonPrint.TabStop = false;
			this.buttonPrint.Click += new System.EventHandler(this.buttonPrint_Click);
			// 
			// FormViewSales
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.BackColor = System.Drawing.Color.Khaki;
			this.ClientSize = new System.Drawing.Size(240, 320);
			this.ControlBox = false;
			this.Controls.Add(this.labelType);
			this.Controls.Add(this.labelInvoiceNb);
			this.Controls.Add(this.labelDate);
			this.Controls.Add(this.labelCustomer);
			this.Controls.Add(this.labelEmployee);
			this.Controls.Add(this.listViewLines);
			this.Controls.Add(this.labelFreight);
			this.Controls.Add(this.labelTotal);
			this.Controls.Add(this.labelPayments);
			this.Controls.Add(this.labelRecCount);
			this.Controls.Add(this.buttonFirst);
			this.Controls.Add(this.buttonPrev);
			this.Controls.Add(this.buttonNext);
			this.Controls.Add(this.buttonLast);
			this.Controls.Add(this.buttonPrint);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormViewSales";
			this.Text = "View Sales";
			this.Closed += new System.EventHandler(this.FormViewSales_Closed);
			this.Load += new System.EventHandler(this.FormViewSales_Load);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormViewSales_KeyDown);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Copies the constructor argument. buttonPrint_Click checks it because F2 reaches that
		/// handler even while the button is hidden.
		/// </summary>
		private bool FUseBluetoothPrinter;
		private LanveTraDownloadCEDB lanveTraDownloadCEDB = null;
		private LanveTraSalesCEDB lanveTraSalesCEDB = null;
		/// <summary>
		/// Starts as an empty instance so the first ref read has an object to fill. Every
		/// Read...SaleFromFile call writes into this field, and DisplaySale reads only from it.
		/// </summary>
		private SalesTransaction FSale = new SalesTransaction();
		private int FSaleNb;

		public FormViewSales(bool UseBluetoothPrinter)
		{
			InitializeComponent();
			FUseBluetoothPrinter = UseBluetoothPrinter;
			buttonPrint.Visible = UseBluetoothPrinter;
		}

		private void FormViewSales_Load(object sender, EventArgs e)
		{
			DeviceSpecific.KeyboardAlphaModeOff();
			// A missing sales file closes the form before either database object is created.
			if (!File.Exists(@"\Backup\BLData\LanveTra_Sales.sdf"))
			{
				MessageBox.Show("No sales", "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
				Close();
				return;
			}
			lanveTraDownloadCEDB = new LanveTraDownloadCEDB(@"\Backup\BLData\", "LanveTra_Download.sdf", "<database-password>");
			lanveTraSalesCEDB = new LanveTraSalesCEDB(@"\Backup\BLData\", "LanveTra_Sales.sdf", "<database-password>");
			// The conditions short-circuit in order. The sales database is not opened if the
			// download one fails, and the count is fetched only once both are open.
			if (!lanveTraDownloadCEDB.Open() || !lanveTraSalesCEDB.Open() || !lanveTraSalesCEDB.GetSalesCount())
			{
				Close();
				return;
			}
			if (lanveTraSalesCEDB.NumberOfSales() == 0)
			{
				MessageBox.Show("No sales", "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
				Close();
				return;
			}
			FSaleNb = lanveTraSalesCEDB.NumberOfSales();
			// The view starts at the last sale. If that read fails, the labels keep their empty
			// designer text.
			if (lanveTraSalesCEDB.ReadLastSaleFromFile(ref FSale))
				DisplaySale();
		}

		private void FormViewSales_Closed(object sender, EventArgs e)
		{
			// Either field can still be null here when Load closed the form before creating it.
			if (lanveTraDownloadCEDB != null)
				lanveTraDownloadCEDB.Close();
			if (lanveTraSalesCEDB != null)
				lanveTraSalesCEDB.Close();
		}

		/// <summary>
		/// The sale file keeps no descriptions, so each line takes its item's from the download.
		/// </summary>
		private void DisplaySale()
		{
			string Name;
			SalesTransaction.ItemSaleMasterMemRecord Master = FSale.ItemSaleMasterRec;

			labelType.Text = (Master.SaleMast_FuncType == (int)Defines.Func.ItemSalesOrder) ? "Order" : "Invoice";
			labelInvoiceNb.Text = Master.SaleMast_InvoiceNumber;
			labelDate.Text = DateTimeFuncs.GetDateTimeStr(Master.SaleMast_DateTime);
			lanveTraDownloadCEDB.GetCustomerNameByUID(Master.SaleMast_CustUID, out Name);
			labelCustomer.Text = "Customer " + Name;
			lanveTraDownloadCEDB.GetEmployeeNameByUID(Master.SaleMast_EmpUID, out Name);
			labelEmployee.Text = "Served by " + Name;

			listViewLines.Items.Clear();
			foreach (SalesTransaction.ItemSaleDetailMemRecord Line in FSale.ItemSaleDetailList)
			{
				// Passing a field with out means Line is a class, so the description is written
				// into FSale's own line record and stays there after display.
				lanveTraDownloadCEDB.GetItemDescriptionByUID(Line.SaleDet_ItemUID, out Line.SaleDet_Description);
				ListViewItem Item = new ListViewItem(Line.SaleDet_Description);
				Item.SubItems.Add(CommonFuncs.QuantityToStr(Line.SaleDet_Quantity));
				Item.SubItems.Add(CommonFuncs.PriceToTwoDecimalStr(Line.SaleDet_TotalInc, true));
				listViewLines.Items.Add(Item);
			}

			labelFreight.Text = "Freight " + FSale.GetFreightPriceStr(true, true);
			labelTotal.Text = "Total " + FSale.GetTotalStr(true);
			// Cleared first because the loop appends to it: method, amount and two spaces per
			// payment, all on this one label.
			labelPayments.Text = "";
			foreach (SalesTransaction.CustomerPaymentMemRecord Payment in FSale.CustPaymentList)
			{
				labelPayments.Text += Payment.CustPay_PaymentMethod + " " + CommonFuncs.PriceToTwoDecimalStr(Payment.CustPay_AmountReceived, true) + "  ";
			}
			// Shows the sale's ID over the current count. For example, ID 7 with 12 sales gives
			// "7/12".
			labelRecCount.Text = String.Format("{0:d}/{1:d}", Master.SaleMast_ID, lanveTraSalesCEDB.NumberOfSales());
		}

		/// <summary>
		/// Each navigation handler changes FSale only through the read call and redraws only when
		/// that call returns true. A failed read leaves the screen as it was.
		/// </summary>
		private void buttonFirst_Click(object sender, EventArgs e)
		{
			if (lanveTraSalesCEDB.ReadFirstSaleFromFile(ref FSale))
				DisplaySale();
		}

		private void buttonPrev_Click(object sender, EventArgs e)
		{
			if (lanveTraSalesCEDB.ReadPrevSaleFromFile(ref FSale))
				DisplaySale();
		}

		private void buttonNext_Click(object sender, EventArgs e)
		{
			if (lanveTraSalesCEDB.ReadNextSaleFromFile(ref FSale))
				DisplaySale();
		}

		private void buttonLast_Click(object sender, EventArgs e)
		{
			if (lanveTraSalesCEDB.ReadLastSaleFromFile(ref FSale))
				DisplaySale();
		}

		private void buttonPrint_Click(object sender, EventArgs e)
		{
			if (!FUseBluetoothPrinter)
				return;
			// The header is read from the PeldaLor settings file on every print, so a changed
			// setting applies without reopening this form.
			BLXMLIniFile IniFile = new BLXMLIniFile(@"\Backup\BLData\", "PeldaLor");
			FormItemSales.PrintReceipt(FormItemSales.CreateReceipt(FSale, lanveTraDownloadCEDB, IniFile.GetSetting("General", "ReceiptHeader", "Receipt Header Text"), true));
		}

		private void buttonClose_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void FormViewSales_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape)
				Close();
			else if (e.KeyCode == Keys.Up)
				buttonPrev_Click(sender, e);
			else if (e.KeyCode == Keys.Down)
				buttonNext_Click(sender, e);
			else if (e.KeyCode == Keys.Left)
				buttonFirst_Click(sender, e);
			else if (e.KeyCode == Keys.Right)
				buttonLast_Click(sender, e);
			else if (e.KeyCode == Keys.F2)
				buttonPrint_Click(sender, e);
			else
				return;
			// Set only for the keys above, so the focused list does not also act on an arrow key.
			// Any other key returns earlier and reaches the control as usual.
			e.Handled = true;
		}
	}
}
