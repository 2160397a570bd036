/*
 * Checks the report and search facades against a ledger built by LedgerTests.Setup, with each test
 * inside its own TestFiles scope. The reports read their date and venue filter from static
 * AppSettings search fields, so each test sets those fields before it queries, and the filtering
 * test clears them again at its end.
 */
using System;
using cbpApplication;
using garreBex;
using ralbeMex;
using Xunit;

namespace cbpClient.Tests
{
	/// <summary>
	/// The reports and the search through the cbpApplication facades, filtered by the AppSettings search filter.
	/// </summary>
	public class ReportTests : LedgerTests
	{
		/// <summary>
		/// The same data as the print report tests, entered directly, with a note on the session of
		/// the 2nd that the search test looks for.
		/// </summary>
		void EnterTransactions()
		{
			Transaction deposit = NewTransaction(TransactionType.Deposit, new DateTime(2009, 3, 1, 10, 0, 0));
			deposit.DepositAmount = 500;
			deposit.Venue = new Venue();
			deposit.Venue.Id = _otherVenueId;
			TransactionServices.Create(deposit);
			Transaction session = NewSession(new DateTime(2009, 3, 2, 20, 0, 0), 100, 150, 60);
			session.Notes = "good table";
			TransactionServices.Create(session);
			TransactionServices.Create(NewSession(new DateTime(2009, 3, 5, 21, 0, 0), 200, 120, 120));
			Transaction expense = NewTransaction(TransactionType.Expense, new DateTime(2009, 3, 4));
			expense.Expense = ExpenseServices.Read(_expenseId);
			expense.ExpenseAmount = 30;
			TransactionServices.Create(expense);
			Transaction withdrawal = NewTransaction(TransactionType.Withdraw, new DateTime(2009, 3, 6));
			withdrawal.WithdrawAmount = 100;
			TransactionServices.Create(withdrawal);
		}

		static void Filter(DateTime from, DateTime to, int venueId)
		{
			// DateTime.MinValue for both dates and venue 0 stand for no filter: the first test
			// sees all the data with them.
			AppSettings.App_Search_DateFrom = from;
			AppSettings.App_Search_DateTo = to;
			AppSettings.App_Search_VenueId = venueId;
		}

		[Fact]
		public void Reports_AreComputedFromTheDataEntered()
		{
			using (new TestFiles())
			{
				Setup();
				EnterTransactions();
				Filter(DateTime.MinValue, DateTime.MinValue, 0);

				Report summary = ReportServices.SummaryBankRoll(1).Items[0];
				Assert.Equal(500, summary.TotalDeposit);
				Assert.Equal(100, summary.TotalWithdrawl);
				Assert.Equal(30, summary.TotalExpense);
				// −30 is 50 − 80 from the two sessions; 340 is 500 − 100 − 30 − 30.
				Assert.Equal(-30, summary.TotalWinLoss);
				Assert.Equal(340, summary.BankRoll);

				Reports byVenue = ReportServices.SummaryBankRoll_ByVenue(1);
				// Crown holds the sessions and Star the deposit, and they come back in that order.
				Assert.Equal(new[] { "Crown", "Star" }, byVenue.Items.ConvertAll(r => r.ObjectName).ToArray());
				Assert.Equal(-30, byVenue.Items[0].TotalWinLoss);
				Assert.Equal(500, byVenue.Items[1].TotalDeposit);

				Report travel = ReportServices.ReportExpense(1).Items[0];
				Assert.Equal("Travel", travel.ObjectName);
				Assert.Equal(30, travel.TotalExpense);

				Report game = ReportServices.ReportGames(1).Items[0];
				Assert.Equal("No Limit Holdem", game.ObjectName);
				// 300 is the cash in of both sessions, 100 + 200.
				Assert.Equal(300, game.TotalCashIn);

				// the user game's report: one row a session, in date order
				Reports userGame = ReportServices.ReportUserGame(1, _userGameId);
				Assert.Equal(new[] { 50.0, -80.0 }, userGame.Items.ConvertAll(r => r.TotalWinLoss).ToArray());
				// ROI is a fraction here, −80 / 200 = −0.4, which the printed report shows as
				// −40.00%.
				Assert.Equal(-0.4, userGame.Items[1].TotalWinLossROI, 10);
				Assert.Equal(new DateTime(2009, 3, 5, 21, 0, 0), userGame.Items[1].DateEnquiry);
			}
		}

		[Fact]
		public void Reports_FollowTheDateAndVenueFilter()
		{
			using (new TestFiles())
			{
				Setup();
				EnterTransactions();

				// From the 2nd to the 4th: the deposit of the 1st drops out, while the expense of
				// the 4th and the session of the 2nd (50 won, 100 in) stay.
				Filter(new DateTime(2009, 3, 2), new DateTime(2009, 3, 4), 0);
				Report summary = ReportServices.SummaryBankRoll(1).Items[0];
				Assert.Equal(0, summary.TotalDeposit);
				Assert.Equal(30, summary.TotalExpense);
				Assert.Equal(50, summary.TotalWinLoss);
				Assert.Equal(100, ReportServices.ReportGames(1).Items[0].TotalCashIn);

				Filter(DateTime.MinValue, new DateTime(2009, 3, 5), _venueId);
				Assert.Equal(new[] { "Crown" }, ReportServices.SummaryBankRoll_ByVenue(1).Items.ConvertAll(r => r.ObjectName).ToArray());
				// The session at 21:00 on the 5th is still counted with the To date set to the
				// 5th, so the To date covers that whole day.
				Assert.Equal(new[] { 50.0, -80.0 }, ReportServices.ReportUserGame(1, _userGameId).Items.ConvertAll(r => r.TotalWinLoss).ToArray());
				Assert.Empty(ReportServices.ReportExpense(1).Items);

				// The search fields are static, so they are reset here and later tests do not
				// inherit this filter.
				Filter(DateTime.MinValue, DateTime.MinValue, 0);
			}
		}

		[Fact]
		public void Search_FindsByNameOrNotes_WithTheObjectType()
		{
			using (new TestFiles())
			{
				Setup();
				EnterTransactions();

				// Matching ignores case: "crown" finds both the venue "Crown" and the user game
				// "Crown NL 1/2".
				SearchResults found = SearchResultServices.ReadAll("crown");
				Assert.Contains(found.Items, r => r.ObjectType == ObjectTypes.Venue && r.Id == _venueId);
				Assert.Contains(found.Items, r => r.ObjectType == ObjectTypes.UserGame && r.Id == _userGameId);
				Assert.Contains(SearchResultServices.ReadAll("holdem").Items, r => r.ObjectType == ObjectTypes.Game && r.Id == _gameId);
				// A part of a name is enough: "trav" finds the expense "Travel".
				Assert.Contains(SearchResultServices.ReadAll("trav").Items, r => r.ObjectType == ObjectTypes.Expense && r.Name == "Travel");

				// Text found in notes gives the session, named by its user game and dated by its
				// start.
				SearchResult note = Assert.Single(SearchResultServices.ReadAll("good table").Items);
				Assert.Equal(ObjectTypes.TransGameSession, note.ObjectType);
				Assert.Equal("Crown NL 1/2", note.Name);
				Assert.Equal(new DateTime(2009, 3, 2, 20, 0, 0), note.Date);

				Assert.Empty(SearchResultServices.ReadAll("it's nowhere").Items);
				// An empty search text gives null rather than an empty result.
				Assert.Null(SearchResultServices.ReadAll(string.Empty));
			}
		}
	}
}
