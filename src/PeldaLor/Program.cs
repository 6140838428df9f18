using System;
using System.Windows.Forms;

namespace PeldaLor
{
    static class Program
    {
        /// <summary>
        /// Checks the licence for this device, loads the Bluetooth printer (before any other use of
        /// it), sets its radio from the saved option and runs the main menu.
        /// </summary>
        [STAThread]
        static void Main()
        {
            if (!new CECopyProtect.FormCopyProtect().CheckForValidLicenseFile("PeldaLor", false))
            {
                MessageBox.Show("This program is not licensed for this device", "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return;
            }

            BLBTPrinterMDA.Load();
            // As FormMenuSystem does after Options: the radio follows the saved choice.
            if (new BLXMLIniFile(@"\Backup\BLData\", "PeldaLor").GetSetting("General", "UseBluetoothPrinter", false))
            {
                BLBTPrinterMDA.RadioOn();
            }
            else
            {
                BLBTPrinterMDA.RadioOff();
            }

            Application.Run(new FormMenu());

            BLBTPrinterMDA.Unload();
        }
    }
}
