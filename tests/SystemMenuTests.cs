/*
 * Tests drive the program's start-up and system-menu forms through the Ui and Dialogs helpers.
 * Most tests first call Device.Reset, then open a form, set its controls or type keys, and queue
 * answers for the message boxes that follow, capturing each box's text. Assertions then check the
 * captured messages, whether the form stays visible, its DialogResult, which files remain in the
 * data folder and the settings read back from disk.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using RenroVik;
using Xunit;

namespace PeldaLor.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartRefusesWithoutALicenceForThisDevice()
        {
            Device.Reset();
            // Main is non-public, so it is found by reflection on the assembly that holds
            // FormMenu; the null argument list fits a Main with no parameters.
            MethodInfo Main = typeof(FormMenu).Assembly.GetType("PeldaLor.Program").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
            bool MenuOpened = false;
            // The single OK answers the licence message; the FormMenu step queued after it only
            // runs if Main goes on to show the menu, which would set MenuOpened.
            using (Dialogs Answers = new Dialogs().Answer(DialogResult.OK))
            {
                Answers.On<FormMenu>(Menu => { MenuOpened = true; Menu.Close(); });
                Main.Invoke(null, null);
                // Checked inside the using block, so the messages are read before Dispose asserts
                // that no dialog timed out.
                Assert.Equal(new[] { "This program is not licensed for this device" }, Answers.Messages);
            }
            Assert.False(MenuOpened);
        }
    }

    public class SystemMenuTests
    {
        [Fact]
        public void OptionsSavesWhatWasSetAndReadsItBack()
        {
            Device.Reset();
            FormOptions Options = new FormOptions("PeldaLor");
            Options.Show();
            Ui.Control<TextBox>(Options, "textBoxScannerNo").Text = "7";
            Ui.Control<CheckBox>(Options, "checkBoxStripLeadingZeros").Checked = true;
            Ui.Control<ComboBox>(Options, "comboBoxSecondarySearch").SelectedIndex = 4;
            // Enter accepts the form, which must close it with OK before the second instance reads
            // the values back.
            Ui.Type(Options, "\r");
            Assert.Equal(DialogResult.OK, Options.DialogResult);
            Options.Dispose();

            Options = new FormOptions("PeldaLor");
            Options.Show();
            // Pumping gives the new form time to load before its controls are read.
            Ui.Pump();
            Assert.Equal("7", Ui.Control<TextBox>(Options, "textBoxScannerNo").Text);
            Assert.True(Ui.Control<CheckBox>(Options, "checkBoxStripLeadingZeros").Checked);
            Assert.Equal(4, Ui.Control<ComboBox>(Options, "comboBoxSecondarySearch").SelectedIndex);
            Options.Dispose();
            // Reads the stored setting straight from the settings file, so the test proves the
            // value reached disk and not only the form.
            Assert.Equal(7, new BLXMLIniFile(Device.DataPath, "PeldaLor").GetSetting("General", "ScannerNo", 1));
        }

        [Fact]
        public void OptionsRefusesANonNumericScannerNumber()
        {
            Device.Reset();
            FormOptions Options = new FormOptions("PeldaLor");
            Options.Show();
            Ui.Control<TextBox>(Options, "textBoxScannerNo").Text = "A1";
            using (Dialogs Answers = new Dialogs().Answer(DialogResult.OK))
            {
                Ui.Type(Options, "\r");
                // Waits until the one queued OK has answered the validation message.
                Ui.PumpUntil(() => Answers.Done);
                Assert.Equal(new[] { "Scanner No. must be numeric" }, Answers.Messages);
            }
            Assert.True(Options.Visible);
            // A refused entry must leave the form open and must not create the settings file.
            Assert.False(File.Exists(Device.Local(Device.DataPath) + "PeldaLor.xml"));
            Options.Dispose();
        }

        [Fact]
        public void SetClockHandsAValidDateAndTimeToTheClockAndRefusesInvalidOnes()
        {
            FormDateTime Clock = new FormDateTime();
            Clock.Show();
            Ui.Pump();
            // Two OK answers, one per refusal: 29022001 is 29 February 2001, not a leap year, and
            // 2460 has hour 24 and minute 60.
            using (Dialogs Answers = new Dialogs().Answer(DialogResult.OK).Answer(DialogResult.OK))
            {
                Ui.Control<TextBox>(Clock, "textBoxDate").Text = "29022001";
                Ui.Type(Clock, "\r");
                Ui.Control<TextBox>(Clock, "textBoxDate").Text = "28022001";
                Ui.Control<TextBox>(Clock, "textBoxTime").Text = "2460";
                Ui.Type(Clock, "\r");
                Ui.PumpUntil(() => Answers.Done);
                Assert.Equal(new[] { "Invalid date. Enter the date as ddmmyyyy", "Invalid time. Enter the time as hhmm" }, Answers.Messages);
            }
            Assert.True(Clock.Visible);
            Ui.Control<TextBox>(Clock, "textBoxTime").Text = "2359";
            string Printed = Ui.NativeOutput(() => Ui.Type(Clock, "\r"));
            Assert.Contains("SetLocalTime: 2001-02-28 23:59:00", Printed);
            Assert.Equal(DialogResult.OK, Clock.DialogResult);
            Clock.Dispose();
        }

        [Fact]
        public void DeleteAllDataRemovesTheWorkingFilesAndKeepsTheItemFileWhenTheLastAnswerIsNo()
        {
            Device.Reset();
            string Data = Device.Local(Device.DataPath);
            foreach (string Name in new[] { "LanveTra_Stocktake.sdf", "LanveTra_Labels.sdf", "LanveTra_Sales.sdf", "LanveTra_AdjustInventory.sdf" })
                File.WriteAllText(Data + Name, "");
            FormMenuSystem Menu = new FormMenuSystem();
            Menu.Show();
            // Key 3 starts the delete; three Yes answers go on through the prompts and the final
            // No keeps the item file.
            using (Dialogs Answers = new Dialogs().Answer(DialogResult.Yes).Answer(DialogResult.Yes).Answer(DialogResult.Yes).Answer(DialogResult.No))
            {
                Ui.Type(Menu, "3");
                Ui.PumpUntil(() => Answers.Done);
            }
            // Only LanveTra_Download.sdf may remain, so all four working files must be gone.
            Assert.Equal(new[] { "LanveTra_Download.sdf" }, Array.ConvertAll(Directory.GetFiles(Data), Path.GetFileName));
            Menu.Dispose();
        }

        [Fact]
        public void AWildcardDeletesTheMatchesAndAMissingFolderHoldsNone()
        {
            Device.Reset();
            string Data = Device.Local(Device.DataPath);
            File.WriteAllText(Data + "a.tmp", "");
            File.WriteAllText(Data + "b.tmp", "");
            // Both .tmp files are deleted and DeleteFiles reports true, while the .sdf file
            // survives.
            Assert.True(GenFuncs.DeleteFiles(Device.DataPath + "*.tmp", false, false));
            Assert.Equal(new[] { "LanveTra_Download.sdf" }, Array.ConvertAll(Directory.GetFiles(Data), Path.GetFileName));
            // A folder that does not exist holds no matches, and DeleteFiles still returns true.
            Assert.True(GenFuncs.DeleteFiles(@"\Backup\NoSuchFolder\*.sdf", false, false));
            Assert.True(GenFuncs.DeleteFiles("*.sdf", false, false));
        }
    }
}
