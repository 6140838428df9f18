/*
 * Asks a question and returns the answer. The constructor puts the message into a tall label that
 * fills the area above the buttons. DoYes and DoNo set the dialog result and close, and the
 * buttons, the X and the keys all route through those two methods.
 */
using System;
using System.Windows.Forms;

namespace RenroVik
{
	/// <summary>
	/// A Yes/No question. ShowDialog returns DialogResult.Yes (Enter) or DialogResult.No (Escape
	/// or X).
	/// </summary>
	public class FormQuestion : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label labelTitle;
		private System.Windows.Forms.Button buttonClose;
		private System.Windows.Forms.Label labelMessage;
		internal System.Windows.Forms.Button btnNo;
		internal System.Windows.Forms.Button btnYes;

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.buttonClose = new System.Windows.Forms.Button();
			this.labelTitle = new System.Windows.Forms.Label();
			this.labelMessage = new System.Windows.Forms.Label();
			this.btnNo = new System.Windows.Forms.Button();
			this.btnYes = new System.Windows.Forms.Button();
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
			this.labelTitle.Text = "Question";
			// 
			// labelMessage
			// 
			this.labelMessage.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
			this.labelMessage.Location = new System.Drawing.Point(8, 30);
			this.labelMessage.Name = "labelMessage";
			this.labelMessage.Size = new System.Drawing.Size(227, 248);
			this.labelMessage.Text = "";
			// 
			// btnNo
			// 
			this.btnNo.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.btnNo.Location = new System.Drawing.Point(4, 285);
			this.btnNo.Name = "btnNo";
			this.btnNo.Size = new System.Drawing.Size(109, 32);
			this.btnNo.TabStop = false;
			this.btnNo.Text = "Esc - No";
			this.btnNo.Click += new System.EventHandler(this.btnNo_Click);
			// 
			// btnYes
			// 
			this.btnYes.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.btnYes.Location = new System.Drawing.Point(129, 285);
			this.btnYes.Name = "btnYes";
			this.btnYes.Size = new System.Drawing.Size(109, 32);
			this.btnYes.TabStop = false;
			this.btnYes.Text = "Ent - Yes";
			this.btnYes.Click += new System.EventHandler(this.btnYes_Click);
			// 
			// FormQuestion
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.BackColor = System.Drawing.Color.Khaki;
			this.ClientSize = new System.Drawing.Size(240, 320);
			this.ControlBox = false;
			this.Controls.Add(this.labelMessage);
			this.Controls.Add(this.btnNo);
			this.Controls.Add(this.btnYes);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormQuestion";
			this.Text = "Question";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormQuestion_KeyDown);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		public FormQuestion(string Message)
		{
			InitializeComponent();
			// The message is shown exactly as given, so an empty string leaves the area blank.
			labelMessage.Text = Message;
		}

		private void DoYes()
		{
			// ShowDialog returns this value; Close then ends the modal loop.
			DialogResult = DialogResult.Yes;
			this.Close();
		}

		private void DoNo()
		{
			DialogResult = DialogResult.No;
			this.Close();
		}

		private void btnYes_Click(object sender, EventArgs e)
		{
			DoYes();
		}

		private void btnNo_Click(object sender, EventArgs e)
		{
			DoNo();
		}

		private void buttonClose_Click(object sender, EventArgs e)
		{
			DoNo();
		}

		/// <summary>
		/// KeyPreview is on, so Enter and Escape answer whichever control has focus.
		/// </summary>
		private void FormQuestion_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
			{
				DoYes();
			}
			else if (e.KeyCode == Keys.Escape)
			{
				DoNo();
			}
		}
	}
}
