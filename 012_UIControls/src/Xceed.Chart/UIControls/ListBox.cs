/*
 * An owner-drawn, fixed-height list of ListBoxItem objects, each with a cached background color,
 * an optional image or ImageList index, and text drawn to the right of a 25-pixel image column.
 * Painting has two entry points. OnDrawItem works out one item's background from its selection and
 * draws it at once if the color is unchanged; otherwise it records the item and invalidates its
 * bounds. OnPaint redraws every visible item, keeps the color of recorded items, works out the
 * others from selection, and then clears the record. The highlight is a blend of ControlLightLight
 * and Highlight, recomputed whenever system colors change.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Xceed.Chart.UIControls
{
	/// <summary>
	/// Summary description for ListBox.
	/// </summary>

	[EditorBrowsable(EditorBrowsableState.Never)]
	[ToolboxItem(false)]
	public class ListBox : System.Windows.Forms.ListBox
	{
		internal System.Windows.Forms.ImageList m_ImageList;
		internal System.Drawing.StringFormat m_StringFormat;
		internal System.Drawing.Color m_Highlight;
		/// <summary>
		/// Items whose background OnDrawItem has already updated; OnPaint uses their stored color
		/// as is and empties this list after each paint.
		/// </summary>
		internal System.Collections.ArrayList m_arrFromDrawItem;

		internal bool m_bHasLeftColumn;
		internal bool m_bShowFocus;

		public ListBox()
		{
			SetStyle( ControlStyles.UserPaint, true );
			SetStyle( ControlStyles.AllPaintingInWmPaint, true );
			SetStyle( ControlStyles.DoubleBuffer, true );
			this.BackColor = System.Drawing.SystemColors.Control;

			DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			// With 22-pixel rows, GetImageRect centers a 16-pixel image at row top + (22 - 16) / 2
			// = top + 3.
			ItemHeight = 22;

			ResizeRedraw = true;
			InitDefault();
			
			m_bHasLeftColumn = true;
			m_bShowFocus = true;
		}

		protected override void OnGotFocus(EventArgs e)
		{
			// When focus arrives with nothing selected and the list is not empty, the first item
			// is selected.
			if (SelectedItem == null && Items.Count > 0)
				SelectedIndex = 0;
			base.OnGotFocus(e);
		}

		protected override ObjectCollection CreateItemCollection()
		{
			// Supplying a ListBoxItemCollection here is what lets the Items property below cast
			// base.Items back to that type.
			return new ListBoxItemCollection(this);
		}

		protected override void OnSystemColorsChanged(EventArgs e)
		{
			m_Highlight = DrawHelper.CalculateColor(SystemColors.ControlLightLight, SystemColors.Highlight, 180);
			base.OnSystemColorsChanged (e);
		}

		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			// Indexes outside the item range, such as -1 for an empty list, are ignored.
			if (e.Index < 0 || e.Index > Items.Count-1)
				return;

			ListBoxItem item = Items[e.Index];
			if (item == null)
			{
				base.OnDrawItem (e);
				return;
			}

			Color back = item.m_BackColor; // Mono draws items from its paint: repaint only on a change
			if ((e.State & DrawItemState.Selected) != 0)
				item.m_BackColor = m_Highlight;
			else
				item.m_BackColor = SystemColors.Window;
			// If the color is unchanged, the item is drawn straight away; otherwise Invalidate
			// leads to an OnPaint, which redraws the item with its new color.
			if (item.m_BackColor == back)
			{
				DrawListItem(e.Graphics, e.Index);
				return;
			}
			
			m_arrFromDrawItem.Add(item);
			Invalidate(e.Bounds);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			// The item at the bottom-left of the client area is the last visible one; when the
			// list is shorter than the area, no item is found there and the range runs to the last
			// item.
			Point p = new Point(ClientRectangle.Left + 1, ClientRectangle.Bottom - 2);
			int endIndex = IndexFromPoint(p);
			if (endIndex == -1)
				endIndex = Items.Count - 1;

			ListBoxItem item;

			int count = Items.Count;
			if (count == 0)
				return;

			for (int i = TopIndex ; i <= endIndex ; i++)
			{
                // This check keeps the loop inside the item list.
                if( i <= count - 1 )
                {
				    item = Items[i];
				    if (item == null)
					    continue;

				    if (m_arrFromDrawItem.Contains(item) == false)
				    {
					    // Items that OnDrawItem did not record get their color from their current
					    // selection state.
					    if (GetSelected(i))
						    item.m_BackColor = m_Highlight;
					    else
						    item.m_BackColor = SystemColors.Window;
				    }

				    DrawListItem(e.Graphics, i);
                }
			}
			m_arrFromDrawItem.Clear();
		}

		protected virtual Rectangle GetImageRect(Rectangle r)
		{
			// A 16x16 box, 3 pixels in from the left and centered vertically.
			return new Rectangle(r.Left + 3, r.Top + (r.Height - 16)/ 2, 16, 16);
		}

		protected virtual void InitDefault()
		{
			m_StringFormat = new StringFormat();

			m_StringFormat.LineAlignment = StringAlignment.Center;
			m_StringFormat.Alignment = StringAlignment.Near;
			m_StringFormat.FormatFlags = StringFormatFlags.NoWrap;
			m_StringFormat.Trimming = StringTrimming.Character;

			m_Highlight = DrawHelper.CalculateColor(SystemColors.ControlLightLight, SystemColors.Highlight, 180);
			m_arrFromDrawItem = new ArrayList();
		}

		protected virtual void DrawListItem(Graphics g, int index)
		{
			ListBoxItem item = Items[index];
			if (item == null)
				return;

			// Whether an item counts as selected is read only from its cached background matching
			// m_Highlight.
			bool highlight = item.m_BackColor == m_Highlight;

			Rectangle rItem = GetItemRectangle(index);
			Rectangle rImage = GetImageRect(rItem);
			
			// rCol starts at rImage.Left - 3, which is the row's left edge, and is 25 pixels wide;
			// the text fills the rest. Example: a row at x = 0 of width 200 gets text from x = 25
			// with width 175.
			Rectangle rCol = new Rectangle(rImage.Left - 3, rItem.Top,
				25, rItem.Height);

			Rectangle rText = new Rectangle(
				rCol.Right, rItem.Top, 
				rItem.Width - rCol.Right,
				rItem.Height);

			SolidBrush b = new SolidBrush(item.m_BackColor);
			g.FillRectangle(b, rItem);

			if (highlight)
				DrawSelectionRectangle(g, rItem);
			else
			{
				if (m_bHasLeftColumn)
				{
					// Only unselected rows get the shaded left column, and only when HasLeftColumn
					// is true.
					b.Color = DrawHelper.CalculateColor(SystemColors.Control, SystemColors.ControlLightLight, 150);
					g.FillRectangle(b, rCol);
				}
			}

			if (highlight)
			{
				// A selected item's image is drawn twice: first with disabled set and offset by
				// (1, 1), then normally at (-1, -1). An unselected item's image is drawn once,
				// faded and not offset.
				DrawImage(g, rImage, 1, 1, true, false, index);
				DrawImage(g, rImage, -1, -1, false, false, index);
			}
			else
				DrawImage(g, rImage, 0, 0, false, true, index);


			b.Color = ForeColor;
			g.DrawString(item.ToString(), Font, b, rText, m_StringFormat);
			b.Dispose();
			if (highlight && Focused && m_bShowFocus)
			{
				// The rectangle is shrunk by 1 because DrawRectangle covers one extra pixel, then
				// inset 2 pixels, and drawn in ControlDarkDark at alpha 155.
				rItem.Width -= 1;
				rItem.Height -= 1;
				rItem.Inflate(-2, -2);
				Color focusColor = Color.FromArgb(155, SystemColors.ControlDarkDark);

				Pen p = new Pen(focusColor);
				g.DrawRectangle(p, rItem);
				p.Dispose();
			}
		}

		protected virtual void DrawSelectionRectangle(Graphics g, Rectangle r)
		{
			r.Width -= 1;
			r.Height -= 1;
			g.DrawRectangle(SystemPens.Highlight, r);
		}

		protected virtual void DrawImage(Graphics g, Rectangle img, int xOffset,
			int yOffset, bool disabled, bool fade, int index)
		{
			Image image = GetImage(index);
			if (image == null)
				return;

			DrawHelper.DrawImage(g, image, img, xOffset, yOffset, disabled, fade);

		}

		protected virtual void DrawImage(Graphics g, Rectangle img, int xOffset, 
			int yOffset, bool disabled, bool fade, Image image)
		{
			if (image == null)
				return;

			DrawHelper.DrawImage(g, image, img, xOffset, yOffset, disabled, fade);			
		}

		protected virtual Image GetImage(int index)
		{
			ListBoxItem item = Items[index];
			// An item's own Image takes precedence; after that the ImageList index is used, and an
			// index that is out of range gives no image.
			if (item.m_Image != null)
				return item.m_Image;

			if (m_ImageList == null)
				return null;

			if (item.m_iImageIndex < 0 || item.m_iImageIndex > m_ImageList.Images.Count - 1)
				return null;

			return m_ImageList.Images[item.m_iImageIndex];
		}
	
		protected override void WndProc(ref Message m)
		{
			int wmMsg = m.Msg;

			const int WM_NCPAINT = 0x0085;

			if (wmMsg == WM_NCPAINT)
			{
				base.WndProc(ref m);
				return;
			}

			base.WndProc(ref m);
		}
		
		[ DefaultValue(null) ]
		public System.Windows.Forms.ImageList ImageList
		{
			get { return m_ImageList; }
			set 
			{ 
				m_ImageList = value;
				Refresh();
			}
		}

		[ EditorBrowsable(EditorBrowsableState.Never)]
		[ Browsable( false ) ]
		public new int ItemHeight
		{
			get { return base.ItemHeight; }
			set { base.ItemHeight = value;}
		}

		[ EditorBrowsable(EditorBrowsableState.Never)]
		[ Browsable( false ) ]
		public new ListBoxItemCollection Items
		{
			// The cast is valid because CreateItemCollection always supplies a
			// ListBoxItemCollection.
			get { return base.Items as ListBoxItemCollection; }
		}

        [ EditorBrowsable(EditorBrowsableState.Never)]
        [ Browsable( false ) ]
		public new System.Windows.Forms.DrawMode DrawMode
		{
			get { return base.DrawMode; }
			set { base.DrawMode = value;} 
		}

		[ DefaultValue(true)]
		public bool HasLeftColumn
		{
			get { return m_bHasLeftColumn; }
			set
			{
				m_bHasLeftColumn = value;
				Refresh();
			}
		}

		[ DefaultValue(true)]
        [ Description( "Indicates whether the last selected listbox item will display focus rectangle if the listbox is focused." ) ]
		public bool ShowFocus
		{
			get { return m_bShowFocus; }
			set
			{
				m_bShowFocus = value;
				Refresh();
			}
		}
	}
}
