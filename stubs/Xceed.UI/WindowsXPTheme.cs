// Stand-in for Xceed.UI.WindowsXPTheme (Xceed.UI.dll): the base of the Windows XP colour schemes
// (013 WindowsXPSilver, 017 WindowsXPBlue), named by the scheme and the assembly that holds its resources.

using System.Reflection;

namespace Xceed.UI
{
	public class WindowsXPTheme
	{
		private string m_ThemeName;
		private Assembly m_ResourceAssembly;

		protected WindowsXPTheme(string themeName, Assembly resourceAssembly)
		{
			m_ThemeName = themeName;
			m_ResourceAssembly = resourceAssembly;
		}

		public string ThemeName
		{
			get { return m_ThemeName; }
		}

		public Assembly ResourceAssembly
		{
			get { return m_ResourceAssembly; }
		}
	}
}
