/*
 * Draws a diamond through GDI or SVG. Filling and outline both take their polygon from
 * GetPolygonPoints for m_Rect. GeneratePaths builds a closed four-vertex path for any given
 * rectangle, and intersection queries go to the convex-shape helper.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using System.ComponentModel;
using Xceed.Chart.Geometry;

namespace Xceed.Chart.Graphics2D.Shapes
{
    /// <summary>
    /// Diamond CTBaseShape Class
    /// </summary>
    [EditorBrowsable( EditorBrowsableState.Never )]
  public class Diamond : RotatableShape
  {
    public Diamond( GraphicsDeviceGDI device ): base( device )
    { }

    /// <summary>
    /// RenderLines and RenderFillingSVG call GetPolygonPoints with the same m_Rect, so the fill and
    /// the outline are built from the same input rectangle.
    /// </summary>
    protected internal override void RenderFilling( ref PaintInfo pi )
    {
      // Add points
      System.Drawing.PointF[] pts_ = GetPolygonPoints( m_Rect );
      // Draw polygon
      m_pDevice.m_Graphics.FillPolygon( pi.PaintBrush, pts_ );
    }


    protected internal override void RenderLines()
    {
      // Add points
      System.Drawing.PointF[] pts_ = GetPolygonPoints( m_Rect );
      // Draw polygon
      m_pDevice.m_Graphics.DrawPolygon( m_pDevice.m_ActivePen.PrimaryPen, pts_ );
    }

    protected internal override void RenderFillingSVG( ref PaintInfo pi )
    {
      // Add points
      System.Drawing.PointF[] pts_ = GetPolygonPoints( m_Rect );
      // Draw polygon
      m_pDevice.m_GraphicsSVG.DrawPolygon( pts_ );
    }

    public override void GeneratePaths( PathArray arrPaths, RectangleF rect )
    {
    	float	fMidX = rect.X + rect.Width / 2,
                fMidY = rect.Y + rect.Height / 2;
      	arrPaths.Prepare( 1 );
      	GraphicsPath path = arrPaths[ 0 ];
      	// GraphicsPath joins consecutive AddLine calls into one figure, so these two segments give
      	// the vertices top, right, bottom and left. For rect (0,0,10,20) the vertices are (5,0),
      	// (10,10), (5,20) and (0,10), and CloseAllFigures adds the last edge back to (5,0).
      	path.AddLine( fMidX, rect.Top, rect.Right, fMidY );
      	path.AddLine( fMidX, rect.Bottom, rect.Left, fMidY );
      	path.CloseAllFigures();
    }

    public override PointF GetIntersectPoint( PointF pt, GraphicsPath path, GRectangle rect )
    {
      return ConvexIntersect( pt, path, rect, false );
    }
  }
}
