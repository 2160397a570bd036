/*
 * Builds report results for a campaign by passing its id, plus a user game id for one report, to
 * the reporting data service along with the search filters held in AppSettings. Every method reads
 * the date range and venue id from those shared settings at call time, so callers must set the
 * filters before requesting a report.
 */
using garreBex;

namespace cbpApplication
{
	/// <summary>
	/// 
	/// </summary>
	public class ReportServices
	{
		#region "constructor"

		public ReportServices()
		{
		}	//	constructor

		#endregion

		#region "methods"

		public static Reports ReportUserGame(int campaignId, int userGameId)
		{
			//
			// NOTE: return from the environment
			//
			lorbeLio.ReportingServices reportService = new lorbeLio.ReportingServices();
			// The date-from, date-to and venue filters come from AppSettings, not from parameters,
			// so two calls with the same ids can return different rows if the settings change
			// between them.
			return reportService.ReportUserGame(campaignId, userGameId, 
				ralbeMex.AppSettings.App_Search_DateFrom, 
				ralbeMex.AppSettings.App_Search_DateTo, 
				ralbeMex.AppSettings.App_Search_VenueId);
		}	//	method

		public static Reports SummaryBankRoll(int campaignId)
		{
			//
			// NOTE: return from the environment
			//
			lorbeLio.ReportingServices reportService = new lorbeLio.ReportingServices();
			return reportService.SummaryBankRoll(campaignId,
				ralbeMex.AppSettings.App_Search_DateFrom, 
				ralbeMex.AppSettings.App_Search_DateTo, 
				ralbeMex.AppSettings.App_Search_VenueId);
		}	//	method

		public static Reports SummaryBankRoll_ByVenue(int campaignId)
		{
			//
			// NOTE: return from the environment
			//
			lorbeLio.ReportingServices reportService = new lorbeLio.ReportingServices();
			// Takes the same arguments and shared filters as SummaryBankRoll and differs only in
			// the data service call.
			return reportService.SummaryBankRoll_ByVenue(campaignId,
				ralbeMex.AppSettings.App_Search_DateFrom, 
				ralbeMex.AppSettings.App_Search_DateTo, 
				ralbeMex.AppSettings.App_Search_VenueId);
		}	//	method

		public static Reports ReportExpense(int campaignId)
		{
			//
			// NOTE: return from the environment
			//
			lorbeLio.ReportingServices reportService = new lorbeLio.ReportingServices();
			return reportService.ReportExpense(campaignId,
				ralbeMex.AppSettings.App_Search_DateFrom, 
				ralbeMex.AppSettings.App_Search_DateTo, 
				ralbeMex.AppSettings.App_Search_VenueId);
		}	//	method

		public static Reports ReportGames(int campaignId)
		{
			//
			// NOTE: return from the environment
			//
			lorbeLio.ReportingServices reportService = new lorbeLio.ReportingServices();
			return reportService.ReportGames(campaignId,
				ralbeMex.AppSettings.App_Search_DateFrom, 
				ralbeMex.AppSettings.App_Search_DateTo, 
				ralbeMex.AppSettings.App_Search_VenueId);
		}	//	method

		#endregion
	}	//	class
}
