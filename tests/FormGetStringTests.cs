/*
 * Drives FormGetString with typed keys and a scan. It checks that preset text is edited in place,
 * that a scan replaces the text and confirms the dialog, and that numeric-only entry drops
 * non-digits.
 */
using System;
using System.Windows.Forms;
using RenroVik;
using Xunit;

namespace PeldaLor.Tests
{
    public class FormGetStringTests
    {
        [Fact]
        public void APresetTextIsEditedAndAScanReplacesItAndConfirmsTheDialog()
        {
            FormGetString Form = new FormGetString();
            Form.TheString = "ab";
            Form.Show();
            Ui.Pump();
            Ui.Type(Form, "c");
            Assert.Equal("abc", Form.TheString);
            Ui.Scan("9300000000011");
            // The scan is handled through the message loop, so the test pumps until the dialog
            // result is set instead of reading it at once.
            Ui.PumpUntil(() => Form.DialogResult == DialogResult.OK);
            Assert.Equal("9300000000011", Form.TheString);
            Form.Dispose();
        }

        [Fact]
        public void NumericOnlyEntryRefusesLetters()
        {
            FormGetString Form = new FormGetString();
            Form.NumericOnly = true;
            Form.Show();
            Ui.Pump();
            Ui.Type(Form, "1a2-b3");
            Assert.Equal("123", Form.TheString);
            Assert.False(DeviceSpecific.AlphaMode);
            Form.Dispose();
        }
    }
}
