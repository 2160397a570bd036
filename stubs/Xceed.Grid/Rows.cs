// Stand-in for the rows of Xceed.Grid (Xceed Grid for .NET): Row, CellRow, DataRow, ColumnManagerRow, TextRow,
// and the RowSelectorPane of a grid. A data row is made from its grid's DataRowTemplate and takes the
// handlers set on the template and its cells.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

namespace Xceed.Grid
{
	public class Row : VisualGridElement
	{
		private int m_height;
		internal GridModel Model;

		/// <summary>The row's height in pixels; until set, the height of the grid's font plus a margin.</summary>
		public int Height
		{
			get { return m_height; }
			set { m_height = value; Changed(); }
		}

		internal override void Changed()
		{
			if (Model != null)
			{
				Model.Changed();
			}
		}

		/// <summary>A copy of a header row of a detail grid template, for the detail grid made from it.</summary>
		internal virtual Row CloneRow()
		{
			Row r = (Row)MemberwiseClone();
			r.Model = null;
			return r;
		}
	}

	/// <summary>
	/// A row made of one cell per column of its grid.
	/// </summary>
	public class CellRow : Row
	{
		private CellCollection m_cells;
		private bool m_selected;

		public CellRow()
		{
			m_cells = new CellCollection(this);
		}

		public CellCollection Cells
		{
			get { return m_cells; }
		}

		/// <summary>
		/// In this stub BeginEdit does nothing and the row takes its values at once. In Xceed Grid,
		/// BeginEdit puts the row into edit mode until EndEdit.
		/// </summary>
		public void BeginEdit()
		{
		}

		/// <summary>Ends the filling of the row: the grid shows it and opens its detail grids.</summary>
		public void EndEdit()
		{
			if (Model != null && Model.Control != null)
			{
				Model.Control.RowCommitted(this);
			}
		}

		public bool IsSelected
		{
			get
			{
				if (Model != null && Model.Control != null)
				{
					return Model.Control.IsRowSelected(this);
				}
				return m_selected;
			}
			set
			{
				if (Model != null && Model.Control != null)
				{
					Model.Control.SetRowSelected(this, value);
				}
				else
				{
					m_selected = value;
				}
			}
		}
	}

	/// <summary>
	/// A row of data; a grid's DataRowTemplate is one, and the rows of DataRows.AddNew are made from it.
	/// </summary>
	public class DataRow : CellRow, ISupportInitialize
	{
		private bool m_readOnly;
		private bool m_canBeSelected = true;
		private bool m_allowCellNavigation = true;
		internal bool IsTemplate;
		/// <summary>The detail grids opened under this row (null until the grid opens them).</summary>
		internal List<DetailGrid> Details;

		public DataRow()
		{
		}

		public bool ReadOnly
		{
			get { return m_readOnly; }
			set { m_readOnly = value; }
		}

		public bool CanBeSelected
		{
			get { return m_canBeSelected; }
			set { m_canBeSelected = value; }
		}

		public bool AllowCellNavigation
		{
			get { return m_allowCellNavigation; }
			set { m_allowCellNavigation = value; }
		}

		void ISupportInitialize.BeginInit()
		{
		}

		void ISupportInitialize.EndInit()
		{
		}

		/// <summary>A new row of the model, made from the model's template.</summary>
		internal static DataRow FromTemplate(GridModel model)
		{
			DataRow t = model.Template;
			DataRow r = new DataRow();
			r.Model = model;
			r.m_readOnly = t.m_readOnly;
			r.m_canBeSelected = t.m_canBeSelected;
			r.m_allowCellNavigation = t.m_allowCellNavigation;
			if (t.Height > 0)
			{
				r.Height = t.Height;
			}
			r.CopyHandlers(t);
			return r;
		}
	}

	/// <summary>
	/// The header row that shows the column titles; a click on a title sorts, a drag on a title's edge resizes.
	/// </summary>
	public class ColumnManagerRow : Row
	{
		private bool m_allowSort = true;
		private bool m_allowColumnResize = true;
		private bool m_allowColumnReorder = true;

		public ColumnManagerRow()
		{
		}

		public bool AllowSort
		{
			get { return m_allowSort; }
			set { m_allowSort = value; }
		}

		public bool AllowColumnResize
		{
			get { return m_allowColumnResize; }
			set { m_allowColumnResize = value; }
		}

		public bool AllowColumnReorder
		{
			get { return m_allowColumnReorder; }
			set { m_allowColumnReorder = value; }
		}
	}

	/// <summary>
	/// A row across the whole grid showing a text and/or a background image.
	/// </summary>
	public class TextRow : Row
	{
		private string m_text = string.Empty;
		private HorizontalAlignment m_horizontalAlignment = HorizontalAlignment.Left;
		private Image m_backgroundImage;
		private ContentAlignment m_backgroundImageAlignment = ContentAlignment.MiddleLeft;
		private ImageStyle m_backgroundImageStyle = ImageStyle.Stretch;

		public TextRow()
		{
		}

		public string Text
		{
			get { return m_text; }
			set { m_text = value == null ? string.Empty : value; Changed(); }
		}

		public HorizontalAlignment HorizontalAlignment
		{
			get { return m_horizontalAlignment; }
			set { m_horizontalAlignment = value; Changed(); }
		}

		public Image BackgroundImage
		{
			get { return m_backgroundImage; }
			set { m_backgroundImage = value; Changed(); }
		}

		public ContentAlignment BackgroundImageAlignment
		{
			get { return m_backgroundImageAlignment; }
			set { m_backgroundImageAlignment = value; Changed(); }
		}

		public ImageStyle BackgroundImageStyle
		{
			get { return m_backgroundImageStyle; }
			set { m_backgroundImageStyle = value; Changed(); }
		}
	}

	/// <summary>
	/// The pane at the left of the rows.
	/// </summary>
	public class RowSelectorPane
	{
		private int m_width = 12;
		private bool m_visible = true;
		internal GridControl Control;

		public int Width
		{
			get { return m_width; }
			set { m_width = value; if (Control != null) Control.ModelChanged(); }
		}

		public bool Visible
		{
			get { return m_visible; }
			set { m_visible = value; if (Control != null) Control.ModelChanged(); }
		}
	}
}
