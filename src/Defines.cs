using System;

/// <summary>
/// The program's shared enums. Func values 1 and 2 are stored as SaleMast_FuncType, which the
/// sales code reads as 1 invoice and 2 order.
/// </summary>
public static class Defines
{
    public enum Func
    {
        ItemSalesInvoice = 1,
        ItemSalesOrder = 2,
        Stocktake,
        Labels,
        AdjustInventory,
        ReceiveItems
    }

    /// <summary>
    /// In the order of FormOptions' Secondary Search combo, whose index is saved.
    /// </summary>
    public enum SecondarySearchField
    {
        None,
        CustomField1,
        CustomField2,
        CustomField3,
        ItemNumber,
        SupplierItemNumber,
        Name,
        BarcodeOnly
    }

    /// <summary>
    /// In the order of FormOptions' First Column combo, whose index is saved.
    /// </summary>
    public enum SalesItemFirstColDisplay
    {
        Description,
        ItemNumber,
        Barcode
    }

    public enum SalesTxnMenuOption
    {
        None,
        ChangeQty,
        ChangePrice,
        ChangeDiscount,
        ChangeTotal,
        ChangeJob,
        ChangeTaxCode,
        DeleteItem
    }

    public enum SalesTxnFreightMenuOption
    {
        None,
        ChangePrice,
        ChangeTaxCode
    }

    public static string GetFirstColDisplayName(SalesItemFirstColDisplay FirstColDisplay)
    {
        switch (FirstColDisplay)
        {
            case SalesItemFirstColDisplay.ItemNumber:
                return "Item Number";
            case SalesItemFirstColDisplay.Barcode:
                return "Barcode";
            default:
                return "Description";
        }
    }
}
