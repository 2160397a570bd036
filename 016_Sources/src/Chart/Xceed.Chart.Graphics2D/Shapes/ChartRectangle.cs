/*
 * Draws a plain rectangle over m_Rect through GDI+ or the SVG device. It supplies the same
 * rectangle as a single outline path for path-based rendering. It also builds a raised-edge bump
 * map sized to the shape and finds edge intersections with a rectangle test.
 */
namespace Xceed.Chart.Graphics2D.Shapes
{
	using System.ComponentModel;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using Xceed.Chart.GraphicsCore;
	using Xceed.Chart.Geometry;

	[EditorBrowsableAttribute( EditorBrowsableState.Never )]
	public class ChartRectangle : RotatableShape
	{
		public ChartRectangle( GraphicsDeviceGDI device ) : 
			base( device )
		{
		}

		protected internal override void RenderFilling( ref PaintInfo pi )
        {
            m_pDevice.m_Graphics.FillRectangle(pi.PaintBrush, m_Rect.X, m_Rect.Y,
                m_Rect.Width, m_Rect.Height);
        }

		protected internal override void RenderLines()
        {
            m_pDevice.m_Graphics.DrawRectangle( m_pDevice.m_ActivePen.PrimaryPen, 
                m_Rect.X, m_Rect.Y, m_Rect.Width, m_Rect.Height  );
        }

		public override void GeneratePaths( PathArray arrPaths, RectangleF rect )
		{
			arrPaths.Prepare( 1 );
			arrPaths[0].AddRectangle( rect );
		}

		protected internal override void RenderFillingSVG( ref PaintInfo pi )
		{
			// cairo will cut when more then 32767 lines, use Rectangle instead
            m_pDevice.m_GraphicsSVG.DrawRectangle(m_Rect.X, m_Rect.Y, m_Rect.Width, m_Rect.Height);
		}


		internal override GraphicsCore.BumpMap GetBumpMap( ref ShapeRenderInfo info )
		{
			// Sizes are rounded to the nearest pixel, so a shape 10.5 wide gives an 11 pixel map.
			int nWidth = (int) (info.w + 0.5f);
			int nHeight = (int) (info.h + 0.5f);

			GraphicsCore.BumpMap bm = new GraphicsCore.BumpMap( nWidth, nHeight );

			float fElevation = m_fElevation;

			// The elevation is capped by info.hd2 when the shape is wider than tall, and by
			// info.wd2 otherwise.
			if( info.w > info.h )
			{
				if( fElevation > info.hd2 )
					fElevation = info.hd2;
			}
			else
			{
				if( fElevation > info.wd2 )
					fElevation = info.wd2;
			}

			// Only the edge width uses the capped and rounded elevation; the third argument passes
			// the uncapped m_fElevation.
			bm.FillRaisedEdgeRectangle( new Rectangle(0, 0, nWidth, nHeight) ,
				(int)(fElevation + 0.5),
				m_fElevation );

			return bm;
		}

		public override PointF GetIntersectPoint( PointF pt, GraphicsPath path, GRectangle rect )
		{
			// The path argument is ignored here; only rect is tested.
			return RectangleIntersect( pt, rect );
		}
	}
}
