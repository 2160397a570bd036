// Stand-in for the row lists of Xceed.Grid (Xceed Grid for .NET): the data rows of a grid (DataRows, with AddNew),
// the fixed header and footer rows, the selected rows, and the list of detail grid templates.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Xceed.Grid
{
	internal enum RowListKind
	{
		Header,
		Footer,
		Selected
	}

	/// <summary>
	/// A list of rows: the fixed header or footer rows of a grid, or its selected rows.
	/// </summary>
	public class RowList : IEnumerable
	{
		private List<Row> m_items = new List<Row>();
		private GridModel m_model;
		private RowListKind m_kind;

		internal RowList(GridModel model, RowListKind kind)
		{
			m_model = model;
			m_kind = kind;
		}

		internal List<Row> Items
		{
			get { return m_items; }
		}

		public int Count
		{
			get { return m_items.Count; }
		}

		public Row this[int index]
		{
			get { return m_items[index]; }
		}

		/// <summary>Adds a row; a data row of the grid moves here from the data rows (e.g. a totals row).</summary>
		public void Add(Row row)
		{
			if (m_kind == RowListKind.Selected)
			{
				if (row is CellRow)
				{
					((CellRow)row).IsSelected = true;
				}
				return;
			}
			if (row is DataRow && m_model.DataRows.Items.Contains((DataRow)row))
			{
				m_model.DataRows.Remove((DataRow)row);
			}
			row.Model = m_model;
			m_items.Add(row);
			m_model.Changed();
		}

		public void Clear()
		{
			if (m_kind == RowListKind.Selected)
			{
				if (m_model.Control != null)
				{
					m_model.Control.ClearSelection();
				}
				return;
			}
			m_items.Clear();
			m_model.Changed();
		}

		public IEnumerator GetEnumerator()
		{
			return m_items.ToArray().GetEnumerator();
		}
	}

	/// <summary>
	/// The data rows of a grid or detail grid.
	/// </summary>
	public class DataRowList : IEnumerable
	{
		private List<DataRow> m_items = new List<DataRow>();
		private GridModel m_model;

		internal DataRowList(GridModel model)
		{
			m_model = model;
		}

		internal List<DataRow> Items
		{
			get { return m_items; }
		}

		public int Count
		{
			get { return m_items.Count; }
		}

		public DataRow this[int index]
		{
			get { return m_items[index]; }
		}

		/// <summary>Adds a new row made from the grid's DataRowTemplate, and returns it to be filled.</summary>
		public DataRow AddNew()
		{
			DataRow row = DataRow.FromTemplate(m_model);
			m_items.Add(row);
			m_model.Changed();
			return row;
		}

		public void Clear()
		{
			DataRow[] rows = m_items.ToArray();
			m_items.Clear();
			if (m_model.Control != null)
			{
				m_model.Control.RowsRemoved(rows);
			}
			m_model.Changed();
		}

		internal void Remove(DataRow row)
		{
			m_items.Remove(row);
			if (m_model.Control != null)
			{
				m_model.Control.RowsRemoved(new DataRow[] { row });
			}
			m_model.Changed();
		}

		public IEnumerator GetEnumerator()
		{
			return m_items.ToArray().GetEnumerator();
		}
	}

	/// <summary>
	/// The detail grid templates of a grid: each data row gets a detail grid made from each template.
	/// </summary>
	public class DetailGridList : IEnumerable
	{
		private List<DetailGrid> m_items = new List<DetailGrid>();
		private GridControl m_control;

		internal DetailGridList(GridControl control)
		{
			m_control = control;
		}

		internal List<DetailGrid> Items
		{
			get { return m_items; }
		}

		public int Count
		{
			get { return m_items.Count; }
		}

		public DetailGrid this[int index]
		{
			get { return m_items[index]; }
		}

		public void Add(DetailGrid detailGrid)
		{
			detailGrid.Model.Control = m_control;
			m_items.Add(detailGrid);
			m_control.ModelChanged();
		}

		internal void Clear()
		{
			m_items.Clear();
		}

		public IEnumerator GetEnumerator()
		{
			return m_items.ToArray().GetEnumerator();
		}
	}
}
