/*
 * Draws a sector of the ellipse bounded by the rectangle, defined by a start angle and a sweep
 * angle, both zero until SetAngles is called. GDI fill, GDI outline, SVG output and path
 * generation all use the same pair of angles.
 */
using Xceed.Chart.Geometry;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Xceed.Chart.Graphics2D.Shapes
{
  [System.ComponentModel.EditorBrowsableAttribute( System.ComponentModel.EditorBrowsableState.Never )]
  public class Pie : AsymmetricShape
  {
    private float m_fStartAngle;
    private float m_fSweepAngle;
    
    public Pie( GraphicsDeviceGDI device ) : base( device )
    { 
      m_fStartAngle = 0;
      m_fSweepAngle = 0;
    }
    
    protected internal override void RenderFilling( ref PaintInfo pi )
    { 
      m_pDevice.m_Graphics.FillPie(
        pi.PaintBrush,
        m_Rect.X, m_Rect.Y, m_Rect.Width, m_Rect.Height,
        m_fStartAngle, m_fSweepAngle );
    }
    
    protected internal override void RenderLines()
    {  
      m_pDevice.m_Graphics.DrawPie(
        m_pDevice.m_ActivePen.PrimaryPen,
        m_Rect,
        m_fStartAngle, m_fSweepAngle );
    }
    
    protected internal override void RenderFillingSVG( ref PaintInfo pi )
    {
      m_pDevice.m_GraphicsSVG.DrawPie(
        m_Rect,
        m_fStartAngle, m_fSweepAngle );
    }

    public override void GeneratePaths( PathArray arrPaths, RectangleF rect )
    {
      arrPaths.Prepare( 1 );
      arrPaths[0].AddPie( rect.X, rect.Y, rect.Width, rect.Height, m_fStartAngle, m_fSweepAngle );
    }

    /// <summary>
    /// Turns a begin/end pair into the start and sweep form that GDI+ pie calls take, in degrees.
    /// Example: SetAngles(30, 120) gives start 30 and sweep 90; an end smaller than the begin gives
    /// a negative sweep.
    /// </summary>
    public void SetAngles( float fBegin, float fEnd )
    {
      m_fStartAngle = fBegin;
      m_fSweepAngle = fEnd - fBegin;
    }
  }
}
