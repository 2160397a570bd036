/*
 * Fills the list from KnownColor, skipping fully transparent entries and keeping either only
 * system colours or only the others, by ColorListBoxType. Each item stores its Color in m_Param,
 * which selection lookup and drawing cast back. DrawListItem paints a framed swatch of that colour
 * in the item's image area.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Xceed.Chart.Utilities;

namespace Xceed.Chart.UIControls
{
  /// <summary>
  /// A list of the named web colours or of the system colours, each with its swatch.
  /// </summary>
  [ToolboxItem( false )]
  internal class ColorListBox : ListBox
  {
    #region Constructors[]
    public ColorListBox( ColorListBoxType type )
    {
      ItemHeight = 18;
      BorderStyle = BorderStyle.None;
      foreach( KnownColor k in Enum.GetValues( typeof( KnownColor ) ) )
      {
        Color c = Color.FromKnownColor( k );
        if( c.A == 0 )
          continue;
        if( ( type == ColorListBoxType.Web && c.IsSystemColor ) || ( type == ColorListBoxType.System && !c.IsSystemColor ) )
          continue;
        ListBoxItem item = new ListBoxItem( CommonFunctions.InsertSpacesBeforeUppers( c.Name ) );
        item.m_Param = c;
        Items.Add( item );
      }
    }
    #endregion
    #region Public Methods[]
    public void SetSelectedColor( Color color )
    {
      for( int i = 0; i < Items.Count; i++ )
      {
        // Color equality compares names as well as values, so a colour made with FromArgb does not
        // select the named entry of the same value; no match sets the selection to -1.
        if( ( Color )Items[i].m_Param == color )
        {
          SelectedIndex = i;
          return;
        }
      }
      SelectedIndex = -1;
    }

    public Color GetSelectedColor()
    {
      if( SelectedIndex < 0 )
        return Color.Empty;
      return ( Color )Items[SelectedIndex].m_Param;
    }
    #endregion
    #region Overrides[]
    protected override void DrawListItem( Graphics g, int index )
    {
      base.DrawListItem( g, index );
      Rectangle r = GetImageRect( GetItemRectangle( index ) );
      // Shrunk by 2 pixels top and bottom so the swatches of neighbouring 18 pixel rows stay
      // apart.
      r.Inflate( 0, -2 );
      SolidBrush b = new SolidBrush( ( Color )Items[index].m_Param );
      g.FillRectangle( b, r );
      b.Dispose();
      g.DrawRectangle( SystemPens.ControlDark, r );
    }
    #endregion
  }
}
