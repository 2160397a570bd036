/*
 * Covers saving and reloading settings, day counting and refusal of licence keys. The tests share
 * the static AppSettings. The first test wraps its work in TestFiles, so Save and Load use a
 * temporary copy of the config and a database of their own.
 */
using System;
using garreBex;
using mitaVio;
using ralbeMex;
using Xunit;

namespace cbpClient.Tests
{
	public class SettingsTests
	{
		[Fact]
		public void ChangedSettings_SurviveSaveAndLoad()
		{
			using (new TestFiles())
			{
				AppSettings.Load();
				Assert.Equal("Tahoma", AppSettings.App_Grid_FontName);

				AppSettings.App_Grid_FontName = "Verdana";
				AppSettings.Form_Main_Width = 1024;
				AppSettings.App_MyStats_WinLoss_ROI = false;
				AppSettings.Last_GameType = GameType.SitAndGo;
				AppSettings.Last_Tournament_BuyIn_Amount = 12.5;
				AppSettings.Save();

				// Every value is changed in memory first, so the asserts below pass only if Load
				// reads back what Save wrote.
				AppSettings.App_Grid_FontName = "Arial";
				AppSettings.Form_Main_Width = 1;
				AppSettings.App_MyStats_WinLoss_ROI = true;
				AppSettings.Last_GameType = GameType.Null;
				AppSettings.Last_Tournament_BuyIn_Amount = 0;
				AppSettings.Load();

				Assert.Equal("Verdana", AppSettings.App_Grid_FontName);
				Assert.Equal(1024, AppSettings.Form_Main_Width);
				Assert.False(AppSettings.App_MyStats_WinLoss_ROI);
				Assert.Equal(GameType.SitAndGo, AppSettings.Last_GameType);
				Assert.Equal(12.5, AppSettings.Last_Tournament_BuyIn_Amount);

				// Sets the static values again, because AppSettings outlives this test.
				AppSettings.App_Grid_FontName = "Tahoma";
				AppSettings.Form_Main_Width = 800;
				AppSettings.App_MyStats_WinLoss_ROI = true;
				AppSettings.Last_GameType = GameType.Ring;
				AppSettings.Last_Tournament_BuyIn_Amount = 0;
			}
		}

		[Fact]
		public void DateDiff_CountsTheDaysSinceTheDemoStarted()
		{
			// AppDatabaseOptions: DaysRemaining = 7 - DateDiff("D", DateTime.Now, DateOfDemo)
			DateTime now = new DateTime(2009, 1, 3, 0, 10, 0);
			// From 23:50 two calendar days back to 00:10 is just over one day elapsed, yet the
			// result is 2. So "D" counts midnights crossed, not whole days elapsed.
			Assert.Equal(2, (int)DateFunctions.DateDiff("D", now, new DateTime(2009, 1, 1, 23, 50, 0)));
			Assert.Equal(0, (int)DateFunctions.DateDiff("D", now, now.AddMinutes(-5)));
			// A later second date gives a negative count.
			Assert.Equal(-1, (int)DateFunctions.DateDiff("D", now, now.AddDays(1)));
		}

		[Fact]
		public void ResolveLicenceKey_RefusesAKeyWithThePlaceholderSecret()
		{
			// AppDatabaseOptions.PASSPHRASE holds the placeholder "YOUR_PASSPHRASE"
			Exception e = Assert.ThrowsAny<Exception>(() => AppLicenceKey.ResolveLicenceKey("QUJDREVGR0g=", "YOUR_PASSPHRASE"));
			Assert.StartsWith("AppLicenceKey_Load Failed", e.Message);
			Assert.ThrowsAny<Exception>(() => AppLicenceKey.CreateLicenceKey("1", "2", "1234567", DateTime.Now, 2030, "YOUR_PASSPHRASE"));
		}
	}
}
