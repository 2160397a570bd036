// Stand-in for Xceed.SmartUI.Licenser (Xceed.SmartUI.dll): the main window sets the key before it builds its bars.
// A plain property: the stand-in checks nothing.

namespace Xceed.SmartUI
{
	public static class Licenser
	{
		private static string m_LicenseKey = string.Empty;

		public static string LicenseKey
		{
			get { return m_LicenseKey; }
			set { m_LicenseKey = value; }
		}
	}
}
