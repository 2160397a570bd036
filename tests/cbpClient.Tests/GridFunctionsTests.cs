using System;
using System.Drawing;
using System.Windows.Forms;
using mitaVio;
using Xceed.Grid;
using Xunit;

namespace cbpClient.Tests
{
	// The program's grids as ctlDataGrid and the configuration form set them up and fill them through mitaVio.GridFunctions.
	public class GridFunctionsTests
	{
		/// <summary>
		/// One selectable row at a time. FID gets no caption and false where the other three
		/// columns pass true; the last argument runs 0 to 3 in column order.
		/// </summary>
		private static GridControl NewGrid()
		{
			GridControl grid = new GridControl();
			grid.SelectionMode = SelectionMode.One;
			DataRow dr = new DataRow();
			dr.CanBeSelected = true;
			grid.DataRowTemplate = dr;
			grid.FixedHeaderRows.Add(new ColumnManagerRow());
			grid.Columns.Add(new Column("FID", typeof(string)));
			grid.Columns.Add(new Column("FName", typeof(string)));
			grid.Columns.Add(new Column("FWin", typeof(double)));
			grid.Columns.Add(new Column("FTimes", typeof(int)));
			GridFunctions.Setup_Grid_TextColumn(grid, "FID", string.Empty, string.Empty, string.Empty, 30, Xceed.Grid.HorizontalAlignment.Left, false, 0);
			GridFunctions.Setup_Grid_TextColumn(grid, "FName", "Name", string.Empty, string.Empty, 100, Xceed.Grid.HorizontalAlignment.Left, true, 1);
			GridFunctions.Setup_Grid_CurrencyColumn(grid, "FWin", "Win", string.Empty, string.Empty, 80, true, 2);
			GridFunctions.Setup_Grid_IntegerColumn(grid, "FTimes", "Sessions", string.Empty, string.Empty, 60, true, 3);
			return grid;
		}

		/// <summary>
		/// ClearGrid comes first, so a refill never keeps the rows of the last fill. Row id wins 10
		/// - 5 * id: ids 1, 2, 3 give 5, 0 and -5, and the footer total is 0.
		/// </summary>
		private static void Fill(GridControl grid, params int[] ids)
		{
			GridFunctions.ClearGrid(grid);
			grid.BeginInit();
			double total = 0;
			foreach (int id in ids)
			{
				DataRow dr = grid.DataRows.AddNew();
				dr.Cells["FID"].Value = id.ToString();
				dr.Cells["FName"].Value = "Game " + id;
				GridFunctions.FormatCellCurrency(dr.Cells["FWin"], 10.0 - id * 5);
				GridFunctions.FormatCellInteger(dr.Cells["FTimes"], id);
				dr.EndEdit();
				total += 10.0 - id * 5;
			}
			// The total row is made through DataRows.AddNew and then moved to the fixed footer.
			// The tests expect DataRows to count only the ids' rows.
			DataRow tr = grid.DataRows.AddNew();
			GridFunctions.FormatCellCurrency(tr.Cells["FWin"], total);
			grid.FixedFooterRows.Add(tr);
			grid.EndInit();
		}

		[Fact]
		public void FilledGrid_SelectGridRow_SelectsThatRow_AndTheCellsReadBack()
		{
			GridControl grid = NewGrid();
			Fill(grid, 1, 2, 3);

			GridFunctions.Select_GridRow(grid, "FID", 3);

			Assert.Equal(3, grid.DataRows.Count);
			Assert.Equal(1, grid.FixedFooterRows.Count);
			Assert.Equal(1, grid.SelectedRows.Count);
			Assert.Same(grid.DataRows[2], grid.CurrentRow);
			Assert.Equal(3, GridFunctions.GetCurrentCellInteger(grid, "FID"));
			Assert.Equal("Game 3", GridFunctions.GetCurrentCellString(grid, "FName"));
			// Id 3 wins 10 - 15 = -5, which must take the negative fore color; id 1 wins 5 and
			// keeps the numbers color.
			Assert.Equal(-5.0, GridFunctions.GetCurrentCellDouble(grid, "FWin"));
			Assert.Equal(ColorFunctions.Grid_Cell_ForeColor_Negative, grid.DataRows[2].Cells["FWin"].ForeColor);
			Assert.Equal(ColorFunctions.Grid_Cell_ForeColor_Numbers, grid.DataRows[0].Cells["FWin"].ForeColor);
			Assert.Equal(Xceed.Grid.HorizontalAlignment.Right, grid.DataRows[0].Cells["FTimes"].HorizontalAlignment);
			Assert.Equal(3, GridFunctions.GetLastRowCellInteger(grid, "FID"));
		}

		[Fact]
		public void SelectGridRow_UnknownId_SelectsTheFirstRow()
		{
			GridControl grid = NewGrid();
			Fill(grid, 4, 5);

			// No row has FID 9, so the first row (id 4) is selected rather than none.
			GridFunctions.Select_GridRow(grid, "FID", 9);

			Assert.Equal(1, grid.SelectedRows.Count);
			Assert.Equal(4, GridFunctions.GetCurrentCellInteger(grid, "FID"));
		}

		[Fact]
		public void ContextCurrentRow_SavedBeforeARefill_IsSelectedAgainAfterIt()
		{
			GridControl grid = NewGrid();
			Fill(grid, 1, 2, 3);
			GridFunctions.Select_GridRow(grid, "FID", 2);

			GridFunctions.ContextCurrentRowSave(grid, "FID");
			// The refill reverses the order and clears the selection. The saved key, not the
			// position, picks the row again: "2" is at index 1 in 3, 2, 1.
			Fill(grid, 3, 2, 1);
			Assert.Equal(0, grid.SelectedRows.Count);
			GridFunctions.ContextCurrentRowRestore(grid, "FID");

			Assert.Equal(1, grid.SelectedRows.Count);
			Assert.Equal("2", GridFunctions.GetCurrentCellString(grid, "FID"));
			Assert.Same(grid.DataRows[1], grid.CurrentRow);
		}

		[Fact]
		public void ParentAndChildCells_AreReadFromTheRowsBeforeAndAfterTheSelectedKey()
		{
			GridControl grid = NewGrid();
			Fill(grid, 1, 2, 3);
			GridFunctions.Select_GridRow(grid, "FID", 2);

			// For key 2 the parent row is id 1, whose FTimes is 1, and the child row is id 3.
			// FName "Game 3" is no integer, so the integer read gives -1.
			Assert.Equal(1, GridFunctions.GetParentCellInteger(grid, "FID", "FTimes"));
			Assert.Equal("Game 3", GridFunctions.GetChildCellString(grid, "FID", "FName"));
			Assert.Equal(-1, GridFunctions.GetChildCellInteger(grid, "FID", "FName"));
		}
	}
}
