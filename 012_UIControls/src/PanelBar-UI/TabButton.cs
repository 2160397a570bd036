/*
 * Close and scroll button used in a tab area, drawn as a glyph. Scroll buttons repeat Click every
 * 30 ms while pressed. When the control three parents up is a TabControl, the button takes that
 * control's pens and picks vertical scroll glyphs for left or right tab layouts.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Xceed.Chart.UIControls
{
	internal class TabButton: Button
	{
		internal TabButtonStyle 			m_TabStyle;
		internal System.Windows.Forms.Timer m_Timer;

		internal TabButton( TabButtonStyle style )
		{
			m_TabStyle = style;
			switch( m_TabStyle )
			{
				case TabButtonStyle.Close:
					Text = "r";
					break;
				case TabButtonStyle.LeftScroll:
					Text = "3";
					break;
				case TabButtonStyle.RightScroll:
					Text = "4";
					break;
			}
			// Only the scroll buttons get the repeat timer, so m_Timer stays null for Close.
			if( m_TabStyle != TabButtonStyle.Close )
			{
				m_Timer = new System.Windows.Forms.Timer();
				// A 30 ms interval gives about 33 clicks per second while the mouse is held down.
				m_Timer.Interval = 30;
				m_Timer.Tick += new EventHandler( Timer_Tick );
			}
			SetStyle( ControlStyles.Selectable, false );
			TabStop = false;
		}

		//OVERRIDES
		protected override void OnMouseDown( MouseEventArgs e )
		{
			base.OnMouseDown( e );
			if( m_Timer != null )
				m_Timer.Start();
		}

		protected override void OnMouseUp( MouseEventArgs e )
		{
			base.OnMouseUp( e );
			if( m_Timer != null )
				m_Timer.Stop();
		}

		protected override void OnMouseMove( MouseEventArgs e )
		{
			base.OnMouseMove( e );
		}

		protected override void DrawButton( Graphics g )
		{
			Color clrText;
			if( Enabled )
				clrText = SystemColors.ControlText;
			else
				clrText = SystemColors.GrayText;

			Pen lightPen, darkPen;
			// The button's Parent and that parent's Parent must both exist, or this line throws.
			Control parent = Parent.Parent.Parent;
			if( !( parent as TabControl != null ) )
			{
				lightPen = SystemPens.ControlLightLight;
				darkPen = SystemPens.ControlDark;
			}
			else
			{
				TabControl tab = parent as TabControl;
				lightPen = tab.m_LightPen;
				darkPen = tab.m_DarkPen;

				TabAlign align = tab.m_Layout;
				switch( m_TabStyle )
				{
					case TabButtonStyle.Close:
						Text = "r";
						break;
					case TabButtonStyle.LeftScroll:
						// With tabs on the left or right, the scroll buttons use vertical glyphs
						// instead of horizontal ones.
						if( align == TabAlign.Left || align == TabAlign.Right )
							Text = "5";
						else
							Text = "3";
						break;
					case TabButtonStyle.RightScroll:
						if( align == TabAlign.Left || align == TabAlign.Right )
							Text = "6";
						else
							Text = "4"; 
						break;
				}
			}

			Rectangle rect = new Rectangle( 0, 0, Width - 1, Height - 1 );
			Rectangle textRect = new Rectangle( 0, 1, Width, Height );

			// Outside hover the button has no border. Pressed, the border is sunken and the glyph
			// shifts one pixel down and right.
			if( m_bMouseOver && Enabled)
			{
				if( m_bMouseDown )
				{
					DrawHelper.DrawBorder( g, rect, Border.Sunken, lightPen, darkPen );
					textRect.Offset( 1, 1 );
				}
				else
					DrawHelper.DrawBorder( g, rect, Border.Raised, lightPen, darkPen );
			}

			// The close glyph is always gray, even when enabled.
			if( m_TabStyle == TabButtonStyle.Close )
				clrText = SystemColors.GrayText;

			DrawHelper.DrawGlyph( g, Text, textRect, clrText, 9 );
		}

		//EVENTS
		private void Timer_Tick( object sender, EventArgs e )
		{
			// A disabled button stops its own repeat, so a button disabled mid-press fires no more
			// clicks.
			if( !Enabled )
			{
				m_Timer.Stop();
				return;
			}
			OnClick( new EventArgs() );
		}
	}
}
