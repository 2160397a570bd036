/*
 * Computes and stores win/loss statistics over game rows from the database. UpdateStatistics reads
 * every row (or one game type), sums cash in, cash out, commission, win/loss, minutes and counts,
 * derives averages, deviations, ratios and ROI through MitaVios, and writes them to the statistics
 * row for that type. Read(StatisticsType) reads that stored row back. Read(GameType, ...) does the
 * same sums and calculations live, with optional date and venue filters, and returns them without
 * storing. In both computing methods the totals are kept even if a MitaVios calculation throws.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data.OleDb;
using garreBex;
using mitaVio;

namespace lorbeLio
{
    public class StatisticsServices : DataConnection
    {
        #region Fields
        #endregion

        #region Constructor
        public StatisticsServices()
        {
        }
        #endregion

        #region Method
        /// <summary>
        /// Returns the stored statistics for one type. A Null type returns an empty Statistics
        /// without querying, and if no row matches, the empty object created above is returned.
        /// </summary>
        public Statistics Read(StatisticsType statisticsType)
        {
            OleDbDataReader reader = null;

            // Save back all this in .
            Statistics item = new Statistics();

            if (statisticsType == StatisticsType.Null)
            {
                return item;
            }

            // The enum is turned into the same type string that UpdateStatistics uses when it
            // writes the row, and ReplaceParameter puts it into the template.
            string statisticsTypeString = Statistics.GetTypeString(statisticsType);

            string sqlStatement = ReplaceParameter(StoreProcedures.STATISTICS_READ_BY_TYPE,DataParameter.Statistics_Type, statisticsTypeString);

            try
            {
                reader = ExecuteReader(sqlStatement);

                // Only the first matching row is read; any further row for the same type is
                // ignored.
                if (reader.Read())
                {
                    item = new Statistics();

                    // The type is read back from the row and converted to the enum rather than
                    // copied from the argument.
                    item.Statistics_Type = Statistics.GetTypeEnum(ReadStringByName(reader, DataParameter.Statistics_Type, string.Empty));
                    item.Campaign.Id = ReadInt32ByName(reader, DataParameter.CampaignId, 0);
                    item.Campaign.BankRoll.Id = ReadInt32ByName(reader, DataParameter.BankRollId, 0);
                    item.Game.Id = ReadInt32ByName(reader, DataParameter.GameId, 0);

                    item.Total_WinLoss = ReadDoubleByName(reader, DataParameter.TotalWinLoss, 0);
                    item.Total_CashIn = ReadDoubleByName(reader, DataParameter.TotalCashIn, 0);
                    item.Total_CashOut = ReadDoubleByName(reader, DataParameter.TotalCashOut, 0);
                    item.Total_Commission = ReadDoubleByName(reader, DataParameter.TotalCommission, 0);
                    item.Total_TimesPlayed = ReadInt32ByName(reader, DataParameter.TotalTimesPlayed, 0);
                    item.Total_TimesPlayedWon = ReadInt32ByName(reader, DataParameter.TotalTimesPlayedWon, 0);
                    item.Total_MinutesPlayed = ReadInt32ByName(reader, DataParameter.TotalMinutesPlayed, 0);

                    item.WinLoss_StdDev = ReadDoubleByName(reader, DataParameter.WinLoss_StdDev, 0);
                    item.WinLoss_Ave = ReadDoubleByName(reader, DataParameter.WinLoss_Ave, 0);
                    item.WinLoss_Ratio = ReadDoubleByName(reader, DataParameter.WinLoss_Ratio, 0);
                    item.WinLoss_ROI = ReadDoubleByName(reader, DataParameter.WinLoss_ROI, 0);
                    item.WinLoss_HourRate = ReadDoubleByName(reader, DataParameter.WinLoss_HourRate, 0);
                    item.WinLoss_HourStdDev = ReadDoubleByName(reader, DataParameter.WinLoss_HourStdDev, 0);

                }

                if (!reader.IsClosed)
                {
                    reader.Close();
                }
            }

            catch (Exception ex)
            {
                throw new Exception(ExceptionMessage.EXCEPTION_STATISTICS_READ_BY_TYPE + ex.Message);
            }

            finally
            {
                if ((reader != null) && (!reader.IsClosed))
                {
                    reader.Close();
                }
            }
            return item;
        }

        /// <summary>
        /// Computes statistics live from the game rows instead of reading the stored ones. Each
        /// filter is added only when given: a game type other than Null, a date other than
        /// DateTime.MinValue, or a venue id above 0. With no filter, all rows are summed. Nothing
        /// is written back.
        /// </summary>
        public Statistics Read(GameType gameType, DateTime searchDateFrom, DateTime searchDateTo,int searchVenueId)
        {
            // Save back all this in .
            Statistics item = new Statistics();

            OleDbDataReader reader = null;

            // This is for dynamic sql query

            string searchDateFromName = "SearchDateFrom";
            string searchDateToName = "SearchDateTo";

            List<OleDbParameter> parameters = new List<OleDbParameter>();
            string sqlStatement = StoreProcedures.STATISTICS_READ_ALL;

            // 1st is to override the gameType using hard-coded value if the searchGameId value is identified.
            if (gameType != GameType.Null)
            {
                // The game type goes in as a quoted literal through Quote, not as an OleDb
                // parameter, so it takes no slot in the parameters list.
                sqlStatement = sqlStatement + " AND UG.GameType = " + Quote(Game.GetTypeString(gameType)) + " ";
            }

            // 2nd is to override the value if the 'searchDateFrom' is specified and is different from the default value.
            if (searchDateFrom != DateTime.MinValue)
            {
                // The lower bound compares the full timestamp, so the time part of searchDateFrom
                // counts.
                sqlStatement = sqlStatement + " AND LeftBank.CreatedDate >= @" + searchDateFromName + " ";
                parameters.Add(CreateParameter(searchDateFromName, OleDbType.DBDate, searchDateFrom));
            }

            // 3rd is to override the value if the 'searchDateTo' is specified and is different from the default value.
            if (searchDateTo != DateTime.MinValue)
            {
                // DateValue drops the time of CreatedDate. With searchDateTo set to a day at
                // midnight, a row created at 15:30 that same day is still included.
                sqlStatement = sqlStatement + " AND DateValue(LeftBank.CreatedDate) <= @" + searchDateToName + " ";
                parameters.Add(CreateParameter(searchDateToName, OleDbType.DBDate, searchDateTo));
            }

            // 4th is to override the value if the 'searchVenudId' is specified and is different from the default value.
            if (searchVenueId > 0)
            {
                // OleDb binds parameters by their order, not their names. This one must therefore
                // be added after the date parameters, in the same order its placeholder is
                // appended to the SQL.
                sqlStatement += " AND V.Id = @p10 ";
                parameters.Add(CreateParameter(DataParameter.VenueId, OleDbType.BigInt, searchVenueId));
            }


            // Variables to do the necessary calculation.

            ArrayList items_WinLoss = new ArrayList();
            // The two lists are filled in step, one entry per row, so index i in both belongs to
            // the same row. CalculateStdDevHour relies on that pairing.
            ArrayList items_Minutes = new ArrayList();

            double total_WinLoss = 0;
            double total_CashIn = 0;
            double total_CashOut = 0;
            double total_Commission = 0;
            int total_TimesPlayed = 0;
            int total_TimesPlayedWon = 0;
            int total_MinutesPlayed = 0;

            try
            {
                if (parameters.Count > 0)
                {
                    // Parameterized Query
                    reader = ExecuteReader(sqlStatement, parameters);
                }

                else
                {
                    reader = ExecuteReader(sqlStatement);
                }


                while (reader.Read())
                {
                    // For the sake of calculation.
                    // Retrieve one by one.
                    double temp_CashIn = ReadDoubleByName(reader, DataParameter.CashIn, (double)0);
                    double temp_CashOut = ReadDoubleByName(reader, DataParameter.CashOut, (double)0);

                    // Note that this is number only rather than DataTime value.
                    double temp_WinLoss = ReadDoubleByName(reader, DataParameter.WinLoss, (double)0);
                    double temp_Commission = ReadDoubleByName(reader, DataParameter.Commission, (double)0);

                    int temp_Minutes = ReadInt32ByName(reader, DataParameter.MinutesPlayed, 0);

                    items_WinLoss.Add(temp_WinLoss);
                    items_Minutes.Add(temp_Minutes);

                    // Using >= means a break-even row counts as won. For example, rows with
                    // win/loss 50, 0 and -20 give 3 played, 2 won and a total of 30.
                    if (temp_WinLoss >= (double)0)
                    {
                        total_TimesPlayedWon = total_TimesPlayedWon + 1;
                    }

                    total_CashIn = total_CashIn + temp_CashIn;
                    total_CashOut = total_CashOut + temp_CashOut;
                    total_Commission = total_Commission + temp_Commission;

                    total_WinLoss = total_WinLoss + temp_WinLoss;
                    total_MinutesPlayed = total_MinutesPlayed + temp_Minutes;

                    total_TimesPlayed = total_TimesPlayed + 1;
                }

                if (!reader.IsClosed)
                {
                    reader.Close();
                }

                reader = null;
            }

            catch (Exception ex)
            {
                throw new Exception(ExceptionMessage.EXCEPTION_STATISTICS_READ_BY_TYPE + ex.Message);
            }

            // Start to assign and calculate for the result.
            item.Total_WinLoss = total_WinLoss;
            item.Total_CashIn = total_CashIn;
            item.Total_CashOut = total_CashOut;
            item.Total_Commission = total_Commission;

            item.Total_TimesPlayed = total_TimesPlayed;
            item.Total_TimesPlayedWon = total_TimesPlayedWon;
            item.Total_MinutesPlayed = total_MinutesPlayed;

            try
            {
                // Order matters here: the average feeds the standard deviation, and the hour rate
                // feeds the hour deviation. If a call throws, the empty catch skips it and every
                // later call, leaving those fields unassigned while the totals still return.
                item.WinLoss_Ave = MitaVios.CalculateAverage(total_WinLoss, total_TimesPlayed);
                item.WinLoss_StdDev = MitaVios.CalculateStdDev(items_WinLoss, item.WinLoss_Ave);
                item.WinLoss_Ratio = MitaVios.CalculateWinLossRatio(total_TimesPlayed, total_TimesPlayedWon);
                item.WinLoss_HourRate = MitaVios.CalculateWinLossHourRate(total_WinLoss, total_MinutesPlayed);
                item.WinLoss_HourStdDev = MitaVios.CalculateStdDevHour(items_WinLoss, items_Minutes, item.WinLoss_HourRate);
                item.WinLoss_ROI = MitaVios.CalculateROI(total_CashIn, total_CashOut);
            }
            catch
            {
            }
            return item;
        }

        /// <summary>
        /// Recomputes the statistics for one type from the game rows and saves them to that type's
        /// statistics row. A Null type does nothing. AllTypes covers every row. Unlike the live
        /// Read, there is no date or venue filter here.
        /// </summary>
        public void UpdateStatistics(StatisticsType statisticsType)
        {
            string statisticsTypeString = string.Empty;

            if (statisticsType == StatisticsType.Null)
            {
                return;
            }

            OleDbDataReader reader = null;

            // Variables to do the necessary calculation.

            ArrayList items_WinLoss = new ArrayList();
            ArrayList items_Minutes = new ArrayList();

            string sqlStatement = StoreProcedures.STATISTICS_READ_ALL;

            statisticsTypeString = Statistics.GetTypeString(statisticsType);

            // Means is all, don't further replace it.
            if (statisticsType != StatisticsType.AllTypes)
            {
                // Any type other than AllTypes adds a game-type filter using the same string later
                // used to pick the row to update.
                sqlStatement = sqlStatement + " AND UG.GameType = " + Quote(statisticsTypeString);
            }


            double total_WinLoss = 0;
            double total_CashIn = 0;
            double total_CashOut = 0;
            double total_Commission = 0;
            int total_TimesPlayed = 0;
            int total_TimesPlayedWon = 0;
            int total_MinutesPlayed = 0;

            // The derived values start at 0 and keep 0 if their calculation throws, so the update
            // below still runs and writes them.
            double winLoss_StdDev = 0;
            double winLoss_Ave = 0;
            double winLoss_Ratio = 0;
            double winLoss_ROI = 0;
            double winLoss_HourRate = 0;
            double winLoss_HourStdDev = 0;

            try
            {
                reader = ExecuteReader(sqlStatement);

                while (reader.Read())
                {
                    // For the sake of calculation.
                    // Retrieve one by one.

                    // Note that this is number only rather than DataTime value.
                    double temp_WinLoss = ReadDoubleByName(reader, DataParameter.WinLoss, (double)0);
                    double temp_CashIn = ReadDoubleByName(reader, DataParameter.CashIn, (double)0);
                    double temp_CashOut = ReadDoubleByName(reader, DataParameter.CashOut, (double)0);
                    double temp_Commission = ReadDoubleByName(reader, DataParameter.Commission, (double)0);

                    int temp_Minutes = ReadInt32ByName(reader, DataParameter.MinutesPlayed, 0);

                    items_WinLoss.Add(temp_WinLoss);
                    items_Minutes.Add(temp_Minutes);

                    if (temp_WinLoss >= (double)0)
                    {
                        total_TimesPlayedWon = total_TimesPlayedWon + 1;
                    }

                    total_WinLoss = total_WinLoss + temp_WinLoss;
                    total_CashIn = total_CashIn + temp_CashIn;
                    total_CashOut = total_CashOut + temp_CashOut;
                    total_Commission = total_Commission + temp_Commission;

                    total_MinutesPlayed = total_MinutesPlayed + temp_Minutes;

                    total_TimesPlayed = total_TimesPlayed + 1;
                }

                if (!reader.IsClosed)
                {
                    reader.Close();
                }

                reader = null;
            }

            // Can't just ignored any exception and do not report
            catch (Exception ex)
            {
                throw new Exception(ExceptionMessage.EXCEPTION_STATISTICS_UPDATEBYType + ex.Message);
            }

            // To force that calculation won't effect update if throw exception
            try
            {
                // Start to calculate and save back.
                winLoss_Ave = MitaVios.CalculateAverage(total_WinLoss, total_TimesPlayed);
                winLoss_StdDev = MitaVios.CalculateStdDev(items_WinLoss, winLoss_Ave);
                winLoss_Ratio = MitaVios.CalculateWinLossRatio(total_TimesPlayed, total_TimesPlayedWon);
                winLoss_HourRate = MitaVios.CalculateWinLossHourRate(total_WinLoss, total_MinutesPlayed);
                winLoss_HourStdDev = MitaVios.CalculateStdDevHour(items_WinLoss, items_Minutes, winLoss_HourRate);
                winLoss_ROI = MitaVios.CalculateROI(total_CashIn, total_CashOut);
            }
            catch
            {
            }

            // The Try Catch piece to save statistcis
            try
            {
                // Now save it back to statistics table
                string sqlStmtStatistics = ReplaceParameter(StoreProcedures.STATISTICS_UPDATE_BY_TYPE, DataParameter.Statistics_Type, statisticsTypeString);

                // OleDb binds these by position, so the order of the Add calls must match the
                // order of placeholders in STATISTICS_UPDATE_BY_TYPE. The parameter names do not
                // bind them.
                List<OleDbParameter> parameters = new List<OleDbParameter>();

                parameters.Add(CreateParameter(DataParameter.TotalWinLoss, OleDbType.Double, total_WinLoss));
                parameters.Add(CreateParameter(DataParameter.TotalCashIn, OleDbType.Double, total_CashIn));
                parameters.Add(CreateParameter(DataParameter.TotalCashOut, OleDbType.Double, total_CashOut));
                parameters.Add(CreateParameter(DataParameter.TotalCommission, OleDbType.Double, total_Commission));

                // The counts are held as int but sent as BigInt.
                parameters.Add(CreateParameter(DataParameter.TotalTimesPlayed, OleDbType.BigInt, total_TimesPlayed));
                parameters.Add(CreateParameter(DataParameter.TotalTimesPlayedWon, OleDbType.BigInt, total_TimesPlayedWon));
                parameters.Add(CreateParameter(DataParameter.TotalMinutesPlayed, OleDbType.BigInt, total_MinutesPlayed));

                parameters.Add(CreateParameter(DataParameter.WinLoss_StdDev, OleDbType.Double, winLoss_StdDev));
                parameters.Add(CreateParameter(DataParameter.WinLoss_Ave, OleDbType.Double, winLoss_Ave));
                parameters.Add(CreateParameter(DataParameter.WinLoss_Ratio, OleDbType.Double, winLoss_Ratio));
                parameters.Add(CreateParameter(DataParameter.WinLoss_ROI, OleDbType.Double, winLoss_ROI));
                parameters.Add(CreateParameter(DataParameter.WinLoss_HourRate, OleDbType.Double, winLoss_HourRate));
                parameters.Add(CreateParameter(DataParameter.WinLoss_HourStdDev, OleDbType.Double, winLoss_HourStdDev));

                // The type string was placed in the statement by ReplaceParameter above.
                // Read(StatisticsType) looks the row up by the same string.
                ExecuteNonQuery(sqlStmtStatistics, parameters);
            }
            catch (Exception ex)
            {
                throw new Exception(ExceptionMessage.EXCEPTION_STATISTICS_UPDATEBYType + ex.Message);
            }

        }
        #endregion
    }
}
