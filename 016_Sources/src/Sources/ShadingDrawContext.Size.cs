/*
 * Sets m_szBitmapSize, the size GetShadowDrawRectsClipped clips the edges' source rectangles to,
 * so it must be computed once the corner draw rectangles are set.
 */
namespace Xceed.Chart.Graphics2D.Shapes
{
  public partial struct ShadingDrawContext
  {
    // The shading bitmap spans the four corner draw rectangles (and so the edges between them).
    public void CalculateShadowBitmapSize()
    {
      // Takes the outer side of each pair of corners, so corners of different sizes still fit
      // inside.
      float fLeft = System.Math.Min( m_rcLeftTopCornerDrawRect.Left, m_rcLeftBottomCornerDrawRect.Left );
      float fTop = System.Math.Min( m_rcLeftTopCornerDrawRect.Top, m_rcRightTopCornerDrawRect.Top );
      float fRight = System.Math.Max( m_rcRightTopCornerDrawRect.Right, m_rcRightBottomCornerDrawRect.Right );
      float fBottom = System.Math.Max( m_rcLeftBottomCornerDrawRect.Bottom, m_rcRightBottomCornerDrawRect.Bottom );

      // Rounded up to whole pixels: left 0.5 and right 10.2 give 9.7, so the width is 10.
      int nWidth = (int)System.Math.Ceiling( fRight - fLeft );
      int nHeight = (int)System.Math.Ceiling( fBottom - fTop );

      // An inverted span, where right lies before left, clamps to 0 instead of giving a negative
      // size.
      m_szBitmapSize = new System.Drawing.Size( System.Math.Max( nWidth, 0 ), System.Math.Max( nHeight, 0 ) );
    }
  }
}
