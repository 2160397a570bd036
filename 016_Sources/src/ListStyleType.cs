using System.ComponentModel;

namespace Xceed.Chart.Graphics2D
{
  // The marker of an HTML list item (<ul liststyletype=...>): numbered, or a drawn bullet.
  [EditorBrowsable( EditorBrowsableState.Never )]
  public enum ListStyleType
  {
    Decimal = 0,
    LowerRoman = 1,
    UpperRoman = 2,
    LowerAlpha = 3,
    UpperAlpha = 4,
    Disc = 5,
    Circle = 6,
    Square = 7
  }
}
