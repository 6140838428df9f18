/*
 * Drives the sales screens on the sample download, from the sales menu through item entry, payment
 * and the questions after saving. It checks the results in three places: the sale read back from
 * LanveTra_Sales.sdf, the invoice and receipt counters in the settings file, and the text the
 * printer stub writes to HandheldFiles.PrinterOutput. Every test starts with Device.Reset,
 * directly or through SignedOn. Any setting or printer setup comes after it, because Reset deletes
 * the folder the settings file lives in. Dialogs are armed with replies in the order the screens
 * open them.
 */
using System;
using System.IO;
using System.Windows.Forms;
using RenroVik;
using Xunit;

namespace PeldaLor.Tests
{
    /// <summary>
    /// The sales menu on the sample download: sign on, invoices and orders through the item,
    /// payment and receipt screens, and the sales read back from LanveTra_Sales.sdf.
    /// </summary>
    public class SalesTests
    {
        /// <summary>
        /// A customer whose lines take the tax code FRE and the items' base prices, unlike the
        /// other customer id in Device.
        /// </summary>
        static readonly Guid Acme = new Guid("f0000000-0000-0000-0000-000000000002");

        static void SignedOn(Guid Customer)
        {
            // Reset comes first: it deletes the data folder with the settings file, which would
            // wipe the two settings written next.
            Device.Reset();
            Device.Setting("CurrEmpUID", Device.Mary);
            Device.Setting("CurrCustUID", Customer);
        }

        static void Printer()
        {
            // Loads and powers the printer stub, lists one Bluetooth device in its file and
            // removes any earlier printer output. A later read of PrinterOutput then sees only
            // this test's printing.
            BLBTPrinterMDA.Load();
            BLBTPrinterMDA.RadioOn();
            Directory.CreateDirectory(HandheldFiles.Folder);
            File.WriteAllText(HandheldFiles.BluetoothDevices, "00:12:F3:0A:1B:2C Receipt Printer\n");
            File.Delete(HandheldFiles.PrinterOutput);
            Device.Setting("UseBluetoothPrinter", true);
            Device.Setting("PrinterBTAddr", "81386937132");
            // The address is set both in the settings and on the stub itself.
            BLBTPrinterMDA.BluetoothDeviceAddr = "81386937132";
        }

        static SalesTransaction LastSale(int Count)
        {
            LanveTraSalesCEDB Sales = new LanveTraSalesCEDB(Device.DataPath, "LanveTra_Sales.sdf", "barcode");
            Assert.True(Sales.Open());
            Assert.True(Sales.GetSalesCount());
            // Count is the number of sales the file must hold before the last one is read.
            Assert.Equal(Count, Sales.NumberOfSales());
            SalesTransaction Sale = new SalesTransaction();
            Assert.True(Sales.ReadLastSaleFromFile(ref Sale));
            Sales.Close();
            return Sale;
        }

        static int Counter(string Key)
        {
            // A counter that was never written reads its default of 1, so one invoice moving it on
            // shows as 2.
            return new BLXMLIniFile(Device.DataPath, "PeldaLor").GetSetting("General", Key, 1);
        }

        static string Text(Form TheForm, string Name)
        {
            return Ui.Control<Control>(TheForm, Name).Text;
        }

        /// <summary>
        /// Runs a sales menu item with the given answers, then closes the menu.
        /// </summary>
        static void RunMenuItem(string Digit, Dialogs Answers)
        {
            FormMenuSales Menu = new FormMenuSales();
            Menu.Show();
            Ui.Pump();
            // The using block disposes Answers as soon as its wait ends, before the menu closes,
            // so each call needs a new Dialogs.
            using (Answers)
            {
                Ui.Type(Menu, Digit);
                Ui.PumpUntil(() => Answers.Done, 20);
            }
            Menu.Close();
            Menu.Dispose();
        }

        [Fact]
        public void SignOnSavesTheEmployeeAndTheMenuShowsTheName()
        {
            Device.Reset();
            FormMenuSales Menu = new FormMenuSales();
            Menu.Show();
            Ui.Pump();
            Assert.Equal("Unknown", Text(Menu, "labelStaffName"));
            using (Dialogs Answers = new Dialogs().On<FormSearchEmployees>(f => Ui.Type(f, "mar\r\r")))
            {
                // Menu key 1 opens FormSearchEmployees, answered by the search text and two
                // Enters.
                Ui.Type(Menu, "1");
                Ui.PumpUntil(() => Answers.Done);
            }
            Assert.Equal("Mary Jones", Text(Menu, "labelStaffName"));
            Menu.Close();
            Menu.Dispose();
            // The choice is kept as the CurrEmpUID setting in Guid.ToString form.
            Assert.Equal(Device.Mary.ToString(), new BLXMLIniFile(Device.DataPath, "PeldaLor").GetSetting("General", "CurrEmpUID", ""));
        }

        [Fact]
        public void InvoiceIsSavedWithLinesTaxAndPaymentPrintedAndTheNumbersAdvance()
        {
            SignedOn(Device.John);
            Printer();
            // Replies in the order the screens open. The first question is confirmed and two lines
            // are entered, finished with F2. The payment method is accepted with F2, 150 is
            // tendered, then No answers the last question.
            RunMenuItem("2", new Dialogs()
                .On<FormQuestion>(q => Ui.Type(q, "\r"))
                .On<FormItemSales>(s => { Ui.Type(s, "9300000000011\r12\r9300000000028\r1\r"); Ui.Press(s, Keys.F2); })
                .On<FormPayment>(p => { Ui.Type(p, "\r"); Ui.Press(p, Keys.F2); })
                .On<FormGetNumber>(n => Ui.Type(n, "150\r"))
                .Answer(DialogResult.No));

            SalesTransaction Sale = LastSale(1);
            // John buys at price level B: Widget 9.90 over a quantity of 10, Gadget 18.00 ex tax.
            Assert.Equal(1, Sale.ItemSaleMasterRec.SaleMast_FuncType);
            Assert.Equal("I0100001", Sale.ItemSaleMasterRec.SaleMast_InvoiceNumber);
            Assert.Equal(9.9m, Sale.ItemSaleDetailList[0].SaleDet_UnitPriceInc);
            Assert.Equal(19.8m, Sale.ItemSaleDetailList[1].SaleDet_TotalInc);
            // Lines: 12 × 9.90 = 118.80 and 18.00 + 10% = 19.80, total 138.60. Tax included at 10%
            // is 138.60 / 11 = 12.60.
            Assert.Equal(138.6m, Sale.ItemSaleMasterRec.SaleMast_TotalInc);
            Assert.Equal(12.6m, Sale.ItemSaleMasterRec.SaleMast_TotalTax);
            Assert.Equal(150m, Sale.CustPaymentList[0].CustPay_AmountReceived);
            Assert.Equal("R0100001", Sale.CustPaymentList[0].CustPay_ReceiptNumber);
            Assert.Equal(2, Counter("NextInvoiceNo"));
            // Both numbers started at 1 and each moved on by one for this sale.
            Assert.Equal(2, Counter("NextReceiptNo"));

            string Printed = File.ReadAllText(HandheldFiles.PrinterOutput);
            Assert.Contains("ITEM SALE INVOICE", Printed);
            Assert.Contains("Inv Nb I0100001", Printed);
            Assert.Contains("Customer  John Smith", Printed);
            Assert.Contains("Gadget with description", Printed);
            Assert.Contains("Total                            " + String.Format("{0,15}", CommonFuncs.PriceToTwoDecimalStr(138.6m, true)), Printed);
            // The cash line uses the C format, so it follows the current culture's currency
            // layout, right-aligned in 15 characters.
            Assert.Contains(String.Format("Cash                             {0,15:C}", 150m), Printed);
        }

        [Fact]
        public void AnInvoiceThatCanNotBeSavedIsNotPrintedAndStaysOpen()
        {
            SignedOn(Device.John);
            Printer();
            BLBTPrinterMDA.Connect(0, false);
            // The form is built directly rather than from the menu, with the printer already
            // connected.
            FormItemSales Sale = new FormItemSales(Defines.Func.ItemSalesInvoice, Device.Mary, Device.John, "", Guid.Empty, true);
            Sale.Show();
            Ui.Pump();
            Ui.Type(Sale, "9300000000011\r2\r");
            // Dropping the payment table after the lines are in makes the save fail at the payment
            // insert.
            Device.Sql("LanveTra_Sales.sdf", "DROP TABLE TblCustomerPayment;");
            using (Dialogs Answers = new Dialogs()
                .On<FormPayment>(p => { Ui.Type(p, "\r"); Ui.Press(p, Keys.F2); })
                .On<FormGetNumber>(n => Ui.Type(n, "50\r"))
                .Answer(DialogResult.OK).Answer(DialogResult.No))
            {
                Ui.Press(Sale, Keys.F2);
                // Waits for the first message rather than Done. The trailing No is armed for a
                // print question that must not appear, so Done would not come.
                Ui.PumpUntil(() => Answers.Messages.Count > 0, 20);
                Ui.Pump();
                // The error, and no "Print Again?" after it.
                Assert.Single(Answers.Messages);
                Assert.StartsWith("Error in InsertOneCustPaymentRec", Answers.Messages[0]);
            }
            Ui.Pump();
            Assert.True(Sale.Visible);
            Assert.False(File.Exists(HandheldFiles.PrinterOutput));
            // Reads 1, so the failed save did not move the invoice number on.
            Assert.Equal(1, Counter("NextInvoiceNo"));
            Sale.Close();
            Sale.Dispose();
        }

        [Fact]
        public void OrderIsSavedWithoutPayment()
        {
            SignedOn(Acme);
            // Menu key 3 opens an order. The second question is turned down with Escape and the
            // third accepted with Enter.
            RunMenuItem("3", new Dialogs()
                .On<FormQuestion>(q => Ui.Type(q, "\r"))
                .On<FormItemSales>(s => { Ui.Type(s, "9300000000011\r2\r"); Ui.Press(s, Keys.F2); })
                .On<FormQuestion>(q => Ui.Press(q, Keys.Escape))
                .On<FormQuestion>(q => Ui.Type(q, "\r")));

            SalesTransaction Sale = LastSale(1);
            // Func type 2 here against 1 for the invoice above; no payment is stored with an
            // order.
            Assert.Equal(2, Sale.ItemSaleMasterRec.SaleMast_FuncType);
            Assert.Empty(Sale.CustPaymentList);
            // Acme's lines take its own tax code; the prices are the item's base prices.
            Assert.Equal("FRE", Sale.ItemSaleDetailList[0].SaleDet_TaxCode);
            // 2 × 11.00 = 22.00.
            Assert.Equal(22m, Sale.ItemSaleMasterRec.SaleMast_TotalInc);
        }

        [Fact]
        public void ViewSalesReadsBackTheSavedSaleAndReprintsItAsADuplicate()
        {
            Device.Reset();
            // With no sales file after Reset, opening the view gives a single message, answered
            // OK.
            using (Dialogs Answers = new Dialogs().Answer(DialogResult.OK))
            {
                FormViewSales Empty = new FormViewSales(false);
                Empty.Show();
                Ui.PumpUntil(() => Answers.Done);
                Assert.Equal(new[] { "No sales" }, Answers.Messages);
                Empty.Dispose();
            }

            LanveTraDownloadCEDB Download = Device.OpenDownload();
            LanveTraSalesCEDB Sales = new LanveTraSalesCEDB(Device.DataPath, "LanveTra_Sales.sdf", "barcode");
            // The sales file is created with the download's params. Two invoices are then written
            // directly, each 2 Widgets at 10.00 ex and 11.00 inc, paid 22.00 cash.
            Assert.True(Sales.OpenOrCreateAndOpenDatabase(Download.GetParamsRec()));
            foreach (string Invoice in new[] { "I0100001", "I0100002" })
            {
                SalesTransaction Sale = new SalesTransaction();
                Sale.StartNewTransaction(Defines.Func.ItemSalesInvoice, Device.Mary, Device.John, Device.Gst, "GST", 10m, "", Invoice, true);
                Sale.AddItemRecord(Device.Widget, "WID-001", "9300000000011", 2m, 10m, 11m, 0m, Guid.Empty, "", Device.Gst, "GST", 10m, "Widget");
                Sale.AddOrUpdateMOPRecord("R1", "Cash", false, 22m);
                Sale.FinaliseTransactionDetails();
                Assert.True(Sales.InsertOneItemSale(Sale));
            }
            Sales.Close();
            Download.Close();

            // Printer setup comes after Reset and the direct writes; the view prints on F2 through
            // the connected stub.
            Printer();
            BLBTPrinterMDA.Connect(0, false);
            FormViewSales View = new FormViewSales(true);
            View.Show();
            Ui.Pump();
            // The view opens on the last sale saved; Up moves back to the one before.
            Assert.Equal("I0100002", Text(View, "labelInvoiceNb"));
            Ui.Press(View, Keys.Up);
            Assert.Equal("I0100001", Text(View, "labelInvoiceNb"));
            Assert.Equal("Customer John Smith", Text(View, "labelCustomer"));
            Assert.Equal("Served by Mary Jones", Text(View, "labelEmployee"));
            Assert.Equal("Widget", Ui.Control<ListView>(View, "listViewLines").Items[0].Text);
            Ui.Press(View, Keys.F2);
            View.Close();
            View.Dispose();

            string Printed = File.ReadAllText(HandheldFiles.PrinterOutput);
            Assert.Contains("DUPLICATE RECEIPT", Printed);
            Assert.Contains("Inv Nb I0100001", Printed);
            Assert.Contains("Widget", Printed);
        }

        static SalesTransaction TwoWidgets()
        {
            // Three Widgets at 11.00 inclusive, 33.00 in all, with no payment yet.
            SalesTransaction Sale = new SalesTransaction();
            Sale.StartNewTransaction(Defines.Func.ItemSalesInvoice, Device.Mary, Device.John, Device.Gst, "GST", 10m, "", "I0100001", true);
            Sale.AddItemRecord(Device.Widget, "WID-001", "9300000000011", 3m, 10m, 11m, 0m, Guid.Empty, "", Device.Gst, "GST", 10m, "Widget");
            return Sale;
        }

        [Fact]
        public void PaymentRefusesAnInvoiceWhileUnpaidGivesChangeAndTakesAPartPaymentOnAnOrder()
        {
            Device.Reset();
            LanveTraDownloadCEDB Download = Device.OpenDownload();
            SalesTransaction Sale = TwoWidgets();
            // The payment form works on Sale; the test reads the tendered amount and change from
            // it afterwards.
            FormPayment Payment = new FormPayment(Download, "R0100001", Defines.Func.ItemSalesInvoice, ref Sale);
            Payment.Show();
            Ui.Pump();
            using (Dialogs Answers = new Dialogs().On<FormGetNumber>(n => Ui.Type(n, "20\r")).Answer(DialogResult.OK))
            {
                Ui.Type(Payment, "\r");
                // 20 does not cover 33.00, so F2 is refused with a message and the form stays
                // open.
                Ui.Press(Payment, Keys.F2);
                Ui.PumpUntil(() => Answers.Done);
                Assert.Equal(new[] { "The amount tendered does not cover the total" }, Answers.Messages);
            }
            Assert.True(Payment.Visible);
            using (Dialogs Answers = new Dialogs().On<FormGetNumber>(n => Ui.Type(n, "50\r")))
            {
                Ui.Type(Payment, "\r");
                Ui.PumpUntil(() => Answers.Done);
            }
            // The 50 replaces the earlier 20 rather than adding to it: 50 - 33 = 17, where 70
            // would give 37.
            Assert.Equal(CommonFuncs.PriceToTwoDecimalStr(17m, true), Text(Payment, "labelChange"));
            Ui.Press(Payment, Keys.F2);
            Assert.Equal(DialogResult.OK, Payment.DialogResult);
            Assert.Equal(17m, Sale.GetChangeDecimal());
            Payment.Dispose();

            Sale = TwoWidgets();
            Payment = new FormPayment(Download, "R0100002", Defines.Func.ItemSalesOrder, ref Sale);
            Payment.Show();
            Ui.Pump();
            using (Dialogs Answers = new Dialogs().On<FormGetNumber>(n => Ui.Type(n, "10\r")))
            {
                Ui.Type(Payment, "\r");
                Ui.PumpUntil(() => Answers.Done);
            }
            // An order takes a part payment: 10 against 33.00 is accepted and kept as the tendered
            // total.
            Ui.Press(Payment, Keys.F2);
            Assert.Equal(DialogResult.OK, Payment.DialogResult);
            Assert.Equal(10m, Sale.GetTotalTenderedDecimal());
            Payment.Dispose();
            Download.Close();
        }

        static FormItemSales OpenSale()
        {
            // An invoice for the customer at base prices, with two Widgets entered, 22.00.
            FormItemSales Sale = new FormItemSales(Defines.Func.ItemSalesInvoice, Device.Mary, Acme, "", Guid.Empty, false);
            Sale.Show();
            Ui.Pump();
            Ui.Type(Sale, "9300000000011\r2\r");
            return Sale;
        }

        static void ItemMenu(FormItemSales Sale, Dialogs Answers)
        {
            using (Answers)
            {
                // F1 opens the item menu for the current line; Answers picks the option and enters
                // its number.
                Ui.Press(Sale, Keys.F1);
                Ui.PumpUntil(() => Answers.Done);
            }
        }

        [Fact]
        public void ItemMenuAndFreightChangesRecomputeTheTotals()
        {
            SignedOn(Acme);
            FormItemSales Sale = OpenSale();
            // Two Widgets at the base price, 11.00 with the item's tax, though Acme's own code is GST free.
            Assert.Equal(CommonFuncs.PriceToTwoDecimalStr(22m, true), Text(Sale, "labelTotal"));
            // Totals trace each option's number. Two items give 2 × 11 = 22. Then 3 gives 3 × 11 =
            // 33, 10 gives 3 × 10 = 30, 10 again gives 30 less 10% = 27, and 24 gives 24.
            ItemMenu(Sale, new Dialogs().On<FormItemSalesTxnMenu>(m => Ui.Type(m, "1")).On<FormGetNumber>(n => Ui.Type(n, "3\r")));
            Assert.Equal(CommonFuncs.PriceToTwoDecimalStr(33m, true), Text(Sale, "labelTotal"));
            ItemMenu(Sale, new Dialogs().On<FormItemSalesTxnMenu>(m => Ui.Type(m, "2")).On<FormGetNumber>(n => Ui.Type(n, "10\r")));
            Assert.Equal(CommonFuncs.PriceToTwoDecimalStr(30m, true), Text(Sale, "labelTotal"));
            ItemMenu(Sale, new Dialogs().On<FormItemSalesTxnMenu>(m => Ui.Type(m, "3")).On<FormGetNumber>(n => Ui.Type(n, "10\r")));
            Assert.Equal(CommonFuncs.PriceToTwoDecimalStr(27m, true), Text(Sale, "labelTotal"));
            ItemMenu(Sale, new Dialogs().On<FormItemSalesTxnMenu>(m => Ui.Type(m, "4")).On<FormGetNumber>(n => Ui.Type(n, "24\r")));
            Assert.Equal(CommonFuncs.PriceToTwoDecimalStr(24m, true), Text(Sale, "labelTotal"));
            // GST on the line: the exclusive price stays and the inclusive one is worked out again.
            ItemMenu(Sale, new Dialogs().On<FormItemSalesTxnMenu>(m => Ui.Type(m, "6")).On<FormSearchTaxCodes>(t => Ui.Type(t, "\r\r")));
            // 24 ex tax plus 10% is 26.40.
            Assert.Equal(CommonFuncs.PriceToTwoDecimalStr(26.4m, true), Text(Sale, "labelTotal"));

            using (Dialogs Answers = new Dialogs().On<FormItemSalesTxnFreightMenu>(m => Ui.Type(m, "1")).On<FormGetNumber>(n => Ui.Type(n, "5\r")))
            {
                // The menu button opens the freight menu rather than the item menu; freight of 5
                // is added to 26.40 for 31.40.
                Ui.Control<Button>(Sale, "BtnMenu").PerformClick();
                Ui.PumpUntil(() => Answers.Done);
            }
            Assert.Equal(CommonFuncs.PriceToTwoDecimalStr(5m, true), Text(Sale, "labelFreight"));
            Assert.Equal(CommonFuncs.PriceToTwoDecimalStr(31.4m, true), Text(Sale, "labelTotal"));
            Sale.Close();
            Sale.Dispose();
        }

        [Fact]
        public void PriceChangesAreBlockedWhenOptionsForbidThem()
        {
            SignedOn(Acme);
            Device.Setting("SalesAllowPriceChanges", false);
            FormItemSales Sale = OpenSale();
            // Starts true, so the assertion below only passes if the handler ran and read the
            // disabled button.
            bool PriceEnabled = true;
            System.Drawing.Color Caption = System.Drawing.Color.Empty;
            using (Dialogs Answers = new Dialogs().On<FormItemSalesTxnMenu>(m =>
            {
                PriceEnabled = Ui.Control<Button>(m, "btnMenuItem2").Enabled;
                Caption = Ui.Control<Label>(m, "labelSellLabel").ForeColor;
                Ui.Type(m, "2");
                // Escape then leaves the menu; the total below shows that the 2 changed nothing.
                Ui.Press(m, Keys.Escape);
            }))
            {
                Ui.Press(Sale, Keys.F1);
                Ui.PumpUntil(() => Answers.Done);
            }
            Assert.False(PriceEnabled);
            // The captions are dark on the light green menu.
            Assert.Equal(System.Drawing.SystemColors.ControlText, Caption);
            Assert.Equal(CommonFuncs.PriceToTwoDecimalStr(22m, true), Text(Sale, "labelTotal"));
            Sale.Close();
            Sale.Dispose();
        }
    }
}
