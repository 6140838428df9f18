/*
 * Drives FormStocktake and FormEnquiry through scans, typed keys and scripted replies to the
 * dialogs they open, then reads the counts back from the upload files. Each test starts from
 * Device.Reset. It arms a Dialogs with replies, in the order the dialogs appear, before the action
 * that raises them. It closes each form before reading its file or opening the next. Open,
 * Identifier and Close wrap that pattern, and Total opens an upload file by name and returns the
 * counted total for one item under one identifier.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using RenroVik;
using Xunit;

namespace PeldaLor.Tests
{
    /// <summary>
    /// The four inventory modes of FormStocktake on the sample download, driven by scans and
    /// keys, and read back from the upload files they write.
    /// </summary>
    public class InventoryTests
    {
        /// <summary>
        /// Answers must be built before Show, since the prompt opens while the form is starting.
        /// Open waits until Answers reports Done, then pumps once more before returning the form.
        /// </summary>
        static FormStocktake Open(Defines.Func Func, Dialogs Answers)
        {
            FormStocktake Form = new FormStocktake(Func);
            Form.Show();
            Ui.PumpUntil(() => Answers.Done);
            Ui.Pump();
            return Form;
        }

        static Dialogs Identifier(string Id)
        {
            // The trailing \r is the Enter key that accepts the typed identifier.
            return new Dialogs().On<FormSelectTransactionIdentifier>(f => Ui.Type(f, Id + "\r"));
        }

        static void Close(Form TheForm)
        {
            TheForm.Close();
            TheForm.Dispose();
        }

        static double Total(string File, Guid Item, string Id)
        {
            // Opened by device path and file name, so the Labels, AdjustInventory and Stocktake
            // totals each come from their own file.
            LanveTraUploadCEDB Upload = new LanveTraUploadCEDB(Device.DataPath, File, "barcode");
            Assert.True(Upload.Open());
            double Qty;
            // Both the open and the lookup must succeed. The total sums the item's live records
            // under Id: two saves of 5 read 10, and a deleted record is left out.
            Assert.True(Upload.GetTotalCountedByItemAndTxnIdentifier(Item, Id, out Qty));
            Upload.Close();
            return Qty;
        }

        static string Text(Form TheForm, string Name)
        {
            return Ui.Control<Control>(TheForm, Name).Text;
        }

        [Fact]
        public void CountStockSavesAScannedQuantityAndShowsTheItemTotalForTheIdentifier()
        {
            Device.Reset();
            FormStocktake Form;
            using (Dialogs Answers = Identifier("7"))
                Form = Open(Defines.Func.Stocktake, Answers);
            Assert.Equal("Count 7", Text(Form, "labelTitle"));
            for (int i = 0; i < 2; i++)
            {
                Ui.Scan("9300000000011");
                // A scan is processed from the message loop, so the test waits until the quantity
                // box is enabled, the sign that the item was found.
                Ui.PumpUntil(() => Ui.Control<TextBox>(Form, "textBoxQty").Enabled);
                Ui.Type(Form, "5\r");
            }
            Assert.Equal("Widget", Text(Form, "labelDesc"));
            Assert.Equal("10.000", Text(Form, "labelTotItemQty"));
            Close(Form);
            Assert.Equal(10, Total("LanveTra_Stocktake.sdf", Device.Widget, "7"));
        }

        [Fact]
        public void LabelsSavesATypedBarcodeIntoItsOwnFile()
        {
            Device.Reset();
            FormStocktake Form;
            using (Dialogs Answers = Identifier("3"))
                Form = Open(Defines.Func.Labels, Answers);
            // Unlike the scans above, a barcode typed with Enter is followed straight by the
            // quantity, with no wait in between.
            Ui.Type(Form, "9300000000028\r");
            Ui.Type(Form, "12\r");
            Assert.Equal("12.000", Text(Form, "labelTotItemQty"));
            Close(Form);
            Assert.Equal(12, Total("LanveTra_Labels.sdf", Device.Gadget, "3"));
            // Labels writes only its own file; no Stocktake file is created beside it.
            Assert.False(File.Exists(Device.Local(Device.DataPath) + "LanveTra_Stocktake.sdf"));
        }

        [Fact]
        public void AdjustInventoryAcceptsANegativeQuantityThatCountStockRefuses()
        {
            Device.Reset();
            FormStocktake Form;
            using (Dialogs Answers = Identifier("1"))
                Form = Open(Defines.Func.AdjustInventory, Answers);
            Ui.Scan("9300000000011");
            Ui.PumpUntil(() => Ui.Control<TextBox>(Form, "textBoxQty").Enabled);
            Ui.Type(Form, "-4\r");
            // Adjust mode keeps the sign: -4 is saved and totals -4.000.
            Assert.Equal("-4.000", Text(Form, "labelTotItemQty"));
            Close(Form);
            Assert.Equal(-4, Total("LanveTra_AdjustInventory.sdf", Device.Widget, "1"));

            using (Dialogs Answers = Identifier("1"))
                Form = Open(Defines.Func.Stocktake, Answers);
            Ui.Type(Form, "9300000000011\r");
            // The OK reply is armed before -4 is typed, because the refusal message opens during
            // that keystroke.
            using (Dialogs Answers = new Dialogs().Answer(DialogResult.OK))
            {
                Ui.Type(Form, "-4\r");
                Ui.PumpUntil(() => Answers.Done);
                Assert.Equal(new[] { "Quantity cannot be Negative" }, Answers.Messages);
            }
            Close(Form);
            // The refused entry saved nothing, so the Stocktake total for identifier 1 stays 0
            // while the adjustment's -4 sits in its own file.
            Assert.Equal(0, Total("LanveTra_Stocktake.sdf", Device.Widget, "1"));
        }

        [Fact]
        public void ReceiveItemsCreatesAFileNamedFromTheIdentifierAndOffersItNextTime()
        {
            Device.Reset();
            FormStocktake Form;
            // Receive Items asks for its identifier through FormGetString rather than
            // FormSelectTransactionIdentifier.
            using (Dialogs Answers = new Dialogs().On<FormGetString>(f => Ui.Type(f, "55\r")))
                Form = Open(Defines.Func.ReceiveItems, Answers);
            Assert.Equal("Receive Items 55", Text(Form, "labelTitle"));
            Ui.Type(Form, "9300000000011\r");
            Ui.Type(Form, "6\r");
            Close(Form);
            // The receive file goes under UserPath, not DataPath, and carries the identifier in
            // its name.
            Assert.True(File.Exists(Device.Local(Device.UserPath) + "LanveTra_ReceiveItems_55.sdf"));

            string Offered = "";
            // The offer's text is captured before Enter accepts it; it lists the existing
            // identifier on a line of its own.
            using (Dialogs Answers = new Dialogs().On<FormQuestion>(q => { Offered = Text(q, "labelMessage"); Ui.Type(q, "\r"); }))
                Form = Open(Defines.Func.ReceiveItems, Answers);
            Assert.Contains("\r\n55\r\n", Offered);
            Assert.Equal("Receive Items 55", Text(Form, "labelTitle"));
            Ui.Type(Form, "9300000000011\r");
            Ui.Type(Form, "4\r");
            // Accepting the offer reopened the same file: the earlier 6 plus this 4 totals 10.
            Assert.Equal("10.000", Text(Form, "labelTotItemQty"));
            Close(Form);

            // A new file may not take a name already in use.
            using (Dialogs Answers = new Dialogs().On<FormQuestion>(q => Ui.Press(q, Keys.Escape))
                .On<FormGetString>(f => Ui.Type(f, "55\r")).Answer(DialogResult.OK).On<FormGetString>(f => Ui.Type(f, "56\r")))
            {
                // Replies run in order. Escape turns down the offered file, 55 is refused with a
                // message answered OK, and 56 is then accepted as the new identifier.
                Form = Open(Defines.Func.ReceiveItems, Answers);
                Assert.Equal("Receive Items 56", Text(Form, "labelTitle"));
                Assert.Equal(new[] { "A file with this identifier already exists\r\nPlease enter a different name" }, Answers.Messages);
            }
            Close(Form);
        }

        [Fact]
        public void TheViewChangesAQuantityAndMarksARecordDeletedLeavingItOutOfTheTotal()
        {
            Device.Reset();
            LanveTraDownloadCEDB Download = Device.OpenDownload();
            LanveTraUploadCEDB Upload = new LanveTraUploadCEDB(Device.DataPath, "LanveTra_Stocktake.sdf", "barcode");
            // The upload file is made directly with the download's own params record, so its
            // company file matches the download's.
            Assert.True(Upload.OpenOrCreateAndOpenDatabase(Download.GetParamsRec()));
            // Two records for identifier 7, with quantities 2 and 3. The view opens on the last
            // one, shown as 2/2 with a total of 5.
            Upload.CreateNewRecord("7", 0, Device.Widget, "WID-001", "9300000000011", "1001", 2);
            Upload.CreateNewRecord("7", 0, Device.Widget, "WID-001", "9300000000011", "1001", 3);
            FormEnquiry View = new FormEnquiry(Defines.Func.Stocktake, "7", Download, Upload);
            View.Show();
            Ui.Pump();
            Assert.Equal("2/2", Text(View, "labelRecCount"));
            Assert.Equal("5.000", Text(View, "labelTotItemQty"));

            Ui.Press(View, Keys.F1);
            // F1 edits the shown record: 3 becomes 9, so the total becomes 2 + 9 = 11.
            Ui.Type(View, "9\r");
            Assert.Equal("9.000", Text(View, "labelQty"));
            Assert.Equal("11.000", Text(View, "labelTotItemQty"));

            using (Dialogs Answers = new Dialogs().Answer(DialogResult.Yes))
            {
                // F4 asks to confirm, and Yes marks the record deleted. Its 9 drops from the
                // total, leaving 2.
                Ui.Press(View, Keys.F4);
                Ui.PumpUntil(() => Answers.Done);
            }
            Assert.Equal("RECORD DELETED", Text(View, "labelDesc"));
            Assert.Equal("2.000", Text(View, "labelTotItemQty"));
            // A deleted record's quantity can't be changed.
            Ui.Press(View, Keys.F1);
            Assert.False(Ui.Control<TextBox>(View, "textBoxQty").Visible);
            Ui.Press(View, Keys.Up);
            Assert.Equal("1/2", Text(View, "labelRecCount"));
            Assert.Equal("2.000", Text(View, "labelQty"));
            Close(View);
            Upload.Close();
            Assert.Equal(2, Total("LanveTra_Stocktake.sdf", Device.Widget, "7"));
        }

        [Fact]
        public void ItemsNotInventoriedOrNotBoughtAreRefusedInTheirModes()
        {
            Device.Reset();
            FormStocktake Form;
            using (Dialogs Answers = Identifier("1"))
                Form = Open(Defines.Func.Stocktake, Answers);
            using (Dialogs Answers = new Dialogs().Answer(DialogResult.OK))
            {
                // These messages separate lines with \n\n, unlike the \r\n in the Receive Items
                // and company-file messages.
                Ui.Type(Form, "9300000000073\r");
                Ui.PumpUntil(() => Answers.Done);
                Assert.Equal(new[] { "Item is not inventoried\n\n9300000000073" }, Answers.Messages);
            }
            Close(Form);

            using (Dialogs Answers = new Dialogs().On<FormGetString>(f => Ui.Type(f, "9\r")))
                Form = Open(Defines.Func.ReceiveItems, Answers);
            using (Dialogs Answers = new Dialogs().Answer(DialogResult.OK))
            {
                Ui.Type(Form, "9300000000080\r");
                Ui.PumpUntil(() => Answers.Done);
                Assert.Equal(new[] { "Item is not bought\n\n9300000000080" }, Answers.Messages);
            }
            // After the refusal the quantity box stays disabled, so no quantity can be entered for
            // that item.
            Assert.False(Ui.Control<TextBox>(Form, "textBoxQty").Enabled);
            Close(Form);
        }

        [Fact]
        public void LeadingZerosAreStrippedWhenSetInTheCountAndInTheView()
        {
            Device.Reset();
            FormStocktake Form;
            using (Dialogs Answers = Identifier("1"))
                Form = Open(Defines.Func.Stocktake, Answers);
            using (Dialogs Answers = new Dialogs().Answer(DialogResult.OK))
            {
                Ui.Type(Form, "0004567\r");
                Ui.PumpUntil(() => Answers.Done);
                // Without the setting the entry is looked up as typed, and the message repeats it
                // with its zeros.
                Assert.Equal(new[] { "Item not on file\n\n0004567" }, Answers.Messages);
            }
            Close(Form);

            // Written before the next form opens; the form closed above ran without it.
            Device.Setting("StripLeadingZeros", true);
            using (Dialogs Answers = Identifier("1"))
                Form = Open(Defines.Func.Stocktake, Answers);
            Ui.Type(Form, "0004567\r");
            Ui.Type(Form, "8\r");
            Assert.Equal("Nut", Text(Form, "labelDesc"));
            Ui.Type(Form, "9300000000011\r");
            Ui.Type(Form, "1\r");
            string Seen = "";
            // F1 opens the view. The handler finds the record by the same zero-padded entry, notes
            // its description and quantity, and closes the view so Done can be reached.
            using (Dialogs Answers = new Dialogs().On<FormEnquiry>(View =>
            {
                Ui.Type(View, "0004567\r");
                Seen = Text(View, "labelDesc") + " " + Text(View, "labelQty");
                View.Close();
            }))
            {
                Ui.Press(Form, Keys.F1);
                Ui.PumpUntil(() => Answers.Done);
            }
            // Only the 8 counted under the stripped entry shows, not the Widget's 1.
            Assert.Equal("Nut 8.000", Seen);
            Close(Form);
        }

        [Fact]
        public void AScanNotFoundAsABarcodeIsLookedUpInTheSecondaryField()
        {
            Device.Reset();
            // Cast to int because Setting stores Value.ToString(), which for the enum would give
            // its member name instead of its number.
            Device.Setting("SecondarySearchField", (int)Defines.SecondarySearchField.CustomField1);
            FormStocktake Form;
            using (Dialogs Answers = Identifier("1"))
                Form = Open(Defines.Func.Stocktake, Answers);
            // SHELF-A1 matches no barcode, so the item is found through the secondary field set
            // above.
            Ui.Scan("SHELF-A1");
            Ui.PumpUntil(() => Ui.Control<TextBox>(Form, "textBoxQty").Enabled);
            Assert.Equal("Widget", Text(Form, "labelDesc"));
            Close(Form);
        }

        [Fact]
        public void AFileForAnotherCompanyFileIsRefused()
        {
            Device.Reset();
            LanveTraDownloadCEDB Download = Device.OpenDownload();
            DataRow Params = Download.GetParamsRec();
            // A fresh company id makes the file's params differ from the download's, which
            // FormStocktake detects as it opens.
            Params["Params_CompanyFileUID"] = Guid.NewGuid();
            Params["Params_CompanyFileName"] = "Other Company";
            LanveTraUploadCEDB Upload = new LanveTraUploadCEDB(Device.DataPath, "LanveTra_Stocktake.sdf", "barcode");
            Assert.True(Upload.OpenOrCreateAndOpenDatabase(Params));
            Upload.Close();
            Download.Close();

            FormStocktake Form = new FormStocktake(Defines.Func.Stocktake);
            // No declines deleting the file; the form then goes away without counting, and the
            // file is kept.
            using (Dialogs Answers = new Dialogs().Answer(DialogResult.No))
            {
                Form.Show();
                Ui.PumpUntil(() => Answers.Done);
                Assert.Equal(new[] { "Data exists for a different company file\r\n(Other Company)\r\nDo you want to delete it?" }, Answers.Messages);
            }
            Ui.PumpUntil(() => Form.IsDisposed || !Form.Visible);
            Assert.True(File.Exists(Device.Local(Device.DataPath) + "LanveTra_Stocktake.sdf"));
        }
    }
}
