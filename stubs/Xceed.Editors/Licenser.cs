// Stand-in for Xceed.Editors.Licenser (Xceed.Editors.dll): the forms set the key before they build their editors.
// A plain property: the stand-in checks nothing.

namespace Xceed.Editors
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
