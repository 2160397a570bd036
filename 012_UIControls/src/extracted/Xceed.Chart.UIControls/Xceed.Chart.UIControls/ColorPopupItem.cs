/*
 * A PopupItem that shows one colour: a fixed 18 by 18 size, a highlight when selected or checked,
 * and a framed swatch inset 3 pixels. Its text is the colour's name.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Xceed.Chart.UIControls
{
  /// <summary>
  /// A colour swatch of a ColorPopupWindow.
  /// </summary>
  [EditorBrowsable( EditorBrowsableState.Advanced )]
  [ToolboxItem( false )]
  public class ColorPopupItem : PopupItem
  {
    #region Internal Variables[]
    internal Color m_Color;
    #endregion
    #region Constructors[]
    public ColorPopupItem( Color color )
    {
      m_Color = color;
      m_Text = color.Name;
    }
    #endregion
    #region Public Properties[]
    public Color Color
    {
      get{ return m_Color; }
    }
    #endregion
    #region Protected Methods[]
    protected override void MeasureItem( Graphics g )
    {
      m_Bounds.Size = new Size( 18, 18 );
    }

    protected override void DrawItem( Graphics g )
    {
      bool bIsSelected = ( m_Parent != null && this == m_Parent.SelectedItem );
      Rectangle bounds = m_Bounds;
      // One pixel off each side because DrawRectangle covers Width + 1 by Height + 1 pixels, so
      // the frame stays inside the 18 pixel cell.
      bounds.Width -= 1;
      bounds.Height -= 1;

      if( bIsSelected || m_bChecked )
      {
        // Selection uses blend level 180 and checked-only uses 120; when both apply, selection
        // wins.
        SolidBrush b = new SolidBrush( DrawHelper.CalculateColor( SystemColors.ControlLightLight, SystemColors.Highlight, bIsSelected ? 180 : 120 ) );
        g.FillRectangle( b, bounds );
        b.Dispose();
        g.DrawRectangle( SystemPens.Highlight, bounds );
      }

      Rectangle swatch = bounds;
      swatch.Inflate( -3, -3 );
      SolidBrush sb = new SolidBrush( m_Color );
      g.FillRectangle( sb, swatch );
      sb.Dispose();
      g.DrawRectangle( SystemPens.ControlDark, swatch );
    }
    #endregion
  }
}
