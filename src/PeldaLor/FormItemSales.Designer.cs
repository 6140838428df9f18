namespace PeldaLor
{
  partial class FormItemSales
  {
    /// <summary>Required designer variable and method.</summary>
    private System.ComponentModel.IContainer components;

    /// <summary>Clean up any resources being used.</summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>Initiate Design.</summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.textBoxBarcode = new System.Windows.Forms.TextBox();
      this.labelTotal = new System.Windows.Forms.Label();
      this.labelSellGTLabel = new System.Windows.Forms.Label();
      this.BtnItemMenu = new System.Windows.Forms.Button();
      this.panel1 = new System.Windows.Forms.Panel();
      this.buttonClose = new System.Windows.Forms.Button();
      this.labelTitle = new System.Windows.Forms.Label();
      this.BtnPayment = new System.Windows.Forms.Button();
      this.listViewSaleItems = new System.Windows.Forms.ListView();
      this.columnHeaderDesc = new System.Windows.Forms.ColumnHeader();
      this.columnHeaderQty = new System.Windows.Forms.ColumnHeader();
      this.columnHeaderExt = new System.Windows.Forms.ColumnHeader();
      this.labelItemNoOrDesc = new System.Windows.Forms.Label();
      this.label2 = new System.Windows.Forms.Label();
      this.label3 = new System.Windows.Forms.Label();
      this.checkBoxPricesAreTaxInc = new System.Windows.Forms.CheckBox();
      this.labelFreight = new System.Windows.Forms.Label();
      this.labelSubtotal = new System.Windows.Forms.Label();
      this.label7 = new System.Windows.Forms.Label();
      this.labelQuantity = new System.Windows.Forms.Label();
      this.textBoxQty = new System.Windows.Forms.TextBox();
      this.BtnMenu = new System.Windows.Forms.Button();
      this.buttonSIP = new System.Windows.Forms.Button();
      this.inputPanel1 = new Microsoft.WindowsCE.Forms.InputPanel(this.components);
      this.panel1.SuspendLayout();
      this.SuspendLayout();
      // 
      // textBoxBarcode
      // 
      this.textBoxBarcode.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
      this.textBoxBarcode.Location = new System.Drawing.Point(3, 27);
      this.textBoxBarcode.MaxLength = 15;
      this.textBoxBarcode.Name = "textBoxBarcode";
      this.textBoxBarcode.Size = new System.Drawing.Size(234, 29);
      this.textBoxBarcode.TabIndex = 1;
      this.textBoxBarcode.Text = "textBoxBarcode";
      this.textBoxBarcode.GotFocus += new System.EventHandler(this.textBoxBarcode_GotFocus);
      this.textBoxBarcode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxBarcode_KeyDown);
      this.textBoxBarcode.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxBarcode_KeyPress);
      this.textBoxBarcode.LostFocus += new System.EventHandler(this.textBoxBarcode_LostFocus);
      // 
      // labelTotal
      // 
      this.labelTotal.BackColor = System.Drawing.SystemColors.ControlLight;
      this.labelTotal.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
      this.labelTotal.Location = new System.Drawing.Point(124, 267);
      this.labelTotal.Name = "labelTotal";
      this.labelTotal.Size = new System.Drawing.Size(113, 20);
      this.labelTotal.Text = "labelTotal";
      this.labelTotal.TextAlign = System.Drawing.ContentAlignment.TopRight;
      // 
      // labelSellGTLabel
      // 
      this.labelSellGTLabel.Location = new System.Drawing.Point(73, 269);
      this.labelSellGTLabel.Name = "labelSellGTLabel";
      this.labelSellGTLabel.Size = new System.Drawing.Size(49, 20);
      this.labelSellGTLabel.Text = "Total";
      this.labelSellGTLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
      // 
      // BtnItemMenu
      // 
      this.BtnItemMenu.Location = new System.Drawing.Point(2, 290);
      this.BtnItemMenu.Name = "BtnItemMenu";
      this.BtnItemMenu.Size = new System.Drawing.Size(114, 27);
      this.BtnItemMenu.TabIndex = 17;
      this.BtnItemMenu.TabStop = false;
      this.BtnItemMenu.Text = "F1 Item Menu";
      this.BtnItemMenu.Click += new System.EventHandler(this.BtnMenu_Click);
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
      this.buttonClose.Location = new System.Drawing.Point(217, 2);
      this.buttonClose.Name = "buttonClose";
      this.buttonClose.Size = new System.Drawing.Size(21, 20);
      this.buttonClose.TabIndex = 1;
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
      this.labelTitle.Size = new System.Drawing.Size(201, 16);
      this.labelTitle.Text = "Item Sales";
      // 
      // BtnPayment
      // 
      this.BtnPayment.Location = new System.Drawing.Point(124, 290);
      this.BtnPayment.Name = "BtnPayment";
      this.BtnPayment.Size = new System.Drawing.Size(114, 27);
      this.BtnPayment.TabIndex = 79;
      this.BtnPayment.TabStop = false;
      this.BtnPayment.Text = "F2 Payment";
      this.BtnPayment.Click += new System.EventHandler(this.BtnPayment_Click);
      // 
      // listViewSaleItems
      // 
      this.listViewSaleItems.Columns.Add(this.columnHeaderDesc);
      this.listViewSaleItems.Columns.Add(this.columnHeaderQty);
      this.listViewSaleItems.Columns.Add(this.columnHeaderExt);
      this.listViewSaleItems.FullRowSelect = true;
      this.listViewSaleItems.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
      this.listViewSaleItems.Location = new System.Drawing.Point(3, 106);
      this.listViewSaleItems.Name = "listViewSaleItems";
      this.listViewSaleItems.Size = new System.Drawing.Size(234, 116);
      this.listViewSaleItems.TabIndex = 84;
      this.listViewSaleItems.View = System.Windows.Forms.View.Details;
      this.listViewSaleItems.ItemActivate += new System.EventHandler(this.listViewSaleItems_ItemActivate);
      // 
      // columnHeaderDesc
      // 
      this.columnHeaderDesc.Text = "Desc";
      this.columnHeaderDesc.Width = 80;
      // 
      // columnHeaderQty
      // 
      this.columnHeaderQty.Text = "Qty";
      this.columnHeaderQty.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.columnHeaderQty.Width = 60;
      // 
      // columnHeaderExt
      // 
      this.columnHeaderExt.Text = "Ext";
      this.columnHeaderExt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.columnHeaderExt.Width = 70;
      // 
      // labelItemNoOrDesc
      // 
      this.labelItemNoOrDesc.Location = new System.Drawing.Point(6, 88);
      this.labelItemNoOrDesc.Name = "labelItemNoOrDesc";
      this.labelItemNoOrDesc.Size = new System.Drawing.Size(72, 17);
      this.labelItemNoOrDesc.Text = "Description";
      // 
      // label2
      // 
      this.label2.Location = new System.Drawing.Point(92, 88);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(49, 17);
      this.label2.Text = "Qty";
      this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
      // 
      // label3
      // 
      this.label3.Location = new System.Drawing.Point(162, 88);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(49, 17);
      this.label3.Text = "Ext";
      this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
      // 
      // checkBoxPricesAreTaxInc
      // 
      this.checkBoxPricesAreTaxInc.Checked = true;
      this.checkBoxPricesAreTaxInc.CheckState = System.Windows.Forms.CheckState.Checked;
      this.checkBoxPricesAreTaxInc.Location = new System.Drawing.Point(0, 267);
      this.checkBoxPricesAreTaxInc.Name = "checkBoxPricesAreTaxInc";
      this.checkBoxPricesAreTaxInc.Size = new System.Drawing.Size(75, 20);
      this.checkBoxPricesAreTaxInc.TabIndex = 88;
      this.checkBoxPricesAreTaxInc.Text = "Tax Inc";
      this.checkBoxPricesAreTaxInc.CheckStateChanged += new System.EventHandler(this.checkBoxPricesAreTaxInc_CheckStateChanged);
      // 
      // labelFreight
      // 
      this.labelFreight.BackColor = System.Drawing.SystemColors.ControlLight;
      this.labelFreight.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
      this.labelFreight.Location = new System.Drawing.Point(124, 245);
      this.labelFreight.Name = "labelFreight";
      this.labelFreight.Size = new System.Drawing.Size(113, 20);
      this.labelFreight.Text = "labelFreight";
      this.labelFreight.TextAlign = System.Drawing.ContentAlignment.TopRight;
      // 
      // labelSubtotal
      // 
      this.labelSubtotal.BackColor = System.Drawing.SystemColors.ControlLight;
      this.labelSubtotal.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
      this.labelSubtotal.Location = new System.Drawing.Point(124, 223);
      this.labelSubtotal.Name = "labelSubtotal";
      this.labelSubtotal.Size = new System.Drawing.Size(113, 20);
      this.labelSubtotal.Text = "labelSubtotal";
      this.labelSubtotal.TextAlign = System.Drawing.ContentAlignment.TopRight;
      // 
      // label7
      // 
      this.label7.Location = new System.Drawing.Point(73, 225);
      this.label7.Name = "label7";
      this.label7.Size = new System.Drawing.Size(49, 20);
      this.label7.Text = "Subtotal";
      this.label7.TextAlign = System.Drawing.ContentAlignment.TopRight;
      // 
      // labelQuantity
      // 
      this.labelQuantity.Location = new System.Drawing.Point(61, 64);
      this.labelQuantity.Name = "labelQuantity";
      this.labelQuantity.Size = new System.Drawing.Size(66, 20);
      this.labelQuantity.Text = "Quantity";
      this.labelQuantity.TextAlign = System.Drawing.ContentAlignment.TopRight;
      // 
      // textBoxQty
      // 
      this.textBoxQty.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
      this.textBoxQty.Location = new System.Drawing.Point(128, 59);
      this.textBoxQty.MaxLength = 11;
      this.textBoxQty.Name = "textBoxQty";
      this.textBoxQty.Size = new System.Drawing.Size(109, 29);
      this.textBoxQty.TabIndex = 96;
      this.textBoxQty.Text = "textBoxQty";
      this.textBoxQty.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxQty_KeyDown);
      this.textBoxQty.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxQty_KeyPress);
      // 
      // BtnMenu
      // 
      this.BtnMenu.Location = new System.Drawing.Point(65, 245);
      this.BtnMenu.Name = "BtnMenu";
      this.BtnMenu.Size = new System.Drawing.Size(55, 20);
      this.BtnMenu.TabIndex = 107;
      this.BtnMenu.TabStop = false;
      this.BtnMenu.Text = "Freight";
      this.BtnMenu.Click += new System.EventHandler(this.BtnMenu_Click_1);
      // 
      // buttonSIP
      // 
      this.buttonSIP.Location = new System.Drawing.Point(4, 62);
      this.buttonSIP.Name = "buttonSIP";
      this.buttonSIP.Size = new System.Drawing.Size(67, 23);
      this.buttonSIP.TabIndex = 118;
      this.buttonSIP.Text = "Show Kbd";
      this.buttonSIP.Click += new System.EventHandler(this.buttonSIP_Click);
      // 
      // FormItemSales
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.BackColor = System.Drawing.Color.Khaki;
      this.ClientSize = new System.Drawing.Size(240, 320);
      this.ControlBox = false;
      this.Controls.Add(this.buttonSIP);
      this.Controls.Add(this.BtnMenu);
      this.Controls.Add(this.labelQuantity);
      this.Controls.Add(this.textBoxQty);
      this.Controls.Add(this.labelSubtotal);
      this.Controls.Add(this.label7);
      this.Controls.Add(this.labelFreight);
      this.Controls.Add(this.checkBoxPricesAreTaxInc);
      this.Controls.Add(this.label3);
      this.Controls.Add(this.label2);
      this.Controls.Add(this.labelItemNoOrDesc);
      this.Controls.Add(this.listViewSaleItems);
      this.Controls.Add(this.BtnPayment);
      this.Controls.Add(this.panel1);
      this.Controls.Add(this.BtnItemMenu);
      this.Controls.Add(this.labelTotal);
      this.Controls.Add(this.textBoxBarcode);
      this.Controls.Add(this.labelSellGTLabel);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
      this.KeyPreview = true;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "FormItemSales";
      this.Load += new System.EventHandler(this.FormSale_Load);
      this.Closed += new System.EventHandler(this.FormSale_Closed);
      this.Closing += new System.ComponentModel.CancelEventHandler(this.FormItemSales_Closing);
      this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormSales_KeyDown);
      this.panel1.ResumeLayout(false);
      this.ResumeLayout(false);

    }

    private System.Windows.Forms.TextBox textBoxBarcode;
    private System.Windows.Forms.Label labelTotal;
    private System.Windows.Forms.Label labelSellGTLabel;
    internal System.Windows.Forms.Button BtnItemMenu;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.Label labelTitle;
    private System.Windows.Forms.Button buttonClose;
    internal System.Windows.Forms.Button BtnPayment;
    private System.Windows.Forms.ListView listViewSaleItems;
    private System.Windows.Forms.ColumnHeader columnHeaderDesc;
    private System.Windows.Forms.ColumnHeader columnHeaderQty;
    private System.Windows.Forms.ColumnHeader columnHeaderExt;
    private System.Windows.Forms.Label labelItemNoOrDesc;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.CheckBox checkBoxPricesAreTaxInc;
    private System.Windows.Forms.Label labelFreight;
    private System.Windows.Forms.Label labelSubtotal;
    private System.Windows.Forms.Label label7;
    private System.Windows.Forms.Label labelQuantity;
    private System.Windows.Forms.TextBox textBoxQty;
    internal System.Windows.Forms.Button BtnMenu;
    private System.Windows.Forms.Button buttonSIP;
    private Microsoft.WindowsCE.Forms.InputPanel inputPanel1;
  }
}
