namespace Xceed.Chart.Graphics2D.Shapes
{
  public partial class ImageFrameEdge
  {
    // The part of the shading bitmap between this edge's two corners, and where it goes: the band
    // between the corners' draw rectangles, at the same offset as the corners' source rectangles,
    // clipped to the bitmap.
    protected void GetShadowDrawRectsClipped( ref ShadingDrawContext shadingDrawContext, ref System.Drawing.RectangleF drawRectangle, ref System.Drawing.RectangleF sourceRectangle )
    {
      System.Drawing.RectangleF rcLT = shadingDrawContext.m_rcLeftTopCornerDrawRect;
      System.Drawing.RectangleF rcRT = shadingDrawContext.m_rcRightTopCornerDrawRect;
      System.Drawing.RectangleF rcRB = shadingDrawContext.m_rcRightBottomCornerDrawRect;
      System.Drawing.RectangleF rcLB = shadingDrawContext.m_rcLeftBottomCornerDrawRect;

      switch( m_nType )
      {
        case ImageFrameEdgeType.Top:
          drawRectangle = System.Drawing.RectangleF.FromLTRB( rcLT.Right, rcLT.Top, rcRT.Left, rcLT.Bottom );
          break;
        case ImageFrameEdgeType.Bottom:
          drawRectangle = System.Drawing.RectangleF.FromLTRB( rcLB.Right, rcLB.Top, rcRB.Left, rcLB.Bottom );
          break;
        case ImageFrameEdgeType.Left:
          drawRectangle = System.Drawing.RectangleF.FromLTRB( rcLT.Left, rcLT.Bottom, rcLT.Right, rcLB.Top );
          break;
        default:
          drawRectangle = System.Drawing.RectangleF.FromLTRB( rcRT.Left, rcRT.Bottom, rcRT.Right, rcRB.Top );
          break;
      }

      // the bitmap is laid over the frame by the offset of the left top corner
      float fOffsetX = shadingDrawContext.m_rcLeftTopCornerSrcRect.Left - rcLT.Left;
      float fOffsetY = shadingDrawContext.m_rcLeftTopCornerSrcRect.Top - rcLT.Top;

      sourceRectangle = drawRectangle;
      sourceRectangle.Offset( fOffsetX, fOffsetY );

      System.Drawing.RectangleF rcBitmap = new System.Drawing.RectangleF( 0, 0, shadingDrawContext.m_szBitmapSize.Width, shadingDrawContext.m_szBitmapSize.Height );
      sourceRectangle.Intersect( rcBitmap );

      drawRectangle = sourceRectangle;
      drawRectangle.Offset( -fOffsetX, -fOffsetY );
    }
  }
}
