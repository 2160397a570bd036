/*
 * Base of the popup window items. RecalcBounds measures an item through the virtual MeasureItem
 * and places it after the previous item of its PopupWindow, Paint draws it through the virtual
 * DrawItem, and DrawGlyph adds a check mark. Items must be recalculated in list order, because
 * each placement reads the bounds of earlier items. Subclasses such as ColorPopupItem replace
 * measuring and drawing.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Xceed.Chart.UIControls
{
  /// <summary>
  /// An item of a PopupWindow: measured, laid out in the window's columns, painted and hit-tested.
  /// </summary>
  [EditorBrowsable( EditorBrowsableState.Advanced )]
  [ToolboxItem( false )]
  public class PopupItem
  {
    #region Internal Variables[]
    internal Rectangle m_Bounds;
    internal PopupWindow m_Parent;
    internal StringAlignment m_Alignment;
    /// <summary>
    /// When set, RecalcBounds starts a new column with this item.
    /// </summary>
    internal bool m_bBreak;
    internal bool m_bEnabled;
    internal bool m_bChecked;
    internal string m_Text;
    internal Command m_Command;
    internal object m_Param;
    #endregion
    #region Constructors[]
    public PopupItem()
    {
      m_Alignment = StringAlignment.Near;
      m_bEnabled = true;
      m_Text = string.Empty;
    }
    #endregion
    #region Public Properties[]
    public Rectangle Bounds
    {
      get{ return m_Bounds; }
    }

    public string Text
    {
      get{ return m_Text; }
      set{ m_Text = value; }
    }

    /// <summary>
    /// A Command's description takes precedence over the item's text.
    /// </summary>
    public string Description
    {
      get
      {
        if( m_Command != null )
          return m_Command.Description;
        return m_Text;
      }
    }

    public bool Checked
    {
      get{ return m_bChecked; }
      set{ m_bChecked = value; }
    }

    public bool Break
    {
      get{ return m_bBreak; }
      set{ m_bBreak = value; }
    }

    public int Width
    {
      get{ return m_Bounds.Width; }
      // Holds only until the next RecalcBounds, whose MeasureItem replaces the whole size.
      set{ m_Bounds.Width = value; }
    }

    public object Param
    {
      get{ return m_Param; }
      set{ m_Param = value; }
    }

    public PopupWindow Parent
    {
      get{ return m_Parent; }
    }
    #endregion
    #region Public Methods[]
    public void Paint( Graphics g )
    {
      // Items with a zero or negative size are skipped, which includes items not yet measured.
      if( m_Bounds.Width <= 0 || m_Bounds.Height <= 0 )
        return;
      DrawItem( g );
    }

    public void SetBounds( Rectangle bounds )
    {
      m_Bounds = bounds;
    }

    /// <summary>
    /// Measures the item and places it below the previous item of its window,
    /// or at the top of a new column when it breaks.
    /// </summary>
    public void RecalcBounds( bool isFirst )
    {
      // A 1 by 1 bitmap supplies a Graphics for measuring; both are disposed right after.
      using( Bitmap bmp = new Bitmap( 1, 1 ) )
      using( Graphics g = Graphics.FromImage( bmp ) )
      {
        MeasureItem( g );
      }

      int index = ( m_Parent == null ) ? -1 : m_Parent.MenuItems.IndexOf( this );
      // The first item, an item not found in its window (index -1) or an item without a window
      // goes to (2, 2).
      if( isFirst || index <= 0 )
      {
        m_Bounds.Location = new Point( 2, 2 );
        return;
      }

      if( m_bBreak )
      {
        // A break places the item one pixel right of the furthest right edge among all earlier
        // items, back at the top.
        int right = 0;
        for( int i = 0; i < index; i++ )
          right = Math.Max( right, m_Parent.MenuItems[i].Bounds.Right );
        m_Bounds.Location = new Point( right + 1, 2 );
      }
      else
      {
        Rectangle prev = m_Parent.MenuItems[index - 1].Bounds;
        // Otherwise one pixel below the previous item at its left: a previous item at (2, 2) that
        // is 20 high puts this one at (2, 23).
        m_Bounds.Location = new Point( prev.Left, prev.Bottom + 1 );
      }
    }
    #endregion
    #region Protected Methods[]
    protected virtual void MeasureItem( Graphics g )
    {
      int iCheck = SystemInformation.MenuCheckSize.Width;
      SizeF sz = g.MeasureString( m_Text, SystemInformation.MenuFont );

      // Width is the check column plus 20 pixels plus the text width rounded up: with a 13 pixel
      // check and text 40.3 wide, 13 + 20 + 41 = 74.
      m_Bounds.Size = new Size( iCheck + 20 + ( int )Math.Ceiling( sz.Width ), SystemInformation.MenuHeight + 2 );
    }

    protected virtual void DrawItem( Graphics g )
    {
      bool bIsSelected = ( m_Parent != null && this == m_Parent.SelectedItem );
      Rectangle bounds = m_Bounds;
      bounds.Width -= 1;
      bounds.Height -= 1;

      if( bIsSelected && m_bEnabled )
      {
        SolidBrush b = new SolidBrush( DrawHelper.CalculateColor( SystemColors.ControlLightLight, SystemColors.Highlight, 180 ) );
        g.FillRectangle( b, bounds );
        b.Dispose();
        g.DrawRectangle( SystemPens.Highlight, bounds );
      }
      else if( m_Alignment == StringAlignment.Center )
        g.DrawRectangle( SystemPens.ControlDark, bounds );

      Rectangle rText = m_Bounds;
      if( m_Alignment == StringAlignment.Near )
      {
        // Near-aligned text starts past the check column plus 10 pixels; other alignments use the
        // whole bounds.
        int iPadding = SystemInformation.MenuCheckSize.Width + 10;
        rText.X += iPadding;
        rText.Width -= iPadding;
      }

      StringFormat format = new StringFormat();
      format.Alignment = m_Alignment;
      format.LineAlignment = StringAlignment.Center;
      format.FormatFlags = StringFormatFlags.NoWrap;

      SolidBrush text = new SolidBrush( m_bEnabled ? SystemColors.MenuText : SystemColors.GrayText );
      g.DrawString( m_Text, SystemInformation.MenuFont, text, rText, format );
      text.Dispose();
      format.Dispose();

      DrawGlyph( g );
    }

    /// <summary>
    /// Draws the check mark of a checked item in its left column.
    /// </summary>
    protected void DrawGlyph( Graphics g )
    {
      if( !m_bChecked )
        return;

      int iCheck = SystemInformation.MenuCheckSize.Width;
      // A square of the check size, 3 pixels from the left and centred vertically; the three
      // points trace a tick.
      Rectangle r = new Rectangle( m_Bounds.Left + 3, m_Bounds.Top + ( m_Bounds.Height - iCheck ) / 2, iCheck, iCheck );
      Pen p = new Pen( m_bEnabled ? SystemColors.MenuText : SystemColors.GrayText, 2 );
      g.DrawLines( p, new Point[] { new Point( r.Left + 2, r.Top + r.Height / 2 ), new Point( r.Left + r.Width / 2 - 1, r.Bottom - 3 ), new Point( r.Right - 2, r.Top + 2 ) } );
      p.Dispose();
    }
    #endregion
  }
}
