/*
 * Builds a fixed 12 by 8 grid of ColorBandItem swatches in the constructor and paints it with a
 * frame around the selected swatch. A left mouse-up over a swatch selects it and raises
 * SelectedItemChanged. SetSelectedColor selects by ARGB value without raising the event, and
 * SelectedPanel returns the selected item or null.
 */
using System;
using System.Collections;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Xceed.Chart.UIControls
{
  /// <summary>
  /// The custom page of the colour picker: a palette of hues (columns) in shades from
  /// light to dark (rows), and a row of greys. A click selects a swatch.
  /// </summary>
  [ToolboxItem( false )]
  internal class ColorSelector : Control
  {
    #region Constants[]
    internal const int Columns = 12;
    internal const int Rows = 8;
    /// <summary>
    /// Cell pitch in pixels; each swatch is Cell - 1 wide, so a one pixel gap separates neighbours.
    /// </summary>
    internal const int Cell = 14;
    #endregion
    #region Public Events[]
    public event EventHandler SelectedItemChanged;
    #endregion
    #region Internal Variables[]
    internal ArrayList m_arrItems;
    internal ColorBandItem m_Selected;
    #endregion
    #region Constructors[]
    public ColorSelector()
    {
      SetStyle( ControlStyles.UserPaint, true );
      SetStyle( ControlStyles.DoubleBuffer, true );
      SetStyle( ControlStyles.AllPaintingInWmPaint, true );
      m_arrItems = new ArrayList();

      for( int row = 0; row < Rows; row++ )
      {
        for( int col = 0; col < Columns; col++ )
        {
          Color c;
          if( row == Rows - 1 )
          {
            // The bottom row runs from white to black in integer steps: col 0 gives 255, col 5
            // gives 255 - 1275 / 11 = 140, col 11 gives 0.
            int v = 255 - col * 255 / ( Columns - 1 );
            c = Color.FromArgb( v, v, v );
          }
          else
            c = FromHsb( col * 360f / Columns, 0.15f + 0.7f * row / ( Rows - 2 ) );
          m_arrItems.Add( new ColorBandItem( c, new Rectangle( 2 + col * Cell, 2 + row * Cell, Cell - 1, Cell - 1 ) ) );
        }
      }
      // A 2 pixel margin on each side gives 4 + 12 * 14 = 172 wide and 4 + 8 * 14 = 116 high.
      Size = new Size( 4 + Columns * Cell, 4 + Rows * Cell );
    }
    #endregion
    #region Public Properties[]
    public object SelectedPanel
    {
      get{ return m_Selected; }
    }
    #endregion
    #region Public Methods[]
    public void SetSelectedColor( Color color )
    {
      m_Selected = null;
      foreach( ColorBandItem item in m_arrItems )
      {
        // Compares ARGB values, so a named colour matches a swatch of the same value; with no
        // match nothing is selected.
        if( item.m_Color.ToArgb() == color.ToArgb() )
        {
          m_Selected = item;
          break;
        }
      }
      Invalidate();
    }
    #endregion
    #region Internal Methods[]
    /// <summary>
    /// A fully saturated hue at a brightness from 0 (white) over 0.5 (pure) to 1 (black).
    /// </summary>
    internal static Color FromHsb( float hue, float shade )
    {
      float h = hue / 60f;
      // The hue falls into one of six 60 degree sectors, and f is the fraction within that sector;
      // a hue of 360 wraps to sector 0. For hue 30 and shade 0.15: sector 0, f = 0.5, rgb {1, 0.5,
      // 0}, lightened to {1, 0.85, 0.7}, giving (255, 216, 178).
      int sector = ( int )Math.Floor( h ) % 6;
      float f = h - ( float )Math.Floor( h );
      float[] rgb;
      switch( sector )
      {
        case 0: rgb = new float[] { 1, f, 0 }; break;
        case 1: rgb = new float[] { 1 - f, 1, 0 }; break;
        case 2: rgb = new float[] { 0, 1, f }; break;
        case 3: rgb = new float[] { 0, 1 - f, 1 }; break;
        case 4: rgb = new float[] { f, 0, 1 }; break;
        default: rgb = new float[] { 1, 0, 1 - f }; break;
      }
      for( int i = 0; i < 3; i++ )
      {
        if( shade < 0.5f )
          rgb[i] = 1 - ( 1 - rgb[i] ) * shade * 2;
        else
          rgb[i] = rgb[i] * ( 1 - shade ) * 2;
      }
      return Color.FromArgb( ( int )( rgb[0] * 255 ), ( int )( rgb[1] * 255 ), ( int )( rgb[2] * 255 ) );
    }
    #endregion
    #region Overrides[]
    protected override void OnPaint( PaintEventArgs e )
    {
      Graphics g = e.Graphics;
      g.Clear( BackColor );
      foreach( ColorBandItem item in m_arrItems )
      {
        SolidBrush b = new SolidBrush( item.m_Color );
        g.FillRectangle( b, item.m_Bounds );
        b.Dispose();
      }
      if( m_Selected != null )
      {
        Rectangle r = m_Selected.m_Bounds;
        r.Inflate( 1, 1 );
        g.DrawRectangle( SystemPens.ControlText, r );
      }
    }

    protected override void OnMouseUp( MouseEventArgs e )
    {
      base.OnMouseUp( e );
      if( e.Button != MouseButtons.Left )
        return;
      foreach( ColorBandItem item in m_arrItems )
      {
        // A click in the gaps or the margin matches no swatch and changes nothing.
        if( item.m_Bounds.Contains( e.X, e.Y ) )
        {
          m_Selected = item;
          Invalidate();
          if( SelectedItemChanged != null )
            SelectedItemChanged( this, EventArgs.Empty );
          return;
        }
      }
    }
    #endregion
  }
}
