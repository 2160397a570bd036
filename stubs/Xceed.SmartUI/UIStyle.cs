// Stand-in for Xceed.SmartUI.UIStyle.UIStyle (Xceed.SmartUI.dll): the look of a SmartMenuBar.
// The enum sits in a namespace of the same name (cbpClient.cs: Xceed.SmartUI.UIStyle.UIStyle.Office2003).

namespace Xceed.SmartUI.UIStyle
{
	public enum UIStyle
	{
		Office2003
	}
}
