// Stand-in for Xceed.Grid.GridElement, VisualGridElement, VisualGridElementStyle and the style list of a grid
// (Xceed Grid for .NET). An element keeps its own colours and font; what it does not set comes from the
// data row styles, the row, then the grid, when the grid draws it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Xceed.Grid
{
	/// <summary>
	/// An element of the grid with its own colours and font (Color.Empty / null = not set).
	/// </summary>
	public class GridElement
	{
		private Color m_backColor = Color.Empty;
		private Color m_foreColor = Color.Empty;
		private Font m_font;

		public Color BackColor
		{
			get { return m_backColor; }
			set { m_backColor = value; Changed(); }
		}

		public Color ForeColor
		{
			get { return m_foreColor; }
			set { m_foreColor = value; Changed(); }
		}

		public Font Font
		{
			get { return m_font; }
			set { m_font = value; Changed(); }
		}

		internal virtual void Changed()
		{
		}
	}

	/// <summary>
	/// A grid element that takes mouse clicks: the grid raises MouseDown and Click on the cell and row hit.
	/// </summary>
	public class VisualGridElement : GridElement
	{
		public event MouseEventHandler MouseDown;
		public event EventHandler Click;

		internal void RaiseMouseDown(MouseEventArgs e)
		{
			if (MouseDown != null)
			{
				MouseDown(this, e);
			}
		}

		internal void RaiseClick(EventArgs e)
		{
			if (Click != null)
			{
				Click(this, e);
			}
		}

		/// <summary>Gives this element the handlers of the template element it is made from.</summary>
		internal void CopyHandlers(VisualGridElement template)
		{
			MouseDown += template.MouseDown;
			Click += template.Click;
		}
	}

	/// <summary>
	/// A style of the data rows: the grid gives data row n the style n modulo the number of styles.
	/// </summary>
	public class VisualGridElementStyle
	{
		private Color m_backColor = Color.Empty;
		private Color m_foreColor = Color.Empty;
		private Font m_font;

		public VisualGridElementStyle()
		{
		}

		public Color BackColor
		{
			get { return m_backColor; }
			set { m_backColor = value; }
		}

		public Color ForeColor
		{
			get { return m_foreColor; }
			set { m_foreColor = value; }
		}

		public Font Font
		{
			get { return m_font; }
			set { m_font = value; }
		}
	}

	/// <summary>
	/// The list of data row styles of a grid.
	/// </summary>
	public class StyleList : IEnumerable
	{
		private List<VisualGridElementStyle> m_items = new List<VisualGridElementStyle>();

		public int Count
		{
			get { return m_items.Count; }
		}

		public VisualGridElementStyle this[int index]
		{
			get { return m_items[index]; }
		}

		public void Add(VisualGridElementStyle style)
		{
			m_items.Add(style);
		}

		internal void Clear()
		{
			m_items.Clear();
		}

		internal VisualGridElementStyle StyleFor(int rowIndex)
		{
			if (m_items.Count == 0 || rowIndex < 0)
			{
				return null;
			}
			return m_items[rowIndex % m_items.Count];
		}

		public IEnumerator GetEnumerator()
		{
			return m_items.GetEnumerator();
		}
	}
}
