/*
 * Draws a downward-pointing triangle, with its base along the top edge and its apex at the bottom
 * centre. Fill, outline and SVG each build the same three points from m_Rect, while GeneratePaths
 * builds them from its rect argument. Example: a rect at (0,0) of size 40×30 gives (40,0), (0,0)
 * and (20,30).
 */
using Xceed.Chart.Geometry;

namespace Xceed.Chart.Graphics2D.Shapes
{
  [System.ComponentModel.EditorBrowsableAttribute( System.ComponentModel.EditorBrowsableState.Never )]
  public class InvertedTriangle : AsymmetricShape
  {
    public InvertedTriangle( GraphicsDeviceGDI device )
      :base( device )
    {
    }
    
    protected internal override void RenderFilling( ref PaintInfo pi )
    {
      System.Drawing.PointF[] pts = new System.Drawing.PointF[3];
      
      pts[0].X = m_Rect.Right;
      pts[0].Y = m_Rect.Top;
      
      pts[1].X = m_Rect.Left; 
      pts[1].Y = m_Rect.Top;
      
      // The apex sits at the horizontal midpoint of the bottom edge.
      pts[2].X = m_Rect.Left + m_Rect.Width / 2.0f;
      pts[2].Y = m_Rect.Bottom;
      
      m_pDevice.m_Graphics.FillPolygon( pi.PaintBrush, pts );
    }
    
    protected internal override void RenderLines()
    {
      System.Drawing.PointF[] pts = new System.Drawing.PointF[3];
      
      pts[0].X = m_Rect.Right;
      pts[0].Y = m_Rect.Top;
      
      pts[1].X = m_Rect.Left; 
      pts[1].Y = m_Rect.Top;
      
      pts[2].X = m_Rect.Left + m_Rect.Width / 2.0f;
      pts[2].Y = m_Rect.Bottom;
      
      m_pDevice.m_Graphics.DrawPolygon( m_pDevice.m_ActivePen.PrimaryPen, pts );
    }

    protected internal override void RenderFillingSVG( ref PaintInfo pi )
    {
      System.Drawing.PointF[] pts = new System.Drawing.PointF[3];

      pts[0].X = m_Rect.Right;
      pts[0].Y = m_Rect.Top;

      pts[1].X = m_Rect.Left;
      pts[1].Y = m_Rect.Top;

      pts[2].X = m_Rect.Left + m_Rect.Width / 2.0f;
      pts[2].Y = m_Rect.Bottom;

      m_pDevice.m_GraphicsSVG.DrawPolygon( pts );
    }

    public override void GeneratePaths( PathArray arrPaths, System.Drawing.RectangleF rect )
    {
      arrPaths.Prepare( 1 );
      System.Drawing.Drawing2D.GraphicsPath path = arrPaths[0];

      // Only two edges are added here; CloseAllFigures adds the third edge, from the apex back to
      // the top-left corner.
      path.AddLine( rect.Left, rect.Top, rect.Right, rect.Top );
      path.AddLine( rect.Right, rect.Top, rect.X + rect.Width / 2.0f, rect.Bottom );
      path.CloseAllFigures();
    }
  }
}
