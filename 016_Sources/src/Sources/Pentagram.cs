/*
 * Draws a five-pointed star inscribed in a rectangle. GetNGramInfo sets five points, a start angle
 * of −π/2 and inner radii proportional to the width and height. The base class's CreateNGramPath
 * turns these into the path used for fill, outline, SVG output and hit-testing. Intersections use
 * ConcaveIntersect.
 */
using Xceed.Chart.Geometry;

namespace Xceed.Chart.Graphics2D.Shapes
{
  [System.ComponentModel.EditorBrowsableAttribute( System.ComponentModel.EditorBrowsableState.Never )]
  public class Pentagram : BaseNGram
  {
    public Pentagram( GraphicsDeviceGDI device )
      : base( device )
    {
    }

    protected internal override void RenderFilling( ref PaintInfo pi )
    {
      GramInfo info = GetNGramInfo( m_Rect.Width, m_Rect.Height );
      // A new path is built for each draw and disposed right after it.
      using( System.Drawing.Drawing2D.GraphicsPath gp = new System.Drawing.Drawing2D.GraphicsPath() )
      {
        CreateNGramPath( gp, ref m_Rect, ref info );
        m_pDevice.m_Graphics.FillPath( pi.PaintBrush, gp );
      }
    }

    protected internal override void RenderLines()
    {
      GramInfo info = GetNGramInfo( m_Rect.Width, m_Rect.Height );
      using( System.Drawing.Drawing2D.GraphicsPath gp = new System.Drawing.Drawing2D.GraphicsPath() )
      {
        CreateNGramPath( gp, ref m_Rect, ref info );
        m_pDevice.m_Graphics.DrawPath( m_pDevice.m_ActivePen.PrimaryPen, gp );
      }
    }

    protected internal override void RenderFillingSVG( ref PaintInfo pi )
    {
      GramInfo info = GetNGramInfo( m_Rect.Width, m_Rect.Height );
      using( System.Drawing.Drawing2D.GraphicsPath gp = new System.Drawing.Drawing2D.GraphicsPath() )
      {
        CreateNGramPath( gp, ref m_Rect, ref info );
        m_pDevice.m_GraphicsSVG.DrawPath( gp );
      }
    }

    public override void GeneratePaths( PathArray arrPaths, System.Drawing.RectangleF rect )
    {
      GramInfo info = GetNGramInfo( rect.Width, rect.Height );
      arrPaths.Prepare( 1 );
      CreateNGramPath( arrPaths[0], ref rect, ref info );
    }

    public override System.Drawing.PointF GetIntersectPoint( System.Drawing.PointF pt, System.Drawing.Drawing2D.GraphicsPath path, GRectangle rect )
    {
      return ConcaveIntersect( pt, path, rect, false );
    }

    private GramInfo GetNGramInfo( float fWidth, float fHeight )
    {
      // The inner radii scale with each dimension on its own; for example, a width of 100 gives an
      // inner X radius of about 19.1.
      const float wk = 0.190987f;
      float hwk = wk * fWidth;
      float hhk = wk * fHeight;

      GramInfo gi = new GramInfo();
      gi.nEdgeCount = 5;
      gi.fStartAngle = -System.Convert.ToSingle( System.Math.PI / 2.0 );
      gi.fInnerRX = hwk;
      gi.fInnerRY = hhk;
      return gi;
    }
  }
}
