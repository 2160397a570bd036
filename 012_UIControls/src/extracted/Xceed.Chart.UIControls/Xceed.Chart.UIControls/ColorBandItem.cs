using System;
using System.Drawing;

namespace Xceed.Chart.UIControls
{
  /// <summary>
  /// One swatch of a ColorSelector: its colour and its place in the selector.
  /// </summary>
  internal class ColorBandItem
  {
    #region Internal Variables[]
    internal Color m_Color;
    internal Rectangle m_Bounds;
    #endregion
    #region Constructors[]
    internal ColorBandItem( Color color, Rectangle bounds )
    {
      m_Color = color;
      m_Bounds = bounds;
    }
    #endregion
  }
}
