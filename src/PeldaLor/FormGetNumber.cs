/*
 * A modal number prompt: the caller sets Message, TheDecimalValue, NumDecimalPlaces and
 * AllowNegative before ShowDialog and reads TheDecimalValue back after OK. Keys pass through
 * KeyMapper on KeyDown, then through a KeyPress filter. DoOK parses and validates, and on failure
 * keeps the dialog open with the text reselected. On cancel, TheDecimalValue keeps what the caller
 * set.
 */
using System;
using System.Windows.Forms;

namespace PeldaLor
{
	/// <summary>
	/// Asks for a number. TheDecimalValue is shown at open and, on OK, holds the number keyed, kept
	/// to NumDecimalPlaces places. The keypad's F1 types the decimal point and, with AllowNegative,
	/// F2 the minus sign. Esc cancels.
	/// </summary>
	public class FormGetNumber : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label labelTitle;
		private System.Windows.Forms.Button buttonClose;
		private System.Windows.Forms.TextBox textBoxNumber;
		private System.Windows.Forms.Label labelMessage;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button BtnOk;

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.buttonClose = new System.Windows.Forms.Button();
			this.labelTitle = new System.Windows.Forms.Label();
			this.textBoxNumber = new System.Windows.Forms.TextBox();
			this.labelMessage = new System.Windows.Forms.Label();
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
			this.labelTitle.Text = "Enter Number";
			// 
			// textBoxNumber
			// 
			this.textBoxNumber.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
			this.textBoxNumber.Location = new System.Drawing.Point(5, 30);
			this.textBoxNumber.Name = "textBoxNumber";
			this.textBoxNumber.Size = new System.Drawing.Size(232, 29);
			this.textBoxNumber.MaxLength = 20;
			this.textBoxNumber.TabIndex = 0;
			this.textBoxNumber.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxNumber_KeyDown);
			this.textBoxNumber.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxNumber_KeyPress);
			// 
			// labelMessage
			// 
			this.labelMessage.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
			this.labelMessage.Location = new System.Drawing.Point(8, 64);
			this.labelMessage.Name = "labelMessage";
			this.labelMessage.Size = new System.Drawing.Size(227, 214);
			this.labelMessage.Text = "";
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
			// FormGetNumber
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.BackColor = System.Drawing.Color.Khaki;
			this.ClientSize = new System.Drawing.Size(240, 320);
			this.ControlBox = false;
			this.Controls.Add(this.textBoxNumber);
			this.Controls.Add(this.labelMessage);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.BtnOk);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormGetNumber";
			this.Text = "Enter Number";
			this.Load += new System.EventHandler(this.FormGetNumber_Load);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormGetNumber_KeyDown);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		private decimal FDecimalValue = 0;
		private int FNumDecimalPlaces = 2;
		private bool FAllowNegative = false;

		public FormGetNumber()
		{
			InitializeComponent();
		}

		public string Message
		{
			get { return labelMessage.Text; }
			set { labelMessage.Text = value; }
		}

		public decimal TheDecimalValue
		{
			get { return FDecimalValue; }
			set { FDecimalValue = value; }
		}

		public int NumDecimalPlaces
		{
			get { return FNumDecimalPlaces; }
			set { FNumDecimalPlaces = value; }
		}

		public bool AllowNegative
		{
			get { return FAllowNegative; }
			set { FAllowNegative = value; }
		}

		private void FormGetNumber_Load(object sender, EventArgs e)
		{
			DeviceSpecific.KeyboardAlphaModeOff();
			// Decimal Math.Round rounds halves to even, so 2.345 at 2 places shows "2.34" and
			// 2.355 shows "2.36".
			textBoxNumber.Text = Math.Round(FDecimalValue, FNumDecimalPlaces).ToString("f" + FNumDecimalPlaces.ToString());
			// The text is selected so the first key typed replaces the shown value.
			textBoxNumber.SelectAll();
			textBoxNumber.Focus();
		}

		private void DoOK()
		{
			decimal Value;
			try
			{
				// Empty text, a lone "." or "-", or more than one point makes Parse throw.
				Value = Decimal.Parse(textBoxNumber.Text);
			}
			catch
			{
				MessageBox.Show("Invalid Number", "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
				textBoxNumber.SelectAll();
				textBoxNumber.Focus();
				return;
			}
			if (Value < 0 && !FAllowNegative)
			{
				MessageBox.Show("Number cannot be Negative", "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
				textBoxNumber.SelectAll();
				textBoxNumber.Focus();
				return;
			}
			// Extra places typed are rounded, not refused: 1.005 at 2 places is kept as 1.00.
			FDecimalValue = Math.Round(Value, FNumDecimalPlaces);
			DialogResult = DialogResult.OK;
			this.Close();
		}

		private void DoCancel()
		{
			DialogResult = DialogResult.Cancel;
			this.Close();
		}

		/// <summary>
		/// F1 and F2 are turned into the decimal point and the minus sign.
		/// </summary>
		private void textBoxNumber_KeyDown(object sender, KeyEventArgs e)
		{
			// The key is marked handled only when CheckAndChangeKey returns true; FAllowNegative
			// is passed along with the key code.
			if (KeyMapper.CheckAndChangeKey(e.KeyCode, FAllowNegative))
			{
				e.Handled = true;
			}
		}

		/// <summary>
		/// Digits, one decimal point and, when allowed, the minus sign; control keys still pass.
		/// </summary>
		private void textBoxNumber_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (Char.IsDigit(e.KeyChar) || Char.IsControl(e.KeyChar) || e.KeyChar == '.' || (e.KeyChar == '-' && FAllowNegative))
			{
				// Enter passes the filter as a control character but is swallowed here, since the
				// form's KeyDown, which runs first with KeyPreview, acts on it.
				if (e.KeyChar == '\r')
					e.Handled = true;
				return;
			}
			e.Handled = true;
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
		private void FormGetNumber_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
			{
				// On invalid input DoOK returns early and the dialog stays open.
				DoOK();
			}
			else if (e.KeyCode == Keys.Escape)
			{
				DoCancel();
			}
		}
	}
}
