/*
 * Declares a blue Windows XP theme that hands the base theme its name and the assembly containing
 * this class.
 */
using System.Reflection;

namespace Xceed.UI.WindowsXP.Blue
{
public class WindowsXPBlue : Xceed.UI.WindowsXPTheme
{
	public WindowsXPBlue() : base( "WindowsXP.Blue", Assembly.GetAssembly( typeof(WindowsXPBlue) ) )
	{
	}
}


} // End of namespace Xceed.UI.WindowsXP.Blue
