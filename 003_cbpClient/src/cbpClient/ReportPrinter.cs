using System;
using ralbeMex;
using garreBex;
using garbeVio;
using norteTec;

// The report behind the main window's Print > Print Preview: the bankroll summary (deposits, withdrawals,
// expenses, sessions and the balance) of the current campaign, built by GridReports for the search filter
// (venue and dates) and shown in the print preview.
public sealed class ReportPrinter
{
    public void PrintReport(ReportType vi_ReportType)
    {
        Xceed.Grid.GridControl vc_ReportGrid = null;

        switch (vi_ReportType)
        {
            case ReportType.BankRoll:
                vc_ReportGrid = GridReports.Get_BankRoll_Report(AppSettings.App_CampaignCtx, AppSettings.App_Search_DateFrom, AppSettings.App_Search_DateTo, AppSettings.App_Search_VenueId);
                break;
        }

        if (vc_ReportGrid != null)
        {
            Print vc_PrintPreview = new Print();
            vc_PrintPreview.PrintPreview(vc_ReportGrid, 100, true);
            vc_PrintPreview = null;
        }
    }
}
