/*
 * Reads, searches, inserts, updates, deletes and counts transaction rows through OleDb, using the
 * statement builders, readers and parameter helpers inherited from DataConnection. Read and
 * ReadAll2 copy each result row column by column into a Transaction, attaching the linked user
 * game, venue, game and expense only when their ids are positive. Create takes a new id from
 * IdControlServices before inserting, and writes DBNull for missing links, so those rows read back
 * with no link. Each method rethrows any failure as a new Exception whose message starts with the
 * method name followed by the original message.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using garreBex;

namespace lorbeLio
{
    /// <summary>
    /// Holds no state of its own; every query goes through the DataConnection base, so each call
    /// here depends on how that base class opens its connection.
    /// </summary>
    public class TransactionServices : DataConnection
    {
        /// <summary>
        /// Does nothing beyond running the base constructor.
        /// </summary>
        public TransactionServices()
        {
        }

        /// <summary>
        /// Looks up one transaction by id and returns it. The result is never null: when no row
        /// matches, the caller gets a freshly constructed Transaction with its default values, so
        /// callers must check the returned Id rather than test for null.
        /// </summary>
        public Transaction Read(int transId)
        {
            Transaction trans = null;
            OleDbDataReader dr = null;

            // The id is handed to ReplaceParameter to fill the statement template, so this query
            // runs with no OleDb parameters.
            string sSql = ReplaceParameter(SQLParameter.STransaction_ReadById, 
                SQLParameter.Col_TransactionId, transId);

            try
            {
                // Created before the query runs, which is why an empty result still returns an
                // object and not null.
                trans = new Transaction();
                dr = ExecuteReader(sSql);

                // Only the first row is read; any further rows that share the id are ignored.
                if (dr.Read())
                {
                    // In each read the last argument is the default passed to the helper: 0 for
                    // numbers, String.Empty for text and DateTime.MinValue for dates.
                    trans.Id = ReadInt32ByName(dr, SQLParameter.Col_TransactionId, 0);

                    // Writes through Campaign and BankRoll, so both nested objects must already
                    // exist on a new Transaction; otherwise the resulting NullReferenceException
                    // is rewrapped by the catch below.
                    trans.Campaign.BankRoll.Id = ReadInt32ByName(dr, SQLParameter.Col_BankRollId, 0);
                    trans.Campaign.Id = ReadInt32ByName(dr, SQLParameter.Col_CampaignId, 0);

                    // The stored type text is turned back into the enum by GetTypeEnum. Create
                    // stores the text from GetTypeString, so the two conversions must stay matched
                    // for a round trip.
                    trans.Type = Transaction.GetTypeEnum(ReadStringByName(dr, SQLParameter.Col_TransactionType, String.Empty));
                    trans.CreatedDate = ReadDateTimeByName(dr, SQLParameter.Col_TransactionDatetime, DateTime.MinValue);
                    trans.DateEnquiry = ReadDateTimeByName(dr, SQLParameter.Col_DateEnquiry, DateTime.MinValue);
                    trans.UpdatedDate = ReadDateTimeByName(dr, SQLParameter.Col_UpdatedDate, DateTime.MinValue);
                    trans.CashIn = ReadDoubleByName(dr, SQLParameter.Col_CashIn, 0);
                    trans.CashOut = ReadDoubleByName(dr, SQLParameter.Col_CashOut, 0);
                    trans.WinLoss = ReadDoubleByName(dr, SQLParameter.Col_WinLoss, 0);
                    trans.WinLoss_Ratio = ReadDoubleByName(dr, SQLParameter.Col_WinLoss_Ratio, 0);
                    trans.WinLoss_ROI = ReadDoubleByName(dr, SQLParameter.Col_WinLoss_ROI, 0);
                    trans.WinLoss_HourRate = ReadDoubleByName(dr, SQLParameter.Col_WinLoss_HourRate, 0);
                    trans.Torn_RebuyCount = ReadInt32ByName(dr, SQLParameter.Col_Torn_RebuyCount, 0);
                    trans.Torn_RebuyAmount = ReadDoubleByName(dr, SQLParameter.Col_Torn_RebuyAmount, 0);
                    trans.Torn_Commission = ReadDoubleByName(dr, SQLParameter.Col_Torn_Commission, 0);
                    trans.Torn_FinalPlace = ReadInt32ByName(dr, SQLParameter.Col_Torn_FinalPlace, 0);
                    trans.Torn_NumberOfPlayers = ReadInt32ByName(dr, SQLParameter.Col_Torn_NumberOfPlayers, 0);
                    trans.MinutesPlayed = ReadInt32ByName(dr, SQLParameter.Col_MinutesPlayed, 0);
                    trans.DepositAmount = ReadDoubleByName(dr, SQLParameter.Col_DepositAmount, 0);
                    trans.WithdrawAmount = ReadDoubleByName(dr, SQLParameter.Col_WithdrawAmount, 0);
                    trans.ExpenseAmount = ReadDoubleByName(dr, SQLParameter.Col_ExpenseAmount, 0);
                    trans.Notes = ReadStringByName(dr, SQLParameter.Col_Notes, String.Empty);


                    // A linked object is attached only for an id above 0. Create writes DBNull for
                    // a missing link, and reading that column falls back to the default 0, so for
                    // example a row with no user game leaves UserGame as the Transaction
                    // constructor set it.
                    int iUserGameId = ReadInt32ByName(dr, SQLParameter.Col_UserGameId, 0);
                    if(iUserGameId > 0) 
                    {
                        trans.UserGame = new UserGame();
                        trans.UserGame.Id = iUserGameId;
                        trans.UserGame.Code = ReadStringByName(dr, SQLParameter.Col_UserGameCode, String.Empty);
                        trans.UserGame.Name = ReadStringByName(dr, SQLParameter.Col_UserGameName, String.Empty);
                        // The user game's type comes from the game-type column and is converted
                        // with Game.GetTypeEnum.
                        trans.UserGame.Type = Game.GetTypeEnum(ReadStringByName(dr, SQLParameter.Col_GameType, String.Empty));
                    }
                    
                    int iVenueId = ReadInt32ByName(dr, SQLParameter.Col_VenueId, 0);
                    if(iVenueId > 0) 
                    {
                        trans.Venue = new Venue();
                        trans.Venue.Id = iVenueId;
                        trans.Venue.Code = ReadStringByName(dr, SQLParameter.Col_VenueCode, String.Empty);
                        trans.Venue.Name = ReadStringByName(dr, SQLParameter.Col_VenueName, String.Empty);
                    }

                    int iGameId = ReadInt32ByName(dr, SQLParameter.Col_GameId, 0);
                    if (iGameId > 0)
                    {
                        trans.Game = new Game();
                        trans.Game.Id = iGameId;
                        trans.Game.Code = ReadStringByName(dr, SQLParameter.Col_GameCode, String.Empty);
                        trans.Game.Name = ReadStringByName(dr, SQLParameter.Col_GameName, String.Empty);
                    }


                    int iExpenseId = ReadInt32ByName(dr, SQLParameter.Col_ExpenseId, 0);
                    if (iExpenseId > 0)
                    {
                        trans.Expense = new Expense();
                        trans.Expense.Id = iExpenseId;
                        trans.Expense.Code = ReadStringByName(dr, SQLParameter.Col_ExpenseCode, String.Empty);
                        trans.Expense.Name = ReadStringByName(dr, SQLParameter.Col_ExpenseName, String.Empty);
                    }
                }

                // The reader is closed as soon as mapping ends; the IsClosed check in finally then
                // stops a second Close on the normal path.
                if (!dr.IsClosed)
                {
                    dr.Close();
                }
            }
            catch (Exception ex)
            {
                // The new exception carries only the original message text, prefixed with the
                // method name.
                throw new Exception("TransactionServices.Read Error : " + ex.Message);
            }
            finally
            {
                // dr is still null when ExecuteReader itself threw, so the null check has to come
                // first.
                if(dr != null && !dr.IsClosed)
                {
                    dr.Close();
                }
            }

            return trans;
        }

        /// <summary>
        /// Searches one campaign's transactions. Optional filters are appended to the base campaign
        /// query in a fixed order, followed by the ordering suffix. A filter is skipped when its
        /// argument is DateTime.MinValue for either date, 0 or less for the venue or user game, or
        /// an empty string for the type. Returns a Transactions whose Items list may be empty but
        /// is never null.
        /// </summary>
        public Transactions ReadAll2(int campaignId, int userGameId, string transactionType, DateTime searchDateFrom, DateTime searchDateTo, int searchVenueId)
        {
            OleDbDataReader dr = null;

            // The two date bounds filter the same column, so the suffixes 1 and 2 give them
            // distinct parameter names, such as "@<column>1" for the start and "@<column>2" for
            // the end.
            string sDateFrom = "@" + SQLParameter.Col_TransactionDatetime + "1";
            string sDateTo = "@" + SQLParameter.Col_TransactionDatetime + "2";

            string sSql = ReplaceParameter(SQLParameter.STransaction_ReadByCampaignId,
                SQLParameter.Col_CampaignId, campaignId);

            // OleDb binds parameters by position rather than by name, so they must be added in the
            // same order their placeholders are appended to sSql: start date, end date, then
            // venue.
            List<OleDbParameter> paraList = new List<OleDbParameter>();

            Transactions trans = new Transactions();
            trans.Items = new List<Transaction>();
            
            if (searchDateFrom != DateTime.MinValue)
            {
                // The start-date fragment, the parameter name and the command separator are
                // concatenated, so the placeholder sits inside the SQL text at this position.
                sSql = sSql + SQLParameter.STransaction_Ind_DateRange1 + sDateFrom + SQLParameter.CommandSeperator;
                // DBDate carries only the date portion, so any time of day on the search bounds is
                // not sent.
                paraList.Add(CreateParameter(sDateFrom, OleDbType.DBDate, searchDateFrom));
            }

            if (searchDateTo != DateTime.MinValue)
            {
                sSql = sSql + SQLParameter.STransaction_Ind_DateRange2 + sDateTo + SQLParameter.CommandSeperator;
                paraList.Add(CreateParameter(sDateTo, OleDbType.DBDate, searchDateTo));
            }

            if (searchVenueId > 0)
            {
                // Unlike the date filters, this fragment is appended without a generated name, so
                // the venue placeholder must already be part of STransaction_Ind_Venue.
                sSql += SQLParameter.STransaction_Ind_Venue;
                paraList.Add(CreateParameter(SQLParameter.Col_VenueId, OleDbType.BigInt, searchVenueId));
            }

            // The type is written directly into the SQL text between two fragments rather than
            // passed as a parameter. transactionType must not be null, because reading Length on
            // null throws before the try block.
            if(transactionType.Length > 0)
            {
                sSql = sSql + SQLParameter.STransaction_Ind_TransactionType + transactionType + SQLParameter.STransaction_Ind_TransactionTypeEnd;
            }

            if (userGameId > 0)
            {
                // The user game id goes into the text as its decimal string; for example, 12 adds
                // "12" followed by the separator.
                sSql = sSql + SQLParameter.STrans_Ind_UserGame + userGameId.ToString() + SQLParameter.CommandSeperator;
            }

            // The ordering suffix must come last, after every filter fragment, so that the
            // statement stays valid.
            sSql += SQLParameter.STransaction_ReadById_OrderByDateAsc;

            try
            {
                // The parameterless overload is used when no date or venue filter was added,
                // because the type and user game filters are only text.
                if (paraList.Count > 0)
                {
                    dr = ExecuteReader(sSql, paraList);
                }
                else
                {
                    dr = ExecuteReader(sSql);
                }

                // Each row becomes a new Transaction, and the rows are added to Items in the order
                // the query returns them.
                while (dr.Read())
                {
                    Transaction tran = new Transaction();
                    tran.Id = ReadInt32ByName(dr, SQLParameter.Col_TransactionId, 0);

                    tran.Campaign.BankRoll.Id = ReadInt32ByName(dr, SQLParameter.Col_BankRollId, 0);
                    tran.Campaign.Id = ReadInt32ByName(dr, SQLParameter.Col_CampaignId, 0);

                    int iUserGameId = ReadInt32ByName(dr, SQLParameter.Col_UserGameId, 0);
                    if (iUserGameId > 0)
                    {
                        tran.UserGame = new UserGame();
                        tran.UserGame.Id = iUserGameId;
                        tran.UserGame.Code = ReadStringByName(dr, SQLParameter.Col_UserGameCode, String.Empty);
                        tran.UserGame.Name = ReadStringByName(dr, SQLParameter.Col_UserGameName, String.Empty);
                        tran.UserGame.Type = Game.GetTypeEnum(ReadStringByName(dr, SQLParameter.Col_GameType, String.Empty));
                        // Unlike Read, the search also copies the user game's icon id.
                        tran.UserGame.IconId = ReadInt32ByName(dr, SQLParameter.Col_IconId, 0);
                    }

                    int iVenueId = ReadInt32ByName(dr, SQLParameter.Col_VenueId, 0);
                    if (iVenueId > 0)
                    {
                        tran.Venue = new Venue();
                        tran.Venue.Id = iVenueId;
                        tran.Venue.Code = ReadStringByName(dr, SQLParameter.Col_VenueCode, String.Empty);
                        tran.Venue.Name = ReadStringByName(dr, SQLParameter.Col_VenueName, String.Empty);
                    }

                    int iGameId = ReadInt32ByName(dr, SQLParameter.Col_GameId, 0);
                    if (iGameId > 0)
                    {
                        tran.Game = new Game();
                        tran.Game.Id = iGameId;
                        tran.Game.Code = ReadStringByName(dr, SQLParameter.Col_GameCode, String.Empty);
                        tran.Game.Name = ReadStringByName(dr, SQLParameter.Col_GameName, String.Empty);
                    }

                    int iExpenseId = ReadInt32ByName(dr, SQLParameter.Col_ExpenseId, 0);
                    if (iExpenseId > 0)
                    {
                        tran.Expense = new Expense();
                        tran.Expense.Id = iExpenseId;
                        tran.Expense.Code = ReadStringByName(dr, SQLParameter.Col_ExpenseCode, String.Empty);
                        tran.Expense.Name = ReadStringByName(dr, SQLParameter.Col_ExpenseName, String.Empty);
                    }

                    tran.Type = Transaction.GetTypeEnum(ReadStringByName(dr, SQLParameter.Col_TransactionType, String.Empty));
                    tran.CreatedDate = ReadDateTimeByName(dr, SQLParameter.Col_TransactionDatetime, DateTime.MinValue);
                    tran.DateEnquiry = ReadDateTimeByName(dr, SQLParameter.Col_DateEnquiry, DateTime.MinValue);
                    tran.UpdatedDate = ReadDateTimeByName(dr, SQLParameter.Col_UpdatedDate, DateTime.MinValue);
                    tran.CashIn = ReadDoubleByName(dr, SQLParameter.Col_CashIn, 0);
                    tran.CashOut = ReadDoubleByName(dr, SQLParameter.Col_CashOut, 0);
                    tran.WinLoss = ReadDoubleByName(dr, SQLParameter.Col_WinLoss, 0);
                    tran.WinLoss_Ratio = ReadDoubleByName(dr, SQLParameter.Col_WinLoss_Ratio, 0);
                    tran.WinLoss_ROI = ReadDoubleByName(dr, SQLParameter.Col_WinLoss_ROI, 0);
                    tran.WinLoss_HourRate = ReadDoubleByName(dr, SQLParameter.Col_WinLoss_HourRate, 0);
                    tran.Torn_RebuyCount = ReadInt32ByName(dr, SQLParameter.Col_Torn_RebuyCount, 0);
                    tran.Torn_RebuyAmount = ReadDoubleByName(dr, SQLParameter.Col_Torn_RebuyAmount, 0);
                    tran.Torn_Commission = ReadDoubleByName(dr, SQLParameter.Col_Torn_Commission, 0);
                    tran.Torn_FinalPlace = ReadInt32ByName(dr, SQLParameter.Col_Torn_FinalPlace, 0);
                    tran.Torn_NumberOfPlayers = ReadInt32ByName(dr, SQLParameter.Col_Torn_NumberOfPlayers, 0);
                    tran.MinutesPlayed = ReadInt32ByName(dr, SQLParameter.Col_MinutesPlayed, 0);
                    tran.DepositAmount = ReadDoubleByName(dr, SQLParameter.Col_DepositAmount, 0);
                    tran.WithdrawAmount = ReadDoubleByName(dr, SQLParameter.Col_WithdrawAmount, 0);
                    tran.ExpenseAmount = ReadDoubleByName(dr, SQLParameter.Col_ExpenseAmount, 0);
                    tran.Notes = ReadStringByName(dr, SQLParameter.Col_Notes, String.Empty);

                    // Rows are appended as read; the order is fixed only by the ordering suffix in
                    // the query.
                    trans.Items.Add(tran);
                }

                if (!dr.IsClosed)
                {
                    dr.Close();
                }
            }
            catch (Exception ex)
            {
                // The message says ReadAll, not ReadAll2, which matters when searching logs for
                // this error.
                throw new Exception("TransactionServices.ReadAll Error: " + ex.Message);
            }
            finally
            {
                if (dr != null && !dr.IsClosed)
                {
                    dr.Close();
                }
            }

            return trans;
        }


        /// <summary>
        /// Inserts a transaction and returns its new id. The id is assigned in a separate step
        /// before the insert, so transaction.Id has already been overwritten even when the insert
        /// then fails. Each failure stage has its own error prefix, which shows whether allocation
        /// or the insert went wrong.
        /// </summary>
        public Int32 Create(Transaction transaction)
        {
            string sSql = SQLParameter.STransaction_Create;

            try
            {
                IdControlServices services = new IdControlServices();
                // The id counter is picked by the enum member's name as a string, so renaming that
                // member changes which counter is used.
                transaction.Id = services.GetNextId(SQLParameter.IdControlTableType.Transaction.ToString());
            }
            catch (Exception ex)
            {
                throw new Exception("TransactionServices.Create - IdControlServices Error : " + ex.Message);
            }

            try
            {
                // Parameters bind by position, so this list must follow the column order of
                // STransaction_Create exactly. Adding, removing or reordering a column needs the
                // same change on both sides.
                List<OleDbParameter> paraList = new List<OleDbParameter>();

                paraList.Add(CreateParameter(SQLParameter.Col_TransactionId, OleDbType.BigInt, transaction.Id));
                // Campaign and its BankRoll must not be null here; the resulting exception would
                // surface through the catch below as a Create error.
                paraList.Add(CreateParameter(SQLParameter.Col_BankRollId, OleDbType.BigInt, transaction.Campaign.BankRoll.Id));
                paraList.Add(CreateParameter(SQLParameter.Col_CampaignId, OleDbType.BigInt, transaction.Campaign.Id));
                
                //UserGame
                if (transaction.UserGame == null || transaction.UserGame.Id == 0)
                {
                    // A null link or an id of 0 is stored as DBNull. This matches Read and
                    // ReadAll2, which attach a link only when its id is above 0.
                    paraList.Add(CreateParameter(SQLParameter.Col_UserGameId, OleDbType.BigInt, DBNull.Value));
                }
                else
                {
                    paraList.Add(CreateParameter(SQLParameter.Col_UserGameId, OleDbType.BigInt, transaction.UserGame.Id));
                }
                //Venue
                if (transaction.Venue == null || transaction.Venue.Id == 0)
                {
                    paraList.Add(CreateParameter(SQLParameter.Col_VenueId, OleDbType.BigInt, DBNull.Value));
                }
                else
                {
                    paraList.Add(CreateParameter(SQLParameter.Col_VenueId, OleDbType.BigInt, transaction.Venue.Id));
                }
                //Game
                if (transaction.Game == null || transaction.Game.Id == 0)
                {
                    paraList.Add(CreateParameter(SQLParameter.Col_GameId, OleDbType.BigInt, DBNull.Value));
                }
                else
                {
                    paraList.Add(CreateParameter(SQLParameter.Col_GameId, OleDbType.BigInt, transaction.Game.Id));
                }
                //Expense
                if (transaction.Expense == null || transaction.Expense.Id == 0)
                {
                    paraList.Add(CreateParameter(SQLParameter.Col_ExpenseId, OleDbType.BigInt, DBNull.Value));
                }
                else
                {
                    paraList.Add(CreateParameter(SQLParameter.Col_ExpenseId, OleDbType.BigInt, transaction.Expense.Id));
                }
                

                // The type is stored as the text from GetTypeString, and the GetCount overload
                // filters on that same text.
                paraList.Add(CreateParameter(SQLParameter.Col_TransactionType, OleDbType.VarChar, Transaction.GetTypeString(transaction.Type)));
                // The Date type keeps both date and time, whereas the search filters send DBDate
                // values.
                paraList.Add(CreateParameter(SQLParameter.Col_TransactionDatetime, OleDbType.Date, transaction.CreatedDate));
                paraList.Add(CreateParameter(SQLParameter.Col_DateEnquiry, OleDbType.Date, transaction.DateEnquiry));
                paraList.Add(CreateParameter(SQLParameter.Col_UpdatedDate, OleDbType.Date, transaction.UpdatedDate));
                paraList.Add(CreateParameter(SQLParameter.Col_CashIn, OleDbType.Double, transaction.CashIn));
                paraList.Add(CreateParameter(SQLParameter.Col_CashOut, OleDbType.Double, transaction.CashOut));
                paraList.Add(CreateParameter(SQLParameter.Col_WinLoss, OleDbType.Double, transaction.WinLoss));
                paraList.Add(CreateParameter(SQLParameter.Col_WinLoss_Ratio, OleDbType.Double, transaction.WinLoss_Ratio));
                paraList.Add(CreateParameter(SQLParameter.Col_WinLoss_ROI, OleDbType.Double, transaction.WinLoss_ROI));
                paraList.Add(CreateParameter(SQLParameter.Col_WinLoss_HourRate, OleDbType.Double, transaction.WinLoss_HourRate));
                // The integer counters are sent as BigInt parameters, just as the id columns are.
                paraList.Add(CreateParameter(SQLParameter.Col_Torn_RebuyCount, OleDbType.BigInt, transaction.Torn_RebuyCount));
                paraList.Add(CreateParameter(SQLParameter.Col_Torn_RebuyAmount, OleDbType.Double, transaction.Torn_RebuyAmount));
                paraList.Add(CreateParameter(SQLParameter.Col_Torn_Commission, OleDbType.Double, transaction.Torn_Commission));
                paraList.Add(CreateParameter(SQLParameter.Col_Torn_FinalPlace, OleDbType.BigInt, transaction.Torn_FinalPlace));
                paraList.Add(CreateParameter(SQLParameter.Col_Torn_NumberOfPlayers, OleDbType.BigInt, transaction.Torn_NumberOfPlayers));
                paraList.Add(CreateParameter(SQLParameter.Col_MinutesPlayed, OleDbType.BigInt, transaction.MinutesPlayed));
                paraList.Add(CreateParameter(SQLParameter.Col_DepositAmount, OleDbType.Double, transaction.DepositAmount));
                paraList.Add(CreateParameter(SQLParameter.Col_WithdrawAmount, OleDbType.Double, transaction.WithdrawAmount));
                paraList.Add(CreateParameter(SQLParameter.Col_ExpenseAmount, OleDbType.Double, transaction.ExpenseAmount));
                // Notes is sent as LongVarChar, so its length is not limited the way a VarChar
                // column would be.
                paraList.Add(CreateParameter(SQLParameter.Col_Notes, OleDbType.LongVarChar, transaction.Notes));
                
                // The affected-row count from ExecuteNonQuery is ignored; success is taken as no
                // exception, and the method returns the allocated id.
                ExecuteNonQuery(sSql, paraList);
            }
            catch (Exception ex)
            {
                throw new Exception("TransactionServices.Create Error:" + ex.Message);
            }

            return transaction.Id;
        }

        /// <summary>
        /// Updates only the amounts, counters, notes and the enquiry and updated dates. It leaves
        /// the bank roll, campaign, linked objects, type and created date unchanged. It returns the
        /// value ExecuteNonQuery reports.
        /// </summary>
        public Int32 Update(Transaction transaction)
        {
            Int32 iResult = 0;
            // The id is built into the statement text, and only the changed values are passed as
            // parameters.
            string sSql = ReplaceParameter(SQLParameter.STransaction_UpdateById, SQLParameter.Col_TransactionId, transaction.Id);
            
            try
            {
                List<OleDbParameter> paraList = new List<OleDbParameter>();
                
                // As in Create, the order must match the placeholder order in
                // STransaction_UpdateById.
                paraList.Add(CreateParameter(SQLParameter.Col_DateEnquiry, OleDbType.Date, transaction.DateEnquiry));
                paraList.Add(CreateParameter(SQLParameter.Col_UpdatedDate, OleDbType.Date, transaction.UpdatedDate));
                paraList.Add(CreateParameter(SQLParameter.Col_CashIn, OleDbType.Double, transaction.CashIn));
                paraList.Add(CreateParameter(SQLParameter.Col_CashOut , OleDbType.Double, transaction.CashOut));
                paraList.Add(CreateParameter(SQLParameter.Col_WinLoss, OleDbType.Double, transaction.WinLoss));
                paraList.Add(CreateParameter(SQLParameter.Col_WinLoss_Ratio, OleDbType.Double, transaction.WinLoss_Ratio));
                paraList.Add(CreateParameter(SQLParameter.Col_WinLoss_ROI, OleDbType.Double, transaction.WinLoss_ROI));
                paraList.Add(CreateParameter(SQLParameter.Col_WinLoss_HourRate, OleDbType.Double, transaction.WinLoss_HourRate));
                paraList.Add(CreateParameter(SQLParameter.Col_Torn_RebuyCount, OleDbType.BigInt, transaction.Torn_RebuyCount));
                paraList.Add(CreateParameter(SQLParameter.Col_Torn_RebuyAmount, OleDbType.Double, transaction.Torn_RebuyAmount));
                paraList.Add(CreateParameter(SQLParameter.Col_Torn_Commission, OleDbType.Double, transaction.Torn_Commission));
                paraList.Add(CreateParameter(SQLParameter.Col_Torn_FinalPlace, OleDbType.BigInt, transaction.Torn_FinalPlace));
                paraList.Add(CreateParameter(SQLParameter.Col_Torn_NumberOfPlayers, OleDbType.BigInt, transaction.Torn_NumberOfPlayers));
                paraList.Add(CreateParameter(SQLParameter.Col_MinutesPlayed, OleDbType.BigInt, transaction.MinutesPlayed));
                paraList.Add(CreateParameter(SQLParameter.Col_DepositAmount, OleDbType.Double, transaction.DepositAmount));
                paraList.Add(CreateParameter(SQLParameter.Col_WithdrawAmount, OleDbType.Double, transaction.WithdrawAmount));
                paraList.Add(CreateParameter(SQLParameter.Col_ExpenseAmount, OleDbType.Double, transaction.ExpenseAmount));
                paraList.Add(CreateParameter(SQLParameter.Col_Notes, OleDbType.LongVarChar, transaction.Notes));

                iResult = ExecuteNonQuery(sSql, paraList);
            }
            catch (Exception ex)
            {
                throw new Exception("TransactionServices.Update Error:" + ex.Message);
            }

            return iResult;
        }

        /// <summary>
        /// Only transaction.Id is used; the other fields of the argument are ignored. Returns the
        /// value ExecuteNonQuery reports.
        /// </summary>
        public Int32 Delete(Transaction transaction)
        {
            int iResult = 0;
            string sSql = ReplaceParameter(SQLParameter.STransaction_DeleteById, SQLParameter.Col_TransactionId, transaction.Id);

            try
            {
                iResult = ExecuteNonQuery(sSql);
            }
            catch (Exception ex)
            {
                throw new Exception("TransactionServices.Delete Error:" + ex.Message);
            }

            return iResult;
        }

        /// <summary>
        /// Counts a campaign's transactions with ExecuteScalar; the campaign id is placed in the
        /// statement text, not passed as a parameter.
        /// </summary>
        public int GetCount(int campaignId)
        {
            int iResult = 0;
            string sSql = ReplaceParameter(SQLParameter.STransaction_GetCountByCampaign, 
                SQLParameter.Col_CampaignId, campaignId);

            try
            {
                iResult = ExecuteScalar(sSql);
            }
            catch (Exception ex)
            {
                throw new Exception("TransactionServices.GetCount Error: " + ex.Message);
            }

            return iResult;
        }

        /// <summary>
        /// Counts transactions of one type within a campaign. The enum is converted by
        /// GetTypeString, which Create also uses, so the count matches the stored text.
        /// </summary>
        public int GetCount(int campaignId, TransactionType transactionType)
        {
            int iResult = 0;

            string sType = Transaction.GetTypeString(transactionType);

            string sSql = ReplaceParameter (SQLParameter.STransaction_GetCountCampaignType, 
                SQLParameter.Col_CampaignId, campaignId);
            // The second replacement runs on the text already built by the first, so both values
            // end up in one statement.
            sSql = ReplaceParameter(sSql, SQLParameter.Col_TransactionType, sType);

            try
            {
                iResult = ExecuteScalar(sSql);
            }
            catch (Exception ex)
            {
                // This error is labelled GetCountByType, although the method is named GetCount.
                throw new Exception("TransactionServices.GetCountByType Error: " + ex.Message);
            }

            return iResult;
        }


        /// <summary>
        /// Counts a campaign's transactions that are linked to one expense. Both ids are placed
        /// into the text by chained ReplaceParameter calls.
        /// </summary>
        public int GetCountExpense(int campaignId, int expenseId)
        {
            int iResult = 0;
            string sSql = ReplaceParameter(SQLParameter.STransaction_GetCountByExpense, 
                SQLParameter.Col_CampaignId, campaignId);
            sSql = ReplaceParameter(sSql, SQLParameter.Col_ExpenseId, expenseId);

            try
            {
                iResult = ExecuteScalar(sSql);
            }
            catch (Exception ex)
            {
                throw new Exception("TransactionServices.GetCountExpense Error: " + ex.Message);
            }

            return iResult;
        }


        /// <summary>
        /// Counts a campaign's transactions that are linked to one game, built the same way as
        /// GetCountExpense but from the game-count template.
        /// </summary>
        public int GetCountGame(int campaignId, int gameId)
        {
            int iResult = 0;
            string sSql = ReplaceParameter(SQLParameter.STransaction_GetCountByGame,
                SQLParameter.Col_CampaignId, campaignId);
            sSql = ReplaceParameter(sSql, SQLParameter.Col_GameId, gameId);

            try
            {
                iResult = ExecuteScalar(sSql);
            }
            catch (Exception ex)
            {
                throw new Exception("TransactionServices.GetCountGame Error: " + ex.Message);
            }

            return iResult;
        }

    }
}
