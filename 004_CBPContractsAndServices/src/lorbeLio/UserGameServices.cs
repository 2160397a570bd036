/*
 * Reads, counts, creates, updates and deletes user game records through OleDb. Each method builds
 * its own query from text held in Settings and runs it through the inherited DataConnection
 * helpers. Some values are placed into the query text with ReplaceParameter or Quote; others
 * travel as OleDbParameter lists. Read and ReadAll2 map result rows field by field onto a UserGame
 * and its nested Campaign, Venue and Game objects. UpdateStatistics reads the play rows of one
 * user game, totals them, hands the totals to mitaVio.MitaVios and writes the results back.
 * Database failures are rethrown as a plain Exception whose message starts with a method name or a
 * Settings text.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;

using garreBex;
using ralbeMex;

namespace lorbeLio
{
	/// <summary>
	/// Database Services related to the UserGame Class
	/// </summary>
	public class UserGameServices : DataConnection
	{
		/// <summary>
		/// Adds no setup beyond what DataConnection's constructor does.
		/// </summary>
		public UserGameServices()
		{
		}

		/// <summary>
		/// Counts the user games of one campaign. The campaign id is put into the query text by
		/// ReplaceParameter, and the scalar result is returned unchanged. On failure, callers get a
		/// plain Exception whose message is the method name directly followed by the original
		/// message; the original is not attached as an inner exception.
		/// </summary>
		public int GetCount(int campaignId)
		{
			int UserGameCount = 0;
			string strQuery = ReplaceParameter(Settings.Database_UserGameServices__GetCount, Settings.Database_UserGame_CampaignId, campaignId);

			try
			{
				UserGameCount = this.ExecuteScalar(strQuery);
			}
			catch(Exception Err)
			{
				throw new Exception("UserGameServices.GetCount" + Err.Message);
			}

			return UserGameCount;
		}

		/// <summary>
		/// Narrows the same count to one game type. The enum becomes its stored string through
		/// Game.GetTypeString. The campaign id and that string are then substituted into the query
		/// text one after the other.
		/// </summary>
		public int GetCount(int campaignId, GameType gameType)
		{
			int UserGameCount = 0;
			string gameTypeString = Game.GetTypeString(gameType);
			
			string strQuery = ReplaceParameter(Settings.Database_UserGameServices__GetCount_CampaignId, Settings.Database_UserGame_CampaignId, campaignId);
			strQuery = ReplaceParameter(strQuery, Settings.Database_Game_Type, gameTypeString);

			try
			{
				UserGameCount = this.ExecuteScalar(strQuery);
			}
			catch(Exception Err)
			{
				throw new Exception("UserGameServices.GetCount" + Err.Message);
			}

			return UserGameCount;
		}
		
		/// <summary>
		/// Returns the name column of the first row for the given id, or an empty string when the
		/// reader yields no row.
		/// </summary>
		public string GetUserGameName(int userGameId)
		{
			string UserGameName = "";
			OleDbDataReader objORdr = null;

			string strQuery = ReplaceParameter(Settings.Database_UserGameServices__GetUserGameName, Settings.Database_UserGame_Id, userGameId);
	
			try
			{
				objORdr = this.ExecuteReader(strQuery);
				if (objORdr.Read())
				{ 
					UserGameName = this.ReadStringByName(objORdr, Settings.Database_UserGame_Name, "");
				}
				// Closing here ends the reader on the normal path. The finally block repeats the
				// check, so the reader is also closed when Read or ReadStringByName throws.
				if (!objORdr.IsClosed) {objORdr.Close();}
			}
			catch(Exception Err)
			{
				throw new Exception("UserGameServices.GetUserGameName:" + Err.Message);
			}
			finally
			{
				if (objORdr != null && !objORdr.IsClosed) 
				{
					objORdr.Close();
				}
			}

			return UserGameName;	
		}


		/// <summary>
		/// Passes the id and the name as OleDb parameters and returns the raw count from the query;
		/// callers decide what a count above zero means. OleDb binds parameters by position, so the
		/// order of these two Add calls has to follow the order of the placeholders in the stored
		/// query.
		/// </summary>
		public int CheckUniqueName(int id, string name)
		{
			int NameCount = 0;

			string strQuery = Settings.Database_UserGameServices__CheckUniqueName;

			try
			{
				List<OleDbParameter> parameters = new List<OleDbParameter>();
				parameters.Add(this.CreateParameter(Settings.Database_UserGame_Id, OleDbType.BigInt, id));
				parameters.Add(this.CreateParameter(Settings.Database_UserGame_Name, OleDbType.VarChar, name));

				NameCount = this.ExecuteScalar(strQuery, parameters);
			}
			catch(Exception Err)
			{
				throw new Exception("UserGameServices.CheckUniqueName" + Err.Message);
			}

			return NameCount;				
		}


		/// <summary>
		/// Builds a UserGame from the row found by id. The object is created before the query runs,
		/// so when no row matches the caller gets a UserGame with default field values rather than
		/// null. Since every failure is rethrown, the returned value is never null.
		/// </summary>
		public UserGame Read(int userGameId)
		{
			UserGame userGame = null;
			OleDbDataReader objORdr = null;

			string strQuery = Settings.Database_UserGameServices__Read;
	
			try
			{
				userGame = new UserGame();
				List<OleDbParameter> parameters = new List<OleDbParameter>();
				parameters.Add(this.CreateParameter(Settings.Database_UserGame_Id, OleDbType.BigInt, userGameId));

				objORdr = this.ExecuteReader(strQuery, parameters);
				// Only the first row is read; any further rows are ignored.
				if (objORdr.Read())
				{ 
					userGame.Id = ReadInt32ByName(objORdr, Settings.Database_UserGame_Id);
					userGame.Code = ReadStringByName(objORdr, Settings.Database_UserGame_Code);
					userGame.Name = ReadStringByName(objORdr, Settings.Database_UserGame_Name);

					// Type is stored as text and turned back into the enum by Game.GetTypeEnum,
					// the counterpart of the Game.GetTypeString call used when writing.
					string typeString = ReadStringByName(objORdr, Settings.Database_Game_Type);
					userGame.Type = Game.GetTypeEnum(typeString);

					// ActiveFlag is also stored as text. GetBooleanFlag converts it to a bool
					// here, while Create and UpdateStatistics use the bool-to-text overload.
					userGame.ActiveFlag = GetBooleanFlag(ReadStringByName(objORdr, Settings.Database_Game_ActiveFlag));
					
					userGame.CreatedDate = ReadDateTimeByName(objORdr, Settings.Database_UserGame_CreatedDate);
					userGame.UpdatedDate = ReadDateTimeByName(objORdr, Settings.Database_UserGame_UpdatedDate);
					userGame.LastPlayedDate = ReadDateTimeByName(objORdr, Settings.Database_UserGame_LastPlayedDate);

					userGame.IconId = ReadInt32ByName(objORdr, Settings.Database_UserGame_Icon_Id);

					userGame.Ring_Ante = ReadDoubleByName(objORdr, Settings.Database_UserGame_Ring_Ante);
					userGame.Ring_MinBuyIn = ReadDoubleByName(objORdr, Settings.Database_UserGame_Ring_MinBuyIn);
					userGame.Ring_MaxBuyIn = ReadDoubleByName(objORdr, Settings.Database_UserGame_Ring_MaxBuyIn);
					userGame.Ring_SmallBlind = ReadDoubleByName(objORdr, Settings.Database_UserGame_Ring_SmallBlind);
					userGame.Ring_BigBlind = ReadDoubleByName(objORdr, Settings.Database_UserGame_Ring_BigBlind);
					userGame.Ring_RakePercentage = ReadInt32ByName(objORdr, Settings.Database_UserGame_Ring_RakePercentage);
					userGame.Ring_RakeMax = ReadDoubleByName(objORdr, Settings.Database_UserGame_Ring_RakeMax);

					userGame.Table_MinBet = ReadDoubleByName(objORdr, Settings.Database_UserGame_Table_MinBet);
					userGame.Table_MaxBet = ReadDoubleByName(objORdr, Settings.Database_UserGame_Table_MaxBet);

					userGame.Torn_BuyIn = ReadDoubleByName(objORdr, Settings.Database_UserGame_Torn_BuyIn);
					userGame.Torn_BuyInCommission = ReadDoubleByName(objORdr, Settings.Database_UserGame_Torn_BuyInCommission);
					userGame.Torn_RebuyAmount = ReadDoubleByName(objORdr, Settings.Database_UserGame_Torn_RebuyAmount);

					userGame.Total_CashIn = ReadDoubleByName(objORdr, Settings.Database_UserGame_Total_CashIn);
					userGame.Total_CashOut = ReadDoubleByName(objORdr, Settings.Database_UserGame_Total_CashOut);
					userGame.Total_Commission = ReadDoubleByName(objORdr, Settings.Database_UserGame_Total_Commission);
					userGame.Total_TimesPlayed = ReadInt32ByName(objORdr, Settings.Database_UserGame_Total_TimesPlayed);
					userGame.Total_TimesPlayedWon = ReadInt32ByName(objORdr, Settings.Database_UserGame_Total_TimesPlayedWon);
					userGame.Total_MinutesPlayed = ReadInt32ByName(objORdr, Settings.Database_UserGame_Total_MinutesPlayed);
					userGame.Total_WinLoss = ReadDoubleByName(objORdr, Settings.Database_UserGame_Total_WinLoss);
					
					userGame.WinLoss_StdDev = ReadDoubleByName(objORdr, Settings.Database_UserGame_WinLoss_StdDev);
					userGame.WinLoss_Ave = ReadDoubleByName(objORdr, Settings.Database_UserGame_WinLoss_Ave);
					userGame.WinLoss_Ratio = ReadDoubleByName(objORdr, Settings.Database_UserGame_WinLoss_Ratio);
					userGame.WinLoss_ROI = ReadDoubleByName(objORdr, Settings.Database_UserGame_WinLoss_ROI);
					userGame.WinLoss_HourRate = ReadDoubleByName(objORdr, Settings.Database_UserGame_WinLoss_HourRate);
					userGame.WinLoss_HourStdDev = ReadDoubleByName(objORdr, Settings.Database_UserGame_WinLoss_HourStdDev);
					
					userGame.Notes = ReadStringByName(objORdr, Settings.Database_UserGame_Notes);

					// These lines write into Campaign, Campaign.BankRoll, Venue and Game without
					// creating them, so a new UserGame has to supply those objects. Only their
					// ids, codes and names are filled, not full records.
					userGame.Campaign.Id = ReadInt32ByName(objORdr, Settings.Database_UserGame_CampaignId);
					userGame.Campaign.BankRoll.Id = ReadInt32ByName(objORdr, Settings.Database_UserGame_BankRollId);

					userGame.Venue.Id = ReadInt32ByName(objORdr, Settings.Database_UserGame_VenueId);
					userGame.Venue.Code = ReadStringByName(objORdr, Settings.Database_UserGame_VenueCode);
					userGame.Venue.Name = ReadStringByName(objORdr, Settings.Database_UserGame_VenueName);

					userGame.Game.Id = ReadInt32ByName(objORdr, Settings.Database_UserGame_GameId);
					userGame.Game.Code = ReadStringByName(objORdr, Settings.Database_UserGame_GameCode);
					userGame.Game.Name = ReadStringByName(objORdr, Settings.Database_UserGame_GameName);
					userGame.Game.ShortName = ReadStringByName(objORdr, Settings.Database_UserGame_GameShortName);

				}

				if (!objORdr.IsClosed) {objORdr.Close();}
			}
			catch(Exception Err)
			{
				throw new Exception("UserGameServices.Read" + Err.Message);
			}
			finally
			{
				if (objORdr != null && !objORdr.IsClosed) 
				{
					objORdr.Close();
				}
			}
			return userGame;
		}

		/// <summary>
		/// Lists user games, filtered by game type, play date range and venue, by building the
		/// WHERE clause one condition at a time. Each filter can be switched off: GameType.Null,
		/// DateTime.MinValue and a venue id of zero or less skip it. Every branch leaves the text
		/// ending in WHERE or " AND ", so the text appended last from
		/// Settings.Database_UserGameServices__ReadAllSort is what follows directly after it.
		/// </summary>
		public UserGames ReadAll2(GameType gameType, DateTime searchDateFrom, DateTime searchDateTo, int searchVenueId)
		{
			OleDbDataReader objORdr=null;

			// strV1 and strV2 come from Settings and serve both as the placeholders written into
			// the SQL and as the names of the matching parameters.
			string  strV1 = Settings.Database_FROM_Campaign_From_Play_To;
			string  strV2 = Settings.Database_FROM_Campaign_To_Play_To;
			List<OleDbParameter> p = new List<OleDbParameter>();
			
			UserGames UserGames = new UserGames();
			UserGames.Items = new List<UserGame>();

			string strQuery = Settings.Database_UserGameServices__ReadAll2;
			if (gameType == GameType.Null)
			{
				strQuery = strQuery + Settings.Database_WHERE;
			}
			else
			{
				// The game type is quoted into the text with Quote instead of being passed as a
				// parameter, so it adds no entry to p.
				strQuery = strQuery + Settings.Database_WHERE  
						+ "(" + Settings.Database_Game_Type +"="+ Quote(Game.GetTypeString(gameType)) + ")"
						+ " AND ";
			}

			// The start bound compares the full stored date and time. A play at 21:00 on the start
			// day therefore still passes a start date of that day.
			if ((searchDateFrom != System.DateTime.MinValue))
			{
				strQuery = strQuery 
					+ "(" + Settings.Database_Play_PlayDateTime +">="+ strV1 +")"
					+ " AND ";
				
				// Parameters are added in the same order as their conditions appear in the text,
				// which OleDb needs because it binds parameters by position.
				p.Add(this.CreateParameter(strV1, OleDbType.DBDate, searchDateFrom));
			}

			if ((searchDateTo != System.DateTime.MinValue))
			{
				// The end bound compares DateValue of the play time, which keeps only the date
				// part in Access SQL. An end date of 5 March therefore keeps a play at 5 March
				// 21:00, which a plain comparison with midnight would drop.
				strQuery = strQuery 
					+ "(DateValue(" + Settings.Database_Play_PlayDateTime +")<="+ strV2 +")"
					+ " AND ";

				p.Add(this.CreateParameter(strV2, OleDbType.DBDate, searchDateTo));
			}

			if(searchVenueId>0)
			{
				// The venue condition writes its placeholder as "@" plus the Settings name, while
				// the date conditions use the Settings values exactly as written.
				strQuery = strQuery + "(" + Settings.Database_Venue_Id + "=@" + Settings.Database_UserGame_VenueId + ")" + " AND ";
				p.Add(this.CreateParameter(Settings.Database_UserGame_VenueId, OleDbType.BigInt, searchVenueId));
			}

			strQuery = strQuery + Settings.Database_UserGameServices__ReadAllSort;

			try
			{
				// When neither a date filter nor a venue filter is active, p is empty and the
				// parameterless overload is used.
				if (p.Count>0)
				{
					objORdr = this.ExecuteReader(strQuery, p);
				}
				else
				{
					objORdr = this.ExecuteReader(strQuery);
				}

				while (objORdr.Read())
				{
					// Adds one UserGame per row, in the order the query returns. Unlike Read, this
					// loop does not fill Game.ShortName.
					UserGame userGame = new UserGame();
					
					userGame.Id = ReadInt32ByName(objORdr, Settings.Database_UserGame_Id);
					userGame.Code = ReadStringByName(objORdr, Settings.Database_UserGame_Code);
					userGame.Name = ReadStringByName(objORdr, Settings.Database_UserGame_Name);

					string typeString = ReadStringByName(objORdr, Settings.Database_Game_Type);
					userGame.Type = Game.GetTypeEnum(typeString);

					userGame.ActiveFlag = GetBooleanFlag(ReadStringByName(objORdr, Settings.Database_Game_ActiveFlag));
					
					userGame.CreatedDate = ReadDateTimeByName(objORdr, Settings.Database_UserGame_CreatedDate);
					userGame.UpdatedDate = ReadDateTimeByName(objORdr, Settings.Database_UserGame_UpdatedDate);
					userGame.LastPlayedDate = ReadDateTimeByName(objORdr, Settings.Database_UserGame_LastPlayedDate);

					userGame.IconId = ReadInt32ByName(objORdr, Settings.Database_UserGame_Icon_Id);

					userGame.Ring_Ante = ReadDoubleByName(objORdr, Settings.Database_UserGame_Ring_Ante);
					userGame.Ring_MinBuyIn = ReadDoubleByName(objORdr, Settings.Database_UserGame_Ring_MinBuyIn);
					userGame.Ring_MaxBuyIn = ReadDoubleByName(objORdr, Settings.Database_UserGame_Ring_MaxBuyIn);
					userGame.Ring_SmallBlind = ReadDoubleByName(objORdr, Settings.Database_UserGame_Ring_SmallBlind);
					userGame.Ring_BigBlind = ReadDoubleByName(objORdr, Settings.Database_UserGame_Ring_BigBlind);
					userGame.Ring_RakePercentage = ReadInt32ByName(objORdr, Settings.Database_UserGame_Ring_RakePercentage);
					userGame.Ring_RakeMax = ReadDoubleByName(objORdr, Settings.Database_UserGame_Ring_RakeMax);

					userGame.Table_MinBet = ReadDoubleByName(objORdr, Settings.Database_UserGame_Table_MinBet);
					userGame.Table_MaxBet = ReadDoubleByName(objORdr, Settings.Database_UserGame_Table_MaxBet);

					userGame.Torn_BuyIn = ReadDoubleByName(objORdr, Settings.Database_UserGame_Torn_BuyIn);
					userGame.Torn_BuyInCommission = ReadDoubleByName(objORdr, Settings.Database_UserGame_Torn_BuyInCommission);
					userGame.Torn_RebuyAmount = ReadDoubleByName(objORdr, Settings.Database_UserGame_Torn_RebuyAmount);

					userGame.Total_CashIn = ReadDoubleByName(objORdr, Settings.Database_UserGame_Total_CashIn);
					userGame.Total_CashOut = ReadDoubleByName(objORdr, Settings.Database_UserGame_Total_CashOut);
					userGame.Total_Commission = ReadDoubleByName(objORdr, Settings.Database_UserGame_Total_Commission);
					userGame.Total_TimesPlayed = ReadInt32ByName(objORdr, Settings.Database_UserGame_Total_TimesPlayed);
					userGame.Total_TimesPlayedWon = ReadInt32ByName(objORdr, Settings.Database_UserGame_Total_TimesPlayedWon);
					userGame.Total_MinutesPlayed = ReadInt32ByName(objORdr, Settings.Database_UserGame_Total_MinutesPlayed);
					userGame.Total_WinLoss = ReadDoubleByName(objORdr, Settings.Database_UserGame_Total_WinLoss);
					
					userGame.WinLoss_StdDev = ReadDoubleByName(objORdr, Settings.Database_UserGame_WinLoss_StdDev);
					userGame.WinLoss_Ave = ReadDoubleByName(objORdr, Settings.Database_UserGame_WinLoss_Ave);
					userGame.WinLoss_Ratio = ReadDoubleByName(objORdr, Settings.Database_UserGame_WinLoss_Ratio);
					userGame.WinLoss_ROI = ReadDoubleByName(objORdr, Settings.Database_UserGame_WinLoss_ROI);
					userGame.WinLoss_HourRate = ReadDoubleByName(objORdr, Settings.Database_UserGame_WinLoss_HourRate);
					userGame.WinLoss_HourStdDev = ReadDoubleByName(objORdr, Settings.Database_UserGame_WinLoss_HourStdDev);
					
					userGame.Notes = ReadStringByName(objORdr, Settings.Database_UserGame_Notes);

					userGame.Game.Id = ReadInt32ByName(objORdr, Settings.Database_UserGame_GameId);
					userGame.Game.Code = ReadStringByName(objORdr, Settings.Database_UserGame_GameCode);
					userGame.Game.Name = ReadStringByName(objORdr, Settings.Database_UserGame_GameName);
					
					userGame.Venue.Id = ReadInt32ByName(objORdr, Settings.Database_UserGame_VenueId);
					userGame.Venue.Code = ReadStringByName(objORdr, Settings.Database_UserGame_VenueCode);
					userGame.Venue.Name = ReadStringByName(objORdr, Settings.Database_UserGame_VenueName);

					userGame.Campaign.Id = ReadInt32ByName(objORdr, Settings.Database_UserGame_CampaignId);
					userGame.Campaign.BankRoll.Id = ReadInt32ByName(objORdr, Settings.Database_UserGame_BankRollId);

					UserGames.Items.Add(userGame);
				}
				if (!objORdr.IsClosed) {objORdr.Close();}
			}
			catch(Exception Err)
			{
				throw new Exception("UserGameServices.ReadAll2" + Err.Message);
			}
			finally
			{
				if (objORdr != null && !objORdr.IsClosed) 
				{
					objORdr.Close();
				}
			}

			return UserGames;
		}

		
		/// <summary>
		/// Inserts a new user game in two steps. It first takes the next id from IdControlServices
		/// and stores it in userGame.Id, then runs the insert with every field as a parameter. The
		/// caller's object is changed in place, so after a failed insert it still carries the newly
		/// taken id. The method returns that id.
		/// </summary>
		public int Create(UserGame userGame)
		{
			//Get Next ID
			string strQuery = Settings.Database_UserGameServices__Create;

			try
			{
				IdControlServices idControlServices = new IdControlServices();
				userGame.Id = idControlServices.GetNextId(Settings.Database_IdControl_UserGame_Id);

			}
			catch(Exception Err)
			{
				// The id step has its own error text, so a failure to get an id can be told apart
				// from a failure of the insert itself.
				throw new Exception(Settings.Database_IdControl_Error_UserGame_Id + Err.Message);
			}

			//Create UserGame
			try
			{
				List<OleDbParameter> p = new List<OleDbParameter>();

				// The order of these Add calls has to match the placeholder order of the insert
				// text, since OleDb binds by position. Adding or moving a column means changing
				// both together.
				p.Add(this.CreateParameter(Settings.Database_UserGame_Id, OleDbType.BigInt, userGame.Id));
				p.Add(this.CreateParameter(Settings.Database_UserGame_Code, OleDbType.VarChar, userGame.Code));
				p.Add(this.CreateParameter(Settings.Database_UserGame_Name,	OleDbType.VarChar, userGame.Name));
				p.Add(this.CreateParameter(Settings.Database_Game_Type, OleDbType.VarChar, Game.GetTypeString(userGame.Type)));
				p.Add(this.CreateParameter(Settings.Database_Game_ActiveFlag, OleDbType.VarChar, GetBooleanFlag(userGame.ActiveFlag)));

				p.Add(this.CreateParameter(Settings.Database_UserGame_CreatedDate, OleDbType.Date, userGame.CreatedDate));
				p.Add(this.CreateParameter(Settings.Database_UserGame_UpdatedDate, OleDbType.Date, userGame.UpdatedDate));
				// LastPlayedDate is given the value of CreatedDate, so a new record starts with
				// both dates equal.
				p.Add(this.CreateParameter(Settings.Database_UserGame_LastPlayedDate, OleDbType.Date, userGame.CreatedDate));
				
				p.Add(this.CreateParameter(Settings.Database_UserGame_Icon_Id, OleDbType.BigInt, userGame.IconId));
				
				p.Add(this.CreateParameter(Settings.Database_UserGame_Ring_Ante, OleDbType.Double, userGame.Ring_Ante));
				p.Add(this.CreateParameter(Settings.Database_UserGame_Ring_MinBuyIn, OleDbType.Double,userGame.Ring_MinBuyIn));
				p.Add(this.CreateParameter(Settings.Database_UserGame_Ring_MaxBuyIn, OleDbType.Double,userGame.Ring_MaxBuyIn));
				p.Add(this.CreateParameter(Settings.Database_UserGame_Ring_SmallBlind,OleDbType.Double, userGame.Ring_SmallBlind));
				p.Add(this.CreateParameter(Settings.Database_UserGame_Ring_BigBlind, OleDbType.Double,userGame.Ring_BigBlind));
				p.Add(this.CreateParameter(Settings.Database_UserGame_Ring_RakePercentage, OleDbType.BigInt, userGame.Ring_RakePercentage));
				p.Add(this.CreateParameter(Settings.Database_UserGame_Ring_RakeMax, OleDbType.Double, userGame.Ring_RakeMax));

				p.Add(this.CreateParameter(Settings.Database_UserGame_Table_MinBet, OleDbType.Double, userGame.Table_MinBet));
				p.Add(this.CreateParameter(Settings.Database_UserGame_Table_MaxBet, OleDbType.Double, userGame.Table_MaxBet));

				p.Add(this.CreateParameter(Settings.Database_UserGame_Torn_BuyIn, OleDbType.Double, userGame.Torn_BuyIn));
				p.Add(this.CreateParameter(Settings.Database_UserGame_Torn_BuyInCommission, OleDbType.Double, userGame.Torn_BuyInCommission));
				p.Add(this.CreateParameter(Settings.Database_UserGame_Torn_RebuyAmount, OleDbType.Double, userGame.Torn_RebuyAmount));

				p.Add(this.CreateParameter(Settings.Database_UserGame_Total_CashIn, OleDbType.Double, userGame.Total_CashIn));
				p.Add(this.CreateParameter(Settings.Database_UserGame_Total_CashOut,OleDbType.Double, userGame.Total_CashOut));
				p.Add(this.CreateParameter(Settings.Database_UserGame_Total_Commission,OleDbType.Double, userGame.Total_Commission));
				p.Add(this.CreateParameter(Settings.Database_UserGame_Total_TimesPlayed, OleDbType.BigInt, userGame.Total_TimesPlayed));
				p.Add(this.CreateParameter(Settings.Database_UserGame_Total_TimesPlayedWon, OleDbType.BigInt, userGame.Total_TimesPlayedWon));
				p.Add(this.CreateParameter(Settings.Database_UserGame_Total_MinutesPlayed, OleDbType.BigInt, userGame.Total_MinutesPlayed));
				p.Add(this.CreateParameter(Settings.Database_UserGame_Total_WinLoss, OleDbType.Double, userGame.Total_WinLoss));
				
				p.Add(this.CreateParameter(Settings.Database_UserGame_WinLoss_StdDev, OleDbType.Double, userGame.WinLoss_StdDev));
				p.Add(this.CreateParameter(Settings.Database_UserGame_WinLoss_Ave, OleDbType.Double, userGame.WinLoss_Ave));
				p.Add(this.CreateParameter(Settings.Database_UserGame_WinLoss_Ratio, OleDbType.Double, userGame.WinLoss_Ratio));
				p.Add(this.CreateParameter(Settings.Database_UserGame_WinLoss_ROI, OleDbType.Double, userGame.WinLoss_ROI));
				p.Add(this.CreateParameter(Settings.Database_UserGame_WinLoss_HourRate, OleDbType.Double, userGame.WinLoss_HourRate));
				p.Add(this.CreateParameter(Settings.Database_UserGame_WinLoss_HourStdDev, OleDbType.Double, userGame.WinLoss_HourStdDev));
				
				p.Add(this.CreateParameter(Settings.Database_UserGame_CampaignId, OleDbType.BigInt, userGame.Campaign.Id));
				p.Add(this.CreateParameter(Settings.Database_UserGame_BankRollId, OleDbType.BigInt, userGame.Campaign.BankRoll.Id));

				p.Add(this.CreateParameter(Settings.Database_UserGame_VenueId, OleDbType.BigInt, userGame.Venue.Id));
				p.Add(this.CreateParameter(Settings.Database_UserGame_GameId, OleDbType.BigInt, userGame.Game.Id));

				// Notes is passed as LongVarChar, while the other text fields go as VarChar.
				p.Add(this.CreateParameter(Settings.Database_UserGame_Notes, OleDbType.LongVarChar, userGame.Notes));

				this.ExecuteNonQuery(strQuery, p);
			}
			catch(Exception Err)
			{
				throw new Exception(Settings.Database_Create_Error_UserGame + Err.Message);
			}			
			return userGame.Id;
		}

		/// <summary>
		/// Updates the editable fields of an existing row. The id is placed into the query text,
		/// and the rest are sent as parameters in placeholder order. Type, ActiveFlag, CreatedDate,
		/// LastPlayedDate, the campaign and bankroll ids, and all totals and statistics are not
		/// passed here. The method returns whatever ExecuteNonQuery gives back.
		/// </summary>
		public int Update(UserGame userGame)
		{
			//Update UserGame
			int iRetVal = 0;

			string strQuery = ReplaceParameter(Settings.Database_UserGameServices__Update, Settings.Database_UserGame_Id, userGame.Id);

			try
			{
				List<OleDbParameter> p = new List<OleDbParameter>();
				p.Add(this.CreateParameter(Settings.Database_UserGame_Code, OleDbType.VarChar, userGame.Code));
				p.Add(this.CreateParameter(Settings.Database_UserGame_Name, OleDbType.VarChar, userGame.Name));
				p.Add(this.CreateParameter(Settings.Database_UserGame_UpdatedDate, OleDbType.Date, userGame.UpdatedDate));
				p.Add(this.CreateParameter(Settings.Database_UserGame_Icon_Id, OleDbType.BigInt, userGame.IconId));
				
				p.Add(this.CreateParameter(Settings.Database_UserGame_Ring_Ante, OleDbType.Double, userGame.Ring_Ante));
				p.Add(this.CreateParameter(Settings.Database_UserGame_Ring_MinBuyIn, OleDbType.Double, userGame.Ring_MinBuyIn));
				p.Add(this.CreateParameter(Settings.Database_UserGame_Ring_MaxBuyIn, OleDbType.Double, userGame.Ring_MaxBuyIn));
				p.Add(this.CreateParameter(Settings.Database_UserGame_Ring_SmallBlind, OleDbType.Double, userGame.Ring_SmallBlind));
				p.Add(this.CreateParameter(Settings.Database_UserGame_Ring_BigBlind, OleDbType.Double, userGame.Ring_BigBlind));
				p.Add(this.CreateParameter(Settings.Database_UserGame_Ring_RakePercentage, OleDbType.BigInt, userGame.Ring_RakePercentage));
				p.Add(this.CreateParameter(Settings.Database_UserGame_Ring_RakeMax, OleDbType.Double, userGame.Ring_RakeMax));

				p.Add(this.CreateParameter(Settings.Database_UserGame_Table_MinBet, OleDbType.Double, userGame.Table_MinBet));
				p.Add(this.CreateParameter(Settings.Database_UserGame_Table_MaxBet, OleDbType.Double, userGame.Table_MaxBet));

				p.Add(this.CreateParameter(Settings.Database_UserGame_Torn_BuyIn, OleDbType.Double, userGame.Torn_BuyIn));
				p.Add(this.CreateParameter(Settings.Database_UserGame_Torn_BuyInCommission, OleDbType.Double, userGame.Torn_BuyInCommission));
				p.Add(this.CreateParameter(Settings.Database_UserGame_Torn_RebuyAmount, OleDbType.Double, userGame.Torn_RebuyAmount));

				p.Add(this.CreateParameter(Settings.Database_UserGame_VenueId, OleDbType.BigInt, userGame.Venue.Id));
				p.Add(this.CreateParameter(Settings.Database_UserGame_GameId, OleDbType.BigInt, userGame.Game.Id));

				p.Add(this.CreateParameter(Settings.Database_UserGame_Notes, OleDbType.LongVarChar, userGame.Notes));

				iRetVal = this.ExecuteNonQuery(strQuery, p);
			}
			catch(Exception Err)
			{
				throw new Exception(Settings.Database_Update_Error_UserGame + Err.Message);
			}

			return iRetVal;
		}


		//UpdateColumn
		public int UpdateColumn(int userGameId, string columnName, double value)
		{
			// Writes one numeric value to one named column of one row, putting both the column
			// name and the value straight into the SQL text. The value is formatted with
			// Settings.DatabaseNumberFormat. For example, column Total_CashIn, value 12.5 and id 7
			// give UPDATE userGame SET Total_CashIn=12.5 WHERE userGameId=7, if that format prints
			// the value as 12.5.
			int iRetVal = 0;

			string strQuery = "UPDATE userGame SET "
								+ columnName 
								+ "=" + value.ToString(Settings.DatabaseNumberFormat) 
								+ " WHERE userGameId=" + userGameId.ToString();
				
			try
			{
				// The text is built before this check, but it reaches the database only after
				// IsSafeColumnName accepts the name. The ArgumentException thrown here is caught
				// just below and comes out as a plain Exception with the method prefix.
				if (!IsSafeColumnName(columnName))
				{
					throw new ArgumentException("columnName");
				}
				iRetVal = this.ExecuteNonQuery(strQuery);
			}
			catch(Exception Err)
			{
				throw new Exception("UserGameServices.UpdateColumn" + Err.Message);
			}

			return iRetVal;
		}

		/// <summary>
		/// Accepts a non-empty name made only of letters, digits, underscores and dots, such as
		/// Ring_Ante or userGame.Ring_Ante. It rejects Ring Ante because of the space and Ring;Ante
		/// because of the semicolon. char.IsLetterOrDigit also accepts letters and digits outside
		/// ASCII. A null or empty name returns false.
		/// </summary>
		private static bool IsSafeColumnName(string columnName)
		{
			if (string.IsNullOrEmpty(columnName)) return false;
			foreach (char c in columnName)
			{
				if (!char.IsLetterOrDigit(c) && c != '_' && c != '.') return false;
			}
			return true;
		}


		//UpdateStatisitics
		public void UpdateStatistics(int userGameId)
		{

			// Recomputes and stores the totals and statistics of one user game from its play rows
			// in three steps: read and sum the rows, derive the statistics, then write everything
			// back with one update.
			OleDbDataReader objORdr = null;
			
			// The two lists are filled side by side, one entry per play row, so index i in each
			// belongs to the same play. Win/loss amounts are stored as double and minutes as int.
			System.Collections.ArrayList winLossIndividualArrayList = new System.Collections.ArrayList();
			System.Collections.ArrayList winLossIndividualHourArrayList = new System.Collections.ArrayList();

			double totalCashWinLoss = 0;
			double totalCashIn = 0;
			double totalCashOut = 0;
			double totalCashCommission = 0;
			
			int totalTimesPlayed = 0;
			int totalTimesWon = 0;
			int totalMinutesPlayed = 0;
			
			// These stay 0 when there are no rows, or when a calculation below throws before
			// reaching them.
			double average = 0;
			double stdDev = 0;
			double ratio = 0;
			double roi = 0;
			double winLossHourRate = 0;
			double winLossHourStdDev = 0;

			try
			{
				string strQuery = Settings.Database_UserGameServices__UpdateStatistics;
				strQuery = ReplaceParameter(strQuery, Settings.Database_UserGame_Id, userGameId);

				objORdr = this.ExecuteReader(strQuery);
				while (objORdr.Read())
				{
					double cashWinLoss = this.ReadDoubleByName(objORdr, Settings.Database_Play_CashWinLoss);
					double cashIn = this.ReadDoubleByName(objORdr, Settings.Database_Play_CashIn);
					double cashOut = this.ReadDoubleByName(objORdr, Settings.Database_Play_CashOut);
					double cashCommission = this.ReadDoubleByName(objORdr, Settings.Database_Play_CashCommission);
					int minutesPlayed = this.ReadInt32ByName(objORdr, Settings.Database_Play_MinutesPlayed);

					winLossIndividualArrayList.Add(cashWinLoss);
					winLossIndividualHourArrayList.Add(minutesPlayed);

					// A result of exactly 0 counts as a win. With plays of -10, 0 and 25,
					// totalTimesWon becomes 2, totalTimesPlayed 3 and totalCashWinLoss 15.
					if (cashWinLoss >= 0) totalTimesWon++;
									
					totalCashWinLoss = totalCashWinLoss + cashWinLoss;
					totalCashIn = totalCashIn + cashIn;
					totalCashOut = totalCashOut + cashOut;
					totalCashCommission = totalCashCommission + cashCommission;
					totalMinutesPlayed = totalMinutesPlayed + minutesPlayed;
					totalTimesPlayed++;

				}
				if (!objORdr.IsClosed) {objORdr.Close();}
				objORdr = null;
			}
			catch(Exception Err)
			{
				throw new Exception(Settings.Database_Update_UserGame_Statistics + Err.Message);
			}

			// Any exception from these calculations is discarded. Results computed before it keep
			// their values, the rest stay 0, and the update below still runs.
			try
			{
				average = mitaVio.MitaVios.CalculateAverage(totalCashWinLoss,(double)totalTimesPlayed);
				// stdDev takes the average from the line above, and winLossHourStdDev takes
				// winLossHourRate, so these calls have to stay after the ones that produce their
				// inputs.
				stdDev = mitaVio.MitaVios.CalculateStdDev(winLossIndividualArrayList,average);
				ratio = mitaVio.MitaVios.CalculateWinLossRatio(totalTimesPlayed, totalTimesWon);
				winLossHourRate = mitaVio.MitaVios.CalculateWinLossHourRate(totalCashWinLoss, totalMinutesPlayed);
				winLossHourStdDev = mitaVio.MitaVios.CalculateStdDevHour(winLossIndividualArrayList, winLossIndividualHourArrayList, winLossHourRate);
				roi = mitaVio.MitaVios.CalculateROI(totalCashIn, totalCashOut);				
			}
			catch
			{

			}

					
			//Update statistics 
			try
			{
				// The id goes into the text. The other values are parameters whose Add order must
				// follow the placeholders of the update text.
				string strQuery = ReplaceParameter(Settings.Database_UserGameService__Update_Statistics, Settings.Database_UserGame_Id, userGameId);
				
				List<OleDbParameter> p = new List<OleDbParameter>();
				// ActiveFlag depends on whether any play row was read, so a user game with no
				// plays is written as inactive with all totals at 0.
				p.Add(this.CreateParameter(Settings.Database_Game_ActiveFlag, OleDbType.VarChar, GetBooleanFlag(totalTimesPlayed > 0)));
				// LastPlayedDate is set to the time of this call, not taken from the play rows.
				p.Add(this.CreateParameter(Settings.Database_UserGame_LastPlayedDate, OleDbType.Date, System.DateTime.Now));

				p.Add(this.CreateParameter(Settings.Database_UserGame_Total_WinLoss, OleDbType.Double, totalCashWinLoss));
				p.Add(this.CreateParameter(Settings.Database_UserGame_Total_CashIn, OleDbType.Double, totalCashIn));
				p.Add(this.CreateParameter(Settings.Database_UserGame_Total_CashOut, OleDbType.Double, totalCashOut));
				p.Add(this.CreateParameter(Settings.Database_UserGame_Total_Commission, OleDbType.Double, totalCashCommission));
				p.Add(this.CreateParameter(Settings.Database_UserGame_Total_TimesPlayed, OleDbType.BigInt, totalTimesPlayed));
				p.Add(this.CreateParameter(Settings.Database_UserGame_Total_TimesPlayedWon, OleDbType.BigInt, totalTimesWon));
				p.Add(this.CreateParameter(Settings.Database_UserGame_Total_MinutesPlayed, OleDbType.BigInt, totalMinutesPlayed));

				p.Add(this.CreateParameter(Settings.Database_UserGame_WinLoss_StdDev, OleDbType.Double, stdDev));
				p.Add(this.CreateParameter(Settings.Database_UserGame_WinLoss_Ave, OleDbType.Double, average));
				p.Add(this.CreateParameter(Settings.Database_UserGame_WinLoss_Ratio, OleDbType.Double, ratio));
				p.Add(this.CreateParameter(Settings.Database_UserGame_WinLoss_ROI, OleDbType.Double, roi));
				p.Add(this.CreateParameter(Settings.Database_UserGame_WinLoss_HourRate, OleDbType.Double, winLossHourRate));
				p.Add(this.CreateParameter(Settings.Database_UserGame_WinLoss_HourStdDev, OleDbType.Double, winLossHourStdDev));

				this.ExecuteNonQuery(strQuery, p);
			}
			catch(Exception Err)
			{
				throw new Exception(Settings.Database_Update_UserGame_Statistics + Err.Message);
			}

		}
		
		//Delete
		public int Delete(UserGame userGame)
		{
			// Runs two deletes keyed by the user game id, the Delete_Play query first and then
			// Delete_Session. It returns only the count from the first; the second count is
			// discarded. A failure in either comes out with the same
			// Settings.Database_Delete_UserGame_Play message text.
			int iRetVal = 0;

			//Delete Play
			string strQuery = ReplaceParameter(Settings.Database_UserGameServices__Delete_Play, Settings.Database_UserGame_Id, userGame.Id);
			try
			{
				iRetVal = this.ExecuteNonQuery(strQuery);

				//Delete Session
				strQuery = ReplaceParameter(Settings.Database_UserGameServices__Delete_Session, Settings.Database_UserGame_Id, userGame.Id);
				this.ExecuteNonQuery(strQuery);
			}
			catch(Exception Err)
			{
				throw new Exception(Settings.Database_Delete_UserGame_Play + Err.Message);
			}
	
			return iRetVal;
		}
	}
}
