/*
 * Draws a ring segment: an arc of the ellipse bounded by the rectangle, followed by an inner arc
 * traced backwards, closed into one figure. SetAngles sets start and sweep in degrees, and the
 * inner radius fields set how far the inner ellipse is inset. GetPath builds the figure for every
 * render and path method.
 */
using Xceed.Chart.Geometry;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Xceed.Chart.Graphics2D.Shapes
{
  [System.ComponentModel.EditorBrowsableAttribute( System.ComponentModel.EditorBrowsableState.Never )]
  public class RingSegment : AsymmetricShape
  {
    private float m_fStartAngle;
    private float m_fSweepAngle;
    public float m_fInnerRadiusX;
    public float m_fInnerRadiusY;
    
    public RingSegment( GraphicsDeviceGDI device )
    :base( device )
    { 
      m_fStartAngle = 0;
      m_fSweepAngle = 0;
      
      m_fInnerRadiusX = 0;
      m_fInnerRadiusY = 0;
    }
    
    protected internal override void RenderFilling( ref PaintInfo pi )
    {
      using( System.Drawing.Drawing2D.GraphicsPath gp = new System.Drawing.Drawing2D.GraphicsPath() )
      {
        GetPath( gp, m_Rect );
        m_pDevice.m_Graphics.FillPath( pi.PaintBrush, gp );
      }
    }

    protected internal override void RenderLines()
    {
      using( System.Drawing.Drawing2D.GraphicsPath gp = new System.Drawing.Drawing2D.GraphicsPath() )
      {
        GetPath( gp, m_Rect );
        m_pDevice.m_Graphics.DrawPath( m_pDevice.m_ActivePen.PrimaryPen, gp );
      }
    }
    
    protected internal override void RenderFillingSVG( ref PaintInfo pi )
    {
      using( System.Drawing.Drawing2D.GraphicsPath gp = new System.Drawing.Drawing2D.GraphicsPath() )
      {
        GetPath( gp, m_Rect );
        m_pDevice.m_GraphicsSVG.DrawPath( gp );
      }
    }
    
    public override void GeneratePaths( PathArray arrPaths, System.Drawing.RectangleF rect )
    {
      arrPaths.Prepare( 1 );
      // A zero-size rect leaves the prepared path empty.
      if( rect.Width == 0 || rect.Height == 0 )
        return;

      GetPath( arrPaths[ 0 ], rect );
    }

    void GetPath( System.Drawing.Drawing2D.GraphicsPath path, RectangleF rect )
    {
      // Each side is inset by twice the radius field. Example: a rect at (0,0) of size 100×80 with
      // radii 10 and 5 gives an inner ellipse at (20,10) of size 60×60, centred on the outer one
      // at (50,40).
      float fInnerWidth = rect.Width - ( m_fInnerRadiusX * 4 );
      float fInnerHeight = rect.Height - ( m_fInnerRadiusY * 4 );
        
      path.AddArc( rect.X, rect.Y, rect.Width, rect.Height, m_fStartAngle, m_fSweepAngle );
      // If the inner size comes to exactly zero, the figure is closed to the centre point instead,
      // which makes a pie wedge.
      if( fInnerWidth == 0.0f || fInnerHeight == 0.0f )
      {
        System.Drawing.PointF pt = new System.Drawing.PointF( rect.X + rect.Width / 2, rect.Y + rect.Height / 2);
        path.AddLine( pt, pt );
        path.CloseAllFigures();
        return;
      }
      
      float fCenterX   = rect.X + ( 2 * m_fInnerRadiusX );
      float fCenterY   = rect.Y + ( 2 * m_fInnerRadiusY );
      // The inner arc starts where the outer arc ended and sweeps back, so the outline stays
      // continuous. Example: start 30 and sweep 90 give an inner arc from 120 with sweep −90.
      float fStart     = m_fStartAngle + m_fSweepAngle;
      float fReverse   = -m_fSweepAngle;
      
      path.AddArc( fCenterX, fCenterY, fInnerWidth, fInnerHeight, fStart, fReverse );
      path.CloseAllFigures();
    }

    public void SetAngles( float fBegin, float fEnd )
    {
      m_fStartAngle = fBegin;
      m_fSweepAngle = fEnd - fBegin;
    }
  }
}
