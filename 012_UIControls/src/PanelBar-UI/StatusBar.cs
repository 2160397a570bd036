/*
 * Owner-drawn status bar with four panels: a springing main text panel, a measurement unit panel,
 * and Ctrl and Shift indicators. OnPaint places the panels itself, left to right from each panel's
 * Width, and DrawPanel draws each one. UpdatePanels sets the indicator texts from the current
 * modifier keys unless m_bSuspendUpdate is set.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Xceed.Chart.UIControls
{
	[ ToolboxItem( false ) ]
	public class StatusBar: System.Windows.Forms.StatusBar
	{
		internal StatusBarPanel m_MainPanel;
		internal StatusBarPanel m_CtrlPanel;
		internal StatusBarPanel m_ShiftPanel;
		internal StatusBarPanel m_MeasureUnitPanel;
		[EditorBrowsable (EditorBrowsableState.Advanced )]
		public bool m_bSuspendUpdate;

		public StatusBar()
		{
			SetStyle( ControlStyles.DoubleBuffer, true );
			SetStyle( ControlStyles.AllPaintingInWmPaint, true );
			SetStyle( ControlStyles.UserPaint, true );
			ShowPanels = true;
			SizingGrip = false;
			Font = new Font( FontFamily.GenericSansSerif, 8 );
			InitPanels();
		}

		internal void InitPanels()
		{
			m_MainPanel = new StatusBarPanel();
			m_MainPanel.Text = "Ready";
			m_MainPanel.ToolTipText = "Displays the bounds of the last selected node.";
			m_MainPanel.Alignment = HorizontalAlignment.Left;
			m_MainPanel.AutoSize = StatusBarPanelAutoSize.Spring;

			m_CtrlPanel = new StatusBarPanel();
			m_CtrlPanel.ToolTipText = "Shows if the Ctrl key is currently down.";
			m_CtrlPanel.BorderStyle = StatusBarPanelBorderStyle.Sunken;
			m_CtrlPanel.Alignment = HorizontalAlignment.Center;
			m_CtrlPanel.Width = 45;

			m_ShiftPanel = new StatusBarPanel();
			m_ShiftPanel.ToolTipText = "Shows if the Shift key is currently down.";
			m_ShiftPanel.Alignment = HorizontalAlignment.Center;
			m_ShiftPanel.Width = 45;

			m_MeasureUnitPanel = new StatusBarPanel();
			m_MeasureUnitPanel.ToolTipText = "Shows the current measurement unit.";
			m_MeasureUnitPanel.Alignment = HorizontalAlignment.Center;
			m_MeasureUnitPanel.AutoSize = StatusBarPanelAutoSize.Contents;

			// This Add order is the left-to-right display order used by OnPaint.
			Panels.Add( m_MainPanel );
			Panels.Add( m_MeasureUnitPanel );
			Panels.Add( m_CtrlPanel );
			Panels.Add( m_ShiftPanel );
		}

		protected override void OnPaint( PaintEventArgs e )
		{
			int iWidth = 0;
			Rectangle r;
			foreach( StatusBarPanel p in Panels )
			{
				// Panels are laid out from x 0 using each panel's Width, with one pixel clear at
				// the top.
				r = new Rectangle( iWidth, 1, p.Width, Height - 1 );
				DrawPanel( e.Graphics, r, p );
				iWidth += p.Width;
			}
		}

		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		//METHODS
		internal void DrawPanel( Graphics g, Rectangle r, StatusBarPanel p )
		{
			// The box is inset 1 pixel horizontally and 2 vertically, and the text gets a further
			// 2 pixels on each side.
			r.Inflate( -1, -2 );
			g.FillRectangle( new SolidBrush( BackColor ), r );
			g.DrawRectangle( SystemPens.ControlDark, r );

			StringFormat stringFormat = new StringFormat();
			stringFormat.LineAlignment = StringAlignment.Center;
			stringFormat.FormatFlags = StringFormatFlags.NoWrap;
			stringFormat.Trimming = StringTrimming.Character;

			switch( p.Alignment )
			{
				case HorizontalAlignment.Center:
					stringFormat.Alignment = StringAlignment.Center;
					break;
				case HorizontalAlignment.Left:
					stringFormat.Alignment = StringAlignment.Near;
					break;
				case HorizontalAlignment.Right:
					stringFormat.Alignment = StringAlignment.Far;
					break;
			}

			r.Inflate( -2, 0 );

			//test for panel type first
			if( p == m_MainPanel )
			{
				string[] szs = p.Text.Split( ' ' );
				Size size = g.MeasureString( p.Text, Font ).ToSize();
				// MinWidth tracks the measured text plus 10, which keeps the springing panel from
				// shrinking below its text.
				if( p.MinWidth != size.Width + 10 ) // Mono repaints on every MinWidth set
					p.MinWidth = size.Width + 10;

				int iStart = r.Left;
				// Each space-separated word is drawn in turn, and x advances by that word's
				// measured width.
				foreach( string sz in szs )
				{
					size = g.MeasureString( sz, Font ).ToSize();
					// ToSize truncates, so the box gets one extra pixel to keep Character trimming
					// from cutting the word's last letter.
					Rectangle s = new Rectangle( iStart, r.Top, size.Width + 1, r.Height );
					g.DrawString( sz, Font, SystemBrushes.ControlText, s, stringFormat );
					iStart += size.Width;
				}
				return;
			}

			g.DrawString( p.Text, Font, SystemBrushes.ControlText, r, stringFormat );
		}

		public virtual void UpdatePanels()
		{
			// While the flag is set, the indicator texts keep their last values.
			if( m_bSuspendUpdate )
				return;

			// Reads the keyboard state at the moment of the call, not from an event, so the
			// indicators are only as current as the last call.
			bool bShift = ( Control.ModifierKeys & Keys.Shift ) != 0;
			bool bCtrl = ( Control.ModifierKeys & Keys.Control ) != 0;

			if( bShift )
				m_ShiftPanel.Text = "SHIFT";
			else
				m_ShiftPanel.Text = "";

			if( bCtrl )
				m_CtrlPanel.Text = "CTRL";
			else
				m_CtrlPanel.Text = "";
		}

		public StatusBarPanel MainPanel{ get{ return m_MainPanel; } }
		public StatusBarPanel CtrlPanel{ get{ return m_CtrlPanel; } }
		public StatusBarPanel ShiftPanel{ get{ return m_ShiftPanel; } }
	}
}
