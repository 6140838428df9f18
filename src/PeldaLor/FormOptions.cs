/*
 * Shows a modal settings screen for a Windows CE handheld and moves settings between its controls
 * and an XML ini store, all under the General section. On Load, GetOptionsFromIniFile fills the
 * three tab pages from stored values or defaults. On OK or the Enter key, DoOK calls
 * SaveOptionsToIniFile and closes with DialogResult.OK only when every numeric field parses.
 * Cancel, the X button and Escape close with DialogResult.Cancel and write nothing. The printer
 * name and address come from a Bluetooth search dialog, and the price-change box flips only after
 * a password dialog returns OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;

namespace PeldaLor
{
	/// <summary>
	/// Borderless dialog; KeyPreview is set in InitializeComponent, so the form sees Escape and
	/// Return before the focused control does.
	/// </summary>
	public class FormOptions : System.Windows.Forms.Form
	{
		#region private data members

		private string FApplicationName;
		private System.Windows.Forms.Button buttonClose;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label labelTitle;
		internal System.Windows.Forms.Button btnCancel;
		internal System.Windows.Forms.Button BtnOk;
		private System.Windows.Forms.TabPage tabPageGeneral;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.CheckBox checkBoxPromptForQty;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.CheckBox checkBoxStripLeadingZeros;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.CheckBox checkBoxDisplayItemDetails;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox textBoxScannerNo;
		private System.Windows.Forms.TabPage tabPageSales;
		private System.Windows.Forms.TextBox textBoxNextInvoiceNo;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.CheckBox checkBoxSalesPromptForJob;
		private System.Windows.Forms.CheckBox checkBoxSalesPromptForCustPONumber;
		private System.Windows.Forms.TextBox textBoxNextReceiptNo;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.CheckBox checkBoxEnableSalesOrder;
		private System.Windows.Forms.CheckBox checkBoxEnableSalesInvoice;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.ComboBox comboBoxFirstColDisplay;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.ComboBox comboBoxSecondarySearch;
		private System.Windows.Forms.TabPage tabPagePrinter;
		private System.Windows.Forms.Button buttonSIP;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.TextBox textBoxReceiptHeader;
		private System.Windows.Forms.CheckBox checkBoxUseBluetoothPrinter;
		private System.Windows.Forms.Label labelBTAddr;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Button buttonFindPrinter;
		private System.Windows.Forms.Label labelPrinterName;
		private System.Windows.Forms.Label label10;
		/// <summary>
		/// Soft input panel; buttonSIP_Click toggles it and FormOptions_Closing turns it off as the
		/// form closes.
		/// </summary>
		private Microsoft.WindowsCE.Forms.InputPanel inputPanel1;
		/// <summary>
		/// AutoCheck is off in InitializeComponent, so a tap never changes this box by itself;
		/// checkBoxAllowPriceChanges_Click sets its state.
		/// </summary>
		private System.Windows.Forms.CheckBox checkBoxAllowPriceChanges;
		private System.Windows.Forms.CheckBox checkBoxAutoSearch;
		private System.Windows.Forms.Label label11;
		private System.ComponentModel.IContainer components;
	
		#endregion

		#region Windows Form Designer generated code

		/// <summary>
		/// The combo box item orders set here fix what the stored SalesFirstColDisplay and
		/// SecondarySearchField indexes mean, so reordering items changes the meaning of saved
		/// numbers.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.buttonClose = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.labelTitle = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.BtnOk = new System.Windows.Forms.Button();
            this.tabPageGeneral = new System.Windows.Forms.TabPage();
            this.label11 = new System.Windows.Forms.Label();
            this.checkBoxAutoSearch = new System.Windows.Forms.CheckBox();
            this.label6 = new System.Windows.Forms.Label();
            this.comboBoxSecondarySearch = new System.Windows.Forms.ComboBox();
            this.textBoxScannerNo = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.checkBoxDisplayItemDetails = new System.Windows.Forms.CheckBox();
            this.checkBoxStripLeadingZeros = new System.Windows.Forms.CheckBox();
            this.checkBoxPromptForQty = new System.Windows.Forms.CheckBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPageSales = new System.Windows.Forms.TabPage();
            this.checkBoxAllowPriceChanges = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.comboBoxFirstColDisplay = new System.Windows.Forms.ComboBox();
            this.checkBoxEnableSalesOrder = new System.Windows.Forms.CheckBox();
            this.checkBoxEnableSalesInvoice = new System.Windows.Forms.CheckBox();
            this.textBoxNextReceiptNo = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.checkBoxSalesPromptForCustPONumber = new System.Windows.Forms.CheckBox();
            this.checkBoxSalesPromptForJob = new System.Windows.Forms.CheckBox();
            this.textBoxNextInvoiceNo = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tabPagePrinter = new System.Windows.Forms.TabPage();
            this.buttonSIP = new System.Windows.Forms.Button();
            this.label8 = new System.Windows.Forms.Label();
            this.textBoxReceiptHeader = new System.Windows.Forms.TextBox();
            this.checkBoxUseBluetoothPrinter = new System.Windows.Forms.CheckBox();
            this.labelBTAddr = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.buttonFindPrinter = new System.Windows.Forms.Button();
            this.labelPrinterName = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.inputPanel1 = new Microsoft.WindowsCE.Forms.InputPanel(this.components);
            this.panel1.SuspendLayout();
            this.tabPageGeneral.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPageSales.SuspendLayout();
            this.tabPagePrinter.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonClose
            // 
            this.buttonClose.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.buttonClose.Location = new System.Drawing.Point(219, 2);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(21, 20);
            this.buttonClose.TabIndex = 0;
            this.buttonClose.TabStop = false;
            this.buttonClose.Text = "X";
            this.buttonClose.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Highlight;
            this.panel1.Controls.Add(this.buttonClose);
            this.panel1.Controls.Add(this.labelTitle);
            this.panel1.Location = new System.Drawing.Point(-2, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(240, 24);
            // 
            // labelTitle
            // 
            this.labelTitle.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.labelTitle.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.labelTitle.Location = new System.Drawing.Point(4, 4);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(201, 16);
            this.labelTitle.Text = "Options";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.btnCancel.Location = new System.Drawing.Point(3, 285);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(109, 32);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.TabStop = false;
            this.btnCancel.Text = "Esc - Cancel";
            this.btnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // BtnOk
            // 
            this.BtnOk.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.BtnOk.Location = new System.Drawing.Point(128, 285);
            this.BtnOk.Name = "BtnOk";
            this.BtnOk.Size = new System.Drawing.Size(109, 32);
            this.BtnOk.TabIndex = 0;
            this.BtnOk.TabStop = false;
            this.BtnOk.Text = "Ent - OK";
            this.BtnOk.Click += new System.EventHandler(this.BtnOK_Click);
            // 
            // tabPageGeneral
            // 
            this.tabPageGeneral.Controls.Add(this.label11);
            this.tabPageGeneral.Controls.Add(this.checkBoxAutoSearch);
            this.tabPageGeneral.Controls.Add(this.label6);
            this.tabPageGeneral.Controls.Add(this.comboBoxSecondarySearch);
            this.tabPageGeneral.Controls.Add(this.textBoxScannerNo);
            this.tabPageGeneral.Controls.Add(this.label1);
            this.tabPageGeneral.Controls.Add(this.checkBoxDisplayItemDetails);
            this.tabPageGeneral.Controls.Add(this.checkBoxStripLeadingZeros);
            this.tabPageGeneral.Controls.Add(this.checkBoxPromptForQty);
            this.tabPageGeneral.Controls.Add(this.label5);
            this.tabPageGeneral.Controls.Add(this.label7);
            this.tabPageGeneral.Location = new System.Drawing.Point(4, 25);
            this.tabPageGeneral.Name = "tabPageGeneral";
            this.tabPageGeneral.Size = new System.Drawing.Size(226, 220);
            this.tabPageGeneral.Text = "General ";
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(31, 197);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(192, 20);
            this.label11.Text = "(customer name only)";
            // 
            // checkBoxAutoSearch
            // 
            this.checkBoxAutoSearch.Location = new System.Drawing.Point(9, 181);
            this.checkBoxAutoSearch.Name = "checkBoxAutoSearch";
            this.checkBoxAutoSearch.Size = new System.Drawing.Size(202, 20);
            this.checkBoxAutoSearch.TabIndex = 8;
            this.checkBoxAutoSearch.Text = "Search after every key press";
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(13, 133);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(148, 20);
            this.label6.Text = "Secondary Search Field";
            // 
            // comboBoxSecondarySearch
            // 
            this.comboBoxSecondarySearch.Items.Add("None");
            this.comboBoxSecondarySearch.Items.Add("CustomField1");
            this.comboBoxSecondarySearch.Items.Add("CustomField2");
            this.comboBoxSecondarySearch.Items.Add("CustomField3");
            this.comboBoxSecondarySearch.Items.Add("ItemNumber");
            this.comboBoxSecondarySearch.Items.Add("SupplierItemNumber");
            this.comboBoxSecondarySearch.Items.Add("Name");
            this.comboBoxSecondarySearch.Location = new System.Drawing.Point(13, 152);
            this.comboBoxSecondarySearch.Name = "comboBoxSecondarySearch";
            this.comboBoxSecondarySearch.Size = new System.Drawing.Size(185, 23);
            this.comboBoxSecondarySearch.TabIndex = 4;
            // 
            // textBoxScannerNo
            // 
            this.textBoxScannerNo.Location = new System.Drawing.Point(88, 8);
            this.textBoxScannerNo.MaxLength = 2;
            this.textBoxScannerNo.Name = "textBoxScannerNo";
            this.textBoxScannerNo.Size = new System.Drawing.Size(33, 23);
            this.textBoxScannerNo.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(13, 11);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(84, 20);
            this.label1.Text = "Scanner No.";
            // 
            // checkBoxDisplayItemDetails
            // 
            this.checkBoxDisplayItemDetails.Location = new System.Drawing.Point(9, 106);
            this.checkBoxDisplayItemDetails.Name = "checkBoxDisplayItemDetails";
            this.checkBoxDisplayItemDetails.Size = new System.Drawing.Size(202, 20);
            this.checkBoxDisplayItemDetails.TabIndex = 3;
            this.checkBoxDisplayItemDetails.Text = "Display item details";
            // 
            // checkBoxStripLeadingZeros
            // 
            this.checkBoxStripLeadingZeros.Location = new System.Drawing.Point(9, 69);
            this.checkBoxStripLeadingZeros.Name = "checkBoxStripLeadingZeros";
            this.checkBoxStripLeadingZeros.Size = new System.Drawing.Size(202, 20);
            this.checkBoxStripLeadingZeros.TabIndex = 2;
            this.checkBoxStripLeadingZeros.Text = "Strip leading zeros from";
            // 
            // checkBoxPromptForQty
            // 
            this.checkBoxPromptForQty.Location = new System.Drawing.Point(9, 33);
            this.checkBoxPromptForQty.Name = "checkBoxPromptForQty";
            this.checkBoxPromptForQty.Size = new System.Drawing.Size(189, 18);
            this.checkBoxPromptForQty.TabIndex = 1;
            this.checkBoxPromptForQty.Text = "Prompt for quantity (else";
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(31, 49);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(153, 20);
            this.label5.Text = "default qty to one)";
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(31, 86);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(153, 20);
            this.label7.Text = "barcodes";
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPageGeneral);
            this.tabControl1.Controls.Add(this.tabPageSales);
            this.tabControl1.Controls.Add(this.tabPagePrinter);
            this.tabControl1.Location = new System.Drawing.Point(3, 30);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(234, 249);
            this.tabControl1.TabIndex = 0;
            // 
            // tabPageSales
            // 
            this.tabPageSales.Controls.Add(this.checkBoxAllowPriceChanges);
            this.tabPageSales.Controls.Add(this.label4);
            this.tabPageSales.Controls.Add(this.comboBoxFirstColDisplay);
            this.tabPageSales.Controls.Add(this.checkBoxEnableSalesOrder);
            this.tabPageSales.Controls.Add(this.checkBoxEnableSalesInvoice);
            this.tabPageSales.Controls.Add(this.textBoxNextReceiptNo);
            this.tabPageSales.Controls.Add(this.label3);
            this.tabPageSales.Controls.Add(this.checkBoxSalesPromptForCustPONumber);
            this.tabPageSales.Controls.Add(this.checkBoxSalesPromptForJob);
            this.tabPageSales.Controls.Add(this.textBoxNextInvoiceNo);
            this.tabPageSales.Controls.Add(this.label2);
            this.tabPageSales.Location = new System.Drawing.Point(4, 25);
            this.tabPageSales.Name = "tabPageSales";
            this.tabPageSales.Size = new System.Drawing.Size(226, 220);
            this.tabPageSales.Text = "Sales";
            // 
            // checkBoxAllowPriceChanges
            // 
            this.checkBoxAllowPriceChanges.AutoCheck = false;
            this.checkBoxAllowPriceChanges.Checked = true;
            this.checkBoxAllowPriceChanges.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxAllowPriceChanges.Location = new System.Drawing.Point(10, 192);
            this.checkBoxAllowPriceChanges.Name = "checkBoxAllowPriceChanges";
            this.checkBoxAllowPriceChanges.Size = new System.Drawing.Size(190, 20);
            this.checkBoxAllowPriceChanges.TabIndex = 11;
            this.checkBoxAllowPriceChanges.Text = "Allow Price Changes";
            this.checkBoxAllowPriceChanges.Click += new System.EventHandler(this.checkBoxAllowPriceChanges_Click);
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(13, 143);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(187, 20);
            this.label4.Text = "Field to display in first column";
            // 
            // comboBoxFirstColDisplay
            // 
            this.comboBoxFirstColDisplay.Items.Add("Description");
            this.comboBoxFirstColDisplay.Items.Add("Item Number");
            this.comboBoxFirstColDisplay.Items.Add("Barcode");
            this.comboBoxFirstColDisplay.Location = new System.Drawing.Point(14, 163);
            this.comboBoxFirstColDisplay.Name = "comboBoxFirstColDisplay";
            this.comboBoxFirstColDisplay.Size = new System.Drawing.Size(128, 23);
            this.comboBoxFirstColDisplay.TabIndex = 8;
            // 
            // checkBoxEnableSalesOrder
            // 
            this.checkBoxEnableSalesOrder.Location = new System.Drawing.Point(10, 27);
            this.checkBoxEnableSalesOrder.Name = "checkBoxEnableSalesOrder";
            this.checkBoxEnableSalesOrder.Size = new System.Drawing.Size(190, 20);
            this.checkBoxEnableSalesOrder.TabIndex = 1;
            this.checkBoxEnableSalesOrder.Text = "Enable Item Sales Order";
            // 
            // checkBoxEnableSalesInvoice
            // 
            this.checkBoxEnableSalesInvoice.Location = new System.Drawing.Point(10, 7);
            this.checkBoxEnableSalesInvoice.Name = "checkBoxEnableSalesInvoice";
            this.checkBoxEnableSalesInvoice.Size = new System.Drawing.Size(190, 20);
            this.checkBoxEnableSalesInvoice.TabIndex = 0;
            this.checkBoxEnableSalesInvoice.Text = "Enable Item Sales Invoice";
            // 
            // textBoxNextReceiptNo
            // 
            this.textBoxNextReceiptNo.Location = new System.Drawing.Point(121, 70);
            this.textBoxNextReceiptNo.MaxLength = 5;
            this.textBoxNextReceiptNo.Name = "textBoxNextReceiptNo";
            this.textBoxNextReceiptNo.Size = new System.Drawing.Size(47, 23);
            this.textBoxNextReceiptNo.TabIndex = 3;
            this.textBoxNextReceiptNo.Text = "1";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(14, 73);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(104, 20);
            this.label3.Text = "Next Receipt No.";
            // 
            // checkBoxSalesPromptForCustPONumber
            // 
            this.checkBoxSalesPromptForCustPONumber.Location = new System.Drawing.Point(10, 97);
            this.checkBoxSalesPromptForCustPONumber.Name = "checkBoxSalesPromptForCustPONumber";
            this.checkBoxSalesPromptForCustPONumber.Size = new System.Drawing.Size(206, 20);
            this.checkBoxSalesPromptForCustPONumber.TabIndex = 4;
            this.checkBoxSalesPromptForCustPONumber.Text = "Prompt for Customer PO No.";
            // 
            // checkBoxSalesPromptForJob
            // 
            this.checkBoxSalesPromptForJob.Location = new System.Drawing.Point(10, 117);
            this.checkBoxSalesPromptForJob.Name = "checkBoxSalesPromptForJob";
            this.checkBoxSalesPromptForJob.Size = new System.Drawing.Size(190, 20);
            this.checkBoxSalesPromptForJob.TabIndex = 5;
            this.checkBoxSalesPromptForJob.Text = "Prompt for Job";
            // 
            // textBoxNextInvoiceNo
            // 
            this.textBoxNextInvoiceNo.Location = new System.Drawing.Point(121, 47);
            this.textBoxNextInvoiceNo.MaxLength = 5;
            this.textBoxNextInvoiceNo.Name = "textBoxNextInvoiceNo";
            this.textBoxNextInvoiceNo.Size = new System.Drawing.Size(47, 23);
            this.textBoxNextInvoiceNo.TabIndex = 2;
            this.textBoxNextInvoiceNo.Text = "1";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(14, 50);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(104, 20);
            this.label2.Text = "Next Invoice No.";
            // 
            // tabPagePrinter
            // 
            this.tabPagePrinter.Controls.Add(this.buttonSIP);
            this.tabPagePrinter.Controls.Add(this.label8);
            this.tabPagePrinter.Controls.Add(this.textBoxReceiptHeader);
            this.tabPagePrinter.Controls.Add(this.checkBoxUseBluetoothPrinter);
            this.tabPagePrinter.Controls.Add(this.labelBTAddr);
            this.tabPagePrinter.Controls.Add(this.label9);
            this.tabPagePrinter.Controls.Add(this.buttonFindPrinter);
            this.tabPagePrinter.Controls.Add(this.labelPrinterName);
            this.tabPagePrinter.Controls.Add(this.label10);
            this.tabPagePrinter.Location = new System.Drawing.Point(4, 25);
            this.tabPagePrinter.Name = "tabPagePrinter";
            this.tabPagePrinter.Size = new System.Drawing.Size(226, 220);
            this.tabPagePrinter.Text = "Printer";
            // 
            // buttonSIP
            // 
            this.buttonSIP.Location = new System.Drawing.Point(135, 116);
            this.buttonSIP.Name = "buttonSIP";
            this.buttonSIP.Size = new System.Drawing.Size(87, 23);
            this.buttonSIP.TabIndex = 77;
            this.buttonSIP.Text = "Show Keyb";
            this.buttonSIP.Click += new System.EventHandler(this.buttonSIP_Click);
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(4, 119);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(201, 20);
            this.label8.Text = "Receipt Header Text";
            // 
            // textBoxReceiptHeader
            // 
            this.textBoxReceiptHeader.Location = new System.Drawing.Point(4, 140);
            this.textBoxReceiptHeader.Name = "textBoxReceiptHeader";
            this.textBoxReceiptHeader.Size = new System.Drawing.Size(218, 23);
            this.textBoxReceiptHeader.TabIndex = 76;
            this.textBoxReceiptHeader.Text = "textBoxReceiptHeader";
            // 
            // checkBoxUseBluetoothPrinter
            // 
            this.checkBoxUseBluetoothPrinter.Location = new System.Drawing.Point(4, 3);
            this.checkBoxUseBluetoothPrinter.Name = "checkBoxUseBluetoothPrinter";
            this.checkBoxUseBluetoothPrinter.Size = new System.Drawing.Size(184, 20);
            this.checkBoxUseBluetoothPrinter.TabIndex = 75;
            this.checkBoxUseBluetoothPrinter.Text = "Use Bluetooth Printer";
            // 
            // labelBTAddr
            // 
            this.labelBTAddr.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelBTAddr.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.labelBTAddr.Location = new System.Drawing.Point(92, 54);
            this.labelBTAddr.Name = "labelBTAddr";
            this.labelBTAddr.Size = new System.Drawing.Size(130, 16);
            this.labelBTAddr.Text = "labelBTAddr";
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(4, 54);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(98, 20);
            this.label9.Text = "Bluetooth Addr";
            // 
            // buttonFindPrinter
            // 
            this.buttonFindPrinter.Location = new System.Drawing.Point(4, 75);
            this.buttonFindPrinter.Name = "buttonFindPrinter";
            this.buttonFindPrinter.Size = new System.Drawing.Size(218, 32);
            this.buttonFindPrinter.TabIndex = 74;
            this.buttonFindPrinter.Text = "Find and Select Bluetooth Printer";
            this.buttonFindPrinter.Click += new System.EventHandler(this.buttonFindPrinter_Click);
            // 
            // labelPrinterName
            // 
            this.labelPrinterName.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelPrinterName.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.labelPrinterName.Location = new System.Drawing.Point(49, 26);
            this.labelPrinterName.Name = "labelPrinterName";
            this.labelPrinterName.Size = new System.Drawing.Size(173, 24);
            this.labelPrinterName.Text = "labelPrinterName";
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(4, 30);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(47, 20);
            this.label10.Text = "Printer";
            // 
            // FormOptions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.ControlBox = false;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.BtnOk);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormOptions";
            this.Text = "Options";
            this.Load += new System.EventHandler(this.FormOptions_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.FormOptions_Closing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormOptions_KeyDown);
            this.panel1.ResumeLayout(false);
            this.tabPageGeneral.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPageSales.ResumeLayout(false);
            this.tabPagePrinter.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		#region class utility functions

		/// <summary>
		/// InitializeComponent must run before anything touches the controls; the caller's
		/// application name is kept in FApplicationName.
		/// </summary>
		public FormOptions(string ApplicationName)
		{
			InitializeComponent();
			FApplicationName = ApplicationName;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Reads from the same store path and keys that SaveOptionsToIniFile writes; the third
		/// argument is the default, and its type picks the int, bool or string overload.
		/// </summary>
		private void GetOptionsFromIniFile()
		{
			int IntValue;
			BLXMLIniFile iniFile = new BLXMLIniFile("\\Backup\\BLData\\", "PeldaLor");
			
			// Integer settings are shown as text and parsed back with Int32.Parse when saving.
			IntValue = iniFile.GetSetting("General", "ScannerNo", 1);
			textBoxScannerNo.Text = IntValue.ToString();
			checkBoxPromptForQty.Checked = iniFile.GetSetting("General", "PromptForQty", true);
			checkBoxStripLeadingZeros.Checked = iniFile.GetSetting("General", "StripLeadingZeros", false);
			checkBoxDisplayItemDetails.Checked = iniFile.GetSetting("General", "DisplayItemDetails", false);
			checkBoxAutoSearch.Checked = iniFile.GetSetting("General", "AutoSearch", true);
			checkBoxEnableSalesInvoice.Checked = iniFile.GetSetting("General", "EnableSalesInvoice", true);
			checkBoxEnableSalesOrder.Checked = iniFile.GetSetting("General", "EnableSalesOrder", true);
			IntValue = iniFile.GetSetting("General", "NextInvoiceNo", 1);
			textBoxNextInvoiceNo.Text = IntValue.ToString();
			IntValue = iniFile.GetSetting("General", "NextReceiptNo", 1);
			textBoxNextReceiptNo.Text = IntValue.ToString();
			checkBoxSalesPromptForCustPONumber.Checked = iniFile.GetSetting("General", "SalesPromptForCustPONumber", false);
			checkBoxSalesPromptForJob.Checked = iniFile.GetSetting("General", "SalesPromptForJob", false);
			// Stored indexes go straight into SelectedIndex, so they must match the item order
			// from InitializeComponent, where 0 is Description and None.
			comboBoxFirstColDisplay.SelectedIndex = iniFile.GetSetting("General", "SalesFirstColDisplay", 0);
			comboBoxSecondarySearch.SelectedIndex = iniFile.GetSetting("General", "SecondarySearchField", 0);
			checkBoxAllowPriceChanges.Checked = iniFile.GetSetting("General", "SalesAllowPriceChanges", true);

			checkBoxUseBluetoothPrinter.Checked = iniFile.GetSetting("General", "UseBluetoothPrinter", false);
			labelPrinterName.Text = iniFile.GetSetting("General", "PrinterName", "Unknown");
			labelBTAddr.Text = iniFile.GetSetting("General", "PrinterBTAddr", "");
			textBoxReceiptHeader.Text = iniFile.GetSetting("General", "ReceiptHeader", "Receipt Header Text");
		}

		/// <summary>
		/// Writes settings in screen order and returns false at the first numeric field that fails
		/// to parse; keys before that field are already written, keys after it are not. Returns
		/// true after every key is written.
		/// </summary>
		private bool SaveOptionsToIniFile() {
			int currentIntValue;
			BLXMLIniFile iniFile = new BLXMLIniFile("\\Backup\\BLData\\", "PeldaLor");

			// Int32.Parse throws on empty or non-digit text such as "4a"; the bare catch turns
			// that into a message, shows the General tab (index 0) and selects the text so the
			// user can retype it.
			try
			{
				currentIntValue = Int32.Parse(textBoxScannerNo.Text);
			}
			catch
			{
				MessageBox.Show("Scanner No. must be numeric", "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
				tabControl1.SelectedIndex = 0;
				textBoxScannerNo.Focus();
				textBoxScannerNo.SelectAll();
				return false;
			}
			iniFile.SaveSetting("General", "ScannerNo", currentIntValue);
			
			iniFile.SaveSetting("General", "PromptForQty", checkBoxPromptForQty.Checked);
			iniFile.SaveSetting("General", "StripLeadingZeros", checkBoxStripLeadingZeros.Checked);
			iniFile.SaveSetting("General", "DisplayItemDetails", checkBoxDisplayItemDetails.Checked);
			iniFile.SaveSetting("General", "AutoSearch", checkBoxAutoSearch.Checked);
			iniFile.SaveSetting("General", "EnableSalesInvoice", checkBoxEnableSalesInvoice.Checked);
			iniFile.SaveSetting("General", "EnableSalesOrder", checkBoxEnableSalesOrder.Checked);

			try
			{
				currentIntValue = Int32.Parse(textBoxNextInvoiceNo.Text);
			}
			catch
			{
				MessageBox.Show("Next Invoice No. must be numeric", "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
				// Index 1 is the Sales tab, where both number boxes sit.
				tabControl1.SelectedIndex = 1;
				textBoxNextInvoiceNo.Focus();
				textBoxNextInvoiceNo.SelectAll();
				return false;
			}
			iniFile.SaveSetting("General", "NextInvoiceNo", currentIntValue);
			try
			{
				currentIntValue = Int32.Parse(textBoxNextReceiptNo.Text);
			}
			catch
			{
				MessageBox.Show("Next Receipt No. must be numeric", "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
				tabControl1.SelectedIndex = 1;
				textBoxNextReceiptNo.Focus();
				textBoxNextReceiptNo.SelectAll();
				return false;
			}
			iniFile.SaveSetting("General", "NextReceiptNo", currentIntValue);
			iniFile.SaveSetting("General", "SalesPromptForCustPONumber", checkBoxSalesPromptForCustPONumber.Checked);
			iniFile.SaveSetting("General", "SalesPromptForJob", checkBoxSalesPromptForJob.Checked);
			iniFile.SaveSetting("General", "SalesFirstColDisplay", comboBoxFirstColDisplay.SelectedIndex);
			iniFile.SaveSetting("General", "SecondarySearchField", comboBoxSecondarySearch.SelectedIndex);
			iniFile.SaveSetting("General", "SalesAllowPriceChanges", checkBoxAllowPriceChanges.Checked);

			iniFile.SaveSetting("General", "UseBluetoothPrinter", checkBoxUseBluetoothPrinter.Checked);
			// Printer name and address are saved from the labels, which only the load step and
			// buttonFindPrinter_Click change.
			iniFile.SaveSetting("General", "PrinterName", labelPrinterName.Text);
			iniFile.SaveSetting("General", "PrinterBTAddr", labelBTAddr.Text);
			iniFile.SaveSetting("General", "ReceiptHeader", textBoxReceiptHeader.Text);
			return true;
		}
		#endregion

		#region form event react functions

		private void FormOptions_Load(object sender, System.EventArgs e)
		{
			GetOptionsFromIniFile();
		}
		
		private void DoOK()
		{  	
			// A failed save keeps the form open with the bad field focused.
			if (SaveOptionsToIniFile()==false)
				return;
			this.DialogResult = DialogResult.OK;
			this.Close();
		}
		private void DoCancel()
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}
		
		private void BtnOK_Click(object sender, System.EventArgs e)
		{
			DoOK();
		}

		private void BtnCancel_Click(object sender, System.EventArgs e)
		{
			DoCancel();
		}

		/// <summary>
		/// Escape and Return act as Cancel and OK from any field, including the receipt header box,
		/// because KeyPreview sends keys to the form first.
		/// </summary>
		private void FormOptions_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape)
			{
				DoCancel();
			}
			else if (e.KeyCode == Keys.Return)
			{
				DoOK();
			}
		}
		#endregion

		/// <summary>
		/// Only an OK result from the search dialog replaces the shown printer; the dialog is
		/// disposed after either result.
		/// </summary>
		private void buttonFindPrinter_Click(object sender, System.EventArgs e)
		{
			RenroVik.FormFindBluetoothDevice frm = new RenroVik.FormFindBluetoothDevice();

			if (frm.ShowDialog() == DialogResult.OK)
			{
				labelPrinterName.Text = frm.DeviceName;
				labelBTAddr.Text = frm.DeviceAddr;
			}
			frm.Dispose();
		}

		/// <summary>
		/// The button text always offers the action the next tap performs.
		/// </summary>
		private void buttonSIP_Click(object sender, System.EventArgs e)
		{
			if (inputPanel1.Enabled)
			{
				inputPanel1.Enabled = false;
				buttonSIP.Text = "Show Keyb";
			}
			else
			{
				inputPanel1.Enabled = true;
				buttonSIP.Text = "Hide Keyb";
			}
		}

		private void FormOptions_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Closing runs for OK, Cancel, X and Escape alike, so the soft keyboard is hidden on
			// every close path.
			inputPanel1.Enabled = false;
		}

		/// <summary>
		/// With AutoCheck off, Checked still holds the value from before the tap. The box flips
		/// only when the password dialog returns OK: a checked box stays checked on Cancel and
		/// becomes unchecked on OK.
		/// </summary>
		private void checkBoxAllowPriceChanges_Click(object sender, System.EventArgs e)
		{
			bool AllowPriceChanges = checkBoxAllowPriceChanges.Checked;
   
			RenroVik.FormPassword frm = new RenroVik.FormPassword("bl",true);
			if (frm.ShowDialog() != DialogResult.OK)
			{
				checkBoxAllowPriceChanges.Checked = AllowPriceChanges;
			}
			else
			{
				checkBoxAllowPriceChanges.Checked = !AllowPriceChanges;
			}
			frm.Dispose();
		}

	}
}
