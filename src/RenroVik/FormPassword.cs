/*
 * Guards an action with a fixed password. The constructor stores the expected text and shows or
 * hides the keyboard button, Load switches the keypad to letters and empties the box, and DoOK
 * compares the typed text with the stored one. Enter and OK both go through DoOK; Escape, Cancel
 * and X empty the box and close with Cancel. The soft keyboard is switched off whenever the form
 * closes.
 */
using System;
using System.Windows.Forms;

namespace RenroVik
{
	/// <summary>
	/// Asks for a password. OK is given only when the typed text equals the password handed in;
	/// a wrong one is refused and the dialog stays open. AllowSIP shows the keyboard button, as
	/// FormGetString.AllowSIP does.
	/// </summary>
	public class FormPassword : System.Windows.Forms.Form
	{
		/// <summary>
		/// Holds inputPanel1, so the Dispose override below releases the panel along with the form.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label labelTitle;
		private System.Windows.Forms.Button buttonClose;
		private System.Windows.Forms.TextBox textBoxPassword;
		private System.Windows.Forms.Label labelMessage;
		private System.Windows.Forms.Button buttonSIP;
		private Microsoft.WindowsCE.Forms.InputPanel inputPanel1;
		internal System.Windows.Forms.Button btnCancel;
		internal System.Windows.Forms.Button BtnOk;

		/// <summary>
		/// The box takes at most 20 characters, so a longer password can never be matched; a null
		/// one never matches either, since Text is never null.
		/// </summary>
		private string FPassword;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.panel1 = new System.Windows.Forms.Panel();
			this.buttonClose = new System.Windows.Forms.Button();
			this.labelTitle = new System.Windows.Forms.Label();
			this.textBoxPassword = new System.Windows.Forms.TextBox();
			this.labelMessage = new System.Windows.Forms.Label();
			this.buttonSIP = new System.Windows.Forms.Button();
			this.inputPanel1 = new Microsoft.WindowsCE.Forms.InputPanel(this.components);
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
			this.labelTitle.Text = "Password";
			// 
			// textBoxPassword
			// 
			this.textBoxPassword.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
			this.textBoxPassword.Location = new System.Drawing.Point(5, 30);
			this.textBoxPassword.MaxLength = 20;
			this.textBoxPassword.Name = "textBoxPassword";
			this.textBoxPassword.PasswordChar = '*';
			this.textBoxPassword.Size = new System.Drawing.Size(232, 29);
			this.textBoxPassword.TabIndex = 0;
			// 
			// buttonSIP
			// 
			this.buttonSIP.Location = new System.Drawing.Point(128, 64);
			this.buttonSIP.Name = "buttonSIP";
			this.buttonSIP.Size = new System.Drawing.Size(109, 32);
			this.buttonSIP.TabStop = false;
			this.buttonSIP.Text = "Show Keyboard";
			this.buttonSIP.Click += new System.EventHandler(this.buttonSIP_Click);
			// 
			// labelMessage
			// 
			this.labelMessage.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
			this.labelMessage.Location = new System.Drawing.Point(8, 103);
			this.labelMessage.Name = "labelMessage";
			this.labelMessage.Size = new System.Drawing.Size(227, 174);
			this.labelMessage.Text = "Enter the password";
			// 
			// btnCancel
			// 
			this.btnCancel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.btnCancel.Location = new System.Drawing.Point(4, 285);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(109, 32);
			this.btnCancel.TabStop = false;
			this.btnCancel.Text = "Esc - Cancel";
			this.btnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
			// 
			// BtnOk
			// 
			this.BtnOk.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.BtnOk.Location = new System.Drawing.Point(129, 285);
			this.BtnOk.Name = "BtnOk";
			this.BtnOk.Size = new System.Drawing.Size(109, 32);
			this.BtnOk.TabStop = false;
			this.BtnOk.Text = "Ent - OK";
			this.BtnOk.Click += new System.EventHandler(this.BtnOK_Click);
			// 
			// FormPassword
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.BackColor = System.Drawing.Color.Khaki;
			this.ClientSize = new System.Drawing.Size(240, 320);
			this.ControlBox = false;
			this.Controls.Add(this.labelMessage);
			this.Controls.Add(this.buttonSIP);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.BtnOk);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.textBoxPassword);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormPassword";
			this.Text = "Password";
			this.Closed += new System.EventHandler(this.FormPassword_Closed);
			this.Load += new System.EventHandler(this.FormPassword_Load);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormPassword_KeyDown);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		public FormPassword(string Password, bool AllowSIP)
		{
			InitializeComponent();
			FPassword = Password;
			buttonSIP.Visible = AllowSIP;
		}

		/// <summary>
		/// A password is usually letters, so the keypad starts in alpha mode.
		/// </summary>
		private void FormPassword_Load(object sender, EventArgs e)
		{
			DeviceSpecific.KeyboardAlphaModeOn();
			textBoxPassword.Text = "";
			textBoxPassword.Focus();
		}

		private void DoOK()
		{
			// The comparison is ordinal and case-sensitive, so "Secret" does not match "secret".
			// On a mismatch the box is emptied and refocused so the next try starts blank.
			if (textBoxPassword.Text != FPassword)
			{
				MessageBox.Show("Incorrect password", "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
				textBoxPassword.Text = "";
				textBoxPassword.Focus();
				return;
			}
			DialogResult = DialogResult.OK;
			this.Close();
		}

		private void DoCancel()
		{
			// Empties the box so no typed text is left in the control after the dialog closes.
			textBoxPassword.Text = "";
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

		private void buttonClose_Click(object sender, EventArgs e)
		{
			DoCancel();
		}

		private void FormPassword_KeyDown(object sender, KeyEventArgs e)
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

		private void buttonSIP_Click(object sender, EventArgs e)
		{
			// Toggles the soft keyboard and relabels the button with the next action. Focus goes
			// back to the box so typing can continue.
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
			textBoxPassword.Focus();
		}

		private void FormPassword_Closed(object sender, EventArgs e)
		{
			// Switches the soft keyboard off so it does not stay on screen after the dialog is
			// gone.
			inputPanel1.Enabled = false;
		}
	}
}
