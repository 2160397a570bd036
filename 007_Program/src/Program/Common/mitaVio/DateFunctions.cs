using System;

namespace mitaVio
{
	#region DateFunctions class

	/// <summary>
	/// DateFunctions class.
	/// </summary>
	public class DateFunctions
	{
		public DateFunctions()
		{
		}

		// the date as text, in the short date format of the user
		public static string GetDateString(DateTime date)
		{
			if (date == DateTime.MinValue)
				return string.Empty;
			return date.ToShortDateString();
		}

		// the time from date2 to date1 (date1 - date2) in whole units of the interval:
		// "D" days (calendar days), "H" hours, "N" minutes, "S" seconds, "W" weeks, "M" months, "Y" years
		public static long DateDiff(string interval, DateTime date1, DateTime date2)
		{
			TimeSpan span = date1 - date2;

			switch (interval.ToUpper())
			{
				case "D":
					return (long)(date1.Date - date2.Date).TotalDays;
				case "H":
					return (long)span.TotalHours;
				case "N":
					return (long)span.TotalMinutes;
				case "S":
					return (long)span.TotalSeconds;
				case "W":
					return (long)(date1.Date - date2.Date).TotalDays / 7;
				case "M":
					return (date1.Year - date2.Year) * 12 + date1.Month - date2.Month;
				case "Y":
				case "YYYY":
					return date1.Year - date2.Year;
				default:
					throw new ArgumentException("DateDiff - unknown interval '" + interval + "'");
			}
		}

	}

	#endregion
}
