/*
 * Keeps user game records and the global statistics in step with changes. TransactionServices
 * calls the add and delete hooks. Each hook skips a transaction that has no user game, asks the
 * data layer to recompute that user game's statistics by Id, refreshes the statistic for its game
 * type and then the all-types statistic. Delete removes a user game and rebuilds the campaign,
 * bankroll, game and venue figures it fed. Create marks the linked game active. The other methods
 * forward reads, counts and updates to a new lorbeLio.UserGameServices.
 */
using System;
using ralbeMex;
using garreBex;
using lorbeLio;

namespace cbpApplication
{
	public class UserGameServices
	{
		public UserGameServices()
		{
		}

		//
		// Functional methods
		//
		public static void AddTransaction(Transaction transaction)
		{
			// A transaction without a user game refreshes nothing, not even the all-types
			// statistic.
			if (transaction.UserGame == null)
			{
				return;
			}

			lorbeLio.UserGameServices userGameServices = new lorbeLio.UserGameServices();

			// Only the Id is passed, so the figures come from what the data layer holds, not from
			// this transaction's amounts. That is why the add, delete and update hooks can run
			// identical steps.
			userGameServices.UpdateStatistics(transaction.UserGame.Id);

			// Example: a Tournament user game refreshes Tournament and then AllTypes. A type
			// outside these four refreshes only AllTypes.
			if (transaction.UserGame.Type == GameType.Ring)
			{
				StatisticsServices.UpdateStatistics(StatisticsType.Ring);
			}
			else if (transaction.UserGame.Type == GameType.Tournament)
			{
				StatisticsServices.UpdateStatistics(StatisticsType.Tournament);
			}
			else if (transaction.UserGame.Type == GameType.Table)
			{
				StatisticsServices.UpdateStatistics(StatisticsType.Table);
			}
			else if (transaction.UserGame.Type == GameType.SitAndGo)
			{
				StatisticsServices.UpdateStatistics(StatisticsType.SitAndGo);
			}
			StatisticsServices.UpdateStatistics(StatisticsType.AllTypes);
		}

		public static void DeleteTransaction(Transaction transaction)
		{
			// The steps are the same as in AddTransaction. Because statistics are recomputed by
			// Id, this must run after the transaction row is deleted, which is the order
			// TransactionServices.Delete uses.
			if (transaction.UserGame == null)
			{
				return;
			}

			lorbeLio.UserGameServices userGameServices = new lorbeLio.UserGameServices();

			userGameServices.UpdateStatistics(transaction.UserGame.Id);

			if (transaction.UserGame.Type == GameType.Ring)
			{
				StatisticsServices.UpdateStatistics(StatisticsType.Ring);
			}
			else if (transaction.UserGame.Type == GameType.Tournament)
			{
				StatisticsServices.UpdateStatistics(StatisticsType.Tournament);
			}
			else if (transaction.UserGame.Type == GameType.Table)
			{
				StatisticsServices.UpdateStatistics(StatisticsType.Table);
			}
			else if (transaction.UserGame.Type == GameType.SitAndGo)
			{
				StatisticsServices.UpdateStatistics(StatisticsType.SitAndGo);
			}
			StatisticsServices.UpdateStatistics(StatisticsType.AllTypes);
		}

		public static void UpdateTransaction(Transaction transaction)
		{
			// The steps are the same again, and they equally depend on the stored rows being
			// current.
			if (transaction.UserGame == null)
			{
				return;
			}

			lorbeLio.UserGameServices userGameServices = new lorbeLio.UserGameServices();

			userGameServices.UpdateStatistics(transaction.UserGame.Id);

			if (transaction.UserGame.Type == GameType.Ring)
			{
				StatisticsServices.UpdateStatistics(StatisticsType.Ring);
			}
			else if (transaction.UserGame.Type == GameType.Tournament)
			{
				StatisticsServices.UpdateStatistics(StatisticsType.Tournament);
			}
			else if (transaction.UserGame.Type == GameType.Table)
			{
				StatisticsServices.UpdateStatistics(StatisticsType.Table);
			}
			else if (transaction.UserGame.Type == GameType.SitAndGo)
			{
				StatisticsServices.UpdateStatistics(StatisticsType.SitAndGo);
			}
			StatisticsServices.UpdateStatistics(StatisticsType.AllTypes);
		}

		public static string GetUserGameName(int userGameId)
		{
			lorbeLio.UserGameServices userGameServices = new lorbeLio.UserGameServices();

			return userGameServices.GetUserGameName(userGameId);
		}

		public static int GetCount(int campaignId)
		{
			lorbeLio.UserGameServices userGameServices = new lorbeLio.UserGameServices();

			return userGameServices.GetCount(campaignId);
		}
		public static int GetCount(int campaignId, GameType gameType)
		{
			lorbeLio.UserGameServices userGameServices = new lorbeLio.UserGameServices();

			return userGameServices.GetCount(campaignId, gameType);
		}
		/// <summary>
		/// The column name and value are forwarded as given; this layer does not check them.
		/// </summary>
		public static int UpdateColumn(int userGameId, string columnName, double value)
		{
			lorbeLio.UserGameServices userGameServices = new lorbeLio.UserGameServices();

			return userGameServices.UpdateColumn(userGameId, columnName, value);
		}

		public static int UpdateDetails(UserGame userGame)
		{
			lorbeLio.UserGameServices userGameServices = new lorbeLio.UserGameServices();

			return userGameServices.Update(userGame);
		}

		public static int Delete(UserGame userGame)
		{
			int result = 0;


			lorbeLio.UserGameServices userGameServices = new lorbeLio.UserGameServices();

			// The row is removed first, so the rebuilds below no longer count it;
			// VenueServices.RebuildTotals, for one, requeries totals from storage.
			result = userGameServices.Delete(userGame);

			// Campaign, Game and Venue are dereferenced without null checks. Each must be set on
			// the object passed in, or these calls throw NullReferenceException.
			CampaignServices.UpdateStatistics(userGame.Campaign.Id);
			BankRollServices.UpdateStatistics(userGame.Campaign.Id);
			GameServices.RebuildTotals(userGame.Game.Id);
			VenueServices.RebuildTotals(userGame.Venue.Id);

			// This is the same type dispatch as in the transaction hooks, based on the deleted
			// record's own type.
			if (userGame.Type == GameType.Ring)
			{
				StatisticsServices.UpdateStatistics(StatisticsType.Ring);
			}
			else if (userGame.Type == GameType.Tournament)
			{
				StatisticsServices.UpdateStatistics(StatisticsType.Tournament);
			}
			else if (userGame.Type == GameType.Table)
			{
				StatisticsServices.UpdateStatistics(StatisticsType.Table);
			}
			else if (userGame.Type == GameType.SitAndGo)
			{
				StatisticsServices.UpdateStatistics(StatisticsType.SitAndGo);
			}
			StatisticsServices.UpdateStatistics(StatisticsType.AllTypes);

			return result;
		}

		public static bool CheckUniqueName(UserGame userGame)
		{
			bool result = false;


			lorbeLio.UserGameServices userGameServices = new lorbeLio.UserGameServices();

			// Returns true only when the data layer returns 0 for this Id and Name; any other
			// value gives false.
			if (userGameServices.CheckUniqueName(userGame.Id, userGame.Name) == 0)
			{
				result = true;
			}

			return result;
		}

		public static int Create(UserGame userGame)
		{
			int result = 0;


			lorbeLio.UserGameServices userGameServices = new lorbeLio.UserGameServices();

			result = userGameServices.Create(userGame);


			// The game is flagged active only after the user game row is created, and only for a
			// linked game with a positive Id. The result of that flag update is not returned.
			if (userGame.Game != null && userGame.Game.Id > 0)
			{
				userGame.Game.ActiveFlag = true;
				GameServices.UpdateActiveFlag(userGame.Game);
			}



			return result;
		}

		//
		// Read
		//
		public static UserGames ReadAll2(GameType gameType, System.DateTime searchDateFrom, System.DateTime searchDateTo, int searchVenueId)
		{
			lorbeLio.UserGameServices userGameServices = new lorbeLio.UserGameServices();

			return userGameServices.ReadAll2(gameType, searchDateFrom, searchDateTo, searchVenueId);
		}
		public static UserGame Read(int userGameId)
		{
			lorbeLio.UserGameServices userGameServices = new lorbeLio.UserGameServices();

			return userGameServices.Read(userGameId);
		}
	}
}
