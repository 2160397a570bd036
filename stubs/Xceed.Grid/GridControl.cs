// Stand-in for Xceed.Grid.GridControl (Xceed Grid for .NET): a Windows Forms control that draws its fixed header
// rows, data rows (with the detail grids opened under them) and fixed footer rows, and lets the user select rows,
// move the current row, sort and resize columns and open or close detail grids. Cells show their values with
// their column's format, their fonts, colours and alignment, and byte[] pictures as images.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Windows.Forms;
using Xceed.Grid.Editors;

namespace Xceed.Grid
{
	public class GridControl : Control, ISupportInitialize
	{
		#region Fields
		private const int DetailIndent = 16;
		private const int GlyphWidth = 14;
		private const int ResizeMargin = 3;

		private GridModel m_model;
		private DetailGridList m_detailGridTemplates;
		private RowList m_selectedRows;
		private RowSelectorPane m_rowSelectorPane = new RowSelectorPane();
		private BorderStyle m_borderStyle = BorderStyle.FixedSingle;
		private bool m_canSelect = true;
		private bool m_readOnly;
		private bool m_singleClickEdit;
		private SelectionMode m_selectionMode = SelectionMode.MultiExtended;
		private GridScrollBars m_scrollBars = GridScrollBars.Vertical;
		private Color m_gridLineColor = Color.Silver;
		private Color m_gridLineBackColor = Color.Empty;
		private DashStyle m_gridLineStyle = DashStyle.Solid;
		private Color m_selectionBackColor = SystemColors.Highlight;
		private Color m_selectionForeColor = SystemColors.HighlightText;
		private Row m_currentRow;
		private Column m_currentColumn;
		private int m_initCount;
		private Xceed.UI.UIStyle m_uiStyle = Xceed.UI.UIStyle.WindowsClassic;

		private VScrollBar m_vScroll;
		private HScrollBar m_hScroll;
		private bool m_layoutDirty = true;
		private List<GridLine> m_headerLines = new List<GridLine>();
		private List<GridLine> m_bodyLines = new List<GridLine>();
		private List<GridLine> m_footerLines = new List<GridLine>();
		private Rectangle m_content;
		private int m_headerHeight;
		private int m_footerHeight;
		private int m_bodyHeight;
		private int m_vOffset;
		private int m_hOffset;

		private Column m_resizeColumn;
		private int m_resizeStartX;
		private int m_resizeStartWidth;
		private Row m_mouseDownRow;
		private GridLine m_headerDown;
		private Column m_headerColumn;
		private int m_headerStartX;
		private bool m_reordering;
		#endregion

		public event InitializingDetailGridEventHandler InitializingDetailGrid;
		public event EventHandler SelectedRowsChanged;

		public GridControl()
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
				| ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
			m_model = new GridModel(this, null);
			m_detailGridTemplates = new DetailGridList(this);
			m_selectedRows = new RowList(m_model, RowListKind.Selected);
			m_rowSelectorPane.Control = this;
			BackColor = SystemColors.Window;
			m_vScroll = new VScrollBar();
			m_vScroll.Visible = false;
			m_vScroll.ValueChanged += new EventHandler(ScrollBar_ValueChanged);
			m_hScroll = new HScrollBar();
			m_hScroll.Visible = false;
			m_hScroll.ValueChanged += new EventHandler(ScrollBar_ValueChanged);
			Controls.Add(m_vScroll);
			Controls.Add(m_hScroll);
		}

		#region Properties
		public BorderStyle BorderStyle
		{
			get { return m_borderStyle; }
			set { m_borderStyle = value; ModelChanged(); }
		}

		public new bool CanSelect
		{
			get { return m_canSelect; }
			set
			{
				m_canSelect = value;
				SetStyle(ControlStyles.Selectable, value);
				TabStop = value;
			}
		}

		public bool ReadOnly
		{
			get { return m_readOnly; }
			set { m_readOnly = value; }
		}

		public bool SingleClickEdit
		{
			get { return m_singleClickEdit; }
			// SingleClickEdit is only stored in this stub and never read. The stub has no in-place
			// cell editor, so no click opens an editor, whereas in the Xceed grid this setting
			// makes a single click put the cell into edit mode.
			set { m_singleClickEdit = value; }
		}

		public SelectionMode SelectionMode
		{
			get { return m_selectionMode; }
			set { m_selectionMode = value; }
		}

		public GridScrollBars ScrollBars
		{
			get { return m_scrollBars; }
			set { m_scrollBars = value; ModelChanged(); }
		}

		/// <summary>The look of the column headers: flat for WindowsClassic, a gradient for the XP and Office looks.</summary>
		public Xceed.UI.UIStyle UIStyle
		{
			get { return m_uiStyle; }
			set { m_uiStyle = value; Invalidate(); }
		}

		public Color GridLineColor
		{
			get { return m_gridLineColor; }
			set { m_gridLineColor = value; Invalidate(); }
		}

		public Color GridLineBackColor
		{
			get { return m_gridLineBackColor; }
			set { m_gridLineBackColor = value; Invalidate(); }
		}

		public DashStyle GridLineStyle
		{
			get { return m_gridLineStyle; }
			set { m_gridLineStyle = value; Invalidate(); }
		}

		public Color SelectionBackColor
		{
			get { return m_selectionBackColor; }
			set { m_selectionBackColor = value; Invalidate(); }
		}

		public Color SelectionForeColor
		{
			get { return m_selectionForeColor; }
			set { m_selectionForeColor = value; Invalidate(); }
		}

		public RowSelectorPane RowSelectorPane
		{
			get { return m_rowSelectorPane; }
		}

		public DataRow DataRowTemplate
		{
			get { return m_model.Template; }
			set { m_model.SetTemplate(value); }
		}

		public StyleList DataRowTemplateStyles
		{
			get { return m_model.Styles; }
		}

		public ColumnList Columns
		{
			get { return m_model.Columns; }
		}

		public DataRowList DataRows
		{
			get { return m_model.DataRows; }
		}

		public RowList FixedHeaderRows
		{
			get { return m_model.HeaderRows; }
		}

		public RowList FixedFooterRows
		{
			get { return m_model.FooterRows; }
		}

		public RowList SelectedRows
		{
			get { return m_selectedRows; }
		}

		public DetailGridList DetailGridTemplates
		{
			get { return m_detailGridTemplates; }
		}

		/// <summary>The row that has the focus; setting it selects it and scrolls it into view.</summary>
		public Row CurrentRow
		{
			get { return m_currentRow; }
			set { SetCurrentRow(value, true); }
		}

		/// <summary>The column of the current cell.</summary>
		public Column CurrentColumn
		{
			get { return m_currentColumn; }
		}
		#endregion

		#region Init and clear
		public void BeginInit()
		{
			m_initCount++;
		}

		/// <summary>Ends a batch of changes: opens the detail grids of the new rows and shows the result.</summary>
		public void EndInit()
		{
			if (m_initCount > 0)
			{
				m_initCount--;
			}
			if (m_initCount == 0)
			{
				foreach (DataRow r in m_model.DataRows.Items.ToArray())
				{
					EnsureDetails(r);
				}
				ModelChanged();
			}
		}

		/// <summary>Removes every column, row, style and detail grid template.</summary>
		public void Clear()
		{
			DataRow[] rows = m_model.DataRows.Items.ToArray();
			m_model.DataRows.Items.Clear();
			m_model.Columns.Clear();
			m_model.HeaderRows.Items.Clear();
			m_model.FooterRows.Items.Clear();
			m_model.Styles.Clear();
			m_model.SortColumn = null;
			m_detailGridTemplates.Clear();
			RowsRemoved(rows);
			m_currentColumn = null;
			m_vOffset = 0;
			m_hOffset = 0;
			ModelChanged();
		}
		#endregion

		#region Rows, selection and details
		internal void ModelChanged()
		{
			m_layoutDirty = true;
			if (m_initCount == 0)
			{
				Invalidate();
			}
		}

		internal void RowCommitted(CellRow row)
		{
			if (m_initCount == 0)
			{
				EnsureDetails(row as DataRow);
			}
			ModelChanged();
		}

		/// <summary>Gives a master data row its detail grids, and lets the program fill each one.</summary>
		private void EnsureDetails(DataRow row)
		{
			if (row == null || row.Model != m_model || row.Details != null || m_detailGridTemplates.Count == 0
				|| !m_model.DataRows.Items.Contains(row))
			{
				return;
			}
			row.Details = new List<DetailGrid>();
			foreach (DetailGrid template in m_detailGridTemplates.Items)
			{
				DetailGrid d = template.CreateFor(row);
				row.Details.Add(d);
				if (InitializingDetailGrid != null)
				{
					InitializingDetailGrid(this, new InitializingDetailGridEventArgs(d));
				}
			}
		}

		internal bool IsRowSelected(CellRow row)
		{
			return m_selectedRows.Items.Contains(row);
		}

		internal void SetRowSelected(CellRow row, bool selected)
		{
			List<Row> items = m_selectedRows.Items;
			if (selected)
			{
				if (items.Contains(row))
				{
					return;
				}
				if (m_selectionMode == SelectionMode.One || m_selectionMode == SelectionMode.None)
				{
					items.Clear();
				}
				items.Add(row);
			}
			else if (!items.Remove(row))
			{
				return;
			}
			Invalidate();
			OnSelectedRowsChanged(EventArgs.Empty);
		}

		internal void ClearSelection()
		{
			if (m_selectedRows.Items.Count > 0)
			{
				m_selectedRows.Items.Clear();
				Invalidate();
				OnSelectedRowsChanged(EventArgs.Empty);
			}
		}

		/// <summary>Selects only the given row.</summary>
		private void SelectOnly(CellRow row)
		{
			List<Row> items = m_selectedRows.Items;
			if (items.Count == 1 && items[0] == row)
			{
				return;
			}
			items.Clear();
			items.Add(row);
			Invalidate();
			OnSelectedRowsChanged(EventArgs.Empty);
		}

		protected virtual void OnSelectedRowsChanged(EventArgs e)
		{
			if (SelectedRowsChanged != null)
			{
				SelectedRowsChanged(this, e);
			}
		}

		/// <summary>Drops rows that left the grid from the selection and the current row.</summary>
		internal void RowsRemoved(DataRow[] rows)
		{
			if (m_currentRow != null && !IsAttached(m_currentRow))
			{
				m_currentRow = null;
			}
			int removed = m_selectedRows.Items.RemoveAll(delegate(Row r) { return !IsAttached(r); });
			if (removed > 0)
			{
				OnSelectedRowsChanged(EventArgs.Empty);
			}
		}

		private bool IsAttached(Row row)
		{
			GridModel model = row.Model;
			if (model == null)
			{
				return false;
			}
			bool inModel = (row is DataRow && model.DataRows.Items.Contains((DataRow)row))
				|| model.HeaderRows.Items.Contains(row) || model.FooterRows.Items.Contains(row);
			if (model == m_model || !inModel)
			{
				return inModel;
			}
			DataRow parent = model.Detail == null ? null : model.Detail.ParentDataRow;
			return parent != null && parent.Details != null && parent.Details.Contains(model.Detail) && IsAttached(parent);
		}

		private void SetCurrentRow(Row row, bool select)
		{
			m_currentRow = row;
			if (row != null)
			{
				if (m_currentColumn == null || m_currentColumn.Model != row.Model)
				{
					List<Column> cols = row.Model == null ? new List<Column>() : row.Model.VisibleColumns();
					m_currentColumn = cols.Count > 0 ? cols[0] : null;
				}
				DataRow dr = row as DataRow;
				if (select && dr != null && dr.CanBeSelected)
				{
					SelectOnly(dr);
				}
				EnsureVisible(row);
			}
			Invalidate();
		}
		#endregion

		#region Layout
		/// <summary>Lists the rows as they show: header rows, data rows with their open detail grids, footer rows.</summary>
		internal void BuildLines(List<GridLine> headers, List<GridLine> body, List<GridLine> footers)
		{
			AddLines(headers, m_model.HeaderRows.Items, m_model, 0);
			List<DataRow> rows = m_model.DataRows.Items;
			for (int i = 0; i < rows.Count; i++)
			{
				body.Add(new GridLine(rows[i], m_model, 0, i, RowHeight(rows[i])));
				if (rows[i].Details == null)
				{
					continue;
				}
				foreach (DetailGrid d in rows[i].Details)
				{
					if (d.IsExpanded)
					{
						AddLines(body, d.Model.HeaderRows.Items, d.Model, 1);
						List<DataRow> drows = d.Model.DataRows.Items;
						for (int j = 0; j < drows.Count; j++)
						{
							body.Add(new GridLine(drows[j], d.Model, 1, j, RowHeight(drows[j])));
						}
					}
				}
			}
			AddLines(footers, m_model.FooterRows.Items, m_model, 0);
		}

		private void AddLines(List<GridLine> lines, List<Row> rows, GridModel model, int level)
		{
			foreach (Row r in rows)
			{
				lines.Add(new GridLine(r, model, level, -1, RowHeight(r)));
			}
		}

		internal int RowHeight(Row row)
		{
			if (row.Height > 0)
			{
				return row.Height;
			}
			Font font = row.Font != null ? row.Font : Font;
			return font.Height + 4;
		}

		private int SelectorWidth
		{
			get { return m_rowSelectorPane.Visible ? Math.Max(0, m_rowSelectorPane.Width) : 0; }
		}

		private int GutterWidth
		{
			get { return m_detailGridTemplates.Count > 0 ? GlyphWidth : 0; }
		}

		/// <summary>The width of everything the rows draw.</summary>
		internal int ContentWidth()
		{
			int w = m_model.TotalWidth();
			foreach (DataRow r in m_model.DataRows.Items)
			{
				if (r.Details != null)
				{
					foreach (DetailGrid d in r.Details)
					{
						w = Math.Max(w, d.Model.TotalWidth() + DetailIndent);
					}
				}
			}
			return SelectorWidth + GutterWidth + w;
		}

		private void EnsureLayout()
		{
			if (!m_layoutDirty)
			{
				return;
			}
			m_layoutDirty = false;
			m_headerLines.Clear();
			m_bodyLines.Clear();
			m_footerLines.Clear();
			BuildLines(m_headerLines, m_bodyLines, m_footerLines);
			m_headerHeight = Stack(m_headerLines);
			m_bodyHeight = Stack(m_bodyLines);
			m_footerHeight = Stack(m_footerLines);

			Rectangle inner = ClientRectangle;
			if (m_borderStyle != BorderStyle.None)
			{
				inner.Inflate(-1, -1);
			}
			int width = ContentWidth();
			bool vNeeded = false;
			bool hNeeded = false;
			for (int pass = 0; pass < 2; pass++)
			{
				int w = inner.Width - (vNeeded ? m_vScroll.Width : 0);
				int h = inner.Height - (hNeeded ? m_hScroll.Height : 0);
				hNeeded = width > w;
				vNeeded = m_scrollBars == GridScrollBars.Vertical && m_bodyHeight > h - m_headerHeight - m_footerHeight;
			}
			m_content = new Rectangle(inner.X, inner.Y, Math.Max(0, inner.Width - (vNeeded ? m_vScroll.Width : 0)),
				Math.Max(0, inner.Height - (hNeeded ? m_hScroll.Height : 0)));
			int bodyArea = Math.Max(1, m_content.Height - m_headerHeight - m_footerHeight);
			m_vOffset = Math.Max(0, Math.Min(m_vOffset, m_bodyHeight - bodyArea));
			m_hOffset = Math.Max(0, Math.Min(m_hOffset, width - m_content.Width));

			m_vScroll.Visible = vNeeded;
			if (vNeeded)
			{
				m_vScroll.SetBounds(m_content.Right, m_content.Top, m_vScroll.Width, m_content.Height);
				m_vScroll.Maximum = Math.Max(0, m_bodyHeight - 1);
				m_vScroll.LargeChange = bodyArea;
				m_vScroll.SmallChange = Font.Height + 4;
				m_vScroll.Value = m_vOffset;
			}
			m_hScroll.Visible = hNeeded;
			if (hNeeded)
			{
				m_hScroll.SetBounds(m_content.Left, m_content.Bottom, m_content.Width, m_hScroll.Height);
				m_hScroll.Maximum = Math.Max(0, width - 1);
				m_hScroll.LargeChange = Math.Max(1, m_content.Width);
				m_hScroll.SmallChange = 16;
				m_hScroll.Value = m_hOffset;
			}
		}

		private static int Stack(List<GridLine> lines)
		{
			int y = 0;
			foreach (GridLine l in lines)
			{
				l.Top = y;
				y += l.Height;
			}
			return y;
		}

		protected override void OnResize(EventArgs e)
		{
			m_layoutDirty = true;
			base.OnResize(e);
		}

		protected override void OnFontChanged(EventArgs e)
		{
			m_layoutDirty = true;
			base.OnFontChanged(e);
		}

		private void ScrollBar_ValueChanged(object sender, EventArgs e)
		{
			if (sender == m_vScroll)
			{
				m_vOffset = m_vScroll.Value;
			}
			else
			{
				m_hOffset = m_hScroll.Value;
			}
			Invalidate();
		}

		private void EnsureVisible(Row row)
		{
			EnsureLayout();
			int bodyArea = m_content.Height - m_headerHeight - m_footerHeight;
			if (bodyArea <= 0)
			{
				return;
			}
			foreach (GridLine l in m_bodyLines)
			{
				if (l.Row == row)
				{
					if (l.Top < m_vOffset)
					{
						m_vOffset = l.Top;
					}
					else if (l.Top + l.Height > m_vOffset + bodyArea)
					{
						m_vOffset = l.Top + l.Height - bodyArea;
					}
					m_layoutDirty = true;
					return;
				}
			}
		}

		/// <summary>The x where a line's first column starts.</summary>
		private int LineLeft(GridLine line, int left)
		{
			return left + SelectorWidth + GutterWidth + line.Level * DetailIndent;
		}
		#endregion

		#region Painting
		protected override void OnPaint(PaintEventArgs e)
		{
			EnsureLayout();
			Graphics g = e.Graphics;
			g.Clear(BackColor);
			int left = m_content.Left - m_hOffset;
			int right = Math.Max(m_content.Right, left + ContentWidth());
			Region clip = g.Clip;

			Rectangle body = new Rectangle(m_content.Left, m_content.Top + m_headerHeight, m_content.Width,
				Math.Max(0, m_content.Height - m_headerHeight - m_footerHeight));
			g.SetClip(body);
			int y0 = body.Top - m_vOffset;
			foreach (GridLine l in m_bodyLines)
			{
				if (y0 + l.Top + l.Height >= body.Top && y0 + l.Top <= body.Bottom)
				{
					PaintLine(g, l, left, y0 + l.Top, right, false);
				}
			}
			g.SetClip(new Rectangle(m_content.Left, m_content.Top, m_content.Width, m_content.Height));
			foreach (GridLine l in m_headerLines)
			{
				PaintLine(g, l, left, m_content.Top + l.Top, right, false);
			}
			int fy = m_content.Top + m_headerHeight + Math.Min(m_bodyHeight, body.Height);
			foreach (GridLine l in m_footerLines)
			{
				PaintLine(g, l, left, fy + l.Top, right, false);
			}
			g.Clip = clip;
			if (m_borderStyle == BorderStyle.FixedSingle)
			{
				ControlPaint.DrawBorder(g, ClientRectangle, SystemColors.ControlDark, ButtonBorderStyle.Solid);
			}
			else if (m_borderStyle == BorderStyle.Fixed3D)
			{
				ControlPaint.DrawBorder3D(g, ClientRectangle, Border3DStyle.Sunken);
			}
			base.OnPaint(e);
		}

		/// <summary>Draws one row at (left, top); also used to print the grid.</summary>
		internal void PaintLine(Graphics g, GridLine line, int left, int top, int right, bool printing)
		{
			Row row = line.Row;
			Rectangle rowRect = new Rectangle(left, top, right - left, line.Height);
			if (SelectorWidth > 0 && !printing)
			{
				using (Brush b = new SolidBrush(SystemColors.Control))
				{
					g.FillRectangle(b, left, top, SelectorWidth, line.Height);
				}
				if (row == m_currentRow && SelectorWidth >= 8)
				{
					int cy = top + line.Height / 2;
					int cx = left + SelectorWidth / 2 - 1;
					g.FillPolygon(SystemBrushes.ControlText, new Point[] { new Point(cx - 2, cy - 4), new Point(cx + 2, cy), new Point(cx - 2, cy + 4) });
				}
			}
			int x = LineLeft(line, left);
			if (row is TextRow)
			{
				PaintTextRow(g, (TextRow)row, new Rectangle(left + SelectorWidth, top, right - left - SelectorWidth, line.Height));
				return;
			}
			if (row is ColumnManagerRow)
			{
				PaintColumnManagerRow(g, (ColumnManagerRow)row, line, x, top);
				return;
			}
			CellRow cr = row as CellRow;
			if (cr == null)
			{
				return;
			}
			DataRow dr = row as DataRow;
			if (!printing && GutterWidth > 0 && line.Level == 0 && dr != null && dr.Details != null && dr.Details.Count > 0)
			{
				PaintGlyph(g, GlyphRect(left, top, line.Height), dr.Details[0].IsExpanded);
			}
			bool selected = !printing && IsRowSelected(cr);
			VisualGridElementStyle style = line.Index >= 0 ? line.Model.Styles.StyleFor(line.Index) : null;
			List<Column> all = line.Model.Columns.Items;
			foreach (Column col in line.Model.VisibleColumns())
			{
				Cell cell = cr.Cells[all.IndexOf(col)];
				Rectangle r = new Rectangle(x, top, col.Width, line.Height);
				x += col.Width;
				Color back = selected ? m_selectionBackColor : First(cell.BackColor, row.BackColor,
					style == null ? Color.Empty : style.BackColor, BackColor);
				Color fore = First(cell.ForeColor, selected ? m_selectionForeColor : Color.Empty, row.ForeColor,
					style == null ? Color.Empty : style.ForeColor, ForeColor);
				Font font = cell.Font != null ? cell.Font : row.Font != null ? row.Font
					: (style != null && style.Font != null) ? style.Font : Font;
				using (Brush b = new SolidBrush(back))
				{
					g.FillRectangle(b, r);
				}
				PaintCellContent(g, cell, col, r, fore, font);
				PaintGridLines(g, r);
			}
			if (!printing && row == m_currentRow && Focused)
			{
				ControlPaint.DrawFocusRectangle(g, new Rectangle(LineLeft(line, left), top, x - LineLeft(line, left), line.Height));
			}
		}

		private static Color First(params Color[] colors)
		{
			foreach (Color c in colors)
			{
				if (!c.IsEmpty)
				{
					return c;
				}
			}
			return Color.Black;
		}

		private void PaintGridLines(Graphics g, Rectangle r)
		{
			if (!m_gridLineBackColor.IsEmpty && m_gridLineStyle != DashStyle.Solid)
			{
				using (Pen back = new Pen(m_gridLineBackColor))
				{
					g.DrawLine(back, r.Right - 1, r.Top, r.Right - 1, r.Bottom - 1);
					g.DrawLine(back, r.Left, r.Bottom - 1, r.Right - 1, r.Bottom - 1);
				}
			}
			using (Pen p = new Pen(m_gridLineColor))
			{
				p.DashStyle = m_gridLineStyle;
				g.DrawLine(p, r.Right - 1, r.Top, r.Right - 1, r.Bottom - 1);
				g.DrawLine(p, r.Left, r.Bottom - 1, r.Right - 1, r.Bottom - 1);
			}
		}

		private void PaintColumnManagerRow(Graphics g, ColumnManagerRow row, GridLine line, int x, int top)
		{
			Color back = First(row.BackColor, SystemColors.Control);
			Color fore = First(row.ForeColor, SystemColors.ControlText);
			Font font = row.Font != null ? row.Font : Font;
			foreach (Column col in line.Model.VisibleColumns())
			{
				Rectangle r = new Rectangle(x, top, col.Width, line.Height);
				x += col.Width;
				if (m_uiStyle == Xceed.UI.UIStyle.WindowsClassic || m_uiStyle == Xceed.UI.UIStyle.System || r.Width <= 0 || r.Height <= 0)
				{
					using (Brush b = new SolidBrush(back))
					{
						g.FillRectangle(b, r);
					}
				}
				else
				{
					using (LinearGradientBrush b = new LinearGradientBrush(r, Color.White, back, LinearGradientMode.Vertical))
					{
						g.FillRectangle(b, r);
					}
				}
				Rectangle text = r;
				if (line.Model.SortColumn == col && r.Width > 20)
				{
					int cx = r.Right - 9;
					int cy = r.Top + r.Height / 2;
					Point[] tri = line.Model.SortAscending
						? new Point[] { new Point(cx - 4, cy + 2), new Point(cx + 4, cy + 2), new Point(cx, cy - 3) }
						: new Point[] { new Point(cx - 4, cy - 2), new Point(cx + 4, cy - 2), new Point(cx, cy + 3) };
					using (Brush b = new SolidBrush(SystemColors.ControlDark))
					{
						g.FillPolygon(b, tri);
					}
					text.Width -= 14;
				}
				DrawText(g, col.Title, font, fore, text, HorizontalAlignment.Left);
				using (Pen p = new Pen(SystemColors.ControlDark))
				{
					g.DrawLine(p, r.Right - 1, r.Top, r.Right - 1, r.Bottom - 1);
					g.DrawLine(p, r.Left, r.Bottom - 1, r.Right - 1, r.Bottom - 1);
				}
			}
		}

		private void PaintTextRow(Graphics g, TextRow row, Rectangle r)
		{
			using (Brush b = new SolidBrush(First(row.BackColor, BackColor)))
			{
				g.FillRectangle(b, r);
			}
			Image img = row.BackgroundImage;
			if (img != null)
			{
				if (row.BackgroundImageStyle == ImageStyle.Stretch)
				{
					g.DrawImage(img, new Rectangle(r.X, r.Y, Math.Min(r.Width, Math.Max(img.Width, 1)), r.Height));
				}
				else
				{
					g.DrawImage(img, Align(img.Size, r, row.BackgroundImageAlignment));
				}
			}
			if (row.Text.Length > 0)
			{
				DrawText(g, row.Text, row.Font != null ? row.Font : Font, First(row.ForeColor, ForeColor), r, row.HorizontalAlignment);
			}
		}

		private static Rectangle Align(Size size, Rectangle r, ContentAlignment a)
		{
			int x = r.X;
			int y = r.Y;
			if (a == ContentAlignment.TopCenter || a == ContentAlignment.MiddleCenter || a == ContentAlignment.BottomCenter)
			{
				x = r.X + (r.Width - size.Width) / 2;
			}
			else if (a == ContentAlignment.TopRight || a == ContentAlignment.MiddleRight || a == ContentAlignment.BottomRight)
			{
				x = r.Right - size.Width;
			}
			if (a == ContentAlignment.MiddleLeft || a == ContentAlignment.MiddleCenter || a == ContentAlignment.MiddleRight)
			{
				y = r.Y + (r.Height - size.Height) / 2;
			}
			else if (a == ContentAlignment.BottomLeft || a == ContentAlignment.BottomCenter || a == ContentAlignment.BottomRight)
			{
				y = r.Bottom - size.Height;
			}
			return new Rectangle(new Point(x, y), size);
		}

		private void PaintCellContent(Graphics g, Cell cell, Column col, Rectangle r, Color fore, Font font)
		{
			object value = cell.Value;
			HorizontalAlignment align = cell.HorizontalAlignment;
			if (value is byte[] || value is Image || col.CellViewer is GridImageBox)
			{
				Image img = cell.GetImage();
				if (img != null)
				{
					int h = Math.Min(img.Height, r.Height - 2);
					int w = img.Height > 0 ? Math.Min(r.Width - 2, img.Width * h / img.Height) : 0;
					ContentAlignment ca = align == HorizontalAlignment.Right ? ContentAlignment.MiddleRight
						: align == HorizontalAlignment.Center ? ContentAlignment.MiddleCenter : ContentAlignment.MiddleLeft;
					Rectangle inner = Rectangle.Inflate(r, -1, -1);
					g.DrawImage(img, Align(new Size(w, h), inner, ca));
				}
				return;
			}
			if (value is bool && (col.CellViewer is GridCheckBox || col.CellEditor is GridCheckBox))
			{
				int s = Math.Min(13, r.Height - 2);
				ContentAlignment ca = align == HorizontalAlignment.Right ? ContentAlignment.MiddleRight
					: align == HorizontalAlignment.Center ? ContentAlignment.MiddleCenter : ContentAlignment.MiddleLeft;
				Rectangle box = Align(new Size(s, s), Rectangle.Inflate(r, -2, 0), ca);
				ControlPaint.DrawCheckBox(g, box, ((bool)value ? ButtonState.Checked : ButtonState.Normal) | ButtonState.Flat);
				return;
			}
			DrawText(g, FormatValue(value, col), font, fore, r, align);
		}

		/// <summary>The text a cell shows: its value in the column's format, or the column's NullText.</summary>
		internal static string FormatValue(object value, Column col)
		{
			if (value == null || value is DBNull)
			{
				return col.NullText == null ? string.Empty : col.NullText;
			}
			if (value is string)
			{
				return (string)value;
			}
			IFormattable f = value as IFormattable;
			if (f != null)
			{
				IFormatProvider provider = col.FormatProvider != null ? col.FormatProvider : CultureInfo.CurrentCulture;
				string spec = string.IsNullOrEmpty(col.FormatSpecifier) ? null : col.FormatSpecifier;
				try
				{
					return f.ToString(spec, provider);
				}
				catch (FormatException)
				{
					return f.ToString(null, provider);
				}
			}
			return value.ToString();
		}

		private static void DrawText(Graphics g, string text, Font font, Color color, Rectangle r, HorizontalAlignment align)
		{
			using (StringFormat sf = new StringFormat(StringFormatFlags.NoWrap))
			using (Brush b = new SolidBrush(color))
			{
				sf.Alignment = align == HorizontalAlignment.Right ? StringAlignment.Far
					: align == HorizontalAlignment.Center ? StringAlignment.Center : StringAlignment.Near;
				sf.LineAlignment = StringAlignment.Center;
				sf.Trimming = StringTrimming.EllipsisCharacter;
				RectangleF rf = new RectangleF(r.X + 2, r.Y, Math.Max(0, r.Width - 4), r.Height);
				g.DrawString(text, font, b, rf, sf);
			}
		}

		private Rectangle GlyphRect(int left, int top, int height)
		{
			int x = left + SelectorWidth + (GlyphWidth - 9) / 2;
			return new Rectangle(x, top + (height - 9) / 2, 9, 9);
		}

		private static void PaintGlyph(Graphics g, Rectangle r, bool expanded)
		{
			g.FillRectangle(Brushes.White, r);
			g.DrawRectangle(Pens.Gray, r.X, r.Y, r.Width - 1, r.Height - 1);
			int cy = r.Y + r.Height / 2;
			int cx = r.X + r.Width / 2;
			g.DrawLine(Pens.Black, r.X + 2, cy, r.Right - 3, cy);
			if (!expanded)
			{
				g.DrawLine(Pens.Black, cx, r.Y + 2, cx, r.Bottom - 3);
			}
		}
		#endregion

		#region Mouse and keyboard
		/// <summary>The row line under a point, and the column and column edge there.</summary>
		private GridLine HitTest(Point p, out Column column, out Column edge)
		{
			EnsureLayout();
			column = null;
			edge = null;
			if (!m_content.Contains(p))
			{
				return null;
			}
			GridLine hit = null;
			int y = p.Y - m_content.Top;
			int bodyArea = m_content.Height - m_headerHeight - m_footerHeight;
			int footerTop = m_headerHeight + Math.Min(m_bodyHeight, bodyArea);
			if (y < m_headerHeight)
			{
				hit = Find(m_headerLines, y);
			}
			else if (y >= footerTop)
			{
				hit = Find(m_footerLines, y - footerTop);
			}
			else
			{
				hit = Find(m_bodyLines, y - m_headerHeight + m_vOffset);
			}
			if (hit == null)
			{
				return null;
			}
			int x = LineLeft(hit, m_content.Left - m_hOffset);
			foreach (Column col in hit.Model.VisibleColumns())
			{
				if (Math.Abs(p.X - (x + col.Width)) <= ResizeMargin)
				{
					edge = col;
				}
				if (p.X >= x && p.X < x + col.Width)
				{
					column = col;
				}
				x += col.Width;
			}
			return hit;
		}

		private static GridLine Find(List<GridLine> lines, int y)
		{
			foreach (GridLine l in lines)
			{
				if (y >= l.Top && y < l.Top + l.Height)
				{
					return l;
				}
			}
			return null;
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			if (m_canSelect && CanFocus && !Focused)
			{
				Focus();
			}
			Column column;
			Column edge;
			GridLine hit = HitTest(e.Location, out column, out edge);
			m_mouseDownRow = null;
			DataRow dr = hit == null ? null : hit.Row as DataRow;
			if (hit != null && hit.Row is ColumnManagerRow && e.Button == MouseButtons.Left)
			{
				ColumnManagerRow cmr = (ColumnManagerRow)hit.Row;
				if (edge != null && cmr.AllowColumnResize)
				{
					m_resizeColumn = edge;
					m_resizeStartX = e.X;
					m_resizeStartWidth = edge.Width;
				}
				else if (column != null)
				{
					m_headerDown = hit;
					m_headerColumn = column;
					m_headerStartX = e.X;
					m_reordering = false;
				}
			}
			if (dr == null || m_footerLines.Contains(hit))
			{
				base.OnMouseDown(e);
				return;
			}
			int glyphLeft = m_content.Left - m_hOffset + SelectorWidth;
			if (hit.Level == 0 && dr.Details != null && dr.Details.Count > 0 && e.X >= glyphLeft && e.X < glyphLeft + GutterWidth)
			{
				bool open = !dr.Details[0].IsExpanded;
				foreach (DetailGrid d in dr.Details)
				{
					if (open)
					{
						d.Expand();
					}
					else
					{
						d.Collapse();
					}
				}
				return;
			}
			if (dr.CanBeSelected && (e.Button == MouseButtons.Left || !IsRowSelected(dr)))
			{
				bool multi = m_selectionMode == SelectionMode.MultiSimple || m_selectionMode == SelectionMode.MultiExtended;
				if (multi && (ModifierKeys & Keys.Control) == Keys.Control)
				{
					SetRowSelected(dr, !IsRowSelected(dr));
				}
				else
				{
					SelectOnly(dr);
				}
			}
			m_currentRow = dr;
			m_currentColumn = column != null ? column : m_currentColumn;
			Invalidate();
			m_mouseDownRow = dr;
			if (column != null)
			{
				Cell cell = dr.Cells[hit.Model.Columns.Items.IndexOf(column)];
				// In this stub the only change a click makes to a cell is toggling a bool value
				// whose column's CellEditor is a GridCheckBox. Other cells have no editor and
				// change only through code, unlike the Xceed grid, which edits cells in place.
				if (e.Button == MouseButtons.Left && !m_readOnly && !dr.ReadOnly && column.CellEditor is GridCheckBox && cell.Value is bool)
				{
					cell.Value = !(bool)cell.Value;
				}
				cell.RaiseMouseDown(e);
			}
			dr.RaiseMouseDown(e);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			if (m_resizeColumn != null)
			{
				m_resizeColumn.Width = Math.Max(4, m_resizeStartWidth + e.X - m_resizeStartX);
			}
			else if (m_headerColumn != null)
			{
				m_reordering = m_reordering || (((ColumnManagerRow)m_headerDown.Row).AllowColumnReorder && Math.Abs(e.X - m_headerStartX) > 5);
				Cursor = m_reordering ? Cursors.SizeWE : Cursors.Default;
			}
			else
			{
				Column column;
				Column edge;
				GridLine hit = HitTest(e.Location, out column, out edge);
				bool onEdge = hit != null && edge != null && hit.Row is ColumnManagerRow && ((ColumnManagerRow)hit.Row).AllowColumnResize;
				Cursor = onEdge ? Cursors.VSplit : Cursors.Default;
			}
			base.OnMouseMove(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			m_resizeColumn = null;
			if (m_headerColumn != null)
			{
				HeaderMouseUp(e);
			}
			Row down = m_mouseDownRow;
			m_mouseDownRow = null;
			if (down != null && e.Button == MouseButtons.Left)
			{
				Column column;
				Column edge;
				GridLine hit = HitTest(e.Location, out column, out edge);
				if (hit != null && hit.Row == down)
				{
					down.RaiseClick(EventArgs.Empty);
				}
			}
			base.OnMouseUp(e);
		}

		/// <summary>A click on a title sorts on its column; a drag of a title moves its column where it is dropped.</summary>
		private void HeaderMouseUp(MouseEventArgs e)
		{
			GridLine line = m_headerDown;
			Column dragged = m_headerColumn;
			m_headerDown = null;
			m_headerColumn = null;
			Cursor = Cursors.Default;
			ColumnManagerRow cmr = (ColumnManagerRow)line.Row;
			if (!m_reordering)
			{
				if (cmr.AllowSort)
				{
					line.Model.SortBy(dragged);
				}
				return;
			}
			Column column;
			Column edge;
			GridLine hit = HitTest(new Point(e.X, e.Y), out column, out edge);
			if (hit == null || hit.Model != line.Model || column == null || column == dragged)
			{
				return;
			}
			List<Column> cols = line.Model.VisibleColumns();
			int target = cols.IndexOf(column);
			cols.Remove(dragged);
			cols.Insert(target, dragged);
			for (int i = 0; i < cols.Count; i++)
			{
				cols[i].VisibleIndex = i;
			}
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			EnsureLayout();
			m_vOffset -= e.Delta / 120 * 3 * (Font.Height + 4);
			m_layoutDirty = true;
			Invalidate();
			base.OnMouseWheel(e);
		}

		protected override void OnGotFocus(EventArgs e)
		{
			Invalidate();
			base.OnGotFocus(e);
		}

		protected override void OnLostFocus(EventArgs e)
		{
			Invalidate();
			base.OnLostFocus(e);
		}

		protected override bool IsInputKey(Keys keyData)
		{
			switch (keyData & Keys.KeyCode)
			{
				case Keys.Up:
				case Keys.Down:
				case Keys.Left:
				case Keys.Right:
				case Keys.PageUp:
				case Keys.PageDown:
				case Keys.Home:
				case Keys.End:
				case Keys.Enter:
					return true;
			}
			return base.IsInputKey(keyData);
		}

		/// <summary>The program's KeyDown handlers run first; the arrow and page keys then move the current row.</summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if (e.Handled)
			{
				return;
			}
			EnsureLayout();
			List<Row> rows = new List<Row>();
			foreach (GridLine l in m_bodyLines)
			{
				DataRow dr = l.Row as DataRow;
				if (dr != null && dr.CanBeSelected)
				{
					rows.Add(dr);
				}
			}
			int page = Math.Max(1, (m_content.Height - m_headerHeight - m_footerHeight) / (Font.Height + 4) - 1);
			int i = rows.IndexOf(m_currentRow);
			int next = i;
			switch (e.KeyCode)
			{
				case Keys.Up: next = i - 1; break;
				case Keys.Down: next = i + 1; break;
				case Keys.PageUp: next = i - page; break;
				case Keys.PageDown: next = i + page; break;
				case Keys.Home: next = 0; break;
				case Keys.End: next = rows.Count - 1; break;
				case Keys.Left:
				case Keys.Right:
					MoveCurrentColumn(e.KeyCode == Keys.Left ? -1 : 1);
					e.Handled = true;
					return;
				default:
					return;
			}
			e.Handled = true;
			if (rows.Count == 0)
			{
				return;
			}
			next = Math.Max(0, Math.Min(rows.Count - 1, next));
			if (next != i)
			{
				SetCurrentRow(rows[next], true);
			}
		}

		private void MoveCurrentColumn(int step)
		{
			if (m_currentRow == null || m_currentRow.Model == null)
			{
				return;
			}
			List<Column> cols = m_currentRow.Model.VisibleColumns();
			int i = cols.IndexOf(m_currentColumn) + step;
			if (i >= 0 && i < cols.Count)
			{
				m_currentColumn = cols[i];
				Invalidate();
			}
		}
		#endregion
	}

	/// <summary>
	/// A row as it shows: its grid (master or detail), its level, its index among its grid's data rows, its place.
	/// </summary>
	internal class GridLine
	{
		internal Row Row;
		internal GridModel Model;
		internal int Level;
		internal int Index;
		internal int Top;
		internal int Height;

		internal GridLine(Row row, GridModel model, int level, int index, int height)
		{
			Row = row;
			Model = model;
			Level = level;
			Index = index;
			Height = height;
		}
	}
}
