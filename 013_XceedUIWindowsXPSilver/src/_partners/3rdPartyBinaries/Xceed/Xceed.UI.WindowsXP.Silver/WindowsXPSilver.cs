/*
 * Defines the WindowsXP.Silver theme by passing the base theme that name and this type's assembly.
 */
using System.Reflection;

namespace Xceed.UI.WindowsXP.Silver
{
  public class WindowsXPSilver : WindowsXPTheme
  {
    public WindowsXPSilver()
      : base( "WindowsXP.Silver", Assembly.GetAssembly( typeof( WindowsXPSilver ) ) )
    {
    }
  }
}
