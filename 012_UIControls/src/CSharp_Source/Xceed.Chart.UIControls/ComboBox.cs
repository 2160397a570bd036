/*
 * Gives a Windows Forms combo box an optional flat look, plus an optional link to a Command. In
 * Flat mode, WndProc lets the native control paint first, then DoCustomPaint draws over it with
 * PaintBorder and DrawDropDownArrow. Non-client painting is suppressed in that mode. The mouse,
 * focus and selection overrides only call Refresh so those two painters run again with the current
 * state. When the user commits a selection, the bound Command is executed with the selected item.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Xceed.Chart.Utilities;

namespace Xceed.Chart.UIControls
{
	[ToolboxItemAttribute( false )]
	public class ComboBox : System.Windows.Forms.ComboBox
	{
		/// <summary>
		/// Win32 message for client-area painting. In Flat mode WndProc uses it as the point to
		/// draw the custom border and arrow after native painting.
		/// </summary>
		private const int WM_PAINT = 0x000F;
		/// <summary>
		/// Win32 non-client paint message. It is swallowed in Flat mode so the native frame is not
		/// drawn under the custom border.
		/// </summary>
		private const int WM_NCPAINT = 0x0085;

		public ComboBox()
		{
			m_bTrackMouse = false;
			m_Appearance = ControlAppearance.Default;
			m_Command = null;
		}

		public event EventHandler SelectedTextChanged;

		[BrowsableAttribute( false )]
		public Command Command
		{
			get
			{
				return m_Command;
			}

			// Each assignment of a non-null command creates a ToolTip that shows the command's
			// Description after a 300 ms automatic delay.
			set
			{
				m_Command = value;
				if (m_Command != null)
				{
					ToolTip toolTip = new ToolTip();
					toolTip.AutomaticDelay = 300;
					toolTip.SetToolTip( this, m_Command.Description );
				}
			}
		}

		/// <summary>
		/// When true, hover, focus and selection changes repaint the flat border and arrow in
		/// highlight colours, and PaintBorder hides the resting border by drawing it in the
		/// parent's back colour.
		/// </summary>
		[DescriptionAttribute( "Gets or sets a value whether the controlwill be automatically selected/deselected on mouse hover/leave" ),
		DefaultValueAttribute( false )]
		public bool MouseSelect
		{
			get
			{
				return m_bTrackMouse;
			}

			set
			{
				m_bTrackMouse = value;
			}
		}

		[DescriptionAttribute( "Gets or sets the ControlAppearance value for the combobox." ),
		DefaultValueAttribute( ControlAppearance.Default )]
		public ControlAppearance Appearance
		{
			get
			{
				return m_Appearance;
			}

			// The handle is recreated only when the value actually changes, so the native control
			// is rebuilt and repainted under the new appearance.
			set
			{
				if (value == m_Appearance)
					return;

				m_Appearance = value;
				RecreateHandle();
			}
		}

		[DefaultValueAttribute( true )]
		public bool Selectable
		{
			get
			{
				return GetStyle( ControlStyles.Selectable );
			}

			// The tab stop is kept in step with the Selectable style, so a non-selectable box is
			// also skipped by keyboard tabbing.
			set
			{
				SetStyle( ControlStyles.Selectable, value );
				TabStop = value;
			}
		}

		/// <summary>
		/// In Flat mode with tracking on, the control repaints on enter unless it already has
		/// focus, since a focused box already shows the highlighted border.
		/// </summary>
		protected override void OnMouseEnter( EventArgs e )
		{
			if (m_Appearance == ControlAppearance.Flat && !Focused && m_bTrackMouse)
				Refresh();

			m_bMouseOver = true;
			base.OnMouseEnter( e );
		}

		protected override void OnMouseLeave( EventArgs e )
		{
			if (m_Appearance == ControlAppearance.Flat && !Focused && m_bTrackMouse)
				Refresh();

			m_bMouseOver = false;
			base.OnMouseLeave( e );
		}

		protected override void OnMouseMove( MouseEventArgs e )
		{
			// Repaints once after entering and then sets the flag, so later moves do no further
			// work until OnMouseLeave or a committed selection clears it.
			if (m_bTrackMouse && !m_bMouseOver)
			{
				Refresh();
				m_bMouseOver = true;
			}

			base.OnMouseMove( e );
		}

		protected override void OnMouseDown( MouseEventArgs e )
		{
			// A non-selectable combo box opens its list on click instead of taking focus
			if (!Focused && !Selectable)
				DroppedDown = true;

			base.OnMouseDown( e );
		}

		protected override void OnMouseUp( MouseEventArgs e )
		{
			if (m_Appearance == ControlAppearance.Flat && e.Button == MouseButtons.Left)
				Refresh();

			base.OnMouseUp( e );
		}

		protected override void OnEnter( EventArgs e )
		{
			base.OnEnter( e );

			// A non-selectable box hands focus straight back to its parent. Parent must be
			// non-null here.
			if (!GetStyle( ControlStyles.Selectable ))
				Parent.Focus();
		}

		protected override void OnLostFocus( EventArgs e )
		{
			if (m_Appearance == ControlAppearance.Flat && m_bTrackMouse)
				Refresh();

			base.OnLostFocus( e );
		}

		protected override void OnGotFocus( EventArgs e )
		{
			if (m_Appearance == ControlAppearance.Flat && m_bTrackMouse)
				Refresh();

			base.OnGotFocus( e );
		}

		protected override void OnKeyDown( KeyEventArgs e )
		{
			base.OnKeyDown( e );

			// SelectedTextChanged is raised only for the editable DropDown style, and only when
			// Enter is pressed, after base key handling.
			if (DropDownStyle != ComboBoxStyle.DropDown)
				return;

			if (e.KeyCode == Keys.Enter && SelectedTextChanged != null)
			{
				SelectedTextChanged( this, new EventArgs() );
			}
		}

		protected override void OnMeasureItem( MeasureItemEventArgs e )
		{
			object item = Items[e.Index];
			Size size = e.Graphics.MeasureString( item.ToString(), Font ).ToSize();
			// Width is text width plus 4 pixels plus the vertical scroll bar width. For example,
			// 80 px text with a 17 px scroll bar gives 101. DropDownWidth only grows to the widest
			// item seen, so a 120 px drop-down stays 120.
			int width = size.Width + 4 + SystemInformation.VerticalScrollBarWidth;
			DropDownWidth = Math.Max( width, DropDownWidth );
		}

		protected override void OnDrawItem( DrawItemEventArgs e )
		{
			if (m_Appearance != ControlAppearance.Flat)
			{
				base.OnDrawItem( e );
				return;
			}

			// A negative index means there is no item to draw, so nothing is painted.
			if (e.Index < 0)
				return;

			Graphics g = e.Graphics;
			object item = Items[e.Index];
			bool bSelected = false;

			// Paint the background
			Color color = BackColor;
			// A disabled box fills the item with the parent's back colour and then returns before
			// any highlight or text is drawn.
			if (!Enabled)
				color = Parent.BackColor;
			e.Graphics.FillRectangle( new SolidBrush( color ), e.Bounds );

			if (!Enabled)
				return;

			// Selected items get a fill computed by DrawHelper.CalculateColor from Highlight and
			// ControlLightLight, plus a Highlight outline.
			if ((e.State & DrawItemState.Selected) != 0)
			{
				color = DrawHelper.CalculateColor( SystemColors.Highlight, SystemColors.ControlLightLight, 100 );
				bSelected = true;
			}
			else
			{
				color = BackColor;
			}

			// The outline rectangle is shrunk by one pixel because DrawRectangle covers width+1 by
			// height+1 pixels and would otherwise spill past the item bounds.
			Rectangle rc = e.Bounds;
			rc.Width -= 1;
			rc.Height -= 1;

			g.FillRectangle( new SolidBrush( color ), e.Bounds );
			if (bSelected)
				g.DrawRectangle( SystemPens.Highlight, rc );

			// Draw the item text
			StringFormat format = new StringFormat();
			format.LineAlignment = StringAlignment.Center;
			format.Alignment = StringAlignment.Near;

			string text = item.ToString();
			// The drawn text is passed through CommonFunctions.InsertSpacesBeforeUppers, so it can
			// differ from item.ToString().
			text = CommonFunctions.InsertSpacesBeforeUppers( text );
			g.DrawString( text, Font, new SolidBrush( ForeColor ), e.Bounds, format );
		}

		protected override void WndProc( ref Message m )
		{
			if (m_Appearance != ControlAppearance.Flat)
			{
				base.WndProc( ref m );
				return;
			}

			switch (m.Msg)
			{
				// Base paints first so the custom border and arrow end up on top of the native
				// drawing.
				case WM_PAINT:
					base.WndProc( ref m );
					DoCustomPaint();
					break;

				case WM_NCPAINT:
					m.Result = IntPtr.Zero;
					break;

				default:
					base.WndProc( ref m );
					break;
			}
		}

		/// <summary>
		/// Clears the hover flag and repaints, then runs the bound command with SelectedItem before
		/// the base class raises the event.
		/// </summary>
		protected override void OnSelectionChangeCommitted( EventArgs e )
		{
			m_bMouseOver = false;
			if (m_bTrackMouse)
				Refresh();

			if (m_Command != null)
				m_Command.Execute( SelectedItem );

			base.OnSelectionChangeCommitted( e );
		}

		protected override void OnSystemColorsChanged( EventArgs e )
		{
			// In Flat mode the handle is recreated so colours derived from system colours are
			// painted again.
			if (m_Appearance == ControlAppearance.Flat)
				RecreateHandle();

			base.OnSystemColorsChanged( e );
		}

		/// <summary>
		/// Draws two one-pixel rings. The outer ring is Highlight when tracking and hovered,
		/// focused or dropped down; the parent's back colour when tracking but idle; and
		/// ControlDarkDark when not tracking. The inner ring is always BackColor.
		/// </summary>
		internal void PaintBorder( Graphics g )
		{
			Rectangle rc = ClientRectangle;
			rc.Width -= 1;
			rc.Height -= 1;

			// Hover is tested from the live cursor position rather than m_bMouseOver, so the
			// result is correct even when painting was triggered by something else.
			Point pt = PointToClient( Control.MousePosition );
			bool bMouseOver = ClientRectangle.Contains( pt );

			Pen pen = new Pen( Parent.BackColor );
			if (m_bTrackMouse && (bMouseOver || Focused || DroppedDown))
				pen.Color = SystemColors.Highlight;
			else if (m_bTrackMouse)
				pen.Color = Parent.BackColor;
			else
				pen.Color = SystemColors.ControlDarkDark;

			g.DrawRectangle( pen, rc );

			rc.Inflate( -1, -1 );
			pen.Color = BackColor;
			g.DrawRectangle( pen, rc );

			pen.Dispose();
		}

		/// <summary>
		/// Paints the button area from GetArrowRect, a separator line on its left edge and the
		/// arrow glyph. It reads the live cursor position and button state to choose between
		/// pressed, hovered/focused and resting colours.
		/// </summary>
		internal void DrawDropDownArrow( Graphics g )
		{
			SolidBrush brush = new SolidBrush( SystemColors.Control );
			Pen pen = new Pen( BackColor );
			Color arrowColor = ForeColor;
			Rectangle rcArrow = GetArrowRect();

			Point pt = PointToClient( Control.MousePosition );
			// Pressed means the left button is down anywhere, as reported by Control.MouseButtons;
			// the pressed colours apply only while the list is also dropped down.
			bool bPressed = Control.MouseButtons == MouseButtons.Left;
			bool bMouseOver = ClientRectangle.Contains( pt );

			if (bPressed && DroppedDown)
			{
				if (m_bTrackMouse)
					brush.Color = DrawHelper.CalculateColor( SystemColors.Highlight, SystemColors.ControlLightLight, 160 );
				else
					brush.Color = SystemColors.ControlDark;

				arrowColor = SystemColors.Window;
			}
			else if (bMouseOver || Focused)
			{
				if (m_bTrackMouse)
					brush.Color = DrawHelper.CalculateColor( SystemColors.Highlight, SystemColors.ControlLightLight, 100 );
			}

			g.FillRectangle( brush, rcArrow );

			// The idle tracked state outlines the button in BackColor. The rectangle is shrunk for
			// DrawRectangle and then restored so the glyph stays centred in the full area.
			if (m_bTrackMouse && !bMouseOver && !Focused && !DroppedDown)
			{
				rcArrow.Width -= 1;
				rcArrow.Height -= 1;
				g.DrawRectangle( pen, rcArrow );
				rcArrow.Width += 1;
				rcArrow.Height += 1;
			}

			// With tracking on, the separator shows only while active; without tracking it is
			// always drawn in ControlDarkDark.
			if (m_bTrackMouse)
			{
				pen.Color = SystemColors.Highlight;
				if (bMouseOver || Focused || DroppedDown)
					g.DrawLine( pen, rcArrow.Left, 0, rcArrow.Left, Bottom );
			}
			else
			{
				pen.Color = SystemColors.ControlDarkDark;
				g.DrawLine( pen, rcArrow.Left, 0, rcArrow.Left, Bottom );
			}

			// Draw the arrow glyph
			StringFormat format = new StringFormat();
			format.LineAlignment = StringAlignment.Center;
			format.Alignment = StringAlignment.Center;

			if (!Enabled)
				arrowColor = SystemColors.GrayText;

			brush.Color = arrowColor;
			// The glyph is drawn from the Marlett symbol font at the control's own point size, and
			// is grey when the box is disabled.
			Font font = new Font( "Marlett", Font.SizeInPoints );
			g.DrawString( "6", font, brush, rcArrow, format );

			pen.Dispose();
			brush.Dispose();
			font.Dispose();
		}

		/// <summary>
		/// Draws on a Graphics from CreateGraphics rather than a paint event. The arrow is drawn
		/// after the border so it covers the border's inner ring on the right.
		/// </summary>
		internal void DoCustomPaint()
		{
			Graphics g = CreateGraphics();
			PaintBorder( g );
			DrawDropDownArrow( g );
			g.Dispose();
		}

		internal Rectangle GetArrowRect()
		{
			int width = SystemInformation.VerticalScrollBarWidth;
			// With Width 120, Height 21 and a 17 px scroll bar, this gives x=101, y=1, width 18,
			// height 19. That leaves the outermost pixel on each side for the border.
			Rectangle rc = new Rectangle( Width - width - 2, 1, width + 1, Height - 2 );
			return rc;
		}

		internal bool m_bTrackMouse;
		/// <summary>
		/// Set by enter, leave and move, and cleared on a committed selection; it only gates the
		/// one-time repaint in OnMouseMove.
		/// </summary>
		internal bool m_bMouseOver;
		internal Command m_Command;
		internal ControlAppearance m_Appearance;
	}
}
