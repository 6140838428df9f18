using System;
using System.Collections.Generic;
using System.Reflection;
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

        [DllImport("libX11.so.6")]
        static extern IntPtr XDefaultRootWindow(IntPtr Display);
        [DllImport("libX11.so.6")]
        static extern int XWarpPointer(IntPtr Display, IntPtr Src, IntPtr Dest, int SrcX, int SrcY, uint SrcWidth, uint SrcHeight, int DestX, int DestY);

        /// <summary>
        /// Xvfb has no window manager to give the focus, so the keys go where the pointer is (as
        /// with a finger on the device): over the middle of the form's focused control.
        /// </summary>
        static void Focus(Form TheForm)
        {
            Control Focused = TheForm;
            while (Focused is ContainerControl && ((ContainerControl)Focused).ActiveControl != null)
                Focused = ((ContainerControl)Focused).ActiveControl;
            System.Drawing.Point Middle = Focused.PointToScreen(new System.Drawing.Point(Focused.Width / 2, Focused.Height / 2));
            IntPtr Display = XOpenDisplay(IntPtr.Zero);
            XWarpPointer(Display, IntPtr.Zero, XDefaultRootWindow(Display), 0, 0, 0, 0, Middle.X, Middle.Y);
            XSetInputFocus(Display, (IntPtr)1, 1, IntPtr.Zero);
            XCloseDisplay(Display);
            Pump(0.1);
        }

        /// <summary>
        /// Types on the keypad into the form: digits, capital letters, '.', '-' and Enter ('\r').
        /// </summary>
        public static void Type(Form TheForm, string Keys)
        {
            Focus(TheForm);
            foreach (char Key in Keys)
            {
                byte Vk = Key == '.' ? (byte)0x6E : Key == '-' ? (byte)0xBD : (byte)Char.ToUpper(Key);
                keybd_event(Vk, 0, 0, UIntPtr.Zero);
                keybd_event(Vk, 0, 2, UIntPtr.Zero);
                Pump(0.05);
            }
            Pump(0.1);
        }

        [DllImport("libc.so.6")]
        static extern int dup(int Fd);
        [DllImport("libc.so.6")]
        static extern int dup2(int Fd, int Fd2);
        [DllImport("libc.so.6")]
        static extern int close(int Fd);
        [DllImport("libc.so.6")]
        static extern int open(string Path, int Flags, int Mode);

        /// <summary>
        /// What the native stand-ins print while Act runs.
        /// </summary>
        public static string NativeOutput(Action Act)
        {
            string FileName = Path.GetTempFileName();
            int Saved = dup(1);
            int Fd = open(FileName, 0x241, 0x1A4);
            dup2(Fd, 1);
            close(Fd);
            try
            {
                Act();
            }
            finally
            {
                dup2(Saved, 1);
                close(Saved);
            }
            return File.ReadAllText(FileName);
        }

        /// <summary>
        /// Presses one key of the keypad (F1, F4, Escape, the arrows) on the form.
        /// </summary>
        public static void Press(Form TheForm, Keys Key)
        {
            Focus(TheForm);
            keybd_event((byte)Key, 0, 0, UIntPtr.Zero);
            keybd_event((byte)Key, 0, 2, UIntPtr.Zero);
            Pump(0.2);
        }

        public static T Control<T>(Form TheForm, string Name) where T : Control
        {
            return (T)TheForm.Controls.Find(Name, true)[0];
        }
    }

    /// <summary>
    /// Answers, in order, the dialogs that a job opens while a test waits on it: a message box
    /// with a DialogResult (its text is kept in Messages), any other form with an action. After
    /// 30 seconds it closes every open form, so a test that is not answered fails rather than
    /// hangs.
    /// </summary>
    public class Dialogs : IDisposable
    {
        class Step
        {
            public Func<Form, bool> Matches;
            public Action<Form> Run;
        }

        readonly Timer fTimer = new Timer();
        readonly Queue<Step> fSteps = new Queue<Step>();
        readonly List<Form> fHandled = new List<Form>();
        readonly Stopwatch fWatch = Stopwatch.StartNew();
        public readonly List<string> Messages = new List<string>();
        public bool TimedOut;

        public Dialogs()
        {
            fTimer.Interval = 50;
            fTimer.Tick += Tick;
            fTimer.Start();
        }

        static bool IsMessageBox(Form TheForm)
        {
            return TheForm.GetType().Name == "MessageBoxForm";
        }

        public Dialogs Answer(DialogResult Result)
        {
            fSteps.Enqueue(new Step
            {
                Matches = IsMessageBox,
                Run = TheForm =>
                {
                    FieldInfo Text = TheForm.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    Messages.Add(Text == null ? TheForm.Text : (string)Text.GetValue(TheForm));
                    TheForm.DialogResult = Result;
                }
            });
            return this;
        }

        /// <summary>
        /// Mono makes a dialog visible before its Load has run; a step that typed then would
        /// type into the form beneath it.
        /// </summary>
        static bool Loaded(Form TheForm)
        {
            return (bool)typeof(Form).GetProperty("IsLoaded", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(TheForm, null);
        }

        public Dialogs On<T>(Action<T> Act) where T : Form
        {
            fSteps.Enqueue(new Step
            {
                Matches = TheForm => TheForm is T && TheForm.Visible && Loaded(TheForm),
                Run = TheForm =>
                {
                    Ui.Pump(0.2);
                    Act((T)TheForm);
                }
            });
            return this;
        }

        public bool Done
        {
            get { return fSteps.Count == 0; }
        }

        /// <summary>
        /// The step is taken off before it runs, so a dialog it opens meets the next step; each
        /// form is answered once.
        /// </summary>
        void Tick(object Sender, EventArgs e)
        {
            if (fWatch.Elapsed.TotalSeconds > 30)
            {
                TimedOut = true;
                fTimer.Stop();
                for (int i = Application.OpenForms.Count - 1; i >= 0; i--)
                    Application.OpenForms[i].Close();
                return;
            }
            if (fSteps.Count == 0 || Application.OpenForms.Count == 0)
                return;
            Form Top = Application.OpenForms[Application.OpenForms.Count - 1];
            if (fHandled.Contains(Top) || !fSteps.Peek().Matches(Top))
                return;
            fHandled.Add(Top);
            Step Next = fSteps.Dequeue();
            // Run from the message loop, not from inside this tick, so that a dialog the step
            // opens still gets ticks.
            Top.BeginInvoke((MethodInvoker)delegate { Next.Run(Top); });
        }

        public void Dispose()
        {
            fTimer.Dispose();
            Assert.False(TimedOut, "a dialog was left unanswered: " + string.Join(" | ", Messages));
        }
    }
}
