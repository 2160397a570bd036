// Stand-in for the enumerations of Xceed.Grid that the program uses:
// GridScrollBars, HorizontalAlignment and ImageStyle.
namespace Xceed.Grid
{
	/// <summary>Which scroll bars the grid shows.</summary>
	public enum GridScrollBars
	{
		None,
		Vertical
	}

	/// <summary>Horizontal alignment of a cell's or a text row's content.</summary>
	public enum HorizontalAlignment
	{
		Left,
		Right,
		Center
	}

	/// <summary>How a text row draws its background image.</summary>
	public enum ImageStyle
	{
		Stretch
	}
}
