/*
 * Holds the column names and the SQL of the transaction table. Readers start from a select that
 * left-joins the user game, venue, game and expense tables, then append the filter fragments and
 * the ordering below. Writers use positional insert and update statements. The counts give how
 * many rows a campaign holds, in total or for one type, expense or game. Keys in &name form are
 * put into the text before it runs, so the names after & must match what the caller supplies.
 */
using System;

namespace lorbeLio
{
    /// <summary>
    /// The columns and SQL of TransactionServices (table TransactionTable).
    /// </summary>
    public class SQLParameter
    {
        /// <summary>
        /// the IdControlTable keys
        /// </summary>
        public enum IdControlTableType
        {
            Transaction
        }

        // columns
        public const string Col_BankRollId = "BankRollId";
        public const string Col_CampaignId = "CampaignId";
        public const string Col_CashIn = "CashIn";
        public const string Col_CashOut = "CashOut";
        public const string Col_DateEnquiry = "DateEnquiry";
        public const string Col_DepositAmount = "DepositAmount";
        public const string Col_ExpenseAmount = "ExpenseAmount";
        public const string Col_ExpenseCode = "ExpenseCode";
        public const string Col_ExpenseId = "ExpenseId";
        public const string Col_ExpenseName = "ExpenseName";
        public const string Col_GameCode = "GameCode";
        public const string Col_GameId = "GameId";
        public const string Col_GameName = "GameName";
        public const string Col_GameType = "GameType";
        public const string Col_IconId = "IconId";
        public const string Col_MinutesPlayed = "MinutesPlayed";
        public const string Col_Notes = "Notes";
        public const string Col_Torn_Commission = "Torn_Commission";
        public const string Col_Torn_FinalPlace = "Torn_FinalPlace";
        public const string Col_Torn_NumberOfPlayers = "Torn_NumberOfPlayers";
        public const string Col_Torn_RebuyAmount = "Torn_RebuyAmount";
        public const string Col_Torn_RebuyCount = "Torn_RebuyCount";
        /// <summary>
        /// The column is CreatedDate, not one named after the constant, so a reader that looks up
        /// the transaction time by this constant gets the CreatedDate value.
        /// </summary>
        public const string Col_TransactionDatetime = "CreatedDate";
        public const string Col_TransactionId = "TransactionId";
        public const string Col_TransactionType = "TransactionType";
        public const string Col_UpdatedDate = "UpdatedDate";
        public const string Col_UserGameCode = "UserGameCode";
        public const string Col_UserGameId = "UserGameId";
        public const string Col_UserGameName = "UserGameName";
        public const string Col_VenueCode = "VenueCode";
        public const string Col_VenueId = "VenueId";
        public const string Col_VenueName = "VenueName";
        public const string Col_WinLoss = "WinLoss";
        public const string Col_WinLoss_HourRate = "WinLoss_HourRate";
        public const string Col_WinLoss_ROI = "WinLoss_ROI";
        public const string Col_WinLoss_Ratio = "WinLoss_Ratio";
        public const string Col_WithdrawAmount = "WithdrawAmount";

        // statements; &name is replaced by DataConnection.ReplaceParameter, ? and @name are bound by position
        public const string STransaction_ReadById = "SELECT T.*, UG.userGameCode AS UserGameCode, UG.userGameName AS UserGameName, UG.GameType AS GameType, UG.IconId AS IconId, V.Code AS VenueCode, V.Name AS VenueName, G.Code AS GameCode, G.Name AS GameName, E.expenseCode AS ExpenseCode, E.expenseName AS ExpenseName FROM (((TransactionTable AS T LEFT JOIN userGame AS UG ON UG.userGameId=T.UserGameId) LEFT JOIN VenueTable AS V ON V.Id=T.VenueId) LEFT JOIN GamesTable AS G ON G.Id=T.GameId) LEFT JOIN tblExpense AS E ON E.expenseId=T.ExpenseId WHERE T.TransactionId=&TransactionId";
        /// <summary>
        /// Ends with the campaign condition in its own parentheses so the fragments below can be
        /// appended with AND; for example, adding STrans_Ind_UserGame, the id 5, CommandSeperator
        /// and the ordering gives WHERE (T.CampaignId=&amp;CampaignId) AND (T.UserGameId = 5) ORDER
        /// BY T.CreatedDate, T.TransactionId.
        /// </summary>
        public const string STransaction_ReadByCampaignId = "SELECT T.*, UG.userGameCode AS UserGameCode, UG.userGameName AS UserGameName, UG.GameType AS GameType, UG.IconId AS IconId, V.Code AS VenueCode, V.Name AS VenueName, G.Code AS GameCode, G.Name AS GameName, E.expenseCode AS ExpenseCode, E.expenseName AS ExpenseName FROM (((TransactionTable AS T LEFT JOIN userGame AS UG ON UG.userGameId=T.UserGameId) LEFT JOIN VenueTable AS V ON V.Id=T.VenueId) LEFT JOIN GamesTable AS G ON G.Id=T.GameId) LEFT JOIN tblExpense AS E ON E.expenseId=T.ExpenseId WHERE (T.CampaignId=&CampaignId)";
        /// <summary>
        /// This and the next fragment leave their parenthesis open, so the caller appends the date
        /// value and then CommandSeperator. The upper bound compares DateValue of CreatedDate, its
        /// date part only, so a row later on that same day still passes.
        /// </summary>
        public const string STransaction_Ind_DateRange1 = " AND (T.CreatedDate >= ";
        public const string STransaction_Ind_DateRange2 = " AND (DateValue(T.CreatedDate) <= ";
        public const string STransaction_Ind_Venue = " AND (T.VenueId = @VenueId)";
        /// <summary>
        /// The type value goes between this fragment and STransaction_Ind_TransactionTypeEnd, which
        /// closes both the quote and the parenthesis.
        /// </summary>
        public const string STransaction_Ind_TransactionType = " AND (T.TransactionType = '";
        public const string STransaction_Ind_TransactionTypeEnd = "')";
        public const string STrans_Ind_UserGame = " AND (T.UserGameId = ";
        public const string CommandSeperator = ")";
        /// <summary>
        /// Sorting by TransactionId after CreatedDate keeps rows with the same date in a fixed
        /// order.
        /// </summary>
        public const string STransaction_ReadById_OrderByDateAsc = " ORDER BY T.CreatedDate, T.TransactionId";
        /// <summary>
        /// The ? markers are bound by position, so parameters must be added in exactly the order
        /// the columns are listed here.
        /// </summary>
        public const string STransaction_Create = "INSERT INTO TransactionTable (TransactionId, BankRollId, CampaignId, UserGameId, VenueId, GameId, ExpenseId, TransactionType, CreatedDate, DateEnquiry, UpdatedDate, CashIn, CashOut, WinLoss, WinLoss_Ratio, WinLoss_ROI, WinLoss_HourRate, Torn_RebuyCount, Torn_RebuyAmount, Torn_Commission, Torn_FinalPlace, Torn_NumberOfPlayers, MinutesPlayed, DepositAmount, WithdrawAmount, ExpenseAmount, Notes) VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)";
        /// <summary>
        /// Only the amounts, dates, tournament figures, minutes and notes change; the ids, links,
        /// TransactionType and CreatedDate of a row stay as inserted.
        /// </summary>
        public const string STransaction_UpdateById = "UPDATE TransactionTable SET DateEnquiry=?, UpdatedDate=?, CashIn=?, CashOut=?, WinLoss=?, WinLoss_Ratio=?, WinLoss_ROI=?, WinLoss_HourRate=?, Torn_RebuyCount=?, Torn_RebuyAmount=?, Torn_Commission=?, Torn_FinalPlace=?, Torn_NumberOfPlayers=?, MinutesPlayed=?, DepositAmount=?, WithdrawAmount=?, ExpenseAmount=?, Notes=? WHERE TransactionId=&TransactionId";
        public const string STransaction_DeleteById = "DELETE FROM TransactionTable WHERE TransactionId=&TransactionId";
        public const string STransaction_GetCountByCampaign = "SELECT COUNT(*) FROM TransactionTable WHERE CampaignId=&CampaignId";
        public const string STransaction_GetCountCampaignType = "SELECT COUNT(*) FROM TransactionTable WHERE CampaignId=&CampaignId AND TransactionType='&TransactionType";
        public const string STransaction_GetCountByExpense = "SELECT COUNT(*) FROM TransactionTable WHERE CampaignId=&CampaignId AND ExpenseId=&ExpenseId";
        public const string STransaction_GetCountByGame = "SELECT COUNT(*) FROM TransactionTable WHERE CampaignId=&CampaignId AND GameId=&GameId";
    }
}
