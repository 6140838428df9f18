/*
 * Drives a serial link to one Bluetooth device through a single shared btObject. Load creates the
 * object, RadioOn and Connect bring the link up, SendString and SendList write text, and
 * Disconnect, RadioOff and Unload take it down. Load must run before any other member touches
 * btObject. Connect matches the stored address against the discovered devices and opens a virtual
 * serial port. SendString handles a failed write by asking the user, then reconnecting.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

public static class BLBTPrinterMDA
{
    /// <summary>
    /// Created by Load and shared by every method here; it is null until Load runs, and Unload
    /// disposes it without clearing it.
    /// </summary>
    static datalogic.bluetooth.Bluetooth btObject;

    public static string bluetoothDeviceAddr = "";
    public static string BluetoothDeviceAddr
    {
        get { return bluetoothDeviceAddr; }
        set { bluetoothDeviceAddr = value; }
    }

    public static void Load()
    {
        //Load the Bluetooth needed stuff
        btObject = new datalogic.bluetooth.Bluetooth();
    }
    public static void Unload()
    {
        btObject.Dispose();
    }
    public static void RadioOn()
    {
        btObject.RadioOn();
    }
    public static void RadioOff()
    {
        btObject.RadioOff();
    }
    public static bool Connect(int Retries, bool ShowConnectionError)
    {
        //Attempt to connect to device
        foreach (Microsoft.WindowsMobile.SharedSource.Bluetooth.BluetoothDevice Device in btObject.DiscoveredDevices)
        {
            if (BluetoothDeviceAddr.Length <= 0)
            {
                MessageBox.Show("Invalid BlueTooth device address.");
                return false;
            }

            // Reads the first eight bytes of the device address in machine byte order, so
            // BluetoothDeviceAddr must hold that same 64-bit value written in decimal.
            ulong DeviceAddress = BitConverter.ToUInt64(Device.Address, 0);

            if (DeviceAddress == System.Convert.ToUInt64(BluetoothDeviceAddr))
            {

                // Retries counts extra attempts: Retries 0 gives one try and Retries 2 gives
                // three. Each failure is followed by a one-second pause, and DoEvents keeps the UI
                // responsive during it.
                for (int i = 0; i <= Retries; i++)
                {
                    if (btObject.CreateVirtualPort("COM", 4, DeviceAddress, true))
                    {
                        return true;        //Connected
                    }
                    System.Threading.Thread.Sleep(1000);
                    Application.DoEvents();
                }
                if (ShowConnectionError)
                {
                    MessageBox.Show("Unable to connect to the BlueTooth device.");
                }
                return false;
            }
        }
            MessageBox.Show("Unable to create the BlueTooth serial connection\nUndiscovered Device");
            return false;
        
     }
    public static bool Disconnect(int Retries, bool ShowDisconnectionError)
    {
        //Disconnect from the physical device
        for (int i = 0; i <= Retries; i++)
        {
            if (btObject.removeVirtualPort())
            {
                return true;        //Disconnected
            }
        }
        if (ShowDisconnectionError)
        {
            MessageBox.Show("Unable to Disconnect from the BlueTooth device.");
        }
        return false;
    }
    public static bool SendString(string StringToSend, bool AddCrLfToEnd)
    {

        string DataToSend;
        
        if (AddCrLfToEnd)
        {
            DataToSend = StringToSend + "\r\n";     //Add CR + LF
        }
        else
        {
            DataToSend = StringToSend;
        }

        // A short write counts as a failure; after a reconnect the whole of DataToSend is written
        // again from its start.
        while ((btObject.WriteTextToSerialPort(DataToSend) != DataToSend.Length))
        {
            //If BlueTooth cable disconnected, 
            //sets ret to 0,even if we want to write something

            //Ask if Cable was disconnected, could add code to Disconnect and reconnect, but if  printer
            //is out of paper, will not help at all.
            if (MessageBox.Show("Error Writing to BlueTooth Device - Retry?",
                "Question", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.No)
            {
                return false;
            }
            Application.DoEvents();

            // Drops the port quietly before reconnecting. Connect(0, false) makes one attempt per
            // Yes answer, so the user decides how long to keep trying.
            Disconnect(3, false);
            while (Connect(0, false) == false)
            {
                if (MessageBox.Show("Error Connecting to BlueTooth Device - Retry?",
                    "Question", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.No)
                {
                    return false;
                }
                Application.DoEvents();
            }
        }
        return true;
    }
    public static bool SendList(List<string> TheStringList)
    {
        // Each line is sent with CR+LF appended; the first failure stops the loop, so earlier
        // lines have already reached the device.
        for (int i = 0; i < TheStringList.Count; i++)
        {
            if (SendString(TheStringList[i], true) == false)
            {
                return false;
            }
        }
        return true;
    }
}
