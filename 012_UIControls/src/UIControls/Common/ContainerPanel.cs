/*
 * A double-buffered, auto-scrolling panel that fills its parent and, when placed in a
 * TabStripContainer, draws a one-pixel edge line. Inside a TabControl, the side and the pen follow
 * that control's tab alignment; otherwise a light line runs along the bottom. VScroll and HScroll
 * expose the base scroll flags as public read-only properties.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace Xceed.Chart.UIControls
{
	/// <summary>
	/// Internal class used by Chart. Not ment to be used directly by the user.
	/// </summary>

	[ToolboxItem( false ), EditorBrowsable( EditorBrowsableState.Never ) ]
	public class ContainerPanel : Panel
	{
		public ContainerPanel()
		{
			// Painting everything in WM_PAINT with double buffering skips the separate background
			// erase and draws off-screen, reducing flicker.
			this.SetStyle( ControlStyles.AllPaintingInWmPaint, true );
			this.SetStyle( ControlStyles.DoubleBuffer, true );
			this.SetStyle( ControlStyles.UserPaint, true );
			this.Dock = DockStyle.Fill;
			this.AutoScroll = true;
		}


		protected override void OnPaint( PaintEventArgs e )
		{
			if ( this.Parent is TabStripContainer )
			{
				Control ctrlParent = this.Parent.Parent;
				if ( ctrlParent is TabControl )
				{
					TabAlign layout = ( ctrlParent as TabControl).m_Layout;

					Pen lightPen = 
						( ctrlParent as TabControl ).m_LightPen;
					Pen darkPen = 
						( ctrlParent as TabControl ).m_DarkPen;


					// Top draws the light pen along the bottom row, Bottom the dark pen along the
					// top row, Left the light pen down the right column, and Right the dark pen
					// down the left column.
					switch ( layout )
					{
						case TabAlign.Top:
							e.Graphics.DrawLine( lightPen, 0, this.Height - 1, this.Width, this.Height - 1 );
							break;

						case TabAlign.Bottom:
							e.Graphics.DrawLine( darkPen, 0, 0, this.Width, 0 );
							break;

						case TabAlign.Left:
							e.Graphics.DrawLine( lightPen, this.Width - 1, 0, this.Width - 1, this.Height );
							break;

						case TabAlign.Right:
							e.Graphics.DrawLine( darkPen, 0, 0, 0, this.Height );
							break;
					}
				}
				else
				{
					e.Graphics.DrawLine( SystemPens.ControlLightLight, 0, this.Height - 1, this.Width, this.Height - 1 );
				}
			}
		}

		public bool VScroll
		{
			get
			{
				return base.VScroll;
			}
		}

		public bool HScroll
		{
			get
			{
				return base.HScroll;
			}
		}

	}
}
