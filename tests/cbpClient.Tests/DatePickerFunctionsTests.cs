using System;
using System.Windows.Forms;
using mitaVio;
using Umbrae.Windows.Forms;
using Xunit;

namespace cbpClient.Tests
{
	// The search bar's date pickers as MainForm3 and the data-entry form set them up and read them back.
	public class DatePickerFunctionsTests
	{
		[Fact]
		public void SetupCtl_ThenPickADate_GetDateAndGetDateTimeReadItBack()
		{
			Form form = new Form();
			DateTimeSlicker ctl = new DateTimeSlicker();
			form.Controls.Add(ctl);
			try
			{
				form.Show();
				// A real date passed with true shows the checkbox and ticks it.
				DatePickerFunctions.SetupCtl(ctl, new DateTime(2009, 5, 7, 16, 10, 4), true);
				Assert.True(ctl.ShowCheckBox);
				Assert.True(ctl.Checked);

				ctl.Value = new DateTime(2010, 3, 15, 14, 30, 0);

				// GetDate drops the time of day, while GetDateTime keeps it.
				Assert.Equal(new DateTime(2010, 3, 15), DatePickerFunctions.GetDate(ctl));
				Assert.Equal(new DateTime(2010, 3, 15, 14, 30, 0), DatePickerFunctions.GetDateTime(ctl));
			}
			finally
			{
				// Closed in finally so a failed assertion does not leave the window open.
				form.Close();
			}
		}

		[Fact]
		public void SetupCtl_NoDate_LeavesThePickerUnchecked()
		{
			DateTimeSlicker ctl = new DateTimeSlicker();
			// DateTime.MinValue stands for no date, so the box stays unticked.
			DatePickerFunctions.SetupCtl(ctl, DateTime.MinValue, true);
			Assert.False(ctl.Checked);
		}
	}
}
