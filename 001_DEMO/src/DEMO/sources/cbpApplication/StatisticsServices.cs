/*
 * Passes statistics reads and refreshes to the data layer's statistics service, creating a new
 * service object for each call.
 */
using System;
using garreBex;

namespace cbpApplication
{
	/// <summary>
	/// 
	/// </summary>
	public class StatisticsServices
	{
		#region "constructor"

		public StatisticsServices()
		{
		}	//	constructor

		#endregion

		#region "methods"

		public static Statistics Read(StatisticsType statisticsType)
		{
			lorbeLio.StatisticsServices statisticsService = new lorbeLio.StatisticsServices();
			return statisticsService.Read(statisticsType);
		}	//	method

		/// <summary>
		/// 
		/// </summary>
		/// <param name="gameType"></param>
		/// <param name="searchDateFrom"></param>
		/// <param name="searchDateTo"></param>
		/// <param name="searchVenueId"></param>
		/// <returns></returns>
		public static Statistics Read(GameType gameType, DateTime searchDateFrom, DateTime searchDateTo, int searchVenueId)
		{
			// Unlike the StatisticsType overload, this one passes the game type, date range and
			// venue id to the service exactly as given.
			lorbeLio.StatisticsServices statisticsService = new lorbeLio.StatisticsServices();
			return statisticsService.Read(gameType, searchDateFrom, searchDateTo, searchVenueId);
		}	//	method

		/// <summary>
		/// Only asks the service to recompute statistics of the given type; nothing is returned, so
		/// results must be read back with Read.
		/// </summary>
		public static void UpdateStatistics(StatisticsType statisticsType)
		{
			lorbeLio.StatisticsServices statisticsService = new lorbeLio.StatisticsServices();
			statisticsService.UpdateStatistics(statisticsType);
		}	//	method

		#endregion
	}	//	class
}
