// Part of the Xceed.Grid stand-in (Xceed Grid for .NET): what a GridControl and each of its detail grids hold
// (columns, data row template and styles, data rows, header and footer rows, sort order).
using System;
using System.Collections.Generic;

namespace Xceed.Grid
{
	internal class GridModel
	{
		internal readonly ColumnList Columns;
		internal readonly StyleList Styles = new StyleList();
		internal readonly DataRowList DataRows;
		internal readonly RowList HeaderRows;
		internal readonly RowList FooterRows;
		internal DataRow Template;
		/// <summary>The control that shows this grid (for a detail grid: the control of its master grid).</summary>
		internal GridControl Control;
		/// <summary>The detail grid this model belongs to; null for the master grid.</summary>
		internal DetailGrid Detail;
		internal Column SortColumn;
		internal bool SortAscending = true;

		internal GridModel(GridControl control, DetailGrid detail)
		{
			Control = control;
			Detail = detail;
			Columns = new ColumnList(this);
			DataRows = new DataRowList(this);
			HeaderRows = new RowList(this, RowListKind.Header);
			FooterRows = new RowList(this, RowListKind.Footer);
			SetTemplate(new DataRow());
		}

		internal void SetTemplate(DataRow row)
		{
			if (row == null)
			{
				row = new DataRow();
			}
			Template = row;
			row.Model = this;
			row.IsTemplate = true;
		}

		internal void Changed()
		{
			if (Control != null)
			{
				Control.ModelChanged();
			}
		}

		/// <summary>The visible columns in the order they show.</summary>
		internal List<Column> VisibleColumns()
		{
			List<Column> list = new List<Column>();
			for (int i = 0; i < Columns.Count; i++)
			{
				if (Columns[i].Visible)
				{
					list.Add(Columns[i]);
				}
			}
			List<Column> all = Columns.Items;
			list.Sort(delegate(Column a, Column b)
			{
				int c = a.VisibleIndex.CompareTo(b.VisibleIndex);
				return c != 0 ? c : all.IndexOf(a).CompareTo(all.IndexOf(b));
			});
			return list;
		}

		internal int TotalWidth()
		{
			int w = 0;
			foreach (Column c in VisibleColumns())
			{
				w += c.Width;
			}
			return w;
		}

		/// <summary>Sorts the data rows on a column; a second sort on the same column reverses the order.</summary>
		internal void SortBy(Column column)
		{
			if (SortColumn == column)
			{
				SortAscending = !SortAscending;
			}
			else
			{
				SortColumn = column;
				SortAscending = true;
			}
			int index = Columns.Items.IndexOf(column);
			List<DataRow> rows = DataRows.Items;
			List<KeyValuePair<int, DataRow>> keyed = new List<KeyValuePair<int, DataRow>>();
			for (int i = 0; i < rows.Count; i++)
			{
				keyed.Add(new KeyValuePair<int, DataRow>(i, rows[i]));
			}
			bool asc = SortAscending;
			keyed.Sort(delegate(KeyValuePair<int, DataRow> a, KeyValuePair<int, DataRow> b)
			{
				int c = CompareValues(a.Value.Cells[index].Value, b.Value.Cells[index].Value);
				if (!asc)
				{
					c = -c;
				}
				return c != 0 ? c : a.Key.CompareTo(b.Key);
			});
			rows.Clear();
			foreach (KeyValuePair<int, DataRow> kv in keyed)
			{
				rows.Add(kv.Value);
			}
			Changed();
		}

		private static int CompareValues(object a, object b)
		{
			if (a == null || a is DBNull)
			{
				return (b == null || b is DBNull) ? 0 : -1;
			}
			if (b == null || b is DBNull)
			{
				return 1;
			}
			if (a.GetType() == b.GetType() && a is IComparable)
			{
				return ((IComparable)a).CompareTo(b);
			}
			return string.Compare(a.ToString(), b.ToString(), StringComparison.CurrentCultureIgnoreCase);
		}
	}
}
