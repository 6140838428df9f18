/*
 * Load shows the current date and time and puts the same values, without separators, into the two
 * entry boxes. DoOK checks the date, then the time, then converts both and sets the device clock.
 * It closes with OK only when that succeeds; on any failure the dialog stays open. Enter and
 * Escape reach DoOK and DoCancel from any control, and both boxes accept only digits and control
 * keys.
 */
using System;
using System.Windows.Forms;

namespace RenroVik
{
	/// <summary>
	/// Shows the clock and sets it from a new date (ddmmyyyy) and time (hhmm). A wrong value is
	/// refused and the dialog stays open.
	/// </summary>
	public class FormDateTime : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label labelTitle;
		private System.Windows.Forms.Button buttonClose;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label labelCurrDate;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label labelCurrTime;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox textBoxDate;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox textBoxTime;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button BtnOk;

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.buttonClose = new System.Windows.Forms.Button();
			this.labelTitle = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.labelCurrDate = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.labelCurrTime = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.textBoxDate = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.textBoxTime = new System.Windows.Forms.TextBox();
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
			this.labelTitle.Text = "Set Clock";
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.label1.Location = new System.Drawing.Point(8, 32);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(110, 20);
			this.label1.Text = "Current date";
			// 
			// labelCurrDate
			// 
			this.labelCurrDate.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.labelCurrDate.Location = new System.Drawing.Point(124, 32);
			this.labelCurrDate.Name = "labelCurrDate";
			this.labelCurrDate.Size = new System.Drawing.Size(110, 20);
			this.labelCurrDate.Text = "";
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.label2.Location = new System.Drawing.Point(8, 56);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(110, 20);
			this.label2.Text = "Current time";
			// 
			// labelCurrTime
			// 
			this.labelCurrTime.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.labelCurrTime.Location = new System.Drawing.Point(124, 56);
			this.labelCurrTime.Name = "labelCurrTime";
			this.labelCurrTime.Size = new System.Drawing.Size(110, 20);
			this.labelCurrTime.Text = "";
			// 
			// label3
			// 
			this.label3.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.label3.Location = new System.Drawing.Point(8, 96);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(227, 20);
			this.label3.Text = "New date (ddmmyyyy)";
			// 
			// textBoxDate
			// 
			this.textBoxDate.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
			this.textBoxDate.Location = new System.Drawing.Point(8, 118);
			this.textBoxDate.Name = "textBoxDate";
			this.textBoxDate.Size = new System.Drawing.Size(150, 29);
			this.textBoxDate.MaxLength = 8;
			this.textBoxDate.TabIndex = 0;
			this.textBoxDate.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxNumber_KeyPress);
			// 
			// label4
			// 
			this.label4.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.label4.Location = new System.Drawing.Point(8, 160);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(227, 20);
			this.label4.Text = "New time (hhmm)";
			// 
			// textBoxTime
			// 
			this.textBoxTime.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
			this.textBoxTime.Location = new System.Drawing.Point(8, 182);
			this.textBoxTime.Name = "textBoxTime";
			this.textBoxTime.Size = new System.Drawing.Size(150, 29);
			this.textBoxTime.MaxLength = 4;
			this.textBoxTime.TabIndex = 1;
			this.textBoxTime.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxNumber_KeyPress);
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
			// FormDateTime
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.BackColor = System.Drawing.Color.Khaki;
			this.ClientSize = new System.Drawing.Size(240, 320);
			this.ControlBox = false;
			this.Controls.Add(this.label1);
			this.Controls.Add(this.labelCurrDate);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.labelCurrTime);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.textBoxDate);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.textBoxTime);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.BtnOk);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormDateTime";
			this.Text = "Set Clock";
			this.Load += new System.EventHandler(this.FormDateTime_Load);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormDateTime_KeyDown);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		public FormDateTime()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The new date and time start as the current ones, so only what changes needs keying.
		/// </summary>
		private void FormDateTime_Load(object sender, EventArgs e)
		{
			DateTime Now = DateTime.Now;
			DeviceSpecific.KeyboardAlphaModeOff();
			labelCurrDate.Text = DateTimeFuncs.GetDateStr(Now);
			labelCurrTime.Text = DateTimeFuncs.GetTimeStr(Now);
			// Removing the "/" and ":" separators leaves only digits, the form the digit-only
			// boxes take when edited.
			textBoxDate.Text = DateTimeFuncs.GetDateStr(Now).Replace("/", "");
			textBoxTime.Text = DateTimeFuncs.GetTimeStr(Now).Replace(":", "");
			textBoxDate.Focus();
			textBoxDate.SelectAll();
		}

		private void DoOK()
		{
			// The date is checked first. A bad date stops here before the time is looked at, and
			// its box is refocused with the text selected for retyping.
			if (!DateTimeFuncs.ValidateDDMMYYYYDateString(textBoxDate.Text))
			{
				MessageBox.Show("Invalid date. Enter the date as ddmmyyyy", "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
				textBoxDate.Focus();
				textBoxDate.SelectAll();
				return;
			}
			if (!DateTimeFuncs.ValidateHHMMTimeString(textBoxTime.Text))
			{
				MessageBox.Show("Invalid time. Enter the time as hhmm", "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
				textBoxTime.Focus();
				textBoxTime.SelectAll();
				return;
			}
			// Both strings have passed their checks before conversion, so DDMMYYYYToDateStr and
			// HHMMToTimeStr see only validated input. If setting the clock fails, the entries and
			// focus stay as they were.
			if (!DateTimeFuncs.SetLocalTimeFromStrings(DateTimeFuncs.DDMMYYYYToDateStr(textBoxDate.Text), DateTimeFuncs.HHMMToTimeStr(textBoxTime.Text)))
			{
				MessageBox.Show("Failed to set the clock", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
				return;
			}
			DialogResult = DialogResult.OK;
			this.Close();
		}

		private void DoCancel()
		{
			DialogResult = DialogResult.Cancel;
			this.Close();
		}

		/// <summary>
		/// Digits only; control keys such as Backspace still pass.
		/// </summary>
		private void textBoxNumber_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (!Char.IsDigit(e.KeyChar) && !Char.IsControl(e.KeyChar))
			{
				e.Handled = true;
			}
			// Enter is a control character, so the first test let it through. Marking it handled
			// keeps the box from acting on it, while the form's KeyDown, raised before KeyPress,
			// has already run DoOK.
			if (e.KeyChar == '\r')
			{
				e.Handled = true;
			}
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
		private void FormDateTime_KeyDown(object sender, KeyEventArgs e)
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
	}
}
