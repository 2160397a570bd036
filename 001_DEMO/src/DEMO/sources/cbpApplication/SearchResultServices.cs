using garreBex;

namespace cbpApplication
{
	/// <summary>
	/// Summary description for SearchResultServices.
	/// </summary>
	public class SearchResultServices
	{
		#region "constructor"

		public SearchResultServices()
		{
		}	//	constructor

		#endregion

		#region "methods"

		//
		// calls that read the datalayer - with sorting
		//
		public static SearchResults ReadAll(string searchText)
		{
			//	can't have a blank search
			if (searchText.Length == 0)
			{
				// An empty search returns null rather than a result set, so callers must check for
				// null. A null searchText throws on Length.
				return null;
			}

			//
			// NOTE: Return this way so we can add sorting if needed
			//
			lorbeLio.SearchResultServices searchResult = new lorbeLio.SearchResultServices();
			return searchResult.ReadAll(searchText);
		}	//	method
 
		#endregion
	}	//	class
}
