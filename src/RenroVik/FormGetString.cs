/*
 * Dialog that asks the user for one line of text; callers set its properties before showing it and
 * read TheString after it closes. OK comes from the OK button, the Enter key or a scanned barcode.
 * Cancel comes from the Cancel button, the X button or Escape, and empties the text. When
 * EnableScanner is set, the form listens to BLLaserScannerMDA while the text box has focus, and
 * stops when focus leaves or the form closes. On load, it sets the device keyboard's alpha mode
 * from DefaultNumeric and NumericOnly.
 */
using System;
using System.Windows.Forms;

namespace RenroVik
{
    public partial class FormGetString : Form
    {
        public FormGetString()
        {
            InitializeComponent();
        }

        /// <summary>
        /// When set, KeyPress drops every character that is neither a digit nor a control key, so
        /// signs and decimal points cannot be typed but Backspace still works.
        /// </summary>
        bool FNumericOnly = false;
        public String TheString //Holds the string passed into form to be edited
        {
            get { return textBoxNew.Text; }
            set { textBoxNew.Text = value; }
        }
        public int MaxLength
        {
            get { return textBoxNew.MaxLength; }
            set { textBoxNew.MaxLength = value; }
        }
        public string Title
        {
            get { return labelTitle.Text; }
            set { labelTitle.Text = value; }
        }
        public string Message
        {
            get { return labelMessage.Text; }
            set { labelMessage.Text = value; }
        }
        public bool NumericOnly
        {
            get { return FNumericOnly; }
            set { FNumericOnly = value; }
        }
        bool FEnableScanner = true;
        public bool EnableScanner
        {
            get { return FEnableScanner; }
            set { FEnableScanner = value; }
        }
        bool FDefaultNumeric = true;
        public bool DefaultNumeric
        {
            get { return FDefaultNumeric; }
            set { FDefaultNumeric = value; }
        }
        /// <summary>
        /// Shows or hides the button that toggles the on-screen keyboard; the InputPanel itself is
        /// not changed here.
        /// </summary>
        public bool AllowSIP
        {
            get { return buttonSIP.Visible; }
            set { buttonSIP.Visible = value; }
        }
        private void FormGetString_Load(object sender, EventArgs e)
        {
            if (FDefaultNumeric)
            {
                DeviceSpecific.KeyboardAlphaModeOff();
            }
            else
            {
                DeviceSpecific.KeyboardAlphaModeOn();
            }
            // Runs after the DefaultNumeric choice so that NumericOnly takes precedence:
            // DefaultNumeric false with NumericOnly true still ends with alpha mode off.
            if (FNumericOnly)   //If asking for a numeric value then turn alpha mode off
            {
                DeviceSpecific.KeyboardAlphaModeOff();
            }
            // Keeps any TheString set before showing, with the caret after it, so it can be edited.
            textBoxNew.SelectionStart = textBoxNew.Text.Length;
            textBoxNew.Focus();
        }

        private void DoEnableScanner()
        {
            // Removing the handler first keeps it subscribed only once, even when GotFocus fires
            // repeatedly.
            BLLaserScannerMDA.Scanned -= new BLLaserScannerMDA.LaserEventHandler(BLLaserScannerMDA_Scanned);
            BLLaserScannerMDA.Scanned += new BLLaserScannerMDA.LaserEventHandler(BLLaserScannerMDA_Scanned);

            BLLaserScannerMDA.ScannerEnable();
        }
        private void DoDisableScanner()
        {
            BLLaserScannerMDA.ScannerDisable();
            BLLaserScannerMDA.Scanned -= new BLLaserScannerMDA.LaserEventHandler(BLLaserScannerMDA_Scanned);
        }

        #region OK / Cancel
        private void DoOK()
        {
            DialogResult = DialogResult.OK;
            this.Close();
        }
        /// <summary>
        /// Empties the text box before closing, so TheString reads as an empty string after Cancel.
        /// </summary>
        private void DoCancel()
        {
            //Cancel what is in the window
            textBoxNew.Text = "";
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
        /// <summary>
        /// Because KeyPreview is set on the form, this sees Enter and Escape whichever control has
        /// focus.
        /// </summary>
        private void FormGetString_KeyDown(object sender, KeyEventArgs e)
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
        #endregion

        private void textBoxNew_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                DoOK();
                return;
            }
        }

        private void textBoxNew_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (FNumericOnly)
            {
                if (!Char.IsDigit(e.KeyChar) && !Char.IsControl(e.KeyChar))
                {
                    e.Handled = true;
                }
            }
            // Marks Enter as handled so the character is not passed on to the text box; closing
            // happens in the KeyDown handlers.
            if (e.KeyChar == '\r')
            {
                e.Handled = true;
            }
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            DoCancel();
        }

        private void buttonSIP_Click(object sender, EventArgs e)
        {
            // Toggles the soft input panel and relabels the button with the action the next press
            // will take.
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
            textBoxNew.Focus(); //To get rid of any flashing cursor
        }

        private void FormGetString_Closed(object sender, EventArgs e)
        {
            // Hides the on-screen keyboard so it does not stay up after the form closes, and
            // unhooks the scanner event when scanning was enabled.
            inputPanel1.Enabled = false;
            if (FEnableScanner)
            {
                DoDisableScanner();
            }
        }

        private void textBoxNew_GotFocus(object sender, EventArgs e)
        {
            if (FEnableScanner)
            {
                DoEnableScanner();
            }
        }

        private void textBoxNew_LostFocus(object sender, EventArgs e)
        {
            if (FEnableScanner)
            {
                DoDisableScanner();
            }
        }

        /// <summary>
        /// A scan replaces any typed text with the barcode and accepts the dialog at once.
        /// </summary>
        void BLLaserScannerMDA_Scanned(string BarcodeStr, string Symbology)
        {
                textBoxNew.Text = BarcodeStr;
                DoOK();
        }

 
    }
}
