// Stand-in for the cell editors and viewers of Xceed.Grid.Editors (Xceed Grid for .NET) that the program
// puts on columns: a column whose CellViewer is a GridImageBox draws its byte[] values as pictures,
// a GridCheckBox draws boolean values as check boxes, a GridComboBox shows the value as text.
namespace Xceed.Grid.Editors
{
	public class GridComboBox
	{
	}

	public class GridCheckBox
	{
	}

	public class GridImageBox
	{
		public GridImageBox()
		{
		}
	}
}
