/*
 * Draws a cross shape whose outline comes entirely from GetPolygonPoints. The GDI+ fill, the
 * outline, the SVG output and the single generated path all use the polygon computed for the given
 * rectangle, so changing that point list changes every rendering mode together.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using Xceed.Chart.GraphicsCore;

namespace Xceed.Chart.Graphics2D.Shapes
{
	[EditorBrowsableAttribute( EditorBrowsableState.Never )]
	public partial class Cross : RotatableShape
	{
		[EditorBrowsableAttribute( EditorBrowsableState.Never )]
		public Cross( GraphicsDeviceGDI device ) : base( device )
		{
		}

		protected internal override void RenderFilling( ref PaintInfo pi )
        {
            PointF[] aPt = GetPolygonPoints( m_Rect );

            m_pDevice.m_Graphics.FillPolygon( pi.PaintBrush, aPt);
        }

		protected internal override void RenderLines()
        {
            PointF[] aPt = GetPolygonPoints( m_Rect );
            m_pDevice.m_Graphics.DrawPolygon( m_pDevice.m_ActivePen.PrimaryPen, aPt);            
        }

		protected internal override void RenderFillingSVG( ref PaintInfo pi )
		{
			PointF[] aPt = GetPolygonPoints( m_Rect );
			m_pDevice.m_GraphicsSVG.DrawPolygon( aPt );
		}

		[EditorBrowsableAttribute( EditorBrowsableState.Never )]
		public override void GeneratePaths( PathArray arrPaths, RectangleF rect )
		{
			arrPaths.Prepare( 1 );
			arrPaths[0].AddPolygon( GetPolygonPoints( rect ) );
		}

		[EditorBrowsableAttribute( EditorBrowsableState.Never )]
		public override PointF GetIntersectPoint( PointF pt, GraphicsPath path, Geometry.GRectangle rect )
		{
			// Intersections are found by ConcaveIntersect against the generated path rather than
			// by a rectangle test.
			return ConcaveIntersect( pt, path, rect, false );
		}
	}
}
