namespace PeldaLor
{
    partial class FormStocktake
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.textBoxBarcode = new System.Windows.Forms.TextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.labelTitle = new System.Windows.Forms.Label();
            this.buttonClose = new System.Windows.Forms.Button();
            this.panel5 = new System.Windows.Forms.Panel();
            this.labelCustomField3Label = new System.Windows.Forms.Label();
            this.labelCustomField2Label = new System.Windows.Forms.Label();
            this.labelCustomField3 = new System.Windows.Forms.Label();
            this.labelCustomField2 = new System.Windows.Forms.Label();
            this.labelCustomField1Label = new System.Windows.Forms.Label();
            this.labelCustomField1 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.buttonPlusMinus = new System.Windows.Forms.Button();
            this.labelItemNumber = new System.Windows.Forms.Label();
            this.labelTotItemQty2 = new System.Windows.Forms.Label();
            this.labelTotItemQty = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.labelQty = new System.Windows.Forms.Label();
            this.labelBarcode = new System.Windows.Forms.Label();
            this.labelDesc = new System.Windows.Forms.Label();
            this.panel4 = new System.Windows.Forms.Panel();
            this.labelCustomList1Label = new System.Windows.Forms.Label();
            this.labelCustomList1 = new System.Windows.Forms.Label();
            this.labelCustomList3Label = new System.Windows.Forms.Label();
            this.labelCustomList2Label = new System.Windows.Forms.Label();
            this.labelCustomList3 = new System.Windows.Forms.Label();
            this.labelCustomList2 = new System.Windows.Forms.Label();
            this.labelQuantity = new System.Windows.Forms.Label();
            this.textBoxQty = new System.Windows.Forms.TextBox();
            this.BtnViewScanned = new System.Windows.Forms.Button();
            this.panel3 = new System.Windows.Forms.Panel();
            this.labelQtyOnHand = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.labelSellUnitMeasure = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.labelBuyStandardCost = new System.Windows.Forms.Label();
            this.labelBaseSellingPrice = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.labelQtyOnOrder = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.labelLastPurchasePrice = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.labelUserFieldname7 = new System.Windows.Forms.Label();
            this.labelBuyUnitMeasure = new System.Windows.Forms.Label();
            this.btnNothing = new System.Windows.Forms.Button();
            this.buttonDeleteLast = new System.Windows.Forms.Button();
            this.buttonSIP = new System.Windows.Forms.Button();
            this.inputPanel1 = new Microsoft.WindowsCE.Forms.InputPanel(this.components);
            this.panel1.SuspendLayout();
            this.panel5.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // textBoxBarcode
            // 
            this.textBoxBarcode.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.textBoxBarcode.Location = new System.Drawing.Point(3, 27);
            this.textBoxBarcode.MaxLength = 30;
            this.textBoxBarcode.Name = "textBoxBarcode";
            this.textBoxBarcode.Size = new System.Drawing.Size(232, 29);
            this.textBoxBarcode.TabIndex = 1;
            this.textBoxBarcode.Text = "textBoxBarcode";
            this.textBoxBarcode.GotFocus += new System.EventHandler(this.textBoxBarcode_GotFocus);
            this.textBoxBarcode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxBarcode_KeyDown);
            this.textBoxBarcode.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxBarcode_KeyPress);
            this.textBoxBarcode.LostFocus += new System.EventHandler(this.textBoxBarcode_LostFocus);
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
            this.buttonClose.Location = new System.Drawing.Point(219, 2);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(21, 20);
            this.buttonClose.TabIndex = 1;
            this.buttonClose.Text = "X";
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // labelTitle
            // 
            this.labelTitle.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.labelTitle.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.labelTitle.Location = new System.Drawing.Point(4, 4);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(172, 16);
            this.labelTitle.Text = "Count Stock";
            // 
            // panel5
            // 
            this.panel5.BackColor = System.Drawing.Color.Bisque;
            this.panel5.Controls.Add(this.labelCustomField3Label);
            this.panel5.Controls.Add(this.labelCustomField2Label);
            this.panel5.Controls.Add(this.labelCustomField3);
            this.panel5.Controls.Add(this.labelCustomField2);
            this.panel5.Controls.Add(this.labelCustomField1Label);
            this.panel5.Controls.Add(this.labelCustomField1);
            this.panel5.Location = new System.Drawing.Point(738, 90);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(240, 185);
            // 
            // labelCustomField3Label
            // 
            this.labelCustomField3Label.Location = new System.Drawing.Point(5, 128);
            this.labelCustomField3Label.Name = "labelCustomField3Label";
            this.labelCustomField3Label.Size = new System.Drawing.Size(229, 18);
            this.labelCustomField3Label.Text = "labelCustomField3Label";
            // 
            // labelCustomField2Label
            // 
            this.labelCustomField2Label.Location = new System.Drawing.Point(5, 65);
            this.labelCustomField2Label.Name = "labelCustomField2Label";
            this.labelCustomField2Label.Size = new System.Drawing.Size(229, 18);
            this.labelCustomField2Label.Text = "labelCustomField2Label";
            // 
            // labelCustomField3
            // 
            this.labelCustomField3.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelCustomField3.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.labelCustomField3.Location = new System.Drawing.Point(5, 144);
            this.labelCustomField3.Name = "labelCustomField3";
            this.labelCustomField3.Size = new System.Drawing.Size(229, 40);
            this.labelCustomField3.Text = "labelCustomField3";
            // 
            // labelCustomField2
            // 
            this.labelCustomField2.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelCustomField2.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.labelCustomField2.Location = new System.Drawing.Point(5, 83);
            this.labelCustomField2.Name = "labelCustomField2";
            this.labelCustomField2.Size = new System.Drawing.Size(229, 40);
            this.labelCustomField2.Text = "labelCustomField2";
            // 
            // labelCustomField1Label
            // 
            this.labelCustomField1Label.Location = new System.Drawing.Point(5, 2);
            this.labelCustomField1Label.Name = "labelCustomField1Label";
            this.labelCustomField1Label.Size = new System.Drawing.Size(229, 18);
            this.labelCustomField1Label.Text = "labelCustomField1Label";
            // 
            // labelCustomField1
            // 
            this.labelCustomField1.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelCustomField1.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.labelCustomField1.Location = new System.Drawing.Point(5, 19);
            this.labelCustomField1.Name = "labelCustomField1";
            this.labelCustomField1.Size = new System.Drawing.Size(229, 40);
            this.labelCustomField1.Text = "labelCustomField1";
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.Bisque;
            this.panel2.Controls.Add(this.buttonPlusMinus);
            this.panel2.Controls.Add(this.labelItemNumber);
            this.panel2.Controls.Add(this.labelTotItemQty2);
            this.panel2.Controls.Add(this.labelTotItemQty);
            this.panel2.Controls.Add(this.label5);
            this.panel2.Controls.Add(this.labelQty);
            this.panel2.Controls.Add(this.labelBarcode);
            this.panel2.Controls.Add(this.labelDesc);
            this.panel2.Location = new System.Drawing.Point(0, 90);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(240, 185);
            // 
            // buttonPlusMinus
            // 
            this.buttonPlusMinus.Location = new System.Drawing.Point(185, 6);
            this.buttonPlusMinus.Name = "buttonPlusMinus";
            this.buttonPlusMinus.Size = new System.Drawing.Size(50, 20);
            this.buttonPlusMinus.TabIndex = 120;
            this.buttonPlusMinus.TabStop = false;
            this.buttonPlusMinus.Text = "F2 +/-";
            this.buttonPlusMinus.Click += new System.EventHandler(this.buttonPlusMinus_Click);
            // 
            // labelItemNumber
            // 
            this.labelItemNumber.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelItemNumber.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.labelItemNumber.Location = new System.Drawing.Point(4, 28);
            this.labelItemNumber.Name = "labelItemNumber";
            this.labelItemNumber.Size = new System.Drawing.Size(232, 40);
            this.labelItemNumber.Text = "labelItemNumber";
            // 
            // labelTotItemQty2
            // 
            this.labelTotItemQty2.Location = new System.Drawing.Point(4, 164);
            this.labelTotItemQty2.Name = "labelTotItemQty2";
            this.labelTotItemQty2.Size = new System.Drawing.Size(120, 20);
            this.labelTotItemQty2.Text = "Total Qty for Item";
            this.labelTotItemQty2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelTotItemQty
            // 
            this.labelTotItemQty.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelTotItemQty.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.labelTotItemQty.Location = new System.Drawing.Point(126, 164);
            this.labelTotItemQty.Name = "labelTotItemQty";
            this.labelTotItemQty.Size = new System.Drawing.Size(109, 20);
            this.labelTotItemQty.Text = "labelTotItemQty";
            this.labelTotItemQty.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(46, 140);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(78, 20);
            this.label5.Text = "Qty Entered";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelQty
            // 
            this.labelQty.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelQty.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.labelQty.Location = new System.Drawing.Point(126, 139);
            this.labelQty.Name = "labelQty";
            this.labelQty.Size = new System.Drawing.Size(109, 20);
            this.labelQty.Text = "labelQty";
            this.labelQty.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelBarcode
            // 
            this.labelBarcode.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelBarcode.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.labelBarcode.Location = new System.Drawing.Point(4, 4);
            this.labelBarcode.Name = "labelBarcode";
            this.labelBarcode.Size = new System.Drawing.Size(232, 20);
            this.labelBarcode.Text = "labelBarcode";
            // 
            // labelDesc
            // 
            this.labelDesc.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelDesc.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.labelDesc.Location = new System.Drawing.Point(4, 72);
            this.labelDesc.Name = "labelDesc";
            this.labelDesc.Size = new System.Drawing.Size(232, 58);
            this.labelDesc.Text = "labelDesc";
            // 
            // panel4
            // 
            this.panel4.BackColor = System.Drawing.Color.Bisque;
            this.panel4.Controls.Add(this.labelCustomList1Label);
            this.panel4.Controls.Add(this.labelCustomList1);
            this.panel4.Controls.Add(this.labelCustomList3Label);
            this.panel4.Controls.Add(this.labelCustomList2Label);
            this.panel4.Controls.Add(this.labelCustomList3);
            this.panel4.Controls.Add(this.labelCustomList2);
            this.panel4.Location = new System.Drawing.Point(492, 90);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(240, 185);
            // 
            // labelCustomList1Label
            // 
            this.labelCustomList1Label.Location = new System.Drawing.Point(5, 2);
            this.labelCustomList1Label.Name = "labelCustomList1Label";
            this.labelCustomList1Label.Size = new System.Drawing.Size(229, 18);
            this.labelCustomList1Label.Text = "labelCustomList1Label";
            // 
            // labelCustomList1
            // 
            this.labelCustomList1.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelCustomList1.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.labelCustomList1.Location = new System.Drawing.Point(5, 19);
            this.labelCustomList1.Name = "labelCustomList1";
            this.labelCustomList1.Size = new System.Drawing.Size(229, 40);
            this.labelCustomList1.Text = "labelCustomList1";
            // 
            // labelCustomList3Label
            // 
            this.labelCustomList3Label.Location = new System.Drawing.Point(5, 128);
            this.labelCustomList3Label.Name = "labelCustomList3Label";
            this.labelCustomList3Label.Size = new System.Drawing.Size(229, 18);
            this.labelCustomList3Label.Text = "labelCustomList3Label";
            // 
            // labelCustomList2Label
            // 
            this.labelCustomList2Label.Location = new System.Drawing.Point(5, 65);
            this.labelCustomList2Label.Name = "labelCustomList2Label";
            this.labelCustomList2Label.Size = new System.Drawing.Size(229, 18);
            this.labelCustomList2Label.Text = "labelCustomList2Label";
            // 
            // labelCustomList3
            // 
            this.labelCustomList3.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelCustomList3.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.labelCustomList3.Location = new System.Drawing.Point(5, 144);
            this.labelCustomList3.Name = "labelCustomList3";
            this.labelCustomList3.Size = new System.Drawing.Size(229, 40);
            this.labelCustomList3.Text = "labelCustomList3";
            // 
            // labelCustomList2
            // 
            this.labelCustomList2.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelCustomList2.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.labelCustomList2.Location = new System.Drawing.Point(5, 83);
            this.labelCustomList2.Name = "labelCustomList2";
            this.labelCustomList2.Size = new System.Drawing.Size(229, 40);
            this.labelCustomList2.Text = "labelCustomList2";
            // 
            // labelQuantity
            // 
            this.labelQuantity.Location = new System.Drawing.Point(69, 64);
            this.labelQuantity.Name = "labelQuantity";
            this.labelQuantity.Size = new System.Drawing.Size(56, 20);
            this.labelQuantity.Text = "Quantity";
            this.labelQuantity.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBoxQty
            // 
            this.textBoxQty.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.textBoxQty.Location = new System.Drawing.Point(126, 60);
            this.textBoxQty.MaxLength = 11;
            this.textBoxQty.Name = "textBoxQty";
            this.textBoxQty.Size = new System.Drawing.Size(109, 29);
            this.textBoxQty.TabIndex = 32;
            this.textBoxQty.Text = "textBoxQty";
            this.textBoxQty.GotFocus += new System.EventHandler(this.textBoxQty_GotFocus);
            this.textBoxQty.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxQty_KeyDown);
            this.textBoxQty.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxQty_KeyPress);
            // 
            // BtnViewScanned
            // 
            this.BtnViewScanned.Location = new System.Drawing.Point(3, 298);
            this.BtnViewScanned.Name = "BtnViewScanned";
            this.BtnViewScanned.Size = new System.Drawing.Size(116, 20);
            this.BtnViewScanned.TabIndex = 33;
            this.BtnViewScanned.Text = "F1 View Scanned";
            this.BtnViewScanned.Click += new System.EventHandler(this.BtnView_Click);
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.Bisque;
            this.panel3.Controls.Add(this.labelQtyOnHand);
            this.panel3.Controls.Add(this.label6);
            this.panel3.Controls.Add(this.label9);
            this.panel3.Controls.Add(this.labelSellUnitMeasure);
            this.panel3.Controls.Add(this.label2);
            this.panel3.Controls.Add(this.labelBuyStandardCost);
            this.panel3.Controls.Add(this.labelBaseSellingPrice);
            this.panel3.Controls.Add(this.label4);
            this.panel3.Controls.Add(this.labelQtyOnOrder);
            this.panel3.Controls.Add(this.label3);
            this.panel3.Controls.Add(this.labelLastPurchasePrice);
            this.panel3.Controls.Add(this.label1);
            this.panel3.Controls.Add(this.labelUserFieldname7);
            this.panel3.Controls.Add(this.labelBuyUnitMeasure);
            this.panel3.Location = new System.Drawing.Point(246, 90);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(240, 185);
            // 
            // labelQtyOnHand
            // 
            this.labelQtyOnHand.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelQtyOnHand.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.labelQtyOnHand.Location = new System.Drawing.Point(118, 140);
            this.labelQtyOnHand.Name = "labelQtyOnHand";
            this.labelQtyOnHand.Size = new System.Drawing.Size(117, 20);
            this.labelQtyOnHand.Text = "labelQtyOnHand";
            this.labelQtyOnHand.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(5, 143);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(107, 18);
            this.label6.Text = "Qty on Hand";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(1, 84);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(111, 18);
            this.label9.Text = "Sell Unit Measure";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelSellUnitMeasure
            // 
            this.labelSellUnitMeasure.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelSellUnitMeasure.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.labelSellUnitMeasure.Location = new System.Drawing.Point(118, 82);
            this.labelSellUnitMeasure.Name = "labelSellUnitMeasure";
            this.labelSellUnitMeasure.Size = new System.Drawing.Size(117, 20);
            this.labelSellUnitMeasure.Text = "labelSellUnitMeasure";
            this.labelSellUnitMeasure.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(5, 26);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(107, 18);
            this.label2.Text = "Buy Stand. Cost";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelBuyStandardCost
            // 
            this.labelBuyStandardCost.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelBuyStandardCost.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.labelBuyStandardCost.Location = new System.Drawing.Point(118, 26);
            this.labelBuyStandardCost.Name = "labelBuyStandardCost";
            this.labelBuyStandardCost.Size = new System.Drawing.Size(117, 20);
            this.labelBuyStandardCost.Text = "labelBuyStandardCost";
            this.labelBuyStandardCost.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelBaseSellingPrice
            // 
            this.labelBaseSellingPrice.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelBaseSellingPrice.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.labelBaseSellingPrice.Location = new System.Drawing.Point(118, 104);
            this.labelBaseSellingPrice.Name = "labelBaseSellingPrice";
            this.labelBaseSellingPrice.Size = new System.Drawing.Size(117, 20);
            this.labelBaseSellingPrice.Text = "labelBaseSellingPrice";
            this.labelBaseSellingPrice.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(5, 105);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(107, 18);
            this.label4.Text = "Base Selling Prc.";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelQtyOnOrder
            // 
            this.labelQtyOnOrder.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelQtyOnOrder.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.labelQtyOnOrder.Location = new System.Drawing.Point(118, 163);
            this.labelQtyOnOrder.Name = "labelQtyOnOrder";
            this.labelQtyOnOrder.Size = new System.Drawing.Size(117, 20);
            this.labelQtyOnOrder.Text = "labelQtyOnOrder";
            this.labelQtyOnOrder.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(5, 166);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(107, 18);
            this.label3.Text = "Qty on Order";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelLastPurchasePrice
            // 
            this.labelLastPurchasePrice.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelLastPurchasePrice.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.labelLastPurchasePrice.Location = new System.Drawing.Point(118, 48);
            this.labelLastPurchasePrice.Name = "labelLastPurchasePrice";
            this.labelLastPurchasePrice.Size = new System.Drawing.Size(117, 20);
            this.labelLastPurchasePrice.Text = "labelLastPurchasePrice";
            this.labelLastPurchasePrice.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(5, 49);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(107, 18);
            this.label1.Text = "Last Purch. Price";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelUserFieldname7
            // 
            this.labelUserFieldname7.Location = new System.Drawing.Point(1, 6);
            this.labelUserFieldname7.Name = "labelUserFieldname7";
            this.labelUserFieldname7.Size = new System.Drawing.Size(111, 18);
            this.labelUserFieldname7.Text = "Buy Unit Measure";
            this.labelUserFieldname7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelBuyUnitMeasure
            // 
            this.labelBuyUnitMeasure.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelBuyUnitMeasure.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.labelBuyUnitMeasure.Location = new System.Drawing.Point(118, 4);
            this.labelBuyUnitMeasure.Name = "labelBuyUnitMeasure";
            this.labelBuyUnitMeasure.Size = new System.Drawing.Size(117, 20);
            this.labelBuyUnitMeasure.Text = "labelBuyUnitMeasure";
            this.labelBuyUnitMeasure.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnNothing
            // 
            this.btnNothing.Location = new System.Drawing.Point(240, 281);
            this.btnNothing.Name = "btnNothing";
            this.btnNothing.Size = new System.Drawing.Size(79, 20);
            this.btnNothing.TabIndex = 47;
            this.btnNothing.TabStop = false;
            this.btnNothing.Text = "btnNothing";
            // 
            // buttonDeleteLast
            // 
            this.buttonDeleteLast.Location = new System.Drawing.Point(121, 298);
            this.buttonDeleteLast.Name = "buttonDeleteLast";
            this.buttonDeleteLast.Size = new System.Drawing.Size(116, 20);
            this.buttonDeleteLast.TabIndex = 70;
            this.buttonDeleteLast.Text = "F4 Delete Last";
            this.buttonDeleteLast.Click += new System.EventHandler(this.buttonDeleteLast_Click);
            // 
            // buttonSIP
            // 
            this.buttonSIP.Location = new System.Drawing.Point(4, 62);
            this.buttonSIP.Name = "buttonSIP";
            this.buttonSIP.Size = new System.Drawing.Size(67, 23);
            this.buttonSIP.TabIndex = 119;
            this.buttonSIP.Text = "Show Kbd";
            this.buttonSIP.Click += new System.EventHandler(this.buttonSIP_Click);
            // 
            // FormStocktake
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.NavajoWhite;
            this.ClientSize = new System.Drawing.Size(992, 320);
            this.ControlBox = false;
            this.Controls.Add(this.buttonSIP);
            this.Controls.Add(this.buttonDeleteLast);
            this.Controls.Add(this.btnNothing);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.BtnViewScanned);
            this.Controls.Add(this.labelQuantity);
            this.Controls.Add(this.textBoxQty);
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel5);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.textBoxBarcode);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormStocktake";
            this.Load += new System.EventHandler(this.FormStocktake_Load);
            this.Closed += new System.EventHandler(this.FormStocktake_Closed);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormStocktake_KeyDown);
            this.panel1.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TextBox textBoxBarcode;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Label labelCustomField3Label;
        private System.Windows.Forms.Label labelCustomField2Label;
        private System.Windows.Forms.Label labelCustomField3;
        private System.Windows.Forms.Label labelCustomField2;
        private System.Windows.Forms.Label labelCustomField1Label;
        private System.Windows.Forms.Label labelCustomField1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label labelQty;
        private System.Windows.Forms.Label labelBarcode;
        private System.Windows.Forms.Label labelDesc;

        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Label labelCustomList3Label;
        private System.Windows.Forms.Label labelCustomList2Label;
        private System.Windows.Forms.Label labelCustomList3;
        private System.Windows.Forms.Label labelCustomList2;
        private System.Windows.Forms.Label labelQuantity;
        private System.Windows.Forms.TextBox textBoxQty;
        internal System.Windows.Forms.Button BtnViewScanned;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label labelUserFieldname7;
        private System.Windows.Forms.Label labelBuyUnitMeasure;
        private System.Windows.Forms.Label labelCustomList1Label;
        private System.Windows.Forms.Label labelCustomList1;
        private System.Windows.Forms.Label labelTotItemQty2;
        private System.Windows.Forms.Label labelTotItemQty;
        private System.Windows.Forms.Button btnNothing;
        private System.Windows.Forms.Label labelTitle;
        private System.Windows.Forms.Label labelItemNumber;
        internal System.Windows.Forms.Button buttonDeleteLast;
        private System.Windows.Forms.Label labelQtyOnOrder;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label labelLastPurchasePrice;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label labelBaseSellingPrice;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label labelBuyStandardCost;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label labelSellUnitMeasure;
        private System.Windows.Forms.Label labelQtyOnHand;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Button buttonSIP;
        private System.Windows.Forms.Button buttonPlusMinus;
        private Microsoft.WindowsCE.Forms.InputPanel inputPanel1;
    }
}
