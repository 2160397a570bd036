// Stand-in for Xceed.Grid.Licenser (Xceed Grid for .NET): the program sets LicenseKey before it builds a grid.
// A plain property; nothing checks it.
namespace Xceed.Grid
{
	public static class Licenser
	{
		private static string m_licenseKey = string.Empty;

		public static string LicenseKey
		{
			get { return m_licenseKey; }
			set { m_licenseKey = value; }
		}
	}
}
