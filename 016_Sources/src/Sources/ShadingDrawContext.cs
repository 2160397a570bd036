/*
 * Holds the geometry for drawing a shading bitmap in pieces: draw and source rectangles for the
 * four corners, plus inflate, scale and bitmap size. The inner paint area is the space between the
 * top-left and bottom-right corner draw rectangles. Offset moves only the draw rectangles; the
 * source rectangles stay in bitmap coordinates.
 */
namespace Xceed.Chart.Graphics2D.Shapes
{
  [System.ComponentModel.EditorBrowsableAttribute( System.ComponentModel.EditorBrowsableState.Never )]
  public partial struct ShadingDrawContext
  {
    public System.Drawing.RectangleF m_rcLeftTopCornerDrawRect;
    public System.Drawing.RectangleF m_rcRightTopCornerDrawRect;
    public System.Drawing.RectangleF m_rcRightBottomCornerDrawRect;
    public System.Drawing.RectangleF m_rcLeftBottomCornerDrawRect;

    public System.Drawing.RectangleF m_rcLeftTopCornerSrcRect;
    public System.Drawing.RectangleF m_rcRightTopCornerSrcRect;
    public System.Drawing.RectangleF m_rcRightBottomCornerSrcRect;
    public System.Drawing.RectangleF m_rcLeftBottomCornerSrcRect;

    public System.Drawing.SizeF m_Inflate;
    public System.Drawing.SizeF m_Scale;
    public System.Drawing.Size m_szBitmapSize;

    public System.Drawing.RectangleF GetInnerPaintRectangle()
    {
      // Example: a top-left draw rect of (0,0,10,10) and a bottom-right one of (90,70,10,10) give
      // an inner rectangle of (10,10,80,60).
      return new System.Drawing.RectangleF( m_rcLeftTopCornerDrawRect.Right, m_rcLeftTopCornerDrawRect.Bottom, m_rcRightBottomCornerDrawRect.Left - m_rcLeftTopCornerDrawRect.Right, m_rcRightBottomCornerDrawRect.Top - m_rcLeftTopCornerDrawRect.Bottom );
    }

    /// <summary>
    /// Only the four draw rectangles move; source rectangles, inflate, scale and bitmap size are
    /// unchanged.
    /// </summary>
    public void Offset( ref System.Drawing.PointF ptPoint )
    {
      m_rcLeftTopCornerDrawRect.Offset( ptPoint );
      m_rcRightTopCornerDrawRect.Offset( ptPoint );
      m_rcRightBottomCornerDrawRect.Offset( ptPoint );
      m_rcLeftBottomCornerDrawRect.Offset( ptPoint );
    }

    public System.Drawing.SizeF GetBufferSizeNoOffset( System.Drawing.SizeF pathSize )
    {
      float fWidthScale  = m_Scale.Width;
      float fHeightScale = m_Scale.Height;
      // Scales below 1 are raised to 1, so the scaled path is never smaller than the path size;
      // the inflate is then added on both sides. Example: a 50×20 path with scale (0.5, 2) and
      // inflate (3, 4) gives 56×48.
      if( fWidthScale < 1.0f )
        fWidthScale = 1.0f;
      if( fHeightScale < 1.0f )
        fHeightScale = 1.0f;

      float fWidth  = pathSize.Width  * fWidthScale  + 2 * m_Inflate.Width;
      float fHeight = pathSize.Height * fHeightScale + 2 * m_Inflate.Height;

      // Only a negative inflate can make the size negative, and it is clamped to zero.
      if( fWidth < 0 )
        fWidth = 0;
      if( fHeight < 0 )
        fHeight = 0;

      return new System.Drawing.SizeF( fWidth, fHeight );
    }
  }
}
