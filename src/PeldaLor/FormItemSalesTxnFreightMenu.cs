/*
 * Shows a small keyboard-driven menu for a sale's freight line: it displays the current freight
 * price and tax code and lets the user pick one of two changes. Choosing, whether by click, Enter
 * on a focused button or the digit keys 1 and 2, sets the public MenuOption and closes the form.
 * The caller is expected to read MenuOption once the form has closed. Escape and the X button
 * close it with MenuOption left at None. Both buttons share one set of event handlers, which tell
 * the buttons apart by sender.
 */
namespace PeldaLor
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    
    public class FormItemSalesTxnFreightMenu : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Button btnMenuItem1;

        private System.Windows.Forms.Panel panel1;

        private System.Windows.Forms.Label labelTitle;

        private System.Windows.Forms.Button btnMenuItem2;

        private System.Windows.Forms.Button buttonClose;

        private System.Windows.Forms.Label labelPrice;

        private System.Windows.Forms.Label labelSellLabel;

        private System.Windows.Forms.Label labelTaxCode;

        private System.Windows.Forms.Label label7;

        private SalesTransaction TheSalesTxn;

        /// <summary>
        /// Passed on when the price label is built, so the shown price matches the caller's
        /// tax-inclusive setting.
        /// </summary>
        private bool PricesAreTaxInc;

        /// <summary>
        /// Result for the caller; stays None unless option 1 or 2 is chosen.
        /// </summary>
        public Defines.SalesTxnFreightMenuOption MenuOption;

        protected override void Dispose(bool disposing)
        {
            if ((disposing && (this.components != null)))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.btnMenuItem1 = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.buttonClose = new System.Windows.Forms.Button();
            this.labelTitle = new System.Windows.Forms.Label();
            this.btnMenuItem2 = new System.Windows.Forms.Button();
            this.labelPrice = new System.Windows.Forms.Label();
            this.labelSellLabel = new System.Windows.Forms.Label();
            this.labelTaxCode = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            //
            // btnMenuItem1
            //
            this.btnMenuItem1.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.btnMenuItem1.Location = new System.Drawing.Point(202, 36);
            this.btnMenuItem1.Name = "btnMenuItem1";
            this.btnMenuItem1.Size = new System.Drawing.Size(35, 20);
            this.btnMenuItem1.TabIndex = 0;
            this.btnMenuItem1.Text = "1";
            this.btnMenuItem1.Click += new System.EventHandler(this.btnMenuItem1_Click);
            this.btnMenuItem1.LostFocus += new System.EventHandler(this.btnMenuItem1_LostFocus);
            this.btnMenuItem1.GotFocus += new System.EventHandler(this.btnMenuItem1_GotFocus);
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
            this.labelTitle.Size = new System.Drawing.Size(192, 16);
            this.labelTitle.Text = "Change Freight Details";
            //
            // btnMenuItem2
            //
            this.btnMenuItem2.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.btnMenuItem2.Location = new System.Drawing.Point(202, 66);
            this.btnMenuItem2.Name = "btnMenuItem2";
            this.btnMenuItem2.Size = new System.Drawing.Size(35, 20);
            this.btnMenuItem2.TabIndex = 1;
            this.btnMenuItem2.Text = "2";
            this.btnMenuItem2.Click += new System.EventHandler(this.btnMenuItem1_Click);
            this.btnMenuItem2.LostFocus += new System.EventHandler(this.btnMenuItem1_LostFocus);
            this.btnMenuItem2.GotFocus += new System.EventHandler(this.btnMenuItem1_GotFocus);
            this.btnMenuItem2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.btnMenuItem1_KeyDown);
            //
            // labelPrice
            //
            this.labelPrice.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelPrice.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.labelPrice.Location = new System.Drawing.Point(72, 36);
            this.labelPrice.Name = "labelPrice";
            this.labelPrice.Size = new System.Drawing.Size(124, 20);
            this.labelPrice.Text = "labelPrice";
            this.labelPrice.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // labelSellLabel
            //
            this.labelSellLabel.Location = new System.Drawing.Point(33, 38);
            this.labelSellLabel.Name = "labelSellLabel";
            this.labelSellLabel.Size = new System.Drawing.Size(36, 20);
            this.labelSellLabel.Text = "Price";
            this.labelSellLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // labelTaxCode
            //
            this.labelTaxCode.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelTaxCode.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.labelTaxCode.Location = new System.Drawing.Point(72, 66);
            this.labelTaxCode.Name = "labelTaxCode";
            this.labelTaxCode.Size = new System.Drawing.Size(124, 20);
            this.labelTaxCode.Text = "labelTaxCode";
            this.labelTaxCode.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // label7
            //
            this.label7.Location = new System.Drawing.Point(22, 68);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(47, 20);
            this.label7.Text = "Tax";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // FormItemSalesTxnFreightMenu
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.LightGreen;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.ControlBox = false;
            this.Controls.Add(this.labelTaxCode);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.labelPrice);
            this.Controls.Add(this.labelSellLabel);
            this.Controls.Add(this.btnMenuItem2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.btnMenuItem1);
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormItemSalesTxnFreightMenu";
            this.Load += new System.EventHandler(this.FormMenu_Load);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FormSystem_KeyPress);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormSystem_KeyDown);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        public FormItemSalesTxnFreightMenu(SalesTransaction TheCurrSalesTxn, bool TaxInc)
        {
            this.InitializeComponent();
            this.TheSalesTxn = TheCurrSalesTxn;
            this.PricesAreTaxInc = TaxInc;

            // Set after InitializeComponent, so a form closed without a choice reports None.
            this.MenuOption = Defines.SalesTxnFreightMenuOption.None;
        }

        private void DoMenuItem1()
        {
            this.MenuOption = Defines.SalesTxnFreightMenuOption.ChangePrice;
            this.Close();
        }

        private void DoMenuItem2()
        {
            this.MenuOption = Defines.SalesTxnFreightMenuOption.ChangeTaxCode;
            this.Close();
        }

        private void DoMenuItem3()
        {

        }

        private void DoMenuItem4()
        {

        }

        private void DoMenuItem5()
        {

        }

        private void DoMenuItem6()
        {

        }

        private void DoMenuItem7()
        {

        }

        /// <summary>
        /// Handles clicks for both buttons; any other sender does nothing.
        /// </summary>
        private void btnMenuItem1_Click(object sender, System.EventArgs e)
        {
            if (sender == this.btnMenuItem1) {
                DoMenuItem1();
            }
            else if (sender == this.btnMenuItem2) {
                DoMenuItem2();
            }
        }

        private void btnMenuItem1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Enter on a focused button acts like a click on it.
            if (e.KeyCode == Keys.Enter)
            {
                if (sender == this.btnMenuItem1) {
                    DoMenuItem1();
                }
                else if (sender == this.btnMenuItem2) {
                    DoMenuItem2();
                }
            }
        }

        /// <summary>
        /// KeyPreview is on, so the form sees digit keys whatever control has focus.
        /// </summary>
        private void FormSystem_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar == '1') {
                this.btnMenuItem1.Focus();
                // Processes pending messages so the focus change and its blue highlight are
                // handled before the form closes.
                Application.DoEvents();
                DoMenuItem1();
            }
            else if (e.KeyChar == '2') {
                this.btnMenuItem2.Focus();
                Application.DoEvents();
                DoMenuItem2();
            }
        }

        private void FormSystem_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                this.Close();
            }
        }

        private void buttonClose_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Shared by both buttons; the cast assumes only Buttons are wired to it.
        /// </summary>
        private void btnMenuItem1_GotFocus(object sender, System.EventArgs e)
        {
            ((System.Windows.Forms.Button)sender).ForeColor = Color.Blue;
        }

        private void btnMenuItem1_LostFocus(object sender, System.EventArgs e)
        {
            ((System.Windows.Forms.Button)sender).ForeColor = SystemColors.ControlText;
        }

        private void ShowCurrItemDetails(bool PricesAreTaxInc)
        {
            // The first argument is passed as true, and the tax-inclusive setting comes from the
            // constructor.
            this.labelPrice.Text = TheSalesTxn.GetFreightPriceStr(true, PricesAreTaxInc);
            this.labelTaxCode.Text = TheSalesTxn.GetFreightTaxCodeStr();
        }

        private void FormMenu_Load(object sender, System.EventArgs e)
        {
            // Runs on each load, before the labels are filled from the transaction.
            DeviceSpecific.KeyboardAlphaModeOff();

            this.ShowCurrItemDetails(this.PricesAreTaxInc);
        }
    }
}
