/*
 * Shows a borderless full-screen menu whose four visible buttons each open PeldaLor.FormStocktake
 * modally in a different Defines.Func mode. A button runs when clicked, when Enter is pressed on
 * it, or when its digit 1 to 4 is typed anywhere on the form, since KeyPreview routes key presses
 * to the form first. All buttons share one set of handlers that dispatch on sender, and the
 * focused button is drawn in blue. Escape or the X button closes the form.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;


namespace RenroVik
{
	public class FormMenuInventory : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btnMenuItem1;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label labelTitle;
		private System.Windows.Forms.Button btnMenuItem2;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Button btnMenuItem3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Button btnMenuItem4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Button btnMenuItem5;
		private System.Windows.Forms.Button buttonClose;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}



		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
            this.btnMenuItem1 = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.buttonClose = new System.Windows.Forms.Button();
            this.labelTitle = new System.Windows.Forms.Label();
            this.btnMenuItem2 = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.btnMenuItem3 = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.btnMenuItem4 = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.btnMenuItem5 = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnMenuItem1
            // 
            this.btnMenuItem1.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.btnMenuItem1.Location = new System.Drawing.Point(39, 39);
            this.btnMenuItem1.Name = "btnMenuItem1";
            this.btnMenuItem1.Size = new System.Drawing.Size(188, 44);
            this.btnMenuItem1.TabIndex = 0;
            this.btnMenuItem1.Text = "Count Stock";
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
            this.labelTitle.Size = new System.Drawing.Size(148, 16);
            this.labelTitle.Text = "Inventory Menu";
            // 
            // btnMenuItem2
            // 
            this.btnMenuItem2.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.btnMenuItem2.Location = new System.Drawing.Point(39, 89);
            this.btnMenuItem2.Name = "btnMenuItem2";
            this.btnMenuItem2.Size = new System.Drawing.Size(188, 44);
            this.btnMenuItem2.TabIndex = 1;
            this.btnMenuItem2.Text = "Labels";
            this.btnMenuItem2.Click += new System.EventHandler(this.btnMenuItem1_Click);
            this.btnMenuItem2.GotFocus += new System.EventHandler(this.btnMenuItem1_GotFocus);
            this.btnMenuItem2.LostFocus += new System.EventHandler(this.btnMenuItem1_LostFocus);
            this.btnMenuItem2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.btnMenuItem1_KeyDown);
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Regular);
            this.label2.Location = new System.Drawing.Point(18, 97);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(17, 28);
            this.label2.Text = "2";
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Regular);
            this.label1.Location = new System.Drawing.Point(18, 47);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(17, 28);
            this.label1.Text = "1";
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Regular);
            this.label3.Location = new System.Drawing.Point(18, 147);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(17, 28);
            this.label3.Text = "3";
            // 
            // btnMenuItem3
            // 
            this.btnMenuItem3.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.btnMenuItem3.Location = new System.Drawing.Point(39, 139);
            this.btnMenuItem3.Name = "btnMenuItem3";
            this.btnMenuItem3.Size = new System.Drawing.Size(188, 44);
            this.btnMenuItem3.TabIndex = 4;
            this.btnMenuItem3.Text = "Adjust Inventory";
            this.btnMenuItem3.Click += new System.EventHandler(this.btnMenuItem1_Click);
            this.btnMenuItem3.GotFocus += new System.EventHandler(this.btnMenuItem1_GotFocus);
            this.btnMenuItem3.LostFocus += new System.EventHandler(this.btnMenuItem1_LostFocus);
            this.btnMenuItem3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.btnMenuItem1_KeyDown);
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Regular);
            this.label4.Location = new System.Drawing.Point(18, 197);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(17, 28);
            this.label4.Text = "4";
            // 
            // btnMenuItem4
            // 
            this.btnMenuItem4.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.btnMenuItem4.Location = new System.Drawing.Point(39, 189);
            this.btnMenuItem4.Name = "btnMenuItem4";
            this.btnMenuItem4.Size = new System.Drawing.Size(188, 44);
            this.btnMenuItem4.TabIndex = 7;
            this.btnMenuItem4.Text = "Receive Items";
            this.btnMenuItem4.Click += new System.EventHandler(this.btnMenuItem1_Click);
            this.btnMenuItem4.GotFocus += new System.EventHandler(this.btnMenuItem1_GotFocus);
            this.btnMenuItem4.LostFocus += new System.EventHandler(this.btnMenuItem1_LostFocus);
            this.btnMenuItem4.KeyDown += new System.Windows.Forms.KeyEventHandler(this.btnMenuItem1_KeyDown);
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Regular);
            this.label5.Location = new System.Drawing.Point(18, 247);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(17, 28);
            this.label5.Text = "5";
            this.label5.Visible = false;
            // 
            // btnMenuItem5
            // 
            this.btnMenuItem5.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.btnMenuItem5.Location = new System.Drawing.Point(39, 239);
            this.btnMenuItem5.Name = "btnMenuItem5";
            this.btnMenuItem5.Size = new System.Drawing.Size(188, 44);
            this.btnMenuItem5.TabIndex = 10;
            this.btnMenuItem5.Text = "MenuItem5";
            this.btnMenuItem5.Visible = false;
            this.btnMenuItem5.Click += new System.EventHandler(this.btnMenuItem1_Click);
            this.btnMenuItem5.GotFocus += new System.EventHandler(this.btnMenuItem1_GotFocus);
            this.btnMenuItem5.LostFocus += new System.EventHandler(this.btnMenuItem1_LostFocus);
            this.btnMenuItem5.KeyDown += new System.Windows.Forms.KeyEventHandler(this.btnMenuItem1_KeyDown);
            // 
            // FormMenuInventory
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.DarkGray;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.ControlBox = false;
            this.Controls.Add(this.label5);
            this.Controls.Add(this.btnMenuItem5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.btnMenuItem4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.btnMenuItem3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnMenuItem2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.btnMenuItem1);
            this.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormMenuInventory";
            this.Load += new System.EventHandler(this.FormMenu_Load);
            this.Closed += new System.EventHandler(this.FormMenu_Closed);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FormSystem_KeyPress);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormSystem_KeyDown);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

		public FormMenuInventory()
		{
			InitializeComponent();
		}


		private void DoMenuItem1()
		{

			// ShowDialog blocks until the child closes; the child is disposed at once, and
			// keyboard alpha mode is switched off afterwards, as on load. The other DoMenuItem
			// methods differ only in the mode passed.
			PeldaLor.FormStocktake theForm = new PeldaLor.FormStocktake(Defines.Func.Stocktake);
			theForm.ShowDialog();
			theForm.Dispose();

			DeviceSpecific.KeyboardAlphaModeOff();
		}

		private void DoMenuItem2()
		{

			PeldaLor.FormStocktake theForm = new PeldaLor.FormStocktake(Defines.Func.Labels );
			theForm.ShowDialog();
			theForm.Dispose();

			DeviceSpecific.KeyboardAlphaModeOff();
		}

		private void DoMenuItem3()
		{

			PeldaLor.FormStocktake theForm = new PeldaLor.FormStocktake(Defines.Func.AdjustInventory);
			theForm.ShowDialog();
			theForm.Dispose();

			DeviceSpecific.KeyboardAlphaModeOff();
		}

		private void DoMenuItem4()
		{

			PeldaLor.FormStocktake theForm = new PeldaLor.FormStocktake(Defines.Func.ReceiveItems);
			theForm.ShowDialog();
			theForm.Dispose();

			DeviceSpecific.KeyboardAlphaModeOff();
		}

		private void DoMenuItem5()
		{

		}

		/// <summary>
		/// Shared by every menu button; btnMenuItem5 matches no branch, so its click does nothing.
		/// </summary>
		private void btnMenuItem1_Click(object sender, System.EventArgs e)
		{
			if (sender == this.btnMenuItem1)
				DoMenuItem1();

			if (sender == this.btnMenuItem2)
				DoMenuItem2();

			if (sender == this.btnMenuItem3)
				DoMenuItem3();

			if (sender == this.btnMenuItem4)
				DoMenuItem4();

		}

		private void btnMenuItem1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Comparing key names as strings gives the same result as comparing KeyCode with
			// Keys.Enter.
			if (e.KeyCode.ToString() == Keys.Enter.ToString())
			{
				if (sender == this.btnMenuItem1)
					DoMenuItem1();

				if (sender == this.btnMenuItem2)
					DoMenuItem2();

				if (sender == this.btnMenuItem3)
					DoMenuItem3();

				if (sender == this.btnMenuItem4)
					DoMenuItem4();
			}
		}

		/// <summary>
		/// Moving focus first recolours the chosen button, and DoEvents lets that repaint run
		/// before the modal dialog blocks this thread. Other characters are ignored.
		/// </summary>
		private void FormSystem_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Note 49=1, 50=2, 51=3, 52=4
			if (e.KeyChar == '1')
			{
				this.btnMenuItem1.Focus();
				Application.DoEvents();
				DoMenuItem1();
			}

			if (e.KeyChar == '2')
			{
				this.btnMenuItem2.Focus();
				Application.DoEvents();
				DoMenuItem2();
			}

			if (e.KeyChar == '3')
			{
				this.btnMenuItem3.Focus();
				Application.DoEvents();
				DoMenuItem3();
			}

			if (e.KeyChar == '4')
			{
				this.btnMenuItem4.Focus();
				Application.DoEvents();
				DoMenuItem4();
			}

		}	

		/// <summary>
		/// Because of KeyPreview, Escape closes the form whichever control has focus.
		/// </summary>
		private void FormSystem_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Escape)
				this.Close();
		}

		private void buttonClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// The cast holds for the five menu buttons, the only controls wired to this handler and to
		/// the LostFocus one.
		/// </summary>
		private void btnMenuItem1_GotFocus(object sender, System.EventArgs e)
		{
			((Button)sender).ForeColor = System.Drawing.Color.Blue;
		}

		private void btnMenuItem1_LostFocus(object sender, System.EventArgs e)
		{
			((Button)sender).ForeColor = System.Drawing.SystemColors.ControlText;
		}

		private void FormMenu_Load(object sender, System.EventArgs e)
		{
			DeviceSpecific.KeyboardAlphaModeOff();
		}

		private void FormMenu_Closed(object sender, System.EventArgs e)
		{
		}

	}
}
