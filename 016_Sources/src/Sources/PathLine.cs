/*
 * Strokes GDI paths and polylines with the active pen, and draws their shadows with the device's
 * shadow pen. When the shadow pen needs a gradient brush, the shape is split into segments and the
 * pen is recalibrated before each one is drawn. Otherwise the pen is calibrated once with zero
 * points and the whole shape is drawn in a single call.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using Xceed.Chart.Geometry;
using Xceed.Chart.GraphicsCore;

namespace Xceed.Chart.Graphics2D.Shapes
{
  [System.ComponentModel.EditorBrowsableAttribute( System.ComponentModel.EditorBrowsableState.Never )]
  public class PathLine : BasePrimitive
  {
    public PathLine( GraphicsDeviceGDI device )
      : base( device )
    { }
    
    public void Render( GraphicsPath path )
    {
      if( m_pDevice.m_ActivePen.IsValid( 0 ) == false )
        return;

      m_pDevice.m_Graphics.DrawPath( m_pDevice.m_ActivePen.PrimaryPen, path );
    }
    
    public void RenderShadow( GraphicsPath pathOriginal, LinePropertiesBase lp )
    {
      // A zero width or pattern, or a path with no points, draws no shadow.
      if( lp.m_nWidth == 0 || lp.m_nPattern == 0 || pathOriginal.PointCount == 0 )
        return;
      
      Graphics graph = m_pDevice.m_Graphics;
      ActiveShadowPen shadowPen = m_pDevice.m_ActiveShadowPen;
      
      if( shadowPen.m_bNeedGradientBrush == false )
      {
        shadowPen.Calibrate( new PointF( 0, 0 ), new PointF( 0, 0 ), lp );
        graph.DrawPath( shadowPen.m_Pen, pathOriginal );
      }
      else
      {
        // The path is cloned so that flattening its curves into line segments leaves the caller's
        // path unchanged; the clone is disposed at the end.
        GraphicsPath path = (GraphicsPath)pathOriginal.Clone();
        path.Flatten();
        
        PointF[] points = path.PathPoints;
        int count = path.PointCount;
        
        // Each point is joined to the one before it, so n points give n−1 segments; for example, 4
        // points give 3 lines.
        PointF pt1 = points[ 0 ];
        
        for( int i = 1; i < count; i++ )
        {
          PointF pt2 = points[i];
          shadowPen.Calibrate( pt1, pt2, lp );
          graph.DrawLine( shadowPen.m_Pen, pt1, pt2 );
          pt1 = pt2;
        }
        
        path.Dispose(); 
      }
    }
    
    public void Render( PointF[] points )
    {
      if( m_pDevice.m_ActivePen.IsValid( 0 ) == false )
        return;

      // Round joins are set on the shared primary pen and stay set after this call.
      m_pDevice.m_ActivePen.PrimaryPen.LineJoin = LineJoin.Round;
      m_pDevice.m_Graphics.DrawLines( m_pDevice.m_ActivePen.PrimaryPen, points );
    }
    
    public void RenderShadow( PointF[] points, LinePropertiesBase lp )
    {
      if( lp.m_nWidth == 0 || lp.m_nPattern == 0 )
        return;
      
      Graphics graph = m_pDevice.m_Graphics;
      ActiveShadowPen shadowPen = m_pDevice.m_ActiveShadowPen;
      
      if( shadowPen.m_bNeedGradientBrush == false )
      {
        shadowPen.Calibrate( new PointF( 0, 0 ), new PointF( 0, 0 ), lp );
        shadowPen.m_Pen.LineJoin = LineJoin.Round;
        graph.DrawLines( shadowPen.m_Pen, points );
      }
      else
      {
        // The gradient branch draws segment by segment, just as the path version does, but without
        // flattening, since the input is already points.
        int count = points.GetLength( 0 );
        PointF pt1 = points[0];
        
        for( int i = 1; i < count; i++ )
        {
          PointF pt2 = points[i];
          shadowPen.Calibrate( pt1, pt2, lp );
          graph.DrawLine( shadowPen.m_Pen, pt1, pt2 );
          pt1 = pt2;
        }
      }
    }
  }
}
