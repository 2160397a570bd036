using System;
using Umbrae.Windows.Forms;

namespace mitaVio
{
	/// <summary>
	/// DatePickerFunctions class.
	/// </summary>
	public class DatePickerFunctions
	{
		public DatePickerFunctions()
		{
		}

		#region setup

		/// <summary>
		/// SetupCtl
		/// </summary>
		/// <param name="ctl"></param>
		/// <param name="value">DateTime.MinValue = no date</param>
		public static void SetupCtl(DateTimeSlicker ctl, DateTime value)
		{
			if (value==DateTime.MinValue)
			{
				ctl.Value=DateTime.Now;
				ctl.Checked=false;
			}
			else
			{
				ctl.Value=value;
				ctl.Checked=true;
			}
		}

		/// <summary>
		/// SetupCtl
		/// </summary>
		/// <param name="ctl"></param>
		/// <param name="value">DateTime.MinValue = no date</param>
		/// <param name="showCheckBox"></param>
		public static void SetupCtl(DateTimeSlicker ctl, DateTime value, bool showCheckBox)
		{
			ctl.ShowCheckBox=showCheckBox;
			SetupCtl(ctl, value);
		}
		#endregion

		#region read

		/// <summary>
		/// GetDate
		/// </summary>
		/// <param name="ctl"></param>
		public static DateTime GetDate(DateTimeSlicker ctl)
		{
			return ctl.Value.Date;
		}

		/// <summary>
		/// GetDateTime
		/// </summary>
		/// <param name="ctl"></param>
		public static DateTime GetDateTime(DateTimeSlicker ctl)
		{
			return ctl.Value;
		}
		#endregion
	}
}
