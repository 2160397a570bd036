using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.OleDb;
using garreBex;

namespace lorbeLio
{
    /// <summary>
    /// Report queries against the Access database. Each method takes a stored query, fills in the
    /// campaign id, appends optional filters and a GROUP BY, then maps each row to a Report. Items
    /// is always a list, and it is empty when no rows match.
    /// </summary>
    public class ReportingServices : DataConnection
    {
        #region Fields
        #endregion

        #region Constructor
        public ReportingServices()
        {
        }
        #endregion

        #region Method
        /// <summary>
        /// DateTime.MinValue for either date and a venue id of zero or less each mean that filter
        /// is left out. With none of them set, the query runs with no parameters at all.
        /// </summary>
        public Reports ReportUserGame(int campaignId, int userGameId, DateTime searchDateFrom, DateTime searchDateTo, int searchVenueId)
        {
            OleDbDataReader reader = null;

            // This is what we are going to return.
            Reports itemReport = new Reports();

            // The list is created before the query, so callers get an empty list rather than null
            // when the query returns no rows.
            itemReport.Items = new List<Report>();

            // Paramater are usually define as "@SearchDateFrom" as is.
            // As for Access database , the parameters must be defined in their corresponding order to that of Select statement being called.  
            // This also includes the parameters in sub select statement too.
            // Hence, using actual name instead.
            string searchDateFromName = "SearchDateFrom";
            string searchDateToName = "SearchDateTo";

            // This is for 'Access' database.
            List<OleDbParameter> parameters = new List<OleDbParameter>();

            // For reporting on specific game
            // Retrieve the prepared query at the first place. For commit purpose, use this.
            string sqlStatement = ReplaceParameter(StoreProcedures.REPORT_READ_USERGAME, DataParameter.CampaignId, campaignId);
            // The ids are written into the query text, not passed as OleDb parameters. They take
            // no slot in the positional parameter list, which holds only the optional filters
            // added below.
            sqlStatement = ReplaceParameter(sqlStatement, DataParameter.UserGameId, userGameId);

            // Second is to override the value if the 'searchDateFrom' is specified and is different from the default value.
            if (searchDateFrom != DateTime.MinValue)
            {
                // Each filter starts with AND, so the stored query must end inside its WHERE
                // clause. Placeholder text and parameter Add calls are appended together, which
                // keeps the parameter list in the same order as the placeholders in the text.
                sqlStatement = sqlStatement + " AND LeftBank.CreatedDate >= @" + searchDateFromName + " ";
                parameters.Add(CreateParameter(searchDateFromName, OleDbType.DBDate, searchDateFrom));
            }

            // Third is to override the value if the 'searchDateTo' is specified and is different from the default value.
            if (searchDateTo != DateTime.MinValue)
            {
                // DateValue drops the time of day from CreatedDate, so the whole end day is kept.
                // A row created at 23:00 on the searchDateTo day still passes when searchDateTo is
                // that day at midnight.
                sqlStatement = sqlStatement + " AND DateValue(LeftBank.CreatedDate) <= @" + searchDateToName + " ";
                parameters.Add(CreateParameter(searchDateToName, OleDbType.DBDate, searchDateTo));
            }

            // 4th is to override the value if the 'searchVenudId' is specified and is different from the default value.
            if (searchVenueId > 0)
            {
                // Access binds by position, so this placeholder takes the parameter added at the
                // same point. The venue filter has to stay after both date filters.
                sqlStatement += " AND In1.VenueId = @p4 ";
                parameters.Add(CreateParameter(DataParameter.VenueId, OleDbType.BigInt, searchVenueId));
            }

            // GROUP BY is appended after every filter so that all the AND conditions stay in the
            // WHERE clause.
            sqlStatement += " GROUP BY BR.Id ";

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

                // One Report per grouped row. Only cash in, win/loss, ROI and date are read, and
                // the other Report fields keep their defaults.
                while (reader.Read())
                {
                    Report item = new Report();

                    item.TotalCashIn = ReadDoubleByName(reader, DataParameter.ReportTotalCashIn, 0);
                    item.TotalWinLoss = ReadDoubleByName(reader, DataParameter.ReportTotalWinLoss, 0);
                    item.TotalWinLossROI = ReadDoubleByName(reader, DataParameter.TotalWinLossROI, 0);
                    item.DateEnquiry = ReadDateTimeByName(reader, DataParameter.DateEnquiry, DateTime.MinValue);

                    itemReport.Items.Add(item);
                }

                // The reader is closed here on success. The finally block closes it when Read or a
                // column read throws, and the IsClosed check stops it being closed twice.
                if (!reader.IsClosed)
                {
                    reader.Close();
                }
            }
            catch (Exception ex)
            {
                // Callers get a plain Exception carrying this prefix plus the caught message. The
                // caught exception is not passed on as the inner exception.
                throw new Exception(ExceptionMessage.EXCEPTION_REPORT_USERGAME + ex.Message);
            }
            finally
            {
                if ((reader != null) && (!reader.IsClosed))
                {
                    reader.Close();
                }
            }
            return itemReport;
        }

        /// <summary>
        /// Bankroll totals for one campaign, with the same optional date and venue filters as
        /// above. The GROUP BY gives one row per bankroll.
        /// </summary>
        public Reports SummaryBankRoll(int campaignId, DateTime searchDateFrom, DateTime searchDateTo, int searchVenueId)
        {
            OleDbDataReader reader = null;

            // This is what we are going to return.
            Reports itemReport = new Reports();

            itemReport.Items = new List<Report>();

            // Paramater are usually define as "@SearchDateFrom" as is.
            // As for Access database , the parameters must be defined in their corresponding order to that of Select statement being called.  
            // This also includes the parameters in sub select statement too.
            // Hence, using actual name instead.
            string searchDateFromName = "SearchDateFrom";
            string searchDateToName = "SearchDateTo";

            // This is for 'Access' database.
            List<OleDbParameter> parameters = new List<OleDbParameter>();

            // For getting total deposit, withdraw and expense given a campaign id and date range only, with the possibility or absibility of searching for venue too.
            // Retrieve the prepared query at the first place. For commit purpose, use this.
            string sqlStatement = ReplaceParameter(StoreProcedures.REPORT_READ_BANKROLL, DataParameter.CampaignId, campaignId);

            // 1st is to override the value if the 'searchDateFrom' is specified and is different from the default value.
            if (searchDateFrom != DateTime.MinValue)
            {
                sqlStatement = sqlStatement + " AND LeftBank.CreatedDate >= @" + searchDateFromName + " ";
                parameters.Add(CreateParameter(searchDateFromName, OleDbType.DBDate, searchDateFrom));
            }

            // 2nd is to override the value if the 'searchDateTo' is specified and is different from the default value.
            if (searchDateTo != DateTime.MinValue)
            {
                sqlStatement = sqlStatement + " AND DateValue(LeftBank.CreatedDate) <= @" + searchDateToName + " ";
                parameters.Add(CreateParameter(searchDateToName, OleDbType.DBDate, searchDateTo));
            }

            // 3rd is to override the value if the 'searchVenudId' is specified and is different from the default value.
            if (searchVenueId > 0)
            {
                // As above, this placeholder binds by position, so the venue parameter must stay
                // the last one added.
                sqlStatement += " AND In1.VenueId = @p4 ";
                parameters.Add(CreateParameter(DataParameter.VenueId, OleDbType.BigInt, searchVenueId));
            }

            sqlStatement += " GROUP BY BR.Id "; // This is required for group by here so that multiple results is returned if there are two bankrolls for the same campaign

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
                    Report item = new Report();

                    item.TotalDeposit = ReadDoubleByName(reader, DataParameter.TotalDeposit, 0);
                    item.TotalExpense = ReadDoubleByName(reader, DataParameter.TotalExpense, 0);
                    item.TotalWithdrawl = ReadDoubleByName(reader, DataParameter.TotalWithdrawl, 0);
                    item.TotalWinLoss = ReadDoubleByName(reader, DataParameter.ReportTotalWinLoss, 0);
                    item.TotalWinLossROI = ReadDoubleByName(reader, DataParameter.TotalWinLossROI, 0);
                    item.DateEnquiry = ReadDateTimeByName(reader, DataParameter.DateEnquiry, DateTime.MinValue);

                    // Balance is money in minus money out. For example, deposit 1000 plus win/loss
                    // -150, less withdrawals 200 and expenses 50, gives 600.
                    item.BankRoll = (item.TotalDeposit + item.TotalWinLoss) - (item.TotalWithdrawl + item.TotalExpense);
                    itemReport.Items.Add(item);
                }

                if (!reader.IsClosed)
                {
                    reader.Close();
                }

            }
            catch (Exception ex)
            {
                throw new Exception(ExceptionMessage.EXCEPTION_REPORT_BANKROLL + ex.Message);
            }
            finally
            {
                if ((reader != null) && (!reader.IsClosed))
                {
                    reader.Close();
                }
            }
            return itemReport;
        }

        /// <summary>
        /// The same totals as SummaryBankRoll but one row per venue, in venue name order. ROI and
        /// date are not read here, so they stay at their defaults.
        /// </summary>
        public Reports SummaryBankRoll_ByVenue(int campaignId, DateTime searchDateFrom, DateTime searchDateTo, int searchVenueId)
        {
            OleDbDataReader reader = null;

            // This is what we are going to return.
            Reports itemReport = new Reports();

            itemReport.Items = new List<Report>();

            // Paramater are usually define as "@SearchDateFrom" as is.
            // As for Access database , the parameters must be defined in their corresponding order to that of Select statement being called.  
            // This also includes the parameters in sub select statement too.
            // Hence, using actual name instead.
            string searchDateFromName = "SearchDateFrom";
            string searchDateToName = "SearchDateTo";

            // This is for 'Access' database.
            List<OleDbParameter> parameters = new List<OleDbParameter>();

            // For getting total deposit, withdraw and expense BY VENUE
            // Retrieve the prepared query at the first place. For commit purpose, use this.
            string sqlStatement = ReplaceParameter(StoreProcedures.REPORT_READ_BANKROLL_BY_VENUE, DataParameter.CampaignId, campaignId);

            // 1st is to override the value if the 'searchDateFrom' is specified and is different from the default value.
            if (searchDateFrom != DateTime.MinValue)
            {
                sqlStatement = sqlStatement + " AND LeftBank.CreatedDate >= @" + searchDateFromName + " ";
                parameters.Add(CreateParameter(searchDateFromName, OleDbType.DBDate, searchDateFrom));
            }

            // 2nd is to override the value if the 'searchDateTo' is specified and is different from the default value.
            if (searchDateTo != DateTime.MinValue)
            {
                sqlStatement = sqlStatement + " AND DateValue(LeftBank.CreatedDate) <= @" + searchDateToName + " ";
                parameters.Add(CreateParameter(searchDateToName, OleDbType.DBDate, searchDateTo));
            }

            // 3rd is to override the value if the 'searchVenudId' is specified and is different from the default value.
            if (searchVenueId > 0)
            {
                sqlStatement += " AND In1.VenueId = @p4 ";
                parameters.Add(CreateParameter(DataParameter.VenueId, OleDbType.BigInt, searchVenueId));
            }

            // Grouping is on the name, not the id, so two venues with the same name come back as a
            // single row.
            sqlStatement += " GROUP BY V.Name ";
            // ORDER BY has to follow GROUP BY in the SQL, so these two appends must stay in this
            // order.
            sqlStatement += " ORDER BY V.Name ";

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
                    Report item = new Report();

                    item.TotalDeposit = ReadDoubleByName(reader, DataParameter.TotalDeposit, 0);
                    item.TotalExpense = ReadDoubleByName(reader, DataParameter.TotalExpense, 0);
                    item.TotalWithdrawl = ReadDoubleByName(reader, DataParameter.TotalWithdrawl, 0);
                    item.TotalWinLoss = ReadDoubleByName(reader, DataParameter.ReportTotalWinLoss, 0);
                    item.ObjectName = ReadStringByName(reader,DataParameter.ObjectName,string.Empty);
                    // Same balance formula as SummaryBankRoll. For example, 1000 + (-150) - (200 +
                    // 50) = 600.
                    item.BankRoll = (item.TotalDeposit + item.TotalWinLoss) - (item.TotalWithdrawl + item.TotalExpense);
                    itemReport.Items.Add(item);
                }

                if (!reader.IsClosed)
                {
                    reader.Close();
                }

            }
            catch (Exception ex)
            {
                throw new Exception(ExceptionMessage.EXCEPTION_REPORT_BANKROLL_BY_VENUE + ex.Message);
            }
            finally
            {
                if ((reader != null) && (!reader.IsClosed))
                {
                    reader.Close();
                }
            }
            return itemReport;
        }

        /// <summary>
        /// Expense totals for one campaign, one row per expense name. Only TotalExpense and
        /// ObjectName are filled.
        /// </summary>
        public Reports ReportExpense(int campaignId, DateTime searchDateFrom, DateTime searchDateTo, int searchVenueId)
        {
            OleDbDataReader reader = null;

            // This is what we are going to return.
            Reports itemReport = new Reports();

            itemReport.Items = new List<Report>();

            // Paramater are usually define as "@SearchDateFrom" as is.
            // As for Access database , the parameters must be defined in their corresponding order to that of Select statement being called.  
            // This also includes the parameters in sub select statement too.
            // Hence, using actual name instead.
            string searchDateFromName = "SearchDateFrom";
            string searchDateToName = "SearchDateTo";

            // This is for 'Access' database.
            List<OleDbParameter> parameters = new List<OleDbParameter>();

            // For getting total expense BY EXPENSE NAME
            // Retrieve the prepared query at the first place. For commit purpose, use this.
            string sqlStatement = ReplaceParameter(StoreProcedures.REPORT_READ_EXPENSE, DataParameter.CampaignId, campaignId);

            // 1st is to override the value if the 'searchDateFrom' is specified and is different from the default value.
            if (searchDateFrom != DateTime.MinValue)
            {
                sqlStatement = sqlStatement + " AND LeftBank.CreatedDate >= @" + searchDateFromName + " ";
                parameters.Add(CreateParameter(searchDateFromName, OleDbType.DBDate, searchDateFrom));
            }

            // 2nd is to override the value if the 'searchDateTo' is specified and is different from the default value.
            if (searchDateTo != DateTime.MinValue)
            {
                sqlStatement = sqlStatement + " AND DateValue(LeftBank.CreatedDate) <= @" + searchDateToName + " ";
                parameters.Add(CreateParameter(searchDateToName, OleDbType.DBDate, searchDateTo));
            }

            // 3rd is to override the value if the 'searchVenudId' is specified and is different from the default value.
            if (searchVenueId > 0)
            {
                sqlStatement += " AND In1.VenueId = @p4 ";
                parameters.Add(CreateParameter(DataParameter.VenueId, OleDbType.BigInt, searchVenueId));
            }

            // Expenses that share a name are added together into one row.
            sqlStatement += " GROUP BY Ex.Name ";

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
                    Report item = new Report();

                    item.TotalExpense = ReadDoubleByName(reader, DataParameter.TotalExpense, 0);
                    item.ObjectName = ReadStringByName(reader, DataParameter.ObjectName, string.Empty);
                    itemReport.Items.Add(item);
                }

                if (!reader.IsClosed)
                {
                    reader.Close();
                }

            }
            catch (Exception ex)
            {
                throw new Exception(ExceptionMessage.EXCEPTION_REPORT_EXPENSE + ex.Message);
            }
            finally
            {
                if ((reader != null) && (!reader.IsClosed))
                {
                    reader.Close();
                }
            }
            return itemReport;
        }

        /// <summary>
        /// Cash in and win/loss for one campaign, one row per game name. Games that share a name
        /// are merged.
        /// </summary>
        public Reports ReportGames(int campaignId, DateTime searchDateFrom, DateTime searchDateTo, int searchVenueId)
        {
            OleDbDataReader reader = null;

            // This is what we are going to return.
            Reports itemReport = new Reports();

            itemReport.Items = new List<Report>();

            // Paramater are usually define as "@SearchDateFrom" as is.
            // As for Access database , the parameters must be defined in their corresponding order to that of Select statement being called.  
            // This also includes the parameters in sub select statement too.
            // Hence, using actual name instead.
            string searchDateFromName = "SearchDateFrom";
            string searchDateToName = "SearchDateTo";

            // This is for 'Access' database.
            List<OleDbParameter> parameters = new List<OleDbParameter>();

            // For getting total cash in and win loss BY GAME
            // Retrieve the prepared query at the first place. For commit purpose, use this.
            string sqlStatement = ReplaceParameter(StoreProcedures.REPORT_READ_GAMES, DataParameter.CampaignId, campaignId);

            // 1st is to override the value if the 'searchDateFrom' is specified and is different from the default value.
            if (searchDateFrom != DateTime.MinValue)
            {
                sqlStatement = sqlStatement + " AND LeftBank.CreatedDate >= @" + searchDateFromName + " ";
                parameters.Add(CreateParameter(searchDateFromName, OleDbType.DBDate, searchDateFrom));
            }

            // 2nd is to override the value if the 'searchDateTo' is specified and is different from the default value.
            if (searchDateTo != DateTime.MinValue)
            {
                sqlStatement = sqlStatement + " AND DateValue(LeftBank.CreatedDate) <= @" + searchDateToName + " ";
                parameters.Add(CreateParameter(searchDateToName, OleDbType.DBDate, searchDateTo));
            }

            // 3rd is to override the value if the 'searchVenudId' is specified and is different from the default value.
            if (searchVenueId > 0)
            {
                sqlStatement += " AND In1.VenueId = @p4 ";
                parameters.Add(CreateParameter(DataParameter.VenueId, OleDbType.BigInt, searchVenueId));
            }

            sqlStatement += " GROUP BY G.Name ";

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
                    Report item = new Report();

                    // TotalCashIn, TotalWinLoss and ObjectName are the only fields set on these
                    // rows.
                    item.TotalCashIn = ReadDoubleByName(reader, DataParameter.ReportTotalCashIn, 0);
                    item.TotalWinLoss = ReadDoubleByName(reader, DataParameter.ReportTotalWinLoss, 0);
                    item.ObjectName = ReadStringByName(reader, DataParameter.ObjectName, string.Empty);
                    itemReport.Items.Add(item);
                }

                if (!reader.IsClosed)
                {
                    reader.Close();
                }

            }
            catch (Exception ex)
            {
                throw new Exception(ExceptionMessage.EXCEPTION_REPORT_GAMES + ex.Message);
            }
            finally
            {
                if ((reader != null) && (!reader.IsClosed))
                {
                    reader.Close();
                }
            }
            return itemReport;
        }
        #endregion
    }
}
