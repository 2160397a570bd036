// Stand-in for Xceed.Grid.Column and the column list of a grid (Xceed Grid for .NET): a column names a field,
// its type, title, width, place, alignment, format and the viewer that draws its cells.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Xceed.Grid
{
	public class Column
	{
		private string m_fieldName;
		private Type m_dataType;
		private int m_width = 100;
		private bool m_visible = true;
		private int m_visibleIndex = -1;
		private string m_title;
		private string m_nullText = string.Empty;
		private string m_formatSpecifier = string.Empty;
		private IFormatProvider m_formatProvider;
		private HorizontalAlignment m_horizontalAlignment = HorizontalAlignment.Left;
		private object m_cellEditor;
		private object m_cellViewer;
		internal GridModel Model;

		public event EventHandler WidthChanged;

		public Column(string fieldName, Type dataType)
		{
			m_fieldName = fieldName;
			m_dataType = dataType;
		}

		public string FieldName
		{
			get { return m_fieldName; }
		}

		public Type DataType
		{
			get { return m_dataType; }
		}

		public int Width
		{
			get { return m_width; }
			set
			{
				if (value < 0)
				{
					value = 0;
				}
				if (m_width != value)
				{
					m_width = value;
					Changed();
					if (WidthChanged != null)
					{
						WidthChanged(this, EventArgs.Empty);
					}
				}
			}
		}

		public bool Visible
		{
			get { return m_visible; }
			set { m_visible = value; Changed(); }
		}

		public int VisibleIndex
		{
			get { return m_visibleIndex; }
			set { m_visibleIndex = value; Changed(); }
		}

		/// <summary>The header text; the field name until set.</summary>
		public string Title
		{
			get { return m_title == null ? m_fieldName : m_title; }
			set { m_title = value; Changed(); }
		}

		public string NullText
		{
			get { return m_nullText; }
			set { m_nullText = value; Changed(); }
		}

		public string FormatSpecifier
		{
			get { return m_formatSpecifier; }
			set { m_formatSpecifier = value; Changed(); }
		}

		public IFormatProvider FormatProvider
		{
			get { return m_formatProvider; }
			set { m_formatProvider = value; Changed(); }
		}

		public HorizontalAlignment HorizontalAlignment
		{
			get { return m_horizontalAlignment; }
			set { m_horizontalAlignment = value; Changed(); }
		}

		public object CellEditor
		{
			get { return m_cellEditor; }
			set { m_cellEditor = value; }
		}

		public object CellViewer
		{
			get { return m_cellViewer; }
			set { m_cellViewer = value; Changed(); }
		}

		private void Changed()
		{
			if (Model != null)
			{
				Model.Changed();
			}
		}

		/// <summary>A copy of the column's settings, for the detail grid made from a template.</summary>
		internal Column Clone()
		{
			Column c = new Column(m_fieldName, m_dataType);
			c.m_width = m_width;
			c.m_visible = m_visible;
			c.m_visibleIndex = m_visibleIndex;
			c.m_title = m_title;
			c.m_nullText = m_nullText;
			c.m_formatSpecifier = m_formatSpecifier;
			c.m_formatProvider = m_formatProvider;
			c.m_horizontalAlignment = m_horizontalAlignment;
			c.m_cellEditor = m_cellEditor;
			c.m_cellViewer = m_cellViewer;
			return c;
		}

		/// <summary>The value converted to the column's type where it converts; else as given.</summary>
		internal object Convert(object value)
		{
			if (value == null || value is DBNull || m_dataType == null || m_dataType.IsInstanceOfType(value))
			{
				return value;
			}
			try
			{
				if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(m_dataType))
				{
					return System.Convert.ChangeType(value, m_dataType);
				}
			}
			catch
			{
			}
			return value;
		}
	}

	/// <summary>
	/// The columns of a grid, by position and by field name.
	/// </summary>
	public class ColumnList : IEnumerable
	{
		private List<Column> m_items = new List<Column>();
		private GridModel m_model;

		internal ColumnList(GridModel model)
		{
			m_model = model;
		}

		internal List<Column> Items
		{
			get { return m_items; }
		}

		public int Count
		{
			get { return m_items.Count; }
		}

		public Column this[int index]
		{
			get { return m_items[index]; }
		}

		public Column this[string fieldName]
		{
			get
			{
				int i = IndexOf(fieldName);
				return i < 0 ? null : m_items[i];
			}
		}

		internal int IndexOf(string fieldName)
		{
			for (int i = 0; i < m_items.Count; i++)
			{
				if (string.Equals(m_items[i].FieldName, fieldName, StringComparison.OrdinalIgnoreCase))
				{
					return i;
				}
			}
			return -1;
		}

		public void Add(Column column)
		{
			if (column.VisibleIndex < 0)
			{
				column.VisibleIndex = m_items.Count;
			}
			m_items.Add(column);
			column.Model = m_model;
			m_model.Changed();
		}

		internal void Clear()
		{
			m_items.Clear();
		}

		public IEnumerator GetEnumerator()
		{
			return m_items.GetEnumerator();
		}
	}
}
