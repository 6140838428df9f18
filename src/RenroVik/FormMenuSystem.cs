/*
 * A full-screen system menu for a 240x320 handheld screen, with four visible numbered buttons:
 * options, set clock, delete data files and about. A click, Enter on a focused button, or typing
 * the digits 1 to 4 anywhere on the form all lead to the same DoMenuItem methods. Each dialog is
 * shown modally and disposed, and then keyboard alpha mode is switched off again. Hidden buttons
 * drive the Bluetooth printer directly: radio on and off, connect, send a test receipt and
 * disconnect. Escape or the X button closes the form.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using System.Data.SqlServerCe;
using System.Collections.Generic;


namespace RenroVik
{
	/// <summary>
	/// Description for FormMenuSystem.
	/// </summary>
	public class FormMenuSystem : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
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
		private System.Windows.Forms.Button button1Connect;
        private Button buttonSend;
		private System.Windows.Forms.Button buttonDisconnect;
        private Receipt TheReceipt;
        private Button buttonBTON;
        private Button buttonBTOFF;



		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The component container is released only on an explicit Dispose; on the finalizer
			// path only the base cleanup runs.
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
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
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.btnMenuItem3 = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.btnMenuItem4 = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.btnMenuItem5 = new System.Windows.Forms.Button();
            this.button1Connect = new System.Windows.Forms.Button();
            this.buttonSend = new System.Windows.Forms.Button();
            this.buttonDisconnect = new System.Windows.Forms.Button();
            this.buttonBTON = new System.Windows.Forms.Button();
            this.buttonBTOFF = new System.Windows.Forms.Button();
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
            this.btnMenuItem1.Text = "Options";
            this.btnMenuItem1.Click += new System.EventHandler(this.btnMenuItem1_Click);
            this.btnMenuItem1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.btnMenuItem1_KeyDown);
            this.btnMenuItem1.GotFocus += new System.EventHandler(this.btnMenuItem1_GotFocus);
            this.btnMenuItem1.LostFocus += new System.EventHandler(this.btnMenuItem1_LostFocus);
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
            this.labelTitle.Text = "System Menu";
            // 
            // btnMenuItem2
            // 
            this.btnMenuItem2.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.btnMenuItem2.Location = new System.Drawing.Point(39, 89);
            this.btnMenuItem2.Name = "btnMenuItem2";
            this.btnMenuItem2.Size = new System.Drawing.Size(188, 44);
            this.btnMenuItem2.TabIndex = 1;
            this.btnMenuItem2.Text = "Set Clock";
            this.btnMenuItem2.Click += new System.EventHandler(this.btnMenuItem1_Click);
            this.btnMenuItem2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.btnMenuItem1_KeyDown);
            this.btnMenuItem2.GotFocus += new System.EventHandler(this.btnMenuItem1_GotFocus);
            this.btnMenuItem2.LostFocus += new System.EventHandler(this.btnMenuItem1_LostFocus);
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
            this.btnMenuItem3.Text = "Delete All Data";
            this.btnMenuItem3.Click += new System.EventHandler(this.btnMenuItem1_Click);
            this.btnMenuItem3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.btnMenuItem1_KeyDown);
            this.btnMenuItem3.GotFocus += new System.EventHandler(this.btnMenuItem1_GotFocus);
            this.btnMenuItem3.LostFocus += new System.EventHandler(this.btnMenuItem1_LostFocus);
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
            this.btnMenuItem4.Text = "About";
            this.btnMenuItem4.Click += new System.EventHandler(this.btnMenuItem1_Click);
            this.btnMenuItem4.KeyDown += new System.Windows.Forms.KeyEventHandler(this.btnMenuItem1_KeyDown);
            this.btnMenuItem4.GotFocus += new System.EventHandler(this.btnMenuItem1_GotFocus);
            this.btnMenuItem4.LostFocus += new System.EventHandler(this.btnMenuItem1_LostFocus);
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
            this.btnMenuItem5.KeyDown += new System.Windows.Forms.KeyEventHandler(this.btnMenuItem1_KeyDown);
            this.btnMenuItem5.GotFocus += new System.EventHandler(this.btnMenuItem1_GotFocus);
            this.btnMenuItem5.LostFocus += new System.EventHandler(this.btnMenuItem1_LostFocus);
            // 
            // button1Connect
            // 
            this.button1Connect.Location = new System.Drawing.Point(4, 289);
            this.button1Connect.Name = "button1Connect";
            this.button1Connect.Size = new System.Drawing.Size(72, 20);
            this.button1Connect.TabIndex = 16;
            this.button1Connect.Text = "Connect";
            this.button1Connect.Visible = false;
            this.button1Connect.Click += new System.EventHandler(this.button1_Click);
            // 
            // buttonSend
            // 
            this.buttonSend.Location = new System.Drawing.Point(82, 289);
            this.buttonSend.Name = "buttonSend";
            this.buttonSend.Size = new System.Drawing.Size(72, 20);
            this.buttonSend.TabIndex = 23;
            this.buttonSend.Text = "Send";
            this.buttonSend.Visible = false;
            this.buttonSend.Click += new System.EventHandler(this.button2_Click);
            // 
            // buttonDisconnect
            // 
            this.buttonDisconnect.Location = new System.Drawing.Point(160, 289);
            this.buttonDisconnect.Name = "buttonDisconnect";
            this.buttonDisconnect.Size = new System.Drawing.Size(72, 20);
            this.buttonDisconnect.TabIndex = 24;
            this.buttonDisconnect.Text = "Disconnect";
            this.buttonDisconnect.Visible = false;
            this.buttonDisconnect.Click += new System.EventHandler(this.button3_Click);
            // 
            // buttonBTON
            // 
            this.buttonBTON.Location = new System.Drawing.Point(9, 31);
            this.buttonBTON.Name = "buttonBTON";
            this.buttonBTON.Size = new System.Drawing.Size(72, 20);
            this.buttonBTON.TabIndex = 31;
            this.buttonBTON.Text = "BT ON";
            this.buttonBTON.Visible = false;
            this.buttonBTON.Click += new System.EventHandler(this.buttonBTON_Click);
            // 
            // buttonBTOFF
            // 
            this.buttonBTOFF.Location = new System.Drawing.Point(160, 31);
            this.buttonBTOFF.Name = "buttonBTOFF";
            this.buttonBTOFF.Size = new System.Drawing.Size(72, 20);
            this.buttonBTOFF.TabIndex = 32;
            this.buttonBTOFF.Text = "BT OFF";
            this.buttonBTOFF.Visible = false;
            this.buttonBTOFF.Click += new System.EventHandler(this.buttonBTOFF_Click);
            // 
            // FormMenuSystem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.DarkGray;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.ControlBox = false;
            this.Controls.Add(this.buttonBTOFF);
            this.Controls.Add(this.buttonBTON);
            this.Controls.Add(this.buttonDisconnect);
            this.Controls.Add(this.buttonSend);
            this.Controls.Add(this.button1Connect);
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
            this.Name = "FormMenuSystem";
            this.Closed += new System.EventHandler(this.FormMenu_Closed);
            this.Load += new System.EventHandler(this.FormMenu_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormSystem_KeyDown);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FormSystem_KeyPress);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion Windows Form Designer generated code

		/// <summary>
		/// All event wiring happens inside InitializeComponent, so no handler fires before the
		/// controls exist.
		/// </summary>
		public FormMenuSystem() : base()
		{
			InitializeComponent();
		}

		private void DoMenuItem1()
		{
            // ShowDialog blocks until the options form closes, so the settings read below already
            // include anything saved there.
            PeldaLor.FormOptions theForm = new PeldaLor.FormOptions("PeldaLor");
			theForm.ShowDialog();
			theForm.Dispose();   //Clean up that memory !!
			DeviceSpecific.KeyboardAlphaModeOff();  //Because we got the scanner involved, we just turned it back on. Turn it off again.

            BLXMLIniFile IniFile = new BLXMLIniFile(@"\Backup\BLData\", "PeldaLor");
            
            // The printer radio follows the UseBluetoothPrinter setting every time the options
            // dialog closes, so a change there takes effect at once.
            if (IniFile.GetSetting("General","UseBluetoothPrinter",false))
            {
                BLBTPrinterMDA.RadioOn();
            }
            else
            {
                BLBTPrinterMDA.RadioOff();
            }
        }

		private void DoMenuItem2()
		{
			FormDateTime theForm = new FormDateTime();
			theForm.ShowDialog();
			theForm.Dispose();   //Clean up that memory !!
			DeviceSpecific.KeyboardAlphaModeOff();  //Because we got the scanner involved, we just turned it back on. Turn it off again.
		}

		private void DoMenuItem3()
		{
			string FilePath = "";
			// Three confirmations are needed, and each defaults to No (Button2), so pressing Enter
			// by accident cancels at every step.
			if (MessageBox.Show("This will delete all the data files on the scanner. Are you sure?","Question",MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
			{
				if (MessageBox.Show("If there is something you have not uploaded, it will be lost. Are you really sure?","Question",MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
				{
					if (MessageBox.Show("Last Chance... Delete all data files?","Question",MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
					{
                        // The four transaction databases are always deleted together once the user
                        // has confirmed.
                        FilePath = Path.Combine(@"\Backup\BLData\", "LanveTra_Stocktake.sdf");
                        GenFuncs.DeleteFiles(FilePath, false, false);
                        FilePath = Path.Combine(@"\Backup\BLData\", "LanveTra_Labels.sdf");
                        GenFuncs.DeleteFiles(FilePath, false, false);
                        FilePath = Path.Combine(@"\Backup\BLData\", "LanveTra_Sales.sdf");
                        GenFuncs.DeleteFiles(FilePath, false, false);
                        FilePath = Path.Combine(@"\Backup\BLData\", "LanveTra_AdjustInventory.sdf");
                        GenFuncs.DeleteFiles(FilePath, false, false);
                        // The download database holds the item list and lookup data, so it is
                        // asked about separately and only after the other files are gone.
                        if (MessageBox.Show("Delete Item List and other lookup data too?", "Question", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                        {
                            FilePath = Path.Combine(@"\Backup\BLData\", "LanveTra_Download.sdf");
                            GenFuncs.DeleteFiles(FilePath, false, false);
                        }
					}
				}
			}
		}

		private void DoMenuItem4()
		{
			FormAbout theForm = new FormAbout();
			theForm.ShowDialog();
			theForm.Dispose();   //Clean up that memory !!
			DeviceSpecific.KeyboardAlphaModeOff();  //Because we got the scanner involved, we just turned it back on. Turn it off again.
        }

        private void DoMenuItem5()
        {
        }

        /// <summary>
        /// All five menu buttons share this Click handler, and the sender's identity chooses the
        /// action.
        /// </summary>
        private void btnMenuItem1_Click(object sender, System.EventArgs e)
        {
            if (sender == btnMenuItem1)
            {
                this.DoMenuItem1();
            }
            else if (sender == btnMenuItem2)
            {
                this.DoMenuItem2();
            }
            else if (sender == btnMenuItem3)
            {
                this.DoMenuItem3();
            }
            else if (sender == btnMenuItem4)
            {
                this.DoMenuItem4();
            }
        }

        private void btnMenuItem1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Enter on a focused menu button gives the same result as clicking it.
            if (e.KeyCode == Keys.Enter)        
            {
                if (sender == btnMenuItem1)
                {
                    this.DoMenuItem1();
                }
                else if (sender == btnMenuItem2)
                {
                    this.DoMenuItem2();
                }
                else if (sender == btnMenuItem3)
                {
                    this.DoMenuItem3();
                }
                else if (sender == btnMenuItem4)
                {
                    this.DoMenuItem4();
                }
            }
        }

		/// <summary>
		/// KeyPreview is set, so the form sees these digits whichever control has focus.
		/// </summary>
		private void FormSystem_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if (e.KeyChar == '1')
			{
				// Focus is moved first and DoEvents pumps the pending messages, so the chosen
				// button is drawn highlighted before the modal dialog blocks the message loop.
				this.btnMenuItem1.Focus();
				System.Windows.Forms.Application.DoEvents();
				this.DoMenuItem1();
			}
			else if (e.KeyChar == '2')
			{
				this.btnMenuItem2.Focus();
				System.Windows.Forms.Application.DoEvents();
				this.DoMenuItem2();
			}
			else if (e.KeyChar == '3')
			{
				this.btnMenuItem3.Focus();
				System.Windows.Forms.Application.DoEvents();
				this.DoMenuItem3();
			}
			else if (e.KeyChar == '4')
			{
				this.btnMenuItem4.Focus();
				System.Windows.Forms.Application.DoEvents();
				this.DoMenuItem4();
			}
		}

		private void FormSystem_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Escape closes the menu, the same as the X button, because KeyPreview routes it here
			// first.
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
		/// The cast holds because only Button controls subscribe to this handler; the blue text
		/// marks the selected item.
		/// </summary>
		private void btnMenuItem1_GotFocus(object sender, System.EventArgs e)
		{
			((Button)sender).ForeColor = Color.Blue;
		}

		/// <summary>
		/// Restores the normal text colour set when the button got focus.
		/// </summary>
		private void btnMenuItem1_LostFocus(object sender, System.EventArgs e)
		{
			((Button)sender).ForeColor = SystemColors.ControlText;
		}

		private void FormMenu_Load(object sender, System.EventArgs e)
		{
			// Matches the state that each DoMenuItem method restores after its dialog closes.
			DeviceSpecific.KeyboardAlphaModeOff();
		}

        private void FormMenu_Closed(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// The loop repeats until Connect succeeds or the user answers No; Yes is the default
		/// button, so pressing Enter retries.
		/// </summary>
		private void button1_Click(object sender, System.EventArgs e)
		{
			bool LBDone = false;
			while (!LBDone)
			{
				if (!BLBTPrinterMDA.Connect(5, false))
				{
					if (MessageBox.Show("Failed to Connect to Bluetooth Printer. Retry?", "Question",MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.No)
					{
						LBDone = true;
					}
				}
				else
				{
					LBDone = true;
				}
			}
		}

		private void button2_Click(object sender, System.EventArgs e)
		{
			// The receipt is cleared first so that sending again prints four lines rather than
			// piling up earlier ones.
			TheReceipt.Clear();
			TheReceipt.Add("Test line 1/4");
			TheReceipt.Add("Test line 2/4");
			TheReceipt.Add("Test line 3/4");
			TheReceipt.Add("Test line 4/4");
			bool LBDone = false;
			// The send is retried with the same confirm loop as Connect until it succeeds or the
			// user declines.
			while (!LBDone)
			{
				if (!BLBTPrinterMDA.SendList(TheReceipt.ReceiptStringList))
				{
					if (MessageBox.Show("Receipt Print Failed. Retry?", "Question",MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.No)
					{
						LBDone = true;
					}
				}
				else
				{
					LBDone = true;
				}
			}
		}

		private void button3_Click(object sender, System.EventArgs e)
		{
			// This is separate from the radio toggles below: it closes the printer connection and
			// leaves the radio state alone.
			BLBTPrinterMDA.Disconnect(3, true);
		}

        private void buttonBTON_Click(object sender, EventArgs e)
        {
            // This is the same call that DoMenuItem1 makes when the setting is on, but here it
            // ignores the saved setting.
            BLBTPrinterMDA.RadioOn();
        }

        private void buttonBTOFF_Click(object sender, EventArgs e)
        {
            BLBTPrinterMDA.RadioOff();
        }
	} 
}
