using System;

/// <summary>
/// Tax, discount and display helpers for the sales code. Rates and discounts are percents.
/// </summary>
public static class CommonFuncs
{
    public static decimal AddTax(decimal Price, decimal TaxRate)
    {
        // Example: 100.00 at 10% gives 110.00.
        return Price * (1m + TaxRate / 100m);
    }

    public static decimal RemoveTax(decimal Price, decimal TaxRate)
    {
        // Example: 110.00 at 10% gives 100.00.
        return Price / (1m + TaxRate / 100m);
    }

    public static decimal ApplyDiscount(decimal Price, decimal DiscountPercent)
    {
        // Example: 10.00 less 10% gives 9.00.
        return Price * (1m - DiscountPercent / 100m);
    }

    /// <summary>
    /// The discount percent that turns GrossTotal into NewTotal. Example: 100.00 to 90.00 gives
    /// 10. A zero gross total throws DivideByZeroException.
    /// </summary>
    public static decimal CalculateDiscount(decimal GrossTotal, decimal NewTotal)
    {
        return (1m - NewTotal / GrossTotal) * 100m;
    }

    public static string QuantityToStr(decimal Quantity)
    {
        return Quantity.ToString("f3");
    }

    public static string PriceToTwoDecimalStr(decimal Price, bool CurrencyFormat)
    {
        return CurrencyFormat ? Price.ToString("c2") : Price.ToString("f2");
    }

    public static string PriceToSixDecimalStr(decimal Price, bool CurrencyFormat)
    {
        return CurrencyFormat ? Price.ToString("c6") : Price.ToString("f6");
    }

    public static string PercentToStr(decimal Percent)
    {
        return Percent.ToString("f2") + "%";
    }
}
