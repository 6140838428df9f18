using System;
using System.Collections.Generic;

/// <summary>
/// The lines of one receipt for the 48-character Bluetooth receipt printer, sent with
/// BLBTPrinterMDA.SendList.
/// </summary>
public class Receipt
{
    public const int ReceiptWidth = 48;
    // The printer's escape codes for bold print on and off (ESC E n).
    private const string BoldOn = "\x1B\x45\x01";
    private const string BoldOff = "\x1B\x45\x00";

    public List<string> ReceiptStringList = new List<string>();

    public void Clear()
    {
        ReceiptStringList.Clear();
    }

    public void Add(string Line)
    {
        ReceiptStringList.Add(Line);
    }

    public void AddCBMBoldText(string Line)
    {
        ReceiptStringList.Add(BoldOn + Line + BoldOff);
    }

    public void AddLine()
    {
        ReceiptStringList.Add(new string('-', ReceiptWidth));
    }
}
