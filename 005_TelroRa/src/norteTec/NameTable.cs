/*
 * Keeps the report texts as static fields rather than constants, so code can change them at run
 * time, and every report built afterwards shows the new value.
 */
using System;

namespace norteTec
{
    // The names and texts of the print reports that GridReports builds: column names, cell captions,
    // headings (each followed by the report date), the data error prefix and the banner image's resource name.
    public static class NameTable
    {
        #region Column Names
        /// <summary>
        /// Columns are looked up by these names, so each value here and the column name that the
        /// report data uses must stay the same.
        /// </summary>
        public static string DataField_Grid_DateEntered = "FDate";
        public static string DataField_Grid_Venue = "FVenue";
        public static string DataField_Grid_Expense = "FExpense";
        public static string DataField_Grid_GameName = "FGameName";
        public static string DataField_Grid_CashIn = "FCashIn";
        public static string DataField_Grid_CashOut = "FCashOut";
        public static string DataField_Grid_WinLoss = "FWinLoss";
        /// <summary>
        /// The total column shares the FWinLoss stem, as do the ROI, hour rate and standard
        /// deviation columns below.
        /// </summary>
        public static string DataField_Grid_Total = "FWinLoss_Total";
        public static string DataField_Grid_TimeBet = "FTimeBet";
        public static string DataField_Grid_ROI = "FWinLoss_ROI";
        public static string DataField_Grid_HourRate = "FWinLoss_HourRate";
        public static string DataField_Grid_StdDev = "FWinLoss_StdDev";
        #endregion
        #region Cell Captions
        public static string Grid_DataLabel_Deposits = "Deposits";
        public static string Grid_DataLabel_Withdrawals = "Withdrawals";
        public static string Grid_DataLabel_Expenses = "Expenses";
        public static string Grid_DataLabel_Sessions = "Sessions";
        public static string Grid_DataLabel_Date = "Date";
        public static string Grid_DataLabel_Location = "Location";
        public static string Grid_DataLabel_Category = "Category";
        public static string Grid_DataLabel_GameName = "Game";
        public static string Grid_DataLabel_Amount = "Amount";
        public static string Grid_DataLabel_CashIn = "Cash In";
        public static string Grid_DataLabel_CashOut = "Cash Out";
        public static string Grid_DataLabel_WinLoss = "Win/Loss";
        public static string Grid_DataLabel_WinLossTotal = "Total Win/Loss";
        public static string Grid_DataLabel_WinLossRate = "Win/Loss per Hour";
        public static string Grid_DataLabel_WinLossStdDev = "Std Deviation";
        public static string Grid_DataLabel_ROI = "ROI %";
        public static string Grid_DataLabel_Time = "Time";
        public static string Grid_DataLabel_Total = "Total";
        public static string Grid_DataLabel_Balance = "Balance";
        #endregion
        #region Headings
        /// <summary>
        /// Each heading ends with ' - ' so the report date follows directly; for example, 'Sessions
        /// Report - ' followed by the date.
        /// </summary>
        public static string Grid_Header_Heading_ReportDateTime = "Bankroll Summary Report - ";
        public static string Grid_Header_Heading_FinancialSummaryReport = "Financial Summary Report - ";
        public static string Grid_Header_Heading_DepositsReport = "Deposits Report - ";
        public static string Grid_Header_Heading_WithdrawalsReport = "Withdrawals Report - ";
        public static string Grid_Header_Heading_ExpensesReport = "Expenses Report - ";
        public static string Grid_Header_Heading_SessionsReport = "Sessions Report - ";
        /// <summary>
        /// This heading starts with a space and carries no report name, so a name can be put in
        /// front of it before the date is appended.
        /// </summary>
        public static string Grid_Header_Heading_UserGameReport = " Report - ";
        #endregion
        #region Messages and Resources
        /// <summary>
        /// Ends with ': ' so the error text can be appended right after it.
        /// </summary>
        public static string Grid_Message_Error_Data = "Unable to read the report data: ";
        /// <summary>
        /// This is a manifest resource name in namespace-dot-file form. The banner image must
        /// therefore be embedded under the norteTec namespace with this file name for the lookup to
        /// find it.
        /// </summary>
        public static string imagePath_GridImage = "norteTec.GridReportBanner.png";
        #endregion
    }
}
