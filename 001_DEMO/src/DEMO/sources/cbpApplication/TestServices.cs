/*
 * Passes a count request and an update straight to the data layer's test service, creating a new
 * service object for each call and returning its count unchanged.
 */
using garreBex;

namespace cbpApplication
{
	/// <summary>
	/// 
	/// </summary>
	public class TestServices
	{
		#region "constructor"

		public TestServices()
		{
		}	//	constructor

		#endregion

		#region "methods"

		public static int GetCount()
		{
			int retVal = 0;
			lorbeLio.TestServices testService = new lorbeLio.TestServices();
			retVal = testService.GetCount();
			return retVal;
		}	//	method

		public static void Update()
		{
			lorbeLio.TestServices testService = new lorbeLio.TestServices();
			testService.Update();
		}	//	method

		#endregion
	}	//	class
}
