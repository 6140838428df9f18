/*
 * A Windows CE form for browsing the scanned records of one transaction, showing each one's item
 * details, changing its quantity or soft-deleting it. The constructor reads settings and Load
 * shows the last scanned record. A typed or laser-scanned barcode goes through ProcessBarcode,
 * which finds the item and then that item's scanned records in the transaction.
 * GetPLUDataAndDisplay and DoFormState set what is shown and which controls are active. The code
 * shares two cursors: EnqUserFile.CurrUserRec, the scanned record being shown or edited, and
 * EnqPLUFile.dataRowCurrItemLookupRec, its item row. An item lookup must succeed before
 * DisplayItemDetails reads that row.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlServerCe;
using Microsoft.WindowsCE.Forms;

namespace PeldaLor
{
    /// <summary>
    /// Summary description for FormEnquiry.
    /// </summary>
    public class FormEnquiry : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TextBox textBoxBarcode;
        private System.Windows.Forms.Label labelNewQtyLabel;
        private System.Windows.Forms.TextBox textBoxQty;
        private System.Windows.Forms.Button BtnChangeQty;
        private System.Windows.Forms.Label labelRecCount;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Label labelTitle;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label labelQty;
        private System.Windows.Forms.Label labelBarcode;
        private System.Windows.Forms.Label labelDesc;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Label labelTotItemQty2;
        private System.Windows.Forms.Label labelTotItemQty;
        private System.Windows.Forms.Label labelItemNumber;
        private System.Windows.Forms.Label labelTimeItemScanned;
        private System.Windows.Forms.Label label8;
        internal System.Windows.Forms.Button buttonDelete;
        private System.Windows.Forms.Label labelCustomField3Label;
        private System.Windows.Forms.Label labelCustomField2Label;
        private System.Windows.Forms.Label labelCustomField3;
        private System.Windows.Forms.Label labelCustomField2;
        private System.Windows.Forms.Label labelCustomField1Label;
        private System.Windows.Forms.Label labelCustomField1;
        private System.Windows.Forms.Label labelCustomList1Label;
        private System.Windows.Forms.Label labelCustomList1;
        private System.Windows.Forms.Label labelCustomList3Label;
        private System.Windows.Forms.Label labelCustomList2Label;
        private System.Windows.Forms.Label labelCustomList3;
        private System.Windows.Forms.Label labelCustomList2;
        private System.Windows.Forms.Label labelQtyOnHand;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label labelSellUnitMeasure;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label labelBuyStandardCost;
        private System.Windows.Forms.Label labelBaseSellingPrice;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label labelQtyOnOrder;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label labelLastPurchasePrice;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label labelUserFieldname7;
        private System.Windows.Forms.Label labelBuyUnitMeasure;
        private System.Windows.Forms.Button buttonPlusMinus;

        /// <summary>
        /// The screen modes that DoFormState switches between. ClearAll is numbered 1, so the
        /// others follow as 2, 3 and 4.
        /// </summary>
        private enum FormStates
        {
            ClearAll = 1,
            ItemFoundAskBarcode,
            ItemNotFoundAskBarcode,
            AskQuantity,
        }

        /// <summary>
        /// This is only compared against AdjustInventory, to decide whether negative quantities are
        /// allowed.
        /// </summary>
        private Defines.Func TheFunc;
        /// <summary>
        /// The transaction identifier. It limits which scanned records are loaded and which are
        /// summed for the total quantity.
        /// </summary>
        private string FTxnID;
        /// <summary>
        /// The item lookup store. Its dataRowCurrItemLookupRec is the row that DisplayItemDetails
        /// shows.
        /// </summary>
        private LanveTraDownloadCEDB EnqPLUFile;
        /// <summary>
        /// The scanned-record store. Its CurrUserRec is the record that is displayed, updated and
        /// marked deleted.
        /// </summary>
        private LanveTraUploadCEDB EnqUserFile;
        /// <summary>
        /// The last parsed quantity. It is reset to 0 whenever a value is rejected.
        /// </summary>
        private double QtyEntered;
        /// <summary>
        /// Which detail panel is visible, from 1 to 4. The Left and Right keys cycle through it.
        /// </summary>
        private int ScreenNb;
        /// <summary>
        /// Whichever text box last gained focus. It stays null until one does, and is used to put
        /// focus back after dialogs and button clicks.
        /// </summary>
        private Control FocusedControl;

        /// <summary>
        /// These four flags are fixed by the constructor and read throughout the form.
        /// </summary>
        private bool fStripLeadingZeros;
        private bool fDisplayItemDetails;
        private bool fAllowNegativeQty;
        private Defines.SecondarySearchField fSecondarySearchField;


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is only disposed when disposing is true and it exists. The base class is
            // disposed in every case.
            if (disposing && components != null) {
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
            this.textBoxBarcode = new System.Windows.Forms.TextBox();
            this.labelNewQtyLabel = new System.Windows.Forms.Label();
            this.textBoxQty = new System.Windows.Forms.TextBox();
            this.BtnChangeQty = new System.Windows.Forms.Button();
            this.labelRecCount = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.buttonClose = new System.Windows.Forms.Button();
            this.labelTitle = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.labelItemNumber = new System.Windows.Forms.Label();
            this.labelTotItemQty2 = new System.Windows.Forms.Label();
            this.labelTotItemQty = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.labelQty = new System.Windows.Forms.Label();
            this.labelBarcode = new System.Windows.Forms.Label();
            this.labelDesc = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.labelTimeItemScanned = new System.Windows.Forms.Label();
            this.buttonDelete = new System.Windows.Forms.Button();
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
            this.panel4 = new System.Windows.Forms.Panel();
            this.labelCustomList1Label = new System.Windows.Forms.Label();
            this.labelCustomList1 = new System.Windows.Forms.Label();
            this.labelCustomList3Label = new System.Windows.Forms.Label();
            this.labelCustomList2Label = new System.Windows.Forms.Label();
            this.labelCustomList3 = new System.Windows.Forms.Label();
            this.labelCustomList2 = new System.Windows.Forms.Label();
            this.panel5 = new System.Windows.Forms.Panel();
            this.labelCustomField3Label = new System.Windows.Forms.Label();
            this.labelCustomField2Label = new System.Windows.Forms.Label();
            this.labelCustomField3 = new System.Windows.Forms.Label();
            this.labelCustomField2 = new System.Windows.Forms.Label();
            this.labelCustomField1Label = new System.Windows.Forms.Label();
            this.labelCustomField1 = new System.Windows.Forms.Label();
            this.buttonPlusMinus = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel5.SuspendLayout();
            this.SuspendLayout();
            // 
            // textBoxBarcode
            // 
            this.textBoxBarcode.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.textBoxBarcode.Location = new System.Drawing.Point(3, 27);
            this.textBoxBarcode.MaxLength = 25;
            this.textBoxBarcode.Name = "textBoxBarcode";
            this.textBoxBarcode.Size = new System.Drawing.Size(232, 29);
            this.textBoxBarcode.TabIndex = 2;
            this.textBoxBarcode.Text = "textBoxBarcode";
            this.textBoxBarcode.GotFocus += new System.EventHandler(this.textBoxBarcode_GotFocus);
            this.textBoxBarcode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxBarcode_KeyDown);
            this.textBoxBarcode.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxBarcode_KeyPress);
            this.textBoxBarcode.LostFocus += new System.EventHandler(this.textBoxBarcode_LostFocus);
            // 
            // labelNewQtyLabel
            // 
            this.labelNewQtyLabel.Location = new System.Drawing.Point(57, 64);
            this.labelNewQtyLabel.Name = "labelNewQtyLabel";
            this.labelNewQtyLabel.Size = new System.Drawing.Size(66, 20);
            this.labelNewQtyLabel.Text = "New Qty";
            this.labelNewQtyLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxQty
            // 
            this.textBoxQty.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.textBoxQty.Location = new System.Drawing.Point(126, 59);
            this.textBoxQty.MaxLength = 15;
            this.textBoxQty.Name = "textBoxQty";
            this.textBoxQty.Size = new System.Drawing.Size(109, 29);
            this.textBoxQty.TabIndex = 12;
            this.textBoxQty.Text = "textBoxQty";
            this.textBoxQty.GotFocus += new System.EventHandler(this.textBoxQty_GotFocus);
            this.textBoxQty.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxQty_KeyDown);
            this.textBoxQty.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxQty_KeyPress);
            // 
            // BtnChangeQty
            // 
            this.BtnChangeQty.Location = new System.Drawing.Point(126, 59);
            this.BtnChangeQty.Name = "BtnChangeQty";
            this.BtnChangeQty.Size = new System.Drawing.Size(109, 29);
            this.BtnChangeQty.TabIndex = 23;
            this.BtnChangeQty.Text = "F1  Change Qty";
            this.BtnChangeQty.Click += new System.EventHandler(this.BtnChangeQty_Click);
            // 
            // labelRecCount
            // 
            this.labelRecCount.Location = new System.Drawing.Point(4, 299);
            this.labelRecCount.Name = "labelRecCount";
            this.labelRecCount.Size = new System.Drawing.Size(67, 20);
            this.labelRecCount.Text = "labelRecCount";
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
            this.labelTitle.Text = "Scanned Item Enquiry";
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.Bisque;
            this.panel2.Controls.Add(this.labelItemNumber);
            this.panel2.Controls.Add(this.labelTotItemQty2);
            this.panel2.Controls.Add(this.labelTotItemQty);
            this.panel2.Controls.Add(this.label5);
            this.panel2.Controls.Add(this.labelQty);
            this.panel2.Controls.Add(this.labelBarcode);
            this.panel2.Controls.Add(this.labelDesc);
            this.panel2.Controls.Add(this.label8);
            this.panel2.Controls.Add(this.labelTimeItemScanned);
            this.panel2.Location = new System.Drawing.Point(0, 90);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(240, 206);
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
            this.labelTotItemQty2.Location = new System.Drawing.Point(26, 157);
            this.labelTotItemQty2.Name = "labelTotItemQty2";
            this.labelTotItemQty2.Size = new System.Drawing.Size(98, 20);
            this.labelTotItemQty2.Text = "Total Item Qty";
            this.labelTotItemQty2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelTotItemQty
            // 
            this.labelTotItemQty.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelTotItemQty.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.labelTotItemQty.Location = new System.Drawing.Point(127, 157);
            this.labelTotItemQty.Name = "labelTotItemQty";
            this.labelTotItemQty.Size = new System.Drawing.Size(109, 20);
            this.labelTotItemQty.Text = "labelTotItemQty";
            this.labelTotItemQty.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(71, 136);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(53, 20);
            this.label5.Text = "Qty";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelQty
            // 
            this.labelQty.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelQty.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.labelQty.Location = new System.Drawing.Point(127, 135);
            this.labelQty.Name = "labelQty";
            this.labelQty.Size = new System.Drawing.Size(109, 20);
            this.labelQty.Text = "labelQty";
            this.labelQty.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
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
            this.labelDesc.Size = new System.Drawing.Size(232, 59);
            this.labelDesc.Text = "labelDesc ZZZZZZZZZZZZZZZZZZZZZZZZZZZZZZZZZZZZZZZZZZZZZZZZZ";
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(20, 182);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(64, 18);
            this.label8.Text = "Scanned";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelTimeItemScanned
            // 
            this.labelTimeItemScanned.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelTimeItemScanned.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.labelTimeItemScanned.Location = new System.Drawing.Point(87, 183);
            this.labelTimeItemScanned.Name = "labelTimeItemScanned";
            this.labelTimeItemScanned.Size = new System.Drawing.Size(148, 16);
            this.labelTimeItemScanned.Text = "27/05/11 23:45:59";
            this.labelTimeItemScanned.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // buttonDelete
            // 
            this.buttonDelete.Location = new System.Drawing.Point(121, 298);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new System.Drawing.Size(116, 20);
            this.buttonDelete.TabIndex = 81;
            this.buttonDelete.Text = "F4 Delete";
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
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
            this.panel3.Size = new System.Drawing.Size(240, 206);
            // 
            // labelQtyOnHand
            // 
            this.labelQtyOnHand.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelQtyOnHand.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.labelQtyOnHand.Location = new System.Drawing.Point(120, 139);
            this.labelQtyOnHand.Name = "labelQtyOnHand";
            this.labelQtyOnHand.Size = new System.Drawing.Size(117, 20);
            this.labelQtyOnHand.Text = "labelQtyOnHand";
            this.labelQtyOnHand.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(7, 142);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(107, 18);
            this.label6.Text = "Qty on Hand";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(3, 83);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(111, 18);
            this.label9.Text = "Sell Unit Measure";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelSellUnitMeasure
            // 
            this.labelSellUnitMeasure.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelSellUnitMeasure.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.labelSellUnitMeasure.Location = new System.Drawing.Point(120, 81);
            this.labelSellUnitMeasure.Name = "labelSellUnitMeasure";
            this.labelSellUnitMeasure.Size = new System.Drawing.Size(117, 20);
            this.labelSellUnitMeasure.Text = "labelSellUnitMeasure";
            this.labelSellUnitMeasure.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(7, 25);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(107, 18);
            this.label2.Text = "Buy Stand. Cost";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelBuyStandardCost
            // 
            this.labelBuyStandardCost.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelBuyStandardCost.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.labelBuyStandardCost.Location = new System.Drawing.Point(120, 25);
            this.labelBuyStandardCost.Name = "labelBuyStandardCost";
            this.labelBuyStandardCost.Size = new System.Drawing.Size(117, 20);
            this.labelBuyStandardCost.Text = "labelBuyStandardCost";
            this.labelBuyStandardCost.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelBaseSellingPrice
            // 
            this.labelBaseSellingPrice.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelBaseSellingPrice.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.labelBaseSellingPrice.Location = new System.Drawing.Point(120, 103);
            this.labelBaseSellingPrice.Name = "labelBaseSellingPrice";
            this.labelBaseSellingPrice.Size = new System.Drawing.Size(117, 20);
            this.labelBaseSellingPrice.Text = "labelBaseSellingPrice";
            this.labelBaseSellingPrice.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(7, 104);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(107, 18);
            this.label4.Text = "Base Selling Prc.";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelQtyOnOrder
            // 
            this.labelQtyOnOrder.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelQtyOnOrder.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.labelQtyOnOrder.Location = new System.Drawing.Point(120, 162);
            this.labelQtyOnOrder.Name = "labelQtyOnOrder";
            this.labelQtyOnOrder.Size = new System.Drawing.Size(117, 20);
            this.labelQtyOnOrder.Text = "labelQtyOnOrder";
            this.labelQtyOnOrder.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(7, 165);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(107, 18);
            this.label3.Text = "Qty on Order";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelLastPurchasePrice
            // 
            this.labelLastPurchasePrice.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelLastPurchasePrice.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.labelLastPurchasePrice.Location = new System.Drawing.Point(120, 47);
            this.labelLastPurchasePrice.Name = "labelLastPurchasePrice";
            this.labelLastPurchasePrice.Size = new System.Drawing.Size(117, 20);
            this.labelLastPurchasePrice.Text = "labelLastPurchasePrice";
            this.labelLastPurchasePrice.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(7, 48);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(107, 18);
            this.label1.Text = "Last Purch. Price";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelUserFieldname7
            // 
            this.labelUserFieldname7.Location = new System.Drawing.Point(3, 5);
            this.labelUserFieldname7.Name = "labelUserFieldname7";
            this.labelUserFieldname7.Size = new System.Drawing.Size(111, 18);
            this.labelUserFieldname7.Text = "Buy Unit Measure";
            this.labelUserFieldname7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelBuyUnitMeasure
            // 
            this.labelBuyUnitMeasure.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelBuyUnitMeasure.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.labelBuyUnitMeasure.Location = new System.Drawing.Point(120, 3);
            this.labelBuyUnitMeasure.Name = "labelBuyUnitMeasure";
            this.labelBuyUnitMeasure.Size = new System.Drawing.Size(117, 20);
            this.labelBuyUnitMeasure.Text = "labelBuyUnitMeasure";
            this.labelBuyUnitMeasure.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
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
            this.panel4.Size = new System.Drawing.Size(240, 206);
            // 
            // labelCustomList1Label
            // 
            this.labelCustomList1Label.Location = new System.Drawing.Point(6, 2);
            this.labelCustomList1Label.Name = "labelCustomList1Label";
            this.labelCustomList1Label.Size = new System.Drawing.Size(229, 18);
            this.labelCustomList1Label.Text = "labelCustomList1Label";
            // 
            // labelCustomList1
            // 
            this.labelCustomList1.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelCustomList1.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.labelCustomList1.Location = new System.Drawing.Point(6, 19);
            this.labelCustomList1.Name = "labelCustomList1";
            this.labelCustomList1.Size = new System.Drawing.Size(229, 40);
            this.labelCustomList1.Text = "labelCustomList1";
            // 
            // labelCustomList3Label
            // 
            this.labelCustomList3Label.Location = new System.Drawing.Point(6, 128);
            this.labelCustomList3Label.Name = "labelCustomList3Label";
            this.labelCustomList3Label.Size = new System.Drawing.Size(229, 18);
            this.labelCustomList3Label.Text = "labelCustomList3Label";
            // 
            // labelCustomList2Label
            // 
            this.labelCustomList2Label.Location = new System.Drawing.Point(6, 65);
            this.labelCustomList2Label.Name = "labelCustomList2Label";
            this.labelCustomList2Label.Size = new System.Drawing.Size(229, 18);
            this.labelCustomList2Label.Text = "labelCustomList2Label";
            // 
            // labelCustomList3
            // 
            this.labelCustomList3.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelCustomList3.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.labelCustomList3.Location = new System.Drawing.Point(6, 144);
            this.labelCustomList3.Name = "labelCustomList3";
            this.labelCustomList3.Size = new System.Drawing.Size(229, 40);
            this.labelCustomList3.Text = "labelCustomList3";
            // 
            // labelCustomList2
            // 
            this.labelCustomList2.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelCustomList2.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.labelCustomList2.Location = new System.Drawing.Point(6, 83);
            this.labelCustomList2.Name = "labelCustomList2";
            this.labelCustomList2.Size = new System.Drawing.Size(229, 40);
            this.labelCustomList2.Text = "labelCustomList2";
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
            this.panel5.Size = new System.Drawing.Size(240, 206);
            // 
            // labelCustomField3Label
            // 
            this.labelCustomField3Label.Location = new System.Drawing.Point(6, 128);
            this.labelCustomField3Label.Name = "labelCustomField3Label";
            this.labelCustomField3Label.Size = new System.Drawing.Size(229, 18);
            this.labelCustomField3Label.Text = "labelCustomField3Label";
            // 
            // labelCustomField2Label
            // 
            this.labelCustomField2Label.Location = new System.Drawing.Point(6, 65);
            this.labelCustomField2Label.Name = "labelCustomField2Label";
            this.labelCustomField2Label.Size = new System.Drawing.Size(229, 18);
            this.labelCustomField2Label.Text = "labelCustomField2Label";
            // 
            // labelCustomField3
            // 
            this.labelCustomField3.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelCustomField3.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.labelCustomField3.Location = new System.Drawing.Point(6, 144);
            this.labelCustomField3.Name = "labelCustomField3";
            this.labelCustomField3.Size = new System.Drawing.Size(229, 40);
            this.labelCustomField3.Text = "labelCustomField3";
            // 
            // labelCustomField2
            // 
            this.labelCustomField2.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelCustomField2.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.labelCustomField2.Location = new System.Drawing.Point(6, 83);
            this.labelCustomField2.Name = "labelCustomField2";
            this.labelCustomField2.Size = new System.Drawing.Size(229, 40);
            this.labelCustomField2.Text = "labelCustomField2";
            // 
            // labelCustomField1Label
            // 
            this.labelCustomField1Label.Location = new System.Drawing.Point(6, 2);
            this.labelCustomField1Label.Name = "labelCustomField1Label";
            this.labelCustomField1Label.Size = new System.Drawing.Size(229, 18);
            this.labelCustomField1Label.Text = "labelCustomField1Label";
            // 
            // labelCustomField1
            // 
            this.labelCustomField1.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelCustomField1.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.labelCustomField1.Location = new System.Drawing.Point(6, 19);
            this.labelCustomField1.Name = "labelCustomField1";
            this.labelCustomField1.Size = new System.Drawing.Size(229, 40);
            this.labelCustomField1.Text = "labelCustomField1";
            // 
            // buttonPlusMinus
            // 
            this.buttonPlusMinus.Location = new System.Drawing.Point(3, 64);
            this.buttonPlusMinus.Name = "buttonPlusMinus";
            this.buttonPlusMinus.Size = new System.Drawing.Size(56, 20);
            this.buttonPlusMinus.TabIndex = 89;
            this.buttonPlusMinus.TabStop = false;
            this.buttonPlusMinus.Text = "F2  +/-";
            this.buttonPlusMinus.Click += new System.EventHandler(this.buttonPlusMinus_Click);
            // 
            // FormEnquiry
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.LightSkyBlue;
            this.ClientSize = new System.Drawing.Size(1010, 320);
            this.ControlBox = false;
            this.Controls.Add(this.buttonPlusMinus);
            this.Controls.Add(this.buttonDelete);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.panel5);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.labelRecCount);
            this.Controls.Add(this.BtnChangeQty);
            this.Controls.Add(this.labelNewQtyLabel);
            this.Controls.Add(this.textBoxQty);
            this.Controls.Add(this.textBoxBarcode);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormEnquiry";
            this.Text = "Scanned Item Enquiry";
            this.Load += new System.EventHandler(this.FormEnquiry_Load);
            this.Closed += new System.EventHandler(this.FormEnquiry_Closed);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormEnquiry_KeyDown);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// The designer code runs first so that the controls exist before buttonPlusMinus is
        /// touched at the end.
        /// </summary>
        public FormEnquiry(Defines.Func FuncType, string TheTxnID, LanveTraDownloadCEDB TheEnqPLUFile, LanveTraUploadCEDB TheEnqUserFile)
		{
			//
			// Required for Windows Form Designer support
			//
            InitializeComponent();

            TheFunc = FuncType;
            FTxnID = TheTxnID;
            EnqPLUFile = TheEnqPLUFile;
            EnqUserFile = TheEnqUserFile;

            // The settings come from an XML ini file at a fixed device path. Each GetSetting call
            // passes false or 0 as its third argument.
            BLXMLIniFile IniFile = new BLXMLIniFile("\\Backup\\BLData\\", "PeldaLor");

            fStripLeadingZeros = IniFile.GetSetting("General", "StripLeadingZeros", false);
            fDisplayItemDetails = IniFile.GetSetting("General", "DisplayItemDetails", false);

            // Only the AdjustInventory function allows negative quantities. The same flag shows
            // the +/- button and enables F2.
            fAllowNegativeQty = (TheFunc == Defines.Func.AdjustInventory);

            // The stored integer is cast straight to the SecondarySearchField enum and passed to
            // every barcode search.
            fSecondarySearchField = (Defines.SecondarySearchField)IniFile.GetSetting("General", "SecondarySearchField", 0);

            buttonPlusMinus.Visible = fAllowNegativeQty;
        }

        private void FormEnquiry_Load(object sender, System.EventArgs e)
        {
            // The designer places the four panels side by side at x = 0, 246, 492 and 738, which
            // is why the form is 1010 wide. Here they are stacked at one spot, so DoScreen only
            // has to toggle visibility.
            panel2.Left = 0;
            panel2.Top = 90;
            panel3.Left = 0;
            panel3.Top = 90;
            panel4.Left = 0;
            panel4.Top = 90;
            panel5.Left = 0;
            panel5.Top = 90;

            DeviceSpecific.KeyboardAlphaModeOff();
    
            // The screen is blanked and focus is put on the barcode box before any record is read.
            // If nothing is found, the form closes with the screen still empty.
            DoFormState(FormStates.ClearAll);

            // get details of scanned txnID
            if (!EnqUserFile.GetScannedIDsByTxnID(FTxnID)) {
                // Closing inside Load needs the return that follows, so no record read is
                // attempted on a closing form.
                MessageBox.Show("Nothing scanned for this location", "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                Close();
                return;
            }

            // go to last record
            if (EnqUserFile.ReadLastRecord()) {
                // Browsing starts at the most recent scanned record of the transaction.
                GetPLUDataAndDisplay(EnqUserFile.CurrUserRec.Scanned_ItemUID);
            }
        }

        private void EnableScanner()
        {
            // The handler is removed before it is added, so repeated GotFocus events never
            // subscribe it twice. In C#, removing a delegate that is not subscribed does nothing.
            BLLaserScannerMDA.Scanned -= new BLLaserScannerMDA.LaserEventHandler(BLLaserScannerMDA_Scanned);
            BLLaserScannerMDA.Scanned += new BLLaserScannerMDA.LaserEventHandler(BLLaserScannerMDA_Scanned);
            BLLaserScannerMDA.ScannerEnable();
        }

        private void DisableScanner()
        {
            // The scanner is disabled first, then the handler is detached, so no scan arrives
            // after the form stops listening.
            BLLaserScannerMDA.ScannerDisable();
            BLLaserScannerMDA.Scanned -= new BLLaserScannerMDA.LaserEventHandler(BLLaserScannerMDA_Scanned);
        }

        private void RestoreFocusedControl()
        {
            // Nothing happens until one of the two text boxes has had focus at least once.
            if (FocusedControl != null) {
                FocusedControl.Focus();
            }
        }

        /// <summary>
        /// All panels are recoloured to the form's back colour. Screen 0 hides every panel, and 1
        /// to 4 show exactly one (1 = item, 2 = prices and stock, 3 = custom lists, 4 = custom
        /// fields). Any other number leaves visibility unchanged. DoEvents makes the change paint
        /// before the caller goes on.
        /// </summary>
        private void DoScreen(int TheScreenNb)
        {
            panel2.BackColor = BackColor;
            panel3.BackColor = BackColor;
            panel4.BackColor = BackColor;
            panel5.BackColor = BackColor;

            if (TheScreenNb == 0) {
                panel2.Visible = false;
                panel3.Visible = false;
                panel4.Visible = false;
                panel5.Visible = false;
            }

            if (TheScreenNb == 1) {
                panel2.Visible = true;
                panel3.Visible = false;
                panel4.Visible = false;
                panel5.Visible = false;
            }
            else if (TheScreenNb == 2) {
                panel2.Visible = false;
                panel3.Visible = true;
                panel4.Visible = false;
                panel5.Visible = false;
             }
            else if (TheScreenNb == 3) {
                panel2.Visible = false;
                panel3.Visible = false;
                panel4.Visible = true;
                panel5.Visible = false;
            }
            else if (TheScreenNb == 4) {
                panel2.Visible = false;
                panel3.Visible = false;
                panel4.Visible = false;
                panel5.Visible = true;
            }
            
            Application.DoEvents();
        }

        /// <summary>
        /// The caption labels are reset to their defaults because DisplayItemDetails only
        /// overwrites a caption when the item row has a non-empty label. Without this reset, the
        /// previous item's captions would carry over.
        /// </summary>
        private void ClearItemDetails()
        {
            labelCustomField1Label.Text = "Custom Field 1";
            labelCustomField2Label.Text = "Custom Field 2";
            labelCustomField3Label.Text = "Custom Field 3";
            labelCustomList1Label.Text = "Custom List 1";
            labelCustomList2Label.Text = "Custom List 2";
            labelCustomList3Label.Text = "Custom List 3";

            labelBarcode.Text = "";
            labelItemNumber.Text = "";
            labelDesc.Text = "";
            labelQty.Text = "";
            labelTotItemQty.Text = "";
            labelCustomField1.Text = "";
            labelCustomField2.Text = "";
            labelCustomField3.Text = "";
            labelCustomList1.Text = "";
            labelCustomList2.Text = "";
            labelCustomList3.Text = "";

            labelBuyUnitMeasure.Text = "";
            labelBuyStandardCost.Text = "";
            labelLastPurchasePrice.Text = "";
            labelSellUnitMeasure.Text = "";
            labelBaseSellingPrice.Text = "";
            labelQtyOnHand.Text = "";
            labelQtyOnOrder.Text = "";
        }

        private void DisplayTotalQty()
        {
            double qty;

            // Asks EnqUserFile for the summed quantity of the current item within this
            // transaction. "Err" is shown if that query reports failure.
            if (EnqUserFile.GetTotalCountedByItemAndTxnIdentifier(EnqUserFile.CurrUserRec.Scanned_ItemUID, FTxnID, out qty)) {
                labelTotItemQty.Text = GenFuncs.FormatAsQuantity(qty);
            }
            else {
                labelTotItemQty.Text = "Err";
            }
        }

        /// <summary>
        /// GetItemByUID or a barcode search must already have set dataRowCurrItemLookupRec. The
        /// quantity and scan time come from the scanned record, and everything else comes from the
        /// item row.
        /// </summary>
        private void DisplayItemDetails()
        {
            labelQty.Text = GenFuncs.FormatAsQuantity(EnqUserFile.CurrUserRec.Scanned_Quantity);
            labelTimeItemScanned.Text = EnqUserFile.CurrUserRec.Scanned_DateTime.ToString();

            // Each custom caption replaces the default only when the row supplies one.
            if (EnqPLUFile.dataRowCurrItemLookupRec["CustomField1_Label"].ToString() != "") {
                labelCustomField1Label.Text = EnqPLUFile.dataRowCurrItemLookupRec["CustomField1_Label"].ToString();
            }
            if (EnqPLUFile.dataRowCurrItemLookupRec["CustomField2_Label"].ToString() != "") {
                labelCustomField2Label.Text = EnqPLUFile.dataRowCurrItemLookupRec["CustomField2_Label"].ToString();
            }
            if (EnqPLUFile.dataRowCurrItemLookupRec["CustomField3_Label"].ToString() != "") {
                labelCustomField3Label.Text = EnqPLUFile.dataRowCurrItemLookupRec["CustomField3_Label"].ToString();
            }
            if (EnqPLUFile.dataRowCurrItemLookupRec["CustomList1_Label"].ToString() != "") {
                labelCustomList1Label.Text = EnqPLUFile.dataRowCurrItemLookupRec["CustomList1_Label"].ToString();
            }
            if (EnqPLUFile.dataRowCurrItemLookupRec["CustomList2_Label"].ToString() != "") {
                labelCustomList2Label.Text = EnqPLUFile.dataRowCurrItemLookupRec["CustomList2_Label"].ToString();
            }
            if (EnqPLUFile.dataRowCurrItemLookupRec["CustomList3_Label"].ToString() != "") {
                labelCustomList3Label.Text = EnqPLUFile.dataRowCurrItemLookupRec["CustomList3_Label"].ToString();
            }
            
            labelBarcode.Text = EnqPLUFile.dataRowCurrItemLookupRec["Barcode"].ToString();
            labelItemNumber.Text = EnqPLUFile.dataRowCurrItemLookupRec["Number"].ToString();
            labelDesc.Text = EnqPLUFile.dataRowCurrItemLookupRec["Name"].ToString();
            labelCustomField1.Text = EnqPLUFile.dataRowCurrItemLookupRec["CustomField1_Value"].ToString();
            labelCustomField2.Text = EnqPLUFile.dataRowCurrItemLookupRec["CustomField2_Value"].ToString();
            labelCustomField3.Text = EnqPLUFile.dataRowCurrItemLookupRec["CustomField3_Value"].ToString();
            labelCustomList1.Text = EnqPLUFile.dataRowCurrItemLookupRec["CustomList1_Value"].ToString();
            labelCustomList2.Text = EnqPLUFile.dataRowCurrItemLookupRec["CustomList2_Value"].ToString();
            labelCustomList3.Text = EnqPLUFile.dataRowCurrItemLookupRec["CustomList3_Value"].ToString();
        
            labelBuyUnitMeasure.Text = EnqPLUFile.dataRowCurrItemLookupRec["BuyingDetails_BuyingUnitOfMeasure"].ToString();
            // Each numeric column is turned into text and then parsed. The text must be something
            // double.Parse accepts, or an exception leaves this method part-way through.
            labelBuyStandardCost.Text = GenFuncs.FormatAsPrice(double.Parse(EnqPLUFile.dataRowCurrItemLookupRec["BuyingDetails_StandardCost"].ToString()));
            labelLastPurchasePrice.Text = GenFuncs.FormatAsPrice(double.Parse(EnqPLUFile.dataRowCurrItemLookupRec["BuyingDetails_LastPurchasePrice"].ToString()));
            labelSellUnitMeasure.Text = EnqPLUFile.dataRowCurrItemLookupRec["SellingDetails_SellingUnitOfMeasure"].ToString();
            labelBaseSellingPrice.Text = GenFuncs.FormatAsPrice(double.Parse(EnqPLUFile.dataRowCurrItemLookupRec["SellingDetails_BaseSellingPrice"].ToString()));
            labelQtyOnHand.Text = GenFuncs.FormatAsQuantity(double.Parse(EnqPLUFile.dataRowCurrItemLookupRec["QuantityOnHand"].ToString()));
            labelQtyOnOrder.Text = GenFuncs.FormatAsQuantity(double.Parse(EnqPLUFile.dataRowCurrItemLookupRec["QuantityOnOrder"].ToString()));
        
            DisplayTotalQty();

            // This runs after everything else is filled in, so a deleted record shows its item
            // number and barcode but has its description replaced and its quantity blanked.
            if (EnqUserFile.CurrUserRec.Scanned_Deleted) {
                labelDesc.Text = "RECORD DELETED";
                labelQty.Text = "";
            }
            
            BtnChangeQty.Enabled = !EnqUserFile.CurrUserRec.Scanned_Deleted;
            buttonDelete.Enabled = !EnqUserFile.CurrUserRec.Scanned_Deleted;

            // The position is shown 1-based. For example, row index 2 of 5 rows shows "3/5".
            labelRecCount.Text = string.Format("{0:d}/{1:d}", EnqUserFile.GetdsScannedIDsCurrentRowIndex + 1, EnqUserFile.GetdsScannedIDsRowCount);
        }

        private void DoFormState(FormStates State)
        {
            switch (State)
            {
                case FormStates.ClearAll:
                    // Clearing also shows panel 1 and hides the quantity entry, leaving only the
                    // barcode box active.
                    ClearItemDetails();

                    ScreenNb = 1;
                    DoScreen(ScreenNb);

                    labelNewQtyLabel.Visible = false;
                    textBoxQty.Visible = false;
                    textBoxQty.Text = "";
                    BtnChangeQty.Visible = false;
                    textBoxBarcode.Enabled = true;
                    textBoxBarcode.Text = "";
                    textBoxBarcode.Focus();
                    
                    // ClearAll disables delete until a record is shown. DisplayItemDetails then
                    // enables it for records that are not deleted.
                    buttonDelete.Enabled = false;
                    break;

                case FormStates.ItemFoundAskBarcode:
                    // The details are redrawn from the current records, so a quantity just saved
                    // by UpdateUserRecord appears here.
                    DisplayItemDetails();
                    
                    textBoxBarcode.Enabled = true;
                    textBoxBarcode.Text = "";
                    textBoxBarcode.Focus();
                    BtnChangeQty.Visible = true;
                    labelNewQtyLabel.Visible = false;
                    textBoxQty.Visible = false;
                    buttonDelete.Enabled = true;
                    break;

                case FormStates.ItemNotFoundAskBarcode:
                    ClearItemDetails();

                    ScreenNb = 1;
                    DoScreen(ScreenNb);
                    
                    textBoxBarcode.Enabled = true;
                    textBoxBarcode.Text = "";
                    textBoxBarcode.Focus();
                    BtnChangeQty.Visible = false;
                    labelNewQtyLabel.Visible = false;
                    textBoxQty.Visible = false;
                    buttonDelete.Enabled = false;
                    break;

                case FormStates.AskQuantity:
                    // Focus moves to the quantity box, so the barcode box's LostFocus turns the
                    // scanner off. textBoxQty_GotFocus then records the quantity box as
                    // FocusedControl.
                    textBoxBarcode.Enabled = false;
                    BtnChangeQty.Visible = false;
                    labelNewQtyLabel.Visible = true;
                    textBoxQty.Visible = true;
                    textBoxQty.Text = "";
                    textBoxQty.Focus();
                    buttonDelete.Enabled = false;
                    break;
            }
        }

        private void GetPLUDataAndDisplay(System.Guid CurrItemUID)
        {
            // Clearing first means a failed item lookup leaves a blank screen, with Change Qty
            // hidden and Delete disabled.
            DoFormState(FormStates.ClearAll);

            if (!EnqPLUFile.GetItemByUID(CurrItemUID)) {
                return;
            }
            
            DisplayItemDetails();
            // Change Qty is shown after DisplayItemDetails has set its Enabled state, so on a
            // deleted record it is visible but disabled.
            BtnChangeQty.Visible = true;
        }

        private void textBoxBarcode_GotFocus(object sender, System.EventArgs e)
        {
            // The laser scanner is active only while the barcode box has focus.
            FocusedControl = textBoxBarcode;
            EnableScanner();
        }

        private void textBoxBarcode_LostFocus(object sender, System.EventArgs e)
        {
            DisableScanner();
        }

        private void textBoxBarcode_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Escape in the barcode box closes the whole form.
            if (e.KeyCode == Keys.Escape) {
                Close();
                return;
            }

            // Keyboard entry has no symbology, so "Unknown" is passed to ManipulateBarcode.
            if (e.KeyCode == Keys.Enter && textBoxBarcode.Text.Length > 0) {
                ProcessBarcode(textBoxBarcode.Text, "Unknown");
            }
        }

        private void ProcessBarcode(string BarcodeStr, string Symbology)
        {
            // The barcode is normalised first, optionally stripping leading zeros, so the search
            // and any error message use the adjusted text.
            BarcodeStr = GenFuncs.ManipulateBarcode(BarcodeStr, Symbology, fStripLeadingZeros);

            int NbRecsFound;
            if (!EnqPLUFile.SearchByBarcode(BarcodeStr, fSecondarySearchField, out NbRecsFound)) {
                MessageBox.Show("Item not on file\n\n" + BarcodeStr, "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                DoFormState(FormStates.ItemNotFoundAskBarcode);
                return;
            }
            
            // With several matches, a sound is played and a modal chooser is opened on the same
            // EnqPLUFile. The code below reads dataRowCurrItemLookupRec["UID"], so whichever row
            // is current after the dialog is the one used.
            if (NbRecsFound > 1) {
                BLSound LSound = new BLSound("Question.wav");
                LSound.Play();
                FormSelectFromDuplicates FormChoose = new FormSelectFromDuplicates(EnqPLUFile, NbRecsFound);
                FormChoose.ShowDialog();
                FormChoose.Dispose();
            }
            else {
                // A single match is made the current item row by reading index 0.
                EnqPLUFile.ReadItemRecord(0);
            }

            // Looks up the scanned records of the chosen item within this transaction. When any
            // exist, the last one is shown, and then the barcode box is reset for the next scan.
            if (EnqUserFile.GetScannedIDsByItemIDAndTxnID((Guid)EnqPLUFile.dataRowCurrItemLookupRec["UID"], FTxnID)) {
                // go to last record
                if (EnqUserFile.ReadLastRecord()) {
                    GetPLUDataAndDisplay(EnqUserFile.CurrUserRec.Scanned_ItemUID);
                }
                DoFormState(FormStates.ItemFoundAskBarcode);
            }
            else {
                // The item exists in the lookup file but has no scan in this transaction. The
                // screen is cleared back to barcode entry.
                MessageBox.Show("Item has not been scanned\n\n" + BarcodeStr.Trim(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                DoFormState(FormStates.ItemNotFoundAskBarcode);
            }
        }

        private bool UpdateUserRecord()
        {
            try {
                // Formatting to three decimals and parsing again rounds the entry. For example,
                // "2.34567" becomes "    2.346" and then 2.346. The width of 9 only pads. Any
                // parse failure, including empty or non-numeric text, falls into the catch.
                string tempstr = string.Format("{0,9:f3}", double.Parse(textBoxQty.Text));
                QtyEntered = double.Parse(tempstr);
            }
            catch {
                MessageBox.Show("Invalid Quantity", "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                // AskQuantity empties the quantity box and keeps focus there, so the user
                // re-enters the value.
                DoFormState(FormStates.AskQuantity);
                return false;
            }
            
            if (QtyEntered < 0 && !fAllowNegativeQty) {
                MessageBox.Show("Quantity cannot be Negative", "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                QtyEntered = 0;
                DoFormState(FormStates.AskQuantity);
                return false;
            }

            // Values above 9,999,999.999 are refused outright.
            if (QtyEntered > 9.999999999E6) {
                MessageBox.Show("Invalid Quantity - Too Large", "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                QtyEntered = 0;
                DoFormState(FormStates.AskQuantity);
                return false;
            }

            // Values from 100000 up to that limit need confirmation. No is the default button, so
            // pressing Enter at the prompt rejects the value.
            if (QtyEntered > 99999) {
                DialogResult result = MessageBox.Show("Very large quantity entered. Are you sure?",
                    "Question", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);

                if (result != DialogResult.Yes) {
                    QtyEntered = 0;
                    DoFormState(FormStates.AskQuantity);
                    return false;
                }
            }
            
            // The record is updated by its ID and then re-read, so CurrUserRec holds the stored
            // quantity before it is redisplayed.
            EnqUserFile.UpdateScannedRecQuantityByScannedID(EnqUserFile.CurrUserRec.Scanned_ID, QtyEntered);
            EnqUserFile.ReadThisRecord(EnqUserFile.CurrUserRec.Scanned_ID);

            return true;
        }

        private void textBoxQty_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Escape cancels the edit and returns to the item display without saving.
            if (e.KeyCode == Keys.Escape) {
                DoFormState(FormStates.ItemFoundAskBarcode);
                return;
            }

            if (e.KeyCode == Keys.Enter && textBoxQty.Text.Length > 0) {
                // On failure UpdateUserRecord has already put the form back into quantity entry,
                // so the method just stops.
                if (!UpdateUserRecord()) {
                    return;
                }

                DoFormState(FormStates.ItemFoundAskBarcode);
                return;
            }
        }

        private void BtnChangeQty_Click(object sender, System.EventArgs e)
        {
            DoFormState(FormStates.AskQuantity);
        }

        private void pictureBoxFirst_Click(object sender, System.EventArgs e)
        {
            // Each navigation handler moves EnqUserFile's cursor and redisplays only when the read
            // succeeds. If the read fails, the current display is left as it is.
            if (!EnqUserFile.ReadFirstRecord()) {
                return;
            }

            GetPLUDataAndDisplay(EnqUserFile.CurrUserRec.Scanned_ItemUID);
        }

        private void pictureBoxPrev_Click(object sender, System.EventArgs e)
        {
            if (!EnqUserFile.ReadPrevRecord()) {
                return;
            }
            
            GetPLUDataAndDisplay(EnqUserFile.CurrUserRec.Scanned_ItemUID);
        }

        private void pictureBoxNext_Click(object sender, System.EventArgs e)
        {
            if (!EnqUserFile.ReadNextRecord()) {
                return;
            }
            
            GetPLUDataAndDisplay(EnqUserFile.CurrUserRec.Scanned_ItemUID);
        }

        private void pictureBoxLast_Click(object sender, System.EventArgs e)
        {
            if (!EnqUserFile.ReadLastRecord()) {
                return;
            }
            
            GetPLUDataAndDisplay(EnqUserFile.CurrUserRec.Scanned_ItemUID);
        }

        private void buttonClose_Click(object sender, System.EventArgs e)
        {
            // Closing raises Closed, which releases the scanner.
            Close();
        }

        private void textBoxBarcode_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter is marked handled here to stop the default key sound. Escape is not needed
            // here because KeyDown closes the form on it.
            if (e.KeyChar == (char)13)
            {
                e.Handled = true;
            }
        }

        private void textBoxQty_KeyPress(object sender, KeyPressEventArgs e)
        {
            // prevent annoying sound when pressing Enter or Escape
            if (e.KeyChar == (char)13 || e.KeyChar == (char)27)
            {
                // Character 13 is Enter and 27 is Escape.
                e.Handled = true;
            }
        }

        private void FormEnquiry_Closed(object sender, System.EventArgs e)
        {
            // Releases the scanner in case the barcode box still had focus when the form closed.
            DisableScanner();
        }

        /// <summary>
        /// KeyPreview is on, so this sees every key before the focused text box does. The function
        /// keys mirror the on-screen buttons, while F3 and F5 do nothing.
        /// </summary>
        private void FormEnquiry_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                // F1 obeys the Change Qty button, which is hidden or disabled on a deleted record
                // and when nothing is displayed.
                if (BtnChangeQty.Visible && BtnChangeQty.Enabled) {
                    DoFormState(FormStates.AskQuantity);
                }
                return;
            }

            if (e.KeyCode == Keys.F2) {
                // The sign toggle is only available when negative quantities are allowed, which
                // matches the visibility of the +/- button.
                if (fAllowNegativeQty) {
                    ChangeQtyPosToNegAndVV();
                }
                return;
            }

            if (e.KeyCode == Keys.F3) {
                return;
            }

            if (e.KeyCode == Keys.F4) {
                // Going through the button's Enabled state keeps F4 unable to delete when there is
                // no record, the form is in quantity entry, or the record is already deleted.
                if (buttonDelete.Enabled) {
                    buttonDelete_Click(sender, e);
                }
                return;
            }

            if (e.KeyCode == Keys.F5)
            {
                return;
            }

            // Left and Right cycle the detail panels with wrap-around: Left from 1 goes to 4 and
            // Right from 4 goes to 1. When DisplayItemDetails is off, only panel 1 is ever shown.
            if (e.KeyCode == Keys.Left) {
                if (!fDisplayItemDetails) {
                    return;
                }
                if (ScreenNb == 1) {
                    ScreenNb = 4;
                }
                else {
                    ScreenNb--;
                }
                DoScreen(ScreenNb);
                return;
            }
            if (e.KeyCode == Keys.Right) {
                if (!fDisplayItemDetails) {
                    return;
                }
                if (ScreenNb == 4) {
                    ScreenNb = 1;
                }
                else {
                    ScreenNb++;
                }
                DoScreen(ScreenNb);
                return;
            }
            if (e.KeyCode == Keys.Up) {
                // Up and Down step to the previous and next scanned record in EnqUserFile's
                // current list.
                pictureBoxPrev_Click(sender, e);
                return;
            }

            if (e.KeyCode == Keys.Down) {
                pictureBoxNext_Click(sender, e);
                return;
            }
        }

        private void buttonDelete_Click(object sender, System.EventArgs e)
        {
            // No is the default button, so an accidental Enter does not delete.
            DialogResult result = MessageBox.Show("Delete barcode " + EnqUserFile.CurrUserRec.Scanned_ItemBarcode + " ?",
                "Question", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
            if (result == DialogResult.Yes) {
                // The record is only marked deleted. Re-reading and redisplaying it then shows
                // "RECORD DELETED" with the edit and delete buttons disabled.
                EnqUserFile.MarkScannedRecAsDeletedByID(EnqUserFile.CurrUserRec.Scanned_ID);
                EnqUserFile.ReadThisRecord(EnqUserFile.CurrUserRec.Scanned_ID);
                GetPLUDataAndDisplay(EnqUserFile.CurrUserRec.Scanned_ItemUID);
            }
            // Focus goes back to the last text box whether or not the delete happened, because the
            // message box took focus.
            RestoreFocusedControl();
        }

        private void BLLaserScannerMDA_Scanned(string BarcodeStr, string Symbology)
        {
            // The scanned text is copied into the box so the user sees it. The scanner's own
            // symology name is then passed on for barcode adjustment.
            textBoxBarcode.Text = BarcodeStr;
            ProcessBarcode(BarcodeStr, Symbology);
        }

        private void textBoxQty_GotFocus(object sender, EventArgs e)
        {
            // Recording this lets the +/- button and F2 send focus back to the quantity box.
            FocusedControl = textBoxQty;
        }

        private void ChangeQtyPosToNegAndVV()
        {
            // The sign of the quantity box's text is flipped even when the box is hidden.
            textBoxQty.Text = GenFuncs.ConvertPosToNegOrViceVersa(textBoxQty.Text);
            RestoreFocusedControl();
            // The selection is cleared and the caret moved to the end, so further typed digits
            // append instead of replacing the text.
            if (FocusedControl == textBoxQty) {
                textBoxQty.SelectionLength = 0;
                textBoxQty.SelectionStart = textBoxQty.TextLength;
                textBoxQty.ScrollToCaret();
            }
        }

        private void buttonPlusMinus_Click(object sender, EventArgs e)
        {
            // This button has TabStop off, so clicking it is the only way it gets focus, and
            // RestoreFocusedControl then moves focus back.
            ChangeQtyPosToNegAndVV();
        }
    }
}
