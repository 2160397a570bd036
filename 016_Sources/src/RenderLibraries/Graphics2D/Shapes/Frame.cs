/*
 * Renders a rectangular frame as nested layers drawn from the outside in: an optional outer bevel,
 * an optional spacing band, an optional inner bevel and a border, all set by m_FrameProperties.
 * Render runs the base rendering first, then picks the GDI or SVG routine from the device render
 * mode. It skips both routines when the rectangle has no area. Each layer takes its width from
 * ClampSizeToRect on the remaining bounds, and every layer except the border then shrinks those
 * bounds by that width so the next layer sits inside it. The SVG routines have the same geometry
 * but must apply the active style after each change of line properties.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using System.ComponentModel;
using Xceed.Chart.Utilities;
using Xceed.Chart.GraphicsCore;

namespace Xceed.Chart.Graphics2D.Shapes
{
  /// <summary>
  /// Frame CTBaseShape Class
  /// </summary>
  [EditorBrowsable( EditorBrowsableState.Never )]
  public class FrameRectangle : ChartRectangle
  {
    /// <summary>
    /// Both render routines read this without a null check whenever the rectangle is non-empty, so
    /// it has to be assigned before Render.
    /// </summary>
    public StandardFrameBase m_FrameProperties;

    public FrameRectangle( GraphicsDeviceGDI device ): base( device )
    { }

    public override void Render()
    {
      base.Render();

      if( m_Rect.Width <= 0 || m_Rect.Height <= 0 )
        return;

      // Render modes other than GDI and SVG draw no frame.
      switch( m_pDevice.m_nRenderMode ) {
      case DeviceRenderMode.UseGDI:
        RenderGDI();
        break;

      case DeviceRenderMode.UseSVG:
        RenderSVG();
        break;
      }
    }



    internal void RenderGDI()
    {
      RectangleF rcBounds = m_Rect;

      Color ColorLight = new Color();
      Color ColorDark = new Color();

      int nWidth;

      // outer bevel
      if( m_FrameProperties.m_nOuterStyle != FrameBevelStyle.NoBevel ) {
        // The width returned by ClampSizeToRect, not the configured one, is used both for drawing
        // and for shrinking the bounds.
        nWidth = CommonFunctions.ClampSizeToRect( m_FrameProperties.m_nBevelWidth, ref rcBounds );
        m_FrameProperties.GetColorsFromOuterStyle( ref ColorDark, ref ColorLight );
        RenderBevel( ref rcBounds, nWidth, ref ColorLight, ref ColorDark );
        // Shrinking by the drawn width on every side makes the next layer start just inside this
        // one. Reordering these blocks changes which layer is outermost.
        rcBounds.Inflate( -nWidth, -nWidth );
      }

      // space
      if( m_FrameProperties.m_nBevelDistance != 0 ) {
        nWidth = CommonFunctions.ClampSizeToRect( m_FrameProperties.m_nBevelDistance, ref rcBounds );
        // The spacing band is drawn as a rectangle outline in the spacing colour, with a pen as
        // wide as the band.
        m_pDevice.ActivateLineProperties(
            m_FrameProperties.m_BevelDistanceColor,
            nWidth,
            65535, 1, 0 );
        RenderFrameSize( rcBounds, nWidth );
        rcBounds.Inflate( -nWidth, -nWidth );
      }

      // inner bevel
      if( m_FrameProperties.m_nInnerStyle != FrameBevelStyle.NoBevel ) {
        nWidth = CommonFunctions.ClampSizeToRect( m_FrameProperties.m_nBevelWidth, ref rcBounds );
        m_FrameProperties.GetColorsFromInnerStyle( ref ColorDark, ref ColorLight );
        RenderBevel( ref rcBounds, nWidth, ref ColorLight, ref ColorDark );
        rcBounds.Inflate( -nWidth, -nWidth );
      }

      // Frame thickness
      if( m_FrameProperties.m_Border.m_nWidth != 0 ) {
        nWidth = CommonFunctions.ClampSizeToRect( m_FrameProperties.m_Border.m_nWidth, ref rcBounds );
        m_pDevice.ActivateLineProperties( m_FrameProperties.m_Border, 0 );
        // The border is the innermost layer, so the bounds are not shrunk afterwards.
        RenderFrameSize( rcBounds, nWidth );
      }
    }

    /// <summary>
    /// Draws nSize one-pixel lines per edge, each one pixel further inside than the last. The light
    /// colour goes on the left and top edges and the dark colour on the bottom and right edges. For
    /// nSize=2 the left edge gets lines at x=Left and x=Left+1.
    /// </summary>
    internal void RenderBevel( ref RectangleF rcBounds, int nSize,
        ref Color ColorLight, ref Color ColorDark )
    {
      // ptTop is the corner shared by two edges: the left line runs up from the bottom-left and
      // the top line runs left from the top-right. After each pass all three points step one pixel
      // diagonally inward.
      PointF ptLeft = new PointF( rcBounds.Left, rcBounds.Bottom );
      PointF ptTop = new PointF( rcBounds.Left, rcBounds.Top );
      PointF ptRight = new PointF( rcBounds.Right, rcBounds.Top );
      Pen pen = new Pen( ColorLight, 1 );
      int n;
      for( n = 0; n < nSize; ++n ) {
        m_pDevice.m_Graphics.DrawLine( pen, ptLeft, ptTop );
        m_pDevice.m_Graphics.DrawLine( pen, ptRight, ptTop );
        ptLeft = new PointF( ptLeft.X + 1, ptLeft.Y - 1 );
        ptTop = new PointF( ptTop.X + 1, ptTop.Y + 1 );
        ptRight = new PointF( ptRight.X - 1, ptRight.Y + 1 );
      }
      pen.Dispose();

      ptLeft = new PointF( rcBounds.Left, rcBounds.Bottom );
      // In the dark pass ptTop is the bottom-right corner shared by the bottom and right edges.
      // The right edge starts at Top+1.
      ptTop = new PointF( rcBounds.Right, rcBounds.Bottom );
      ptRight = new PointF( rcBounds.Right, rcBounds.Top + 1 );
      pen = new Pen( ColorDark, 1 );
      for( n = 0; n < nSize; ++n ) {
        m_pDevice.m_Graphics.DrawLine( pen, ptLeft, ptTop );
        m_pDevice.m_Graphics.DrawLine( pen, ptRight, ptTop );
        ptLeft = new PointF( ptLeft.X + 1, ptLeft.Y - 1 );
        ptTop = new PointF( ptTop.X - 1, ptTop.Y - 1 );
        ptRight = new PointF( ptRight.X - 1, ptRight.Y + 1 );
      }
      pen.Dispose();
    }

    internal void RenderFrameSize( RectangleF rcBounds, int nWidth )
    {
      // GDI+ centres a pen on the line, so the rectangle shrinks by half the width (integer
      // division), and even widths add one pixel to its size. nWidth=4 shrinks it by 2 and adds 1;
      // nWidth=3 shrinks it by 1 and adds 0.
      float AdjOuterPenSize = -( nWidth / 2 );
      float AdjInnerPenSize = 1 - ( nWidth % 2 );

      rcBounds.Inflate( AdjOuterPenSize, AdjOuterPenSize );
      // Nothing is drawn unless the active pen is valid at index 0.
      if( m_pDevice.m_ActivePen.IsValid( 0 ) )
        m_pDevice.m_Graphics.DrawRectangle( m_pDevice.m_ActivePen.PrimaryPen,
            rcBounds.Left,
            rcBounds.Top,
            rcBounds.Width + AdjInnerPenSize,
            rcBounds.Height + AdjInnerPenSize );
    }

    internal void RenderSVG()
    {
      RectangleF rcBounds = m_Rect;

      Color ColorLight = new Color();
      Color ColorDark = new Color();

      int nWidth;

      // SVG output applies styles explicitly. This first call applies whatever style is active
      // before any layer changes it.
      m_pDevice.m_ActiveStyleCollection.ApplyStyle();

      // outer bevel
      if( m_FrameProperties.m_nOuterStyle != FrameBevelStyle.NoBevel ) {
        nWidth = CommonFunctions.ClampSizeToRect( m_FrameProperties.m_nBevelWidth, ref rcBounds );
        m_FrameProperties.GetColorsFromOuterStyle( ref ColorDark, ref ColorLight );
        RenderBevelSVG( ref rcBounds, nWidth, ref ColorLight, ref ColorDark );
        rcBounds.Inflate( -nWidth, -nWidth );
      }

      // space
      if( m_FrameProperties.m_nBevelDistance != 0 ) {
        nWidth = CommonFunctions.ClampSizeToRect( m_FrameProperties.m_nBevelDistance, ref rcBounds );
        // The spacing colour and band width are wrapped in line properties, and ApplyStyle must
        // follow the activation before drawing.
        LinePropertiesBase lineProps_ = new LinePropertiesBase( nWidth, m_FrameProperties.m_BevelDistanceColor );
        m_pDevice.ActivateLineProperties(
            lineProps_,
            0 );
        m_pDevice.m_ActiveStyleCollection.ApplyStyle();
        RenderFrameSizeSVG( rcBounds, nWidth );
        rcBounds.Inflate( -nWidth, -nWidth );
      }

      // inner bevel
      if( m_FrameProperties.m_nInnerStyle != FrameBevelStyle.NoBevel ) {
        nWidth = CommonFunctions.ClampSizeToRect( m_FrameProperties.m_nBevelWidth, ref rcBounds );
        m_FrameProperties.GetColorsFromInnerStyle( ref ColorDark, ref ColorLight );
        RenderBevelSVG( ref rcBounds, nWidth, ref ColorLight, ref ColorDark );
        rcBounds.Inflate( -nWidth, -nWidth );
      }

      // Frame thickness
      if( m_FrameProperties.m_Border.m_nWidth != 0 ) {
        nWidth = CommonFunctions.ClampSizeToRect( m_FrameProperties.m_Border.m_nWidth, ref rcBounds );
        m_pDevice.ActivateLineProperties( m_FrameProperties.m_Border, 0 );
        m_pDevice.m_ActiveStyleCollection.ApplyStyle();
        RenderFrameSizeSVG( rcBounds, nWidth );
      }
    }

    /// <summary>
    /// Same geometry as RenderBevel. Instead of pens, it activates one-pixel line properties in the
    /// light colour and then the dark colour, applying the style before each loop.
    /// </summary>
    internal void RenderBevelSVG( ref RectangleF rcBounds, int nSize,
        ref Color ColorLight, ref Color ColorDark )
    {
      PointF ptLeft = new PointF( rcBounds.Left, rcBounds.Bottom );
      PointF ptTop = new PointF( rcBounds.Left, rcBounds.Top );
      PointF ptRight = new PointF( rcBounds.Right, rcBounds.Top );
      LinePropertiesBase lineProps_ = new LinePropertiesBase( 1, ColorLight );
      m_pDevice.ActivateLineProperties( lineProps_, 0 );
      m_pDevice.m_ActiveStyleCollection.ApplyStyle();
      int n;
      for( n = 0; n < nSize; ++n ) {
        m_pDevice.m_GraphicsSVG.DrawLine( ptLeft, ptTop );
        m_pDevice.m_GraphicsSVG.DrawLine( ptRight, ptTop );
        ptLeft = new PointF( ptLeft.X + 1, ptLeft.Y - 1 );
        ptTop = new PointF( ptTop.X + 1, ptTop.Y + 1 );
        ptRight = new PointF( ptRight.X - 1, ptRight.Y + 1 );
      }

      ptLeft = new PointF( rcBounds.Left, rcBounds.Bottom );
      ptTop = new PointF( rcBounds.Right, rcBounds.Bottom );
      ptRight = new PointF( rcBounds.Right, rcBounds.Top + 1 );
      lineProps_ = new LinePropertiesBase( 1, ColorDark );
      m_pDevice.ActivateLineProperties( lineProps_, 0 );
      m_pDevice.m_ActiveStyleCollection.ApplyStyle();
      for( n = 0; n < nSize; ++n ) {
        m_pDevice.m_GraphicsSVG.DrawLine( ptLeft, ptTop );
        m_pDevice.m_GraphicsSVG.DrawLine( ptRight, ptTop );
        ptLeft = new PointF( ptLeft.X + 1, ptLeft.Y - 1 );
        ptTop = new PointF( ptTop.X - 1, ptTop.Y - 1 );
        ptRight = new PointF( ptRight.X - 1, ptRight.Y + 1 );
      }
    }

    /// <summary>
    /// Same shrink-and-adjust arithmetic as RenderFrameSize. Here drawing depends on the first SVG
    /// stroke-style slot being valid.
    /// </summary>
    internal void RenderFrameSizeSVG( RectangleF rcBounds, int nWidth )
    {
      float AdjOuterPenSize = -( nWidth / 2 );
      float AdjInnerPenSize = 1 - ( nWidth % 2 );

      rcBounds.Inflate( AdjOuterPenSize, AdjOuterPenSize );
      if( m_pDevice.m_ActiveStrokeStyleSVG.m_arrStrokeStyleValid[ 0 ] )
        m_pDevice.m_GraphicsSVG.DrawRectangle(
            rcBounds.Left,
            rcBounds.Top,
            rcBounds.Width + AdjInnerPenSize,
            rcBounds.Height + AdjInnerPenSize );
    }
  }
}
