/*
 * Stores and checks a device-bound license: the encryption method encrypts a given text with XTea,
 * keyed by an application name, and writes it as UTF-8 to a per-application .lic file. The read
 * method reverses this and returns an empty string on any failure. The check method reads the
 * device serial number, decrypts the file through the read method and passes only if the two
 * strings compare equal. The form itself has no controls; it exists only to host these methods and
 * the message boxes they show.
 */
namespace CECopyProtect
{
    using System;
    using System.Windows.Forms;
    
    public class FormCopyProtect : System.Windows.Forms.Form
    {
	/// <summary>
	/// Caps how many bytes the read method takes from the license file.
	/// </summary>
	const int MAXCIPHERLEN = 512;

        private System.ComponentModel.IContainer components;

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
            this.SuspendLayout();
            //
            // Form1
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(201, 164);
            this.Name = "FormCopyProtect";
            this.Text = "Form2";
            this.ResumeLayout(false);
        }

        public FormCopyProtect()
        {
            this.InitializeComponent();
        }

	public Boolean EncryptAndSaveToFile(String AppNameKey, String SerNumData)
	{
		String EncryptedData;
		String FName;
		TeaCrypto.XTea Tea = new TeaCrypto.XTea();

		// The application name doubles as the cipher key and the file name, so the read method
		// must be given the same name.
		EncryptedData = Tea.EncryptString(SerNumData, AppNameKey);
		FName = "\\Backup\\BLData\\" + AppNameKey + ".lic";
		// Any existing license is removed first, so a failed write leaves no license file at all.
		if (System.IO.File.Exists(FName)) {
			System.IO.File.Delete(FName);
		}

		System.IO.FileStream OutputFile;
		try
		{
			OutputFile = System.IO.File.Open(FName, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite);
		}
		catch
		{
			MessageBox.Show("Failed to open license file", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
			return false;
		}

		try
		{
			System.Text.Encoding utf8 = System.Text.Encoding.UTF8;
			byte[] Arr = new byte[MAXCIPHERLEN];
			// GetBytes returns a new array sized to the encoded cipher text, so the write length
			// follows the text and not MAXCIPHERLEN.
			Arr = utf8.GetBytes(EncryptedData);
			OutputFile.Write(Arr, 0 , Arr.Length);
		}
		catch
		{
			MessageBox.Show("Failed to write to license file", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
			return false;
		}

		OutputFile.Close();

		return true;
	}

	public String ReadFromFileAndDecrypt(String AppNameKey)
	{
		int Len;
		String RetStr;

		String FName = "\\Backup\\BLData\\" + AppNameKey + ".lic";
		// A missing file yields an empty string, which the check method treats as a mismatch.
		if (!System.IO.File.Exists(FName)) {
			return "";
		}

		System.IO.FileStream InputFile;
		try
		{
			InputFile = System.IO.File.Open(FName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
		}
		catch
		{
			MessageBox.Show("Failed to open license file", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
			return "";
		}

		try
		{
			System.Text.Encoding utf8 = System.Text.Encoding.UTF8;
			byte[] ArrT = new byte[MAXCIPHERLEN];
			// A single Read call decodes at most MAXCIPHERLEN bytes, so only cipher text of that
			// length or less comes back whole.
			Len = InputFile.Read(ArrT, 0, MAXCIPHERLEN);
			InputFile.Close();
			RetStr = utf8.GetString(ArrT, 0, Len);
		}
		catch
		{
			MessageBox.Show("Failed to read license file", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
			return "";
		}

		TeaCrypto.XTea DecipherTea = new TeaCrypto.XTea();

		String DeciphedStr = DecipherTea.Decrypt(RetStr, AppNameKey);
		return DeciphedStr;
	}

	public Boolean CheckForValidLicenseFile(String AppNameKey, Boolean ShowResults)
	{
		String SerialNumberStr;
		if (!DeviceSpecific.GetSerialNumber(out SerialNumberStr)) {
			MessageBox.Show("Failed to read device serial number", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
			return false;
		}
		// An empty serial would otherwise equal the empty string returned for a missing or
		// unreadable file and pass the check.
		if (SerialNumberStr.Length <= 0)
		{
			MessageBox.Show("Device serial number is zero length", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
			return false;
		}
		String FileData = this.ReadFromFileAndDecrypt(AppNameKey);
		if (ShowResults) {
			// The pipe characters mark each string's ends, so stray spaces or padding show in the
			// message box.
			MessageBox.Show("Device |" + SerialNumberStr + "|" + "\n" + "File |" + FileData + "|", "Info", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
		}
		// String.Compare is case-sensitive here, so "ab12" and "AB12" do not match.
		if (String.Compare(SerialNumberStr, FileData) == 0) {
			return true;
		} else {
			return false;
		}
	}
}
}
