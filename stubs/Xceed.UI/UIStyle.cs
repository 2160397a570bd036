// Stand-in for Xceed.UI.UIStyle (Xceed.UI.dll): the look a ThemedControl paints itself in.
// The callers name WindowsClassic, WindowsXP, System, Office2003, Office2010Blue and also cast the raw value 2
// (UserGameForm.cs, BankRollEntryForm.cs), which is System here.

namespace Xceed.UI
{
	public enum UIStyle
	{
		WindowsClassic = 0,
		WindowsXP = 1,
		System = 2,
		Office2003 = 3,
		Office2010Blue = 4
	}
}
