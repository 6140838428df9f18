/*
 * General helpers for number formatting, file deletion with optional warning dialogs, a file
 * timestamp shifted by the local UTC offset, and memory figures from the native GlobalMemoryStatus
 * call. Others check and convert strings holding numbers, barcodes and GUIDs. The helpers keep no
 * state between calls. DeleteFiles expands a wildcard and passes each match to DeleteOneFile.
 * ConvertPosToNegOrViceVersa and ManipulateBarcode both rely on IsStringNumeric to decide whether
 * a string parses as a double.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Data.SqlServerCe;
using System.Runtime.InteropServices;

public static class GenFuncs
{
    [DllImport("coredll.dll")]
    private static extern int GlobalMemoryStatus(ref MEMORYSTATUS lpBuffer);
    /// <summary>
    /// Filled by the native call through a reference, so the fields must keep this order and width
    /// to line up with the native structure.
    /// </summary>
    public struct MEMORYSTATUS
    {
      public uint dwLength;
      public uint dwMemoryLoad;
      public uint dwTotalPhys;
      public uint dwAvailPhys;
      public uint dwTotalPageFile;
      public uint dwAvailPageFile;
      public uint dwTotalVirtual;
      public uint dwAvailVirtual;
    }

    /// <summary>
    /// Uses the current culture's currency format, so 3.5 becomes "$3.50" under en-US.
    /// </summary>
    public static string FormatAsPrice(double InPrice)
    {
        //Returns price which is has 2 decimal places
        return InPrice.ToString("c2");
    }

    /// <summary>
    /// Fixed-point with three decimals in the current culture, so 2.5 gives "2.500".
    /// </summary>
    public static string FormatAsQuantity(double InQuantity)
    {
        //Returns quantity with 3 decimal places
        return String.Format("{0:f3}", InQuantity);
    }
    public static bool DeleteOneFile(string PathAndFileName, bool WarnIfDoesntExist, bool WarnIfDeleteFails)
    {
        FileInfo ff;

        // A missing file returns false without throwing; a dialog appears only when
        // WarnIfDoesntExist is set.
        if (!File.Exists(PathAndFileName))
        {
            if (WarnIfDoesntExist)
            {
                MessageBox.Show("Failed to delete " + PathAndFileName + " File does not exist", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
            return false;
        }
        try
        {
            ff = new FileInfo(PathAndFileName);
            ff.Delete();
            return true;
        }
        catch
        {
            if (WarnIfDeleteFails)
            {
                MessageBox.Show("Failed to delete " + PathAndFileName, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
            return false;
        }   
    }
    /// <summary>
    /// Shifts the file's local last-write time back by the current UTC offset, giving a UTC value:
    /// at UTC+2, a 14:00 local time comes back as 12:00. A missing file gives DateTime.MinValue.
    /// </summary>
    public static System.DateTime GetExplorerFileDate(string Filename)
    {

        System.DateTime LocalTimeNow = System.DateTime.Now;
        System.DateTime UniversalTimeNow = LocalTimeNow.ToUniversalTime();
        System.TimeSpan Differential = LocalTimeNow - UniversalTimeNow;

        if (System.IO.File.Exists(Filename))
        {
            System.IO.FileSystemInfo f = new System.IO.FileInfo(Filename);
            return f.LastWriteTime - Differential;
        }
        return System.DateTime.MinValue;
    }
    /// <summary>
    /// Returns true only if every matched file was deleted; a failure on one file does not stop the
    /// remaining files from being tried.
    /// </summary>
    public static bool DeleteFiles(string PathAndFileName, bool WarnIfDoesntExist, bool WarnIfDeleteFails)
    {
        bool Result;

        Result = true;
        
        if(PathAndFileName.IndexOf("*") != -1)
        {
            //Contains a wildcard
            int SlashLoc;

            SlashLoc = PathAndFileName.LastIndexOf("\\");
            string JustPath;
            string JustFile;

            // Splits at the last backslash. For \Temp\*.txt, SlashLoc is 5, JustPath is \Temp\
            // (six characters) and JustFile is *.txt. With no backslash, SlashLoc is -1, JustPath
            // is empty and the whole string becomes the pattern.
            JustPath = PathAndFileName.Substring(0, SlashLoc + 1);
            JustFile = PathAndFileName.Substring(SlashLoc + 1, PathAndFileName.Length - JustPath.Length);
            string[] FileList;

            // A missing folder, or none given, holds no match either.
            if(!Directory.Exists(JustPath))
            {
                return true;
            }
            FileList = Directory.GetFiles(JustPath, JustFile);
            if(FileList.Length == 0)
            {
                return true;
            }

            for(int i = 0; i < FileList.Length; i++)
            {
                if(!DeleteOneFile(FileList[i], WarnIfDoesntExist, WarnIfDeleteFails))
                {
                    Result = false;
                }
            }
            return Result;
        }
        else
        {
            return DeleteOneFile(PathAndFileName, WarnIfDoesntExist, WarnIfDeleteFails);  
        }
       
    }
    public static void GetGlobalMemoryStatus(ref uint dwTotal, ref uint dwAvail, 
                                             ref uint dwProcTotal, ref uint dwProcAvail)
    {
      // Copies the physical-memory and process virtual-memory figures, in bytes, out of the
      // structure the native call fills.
      MEMORYSTATUS memstat = new MEMORYSTATUS();
      GlobalMemoryStatus(ref memstat); 
    
      dwTotal = memstat.dwTotalPhys;
      dwAvail = memstat.dwAvailPhys;
      dwProcTotal = memstat.dwTotalVirtual;
      dwProcAvail = memstat.dwAvailVirtual;

    }
    public static void ShowMemInfo()
    {
        uint dwAvail = 0, dwTotal = 0, dwProcTotal = 0, dwProcAvail = 0;
        GetGlobalMemoryStatus(ref dwTotal, ref dwAvail, ref dwProcTotal, ref dwProcAvail);
        // Converts bytes to megabytes. With 64 MB total (67108864 bytes) and 16 MB available,
        // Total is 64, Used is 48 and Prcnt is 75, truncated toward zero.
        float Total = dwTotal / (1024.0f * 1024.0f);
        float Used = Total - ((float)(dwAvail) / (1024 * 1024));
        int Prcnt = (int)((Used / Total) * 100.0);

        System.Text.StringBuilder mesg = new System.Text.StringBuilder();


          mesg.Append("\n Total RAM : " + dwTotal.ToString());
          mesg.Append("\n Avail RAM : " + dwAvail.ToString());
          mesg.Append("\n ProcTotRAM: " + dwProcTotal.ToString());
          mesg.Append("\n ProcAvlRAM: " + dwProcAvail.ToString());
          mesg.Append("\n Tot MB    : " + Total.ToString());
          mesg.Append("\n Used MB   : " + Used.ToString());
          mesg.Append("\n Prcnt Used: " + Prcnt.ToString());
          MessageBox.Show(mesg.ToString());
          mesg.Remove(0, mesg.Length);
    }

    /// <summary>
    /// Any exception from double.Parse, including one for a null input, yields false; parsing
    /// follows the current culture.
    /// </summary>
    public static bool IsStringNumeric(string InStr)
    {
        try
        {
            double.Parse(InStr);
            return true;
        }
        catch
        {
            return false;
        }
    }

    public static string ConvertPosToNegOrViceVersa(string InStr)
    {
        if (InStr.Length == 0)
        {
            return InStr;
        }
        if (!IsStringNumeric(InStr))
        {
            return InStr;
        }

        double MyDbl;
        MyDbl = Convert.ToDouble(InStr);

        // Parses and negates, so "12.5" becomes "-12.5"; empty or non-numeric text is returned
        // unchanged.
        MyDbl = MyDbl * -1.0;
        return MyDbl.ToString();

    }
    public static string ManipulateBarcode(string BarcodeIn, string BarcodeTypeIn, bool StripLeadingZeros)
    {
        //Actions that are done to manipulate the barcode from the barcode scanner into something useful
        //usually based on the barcode type.  Most things all processing and recording would depend upon
        //this function. (i.e. Strip Leading Zeros on data entered)

        BarcodeIn = BarcodeIn.Trim();
        // Only text that parses as a number loses its leading zeros: "000123" becomes "123",
        // "0000" becomes an empty string, and "0A12" is left as it is.
        if(StripLeadingZeros && IsStringNumeric(BarcodeIn))
        {

            BarcodeIn = BarcodeIn.TrimStart(new Char[] { '0' });
        
        }

        return BarcodeIn;

    }

    public static Boolean TryStrToGuid(String s, out Guid value)
    { 
        // Only a FormatException becomes false with Guid.Empty; any other exception from the Guid
        // constructor propagates to the caller.
        try
        {
            value = new Guid(s);
            return true;
        }
        catch (FormatException)
        {
            value = Guid.Empty;
            return false;
        }
    }
}
