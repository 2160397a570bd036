/*
 * Collects, as string constants, what the user-game service works with: column names read from
 * result rows, complete SQL for the userGame table and its rows in TransactionTable, fragments
 * that are joined into longer queries, and prefixes for error messages. Statements take input two
 * ways: ? marks bound by position, and &name tokens left in the text for the caller to replace.
 */
using System;

namespace ralbeMex
{
	/// <summary>
	/// The columns, SQL and messages of lorbeLio.UserGameServices (table userGame; its plays are the game sessions in TransactionTable).
	/// </summary>
	public class Settings
	{
		/// <summary>
		/// A .NET custom numeric format with at least one digit on each side of the decimal point
		/// and at most twelve decimals, so 2 prints as 2.0, 1.25 as 1.25 and 1/3 as 0.333333333333.
		/// </summary>
		public const string DatabaseNumberFormat = "0.0###########";
		/// <summary>
		/// The message prefixes end in " - " so the exception text can follow directly.
		/// </summary>
		public const string Database_Create_Error_UserGame = "UserGameServices.Create - ";
		public const string Database_Delete_UserGame_Play = "UserGameServices.Delete - ";
		/// <summary>
		/// Named parameters marked with @, unlike the positional ? marks of the statements below.
		/// </summary>
		public const string Database_FROM_Campaign_From_Play_To = "@PlayDateFrom";
		public const string Database_FROM_Campaign_To_Play_To = "@PlayDateTo";
		public const string Database_Game_ActiveFlag = "ActiveFlag";
		public const string Database_Game_Type = "GameType";
		public const string Database_IdControl_Error_UserGame_Id = "UserGameServices.Create - IdControl - ";
		public const string Database_IdControl_UserGame_Id = "userGame";
		public const string Database_Play_CashCommission = "Torn_Commission";
		public const string Database_Play_CashIn = "CashIn";
		public const string Database_Play_CashOut = "CashOut";
		public const string Database_Play_CashWinLoss = "WinLoss";
		public const string Database_Play_MinutesPlayed = "MinutesPlayed";
		/// <summary>
		/// A correlated subquery, not a column: it yields the latest CreatedDate among the user
		/// game's 'Game' transactions, or NULL when there are none, and it refers to the alias UG,
		/// so it only works inside a query that names userGame UG.
		/// </summary>
		public const string Database_Play_PlayDateTime = "(SELECT MAX(P.CreatedDate) FROM TransactionTable AS P WHERE P.UserGameId=UG.userGameId AND P.TransactionType='Game')";
		public const string Database_Update_Error_UserGame = "UserGameServices.Update - ";
		public const string Database_Update_UserGame_Statistics = "UserGameServices.UpdateStatistics - ";
		/// <summary>
		/// The fifteen ? values bind in the order listed, from ActiveFlag to WinLoss_HourStdDev;
		/// the row is picked by the &amp;userGameId token, not by a parameter.
		/// </summary>
		public const string Database_UserGameService__Update_Statistics = "UPDATE userGame SET ActiveFlag=?, LastPlayedDate=?, Total_WinLoss=?, Total_CashIn=?, Total_CashOut=?, Total_Commission=?, Total_TimesPlayed=?, Total_TimesPlayedWon=?, Total_MinutesPlayed=?, WinLoss_StdDev=?, WinLoss_Ave=?, WinLoss_Ratio=?, WinLoss_ROI=?, WinLoss_HourRate=?, WinLoss_HourStdDev=? WHERE userGameId=&userGameId";
		/// <summary>
		/// Counts other user games with the same name: the first ? is the game's own id, so its own
		/// row is skipped when it keeps its name, and the second is the name; a result of 0 means
		/// the name is free.
		/// </summary>
		public const string Database_UserGameServices__CheckUniqueName = "SELECT COUNT(*) FROM userGame WHERE userGameId<>? AND userGameName=?";
		/// <summary>
		/// Each ? binds to the column at the same position, from userGameId first to Notes last, so
		/// the caller supplies the id.
		/// </summary>
		public const string Database_UserGameServices__Create = "INSERT INTO userGame (userGameId, userGameCode, userGameName, GameType, ActiveFlag, CreatedDate, UpdatedDate, LastPlayedDate, IconId, Ring_Ante, Ring_MinBuyIn, Ring_MaxBuyIn, Ring_SmallBlind, Ring_BigBlind, Ring_RakePercentage, Ring_RakeMax, Table_MinBet, Table_MaxBet, Torn_BuyIn, Torn_BuyInCommission, Torn_RebuyAmount, Total_CashIn, Total_CashOut, Total_Commission, Total_TimesPlayed, Total_TimesPlayedWon, Total_MinutesPlayed, Total_WinLoss, WinLoss_StdDev, WinLoss_Ave, WinLoss_Ratio, WinLoss_ROI, WinLoss_HourRate, WinLoss_HourStdDev, CampaignId, BankRollId, VenueId, GameId, Notes) VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)";
		/// <summary>
		/// Removes every TransactionTable row of one user game; the next statement removes the
		/// userGame row itself, and running only that one would leave rows with a UserGameId no
		/// game holds.
		/// </summary>
		public const string Database_UserGameServices__Delete_Play = "DELETE FROM TransactionTable WHERE UserGameId=&userGameId";
		public const string Database_UserGameServices__Delete_Session = "DELETE FROM userGame WHERE userGameId=&userGameId";
		public const string Database_UserGameServices__GetCount = "SELECT COUNT(*) FROM userGame WHERE CampaignId=&CampaignId";
		public const string Database_UserGameServices__GetCount_CampaignId = "SELECT COUNT(*) FROM userGame WHERE CampaignId=&CampaignId AND GameType='&GameType";
		public const string Database_UserGameServices__GetUserGameName = "SELECT userGameName FROM userGame WHERE userGameId=&userGameId";
		/// <summary>
		/// The LEFT JOINs keep a user game whose VenueId or GameId matches no row; VenueCode,
		/// VenueName and the Game columns are then NULL.
		/// </summary>
		public const string Database_UserGameServices__Read = "SELECT UG.*, V.Code AS VenueCode, V.Name AS VenueName, G.Code AS GameCode, G.Name AS GameName, G.ShortName AS GameShortName FROM (userGame AS UG LEFT JOIN VenueTable AS V ON V.Id=UG.VenueId) LEFT JOIN GamesTable AS G ON G.Id=UG.GameId WHERE UG.userGameId=?";
		/// <summary>
		/// Ends before any WHERE clause, so conditions can be appended; adding Database_WHERE and
		/// then Database_UserGameServices__ReadAllSort gives WHERE (1=1) ORDER BY UG.userGameName,
		/// which keeps every row and sorts by name.
		/// </summary>
		public const string Database_UserGameServices__ReadAll2 = "SELECT UG.*, V.Code AS VenueCode, V.Name AS VenueName, G.Code AS GameCode, G.Name AS GameName, G.ShortName AS GameShortName FROM (userGame AS UG LEFT JOIN VenueTable AS V ON V.Id=UG.VenueId) LEFT JOIN GamesTable AS G ON G.Id=UG.GameId";
		public const string Database_UserGameServices__ReadAllSort = " (1=1) ORDER BY UG.userGameName";
		/// <summary>
		/// Leaves GameType, ActiveFlag, CampaignId, BankRollId, CreatedDate, LastPlayedDate and the
		/// totals unchanged; ActiveFlag, LastPlayedDate and the totals change through the
		/// statistics update instead.
		/// </summary>
		public const string Database_UserGameServices__Update = "UPDATE userGame SET userGameCode=?, userGameName=?, UpdatedDate=?, IconId=?, Ring_Ante=?, Ring_MinBuyIn=?, Ring_MaxBuyIn=?, Ring_SmallBlind=?, Ring_BigBlind=?, Ring_RakePercentage=?, Ring_RakeMax=?, Table_MinBet=?, Table_MaxBet=?, Torn_BuyIn=?, Torn_BuyInCommission=?, Torn_RebuyAmount=?, VenueId=?, GameId=?, Notes=? WHERE userGameId=&userGameId";
		public const string Database_UserGameServices__UpdateStatistics = "SELECT * FROM TransactionTable WHERE UserGameId=&userGameId AND TransactionType='Game'";
		public const string Database_UserGame_BankRollId = "BankRollId";
		public const string Database_UserGame_CampaignId = "CampaignId";
		public const string Database_UserGame_Code = "userGameCode";
		public const string Database_UserGame_CreatedDate = "CreatedDate";
		/// <summary>
		/// GameCode, GameName, GameShortName, VenueCode and VenueName are aliases made by the read
		/// queries, not columns of userGame.
		/// </summary>
		public const string Database_UserGame_GameCode = "GameCode";
		public const string Database_UserGame_GameId = "GameId";
		public const string Database_UserGame_GameName = "GameName";
		public const string Database_UserGame_GameShortName = "GameShortName";
		public const string Database_UserGame_Icon_Id = "IconId";
		public const string Database_UserGame_Id = "userGameId";
		public const string Database_UserGame_LastPlayedDate = "LastPlayedDate";
		public const string Database_UserGame_Name = "userGameName";
		public const string Database_UserGame_Notes = "Notes";
		public const string Database_UserGame_Ring_Ante = "Ring_Ante";
		public const string Database_UserGame_Ring_BigBlind = "Ring_BigBlind";
		public const string Database_UserGame_Ring_MaxBuyIn = "Ring_MaxBuyIn";
		public const string Database_UserGame_Ring_MinBuyIn = "Ring_MinBuyIn";
		public const string Database_UserGame_Ring_RakeMax = "Ring_RakeMax";
		public const string Database_UserGame_Ring_RakePercentage = "Ring_RakePercentage";
		public const string Database_UserGame_Ring_SmallBlind = "Ring_SmallBlind";
		public const string Database_UserGame_Table_MaxBet = "Table_MaxBet";
		public const string Database_UserGame_Table_MinBet = "Table_MinBet";
		public const string Database_UserGame_Torn_BuyIn = "Torn_BuyIn";
		public const string Database_UserGame_Torn_BuyInCommission = "Torn_BuyInCommission";
		public const string Database_UserGame_Torn_RebuyAmount = "Torn_RebuyAmount";
		public const string Database_UserGame_Total_CashIn = "Total_CashIn";
		public const string Database_UserGame_Total_CashOut = "Total_CashOut";
		public const string Database_UserGame_Total_Commission = "Total_Commission";
		public const string Database_UserGame_Total_MinutesPlayed = "Total_MinutesPlayed";
		public const string Database_UserGame_Total_TimesPlayed = "Total_TimesPlayed";
		public const string Database_UserGame_Total_TimesPlayedWon = "Total_TimesPlayedWon";
		public const string Database_UserGame_Total_WinLoss = "Total_WinLoss";
		public const string Database_UserGame_UpdatedDate = "UpdatedDate";
		public const string Database_UserGame_VenueCode = "VenueCode";
		public const string Database_UserGame_VenueId = "VenueId";
		public const string Database_UserGame_VenueName = "VenueName";
		public const string Database_UserGame_WinLoss_Ave = "WinLoss_Ave";
		public const string Database_UserGame_WinLoss_HourRate = "WinLoss_HourRate";
		public const string Database_UserGame_WinLoss_HourStdDev = "WinLoss_HourStdDev";
		public const string Database_UserGame_WinLoss_ROI = "WinLoss_ROI";
		public const string Database_UserGame_WinLoss_Ratio = "WinLoss_Ratio";
		public const string Database_UserGame_WinLoss_StdDev = "WinLoss_StdDev";
		/// <summary>
		/// Qualified with the alias V of the read queries, so it resolves only inside them.
		/// </summary>
		public const string Database_Venue_Id = "V.Id";
		public const string Database_WHERE = " WHERE ";
	}
}
