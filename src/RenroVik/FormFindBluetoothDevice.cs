/*
 * Builds a device picker. Load switches the radio on, takes one snapshot of the devices in range
 * into FDevices and lists their names in that same order, so a list index is also an FDevices
 * index. Enter or OK run DoOK, which copies the chosen device into the public fields; Escape,
 * Cancel or X close with Cancel and leave both fields empty.
 */
using System;
using System.Windows.Forms;

namespace RenroVik
{
	/// <summary>
	/// Lists the devices the Bluetooth radio finds. OK returns the chosen one's DeviceName and
	/// DeviceAddr, the address as the decimal UInt64 text that BLBTPrinterMDA.Connect compares.
	/// </summary>
	public class FormFindBluetoothDevice : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label labelTitle;
		private System.Windows.Forms.Button buttonClose;
		private System.Windows.Forms.Label labelMessage;
		private System.Windows.Forms.ListBox listBoxDevices;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button BtnOk;

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.buttonClose = new System.Windows.Forms.Button();
			this.labelTitle = new System.Windows.Forms.Label();
			this.labelMessage = new System.Windows.Forms.Label();
			this.listBoxDevices = new System.Windows.Forms.ListBox();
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
			this.labelTitle.Text = "Find Bluetooth Device";
			// 
			// labelMessage
			// 
			this.labelMessage.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.labelMessage.Location = new System.Drawing.Point(8, 30);
			this.labelMessage.Name = "labelMessage";
			this.labelMessage.Size = new System.Drawing.Size(227, 20);
			this.labelMessage.Text = "Searching...";
			// 
			// listBoxDevices
			// 
			this.listBoxDevices.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.listBoxDevices.Location = new System.Drawing.Point(8, 54);
			this.listBoxDevices.Name = "listBoxDevices";
			this.listBoxDevices.Size = new System.Drawing.Size(227, 220);
			this.listBoxDevices.TabIndex = 0;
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
			// FormFindBluetoothDevice
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.BackColor = System.Drawing.Color.Khaki;
			this.ClientSize = new System.Drawing.Size(240, 320);
			this.ControlBox = false;
			this.Controls.Add(this.labelMessage);
			this.Controls.Add(this.listBoxDevices);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.BtnOk);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormFindBluetoothDevice";
			this.Text = "Find Bluetooth Device";
			this.Load += new System.EventHandler(this.FormFindBluetoothDevice_Load);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormFindBluetoothDevice_KeyDown);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		private datalogic.bluetooth.Bluetooth FBluetooth;
		/// <summary>
		/// DoOK indexes this by the list box's SelectedIndex, so the list and this snapshot must
		/// stay in step.
		/// </summary>
		private System.Collections.Generic.List<Microsoft.WindowsMobile.SharedSource.Bluetooth.BluetoothDevice> FDevices;

		/// <summary>
		/// These stay "" unless DoOK succeeds, so a caller should read them only after a result of
		/// OK.
		/// </summary>
		public string DeviceName = "";
		public string DeviceAddr = "";

		public FormFindBluetoothDevice()
		{
			InitializeComponent();
		}

		/// <summary>
		/// A search needs the radio, so it is switched on here. The caller sets it back from the
		/// saved UseBluetoothPrinter setting once the options are saved.
		/// </summary>
		private void FormFindBluetoothDevice_Load(object sender, EventArgs e)
		{
			FBluetooth = new datalogic.bluetooth.Bluetooth();
			FBluetooth.RadioOn();
			// The list is taken before Dispose, which only drops the port connection, so the
			// snapshot stays usable.
			FDevices = FBluetooth.DiscoveredDevices;
			FBluetooth.Dispose();
			foreach (Microsoft.WindowsMobile.SharedSource.Bluetooth.BluetoothDevice Device in FDevices)
			{
				listBoxDevices.Items.Add(Device.DeviceName);
			}
			// With nothing found nothing is selected, so OK does nothing and only Cancel closes
			// the dialog.
			if (FDevices.Count == 0)
			{
				labelMessage.Text = "No devices found";
				return;
			}
			labelMessage.Text = "Choose the printer";
			listBoxDevices.SelectedIndex = 0;
			listBoxDevices.Focus();
		}

		private void DoOK()
		{
			if (listBoxDevices.SelectedIndex < 0)
				return;
			DeviceName = FDevices[listBoxDevices.SelectedIndex].DeviceName;
			// The eight address bytes are read as one UInt64, least significant byte first:
			// 00:12:F3:0A:1B:2C is 0x0012F30A1B2C, stored as "81386937132".
			DeviceAddr = BitConverter.ToUInt64(FDevices[listBoxDevices.SelectedIndex].Address, 0).ToString();
			DialogResult = DialogResult.OK;
			this.Close();
		}

		private void DoCancel()
		{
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

		/// <summary>
		/// KeyPreview is on, so Enter and Escape work whichever control has focus.
		/// </summary>
		private void FormFindBluetoothDevice_KeyDown(object sender, KeyEventArgs e)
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
