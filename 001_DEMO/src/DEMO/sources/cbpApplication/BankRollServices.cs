using garreBex;

namespace cbpApplication
{
	/// <summary>
	/// 
	/// </summary>
	public class BankRollServices
	{
		#region "constructor"

		public BankRollServices()
		{
		}	//	constructor

		#endregion

		#region "methods - with rules"

		/// <summary>
		/// Add, update and delete ignore the transaction's amounts and reload the campaign's
		/// bankroll statistics from the database. Only transaction.Campaign.Id is read, so Campaign
		/// must be set.
		/// </summary>
		public static void AddTransaction(Transaction transaction)
		{
			lorbeLio.BankRollService bankRollService = new lorbeLio.BankRollService();
			
			//
			// full reload from the database
			//
			bankRollService.UpdateStatistics(ralbeMex.AppSettings.App_BankRollCtx, transaction.Campaign.Id);
		}	//	method

		public static void UpdateTransaction(Transaction transaction)
		{
			lorbeLio.BankRollService bankRollService = new lorbeLio.BankRollService();
			
			//
			// full reload from the database
			//
			bankRollService.UpdateStatistics(ralbeMex.AppSettings.App_BankRollCtx, transaction.Campaign.Id);
		}	//	method

		public static void DeleteTransaction(Transaction transaction)
		{
			lorbeLio.BankRollService bankRollService = new lorbeLio.BankRollService();
			
			//
			// full reload from the database
			//
			bankRollService.UpdateStatistics(ralbeMex.AppSettings.App_BankRollCtx, transaction.Campaign.Id);
		}	//	method

		public static bool CheckUniqueName(BankRoll bankRoll)
		{
			bool retFlag = false;

			lorbeLio.BankRollService bankRollService = new lorbeLio.BankRollService();
			
			// True only when the data layer reports zero for this id and name.
			if (bankRollService.CheckUniqueName(bankRoll.Id, bankRoll.Name) == 0)
			{
				retFlag = true;
			}

			return retFlag;
		}	//	method

		public static bool CheckUniqueName(int id, string name)
		{
			bool retFlag = false;

			lorbeLio.BankRollService bankRollService = new lorbeLio.BankRollService();
			
			if (bankRollService.CheckUniqueName(id, name) == 0)
			{
				retFlag = true;
			}

			return retFlag;
		}	//	method

		public static int Create(BankRoll bankRoll)
		{
			//
			// this is the return value
			//
			lorbeLio.BankRollService bankRollService = new lorbeLio.BankRollService();
			return bankRollService.Create(bankRoll);
		}	//	method

		public static BankRoll Read(int bankRollId)
		{
			//
			// NOTE: return from the environment
			//
			lorbeLio.BankRollService bankRollService = new lorbeLio.BankRollService();
			return bankRollService.Read(bankRollId);
		}	//	method

		/// <summary>
		/// update the bankroll settings
		/// </summary>
		/// <param name="campaignId"></param>
		public static void UpdateStatistics(int campaignId)
		{
			// Passes the bankroll context from AppSettings, so that context must be set before the
			// call.
			lorbeLio.BankRollService bankRollService = new lorbeLio.BankRollService();

			//	this does full reload from database, overwrites everything
			bankRollService.UpdateStatistics(ralbeMex.AppSettings.App_BankRollCtx, campaignId);
		}	//	method
		#endregion
	}	//	class
}
