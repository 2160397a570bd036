/*
 * Coordinates each transaction change with the rest of the application. Every method opens a new
 * lorbeLio.TransactionServices for the storage call. Writes then branch on the transaction type to
 * update the matching user game, venue, game or expense services, followed by campaign and
 * bankroll. Create fills derived metrics before storing, and Update is a Delete of the stored
 * record followed by a Create of the new one.
 */
using ralbeMex;
using mitaVio;
using garreBex;
using lorbeLio;

namespace cbpApplication
{
	public class TransactionServices
	{
		public TransactionServices()
		{
		}

		//
		// Functional methods
		//
		public static void Update(Transaction transaction)
		{
			lorbeLio.TransactionServices transactionServices = new lorbeLio.TransactionServices();

			// Reads the stored copy by Id so that the old amounts, type and links are what Delete
			// reverses; the incoming object would carry the new values. Delete runs before Create,
			// so totals go down by the old figures and then up by the new ones.
			Transaction existingTransaction = transactionServices.Read(transaction.Id);

			Delete(existingTransaction);
			Create(transaction);
		}

		public static int Delete(Transaction transaction)
		{
			int result = 0;

			lorbeLio.TransactionServices transactionServices = new lorbeLio.TransactionServices();
			
			result = transactionServices.Delete(transaction);

			// Only the Game and Expense types reach type-specific services. Any other type goes
			// straight to the campaign and bankroll calls, which run for every type.
			if (transaction.Type == TransactionType.Game)
			{
				UserGameServices.DeleteTransaction(transaction);
				VenueServices.DeleteTransaction(transaction);
				GameServices.DeleteTransaction(transaction);
			}
			if (transaction.Type == TransactionType.Expense)
			{
				ExpenseServices.DeleteTransaction(transaction);
			}

			CampaignServices.AddTransaction(transaction);
			BankRollServices.AddTransaction(transaction);

			return result;
		}

		public static int Create(Transaction transaction)
		{
			// These metrics are set before the storage call so they are saved with the row. The
			// ratio is always stored as 0.0 here.
			transaction.WinLoss_Ratio = 0.0;
			transaction.WinLoss_HourRate = MitaVios.CalculateWinLossHourRate(transaction.WinLoss, transaction.MinutesPlayed);
			transaction.WinLoss_ROI = MitaVios.CalculateROI(transaction.CashIn, transaction.CashOut);

			lorbeLio.TransactionServices transactionServices = new lorbeLio.TransactionServices();

			int result = transactionServices.Create(transaction);

			// The venue flag is set in memory only when a venue is attached.
			// VenueServices.UpdateActiveFlag returns 0 and stores nothing for null, so a
			// transaction with no venue passes through.
			if (transaction.Venue != null) { transaction.Venue.ActiveFlag = true; }
			VenueServices.UpdateActiveFlag(transaction.Venue);

			// These calls run after the row is stored. For example, VenueServices.AddTransaction
			// rereads the venue from storage and adds this transaction's amounts to it.
			if (transaction.Type == TransactionType.Expense)
			{
				ExpenseServices.AddTransaction(transaction);
			}
			if (transaction.Type == TransactionType.Game)
			{
				UserGameServices.AddTransaction(transaction);
				VenueServices.AddTransaction(transaction);
				GameServices.AddTransaction(transaction);
			}

			CampaignServices.AddTransaction(transaction);
			BankRollServices.AddTransaction(transaction);

			return result;
		}

		public static Transactions ReadAll2(int campaignId, int userGameId, TransactionType transactionType)
		{
			lorbeLio.TransactionServices transactionServices = new lorbeLio.TransactionServices();

			string typeString = Transaction.GetTypeString(transactionType);

            // This overload takes its date range and venue filter from AppSettings, not from the
            // caller.
            return transactionServices.ReadAll2(campaignId, userGameId, typeString, AppSettings.App_Search_DateFrom, AppSettings.App_Search_DateTo, AppSettings.App_Search_VenueId);
		}
        public static Transactions ReadAll2(int campaignId, TransactionType transactionType, System.DateTime startDate, System.DateTime finishDate, int venueId)
        {
            lorbeLio.TransactionServices transactionServices = new lorbeLio.TransactionServices();

            string typeString = Transaction.GetTypeString(transactionType);

            // Passes 0 for the user game Id because this overload has no such parameter.
            return transactionServices.ReadAll2(campaignId, 0, typeString, startDate, finishDate, venueId);
        }

		public static Transaction Read(int transactionId)
		{
			lorbeLio.TransactionServices transactionServices = new lorbeLio.TransactionServices();

			return transactionServices.Read(transactionId);
		}

		public static int GetCount(int campaignId)
		{
			lorbeLio.TransactionServices transactionServices = new lorbeLio.TransactionServices();

			return transactionServices.GetCount(campaignId);
		}

		public static int GetCount(int campaignId, TransactionType transactionType)
		{
			lorbeLio.TransactionServices transactionServices = new lorbeLio.TransactionServices();

			return transactionServices.GetCount(campaignId, transactionType);
		}

		public static int GetCountExpense(int campaignId, int expenseId)
		{
			lorbeLio.TransactionServices transactionServices = new lorbeLio.TransactionServices();

			return transactionServices.GetCountExpense(campaignId, expenseId);
		}

		public static int GetCountGame(int campaignId, int gameId)
		{
			lorbeLio.TransactionServices transactionServices = new lorbeLio.TransactionServices();

			return transactionServices.GetCountGame(campaignId, gameId);
		}
	}
}
