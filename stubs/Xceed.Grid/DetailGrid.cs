// Stand-in for Xceed.Grid.GroupBase, DetailGrid, InitializingDetailGridEventArgs and its handler
// (Xceed Grid for .NET). A grid's detail grid templates give each data row its own detail grids, which open
// (expand) under the row; the grid raises InitializingDetailGrid for each one so that the program fills it.
using System;
using System.Collections.Generic;

namespace Xceed.Grid
{
	/// <summary>
	/// A group of rows that opens and closes under its parent.
	/// </summary>
	public class GroupBase
	{
		private bool m_expanded = true;

		public bool IsExpanded
		{
			get { return m_expanded; }
		}

		public void Expand()
		{
			m_expanded = true;
			ExpandedChanged();
		}

		public void Collapse()
		{
			m_expanded = false;
			ExpandedChanged();
		}

		internal virtual void ExpandedChanged()
		{
		}
	}

	/// <summary>
	/// A grid shown under a data row of its master grid.
	/// </summary>
	public class DetailGrid : GroupBase
	{
		private bool m_showTreeLines = true;
		private DataRow m_parentDataRow;
		internal readonly GridModel Model;

		public DetailGrid()
		{
			Model = new GridModel(null, this);
		}

		public ColumnList Columns
		{
			get { return Model.Columns; }
		}

		public DataRow DataRowTemplate
		{
			get { return Model.Template; }
			set { Model.SetTemplate(value); }
		}

		public StyleList DataRowTemplateStyles
		{
			get { return Model.Styles; }
		}

		public RowList HeaderRows
		{
			get { return Model.HeaderRows; }
		}

		public DataRowList DataRows
		{
			get { return Model.DataRows; }
		}

		/// <summary>The master grid's row this detail grid belongs to (null for a template).</summary>
		public DataRow ParentDataRow
		{
			get { return m_parentDataRow; }
		}

		public bool ShowTreeLines
		{
			get { return m_showTreeLines; }
			set { m_showTreeLines = value; }
		}

		internal override void ExpandedChanged()
		{
			Model.Changed();
		}

		/// <summary>The detail grid of a master row, made from this template.</summary>
		internal DetailGrid CreateFor(DataRow parent)
		{
			DetailGrid d = new DetailGrid();
			d.m_parentDataRow = parent;
			d.m_showTreeLines = m_showTreeLines;
			if (!IsExpanded)
			{
				d.Collapse();
			}
			foreach (Column c in Model.Columns.Items)
			{
				d.Model.Columns.Add(c.Clone());
			}
			DataRow t = Model.Template;
			DataRow dt = d.Model.Template;
			dt.ReadOnly = t.ReadOnly;
			dt.CanBeSelected = t.CanBeSelected;
			dt.AllowCellNavigation = t.AllowCellNavigation;
			dt.Height = t.Height;
			dt.CopyHandlers(t);
			for (int i = 0; i < t.Cells.Count; i++)
			{
				dt.Cells[i].CopyHandlers(t.Cells[i]);
			}
			foreach (VisualGridElementStyle s in Model.Styles)
			{
				d.Model.Styles.Add(s);
			}
			foreach (Row r in Model.HeaderRows.Items)
			{
				d.Model.HeaderRows.Add(r.CloneRow());
			}
			d.Model.Control = Model.Control;
			return d;
		}
	}

	public class InitializingDetailGridEventArgs : EventArgs
	{
		private DetailGrid m_grid;

		public InitializingDetailGridEventArgs(DetailGrid grid)
		{
			m_grid = grid;
		}

		public DetailGrid Grid
		{
			get { return m_grid; }
		}
	}

	public delegate void InitializingDetailGridEventHandler(object sender, InitializingDetailGridEventArgs e);
}
