/*
 * Holds one sale in memory as a header record, a list of item lines and a list of payments, each
 * payment identified by its method name. Each method that changes a price, quantity, discount, tax
 * code, freight or payment afterwards calls CalculateItemSaleTotals, so the header subtotals, tax,
 * total and amount tendered are rebuilt from the lists rather than adjusted step by step. Item
 * line totals are derived by CalculateItemSaleDetailTotals before the header is summed, and that
 * order matters because the header only reads the stored line totals. Read methods return raw
 * decimals or strings formatted through CommonFuncs, and two helpers copy lines and payments into
 * WinForms ListView controls. FinaliseTransactionDetails stamps the time and numbers lines and
 * payments once entry is complete.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;


namespace PeldaLor
{
    // *************************************************************************
    // Description : This class has all the general memory record methods.
    //--------------------------------------------------------------------------
    //               There is one master record (ItemSaleMasterRec) and two lists
    //               for storing transaction data, which are ItemSaleDetailList and
    //               CustPaymentList. These lists are built in memory using the Add routines.
    // *************************************************************************
    public class SalesTransaction
    {
        #region Public Commands

        // In memory storage of transactions
        public ItemSaleMasterMemRecord    ItemSaleMasterRec;
        /// <summary>
        /// Every detail method addresses a line by its zero-based position in this list, so an
        /// index is valid only from 0 to Count - 1 and changes whenever an earlier line is removed.
        /// </summary>
        public List<ItemSaleDetailMemRecord> ItemSaleDetailList;
        /// <summary>
        /// AddOrUpdateMOPRecord is the only method here that adds to this list, and it adds only
        /// when no record with the same CustPay_PaymentMethod exists, so the records it creates
        /// have distinct method names; lookups always take the first match.
        /// </summary>
        public List<CustomerPaymentMemRecord>  CustPaymentList;
        
        // *********************************************************** //
        public SalesTransaction()
        {
            // No method of this class reassigns these three members, and Clear empties the lists
            // in place, so references to them held elsewhere stay pointed at the live data.
            ItemSaleMasterRec = new ItemSaleMasterMemRecord();
            ItemSaleDetailList = new List<ItemSaleDetailMemRecord>();
            CustPaymentList = new List<CustomerPaymentMemRecord>();
        }

        // *********************************************************** //
        public void Clear()
        {
            // Only the lists are emptied; ItemSaleMasterRec keeps its header and its last computed
            // totals until some later call runs CalculateItemSaleTotals, such as
            // StartNewTransaction.
            ItemSaleDetailList.Clear();
            // TrimExcess releases the spare capacity a long previous sale grew the list into, so
            // that backing array is not kept for the next sale.
            ItemSaleDetailList.TrimExcess();
            CustPaymentList.Clear();
            CustPaymentList.TrimExcess();
        }


        // ------------------------------------------------------------------------
        // Master Memory Record Operations (ItemSaleMasterRec)
        // ------------------------------------------------------------------------
        // *********************************************************** //
        public void StartNewTransaction(Defines.Func SalesFuncType, Guid EmployeeUID, Guid CustomerUID, Guid CustFreightTaxCodeUID, string CustFreightTaxCode, decimal CustFreightTaxRate, string CustomerPONb, string InvoiceNbStr, bool SaleIsTaxInclusive)
        {
            // -1 matches the ItemSaleMasterMemRecord default and is copied into SaleDet_MastID and
            // CustPay_SaleMastID by the add methods, so lines and payments added after this call
            // carry -1.
            ItemSaleMasterRec.SaleMast_ID = -1;
            ItemSaleMasterRec.SaleMast_DateTime = DateTime.Now;
            // The enum is stored as its int value, so reading it back needs a cast to
            // Defines.Func.
            ItemSaleMasterRec.SaleMast_FuncType = (int)SalesFuncType;
            ItemSaleMasterRec.SaleMast_EmpUID = EmployeeUID;
            ItemSaleMasterRec.SaleMast_CustUID = CustomerUID;

            ItemSaleMasterRec.SaleMast_InvoiceNumber = InvoiceNbStr;
            ItemSaleMasterRec.SaleMast_CustPONumber = CustomerPONb;
            ItemSaleMasterRec.SaleMast_IsTaxInclusive = SaleIsTaxInclusive;
            
            ItemSaleMasterRec.SaleMast_FreightTaxCodeUID = CustFreightTaxCodeUID;
            ItemSaleMasterRec.SaleMast_FreightTaxCode = CustFreightTaxCode;
            ItemSaleMasterRec.SaleMast_FreightTaxRate = CustFreightTaxRate;
            // Freight restarts at zero in both forms; UpdateFreightPriceInTxnMastRecord sets it
            // later using the freight tax rate stored just above.
            ItemSaleMasterRec.SaleMast_FreightEx = 0;
            ItemSaleMasterRec.SaleMast_FreightInc = 0;

            ItemSaleMasterRec.SaleMast_Deleted = false;
            // The header is overwritten and the freight reset, but the lists are not cleared.
            // Totals reflect whatever lines and payments the object still holds.
            CalculateItemSaleTotals();
        }

        // *********************************************************** //
        // Calculates all Txn Mast Totals and Taxes from ItemSaleDetailList and Freight values
        private void CalculateItemSaleTotals()
        {
            // Reset MonetaryTotals
            ItemSaleMasterRec.SaleMast_SubTotalEx = 0;
            ItemSaleMasterRec.SaleMast_SubTotalInc = 0;
            ItemSaleMasterRec.SaleMast_TotalEx = 0;
            ItemSaleMasterRec.SaleMast_TotalInc = 0;
            ItemSaleMasterRec.SaleMast_TotalTax = 0;
            // TotalTendered is reset as well because the payment loop below adds to it; without
            // the reset every recalculation would count each payment again.
            ItemSaleMasterRec.SaleMast_TotalTendered = 0;

            // Calculate SubTotals
            foreach (ItemSaleDetailMemRecord ItemTxn in ItemSaleDetailList)
            {
                // Sums the stored line totals, so each line's SaleDet_TotalEx and SaleDet_TotalInc
                // must already be current; for example, lines of 10.00/11.00 and 20.00/22.00 give
                // SubTotalEx 30.00 and SubTotalInc 33.00.
                ItemSaleMasterRec.SaleMast_SubTotalEx += ItemTxn.SaleDet_TotalEx;
                ItemSaleMasterRec.SaleMast_SubTotalInc += ItemTxn.SaleDet_TotalInc;
            }

            // Calculate Totals
            ItemSaleMasterRec.SaleMast_TotalEx = ItemSaleMasterRec.SaleMast_SubTotalEx + ItemSaleMasterRec.SaleMast_FreightEx;
            ItemSaleMasterRec.SaleMast_TotalInc = ItemSaleMasterRec.SaleMast_SubTotalInc + ItemSaleMasterRec.SaleMast_FreightInc;
            // Tax is taken as a difference rather than summed per line, so it includes freight
            // tax: subtotals 30.00/33.00 plus freight 5.00/5.50 give TotalEx 35.00, TotalInc 38.50
            // and TotalTax 3.50.
            ItemSaleMasterRec.SaleMast_TotalTax = ItemSaleMasterRec.SaleMast_TotalInc - ItemSaleMasterRec.SaleMast_TotalEx;

            // Total Payments Tendered
            foreach (CustomerPaymentMemRecord CustPaymentMemRec in CustPaymentList)
            {
                // Every payment counts whatever its method, and a negative AmountReceived lowers
                // the total tendered.
                ItemSaleMasterRec.SaleMast_TotalTendered += CustPaymentMemRec.CustPay_AmountReceived;
            }
        }

        // ------------------------------------------------------------------------
        // Detail Memory Record Operations (ItemSaleDetailList)
        // ------------------------------------------------------------------------
        // *********************************************************** //
        public void CalculateItemSaleDetailTotals(int ItemSaleDetailIndex)
        {
            // The discount is applied to the unit price through CommonFuncs.ApplyDiscount and the
            // result is multiplied by quantity, once for the ex price and once for the inc price,
            // with the same percentage. Only the line changes here; the header totals move only
            // when CalculateItemSaleTotals runs afterwards, which every caller in this class does.
            // An index outside the list throws ArgumentOutOfRangeException.
            ItemSaleDetailList[ItemSaleDetailIndex].SaleDet_TotalEx = ItemSaleDetailList[ItemSaleDetailIndex].SaleDet_Quantity * CommonFuncs.ApplyDiscount(ItemSaleDetailList[ItemSaleDetailIndex].SaleDet_UnitPriceEx, ItemSaleDetailList[ItemSaleDetailIndex].SaleDet_DiscountPercent);
            ItemSaleDetailList[ItemSaleDetailIndex].SaleDet_TotalInc = ItemSaleDetailList[ItemSaleDetailIndex].SaleDet_Quantity * CommonFuncs.ApplyDiscount(ItemSaleDetailList[ItemSaleDetailIndex].SaleDet_UnitPriceInc, ItemSaleDetailList[ItemSaleDetailIndex].SaleDet_DiscountPercent);
        }

        // *********************************************************** //
        public int GetNbItemRecordsInTxn()
        {
            // Lines removed by DeleteItemRecordFromTxn leave the list, so this count and the valid
            // index range shrink with each delete.
            return ItemSaleDetailList.Count;
        }

        // *********************************************************** //
        public bool AddItemRecord(Guid ItemUID, string ItemNumber, string ItemBarcode, decimal Quantity,
                                            decimal UnitPriceEx, decimal UnitPriceInc, decimal DiscPercent,
                                            Guid JobUID, string JobNumber, Guid TaxCodeUID, string TaxCode,
                                            decimal TaxRate, string ItemDescription)
        {
            // Both unit prices are stored exactly as passed; unlike UpdatePriceInTxnItemRecord,
            // nothing here derives one from the other with TaxRate. Any exception is shown in a
            // message box and reported as false instead of being thrown.
            try
            {
                ItemSaleDetailMemRecord ItemSaleDetailRec = new ItemSaleDetailMemRecord();
                
                // Takes the header's SaleMast_ID at this moment, which is -1 after
                // StartNewTransaction; a later change to the header ID does not reach lines
                // already added.
                ItemSaleDetailRec.SaleDet_MastID = ItemSaleMasterRec.SaleMast_ID;
                ItemSaleDetailRec.SaleDet_ItemUID = ItemUID;
                ItemSaleDetailRec.SaleDet_ItemNumber = ItemNumber;
                ItemSaleDetailRec.SaleDet_ItemBarcode = ItemBarcode;
                ItemSaleDetailRec.SaleDet_Quantity = Quantity;
                ItemSaleDetailRec.SaleDet_UnitPriceEx = UnitPriceEx;
                ItemSaleDetailRec.SaleDet_UnitPriceInc = UnitPriceInc;
                ItemSaleDetailRec.SaleDet_DiscountPercent = DiscPercent;
                ItemSaleDetailRec.SaleDet_JobUID = JobUID;
                ItemSaleDetailRec.SaleDet_JobNumber = JobNumber;
                ItemSaleDetailRec.SaleDet_TaxCodeUID = TaxCodeUID;
                ItemSaleDetailRec.SaleDet_TaxCode = TaxCode;
                ItemSaleDetailRec.SaleDet_TaxRate = TaxRate;
                ItemSaleDetailRec.SaleDet_Description = ItemDescription;

                ItemSaleDetailRec.SaleDet_Deleted = false;

                ItemSaleDetailList.Add(ItemSaleDetailRec);
                // The new line is last, so Count - 1 is its index, and its totals must be worked
                // out before CalculateItemSaleTotals sums them.
                CalculateItemSaleDetailTotals(ItemSaleDetailList.Count - 1);
                CalculateItemSaleTotals();

                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error Adding Item Mem Record  " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return false;
            }
        }

        // *********************************************************** //
        public bool UpdateQuantityInTxnItemRecord(int ItemSaleDetailIndex, decimal NewItemQty)
        {
            // NOTE: This is to be called once the quantity is known only - not during entry

            try
            {
                // A quantity of zero keeps the line with zero totals; only DeleteItemRecordFromTxn
                // removes a line.
                ItemSaleDetailList[ItemSaleDetailIndex].SaleDet_Quantity = NewItemQty;
                CalculateItemSaleDetailTotals(ItemSaleDetailIndex);
                CalculateItemSaleTotals();

                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error Updating Item Mem Record  " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return false;
            }
        }

        // *********************************************************** //
        public bool UpdatePriceInTxnItemRecord(int ItemSaleDetailIndex, decimal NewUnitPrice, bool IncTax)
        {
            // NOTE: This is to be called once the unit price is known only - not during entry
            
            if (IncTax)
            {
                // IncTax tells which form NewUnitPrice is in; the other form is derived with the
                // line's own SaleDet_TaxRate through CommonFuncs, so both prices stay tied to that
                // single rate.
                ItemSaleDetailList[ItemSaleDetailIndex].SaleDet_UnitPriceInc = NewUnitPrice;
                ItemSaleDetailList[ItemSaleDetailIndex].SaleDet_UnitPriceEx = CommonFuncs.RemoveTax(NewUnitPrice, ItemSaleDetailList[ItemSaleDetailIndex].SaleDet_TaxRate);
            }
            else
            {
                ItemSaleDetailList[ItemSaleDetailIndex].SaleDet_UnitPriceInc = CommonFuncs.AddTax(NewUnitPrice, ItemSaleDetailList[ItemSaleDetailIndex].SaleDet_TaxRate);
                ItemSaleDetailList[ItemSaleDetailIndex].SaleDet_UnitPriceEx = NewUnitPrice;
            }
            

            // Only the recalculation is inside the try; the price assignments above run first, so
            // an invalid index throws to the caller without a message box.
            try
            {
                CalculateItemSaleDetailTotals(ItemSaleDetailIndex);
                CalculateItemSaleTotals();
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error in UpdatePriceInTxnItemRecord  " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return false;
            }
        }

        // *********************************************************** //
        public bool UpdateTotalInTxnItemRecord(int ItemSaleDetailIndex, decimal NewTotalPrice, bool IncTax)
        {
            decimal GrossTotal;

            // The gross is the undiscounted line value in the tax form the caller entered the
            // total in: quantity 2 at a unit price of 50.00 gives 100.00, and a NewTotalPrice of
            // 80.00 is then converted into a discount percent by CommonFuncs.CalculateDiscount.
            if (IncTax)
            {
                GrossTotal = ItemSaleDetailList[ItemSaleDetailIndex].SaleDet_Quantity * ItemSaleDetailList[ItemSaleDetailIndex].SaleDet_UnitPriceInc;
            }
            else
            {
                GrossTotal = ItemSaleDetailList[ItemSaleDetailIndex].SaleDet_Quantity * ItemSaleDetailList[ItemSaleDetailIndex].SaleDet_UnitPriceEx;
            }

            try
            {
                // The entered total is never stored; only the derived percent is, and
                // CalculateItemSaleDetailTotals reapplies that one percent to both the ex and inc
                // unit prices. With a zero quantity or price the gross is zero, and any exception
                // CalculateDiscount raises for it is caught and reported as false.
                decimal TotalDiscountPercent = CommonFuncs.CalculateDiscount(GrossTotal, NewTotalPrice);

                ItemSaleDetailList[ItemSaleDetailIndex].SaleDet_DiscountPercent = TotalDiscountPercent;
                CalculateItemSaleDetailTotals(ItemSaleDetailIndex);
                CalculateItemSaleTotals();
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error in UpdateTotalInTxnItemRecord  " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return false;
            }
        }

        // *********************************************************** //
        public bool UpdateDiscountInTxnItemRecord(int ItemSaleDetailIndex, decimal NewDiscountPercent)
        {
            try
            {
                // The percent is stored without a range check; what it means is decided by
                // CommonFuncs.ApplyDiscount when the totals are recalculated.
                ItemSaleDetailList[ItemSaleDetailIndex].SaleDet_DiscountPercent = NewDiscountPercent;
                CalculateItemSaleDetailTotals(ItemSaleDetailIndex);
                CalculateItemSaleTotals();
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error in UpdateDiscountInTxnItemRecord  " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return false;
            }
        }

        // *********************************************************** //
        public bool UpdateJobInTxnItemRecord(int ItemSaleDetailIndex, Guid NewJobUID, string NewJobNumber)
        {
            // Job fields feed no amount, so no recalculation follows and the method returns true
            // whenever it completes.
            ItemSaleDetailList[ItemSaleDetailIndex].SaleDet_JobUID = NewJobUID;
            ItemSaleDetailList[ItemSaleDetailIndex].SaleDet_JobNumber = NewJobNumber;
            return true;
        }

        // *********************************************************** //
        public bool UpdateTaxCodeInTxnItemRecord(int ItemSaleDetailIndex, Guid NewTaxCodeUID, string NewTaxCode, decimal NewTaxRate)
        {
            // Unlike the amount updates this method has no try block, so an invalid index or an
            // exception from CommonFuncs reaches the caller.
            ItemSaleDetailList[ItemSaleDetailIndex].SaleDet_TaxCodeUID = NewTaxCodeUID;
            ItemSaleDetailList[ItemSaleDetailIndex].SaleDet_TaxCode = NewTaxCode;
            ItemSaleDetailList[ItemSaleDetailIndex].SaleDet_TaxRate = NewTaxRate;

            // The ex unit price is kept and the inc price rebuilt from it with the new rate, so a
            // tax code change leaves the ex value of the line untouched while its inc value
            // follows the rate.
            ItemSaleDetailList[ItemSaleDetailIndex].SaleDet_UnitPriceInc = CommonFuncs.AddTax(ItemSaleDetailList[ItemSaleDetailIndex].SaleDet_UnitPriceEx, ItemSaleDetailList[ItemSaleDetailIndex].SaleDet_TaxRate);
            
            CalculateItemSaleDetailTotals(ItemSaleDetailIndex);
            CalculateItemSaleTotals();

            return true;
        }

        // *********************************************************** //
        public bool UpdateFreightPriceInTxnMastRecord(decimal NewFreightPrice, bool IncTax)
        {
            if (IncTax)
            {
                // The entered form is stored and the other derived with SaleMast_FreightTaxRate,
                // which StartNewTransaction or UpdateFreightTaxCodeInTxnMastRecord set beforehand.
                ItemSaleMasterRec.SaleMast_FreightInc = NewFreightPrice;
                ItemSaleMasterRec.SaleMast_FreightEx = CommonFuncs.RemoveTax(NewFreightPrice, ItemSaleMasterRec.SaleMast_FreightTaxRate);
            }
            else
            {
                ItemSaleMasterRec.SaleMast_FreightInc = CommonFuncs.AddTax(NewFreightPrice, ItemSaleMasterRec.SaleMast_FreightTaxRate);
                ItemSaleMasterRec.SaleMast_FreightEx = NewFreightPrice;
            }

            try
            {
                // Freight is added to the totals but not the subtotals, so GetSubTotalStr leaves
                // it out while GetTotalStr includes it.
                CalculateItemSaleTotals();
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error in UpdateFreightPriceInTxnMastRecord  " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return false;
            }
        }

        // *********************************************************** //
        public bool UpdateFreightTaxCodeInTxnMastRecord(Guid NewFreightTaxCodeUID, string NewFreightTaxCode, decimal NewFreightTaxRate)
        {
            ItemSaleMasterRec.SaleMast_FreightTaxCodeUID = NewFreightTaxCodeUID;
            ItemSaleMasterRec.SaleMast_FreightTaxCode = NewFreightTaxCode;
            ItemSaleMasterRec.SaleMast_FreightTaxRate = NewFreightTaxRate;

            // The ex freight is held fixed and the inc freight recomputed with the new rate, the
            // same way UpdateTaxCodeInTxnItemRecord treats an item's unit prices.
            ItemSaleMasterRec.SaleMast_FreightInc = CommonFuncs.AddTax(ItemSaleMasterRec.SaleMast_FreightEx, ItemSaleMasterRec.SaleMast_FreightTaxRate);
            
            CalculateItemSaleTotals();
            return true;
        }

        // *********************************************************** //
        public bool DeleteItemRecordFromTxn(int ItemSaleDetailIndex)
        {
            try
            {
                // RemoveAt shifts every later line down one index, so any index the caller still
                // holds, such as a ListView selection, must be refreshed;
                // FillItemListViewWithTxnItems rebuilds the view in list order.
                ItemSaleDetailList.RemoveAt(ItemSaleDetailIndex);
                CalculateItemSaleTotals();
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error Deleting Item Mem Record  " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return false;
            }
        }

        // ------------------------------------------------------------------------
        // Customer Pay Memory Record Operations (CustPaymentList)
        // ------------------------------------------------------------------------
        // *********************************************************** //
        public bool AddOrUpdateMOPRecord(string ReceiptNumber, string MOPName, bool AddAmount, decimal Amount)
        {
            // A zero Amount means removal: the first payment with MOPName is dropped and the
            // totals recalculated; when none exists nothing changes and true is still returned.
            if (Amount == 0)
            {
                // Deleting record
                foreach (CustomerPaymentMemRecord CustPaymentMemRec in CustPaymentList)
                {
                    if (CustPaymentMemRec.CustPay_PaymentMethod == MOPName)
                    {
                        // Returning right after RemoveAt is required, since continuing the foreach
                        // over a list that was just modified would throw
                        // InvalidOperationException.
                        CustPaymentList.RemoveAt(CustPaymentList.IndexOf(CustPaymentMemRec));
                        CalculateItemSaleTotals();
                        return true;
                    }
                }
                return true;
            }
            
            // Method names are compared with ordinal, case-sensitive string equality, so names
            // that differ only in case become separate payments.
            foreach (CustomerPaymentMemRecord CustPaymentMemRec in CustPaymentList)
            {
                if (CustPaymentMemRec.CustPay_PaymentMethod == MOPName)
                {
                    // With AddAmount true, 20.00 followed by 30.00 leaves 50.00; with false, the
                    // second call leaves 30.00. A running sum that reaches zero keeps the record,
                    // because only a zero Amount argument removes one.
                    if (AddAmount)
                    {
                        CustPaymentMemRec.CustPay_AmountReceived += Amount;
                    }
                    else
                    {
                        CustPaymentMemRec.CustPay_AmountReceived = Amount;
                    }
                    // Changing a field of an element leaves the list itself unmodified, so
                    // recalculating inside this loop does not disturb the enumeration before the
                    // return.
                    CalculateItemSaleTotals();
                    return true;
                }
            }

            // Adding record
            try
            {
                CustomerPaymentMemRecord CustPaymentRec = new CustomerPaymentMemRecord();

                // Header ID and customer are copied at this moment, and CustPay_LineNb stays 0
                // until FinaliseTransactionDetails numbers the payments.
                CustPaymentRec.CustPay_SaleMastID = ItemSaleMasterRec.SaleMast_ID;
                CustPaymentRec.CustPay_LineNb = 0;
                CustPaymentRec.CustPay_AccountUID = Guid.Empty;
                CustPaymentRec.CustPay_CustUID = ItemSaleMasterRec.SaleMast_CustUID;
                CustPaymentRec.CustPay_ReceiptNumber = ReceiptNumber;
                CustPaymentRec.CustPay_DateTime = DateTime.Now;
                CustPaymentRec.CustPay_AmountReceived = Amount;
                CustPaymentRec.CustPay_PaymentMethod = MOPName;

                CustPaymentList.Add(CustPaymentRec);
                CalculateItemSaleTotals();

                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error Adding MOP Mem Record  " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return false;
            }
        }

        // *********************************************************** //
        public decimal GetTenderedAmountByMOPName(string MOPName)
        {
            // Returns the first matching amount, and 0 both when the method is absent and when its
            // record holds zero, so callers cannot tell those cases apart.
            foreach (CustomerPaymentMemRecord CustPaymentMemRec in CustPaymentList)
            {
                if (CustPaymentMemRec.CustPay_PaymentMethod == MOPName)
                {
                    return CustPaymentMemRec.CustPay_AmountReceived;
                }
            }

            return 0;
        }

        // *********************************************************** //
        public void DeleteAllTxnMOPRecs()
        {
            // Item lines are left alone; the recalculation brings TotalTendered back to zero.
            CustPaymentList.Clear();
            CalculateItemSaleTotals();
        }

        // ************************************************************************
        public void FinaliseTransactionDetails()
        {
            // Finishing off the data for memory writing
            ItemSaleMasterRec.SaleMast_DateTime = DateTime.Now;

            // SaleMast_DateTime was just replaced, so the stored time is when the sale was
            // finalised rather than when StartNewTransaction ran. Line numbers run from 1 in
            // current list order, so three remaining lines get 1, 2 and 3 even after deletes, and
            // this must run after the last add or delete.
            Int32 NewLineNumber = 1;
            foreach (ItemSaleDetailMemRecord ItemSaleDetailRec in ItemSaleDetailList)
            {
                ItemSaleDetailRec.SaleDet_LineNb = NewLineNumber++;
            }

            // Payments are numbered separately, again from 1, replacing the 0 given to each when
            // it was added.
            NewLineNumber = 1;
            foreach (CustomerPaymentMemRecord CustPaymentRec in CustPaymentList)
            {
                CustPaymentRec.CustPay_LineNb = NewLineNumber++;
            }
        }


        // *********************************************************** //
        public void FillItemListViewWithTxnItems(ref ListView TheItemListView, bool IncTax, Defines.SalesItemFirstColDisplay FirstColDisplay)
        {
            // Redrawing is suspended while the rows are rebuilt; clearing first means the view
            // shows just the current lines, added in list order.
            TheItemListView.BeginUpdate();
            TheItemListView.Items.Clear();

            foreach (ItemSaleDetailMemRecord ItemSaleDetailSaleRec in ItemSaleDetailList)
            {
                ListViewItem lvi = new ListViewItem();

                switch (FirstColDisplay)
                {
                    // default shares the Description branch, so any FirstColDisplay value not
                    // listed shows the description.
                    default:
                    case Defines.SalesItemFirstColDisplay.Description:
                        lvi.Text = ItemSaleDetailSaleRec.SaleDet_Description;
                        break;
                    case Defines.SalesItemFirstColDisplay.ItemNumber:
                        lvi.Text = ItemSaleDetailSaleRec.SaleDet_ItemNumber;
                        break;
                    case Defines.SalesItemFirstColDisplay.Barcode:
                        lvi.Text = ItemSaleDetailSaleRec.SaleDet_ItemBarcode;
                        break;
                }

                // Each row gets three columns: the chosen first text, the quantity, and the line
                // total in the requested tax form with currency formatting.
                lvi.SubItems.Add(CommonFuncs.QuantityToStr(ItemSaleDetailSaleRec.SaleDet_Quantity));

                if (IncTax)
                {
                    lvi.SubItems.Add(CommonFuncs.PriceToTwoDecimalStr(ItemSaleDetailSaleRec.SaleDet_TotalInc, true));
                }
                else
                {
                    lvi.SubItems.Add(CommonFuncs.PriceToTwoDecimalStr(ItemSaleDetailSaleRec.SaleDet_TotalEx, true));
                }

                TheItemListView.Items.Add(lvi);
            }

            TheItemListView.EndUpdate();
        }

        // *********************************************************** //
        public void FillMOPListViewWithMOPsUsed(ref ListView TheMOPListView)
        {
            // This view is not rebuilt: its rows, one per method name in the first column, must
            // already exist, and only the second column is blanked and refilled, so every row
            // needs at least two subitems or SubItems[1] throws.
            TheMOPListView.BeginUpdate();
            foreach (ListViewItem lvi in TheMOPListView.Items)
            {
                lvi.SubItems[1].Text = "";
            }

            foreach (CustomerPaymentMemRecord CustPaymentMemRec in CustPaymentList)
            {
                foreach (ListViewItem lvi in TheMOPListView.Items)
                {
                    // A payment whose method name has no matching row text is not shown, and the
                    // break stops at the first row that matches.
                    if (lvi.Text == CustPaymentMemRec.CustPay_PaymentMethod)
                    {
                        lvi.SubItems[1].Text = CommonFuncs.PriceToTwoDecimalStr(CustPaymentMemRec.CustPay_AmountReceived, true);
                        break;
                    }
                }
            }

            TheMOPListView.EndUpdate();
        }


        // *********************************************************** //
        public string GetSubTotalStr(bool CurrencyFormat, bool IncTax)
        {
            // The subtotal leaves out freight; IncTax picks the inc or ex sum and CurrencyFormat
            // is passed on as the second argument of PriceToTwoDecimalStr.
            if (IncTax)
            {
                if (CurrencyFormat)
                {
                    return CommonFuncs.PriceToTwoDecimalStr(ItemSaleMasterRec.SaleMast_SubTotalInc, true);
                }
                else
                {
                    return CommonFuncs.PriceToTwoDecimalStr(ItemSaleMasterRec.SaleMast_SubTotalInc, false);
                }
            }
            else
            {
                if (CurrencyFormat)
                {
                    return CommonFuncs.PriceToTwoDecimalStr(ItemSaleMasterRec.SaleMast_SubTotalEx, true);
                }
                else
                {
                    return CommonFuncs.PriceToTwoDecimalStr(ItemSaleMasterRec.SaleMast_SubTotalEx, false);
                }
            }
        }

        // *********************************************************** //
        public string GetFreightPriceStr(bool CurrencyFormat, bool IncTax)
        {
            // Returns the stored freight in the chosen form without recalculating it, so it
            // reflects the last freight or freight tax update.
            if (IncTax)
            {
                if (CurrencyFormat)
                {
                    return CommonFuncs.PriceToTwoDecimalStr(ItemSaleMasterRec.SaleMast_FreightInc, true);
                }
                else
                {
                    return CommonFuncs.PriceToTwoDecimalStr(ItemSaleMasterRec.SaleMast_FreightInc, false);
                }
            }
            else
            {
                if (CurrencyFormat)
                {
                    return CommonFuncs.PriceToTwoDecimalStr(ItemSaleMasterRec.SaleMast_FreightEx, true);
                }
                else
                {
                    return CommonFuncs.PriceToTwoDecimalStr(ItemSaleMasterRec.SaleMast_FreightEx, false);
                }
            }
        }

        // *********************************************************** //
        public decimal GetFreightPriceDecimal(bool IncTax)
        {
             if (IncTax)
            {
                return ItemSaleMasterRec.SaleMast_FreightInc;
            }
            else
            {
                return ItemSaleMasterRec.SaleMast_FreightEx;
            }
        }

        // *********************************************************** //
        public string GetFreightTaxCodeStr()
        {
            return ItemSaleMasterRec.SaleMast_FreightTaxCode;
        }

        // *********************************************************** //
        public string GetTotalStr(bool CurrencyFormat)
        {
            // This is always the tax-inclusive total with freight; no method here formats the ex
            // total.
            if (CurrencyFormat)
            {
                return CommonFuncs.PriceToTwoDecimalStr(ItemSaleMasterRec.SaleMast_TotalInc, true);
            }
            else
            {
                return CommonFuncs.PriceToTwoDecimalStr(ItemSaleMasterRec.SaleMast_TotalInc, false);
            }
        }

        // *********************************************************** //
        public string GetTotalTenderedStr(bool CurrencyFormat)
        {
            if (CurrencyFormat)
            {
                return CommonFuncs.PriceToTwoDecimalStr(ItemSaleMasterRec.SaleMast_TotalTendered, true);
            }
            else
            {
                return CommonFuncs.PriceToTwoDecimalStr(ItemSaleMasterRec.SaleMast_TotalTendered, false);
            }
        }

        // *********************************************************** //
        public decimal GetTotalTenderedDecimal()
        {
            return ItemSaleMasterRec.SaleMast_TotalTendered;
        }

        // *********************************************************** //
        public string GetBalanceStr(bool CurrencyFormat)
        {
            // Balance is what remains to pay: a TotalInc of 38.50 with 20.00 tendered gives 18.50,
            // and an overpayment makes it negative.
            if (CurrencyFormat)
            {
                return CommonFuncs.PriceToTwoDecimalStr(ItemSaleMasterRec.SaleMast_TotalInc - ItemSaleMasterRec.SaleMast_TotalTendered, true);
            }
            else
            {
                return CommonFuncs.PriceToTwoDecimalStr(ItemSaleMasterRec.SaleMast_TotalInc - ItemSaleMasterRec.SaleMast_TotalTendered, false);
            }
        }

        // *********************************************************** //
        public decimal GetBalanceDecimal()
        {
            return ItemSaleMasterRec.SaleMast_TotalInc - ItemSaleMasterRec.SaleMast_TotalTendered;
        }

        // *********************************************************** //
        public decimal GetChangeDecimal()
        {
            // Change is the negation of the balance: tendering 40.00 against 38.50 gives 1.50,
            // while an underpayment gives a negative value rather than zero.
            return ItemSaleMasterRec.SaleMast_TotalTendered - ItemSaleMasterRec.SaleMast_TotalInc;
        }

        // *********************************************************** //
        public string GetChangeStr(bool CurrencyFormat)
        {
            if (CurrencyFormat)
            {
                return CommonFuncs.PriceToTwoDecimalStr(this.GetChangeDecimal(), true);
            }
            else
            {
                return CommonFuncs.PriceToTwoDecimalStr(this.GetChangeDecimal(), false);
            }
        }

        // *********************************************************** //
        public string GetItemNumberStr(int ItemIndex)
        {
            // Item number, barcode and description are trimmed; they hold whatever AddItemRecord
            // was given, so a null passed there makes Trim throw here.
            return ItemSaleDetailList[ItemIndex].SaleDet_ItemNumber.Trim();
        }

        // *********************************************************** //
        public string GetItemBarcodeStr(int ItemIndex)
        {
            return ItemSaleDetailList[ItemIndex].SaleDet_ItemBarcode.Trim();
        }

        // *********************************************************** //
        public string GetItemDescriptionStr(int ItemIndex)
        {
            return ItemSaleDetailList[ItemIndex].SaleDet_Description.Trim();
        }

        // *********************************************************** //
        public string GetItemQuantityStr(int ItemIndex)
        {
            return CommonFuncs.QuantityToStr(ItemSaleDetailList[ItemIndex].SaleDet_Quantity);
        }

        // *********************************************************** //
        public decimal GetItemQuantityDecimal(int ItemIndex)
        {
            return ItemSaleDetailList[ItemIndex].SaleDet_Quantity;
        }

        // *********************************************************** //
        public string GetItemUnitPriceStr(int ItemIndex, bool CurrencyFormat, bool IncTax)
        {
            if (IncTax)
            {
                if (CurrencyFormat)
                {
                    // Unit prices use six decimals while totals use two, so unit prices derived
                    // through a tax rate or entered with fractions of a cent stay visible.
                    return CommonFuncs.PriceToSixDecimalStr(ItemSaleDetailList[ItemIndex].SaleDet_UnitPriceInc, true);
                }
                else
                {
                    return CommonFuncs.PriceToSixDecimalStr(ItemSaleDetailList[ItemIndex].SaleDet_UnitPriceInc, false);
                }
            }
            else
            {
                if (CurrencyFormat)
                {
                    return CommonFuncs.PriceToSixDecimalStr(ItemSaleDetailList[ItemIndex].SaleDet_UnitPriceEx, true);
                }
                else
                {
                    return CommonFuncs.PriceToSixDecimalStr(ItemSaleDetailList[ItemIndex].SaleDet_UnitPriceEx, false);
                }
            }
        }

        // *********************************************************** //
        public decimal GetItemUnitPriceDecimal(int ItemIndex, bool IncTax)
        {
            if (IncTax)
            {
                return ItemSaleDetailList[ItemIndex].SaleDet_UnitPriceInc;
            }
            else
            {
                return ItemSaleDetailList[ItemIndex].SaleDet_UnitPriceEx;
            }
        }

        // *********************************************************** //
        public string GetItemDiscountPercentStr(int ItemIndex)
        {
            return CommonFuncs.PercentToStr(ItemSaleDetailList[ItemIndex].SaleDet_DiscountPercent);
        }

        // *********************************************************** //
        public decimal GetItemDiscountPercentDecimal(int ItemIndex)
        {
            return ItemSaleDetailList[ItemIndex].SaleDet_DiscountPercent;
        }

        // *********************************************************** //
        public string GetItemTotalPriceStr(int ItemIndex, bool CurrencyFormat, bool IncTax)
        {
            if (IncTax)
            {
                if (CurrencyFormat)
                {
                    // These are the line totals CalculateItemSaleDetailTotals last stored,
                    // quantity times the discounted unit price.
                    return CommonFuncs.PriceToTwoDecimalStr(ItemSaleDetailList[ItemIndex].SaleDet_TotalInc, true);
                }
                else
                {
                    return CommonFuncs.PriceToTwoDecimalStr(ItemSaleDetailList[ItemIndex].SaleDet_TotalInc, false);
                }
            }
            else
            {
                if (CurrencyFormat)
                {
                    return CommonFuncs.PriceToTwoDecimalStr(ItemSaleDetailList[ItemIndex].SaleDet_TotalEx, true);
                }
                else
                {
                    return CommonFuncs.PriceToTwoDecimalStr(ItemSaleDetailList[ItemIndex].SaleDet_TotalEx, false);
                }
            }
        }

        // *********************************************************** //
        public decimal GetItemTotalPriceDecimal(int ItemIndex, bool IncTax)
        {
            if (IncTax)
            {
                return ItemSaleDetailList[ItemIndex].SaleDet_TotalInc;
            }
            else
            {
                return ItemSaleDetailList[ItemIndex].SaleDet_TotalEx;
            }
        }

        // *********************************************************** //
        public string GetItemJobNumberStr(int ItemIndex)
        {
            // Job number and tax code are returned untrimmed, unlike the item number, barcode and
            // description.
            return ItemSaleDetailList[ItemIndex].SaleDet_JobNumber;
        }

        // *********************************************************** //
        public string GetItemTaxCodeStr(int ItemIndex)
        {
            return ItemSaleDetailList[ItemIndex].SaleDet_TaxCode;
        }

        // *********************************************************** //
        public Guid GetItemUID(int ItemIndex)
        {
            return ItemSaleDetailList[ItemIndex].SaleDet_ItemUID;
        }

        #endregion




        // --------------------------------------------------------------
        public class ItemSaleMasterMemRecord
        {
            /// <summary>
            /// Header fields are public and written directly by SalesTransaction; SaleMast_ID is -1
            /// here and in StartNewTransaction, and no method of this class gives it another value.
            /// </summary>
            public Int32 SaleMast_ID;
            public DateTime SaleMast_DateTime;
            /// <summary>
            /// Holds the Defines.Func value StartNewTransaction casts to int; the constructor
            /// leaves it at 0.
            /// </summary>
            public Int32 SaleMast_FuncType;
            public Guid SaleMast_EmpUID;
            public Guid SaleMast_CustUID;
            public string SaleMast_InvoiceNumber;
            public string SaleMast_CustPONumber;
            public bool SaleMast_IsTaxInclusive;

            /// <summary>
            /// Freight is kept in both forms, and the freight update methods keep them linked
            /// through SaleMast_FreightTaxRate.
            /// </summary>
            public decimal SaleMast_FreightEx;
            public decimal SaleMast_FreightInc;
            public Guid SaleMast_FreightTaxCodeUID;
            public string SaleMast_FreightTaxCode;
            public decimal SaleMast_FreightTaxRate;
            
            /// <summary>
            /// These fields are derived and overwritten by every CalculateItemSaleTotals call, so a
            /// value set directly lasts only until the next recalculation.
            /// </summary>
            public decimal SaleMast_SubTotalEx;
            public decimal SaleMast_SubTotalInc;
            public decimal SaleMast_TotalEx;
            public decimal SaleMast_TotalInc;
            public decimal SaleMast_TotalTax;
            public decimal SaleMast_TotalTendered;
                        
            public bool SaleMast_Deleted;

            // Constructor
            public ItemSaleMasterMemRecord()
            {
                // Strings start as empty rather than null, so a record that was never filled in
                // can still be trimmed or concatenated.
                SaleMast_ID = -1;
                SaleMast_DateTime = DateTime.Now;
                SaleMast_EmpUID = Guid.Empty;
                SaleMast_CustUID = Guid.Empty;
                SaleMast_InvoiceNumber = "";
                SaleMast_CustPONumber = "";
                SaleMast_IsTaxInclusive = false;

                SaleMast_FreightEx = 0;
                SaleMast_FreightInc = 0;
                SaleMast_FreightTaxCodeUID = Guid.Empty;
                SaleMast_FreightTaxCode = "";
                SaleMast_FreightTaxRate = 0;
                
                SaleMast_SubTotalEx = 0;
                SaleMast_SubTotalInc = 0;
                SaleMast_TotalEx = 0;
                SaleMast_TotalInc = 0;
                SaleMast_TotalTax = 0;
                SaleMast_TotalTendered = 0;

                SaleMast_Deleted = false;
            }
        }

        // --------------------------------------------------------------
        public class ItemSaleDetailMemRecord
        {
            /// <summary>
            /// SaleDet_ID and SaleDet_LineNb start at -1; FinaliseTransactionDetails is the only
            /// method here that replaces SaleDet_LineNb.
            /// </summary>
            public int SaleDet_ID;
            public int SaleDet_MastID;
            public int SaleDet_LineNb;
            public Guid SaleDet_ItemUID;
            public string SaleDet_ItemNumber;
            public string SaleDet_ItemBarcode;
            public decimal SaleDet_Quantity;
            public decimal SaleDet_UnitPriceEx;
            public decimal SaleDet_UnitPriceInc;
            public decimal SaleDet_DiscountPercent;

            /// <summary>
            /// Derived line totals, written only by CalculateItemSaleDetailTotals from quantity,
            /// unit prices and discount.
            /// </summary>
            public decimal SaleDet_TotalEx;
            public decimal SaleDet_TotalInc;
            public Guid SaleDet_JobUID;
            public string SaleDet_JobNumber;
            public Guid SaleDet_TaxCodeUID;
            public string SaleDet_TaxCode;
            public decimal SaleDet_TaxRate;
            public string SaleDet_Description;
            public bool SaleDet_Deleted;

            // Constructor
            public ItemSaleDetailMemRecord()
            {
                SaleDet_ID = -1;
                SaleDet_MastID = -1;
                SaleDet_LineNb = -1;
                SaleDet_ItemUID = Guid.Empty;
                SaleDet_ItemNumber = "";
                SaleDet_ItemBarcode = "";
                SaleDet_Quantity = 0;
                SaleDet_UnitPriceEx = 0;
                SaleDet_UnitPriceInc = 0;
                SaleDet_DiscountPercent = 0;

                SaleDet_TotalEx = 0;
                SaleDet_TotalInc = 0;
                SaleDet_JobUID = Guid.Empty;
                SaleDet_JobNumber = "";
                SaleDet_TaxCodeUID = Guid.Empty;
                SaleDet_TaxCode = "";
                SaleDet_TaxRate = 0;
                SaleDet_Description = "";
                SaleDet_Deleted = false;
            }
        }

        // --------------------------------------------------------------
        public class CustomerPaymentMemRecord
        {
            public int CustPay_ID;
            public int CustPay_SaleMastID;
            /// <summary>
            /// Starts at -1 here, AddOrUpdateMOPRecord sets 0, and FinaliseTransactionDetails
            /// assigns the final number counting from 1.
            /// </summary>
            public int CustPay_LineNb;
            public Guid CustPay_AccountUID;
            public Guid CustPay_CustUID;
            public string CustPay_ReceiptNumber;
            public DateTime CustPay_DateTime;
            /// <summary>
            /// Summed into SaleMast_TotalTendered, while CustPay_PaymentMethod is the name every
            /// payment lookup matches on.
            /// </summary>
            public decimal CustPay_AmountReceived;
            public string CustPay_PaymentMethod;
            public bool CustPay_Deleted;

            // Constructor
            public CustomerPaymentMemRecord()
            {
                CustPay_ID = -1;
                CustPay_SaleMastID = -1;
                CustPay_LineNb = -1;
                CustPay_AccountUID = Guid.Empty;
                CustPay_CustUID = Guid.Empty;
                CustPay_ReceiptNumber = "";
                CustPay_DateTime = DateTime.Now;
                CustPay_AmountReceived = 0;
                CustPay_PaymentMethod = "";
                CustPay_Deleted = false;
            }
        }
    }
}
