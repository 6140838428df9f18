/*
 * Converts between DateTime and the native SYSTEMTIME layout, formats dates and times as fixed
 * day-first strings, checks and reshapes digit-only DDMMYYYY and HHMM entries, and sets the device
 * clock. Raw entries are meant to be checked by the Validate methods, turned into slash and colon
 * forms by DDMMYYYYToDateStr and HHMMToTimeStr, then passed to SetLocalTimeFromStrings, which
 * reads fields at fixed offsets of those forms and hands a SYSTEMTIME to the native SetLocalTime.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Globalization;

public class DateTimeFuncs
{
	/// <summary>
	/// Field order and sizes must stay as declared: the struct is passed by reference to native
	/// code, which reads eight consecutive 16-bit values.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct SYSTEMTIME
	{
		public ushort wYear;
		public ushort wMonth;
		public ushort wDayOfWeek;
		public ushort wDay;
		public ushort wHour;
		public ushort wMinute;
		public ushort wSecond;
		public ushort wMilliseconds;

		/// <summary>
		/// Assigns values from a DateTime
		/// </summary>
		/// <param name="time">The DateTime value used to get the date and time information.</param>
		public void FromDateTime(DateTime time)
		{
			wYear = (ushort)time.Year;
			wMonth = (ushort)time.Month;
			// DayOfWeek numbers Sunday as 0; ToDateTime ignores this field.
			wDayOfWeek = (ushort)time.DayOfWeek;
			wDay = (ushort)time.Day;
			wHour = (ushort)time.Hour;
			wMinute = (ushort)time.Minute;
			wSecond = (ushort)time.Second;
			wMilliseconds = (ushort)time.Millisecond;
		}

		/// <summary>
		/// Converts the structure to a DateTime value
		/// </summary>
		public DateTime ToDateTime()
		{
			// A default struct has zero month and day, so this constructor throws unless the
			// fields were set first.
			return new DateTime(wYear, wMonth, wDay, wHour, wMinute, wSecond, wMilliseconds);
		}

		/// <summary>
		/// Converts a structure to a DateTime value
		/// </summary>
		/// <param name="time">A date and time value.</param>
		public static DateTime ToDateTime(SYSTEMTIME time)
		{
			return time.ToDateTime();
		}

	}

	[DllImport("Coredll.dll")]
	public static extern bool SetLocalTime(ref SYSTEMTIME Time);

	public static string GetDateTimeStr(DateTime ThisDateTime)
	{
		// Example: 02/07/09 09:25:00
        CultureInfo MyProvider = new System.Globalization.CultureInfo("en-AU");	
        MyProvider.DateTimeFormat.ShortDatePattern = "dd/MM/yy";
		MyProvider.DateTimeFormat.DateSeparator = "/";
		MyProvider.DateTimeFormat.ShortTimePattern = "HH:mm:ss";
		MyProvider.DateTimeFormat.TimeSeparator = ":";
        // The custom format string decides the output; its '/' and ':' are replaced by the
        // provider's separators, which are set above so the result stays fixed, e.g. 2 July 2009
        // 09:25 gives 02/07/09 09:25:00.
        return ThisDateTime.ToString("dd/MM/yy HH:mm:ss", MyProvider);
	}

	public static string GetTimeStr(DateTime ThisDateTime)
	{
		// Example: 09:25
		CultureInfo MyProvider = new CultureInfo("en-AU");
		MyProvider.DateTimeFormat.ShortTimePattern = "HH:mm";
		MyProvider.DateTimeFormat.TimeSeparator = ":";
		return ThisDateTime.ToString("HH:mm", MyProvider);
	}

	public static string GetDateStr(DateTime ThisDateTime)
	{
		// Example: 01/02/2008
		CultureInfo MyProvider = new CultureInfo("en-AU");
		MyProvider.DateTimeFormat.ShortDatePattern = "dd/MM/yyyy";
		MyProvider.DateTimeFormat.DateSeparator = "/";
		return ThisDateTime.ToString("dd/MM/yyyy", MyProvider);
	}

	public static string DDMMYYYYToDateStr(string DDMMYYYYDateString)
	{
		// Expects at least eight characters: shorter input throws from Substring and extra
		// characters are dropped. Example: 01022008 gives 01/02/2008.
		return DDMMYYYYDateString.Substring(0, 2) + "/" + 
				DDMMYYYYDateString.Substring(2, 2) + "/" + 
				DDMMYYYYDateString.Substring(4, 4);
	}

	public static Boolean ValidateDDMMYYYYDateString(string DDMMYYYYDateString)
	{
		try
		{
			UInt16 dd = Convert.ToUInt16(DDMMYYYYDateString.Substring(0, 2));
			UInt16 mm = Convert.ToUInt16(DDMMYYYYDateString.Substring(2, 2));
			UInt16 yyyy = Convert.ToUInt16(DDMMYYYYDateString.Substring(4, 4));

			// Any Substring or parse failure lands in the catch and returns false. Example:
			// 29022001 passes the year and month checks, but DaysInMonth(2001, 2) is 28, so day 29
			// is rejected.
			if ((yyyy < 2000) || (yyyy > 2100)) return false;
			if ((mm < 1) || (mm > 12)) return false;
			if ((dd < 1) || (dd > DateTime.DaysInMonth(yyyy, mm))) return false;

			return true;
		}
		catch
		{
			return false;
		}

	}

	public static string HHMMToTimeStr(string HHMMTimeString)
	{
		return HHMMTimeString.Substring(0, 2) + ":" + HHMMTimeString.Substring(2, 2);
	}

	public static Boolean ValidateHHMMTimeString(string HHMMTimeString)
	{
		try
		{
			UInt16 HH = Convert.ToUInt16(HHMMTimeString.Substring(0, 2));
			UInt16 MM = Convert.ToUInt16(HHMMTimeString.Substring(2, 2));

			if ((HH < 0) || (HH > 23)) return false;
			if ((MM < 0) || (MM > 59)) return false;

			return true;
		}
		catch
		{
			return false;
		}
	}

	public static Boolean SetLocalTimeFromStrings(string DateStr, string TimeStr)
	{
		try
		{
			// Offsets 0, 3 and 6 of DateStr and 0 and 3 of TimeStr fit the dd/MM/yyyy and HH:mm
			// forms built above; seconds are set to 0, and an impossible date throws into the
			// catch.
			DateTime newtime = new DateTime (
				Convert.ToUInt16(DateStr.Substring(6,4)),
				Convert.ToUInt16(DateStr.Substring(3,2)),
				Convert.ToUInt16(DateStr.Substring(0,2)),
				Convert.ToUInt16(TimeStr.Substring(0,2)),
				Convert.ToUInt16(TimeStr.Substring(3,2)),
				0);

			SYSTEMTIME st = new SYSTEMTIME();
			st.FromDateTime(newtime);

			return SetLocalTime(ref st);
		}
		catch
		{
			return false;
		}
	}
    

}
