using garreBex;

namespace cbpApplication
{
	/// <summary>
	/// 
	/// </summary>
	public static class CampaignServices
	{
		#region "methods - with rules"

		/// <summary>
		/// Every transaction change triggers a full recount for the campaign rather than an
		/// incremental adjustment. transaction.Campaign must not be null.
		/// </summary>
		public static void AddTransaction(Transaction transaction)
		{
			lorbeLio.CampaignServices campaignService = new lorbeLio.CampaignServices();
			
			//
			// full reload from the database
			//
			campaignService.UpdateStatistics(transaction.Campaign.Id);
		}	//	method

		public static void UpdateTransaction(Transaction transaction)
		{
			lorbeLio.CampaignServices campaignService = new lorbeLio.CampaignServices();
			
			//
			// full reload from the database
			//
			campaignService.UpdateStatistics(transaction.Campaign.Id);
		}	//	method

		public static void DeleteTransaction(Transaction transaction)
		{
			lorbeLio.CampaignServices campaignService = new lorbeLio.CampaignServices();
			
			//
			// full reload from the database
			//
			campaignService.UpdateStatistics(transaction.Campaign.Id);
		}	//	method

		public static bool CheckUniqueName(Campaign campaign)
		{
			bool retFlag = false;

			lorbeLio.CampaignServices campaignService = new lorbeLio.CampaignServices();
			
			// True only when the data layer reports zero for this id and name.
			if (campaignService.CheckUniqueName(campaign.Id, campaign.Name) == 0)
			{
				retFlag = true;
			}

			return retFlag;
		}	//	method

		public static bool CheckUniqueName(int id, string name)
		{
			bool retFlag = false;

			lorbeLio.CampaignServices campaignService = new lorbeLio.CampaignServices();
			
			if (campaignService.CheckUniqueName(id, name) == 0)
			{
				retFlag = true;
			}

			return retFlag;
		}	//	method

		public static int Create(Campaign campaign)
		{
			//
			// this is the return value
			//
			lorbeLio.CampaignServices campaignService = new lorbeLio.CampaignServices();
			return campaignService.Create(campaign);
		}	//	method

		public static Campaign Read(int campaignId)
		{
			//
			// NOTE: return from the environment
			//
			lorbeLio.CampaignServices campaignService = new lorbeLio.CampaignServices();
			return campaignService.Read(campaignId);
		}	//	method

		public static Campaigns ReadAll()
		{
			//
			// NOTE: Return this way so we can add sorting if needed
			//
			lorbeLio.CampaignServices campaignService = new lorbeLio.CampaignServices();
			return campaignService.ReadAll();
		}	//	method

		public static void UpdateStatistics(int campaignId)
		{
			// Unlike BankRollServices, no AppSettings context is passed; the campaign id alone
			// selects the data.
			lorbeLio.CampaignServices campaignService = new lorbeLio.CampaignServices();

			//	this does full reload from database, overwrites everything
			campaignService.UpdateStatistics(campaignId);
		}	//	method
		#endregion
	}	//	class
}
