/*
 * String constants that the report, statistics, search and test services use as column names,
 * aliases and parameter names, so each service and its readers spell a field the same way. Being
 * const, each value is compiled into every caller, so changing one means rebuilding the assemblies
 * that use it. The value must also still match the column or alias that the SQL returns.
 */
using System;

namespace lorbeLio
{
    /// <summary>
    /// Column, alias and parameter names of the report, statistics, search and test services.
    /// </summary>
    public class DataParameter
    {
        public const string BankRollId = "BankRollId";
        public const string CampaignId = "CampaignId";
        public const string CashIn = "CashIn";
        public const string CashOut = "CashOut";
        public const string Commission = "Commission";
        public const string DateEnquiry = "DateEnquiry";
        public const string GameId = "GameId";
        public const string LoginName = "LoginName";
        public const string MinutesPlayed = "MinutesPlayed";
        public const string ObjectDate = "ObjectDate";
        public const string ObjectId = "ObjectId";
        public const string ObjectName = "ObjectName";
        public const string ObjectNotes = "ObjectNotes";
        public const string ObjectType = "ObjectType";
        /// <summary>
        /// ReportTotalCashIn and ReportTotalWinLoss are different strings from TotalCashIn and
        /// TotalWinLoss below, so one result can carry both pairs without their names colliding.
        /// </summary>
        public const string ReportTotalCashIn = "ReportTotalCashIn";
        public const string ReportTotalWinLoss = "ReportTotalWinLoss";
        /// <summary>
        /// Unlike its neighbours this value carries the @ prefix, so it is written as the name of a
        /// bound parameter rather than as a column or alias name.
        /// </summary>
        public const string SearchString = "@SearchString";
        public const string Statistics_Type = "Statistics_Type";
        public const string TestId = "TestId";
        public const string TotalCashIn = "TotalCashIn";
        public const string TotalCashOut = "TotalCashOut";
        public const string TotalCommission = "TotalCommission";
        public const string TotalDeposit = "TotalDeposit";
        public const string TotalExpense = "TotalExpense";
        public const string TotalMinutesPlayed = "TotalMinutesPlayed";
        public const string TotalTimesPlayed = "TotalTimesPlayed";
        public const string TotalTimesPlayedWon = "TotalTimesPlayedWon";
        public const string TotalWinLoss = "TotalWinLoss";
        public const string TotalWinLossROI = "TotalWinLossROI";
        public const string TotalWithdrawl = "TotalWithdrawl";
        public const string UserGameId = "UserGameId";
        public const string VenueId = "VenueId";
        public const string WinLoss = "WinLoss";
        public const string WinLoss_Ave = "WinLoss_Ave";
        public const string WinLoss_HourRate = "WinLoss_HourRate";
        public const string WinLoss_HourStdDev = "WinLoss_HourStdDev";
        public const string WinLoss_ROI = "WinLoss_ROI";
        public const string WinLoss_Ratio = "WinLoss_Ratio";
        public const string WinLoss_StdDev = "WinLoss_StdDev";
    }
}
