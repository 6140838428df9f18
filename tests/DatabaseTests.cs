/*
 * Checks the device's data classes end to end: the scan upload file, the sales file, searches and
 * prices in the download file, an in-memory sale's totals, and the text parameters file. Each test
 * that opens a file first calls Device.Reset, then opens the download file through
 * Device.OpenDownload. The upload and sales files take their parameters from the download file's
 * params record, so the download must be open before either is opened or created. Tests close
 * every file they open before returning.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using Xunit;

namespace PeldaLor.Tests
{
    public class UploadFileTests
    {
        [Fact]
        public void ScansAreTotalledPerItemAndIdentifierLeavingDeletedOnesOut()
        {
            Device.Reset();
            // The upload file is created from this open download's params record, which is why
            // both stay open until the end.
            LanveTraDownloadCEDB Download = Device.OpenDownload();
            LanveTraUploadCEDB Upload = new LanveTraUploadCEDB(Device.DataPath, "LanveTra_Upload.sdf", "barcode");
            Assert.True(Upload.OpenOrCreateAndOpenDatabase(Download.GetParamsRec()));

            // Three scans of one item: two under "Shelf 1" (2 and 3.5) and one under "Shelf 2"
            // (7); quantities may be fractional.
            Assert.True(Upload.CreateNewRecord("Shelf 1", 0, Device.Widget, "WID-001", "9300000000011", "1001", 2));
            int First = Upload.LastInsertedRecID;
            Assert.True(Upload.CreateNewRecord("Shelf 1", 0, Device.Widget, "WID-001", "9300000000011", "1001", 3.5));
            Assert.True(Upload.CreateNewRecord("Shelf 2", 0, Device.Widget, "WID-001", "9300000000011", "1001", 7));
            // The three inserts get consecutive IDs, so after the third the last ID is First + 2,
            // which makes First + 1 equal LastInsertedRecID - 1.
            Assert.Equal(First + 1, Upload.LastInsertedRecID - 1);

            double Total;
            // Only the Widget's "Shelf 1" rows count: 2 + 3.5 = 5.5; the 7 under "Shelf 2" is left
            // out.
            Assert.True(Upload.GetTotalCountedByItemAndTxnIdentifier(Device.Widget, "Shelf 1", out Total));
            Assert.Equal(5.5, Total);
            Assert.True(Upload.GetTotalCountedByItemAndTxnIdentifier(Device.Gadget, "Shelf 1", out Total));
            // An item with no scans under the identifier still succeeds, with a total of 0.
            Assert.Equal(0, Total);

            // Marking the first scan deleted keeps its row but drops it from the total: 5.5 - 2 =
            // 3.5.
            Assert.True(Upload.MarkScannedRecAsDeletedByID(First));
            Assert.True(Upload.GetTotalCountedByItemAndTxnIdentifier(Device.Widget, "Shelf 1", out Total));
            Assert.Equal(3.5, Total);

            List<string> Used;
            Assert.True(Upload.GetUsedTxnIDs(out Used));
            // Each identifier appears once, in this order, even though "Shelf 1" was used twice.
            Assert.Equal(new[] { "Shelf 1", "Shelf 2" }, Used);

            // The ID lookup still returns the deleted scan, flagged by Scanned_Deleted, ahead of
            // the live 3.5 scan.
            Assert.True(Upload.GetScannedIDsByItemIDAndTxnID(Device.Widget, "Shelf 1"));
            Assert.True(Upload.ReadFirstRecord());
            Assert.True(Upload.CurrUserRec.Scanned_Deleted);
            Assert.Equal(Device.Widget, Upload.CurrUserRec.Scanned_ItemUID);
            Assert.True(Upload.ReadNextRecord());
            Assert.False(Upload.CurrUserRec.Scanned_Deleted);
            Assert.Equal(3.5, Upload.CurrUserRec.Scanned_Quantity);
            // The count expected here is 3: every scanned row, including the deleted one and the
            // one under "Shelf 2".
            Assert.Equal(3, Upload.GetScannedRecCount());

            // These values were copied from the download file when the upload file was created,
            // and the UID comes back as a Guid.
            DataRow Params = Upload.GetParamsRec();
            Assert.Equal("Sample Company File", Params["Params_CompanyFileName"]);
            Assert.Equal(new Guid("c0000000-0000-0000-0000-000000000001"), Params["Params_CompanyFileUID"]);
            Upload.Close();
            Download.Close();
        }
    }

    public class SalesFileTests
    {
        [Fact]
        public void SaleWithLinesAndPaymentsIsSavedInOneTransactionAndReadBackWhole()
        {
            Device.Reset();
            LanveTraDownloadCEDB Download = Device.OpenDownload();
            LanveTraSalesCEDB Sales = new LanveTraSalesCEDB(Device.DataPath, "LanveTra_Sales.sdf", "barcode");
            Assert.True(Sales.OpenOrCreateAndOpenDatabase(Download.GetParamsRec()));

            SalesTransaction Sale = new SalesTransaction();
            // A scanned PO number is not held to the 20 characters that the keypad allows.
            Sale.StartNewTransaction(Defines.Func.ItemSalesInvoice, Device.Mary, Device.John, Device.Gst, "GST", 10m, "PO-7-2026-000000000000", "I0100001", true);
            // A line of 2 at 11.00 inc (10.00 ex) gives 22.00, and the Gadget line below, 1 at
            // 22.00 with 10% off, gives 19.8, so the sale's total is 41.8.
            Sale.AddItemRecord(Device.Widget, "WID-001", "9300000000011", 2m, 10m, 11m, 0m, Guid.Empty, "", Device.Gst, "GST", 10m, "Widget");
            Sale.AddItemRecord(Device.Gadget, "GAD-002", "9300000000028", 1m, 20m, 22m, 10m, Guid.Empty, "", Device.Gst, "GST", 10m, "Gadget");
            Sale.AddOrUpdateMOPRecord("R0100001", "Cash", false, 50m);
            Sale.FinaliseTransactionDetails();
            using (new Dialogs())
                Assert.True(Sales.InsertOneItemSale(Sale));

            Assert.True(Sales.GetSalesCount());
            Assert.Equal(1, Sales.NumberOfSales());
            SalesTransaction Read = new SalesTransaction();
            Assert.True(Sales.ReadLastSaleFromFile(ref Read));
            Assert.Equal(1, Read.ItemSaleMasterRec.SaleMast_FuncType);
            Assert.Equal("I0100001", Read.ItemSaleMasterRec.SaleMast_InvoiceNumber);
            // The PO number is expected back cut to its first 20 characters: the 22 given lose
            // their last two zeros.
            Assert.Equal("PO-7-2026-0000000000", Read.ItemSaleMasterRec.SaleMast_CustPONumber);
            Assert.Equal(Device.John, Read.ItemSaleMasterRec.SaleMast_CustUID);
            Assert.Equal(41.8m, Read.ItemSaleMasterRec.SaleMast_TotalInc);
            Assert.Equal(50m, Read.ItemSaleMasterRec.SaleMast_TotalTendered);
            Assert.True(Read.ItemSaleMasterRec.SaleMast_IsTaxInclusive);
            Assert.Equal(2, Read.ItemSaleDetailList.Count);
            Assert.Equal(19.8m, Read.ItemSaleDetailList[1].SaleDet_TotalInc);
            // Line numbers start at 1, so the second detail line is numbered 2.
            Assert.Equal(2, Read.ItemSaleDetailList[1].SaleDet_LineNb);
            Assert.Equal("Cash", Read.CustPaymentList[0].CustPay_PaymentMethod);
            Assert.Equal(50m, Read.CustPaymentList[0].CustPay_AmountReceived);
            Sales.Close();
        }
    }

    public class DownloadSearchTests
    {
        [Fact]
        public void BarcodeSearchFindsEveryItemSharingTheBarcodeAndFallsBackToTheSecondaryField()
        {
            Device.Reset();
            LanveTraDownloadCEDB Download = Device.OpenDownload();
            int Found;
            // Two items share the barcode "5555", so Found is 2.
            Assert.True(Download.SearchByBarcode("5555", Defines.SecondarySearchField.None, out Found));
            Assert.Equal(2, Found);

            // "SHELF-A1" is no item's barcode, so with no secondary field nothing matches. With
            // CustomField1 the search falls back to that field and finds the Widget.
            Assert.False(Download.SearchByBarcode("SHELF-A1", Defines.SecondarySearchField.None, out Found));
            Assert.True(Download.SearchByBarcode("SHELF-A1", Defines.SecondarySearchField.CustomField1, out Found));
            // Row 0 is the first item the last search found.
            Assert.True(Download.ReadItemRecord(0));
            Assert.Equal(Device.Widget, Download.CurrItemUID);
            Assert.True(Download.SearchByBarcode("SUP-G2", Defines.SecondarySearchField.SupplierItemNumber, out Found));
            Assert.True(Download.ReadItemRecord(0));
            Assert.Equal("Gadget with description", Download.CurrItemDescription);
            // A name search for "Bolt" is expected to match two items.
            Assert.True(Download.SearchByBarcode("Bolt", Defines.SecondarySearchField.Name, out Found));
            Assert.Equal(2, Found);
            Download.Close();
        }

        [Fact]
        public void UnitPricesFollowPriceLevelQuantityBreakAndTaxSide()
        {
            Device.Reset();
            LanveTraDownloadCEDB Download = Device.OpenDownload();
            decimal Ex, Inc;
            // Widget is priced tax inclusive at 11.00: no level gives its base price.
            Assert.True(Download.GetItemByUID(Device.Widget));
            // An empty level gives the base price: 11.00 inc, and at 10% tax 11 / 1.1 = 10.00 ex.
            Assert.True(Download.GetFileUnitPricesByPriceLevelAndQuantity(Device.Widget, "", 1m, out Ex, out Inc));
            Assert.Equal(11m, Inc);
            Assert.Equal(10m, Ex);
            // Level B: 10.45 up to 10, 9.90 over 10 (a quantity of 10 is not over the break).
            Assert.True(Download.GetFileUnitPricesByPriceLevelAndQuantity(Device.Widget, "Level B", 10m, out Ex, out Inc));
            Assert.Equal(10.45m, Inc);
            // Only a quantity above 10 reaches the lower price: 9.90 inc, which is 9.00 ex.
            Assert.True(Download.GetFileUnitPricesByPriceLevelAndQuantity(Device.Widget, "Level B", 11m, out Ex, out Inc));
            Assert.Equal(9.9m, Inc);
            Assert.Equal(9m, Ex);
            // Gadget is priced tax exclusive.
            Assert.True(Download.GetItemByUID(Device.Gadget));
            // Gadget's level price is ex tax, so the inc price is derived: 19 * 1.1 = 20.9.
            Assert.True(Download.GetFileUnitPricesByPriceLevelAndQuantity(Device.Gadget, "Level A", 6m, out Ex, out Inc));
            Assert.Equal(19m, Ex);
            Assert.Equal(20.9m, Inc);
            // Without the item's tax code in the file there is no price, at any level.
            Device.Sql("LanveTra_Download.sdf", "DELETE FROM TblTaxCodes WHERE Code = 'GST';");
            // With the GST row deleted, both the base price and the level price fail.
            Assert.False(Download.GetFileUnitPricesByPriceLevelAndQuantity(Device.Gadget, "", 1m, out Ex, out Inc));
            Assert.False(Download.GetFileUnitPricesByPriceLevelAndQuantity(Device.Gadget, "Level A", 6m, out Ex, out Inc));
            Download.Close();
        }

        [Fact]
        public void ASinglePaymentMethodIsFound()
        {
            Device.Reset();
            // Only the "Cash" method is left, so the result table "Results" holds a single row.
            Device.Sql("LanveTra_Download.sdf", "DELETE FROM TblPaymentMethods WHERE Name <> 'Cash';");
            LanveTraDownloadCEDB Download = Device.OpenDownload();
            DataSet Methods = new DataSet();
            Assert.True(Download.GetAllPaymentMethods(ref Methods));
            // The download file's table of methods comes back as "Results" in the DataSet.
            Assert.Equal("Cash", Methods.Tables["Results"].Rows[0]["Name"]);
            Download.Close();
        }
    }

    public class SalesTransactionTests
    {
        [Fact]
        public void TotalsAndTaxFollowLinesFreightAndPayments()
        {
            SalesTransaction Sale = new SalesTransaction();
            // This test needs no database file, so it skips Device.Reset.
            Sale.StartNewTransaction(Defines.Func.ItemSalesOrder, Device.Mary, Device.John, Device.Gst, "GST", 10m, "", "I0100001", true);
            // 3 at 11.00 inc gives 33.00 inc and 30.00 ex, so the tax is 3.00.
            Sale.AddItemRecord(Device.Widget, "WID-001", "1", 3m, 10m, 11m, 0m, Guid.Empty, "", Device.Gst, "GST", 10m, "Widget");
            Assert.Equal(33m, Sale.ItemSaleMasterRec.SaleMast_TotalInc);
            Assert.Equal(3m, Sale.ItemSaleMasterRec.SaleMast_TotalTax);

            // Freight of 11.00 inc becomes 10.00 ex. The totals rise to 33 + 11 = 44 and tax to 3
            // + 1 = 4.
            Assert.True(Sale.UpdateFreightPriceInTxnMastRecord(11m, true));
            Assert.Equal(10m, Sale.ItemSaleMasterRec.SaleMast_FreightEx);
            Assert.Equal(44m, Sale.ItemSaleMasterRec.SaleMast_TotalInc);
            Assert.Equal(4m, Sale.ItemSaleMasterRec.SaleMast_TotalTax);

            // A 10% discount takes the line from 33.00 to 29.70 inc.
            Assert.True(Sale.UpdateDiscountInTxnItemRecord(0, 10m));
            Assert.Equal(29.7m, Sale.ItemSaleDetailList[0].SaleDet_TotalInc);
            // Setting the line's inc total to 22 gives 20 ex at 10%; the results are rounded
            // because the division can leave extra decimals.
            Assert.True(Sale.UpdateTotalInTxnItemRecord(0, 22m, true));
            Assert.Equal(22m, Math.Round(Sale.GetItemTotalPriceDecimal(0, true), 2));
            Assert.Equal(20m, Math.Round(Sale.GetItemTotalPriceDecimal(0, false), 2));

            // The amounts asserted after these calls trace 20 with false, then 40 after the call
            // with true, then 0 after the last call with false for "R1".
            Sale.AddOrUpdateMOPRecord("R1", "Cash", false, 20m);
            Sale.AddOrUpdateMOPRecord("R1", "Cash", true, 20m);
            Assert.Equal(40m, Sale.GetTotalTenderedDecimal());
            // The balance is 22 line + 11 freight - 40 tendered = -7, shown as change of "7.00".
            Assert.Equal(-7m, Math.Round(Sale.GetBalanceDecimal(), 2));
            Assert.Equal("7.00", Sale.GetChangeStr(false));
            // Moving the line to a 0% code leaves its sub total the same with or without tax.
            Assert.True(Sale.UpdateTaxCodeInTxnItemRecord(0, Guid.Empty, "FRE", 0m));
            Assert.Equal(0m, Sale.ItemSaleMasterRec.SaleMast_SubTotalInc - Sale.ItemSaleMasterRec.SaleMast_SubTotalEx);
            Sale.AddOrUpdateMOPRecord("R1", "Cash", false, 0m);
            Assert.Equal(0m, Sale.GetTotalTenderedDecimal());

            // The next sale starts without the freight of the last one.
            Sale.Clear();
            Sale.StartNewTransaction(Defines.Func.ItemSalesOrder, Device.Mary, Device.John, Device.Gst, "GST", 10m, "", "I0100002", true);
            Assert.Equal(0m, Sale.GetFreightPriceDecimal(true));
            Assert.Equal(0m, Sale.ItemSaleMasterRec.SaleMast_TotalInc);
            Assert.Equal(0m, Sale.ItemSaleMasterRec.SaleMast_TotalTax);
        }
    }

    public class ParamsFileTests
    {
        [Fact]
        public void ARecordIsUpdatedAndAnotherAppendedAfterOpen()
        {
            Device.Reset();
            string FileName = Device.Local(Device.DataPath) + "Params.txt";
            // One record of eight fields, each right-aligned to 20 characters and ended by '|',
            // with '\r' closing the record; only the first two fields have names.
            File.WriteAllText(FileName, String.Format("{0,20}|{1,20}|{2,20}|{3,20}|{4,20}|{5,20}|{6,20}|{7,20}|\r", "Colour", "Size", "", "", "", "", "", ""));
            ParamsFile Params = new ParamsFile(FileName);
            using (new Dialogs())
            {
                Assert.True(Params.Open());
                Assert.True(Params.ReadFirstRecord());
                Assert.Equal("Size", Params.CurrParamsRec.UserFieldName2);
                Params.CurrParamsRec.UserFieldName2 = "Weight";
                // UpdateRecord rewrites the record just read, so the field changes in place.
                Assert.True(Params.UpdateRecord());
                Params.CurrParamsRec.UserFieldName1 = "Shelf";
                // AppendRecord writes the current fields, including the changed "Weight", as a
                // second record.
                Assert.True(Params.AppendRecord());
                Params.Close();
                // Reopening shows both writes reached the file: two records, the first updated and
                // the last appended.
                Assert.True(Params.Open());
                Assert.Equal(2, Params.RecordCount);
                Assert.True(Params.ReadFirstRecord());
                Assert.Equal("Weight", Params.CurrParamsRec.UserFieldName2);
                Assert.True(Params.ReadLastRecord());
                Assert.Equal("Shelf", Params.CurrParamsRec.UserFieldName1);
                Params.Close();
            }
        }
    }
}
