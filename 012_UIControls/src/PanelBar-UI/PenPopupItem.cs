/*
 * Draws a popup menu entry as a horizontal line sample in the dash style held in Param. Highlight
 * colours mark the selected item, and a glyph is drawn on top.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Design;
using System.Windows.Forms;
using System.ComponentModel;

namespace Xceed.Chart.UIControls
{
	[
	EditorBrowsable( EditorBrowsableState.Advanced ),
	ToolboxItem( false )
	]
	public class PenPopupItem: PopupItem
	{
		public PenPopupItem()
		{
		}

		protected override void MeasureItem( Graphics g )
		{
			int iWidth = SystemInformation.MenuCheckSize.Width;
			int iHeight = SystemInformation.MenuHeight + 2;

			// The item is eight check-box widths wide. For example, with a check width of 13 that
			// gives 104.
			m_Bounds.Size = new Size( 8 * iWidth, iHeight );
		}

		protected override void DrawItem( Graphics g )
		{
			bool bIsSelected = ( this == m_Parent.SelectedItem );
			int iPadding = SystemInformation.MenuCheckSize.Width + 10;
			// The line begins one check width plus 10 pixels in and ends 10 pixels before the
			// right edge, at the item's vertical middle.
			Rectangle line = new Rectangle( iPadding , m_Bounds.Top , m_Bounds.Width - iPadding - 10 , m_Bounds.Height );
			Pen pen = new Pen( SystemColors.WindowText , 2 );
			// Param must hold a DashStyle value.
			pen.DashStyle = ( DashStyle )Param;
			Rectangle bounds = Bounds;
			Pen penBack = new Pen( Parent.BackColor );

			bounds.Width -= 1;
			bounds.Height -= 1;
			// The outline is first painted in the background colour, which clears any highlight
			// left from an earlier selection.
			g.DrawRectangle( penBack , bounds );

			if( bIsSelected )
			{
				pen.Color = SystemColors.Highlight;
				g.DrawRectangle( SystemPens.Highlight , bounds );
			}

			g.DrawLine( pen , line.Left , line.Top + line.Height / 2 , line.Right , line.Top + line.Height / 2 );
			DrawGlyph( g );

		}
	}
}
