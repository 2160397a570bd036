/*
 * Holds a shape's size and center point as floats, with half-width and half-height kept alongside,
 * so callers can build bounding rectangles either around the origin or at the stored center.
 */
using System.Drawing;
using System.ComponentModel;

namespace Xceed.Chart.Graphics2D
{
  [EditorBrowsableAttribute( EditorBrowsableState.Never )]
  public struct ShapeRenderInfo
  {
    internal float centerX;
    internal float centerY;
    internal float w;
    internal float h;
    /// <summary>
    /// Cached halves of w and h; every method that changes w or h also updates them.
    /// </summary>
    internal float wd2;
    internal float hd2;

    public ShapeRenderInfo( RectangleF rcBounds )
    {
      w = rcBounds.Width;
      h = rcBounds.Height;
      wd2 = w * 0.5f;
      hd2 = h * 0.5f;
      centerX = rcBounds.Left + wd2;
      centerY = rcBounds.Top + hd2;
    }

    /// <summary>
    /// Grows both sides by the given amounts without moving the center; e.g. a 10-wide shape
    /// inflated by 2 becomes 14 wide.
    /// </summary>
    public void Inflate( float width, float height )
    {
      w += 2 * width;
      h += 2 * height;
      wd2 = w * 0.5f;
      hd2 = h * 0.5f;
    }

    public void Inflate( float size )
    {
      w += 2 * size;
      h += 2 * size;
      wd2 = w * 0.5f;
      hd2 = h * 0.5f;
    }

    public void SwitchWidhtAndHeight()
    {
      float temp = w;
      w = h;
      h = temp;

      temp = wd2;
      wd2 = hd2;
      hd2 = temp;
    }

    internal RectangleF GetCenteredRect()
    {
      return new RectangleF( -wd2, -hd2, w, h );
    }

    internal RectangleF GetCenteredRectTransposed()
    {
      return new RectangleF( -hd2, -wd2, h, w );
    }

    internal RectangleF GetRect()
    {
      return new RectangleF( centerX - wd2, centerY -hd2, w, h );
    }
  }
}
