// Stand-in for Xceed.Grid.Cell and the cell collection of a row (Xceed Grid for .NET): a cell holds a value
// of its column, its alignment, colours and font.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace Xceed.Grid
{
	public class Cell : VisualGridElement
	{
		private object m_value;
		private HorizontalAlignment? m_horizontalAlignment;
		private CellRow m_parentRow;
		private Column m_column;
		private Image m_image;
		private byte[] m_imageBytes;

		internal Cell(CellRow parentRow, Column column)
		{
			m_parentRow = parentRow;
			m_column = column;
		}

		public object Value
		{
			get { return m_value; }
			set { m_value = m_column.Convert(value); Changed(); }
		}

		/// <summary>The alignment of this cell; the column's until set.</summary>
		public HorizontalAlignment HorizontalAlignment
		{
			get { return m_horizontalAlignment.HasValue ? m_horizontalAlignment.Value : m_column.HorizontalAlignment; }
			set { m_horizontalAlignment = value; Changed(); }
		}

		public CellRow ParentRow
		{
			get { return m_parentRow; }
		}

		public Column ParentColumn
		{
			get { return m_column; }
		}

		/// <summary>True for the cell of the grid's current row in its current column.</summary>
		public bool IsCurrent
		{
			get
			{
				GridModel model = m_parentRow.Model;
				if (model == null || model.Control == null)
				{
					return false;
				}
				return model.Control.CurrentRow == m_parentRow && model.Control.CurrentColumn == m_column;
			}
		}

		internal override void Changed()
		{
			m_parentRow.Changed();
		}

		/// <summary>The picture held as a byte[] (PNG, BMP ...) or Image value; null for other values.</summary>
		internal Image GetImage()
		{
			if (m_value is Image)
			{
				return (Image)m_value;
			}
			byte[] bytes = m_value as byte[];
			if (bytes == null || bytes.Length == 0)
			{
				return null;
			}
			if (bytes != m_imageBytes)
			{
				m_imageBytes = bytes;
				m_image = null;
				try
				{
					m_image = new Bitmap(new MemoryStream(bytes));
				}
				catch
				{
				}
			}
			return m_image;
		}
	}

	/// <summary>
	/// The cells of a row, one per column of its grid, by position and by field name.
	/// </summary>
	public class CellCollection : IEnumerable
	{
		private CellRow m_row;
		private List<Cell> m_cells = new List<Cell>();

		internal CellCollection(CellRow row)
		{
			m_row = row;
		}

		public int Count
		{
			get { return Sync().Count; }
		}

		public Cell this[int index]
		{
			get { return Sync()[index]; }
		}

		public Cell this[string fieldName]
		{
			get
			{
				List<Cell> cells = Sync();
				GridModel model = m_row.Model;
				int i = model == null ? -1 : model.Columns.IndexOf(fieldName);
				if (i < 0)
				{
					throw new ArgumentException("The grid has no column named '" + fieldName + "'.");
				}
				return cells[i];
			}
		}

		/// <summary>Brings the cells in line with the columns of the row's grid (new columns get new cells).</summary>
		private List<Cell> Sync()
		{
			GridModel model = m_row.Model;
			if (model == null)
			{
				return m_cells;
			}
			List<Column> columns = model.Columns.Items;
			bool same = m_cells.Count == columns.Count;
			for (int i = 0; same && i < columns.Count; i++)
			{
				same = m_cells[i].ParentColumn == columns[i];
			}
			if (same)
			{
				return m_cells;
			}
			List<Cell> cells = new List<Cell>();
			DataRow template = model.Template;
			for (int i = 0; i < columns.Count; i++)
			{
				Cell cell = null;
				foreach (Cell old in m_cells)
				{
					if (old.ParentColumn == columns[i])
					{
						cell = old;
					}
				}
				if (cell == null)
				{
					cell = new Cell(m_row, columns[i]);
					if (template != null && template != m_row && m_row is DataRow)
					{
						cell.CopyHandlers(template.Cells[i]);
					}
				}
				cells.Add(cell);
			}
			m_cells = cells;
			return m_cells;
		}

		public IEnumerator GetEnumerator()
		{
			return Sync().GetEnumerator();
		}
	}
}
