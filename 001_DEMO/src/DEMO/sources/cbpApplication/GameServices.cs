using garreBex;

namespace cbpApplication
{
	/// <summary>
	/// 
	/// </summary>
	public class GameServices
	{
		#region "constructor"

		public GameServices()
		{
		}	//	constructor

		#endregion

		#region "methods - with rules"

		public static void AddTransaction(Transaction transaction)
		{
			// A null game or a non-positive id is a no-op. Otherwise the amounts are added and the
			// count grows by one.
			if (transaction.Game == null) { return; }

			if (transaction.Game.Id > 0)
			{
				lorbeLio.GameServices gameService = new lorbeLio.GameServices();

				//
				// read the entire game since we may need to update other fields
				//
				Game game = gameService.Read(transaction.Game.Id);
				game.ActiveFlag = true;
				game.Total_CashIn += transaction.CashIn;
				game.Total_CashOut += transaction.CashOut;
				game.Total_WinLoss += transaction.WinLoss;
				game.Total_Trans++;
				gameService.UpdateTotals(game);
			}
		}	//	method

		/// <summary>
		/// Adds the amounts again as given, without changing Total_Trans.
		/// </summary>
		public static void UpdateTransaction(Transaction transaction)
		{
			if (transaction.Game == null) { return; }
			if (transaction.Game.Id <= 0) { return; }

			lorbeLio.GameServices gameService = new lorbeLio.GameServices();

			//
			// read the entire game since we may need to update other fields
			//
			Game game = gameService.Read(transaction.Game.Id);
			game.ActiveFlag = true;
			game.Total_CashIn += transaction.CashIn;
			game.Total_CashOut += transaction.CashOut;
			game.Total_WinLoss += transaction.WinLoss;
			gameService.UpdateTotals(game);
		}	//	method

		public static void DeleteTransaction(Transaction transaction)
		{
			if (transaction.Game == null) { return; }
			
			if (transaction.Game.Id > 0)
			{
				lorbeLio.GameServices gameService = new lorbeLio.GameServices();

				//
				// read the entire game since we may need to update other fields
				//
				Game game = gameService.Read(transaction.Game.Id);
				game.ActiveFlag = true;
				// Reverses AddTransaction. With Total_CashIn 300, count 2 and CashIn 100, the
				// result is 200 and count 1.
				game.Total_CashIn -= transaction.CashIn;
				game.Total_CashOut -= transaction.CashOut;
				game.Total_WinLoss -= transaction.WinLoss;
				game.Total_Trans--;
				// Only the count is clamped; cash and win/loss totals may go negative. A game with
				// no transactions left is marked inactive.
				if (game.Total_Trans <= 0)
				{
					game.Total_Trans = 0;
					game.ActiveFlag = false;
				}

				gameService.UpdateTotals(game);
			}
		}	//	method

		/// <summary>
		/// Recomputes totals through RequeryTotals instead of applying one transaction's amounts.
		/// </summary>
		public static void RebuildTotals(int gameId)
		{
			//
			// read the entire game since we may need to update other fields
			//
			lorbeLio.GameServices gameService = new lorbeLio.GameServices();
			Game game = gameService.Read(gameId);
			gameService.RequeryTotals(game);
			// Same clamp as DeleteTransaction, applied after the requery.
			if (game.Total_Trans <= 0)
			{
				game.Total_Trans = 0;
				game.ActiveFlag = false;
			}

			gameService.UpdateTotals(game);
		}	//	method

		public static int GetCount()
		{
			//
			// this is the return value
			//
			lorbeLio.GameServices game = new lorbeLio.GameServices();
			return game.GetCount();
		}	//	method

		public static int Update(Game game)
		{
			lorbeLio.GameServices gameService = new lorbeLio.GameServices();
			return gameService.Update(game);
		}	//	method

		public static int Delete(Game game)
		{
			//
			// this is the return value
			//
			lorbeLio.GameServices gameService = new lorbeLio.GameServices();
			return gameService.Delete(game);
		}	//	method

		public static bool CheckUniqueName(Game game)
		{
			bool retFlag = false;

			lorbeLio.GameServices gameService = new lorbeLio.GameServices();
			
			if (gameService.CheckUniqueName(game.Id, game.Name) == 0)
			{
				retFlag = true;
			}

			return retFlag;
		}	//	method

		public static bool CheckUniqueShortName(Game game)
		{
			bool retFlag = false;

			lorbeLio.GameServices gameService = new lorbeLio.GameServices();
			
			// True only when the data layer reports zero for this id and short name.
			if (gameService.CheckUniqueShortName(game.Id, game.ShortName) == 0)
			{
				retFlag = true;
			}

			return retFlag;
		}	//	method

		public static bool CheckUniqueCode(Game game)
		{
			bool retFlag = false;

			lorbeLio.GameServices gameService = new lorbeLio.GameServices();
			
			if (gameService.CheckUniqueCode(game.Id, game.Code) == 0)
			{
				retFlag = true;
			}

			return retFlag;
		}	//	method

		public static int Create(Game game)
		{
			//
			// this is the return value
			//
			lorbeLio.GameServices gameService = new lorbeLio.GameServices();
			return gameService.Create(game);
		}	//	method

		public static Games ReadAll()
		{
			//
			// NOTE: Return this way so we can add sorting if needed
			//
			lorbeLio.GameServices gameService = new lorbeLio.GameServices();
			return gameService.ReadAll();
		}	//	method

		public static Games ReadAll(GameType gameType)
		{
			//
			// NOTE: Return this way so we can add sorting if needed
			//
			lorbeLio.GameServices gameService = new lorbeLio.GameServices();
			return gameService.ReadAll(gameType);
		}	//	method

		public static Games ReadAll(bool activeFlag)
		{
			//
			// NOTE: Return this way so we can add sorting if needed
			//
			lorbeLio.GameServices gameService = new lorbeLio.GameServices();
			return gameService.ReadAll(activeFlag);
		}	//	method

		public static int ReadIconId(int gameId)
		{
			//
			// NOTE: return from the environment
			//
			lorbeLio.GameServices gameService = new lorbeLio.GameServices();
			return gameService.ReadIconId(gameId);
		}	//	method		

		public static Game Read(int gameId)
		{
			//
			// NOTE: return from the environment
			//
			lorbeLio.GameServices gameService = new lorbeLio.GameServices();
			return gameService.Read(gameId);
		}	//	method		

		public static int UpdateActiveFlag(Game game)
		{
			//
			// NOTE: return from the environment
			//
			lorbeLio.GameServices gameService = new lorbeLio.GameServices();
			return gameService.UpdateActiveFlag(game);
		}	//	method		
	#endregion
	}	//	class
}
