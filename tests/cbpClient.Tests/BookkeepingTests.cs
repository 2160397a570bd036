/*
 * Checks the bookkeeping of the cbpApplication service facades on a freshly made database. The
 * tests create, edit and delete user games and transactions, and check the totals these keep on
 * user games, venues, games, expense categories, the campaign, the bankroll and stored statistics.
 * LedgerTests builds the shared starting rows and new transactions; each test calls Setup inside a
 * TestFiles scope, enters transactions and reads the records back. The campaign and bankroll
 * context are static AppSettings, which Setup sets to 1, the ids every user game and transaction
 * here carries. The same session figures recur across tests, so the totals can be traced from
 * those numbers.
 */
using System;
using cbpApplication;
using garreBex;
using ralbeMex;
using Xunit;

namespace cbpClient.Tests
{
	/// <summary>
	/// A new database with two venues, a game, an expense category and a user game, in campaign 1 of bankroll 1
	/// as a new database holds them; and the transactions the tests enter.
	/// </summary>
	public abstract class LedgerTests
	{
		/// <summary>
		/// Ids returned by the Create calls, used to link transactions to these rows and to read
		/// them back.
		/// </summary>
		protected int _venueId, _otherVenueId, _gameId, _expenseId, _userGameId;

		protected void Setup()
		{
			// Sets the static campaign and bankroll context to 1, the same ids that the user game
			// and transactions below carry.
			AppSettings.App_CampaignCtx = 1;
			AppSettings.App_BankRollCtx = 1;

			// One Venue object is filled and passed to Create twice, and the test keeps the id
			// that each call returns.
			Venue venue = new Venue();
			venue.Code = "CRN";
			venue.Name = "Crown";
			_venueId = VenueServices.Create(venue);
			venue.Code = "STR";
			venue.Name = "Star";
			_otherVenueId = VenueServices.Create(venue);

			Game game = new Game();
			game.Code = "NLH";
			game.Name = "No Limit Holdem";
			game.Type = GameType.Ring;
			_gameId = GameServices.Create(game);

			Expense expense = new Expense();
			expense.Code = "TRV";
			expense.Name = "Travel";
			_expenseId = ExpenseServices.Create(expense);

			UserGame userGame = new UserGame();
			userGame.Code = "NL1";
			userGame.Name = "Crown NL 1/2";
			userGame.Type = GameType.Ring;
			userGame.CreatedDate = new DateTime(2009, 3, 1);
			// The user game is tied to its campaign, bankroll, venue and game by setting Id on
			// nested objects.
			userGame.Campaign.Id = 1;
			userGame.Campaign.BankRoll.Id = 1;
			userGame.Venue.Id = _venueId;
			userGame.Game.Id = _gameId;
			_userGameId = UserGameServices.Create(userGame);
		}

		protected Transaction NewTransaction(TransactionType type, DateTime date)
		{
			// Every transaction starts in campaign 1 of bankroll 1; the caller fills in the
			// amounts and links that its type needs.
			Transaction transaction = new Transaction();
			transaction.Type = type;
			transaction.CreatedDate = date;
			transaction.Campaign.Id = 1;
			transaction.Campaign.BankRoll.Id = 1;
			return transaction;
		}

		/// <summary>
		/// Builds a game session on the user game, with Venue and Game holding only ids. WinLoss is
		/// cash out minus cash in: 100 in and 150 out gives 50, while 200 in and 120 out gives -80.
		/// </summary>
		protected Transaction NewSession(DateTime date, double cashIn, double cashOut, int minutes)
		{
			Transaction session = NewTransaction(TransactionType.Game, date);
			session.UserGame = UserGameServices.Read(_userGameId);
			session.Venue = new Venue();
			session.Venue.Id = _venueId;
			session.Game = new Game();
			session.Game.Id = _gameId;
			session.CashIn = cashIn;
			session.CashOut = cashOut;
			session.WinLoss = cashOut - cashIn;
			session.MinutesPlayed = minutes;
			return session;
		}
	}

	/// <summary>
	/// User games, game sessions, deposits, withdrawals and expenses through the cbpApplication facades.
	/// </summary>
	public class BookkeepingTests : LedgerTests
	{
		[Fact]
		public void UserGame_CreateUpdateDetailsAndDeleteWithItsSessions()
		{
			using (new TestFiles())
			{
				Setup();
				// Reading a user game fills in the names of its venue and game, and creating the
				// user game marked the game active.
				UserGame userGame = UserGameServices.Read(_userGameId);
				Assert.Equal("Crown NL 1/2", userGame.Name);
				Assert.Equal("Crown", userGame.Venue.Name);
				Assert.Equal("No Limit Holdem", userGame.Game.Name);
				Assert.True(GameServices.Read(_gameId).ActiveFlag);
				Assert.Equal("Crown NL 1/2", UserGameServices.GetUserGameName(_userGameId));

				userGame.Name = "Crown NL 2/4";
				userGame.Ring_BigBlind = 4;
				UserGameServices.UpdateDetails(userGame);
				userGame = UserGameServices.Read(_userGameId);
				Assert.Equal("Crown NL 2/4", userGame.Name);
				Assert.Equal(4, userGame.Ring_BigBlind);
				// UpdateColumn writes one column by name.
				UserGameServices.UpdateColumn(_userGameId, "Ring_Ante", 0.5);
				Assert.Equal(0.5, UserGameServices.Read(_userGameId).Ring_Ante);

				// A new user game with a name already in use is reported as not unique.
				UserGame other = new UserGame();
				other.Name = "Crown NL 2/4";
				Assert.False(UserGameServices.CheckUniqueName(other));

				TransactionServices.Create(NewSession(new DateTime(2009, 3, 2, 20, 0, 0), 100, 150, 60));
				// Deleting the user game also removes its session, and the campaign, venue and
				// Ring statistics totals return to zero.
				UserGameServices.Delete(UserGameServices.Read(_userGameId));

				Assert.Equal(0, UserGameServices.GetCount(1));
				Assert.Equal(0, TransactionServices.GetCount(1, TransactionType.Game));
				Assert.Equal(0, CampaignServices.Read(1).Total_TimesPlayed);
				Assert.Equal(0, VenueServices.Read(_venueId).Total_Trans);
				Assert.Equal(0, StatisticsServices.Read(StatisticsType.Ring).Total_TimesPlayed);
			}
		}

		[Fact]
		public void GameSessions_RecomputeUserGameVenueGameCampaignBankRollAndStoredStatistics()
		{
			using (new TestFiles())
			{
				Setup();
				// Two sessions: 100 in, 150 out and 60 minutes, a win; then 200 in, 120 out and
				// 120 minutes, a loss. Together they make 300 in, 270 out, -30 won or lost, 180
				// minutes and one win in two, an average of -15.
				TransactionServices.Create(NewSession(new DateTime(2009, 3, 2, 20, 0, 0), 100, 150, 60));
				TransactionServices.Create(NewSession(new DateTime(2009, 3, 5, 21, 0, 0), 200, 120, 120));

				UserGame userGame = UserGameServices.Read(_userGameId);
				Assert.Equal(2, userGame.Total_TimesPlayed);
				Assert.Equal(1, userGame.Total_TimesPlayedWon);
				Assert.Equal(-30, userGame.Total_WinLoss);
				Assert.Equal(180, userGame.Total_MinutesPlayed);
				Assert.Equal(-15, userGame.WinLoss_Ave);
				Assert.True(userGame.ActiveFlag);

				Venue venue = VenueServices.Read(_venueId);
				Assert.Equal(2, venue.Total_Trans);
				Assert.Equal(300, venue.Total_CashIn);
				Assert.True(venue.ActiveFlag);
				// The same -30 reaches the game, the campaign, the bankroll and the Ring and
				// all-types statistics, while Tournament stays empty.
				Assert.Equal(-30, GameServices.Read(_gameId).Total_WinLoss);

				Campaign campaign = CampaignServices.Read(1);
				Assert.Equal(-30, campaign.Total_WinLoss);
				Assert.Equal(2, campaign.Total_TimesPlayed);
				Assert.Equal(180, campaign.Total_MinutesPlayed);
				Assert.True(campaign.ActiveFlag);
				Assert.Equal(-30, BankRollServices.Read(1).Total_WinLoss);

				Assert.Equal(-30, StatisticsServices.Read(StatisticsType.Ring).Total_WinLoss);
				Assert.Equal(2, StatisticsServices.Read(StatisticsType.AllTypes).Total_TimesPlayed);
				Assert.Equal(0, StatisticsServices.Read(StatisticsType.Tournament).Total_TimesPlayed);

				// RebuildTotals recomputes the game and venue totals and gives the same figures:
				// two transactions and 270 cashed out.
				GameServices.RebuildTotals(_gameId);
				VenueServices.RebuildTotals(_venueId);
				Assert.Equal(2, GameServices.Read(_gameId).Total_Trans);
				Assert.Equal(270, VenueServices.Read(_venueId).Total_CashOut);
			}
		}

		[Fact]
		public void DepositWithdrawalAndExpense_EditAndDelete_KeepTheTotals()
		{
			using (new TestFiles())
			{
				Setup();
				// A deposit of 500, a withdrawal of 100 at the other venue and an expense of 30.
				// Each goes into its own campaign total, and all three count as transactions.
				Transaction deposit = NewTransaction(TransactionType.Deposit, new DateTime(2009, 3, 1));
				deposit.DepositAmount = 500;
				TransactionServices.Create(deposit);
				Transaction withdrawal = NewTransaction(TransactionType.Withdraw, new DateTime(2009, 3, 6));
				withdrawal.WithdrawAmount = 100;
				withdrawal.Venue = new Venue();
				withdrawal.Venue.Id = _otherVenueId;
				TransactionServices.Create(withdrawal);
				Transaction expense = NewTransaction(TransactionType.Expense, new DateTime(2009, 3, 4));
				expense.Expense = ExpenseServices.Read(_expenseId);
				expense.ExpenseAmount = 30;
				expense.Notes = "taxi";
				TransactionServices.Create(expense);

				Campaign campaign = CampaignServices.Read(1);
				Assert.Equal(500, campaign.Total_Deposit);
				Assert.Equal(100, campaign.Total_Withdraw);
				Assert.Equal(30, campaign.Total_Expense);
				Assert.Equal(3, campaign.Trans_Count);
				// A withdrawal at a venue marks that venue active.
				Assert.True(VenueServices.Read(_otherVenueId).ActiveFlag);
				Assert.Equal(30, ExpenseServices.Read(_expenseId).Total_Expense);
				Assert.Equal(1, TransactionServices.GetCountExpense(1, _expenseId));
				Assert.Equal(1, ExpenseServices.ReadAllWithTransCount(1).Items.Find(e => e.Id == _expenseId).Total_Trans);

				Transaction edited = TransactionServices.Read(expense.Id);
				Assert.Equal("taxi", edited.Notes);
				Assert.Equal("Travel", edited.Expense.Name);
				// Updating the expense from 30 to 45 replaces its amount in the category and
				// campaign totals rather than adding to them.
				edited.ExpenseAmount = 45;
				TransactionServices.Update(edited);
				Assert.Equal(45, ExpenseServices.Read(_expenseId).Total_Expense);
				Assert.Equal(45, CampaignServices.Read(1).Total_Expense);

				// Deleting the only expense in the category brings its total to zero and marks the
				// category inactive. The withdrawal stays in the bankroll.
				TransactionServices.Delete(TransactionServices.Read(edited.Id));
				Expense category = ExpenseServices.Read(_expenseId);
				Assert.Equal(0, category.Total_Expense);
				Assert.False(category.ActiveFlag);
				Assert.Equal(0, CampaignServices.Read(1).Total_Expense);
				Assert.Equal(100, BankRollServices.Read(1).Total_Withdraw);
			}
		}

		[Fact]
		public void ReadAll2AndCounts_FilterByTypeDatesAndVenue()
		{
			using (new TestFiles())
			{
				Setup();
				TransactionServices.Create(NewSession(new DateTime(2009, 3, 2, 20, 0, 0), 100, 150, 60));
				TransactionServices.Create(NewSession(new DateTime(2009, 3, 5, 21, 0, 0), 200, 120, 120));
				Transaction deposit = NewTransaction(TransactionType.Deposit, new DateTime(2009, 3, 5, 9, 0, 0));
				deposit.DepositAmount = 500;
				TransactionServices.Create(deposit);

				// Counts are per campaign, optionally narrowed to a transaction type, a game or a
				// user game type.
				Assert.Equal(3, TransactionServices.GetCount(1));
				Assert.Equal(2, TransactionServices.GetCount(1, TransactionType.Game));
				Assert.Equal(2, TransactionServices.GetCountGame(1, _gameId));
				Assert.Equal(1, UserGameServices.GetCount(1, GameType.Ring));
				Assert.Equal(0, UserGameServices.GetCount(1, GameType.Tournament));

				DateTime day = new DateTime(2009, 3, 5);
				// In ReadAll2, DateTime.MinValue leaves a date bound open, venue 0 means any venue
				// and TransactionType.Null means any type. The sessions come back oldest first, 50
				// then -80.
				Transactions sessions = TransactionServices.ReadAll2(1, TransactionType.Game, DateTime.MinValue, DateTime.MinValue, 0);
				Assert.Equal(new[] { -30.0 + 80, -80.0 }, sessions.Items.ConvertAll(t => t.WinLoss).ToArray());
				Assert.Equal("No Limit Holdem", sessions.Items[0].Game.Name);
				// A range from and to the same day returns both entries of that day, at 9:00 and
				// at 21:00, so the end bound covers the whole day.
				Assert.Equal(2, TransactionServices.ReadAll2(1, TransactionType.Null, day, day, 0).Items.Count);
				// Starting from that day at the first venue leaves only the later session; the
				// other venue has none.
				Assert.Single(TransactionServices.ReadAll2(1, TransactionType.Game, day, DateTime.MinValue, _venueId).Items);
				Assert.Empty(TransactionServices.ReadAll2(1, TransactionType.Game, DateTime.MinValue, DateTime.MinValue, _otherVenueId).Items);

				// This ReadAll2 overload takes its dates and venue from the static search
				// settings. Ending on the first session's day keeps one session, and DateTo is
				// cleared afterwards because the settings are shared.
				AppSettings.App_Search_DateFrom = DateTime.MinValue;
				AppSettings.App_Search_DateTo = new DateTime(2009, 3, 2);
				AppSettings.App_Search_VenueId = 0;
				Assert.Single(TransactionServices.ReadAll2(1, _userGameId, TransactionType.Game).Items);
				AppSettings.App_Search_DateTo = DateTime.MinValue;

				// User games are filtered by type, dates and venue; a start after the last session
				// leaves none.
				Assert.Single(UserGameServices.ReadAll2(GameType.Ring, day, day, _venueId).Items);
				Assert.Empty(UserGameServices.ReadAll2(GameType.Ring, DateTime.MinValue, DateTime.MinValue, _otherVenueId).Items);
				Assert.Empty(UserGameServices.ReadAll2(GameType.Tournament, DateTime.MinValue, DateTime.MinValue, 0).Items);
				Assert.Empty(UserGameServices.ReadAll2(GameType.Null, new DateTime(2009, 3, 6), DateTime.MinValue, 0).Items);
			}
		}

		[Fact]
		public void StatisticsRead_ComputesFromTheSessionsEntered()
		{
			using (new TestFiles())
			{
				Setup();
				TransactionServices.Create(NewSession(new DateTime(2009, 3, 2, 20, 0, 0), 100, 150, 60));
				TransactionServices.Create(NewSession(new DateTime(2009, 3, 5, 21, 0, 0), 200, 120, 120));
				// A third, later session loses its whole 1000 cash-in within 30 minutes.
				TransactionServices.Create(NewSession(new DateTime(2009, 4, 1, 21, 0, 0), 1000, 0, 30));

				// Limited to Ring at the first venue and ending on the second session's day, the
				// read covers only the first two sessions.
				Statistics stats = StatisticsServices.Read(GameType.Ring, new DateTime(2009, 3, 1), new DateTime(2009, 3, 5), _venueId);
				Assert.Equal(300, stats.Total_CashIn);
				Assert.Equal(270, stats.Total_CashOut);
				Assert.Equal(-30, stats.Total_WinLoss);
				Assert.Equal(2, stats.Total_TimesPlayed);
				Assert.Equal(1, stats.Total_TimesPlayedWon);
				Assert.Equal(180, stats.Total_MinutesPlayed);
				Assert.Equal(-15, stats.WinLoss_Ave);
				// ROI is -30 over 300 cashed in, -0.1. The ratio is one win in two, 0.5, and the
				// hourly rate is -30 over three hours, -10.
				Assert.Equal(-0.1, stats.WinLoss_ROI, 10);
				Assert.Equal(0.5, stats.WinLoss_Ratio, 10);
				Assert.Equal(-10, stats.WinLoss_HourRate, 10);
				// The results 50 and -80 lie 65 either side of their mean of -15. The sum of
				// squared deviations divided by n minus 1, here 1, gives the square root of 2
				// times 65 squared.
				Assert.Equal(Math.Sqrt(2 * 65 * 65), stats.WinLoss_StdDev, 6);

				// With no type, dates or venue, all three sessions count.
				Assert.Equal(3, StatisticsServices.Read(GameType.Null, DateTime.MinValue, DateTime.MinValue, 0).Total_TimesPlayed);
				// the session that lost all its cash in: a return of -100%
				Assert.Equal(-1, StatisticsServices.Read(GameType.Ring, new DateTime(2009, 4, 1), DateTime.MinValue, 0).WinLoss_ROI, 10);
				// There are no tournament sessions and no sessions at the other venue, so both
				// reads count zero.
				Assert.Equal(0, StatisticsServices.Read(GameType.Tournament, DateTime.MinValue, DateTime.MinValue, 0).Total_TimesPlayed);
				Assert.Equal(0, StatisticsServices.Read(GameType.Ring, DateTime.MinValue, DateTime.MinValue, _otherVenueId).Total_TimesPlayed);
			}
		}
	}
}
