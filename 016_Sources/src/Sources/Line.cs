/*
 * Draws a line segment on the device in whatever mode it is set to: GDI, SVG or image map. The
 * parameterless Render uses the v1 and v2 fields and is the only overload that adds image-map
 * shapes; the overloads that take endpoints do nothing in IMAP mode. RenderShadow draws the v1–v2
 * segment, using the shadow pen in GDI mode and the shadow colour of the active fill style
 * otherwise.
 */
using Xceed.Chart.Geometry;
using Xceed.Chart.GraphicsCore;

namespace Xceed.Chart.Graphics2D.Shapes
{
  [System.ComponentModel.EditorBrowsableAttribute( System.ComponentModel.EditorBrowsableState.Never )]
  public class Line : BasePrimitive
  {
    public System.Drawing.PointF v1;
    public System.Drawing.PointF v2;
    
    public Line( GraphicsDeviceGDI device )
      : base( device )
    { }
    
    public override void Render()
    {
      switch( m_pDevice.m_nRenderMode )
      {
        case Xceed.Chart.GraphicsCore.DeviceRenderMode.GDI:
          // Nothing is drawn when pen slot 0 is not valid.
          if( m_pDevice.m_ActivePen.IsValid( 0 ) == false )
            return;

          m_pDevice.m_Graphics.DrawLine( m_pDevice.m_ActivePen.PrimaryPen, v1, v2 );
          break;

        case Xceed.Chart.GraphicsCore.DeviceRenderMode.SVG:
          // In SVG mode stroke slot 0 must be valid, and ApplyStyle must run before DrawLine so
          // that the line uses the current stroke.
          if( m_pDevice.m_ActiveStrokeStyleSVG.m_arrStrokeStyleValid[0] == false )
            return;

          m_pDevice.m_ActiveStyleCollection.ApplyStyle();
          m_pDevice.m_GraphicsSVG.DrawLine( v1, v2 );
          break;

        case Xceed.Chart.GraphicsCore.DeviceRenderMode.IMAP:
          // Image-map mode checks no pen; it only registers the segment as a hit-test shape.
          m_pDevice.m_ImageMapGDI.AddShape( new Geometry.GLine(v1, v2) );
          break;
      }
    }
    
    /// <summary>
    /// This overload has no IMAP branch, so in that mode it does nothing.
    /// </summary>
    public void Render( float x1, float y1, float x2, float y2 )
    {
      switch( m_pDevice.m_nRenderMode )
      {
        case Xceed.Chart.GraphicsCore.DeviceRenderMode.GDI:
          if( m_pDevice.m_ActivePen.IsValid( 0 ) == false )
            return;

          m_pDevice.m_Graphics.DrawLine( m_pDevice.m_ActivePen.PrimaryPen, x1, y1, x2, y2 );
          break;

        case Xceed.Chart.GraphicsCore.DeviceRenderMode.SVG:
          if( m_pDevice.m_ActiveStrokeStyleSVG.m_arrStrokeStyleValid[0] == false )
            return;

          m_pDevice.m_ActiveStyleCollection.ApplyStyle();
          m_pDevice.m_GraphicsSVG.DrawLine( x1, y1, x2, y2 );
          break;

      }
    }

    public void Render( System.Drawing.PointF pt1, System.Drawing.PointF pt2 )
    {
      switch( m_pDevice.m_nRenderMode )
      {
        case DeviceRenderMode.GDI:
          if( m_pDevice.m_ActivePen.IsValid( 0 ) == false )
            return;

          m_pDevice.m_Graphics.DrawLine( m_pDevice.m_ActivePen.PrimaryPen, pt1, pt2 );
          break;

        case DeviceRenderMode.SVG:
          if( m_pDevice.m_ActiveStrokeStyleSVG.m_arrStrokeStyleValid[0] == false )
            return;

          m_pDevice.m_ActiveStyleCollection.ApplyStyle();
          m_pDevice.m_GraphicsSVG.DrawLine( pt1, pt2 );
          break;
      }
    }

    public void RenderShadow( LinePropertiesBase lp )
    {
      // A zero pattern or a zero width means an invisible line, so no shadow is drawn.
      if ( lp.m_nPattern == 0 || lp.m_nWidth == 0 )
        return;
      
      if( m_pDevice.m_nRenderMode == DeviceRenderMode.GDI )
      {
        // The shadow pen is calibrated to this segment's endpoints before it draws.
        m_pDevice.m_ActiveShadowPen.Calibrate( v1, v2, lp );
        m_pDevice.m_Graphics.DrawLine( m_pDevice.m_ActiveShadowPen.m_Pen, v1, v2 );
      }
      else
      {
        ShadowBase shadow = m_pDevice.m_ActiveFillStyleSVG.m_Shadow;
        // The new properties take the line width and the shadow colour and overwrite stroke slot 0
        // of the active SVG stroke style. That slot keeps the shadow setting after this call.
        LinePropertiesBase properties = new LinePropertiesBase(lp.m_nWidth, shadow.m_Color, 65535, 1);
        m_pDevice.m_ActiveStrokeStyleSVG.SetLineProperties(properties, 0);
        m_pDevice.m_ActiveStyleCollection.ApplyStyle();
        m_pDevice.m_GraphicsSVG.DrawLine(v1, v2);
      }
    }
  }
}
