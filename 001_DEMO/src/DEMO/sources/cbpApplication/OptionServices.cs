using garreBex;

namespace cbpApplication
{
	/// <summary>
	/// 
	/// </summary>
	public class OptionServices
	{
		#region "constructor"

		public OptionServices()
		{
		}	//	constructor

		#endregion

		#region "methods"
		
		public static Options ReadAll()
		{
			//
			// NOTE: Return straight from data layer - can add sorting if needed
			//
			lorbeLio.OptionServices optionService = new lorbeLio.OptionServices();
			return optionService.ReadAll();
		}	//	method

		/// <summary>
		/// Inserts or updates, depending on GetCount for the option. Options_Write relies on this
		/// so repeated writes replace the row instead of adding another.
		/// </summary>
		public static int Create(Option option)
		{
			/*
				This method also covers the update process.
			*/

			//	return value of the Create/Update
			int retVal = 0;
			lorbeLio.OptionServices optionService = new lorbeLio.OptionServices();

			//
			// check to see if there is a record with this option code
			//
			int recordCount = optionService.GetCount(option);
			// A count above zero means the row exists and is updated; zero means insert.
			if (recordCount > 0)
			{
				retVal = optionService.Update(option);
			}
			else
			{
				retVal = optionService.Create(option);
			}
			return retVal;
		}	//	method

		public static int Update(Option option)
		{
			lorbeLio.OptionServices optionService = new lorbeLio.OptionServices();
			return optionService.Update(option);
		}	//	method

		public static int Delete(Option option)
		{
			//
			// this is the return value
			//
			lorbeLio.OptionServices optionService = new lorbeLio.OptionServices();
			return optionService.Delete(option);
		}	//	method

		public static int GetCount(Option option)
		{
			lorbeLio.OptionServices optionService = new lorbeLio.OptionServices();
			return optionService.GetCount(option);
		}	//	method

		#endregion
	}	//	class
}
