// Stand-ins for the handheld device, which can't be had here: the soft keyboard
// (Microsoft.WindowsCE.Forms.InputPanel), the keypad's letter mode and the serial number
// (DeviceSpecific), the laser scanner (BLLaserScannerMDA) and the Bluetooth radio and printer
// port (datalogic.bluetooth). The scanner, the devices in range and the printer are plain text
// files in /tmp/handheld/ (HandheldFiles): see README.md.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;

/// <summary>
/// The files through which the scanner and the Bluetooth printer stand-ins talk to a person or
/// a test.
/// </summary>
public static class HandheldFiles
{
    public const string Folder = "/tmp/handheld/";
    /// <summary>One scan a line: the barcode, then optionally a tab and the symbology.</summary>
    public const string Scanner = Folder + "scanner.txt";
    /// <summary>One Bluetooth device in range a line: its address (00:12:F3:0A:1B:2C) and name.</summary>
    public const string BluetoothDevices = Folder + "bluetooth-devices.txt";
    /// <summary>What was written to the printer's serial port.</summary>
    public const string PrinterOutput = Folder + "printer-output.txt";
}

namespace Microsoft.WindowsCE.Forms
{
    /// <summary>
    /// The soft keyboard. There is a real keyboard here: it only keeps its state.
    /// </summary>
    public class InputPanel : Component
    {
        public InputPanel() { }

        public InputPanel(IContainer Container)
        {
            Container.Add(this);
        }

        public bool Enabled { get; set; }
    }
}

/// <summary>
/// The keypad's letter mode (kept as state) and the device's serial number (this machine's id).
/// </summary>
public static class DeviceSpecific
{
    public static bool AlphaMode;

    public static void KeyboardAlphaModeOn()
    {
        AlphaMode = true;
    }

    public static void KeyboardAlphaModeOff()
    {
        AlphaMode = false;
    }

    public static bool GetSerialNumber(out string SerialNumber)
    {
        try
        {
            SerialNumber = File.ReadAllText("/etc/machine-id").Trim();
            return true;
        }
        catch (Exception)
        {
            SerialNumber = "";
            return false;
        }
    }
}

/// <summary>
/// The laser scanner. While enabled, each line appended to HandheldFiles.Scanner arrives as one
/// scan, raised on the UI thread (a Windows Forms timer polls the file).
/// </summary>
public static class BLLaserScannerMDA
{
    public delegate void LaserEventHandler(string BarcodeStr, string Symbology);
    public static event LaserEventHandler Scanned;

    static System.Windows.Forms.Timer fTimer;
    static long fPosition;

    public static void ScannerEnable()
    {
        if (fTimer != null)
            return;
        fPosition = File.Exists(HandheldFiles.Scanner) ? new FileInfo(HandheldFiles.Scanner).Length : 0;
        fTimer = new System.Windows.Forms.Timer();
        fTimer.Interval = 100;
        fTimer.Tick += delegate { ReadScans(); };
        fTimer.Start();
    }

    public static void ScannerDisable()
    {
        if (fTimer == null)
            return;
        fTimer.Dispose();
        fTimer = null;
    }

    static void ReadScans()
    {
        if (!File.Exists(HandheldFiles.Scanner))
            return;
        List<string> Lines = new List<string>();
        using (FileStream Stream = new FileStream(HandheldFiles.Scanner, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
        {
            if (Stream.Length < fPosition)
                fPosition = 0;
            Stream.Seek(fPosition, SeekOrigin.Begin);
            string Text = new StreamReader(Stream).ReadToEnd();
            int End = Text.LastIndexOf('\n');
            if (End < 0)
                return;
            fPosition += System.Text.Encoding.UTF8.GetByteCount(Text.Substring(0, End + 1));
            Lines.AddRange(Text.Substring(0, End).Split('\n'));
        }
        foreach (string Line in Lines)
        {
            string[] Parts = Line.TrimEnd('\r').Split('\t');
            // A handler may disable the scanner (a dialog closing): what follows waits for the next enable.
            if (fTimer == null || Parts[0].Length == 0 || Scanned == null)
                continue;
            Scanned(Parts[0], Parts.Length > 1 ? Parts[1] : "");
        }
    }
}

namespace Microsoft.WindowsMobile.SharedSource.Bluetooth
{
    public class BluetoothDevice
    {
        /// <summary>The 8 address bytes, least significant first.</summary>
        public byte[] Address;
        public string DeviceName;

        public override string ToString()
        {
            return DeviceName;
        }
    }
}

namespace datalogic.bluetooth
{
    using Microsoft.WindowsMobile.SharedSource.Bluetooth;

    /// <summary>
    /// The Bluetooth radio and its virtual serial port. The devices in range are listed in
    /// HandheldFiles.BluetoothDevices; what is written to a port created for one of them, with the
    /// radio on, is appended to HandheldFiles.PrinterOutput.
    /// </summary>
    public class Bluetooth : IDisposable
    {
        // The device has one radio, whichever object switches it.
        static bool fRadioOn;
        bool fConnected;

        public void RadioOn()
        {
            fRadioOn = true;
        }

        public void RadioOff()
        {
            fRadioOn = false;
            fConnected = false;
        }

        public List<BluetoothDevice> DiscoveredDevices
        {
            get
            {
                List<BluetoothDevice> Devices = new List<BluetoothDevice>();
                if (!fRadioOn || !File.Exists(HandheldFiles.BluetoothDevices))
                    return Devices;
                foreach (string Line in File.ReadAllLines(HandheldFiles.BluetoothDevices))
                {
                    string[] Parts = Line.Trim().Split(new[] { ' ', '\t' }, 2);
                    if (Parts[0].Length == 0)
                        continue;
                    ulong Address = Convert.ToUInt64(Parts[0].Replace(":", ""), 16);
                    BluetoothDevice Device = new BluetoothDevice();
                    Device.Address = BitConverter.GetBytes(Address);
                    Device.DeviceName = Parts.Length > 1 ? Parts[1].Trim() : Parts[0];
                    Devices.Add(Device);
                }
                return Devices;
            }
        }

        public bool CreateVirtualPort(string Prefix, int Index, ulong DeviceAddress, bool Authenticate)
        {
            fConnected = DiscoveredDevices.Exists(d => BitConverter.ToUInt64(d.Address, 0) == DeviceAddress);
            return fConnected;
        }

        public bool removeVirtualPort()
        {
            fConnected = false;
            return true;
        }

        public int WriteTextToSerialPort(string Text)
        {
            if (!fConnected)
                return 0;
            Directory.CreateDirectory(HandheldFiles.Folder);
            File.AppendAllText(HandheldFiles.PrinterOutput, Text);
            return Text.Length;
        }

        public void Dispose()
        {
            fConnected = false;
        }
    }
}
