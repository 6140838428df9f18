using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Xunit;

namespace PeldaLor.Tests
{
    /// <summary>
    /// Drives forms as a person would: pumps the message loop, feeds the scanner stand-in and
    /// answers the dialogs a job opens, so that no test waits on a dialog.
    /// </summary>
    public static class Ui
    {
        public static void PumpUntil(Func<bool> Done, double Seconds = 5)
        {
            Stopwatch Watch = Stopwatch.StartNew();
            while (!Done())
            {
                Assert.True(Watch.Elapsed.TotalSeconds < Seconds, "the form did not get there in time");
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }

        public static void Pump(double Seconds = 0.3)
        {
            Stopwatch Watch = Stopwatch.StartNew();
            PumpUntil(() => Watch.Elapsed.TotalSeconds >= Seconds, Seconds + 5);
        }

        public static void Scan(string Barcode)
        {
            Directory.CreateDirectory(HandheldFiles.Folder);
            File.AppendAllText(HandheldFiles.Scanner, Barcode + "\n");
        }

        [DllImport("libX11.so.6")]
        static extern IntPtr XOpenDisplay(IntPtr Name);
        [DllImport("libX11.so.6")]
        static extern int XSetInputFocus(IntPtr Display, IntPtr Window, int RevertTo, IntPtr Time);
        [DllImport("libX11.so.6")]
        static extern int XCloseDisplay(IntPtr Display);
        [DllImport("libcoredll.so")]
        static extern void keybd_event(byte bVk, byte bScan, uint dwFlags, UIntPtr dwExtraInfo);

        /// <summary>
        /// Types on the keypad into the form, which gets the X input focus first (Xvfb has no
        /// window manager to give it): digits, capital letters, '.', '-' and Enter ('\r').
        /// </summary>
        public static void Type(Form TheForm, string Keys)
        {
            IntPtr Display = XOpenDisplay(IntPtr.Zero);
            XSetInputFocus(Display, TheForm.Handle, 1, IntPtr.Zero);
            XCloseDisplay(Display);
            Pump(0.1);
            foreach (char Key in Keys)
            {
                byte Vk = Key == '.' ? (byte)0x6E : Key == '-' ? (byte)0xBD : (byte)Char.ToUpper(Key);
                keybd_event(Vk, 0, 0, UIntPtr.Zero);
                keybd_event(Vk, 0, 2, UIntPtr.Zero);
                Pump(0.05);
            }
            Pump(0.1);
        }

        public static T Control<T>(Form TheForm, string Name) where T : Control
        {
            return (T)TheForm.Controls.Find(Name, true)[0];
        }
    }
}
