/*
 * Checks the cbpApplication service facades against a real database file. Each test works inside
 * its own TestFiles scope, which starts without a database until the first service call creates it
 * from the script. The tests create, read, update, list and delete venues, games, expense
 * categories, campaigns and bank rolls, and check their name and code uniqueness. They also cover
 * option upserts, consecutive id allocation and licence validation on a new database. NewVenue and
 * NewGame build unsaved entities with fixed values for the tests to store or compare.
 */
using System;
using System.IO;
using cbpApplication;
using garreBex;
using ralbeMex;
using Xunit;

namespace cbpClient.Tests
{
	/// <summary>
	/// The data layer through the cbpApplication facades, each test on a new database of its own.
	/// </summary>
	public class DatabaseTests
	{
		static Venue NewVenue(string code, string name)
		{
			Venue venue = new Venue();
			venue.Code = code;
			venue.Name = name;
			venue.CreatedDate = new DateTime(2009, 3, 1, 14, 30, 0);
			venue.Notes = "by the sea";
			return venue;
		}

		static Game NewGame(string code, string name, GameType type)
		{
			Game game = new Game();
			game.Code = code;
			game.Abbreviation = code;
			// ShortName is the name's first four characters, so "Sit and Go Turbo" and "Sit and
			// more" share "Sit ", which the short-name check relies on. Names shorter than four
			// characters would throw.
			game.ShortName = name.Substring(0, 4);
			game.Name = name;
			game.Type = type;
			game.CreatedDate = new DateTime(2009, 3, 1);
			return game;
		}

		[Fact]
		public void StartupDatabaseTest_CreatesTheDatabaseFromTheScript()
		{
			using (new TestFiles())
			{
				Assert.False(File.Exists(AppSettings.Database_FileName));
				// The first service call creates the file, and a count above zero shows that the
				// script seeds rows.
				Assert.True(TestServices.GetCount() > 0);
				Assert.True(File.Exists(AppSettings.Database_FileName));
				Assert.Equal("My Campaign", CampaignServices.Read(AppSettings.App_CampaignCtx).Name);
				TestServices.Update();
			}
		}

		[Fact]
		public void CampaignsAndBankRolls_CreateListAndRefuseADuplicateName()
		{
			using (new TestFiles())
			{
				BankRoll bankRoll = new BankRoll();
				bankRoll.Code = "HOL";
				bankRoll.Name = "Holiday";
				int bankRollId = BankRollServices.Create(bankRoll);
				// Id 0 stands for a new record, so the name Holiday collides. Passing the saved
				// record itself returns true, because its own name is not counted against it.
				Assert.False(BankRollServices.CheckUniqueName(0, "Holiday"));
				Assert.True(BankRollServices.CheckUniqueName(bankRoll));

				Campaign campaign = new Campaign();
				campaign.Code = "LV";
				campaign.Name = "Las Vegas";
				campaign.BankRoll.Id = bankRollId;
				int id = CampaignServices.Create(campaign);
				Assert.Equal(bankRollId, CampaignServices.Read(id).BankRoll.Id);
				// The lists come back in name order: Las Vegas before My Campaign here, and Food
				// before Travel and hotel below, even though Food was created later.
				Assert.Equal(new[] { "Las Vegas", "My Campaign" }, CampaignServices.ReadAll().Items.ConvertAll(c => c.Name).ToArray());
				Assert.False(CampaignServices.CheckUniqueName(0, "Las Vegas"));
				Assert.True(CampaignServices.CheckUniqueName(campaign));
			}
		}

		[Fact]
		public void Venues_CreateReadUpdateListDelete_AndRefuseADuplicateNameOrCode()
		{
			using (new TestFiles())
			{
				int id = VenueServices.Create(NewVenue("CRN", "Crown"));
				VenueServices.Create(NewVenue("STR", "Star"));

				Venue venue = VenueServices.Read(id);
				Assert.Equal("Crown", venue.Name);
				Assert.Equal("CRN", VenueServices.ReadCode(id));
				Assert.Equal(new DateTime(2009, 3, 1, 14, 30, 0), venue.CreatedDate);

				venue.Name = "Crown Casino";
				VenueServices.Update(venue);
				Assert.Equal("Crown Casino", VenueServices.ReadName(id));
				Assert.Equal(new[] { "Crown Casino", "Star" }, VenueServices.ReadAll().Items.ConvertAll(v => v.Name).ToArray());

				Assert.False(VenueServices.CheckUniqueName(NewVenue("NEW", "Star")));
				Assert.False(VenueServices.CheckUniqueCode(NewVenue("STR", "Other")));
				Assert.True(VenueServices.CheckUniqueName(venue));
				Assert.True(VenueServices.CheckUniqueCode(NewVenue("NEW", "Other")));

				VenueServices.Delete(venue);
				Assert.Equal(1, VenueServices.GetCount());
			}
		}

		[Fact]
		public void Games_CreateReadUpdateListDelete_AndRefuseDuplicates()
		{
			using (new TestFiles())
			{
				Game ring = NewGame("NLH", "No Limit Holdem", GameType.Ring);
				ring.IconId = 7;
				int id = GameServices.Create(ring);
				GameServices.Create(NewGame("SNG", "Sit and Go Turbo", GameType.SitAndGo));

				Game game = GameServices.Read(id);
				Assert.Equal(GameType.Ring, game.Type);
				Assert.Equal(7, GameServices.ReadIconId(id));

				game.Name = "No Limit Texas Holdem";
				// Changing the type from Ring to Table moves the game between the per-type lists,
				// leaving the Ring list empty.
				game.Type = GameType.Table;
				GameServices.Update(game);
				Assert.Equal("No Limit Texas Holdem", GameServices.Read(id).Name);
				Assert.Equal(id, GameServices.ReadAll(GameType.Table).Items[0].Id);
				Assert.Empty(GameServices.ReadAll(GameType.Ring).Items);
				Assert.Equal(2, GameServices.ReadAll().Items.Count);

				// UpdateActiveFlag alone is enough for ReadAll(true) to return it, while
				// ReadAll(false) returns the other game.
				game.ActiveFlag = true;
				GameServices.UpdateActiveFlag(game);
				Assert.Equal(id, GameServices.ReadAll(true).Items[0].Id);
				Assert.Single(GameServices.ReadAll(false).Items);

				Assert.False(GameServices.CheckUniqueCode(NewGame("SNG", "Other game", GameType.Ring)));
				Assert.False(GameServices.CheckUniqueName(NewGame("XXX", "Sit and Go Turbo", GameType.Ring)));
				Assert.False(GameServices.CheckUniqueShortName(NewGame("XXX", "Sit and more", GameType.Ring)));
				Assert.True(GameServices.CheckUniqueName(game));

				GameServices.Delete(game);
				Assert.Equal(1, GameServices.GetCount());
			}
		}

		[Fact]
		public void ExpenseCategories_CreateReadUpdateListDelete_AndRefuseDuplicates()
		{
			using (new TestFiles())
			{
				Expense expense = new Expense();
				expense.Code = "TRV";
				expense.Name = "Travel";
				expense.ActiveFlag = true;
				int id = ExpenseServices.Create(expense);
				Expense food = new Expense();
				food.Code = "FOD";
				food.Name = "Food";
				ExpenseServices.Create(food);

				Expense read = ExpenseServices.Read(id);
				Assert.Equal("Travel", read.Name);
				read.Name = "Travel and hotel";
				ExpenseServices.Update(read);
				Assert.Equal(new[] { "Food", "Travel and hotel" }, ExpenseServices.ReadAll().Items.ConvertAll(e => e.Name).ToArray());
				Assert.Equal("Travel and hotel", ExpenseServices.ReadAll(true).Items[0].Name);

				// With Id reset to 0, food counts as new, so its name Food collides. Renamed to
				// Other, its code FOD still collides, and code OTH is unique.
				food.Id = 0;
				Assert.False(ExpenseServices.CheckUniqueName(food));
				food.Name = "Other";
				Assert.False(ExpenseServices.CheckUniqueCode(food));
				food.Code = "OTH";
				Assert.True(ExpenseServices.CheckUniqueCode(food));

				ExpenseServices.Delete(read);
				Assert.Equal(1, ExpenseServices.GetCount());
			}
		}

		[Fact]
		public void Options_CreateIsAnUpsert_ReadAndDelete()
		{
			using (new TestFiles())
			{
				// The second Create with the same option name replaces the value and does not add
				// a row, so the count stays 1 and the value is "second".
				OptionServices.Create(new Option("Key09", "first"));
				OptionServices.Create(new Option("Key09", "second"));
				Assert.Equal(1, OptionServices.GetCount(new Option("Key09", string.Empty)));
				Assert.Contains(OptionServices.ReadAll().Items, o => o.OptionName == "Key09" && o.OptionValue == "second");

				OptionServices.Delete(new Option("Key09", string.Empty));
				Assert.Equal(0, OptionServices.GetCount(new Option("Key09", string.Empty)));
			}
		}

		[Fact]
		public void GetNextId_GivesConsecutiveIds()
		{
			using (new TestFiles())
			{
				// GetNextId counts up per table name, and creating a venue takes the next id,
				// giving first + 2.
				int first = IdControlServices.GetNextId("Venue");
				Assert.Equal(first + 1, IdControlServices.GetNextId("Venue"));
				Assert.Equal(first + 2, VenueServices.Create(NewVenue("A", "A")));
			}
		}

		[Fact]
		public void StartOptions_OnANewDatabase_RefuseWithInvalidLicenceKey()
		{
			using (new TestFiles())
			{
				// A fresh LicenceKey is set because AppDatabaseOptions is static and could still
				// hold a key from an earlier test.
				AppDatabaseOptions.LicenceKey = new LicenceKey();
				AppDatabaseOptions.Options_Load();
				Assert.Equal("1", AppDatabaseOptions.DatabaseLevel);

				// On a new database the options hold no valid key, so Options_Validate throws
				// "Invalid Licence Key" and leaves the licence type Null.
				Exception e = Assert.ThrowsAny<Exception>(() => AppDatabaseOptions.Options_Validate());
				Assert.Equal("Invalid Licence Key", e.Message);
				Assert.Equal(LicenceKey.LicenceTypes.Null, AppDatabaseOptions.LicenceType);
			}
		}
	}
}
