/*
 * Shows the barcode, description, quantity, price, discount, total, job and tax code of one item
 * in a sales transaction, and lets the user pick one of seven actions for it. The choice is not
 * carried out here: each action only stores a value in the public MenuOption field and closes the
 * form, so the caller reads MenuOption after the form is gone. Clicking a button, pressing Enter
 * on a focused button and typing the digits 1 to 7 all lead to the same DoMenuItem methods.
 * Closing with Escape or the X button leaves MenuOption at None. A settings flag read in the
 * constructor blocks the four price-related actions.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace PeldaLor
{
    public class FormItemSalesTxnMenu : Form
    {
        private System.ComponentModel.IContainer components;

        private Button btnMenuItem1;
        private Panel panel1;
        private Label labelTitle;
        private Button btnMenuItem2;
        private Button btnMenuItem7;
        private Button buttonClose;
        private Label labelQty;
        private Label labelUnitPrice;
        private Label labelBarcode;
        private Label labelDesc;
        private Label labelQuantityLabel2;
        private Label labelSellLabel;
        private Label labelDiscPercent;
        private Label labelActSellLabel;
        private Label labelTotal;
        private Label label5;
        private Label labelJobNumber;
        private Label label6;
        private Label labelTaxCode;
        private Label label7;
        private Button btnMenuItem5;
        private Button btnMenuItem6;
        private Button btnMenuItem3;
        private Button btnMenuItem4;
        private Label label1;

        /// <summary>
        /// The transaction and item index are only read, in ShowCurrItemDetails, and this form
        /// never changes the item.
        /// </summary>
        private SalesTransaction TheSalesTxn;
        private int TheSalesTxnIndex;
        /// <summary>
        /// Passed to the unit-price and total formatting so those two labels show amounts with or
        /// without tax.
        /// </summary>
        private bool PricesAreTaxInc;
        /// <summary>
        /// Comes from the SalesAllowPriceChanges setting. When it is false, options 2, 3, 4 and 6
        /// are disabled as buttons and are also refused inside their DoMenuItem methods.
        /// </summary>
        private bool AllowPriceChanges;

        /// <summary>
        /// Result for the caller. It stays None unless one of the DoMenuItem methods accepts a
        /// choice before the form closes.
        /// </summary>
        public Defines.SalesTxnMenuOption MenuOption;

        public FormItemSalesTxnMenu(
                        SalesTransaction TheCurrSalesTxn,
                        int TheCurrItemIndex,
                        bool TaxInc)
        {
            InitializeComponent();

            TheSalesTxn = TheCurrSalesTxn;
            TheSalesTxnIndex = TheCurrItemIndex;
            PricesAreTaxInc = TaxInc;

            BLXMLIniFile IniFile = new BLXMLIniFile("\\Backup\\BLData\\", "PeldaLor");
            AllowPriceChanges = IniFile.GetSetting("General", "SalesAllowPriceChanges", true);

            // disable price changes if the setting does not allow them
            if (AllowPriceChanges == false)
            {
                btnMenuItem2.Enabled = false;
                btnMenuItem3.Enabled = false;
                btnMenuItem4.Enabled = false;
                btnMenuItem6.Enabled = false;
            }

            // Set last so that a form closed with Escape or X reports that nothing was chosen.
            MenuOption = Defines.SalesTxnMenuOption.None;
        }

        /// <summary>
        /// Each DoMenuItem method records one option and closes the form. These methods are the
        /// single path shared by clicks, Enter and digit keys.
        /// </summary>
        private void DoMenuItem1()
        {
            MenuOption = Defines.SalesTxnMenuOption.ChangeQty;
            this.Close();
        }

        private void DoMenuItem2()
        {
            // This check is needed as well as the disabled button. The digit-key handler calls
            // this method directly, so pressing 2 would otherwise get through when price changes
            // are off.
            if (AllowPriceChanges == false)
            {
                return;
            }
            
            MenuOption = Defines.SalesTxnMenuOption.ChangePrice;
            this.Close();
        }

        private void DoMenuItem3()
        {
            if (AllowPriceChanges == false)
            {
                return;
            }
            
            MenuOption = Defines.SalesTxnMenuOption.ChangeDiscount;
            this.Close();
        }

        private void DoMenuItem4()
        {
            if (AllowPriceChanges == false)
            {
                return;
            }
            
            MenuOption = Defines.SalesTxnMenuOption.ChangeTotal;
            this.Close();
        }

        private void DoMenuItem5()
        {
            MenuOption = Defines.SalesTxnMenuOption.ChangeJob;
            this.Close();
        }

        private void DoMenuItem6()
        {
            if (AllowPriceChanges == false)
            {
                return;
            }
            
            MenuOption = Defines.SalesTxnMenuOption.ChangeTaxCode;
            this.Close();
        }

        private void DoMenuItem7()
        {
            MenuOption = Defines.SalesTxnMenuOption.DeleteItem;
            this.Close();
        }

        /// <summary>
        /// All seven buttons share this handler, which picks the action by comparing sender with
        /// each button. A new button needs both a branch here and its event wiring in
        /// InitializeComponent.
        /// </summary>
        private void btnMenuItem1_Click(object sender, EventArgs e)
        {
            if (sender == btnMenuItem1)
            {
                DoMenuItem1();
            }
            else if (sender == btnMenuItem2)
            {
                DoMenuItem2();
            }
            else if (sender == btnMenuItem3)
            {
                DoMenuItem3();
            }
            else if (sender == btnMenuItem4)
            {
                DoMenuItem4();
            }
            else if (sender == btnMenuItem5)
            {
                DoMenuItem5();
            }
            else if (sender == btnMenuItem6)
            {
                DoMenuItem6();
            }
            else if (sender == btnMenuItem7)
            {
                DoMenuItem7();
            }
        }

        /// <summary>
        /// Enter on a focused button runs that button's action, using the same sender-based
        /// dispatch as the click handler. Other keys are ignored here.
        /// </summary>
        private void btnMenuItem1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                if (sender == btnMenuItem1)
                {
                    DoMenuItem1();
                }
                else if (sender == btnMenuItem2)
                {
                    DoMenuItem2();
                }
                else if (sender == btnMenuItem3)
                {
                    DoMenuItem3();
                }
                else if (sender == btnMenuItem4)
                {
                    DoMenuItem4();
                }
                else if (sender == btnMenuItem5)
                {
                    DoMenuItem5();
                }
                else if (sender == btnMenuItem6)
                {
                    DoMenuItem6();
                }
                else if (sender == btnMenuItem7)
                {
                    DoMenuItem7();
                }
            }
        }

        /// <summary>
        /// KeyPreview is true, so the form sees key presses before the focused button, and the
        /// digits 1 to 7 pick an option wherever focus is. Focus moves first so the chosen button
        /// turns blue through its GotFocus handler. Application.DoEvents lets that change be
        /// processed before the form closes. Any other character does nothing.
        /// </summary>
        private void FormSystem_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '1')
            {
                btnMenuItem1.Focus(); Application.DoEvents();
                DoMenuItem1();
            }
            else if (e.KeyChar == '2')
            {
                btnMenuItem2.Focus(); Application.DoEvents();
                DoMenuItem2();
            }
            else if (e.KeyChar == '3')
            {
                btnMenuItem3.Focus(); Application.DoEvents();
                DoMenuItem3();
            }
            else if (e.KeyChar == '4')
            {
                btnMenuItem4.Focus(); Application.DoEvents();
                DoMenuItem4();
            }
            else if (e.KeyChar == '5')
            {
                btnMenuItem5.Focus(); Application.DoEvents();
                DoMenuItem5();
            }
            else if (e.KeyChar == '6')
            {
                btnMenuItem6.Focus(); Application.DoEvents();
                DoMenuItem6();
            }
            else if (e.KeyChar == '7')
            {
                btnMenuItem7.Focus(); Application.DoEvents();
                DoMenuItem7();
            }
        }

        /// <summary>
        /// Escape closes without setting MenuOption, so the caller sees None.
        /// </summary>
        private void FormSystem_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                this.Close();
            }
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Marks the focused button by its text colour, and LostFocus restores it. The cast assumes
        /// the handler is only attached to Buttons, as InitializeComponent does.
        /// </summary>
        private void btnMenuItem1_GotFocus(object sender, EventArgs e)
        {
            ((Button)sender).ForeColor = Color.Blue;
        }

        private void btnMenuItem1_LostFocus(object sender, EventArgs e)
        {
            ((Button)sender).ForeColor = SystemColors.ControlText;
        }

        /// <summary>
        /// The parameter hides the field of the same name; the Load handler passes the field, so
        /// the two agree. TheSalesTxnIndex must be a valid item index for TheSalesTxn, since every
        /// getter is called with it.
        /// </summary>
        private void ShowCurrItemDetails(bool PricesAreTaxInc)
        {
            labelBarcode.Text = TheSalesTxn.GetItemBarcodeStr(TheSalesTxnIndex);
            labelDesc.Text = TheSalesTxn.GetItemDescriptionStr(TheSalesTxnIndex);
            labelQty.Text = TheSalesTxn.GetItemQuantityStr(TheSalesTxnIndex);
            labelUnitPrice.Text = TheSalesTxn.GetItemUnitPriceStr(TheSalesTxnIndex, true, PricesAreTaxInc);
            labelDiscPercent.Text = TheSalesTxn.GetItemDiscountPercentStr(TheSalesTxnIndex);
            labelTotal.Text = TheSalesTxn.GetItemTotalPriceStr(TheSalesTxnIndex, true, PricesAreTaxInc);
            labelJobNumber.Text = TheSalesTxn.GetItemJobNumberStr(TheSalesTxnIndex);
            labelTaxCode.Text = TheSalesTxn.GetItemTaxCodeStr(TheSalesTxnIndex);
        }

        /// <summary>
        /// Runs after the constructor has stored the transaction, the index and the tax flag, which
        /// ShowCurrItemDetails needs.
        /// </summary>
        private void FormMenu_Load(object sender, EventArgs e)
        {
            DeviceSpecific.KeyboardAlphaModeOff();
            ShowCurrItemDetails(PricesAreTaxInc);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components holds non-control resources. The controls are disposed by base.Dispose as
            // children of the form.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnMenuItem1 = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.buttonClose = new System.Windows.Forms.Button();
            this.labelTitle = new System.Windows.Forms.Label();
            this.btnMenuItem2 = new System.Windows.Forms.Button();
            this.btnMenuItem7 = new System.Windows.Forms.Button();
            this.labelQty = new System.Windows.Forms.Label();
            this.labelUnitPrice = new System.Windows.Forms.Label();
            this.labelBarcode = new System.Windows.Forms.Label();
            this.labelDesc = new System.Windows.Forms.Label();
            this.labelQuantityLabel2 = new System.Windows.Forms.Label();
            this.labelSellLabel = new System.Windows.Forms.Label();
            this.labelDiscPercent = new System.Windows.Forms.Label();
            this.labelActSellLabel = new System.Windows.Forms.Label();
            this.labelTotal = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.labelJobNumber = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.labelTaxCode = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.btnMenuItem5 = new System.Windows.Forms.Button();
            this.btnMenuItem6 = new System.Windows.Forms.Button();
            this.btnMenuItem3 = new System.Windows.Forms.Button();
            this.btnMenuItem4 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnMenuItem1
            // 
            this.btnMenuItem1.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.btnMenuItem1.Location = new System.Drawing.Point(202, 95);
            this.btnMenuItem1.Name = "btnMenuItem1";
            this.btnMenuItem1.Size = new System.Drawing.Size(35, 20);
            this.btnMenuItem1.TabIndex = 0;
            this.btnMenuItem1.Text = "1";
            this.btnMenuItem1.Click += new System.EventHandler(this.btnMenuItem1_Click);
            this.btnMenuItem1.GotFocus += new System.EventHandler(this.btnMenuItem1_GotFocus);
            this.btnMenuItem1.LostFocus += new System.EventHandler(this.btnMenuItem1_LostFocus);
            this.btnMenuItem1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.btnMenuItem1_KeyDown);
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
            this.buttonClose.TabIndex = 0;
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
            this.labelTitle.Size = new System.Drawing.Size(193, 16);
            this.labelTitle.Text = "Change Item Sale Details";
            // 
            // btnMenuItem2
            // 
            this.btnMenuItem2.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.btnMenuItem2.Location = new System.Drawing.Point(202, 125);
            this.btnMenuItem2.Name = "btnMenuItem2";
            this.btnMenuItem2.Size = new System.Drawing.Size(35, 20);
            this.btnMenuItem2.TabIndex = 1;
            this.btnMenuItem2.Text = "2";
            this.btnMenuItem2.Click += new System.EventHandler(this.btnMenuItem1_Click);
            this.btnMenuItem2.GotFocus += new System.EventHandler(this.btnMenuItem1_GotFocus);
            this.btnMenuItem2.LostFocus += new System.EventHandler(this.btnMenuItem1_LostFocus);
            this.btnMenuItem2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.btnMenuItem1_KeyDown);
            // 
            // btnMenuItem7
            // 
            this.btnMenuItem7.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.btnMenuItem7.Location = new System.Drawing.Point(202, 275);
            this.btnMenuItem7.Name = "btnMenuItem7";
            this.btnMenuItem7.Size = new System.Drawing.Size(35, 20);
            this.btnMenuItem7.TabIndex = 6;
            this.btnMenuItem7.Text = "7";
            this.btnMenuItem7.Click += new System.EventHandler(this.btnMenuItem1_Click);
            this.btnMenuItem7.GotFocus += new System.EventHandler(this.btnMenuItem1_GotFocus);
            this.btnMenuItem7.LostFocus += new System.EventHandler(this.btnMenuItem1_LostFocus);
            this.btnMenuItem7.KeyDown += new System.Windows.Forms.KeyEventHandler(this.btnMenuItem1_KeyDown);
            // 
            // labelQty
            // 
            this.labelQty.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelQty.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.labelQty.Location = new System.Drawing.Point(72, 95);
            this.labelQty.Name = "labelQty";
            this.labelQty.Size = new System.Drawing.Size(124, 20);
            this.labelQty.Text = "labelQty";
            this.labelQty.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelUnitPrice
            // 
            this.labelUnitPrice.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelUnitPrice.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.labelUnitPrice.Location = new System.Drawing.Point(72, 125);
            this.labelUnitPrice.Name = "labelUnitPrice";
            this.labelUnitPrice.Size = new System.Drawing.Size(124, 20);
            this.labelUnitPrice.Text = "labelUnitPriceInc";
            this.labelUnitPrice.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelBarcode
            // 
            this.labelBarcode.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelBarcode.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.labelBarcode.Location = new System.Drawing.Point(3, 27);
            this.labelBarcode.Name = "labelBarcode";
            this.labelBarcode.Size = new System.Drawing.Size(234, 20);
            this.labelBarcode.Text = "labelBarcode";
            // 
            // labelDesc
            // 
            this.labelDesc.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelDesc.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.labelDesc.Location = new System.Drawing.Point(3, 49);
            this.labelDesc.Name = "labelDesc";
            this.labelDesc.Size = new System.Drawing.Size(234, 41);
            this.labelDesc.Text = "labelDesc";
            // 
            // labelQuantityLabel2
            // 
            this.labelQuantityLabel2.Location = new System.Drawing.Point(30, 97);
            this.labelQuantityLabel2.Name = "labelQuantityLabel2";
            this.labelQuantityLabel2.Size = new System.Drawing.Size(39, 20);
            this.labelQuantityLabel2.Text = "Qty";
            this.labelQuantityLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelSellLabel
            // 
            this.labelSellLabel.Location = new System.Drawing.Point(33, 127);
            this.labelSellLabel.Name = "labelSellLabel";
            this.labelSellLabel.Size = new System.Drawing.Size(36, 20);
            this.labelSellLabel.Text = "Price";
            this.labelSellLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelDiscPercent
            // 
            this.labelDiscPercent.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelDiscPercent.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.labelDiscPercent.Location = new System.Drawing.Point(72, 155);
            this.labelDiscPercent.Name = "labelDiscPercent";
            this.labelDiscPercent.Size = new System.Drawing.Size(124, 20);
            this.labelDiscPercent.Text = "labelDiscPercent";
            this.labelDiscPercent.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelActSellLabel
            // 
            this.labelActSellLabel.Location = new System.Drawing.Point(22, 157);
            this.labelActSellLabel.Name = "labelActSellLabel";
            this.labelActSellLabel.Size = new System.Drawing.Size(47, 20);
            this.labelActSellLabel.Text = "Disc%";
            this.labelActSellLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelTotal
            // 
            this.labelTotal.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelTotal.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.labelTotal.Location = new System.Drawing.Point(73, 185);
            this.labelTotal.Name = "labelTotal";
            this.labelTotal.Size = new System.Drawing.Size(124, 20);
            this.labelTotal.Text = "labelTotal";
            this.labelTotal.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(36, 187);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(36, 20);
            this.label5.Text = "Total";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelJobNumber
            // 
            this.labelJobNumber.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelJobNumber.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.labelJobNumber.Location = new System.Drawing.Point(72, 215);
            this.labelJobNumber.Name = "labelJobNumber";
            this.labelJobNumber.Size = new System.Drawing.Size(124, 20);
            this.labelJobNumber.Text = "labelJob";
            this.labelJobNumber.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(22, 217);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(47, 20);
            this.label6.Text = "Job";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelTaxCode
            // 
            this.labelTaxCode.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelTaxCode.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.labelTaxCode.Location = new System.Drawing.Point(72, 245);
            this.labelTaxCode.Name = "labelTaxCode";
            this.labelTaxCode.Size = new System.Drawing.Size(124, 20);
            this.labelTaxCode.Text = "labelTax";
            this.labelTaxCode.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(22, 247);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(47, 20);
            this.label7.Text = "Tax";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btnMenuItem5
            // 
            this.btnMenuItem5.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.btnMenuItem5.Location = new System.Drawing.Point(202, 215);
            this.btnMenuItem5.Name = "btnMenuItem5";
            this.btnMenuItem5.Size = new System.Drawing.Size(35, 20);
            this.btnMenuItem5.TabIndex = 4;
            this.btnMenuItem5.Text = "5";
            this.btnMenuItem5.Click += new System.EventHandler(this.btnMenuItem1_Click);
            this.btnMenuItem5.GotFocus += new System.EventHandler(this.btnMenuItem1_GotFocus);
            this.btnMenuItem5.LostFocus += new System.EventHandler(this.btnMenuItem1_LostFocus);
            this.btnMenuItem5.KeyDown += new System.Windows.Forms.KeyEventHandler(this.btnMenuItem1_KeyDown);
            // 
            // btnMenuItem6
            // 
            this.btnMenuItem6.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.btnMenuItem6.Location = new System.Drawing.Point(202, 245);
            this.btnMenuItem6.Name = "btnMenuItem6";
            this.btnMenuItem6.Size = new System.Drawing.Size(35, 20);
            this.btnMenuItem6.TabIndex = 5;
            this.btnMenuItem6.Text = "6";
            this.btnMenuItem6.Click += new System.EventHandler(this.btnMenuItem1_Click);
            this.btnMenuItem6.GotFocus += new System.EventHandler(this.btnMenuItem1_GotFocus);
            this.btnMenuItem6.LostFocus += new System.EventHandler(this.btnMenuItem1_LostFocus);
            this.btnMenuItem6.KeyDown += new System.Windows.Forms.KeyEventHandler(this.btnMenuItem1_KeyDown);
            // 
            // btnMenuItem3
            // 
            this.btnMenuItem3.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.btnMenuItem3.Location = new System.Drawing.Point(202, 155);
            this.btnMenuItem3.Name = "btnMenuItem3";
            this.btnMenuItem3.Size = new System.Drawing.Size(35, 20);
            this.btnMenuItem3.TabIndex = 2;
            this.btnMenuItem3.Text = "3";
            this.btnMenuItem3.Click += new System.EventHandler(this.btnMenuItem1_Click);
            this.btnMenuItem3.GotFocus += new System.EventHandler(this.btnMenuItem1_GotFocus);
            this.btnMenuItem3.LostFocus += new System.EventHandler(this.btnMenuItem1_LostFocus);
            this.btnMenuItem3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.btnMenuItem1_KeyDown);
            // 
            // btnMenuItem4
            // 
            this.btnMenuItem4.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.btnMenuItem4.Location = new System.Drawing.Point(202, 185);
            this.btnMenuItem4.Name = "btnMenuItem4";
            this.btnMenuItem4.Size = new System.Drawing.Size(35, 20);
            this.btnMenuItem4.TabIndex = 3;
            this.btnMenuItem4.Text = "4";
            this.btnMenuItem4.Click += new System.EventHandler(this.btnMenuItem1_Click);
            this.btnMenuItem4.GotFocus += new System.EventHandler(this.btnMenuItem1_GotFocus);
            this.btnMenuItem4.LostFocus += new System.EventHandler(this.btnMenuItem1_LostFocus);
            this.btnMenuItem4.KeyDown += new System.Windows.Forms.KeyEventHandler(this.btnMenuItem1_KeyDown);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(36, 276);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(161, 20);
            this.label1.Text = "Remove item from sale";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // FormItemSalesTxnMenu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.LightGreen;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.ControlBox = false;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnMenuItem4);
            this.Controls.Add(this.btnMenuItem3);
            this.Controls.Add(this.btnMenuItem6);
            this.Controls.Add(this.btnMenuItem5);
            this.Controls.Add(this.labelTaxCode);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.labelJobNumber);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.labelTotal);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.labelDiscPercent);
            this.Controls.Add(this.labelActSellLabel);
            this.Controls.Add(this.labelQty);
            this.Controls.Add(this.labelUnitPrice);
            this.Controls.Add(this.labelBarcode);
            this.Controls.Add(this.labelDesc);
            this.Controls.Add(this.labelQuantityLabel2);
            this.Controls.Add(this.labelSellLabel);
            this.Controls.Add(this.btnMenuItem7);
            this.Controls.Add(this.btnMenuItem2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.btnMenuItem1);
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormItemSalesTxnMenu";
            this.Load += new System.EventHandler(this.FormMenu_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormSystem_KeyDown);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FormSystem_KeyPress);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
