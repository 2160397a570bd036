using System;

namespace lorbeLio
{
    /// <summary>
    /// The error messages of the report, statistics, search and test services.
    /// </summary>
    public class ExceptionMessage
    {
        public const string EXCEPTION_REPORT_BANKROLL = "ReportingServices.SummaryBankRoll() - ";
        public const string EXCEPTION_REPORT_BANKROLL_BY_VENUE = "ReportingServices.SummaryBankRoll_ByVenue() - ";
        public const string EXCEPTION_REPORT_EXPENSE = "ReportingServices.ReportExpense() - ";
        public const string EXCEPTION_REPORT_GAMES = "ReportingServices.ReportGames() - ";
        public const string EXCEPTION_REPORT_USERGAME = "ReportingServices.ReportUserGame() - ";
        public const string EXCEPTION_SEARCH_FIND_ALL = "SearchResultServices.ReadAll() - ";
        public const string EXCEPTION_STATISTICS_READ_BY_TYPE = "StatisticsServices.Read() - ";
        public const string EXCEPTION_STATISTICS_UPDATEBYType = "StatisticsServices.UpdateStatistics() - ";
        public const string EXCEPTION_TEST_UPDATE_PROCEDURE = "TestServices.Update() - ";
        public const string EXCEPTION_UPDATEGAMEBASED = "TestServices.GetCount() - ";
    }

    /// <summary>
    /// Names the search results show.
    /// </summary>
    public class ConstantStrings
    {
        public const string NOTES = "Notes";
        public const string BANKROLL = "BankRoll";
    }

    /// <summary>
    /// The LIKE wildcard of the database, taken out of the user's search text.
    /// </summary>
    public class ConstantDatabases
    {
        public const string WILDCARD_ACCESS = "%";
    }
}
