using garreBex;

namespace cbpApplication
{
	/// <summary>
	/// 
	/// </summary>
	public class IdControlServices
	{
		#region "constructor"

		public IdControlServices()
		{
		}	//	constructor

		#endregion

		#region "methods"

		/// <summary>
		/// Returns whatever the data layer gives as the next id for tableName. Nothing is reserved
		/// or cached here.
		/// </summary>
		public static int GetNextId(string tableName)
		{
			int retVal = 0;
			lorbeLio.IdControlServices idControlService = new lorbeLio.IdControlServices();
			
			//
			// read the next id for the table
			//
			retVal = idControlService.GetNextId(tableName);
			return retVal;
		}	//	method

		#endregion
	}	//	class
}
