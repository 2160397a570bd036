// Stand-in for Xceed.Grid.GridPrintDocument (Xceed Grid for .NET): a PrintDocument that prints a grid's rows page
// by page, the fixed header rows at the top of every page and the fixed footer rows after the last data row,
// scaled down to the page's width where the grid is wider.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;

namespace Xceed.Grid
{
	public class GridPrintDocument : PrintDocument
	{
		private GridControl m_grid;
		private int m_currentPageNumber;
		private List<GridLine> m_headers;
		private List<GridLine> m_body;
		private List<GridLine> m_footers;
		private int m_nextLine;

		public GridPrintDocument(GridControl grid)
		{
			m_grid = grid;
		}

		public GridControl Grid
		{
			get { return m_grid; }
		}

		/// <summary>The number (from 1) of the page being printed.</summary>
		public int CurrentPageNumber
		{
			get { return m_currentPageNumber; }
		}

		protected override void OnBeginPrint(PrintEventArgs e)
		{
			m_currentPageNumber = 0;
			m_nextLine = 0;
			m_headers = new List<GridLine>();
			m_body = new List<GridLine>();
			m_footers = new List<GridLine>();
			m_grid.BuildLines(m_headers, m_body, m_footers);
			base.OnBeginPrint(e);
		}

		protected override void OnPrintPage(PrintPageEventArgs e)
		{
			if (m_body == null)
			{
				OnBeginPrint(new PrintEventArgs());
			}
			m_currentPageNumber++;
			Graphics g = e.Graphics;
			Rectangle area = e.MarginBounds;
			int width = Math.Max(1, m_grid.ContentWidth());
			float scale = width > area.Width ? (float)area.Width / width : 1f;
			int height = (int)(area.Height / scale);
			System.Drawing.Drawing2D.GraphicsState state = g.Save();
			g.TranslateTransform(area.Left, area.Top);
			g.ScaleTransform(scale, scale);

			int y = 0;
			foreach (GridLine l in m_headers)
			{
				m_grid.PaintLine(g, l, 0, y, width, true);
				y += l.Height;
			}
			int first = m_nextLine;
			while (m_nextLine < m_body.Count && (y + m_body[m_nextLine].Height <= height || m_nextLine == first))
			{
				m_grid.PaintLine(g, m_body[m_nextLine], 0, y, width, true);
				y += m_body[m_nextLine].Height;
				m_nextLine++;
			}
			bool more = m_nextLine < m_body.Count;
			if (!more)
			{
				int footerHeight = 0;
				foreach (GridLine l in m_footers)
				{
					footerHeight += l.Height;
				}
				if (y + footerHeight <= height || first == m_nextLine || footerHeight > height)
				{
					foreach (GridLine l in m_footers)
					{
						m_grid.PaintLine(g, l, 0, y, width, true);
						y += l.Height;
					}
					m_footers.Clear();
				}
				else
				{
					more = true;
				}
			}
			g.Restore(state);
			e.HasMorePages = more;
			if (!more)
			{
				m_body = null;
			}
			base.OnPrintPage(e);
		}
	}
}
