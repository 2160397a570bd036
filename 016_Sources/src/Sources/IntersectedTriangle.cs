/*
 * Draws the slice of an isosceles triangle inscribed in m_Rect that lies between two horizontal
 * lines. Without m_bInverted the apex is at the top centre and the base along the bottom; when
 * inverted, the apex is at the bottom. GeneratePolygonPoints computes the four corners of that
 * trapezoid on each call. The GDI, SVG and path methods all use it, so every output gets the same
 * shape.
 */
using System;
using Xceed.Chart.Geometry;

namespace Xceed.Chart.Graphics2D.Shapes
{
  [System.ComponentModel.EditorBrowsableAttribute( System.ComponentModel.EditorBrowsableState.Never )]
  public class IntersectedTriangle : AsymmetricShape
  {
    /// <summary>
    /// These are two Y coordinates, accepted in either order; GeneratePolygonPoints sorts them and
    /// clamps them to the rectangle.
    /// </summary>
    public float m_fIntersectCoord1;
    public float m_fIntersectCoord2;
    public bool m_bInverted;

    public IntersectedTriangle( GraphicsDeviceGDI device )
      : base( device )
    {
    }

    protected internal override void RenderFilling( ref PaintInfo pi )
    {
      System.Drawing.PointF[] points = GeneratePolygonPoints();

      m_pDevice.m_Graphics.FillPolygon( pi.PaintBrush, points );
    }

    protected internal override void RenderLines()
    {
      System.Drawing.PointF[] points = GeneratePolygonPoints();

      m_pDevice.m_Graphics.DrawPolygon( m_pDevice.m_ActivePen.PrimaryPen, points );
    }

    protected internal override void RenderFillingSVG( ref PaintInfo pi )
    {
      System.Drawing.PointF[] points = GeneratePolygonPoints();

      m_pDevice.m_GraphicsSVG.DrawPolygon( points );
    }

    public override void GeneratePaths( PathArray arrPaths, System.Drawing.RectangleF rect )
    {
      arrPaths.Prepare( 1 );

      System.Drawing.PointF[] points = GeneratePolygonPoints();
      arrPaths[0].AddPolygon( points );
    }

    private struct IntersectInfo
    {
      // intersection lines on Y axis (coordinates)
      internal float fHiY;
      internal float fLoY;

      // radii at given ordinates fHiY, fLoY
      internal float fRadiusH;
      internal float fRadiusL;
    }

    System.Drawing.PointF[] GeneratePolygonPoints()
    {
      IntersectInfo info = new IntersectInfo();

      float fTrapTop = m_Rect.Top;
      float fTrapBottom = m_Rect.Bottom;

      float fIntrsHi, fIntrsLo;
      // Despite the names, fHiY ends up as the upper line (smaller Y) and fLoY as the lower line,
      // both limited to [Top, Bottom]. Example: with top 0, bottom 100 and coordinates 120 and 30,
      // fHiY is 30 and fLoY is 100.
      fIntrsHi = Math.Max( m_fIntersectCoord1, m_fIntersectCoord2 );
      fIntrsLo = Math.Min( m_fIntersectCoord1, m_fIntersectCoord2 );

      // If both lines lie above the top, or both below the bottom, the two Y values collapse to
      // the same edge and the slice has zero height.
      if( fIntrsHi < fTrapTop ) fIntrsHi = fTrapTop;
      if( fIntrsLo > fTrapBottom ) fIntrsLo = fTrapBottom;

      info.fHiY = Math.Max( fIntrsLo, fTrapTop );
      info.fLoY = Math.Min( fIntrsHi, fTrapBottom );

      // A zero height would divide by zero in k, so a full-width radius is put on one side
      // instead.
      if( m_Rect.Height == 0.0f )
      {
        if( m_bInverted )
        {
          info.fRadiusH = m_Rect.Width;
          info.fRadiusL = 0;
        }
        else
        {
          info.fRadiusH = 0;
          info.fRadiusL = m_Rect.Width;
        }
      }
      else
      {
        // k is radius factor, say tan( wedge )
        float k = m_Rect.Width / ( m_Rect.Height * 2 );
        if( m_bInverted )
        {
          info.fRadiusH = k * ( fTrapBottom - info.fHiY );
          info.fRadiusL = k * ( fTrapBottom - info.fLoY );
        }
        else
        {
          info.fRadiusH = k * ( info.fHiY - fTrapTop );
          info.fRadiusL = k * ( info.fLoY - fTrapTop );
        }
      }

      // axis coordinate
      float axisCrd = m_Rect.X + m_Rect.Width / 2;

      // points to link
      System.Drawing.PointF[] ptsTraps = new System.Drawing.PointF[4];

      // The points run upper-left, upper-right, lower-right, lower-left, which makes a closed
      // quadrilateral.
      ptsTraps[0].X = axisCrd - info.fRadiusH;
      ptsTraps[0].Y = info.fHiY;
      ptsTraps[1].X = axisCrd + info.fRadiusH;
      ptsTraps[1].Y = info.fHiY;
      ptsTraps[2].X = axisCrd + info.fRadiusL;
      ptsTraps[2].Y = info.fLoY;
      ptsTraps[3].X = axisCrd - info.fRadiusL;
      ptsTraps[3].Y = info.fLoY;

      return ptsTraps;
    }
  }
}
