/*
 * Draws one edge of an image frame, and only when the frame type is Colonial. Left and right edges
 * become columns one fifth of the edge width wide. The bottom edge becomes bevelled lines, drawn
 * through the device's shared FrameRectangle. Shading is drawn separately, by copying a clipped
 * part of a precomputed shading bitmap onto the GDI graphics. The edge's type and the two corners
 * it joins are set once in the constructor.
 */
using Xceed.Chart.Geometry;
using Xceed.Chart.Graphics2D.Effects;
using Xceed.Chart.GraphicsCore;

namespace Xceed.Chart.Graphics2D.Shapes
{
  [System.ComponentModel.EditorBrowsableAttribute( System.ComponentModel.EditorBrowsableState.Never )]
  public partial class ImageFrameEdge : ImageFrameComponent
  {
    /// <summary>
    /// The constructor sets this to true; nothing in this class reads it.
    /// </summary>
    public bool m_bDrawLightEffect;

    protected ImageFrameCorner m_nearCorner;
    protected ImageFrameCorner m_farCorner;
    protected ImageFrameEdgeType m_nType;

    public ImageFrameEdge( ImageFrameEdgeType nType, ImageFrameCorner nearCorner, ImageFrameCorner farCorner )
    {
      m_nType = nType;
      m_nearCorner = nearCorner;
      m_farCorner = farCorner;
      m_bDrawLightEffect = true;
    }

    public override void Draw( GraphicsDeviceGDI device, ImageFrameBase imageFrameProperties )
    {
      if( imageFrameProperties.m_nType != ImageFrameType.Colonial )
        return;

      switch( m_nType )
      {
        case ImageFrameEdgeType.Left:
        {
          // The column width is a fifth of the edge width, and the column's height loses one
          // column width at each end. Example: a 50×300 rectangle gives a width of 10, a start at
          // (Left+10, Top+10) and a height of 280.
          float fColumnWidth = m_Rect.Width / 5f;
          float fHeight = m_Rect.Height - ( 2f * fColumnWidth );
          DrawColumn( device, new System.Drawing.PointF( m_Rect.Left + fColumnWidth, m_Rect.Top + fColumnWidth ), new System.Drawing.SizeF( fColumnWidth, 0 ), fHeight, 0, imageFrameProperties );
          break;
        }
        case ImageFrameEdgeType.Right:
        {
          float fColumnWidth = m_Rect.Width / 5f;
          float fHeight = m_Rect.Height - ( 2f * fColumnWidth );
          // The right column starts three column widths in from the right, not one width in as on
          // the left. Example: in a 50-wide rectangle it starts at Right−30, while the left column
          // starts at Left+10.
          DrawColumn( device, new System.Drawing.PointF( m_Rect.Right - ( 3 * fColumnWidth ), m_Rect.Top + fColumnWidth ), new System.Drawing.SizeF( fColumnWidth, 0 ), fHeight, 0, imageFrameProperties );
          break;
        }
        // The top edge, and any other edge type, fall through the switch and draw nothing.
        case ImageFrameEdgeType.Bottom:
          DrawBottomEdgeColonial( device, imageFrameProperties );
          break;
      }
    }

    public override void DrawShading( GraphicsDeviceBase device, System.Drawing.Bitmap bitmapShading, ref ShadingDrawContext shadingDrawContext )
    {
      System.Drawing.RectangleF drawRectangle = new System.Drawing.RectangleF();
      System.Drawing.RectangleF sourceRectangle = new System.Drawing.RectangleF();
      GetShadowDrawRectsClipped( ref shadingDrawContext, ref drawRectangle, ref sourceRectangle );

      // If either rectangle is half a pixel or less in either dimension, there is nothing visible
      // to copy, so the method returns before DrawImage.
      if( ( sourceRectangle.Width <= 0.5f ) || ( sourceRectangle.Height <= 0.5f ) || ( drawRectangle.Width <= 0.5f ) || ( drawRectangle.Height <= 0.5f ) )
        return;

      // The device must be a GDI device; any other type makes this cast throw
      // InvalidCastException.
      GraphicsDeviceGDI _device = (GraphicsDeviceGDI)device;

      // The source rectangle is measured in bitmap pixels and is stretched to fill the draw
      // rectangle.
      _device.m_Graphics.DrawImage( bitmapShading, drawRectangle, sourceRectangle, System.Drawing.GraphicsUnit.Pixel );
    }

    protected void DrawBottomEdgeColonial( GraphicsDeviceGDI device, ImageFrameBase imageFrameProperties )
    {
      StandardFrameBase frameProperties = new StandardFrameBase();
      // The device's shared FrameRectangle is reused, so this call overwrites its rectangle and
      // frame properties.
      FrameRectangle arrLinesDisplay = device.FrameRectangle;

      frameProperties.m_nOuterStyle = FrameBevelStyle.FBS_FIBA;
      frameProperties.m_OuterLight = imageFrameProperties.m_BorderLight.m_Color;
      frameProperties.m_OuterDark = imageFrameProperties.m_BorderDark.m_Color;
      arrLinesDisplay.m_Rect = m_Rect;
      // A negative inflate shrinks the rectangle by a fifth of its height, truncated to an int, at
      // both the top and the bottom. Example: a height of 50 gives −10, which leaves a 30-high
      // band centred in the edge.
      arrLinesDisplay.m_Rect.Inflate( 0, -(int)( m_Rect.Height / 5f ) );
      arrLinesDisplay.m_FrameProperties = frameProperties;
      arrLinesDisplay.RenderLines();
    }
  }
}
