/*
 * A GroupBox that paints its own caption and frame. OnPaint does no base painting and only calls
 * DrawBorder, which measures the caption with GetTextRect. It then runs the frame through the
 * caption's vertical middle and fills the caption rectangle with BackColor before drawing the
 * text. LineAtTop draws one rule to the right of the caption; Default draws a full frame through
 * DrawHelper.DrawBorder. Property setters skip unchanged values and call Refresh to repaint at
 * once. The ShouldSerialize methods keep the designer from saving colours that equal the system
 * defaults.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

namespace Xceed.Chart.UIControls
{
  [EditorBrowsable( EditorBrowsableState.Never )]
  [System.ComponentModel.ToolboxItem( false )]
  public class GroupBox : System.Windows.Forms.GroupBox
  {
    internal Border			m_Border;
    internal GroupBoxStyle	m_Style;
    internal StringFormat	m_Format;
    internal int			m_iBeginX;
    internal Color			m_LightColor;
    internal Color			m_DarkColor;

    public GroupBox()
    {
      // Together these flags route all painting through OnPaint into an off-screen buffer,
      // skipping the separate background erase.
      SetStyle( ControlStyles.UserPaint, true );
      SetStyle( ControlStyles.AllPaintingInWmPaint, true );
      SetStyle( ControlStyles.DoubleBuffer, true );

      // The caption is left-aligned, vertically centred and never wrapped, is trimmed per
      // character, and has & prefixes underlined.
      m_Format = new StringFormat();
      m_Format.Alignment = StringAlignment.Near;
      m_Format.LineAlignment = StringAlignment.Center;
      m_Format.Trimming = StringTrimming.Character;
      m_Format.FormatFlags = StringFormatFlags.NoWrap;
      m_Format.HotkeyPrefix = HotkeyPrefix.Show;

      m_LightColor = SystemColors.ControlLightLight;
      m_DarkColor = SystemColors.ControlDarkDark;

      m_iBeginX = 2;
      m_Border = Border.Etched;
      m_Style = GroupBoxStyle.LineAtTop;
    }


    protected override void OnPaint( PaintEventArgs e )
    {
      DrawBorder( e.Graphics );
    }


    protected virtual void DrawBorder( Graphics g )
    {
      Rectangle rText = GetTextRect( g );
      // Half the caption height places the frame's top edge through the middle of the caption. The
      // Width - 1 and Height - yCenter - 1 sizes keep DrawHelper's right and bottom lines on the
      // last pixel.
      int yCenter = rText.Height / 2;
      Rectangle rOuter = new Rectangle( 0, yCenter, Width - 1, Height - yCenter - 1 );
      Pen light = new Pen( m_LightColor );
      Pen dark = new Pen( m_DarkColor );
      SolidBrush br = new SolidBrush( BackColor );
      Point ulOuter = new Point( 0, yCenter );
      Point urOuter = new Point( rOuter.Right, yCenter );
      Point llOuter = new Point( 0, rOuter.Bottom - 1 );
      Point lrOuter = new Point( rOuter.Right, rOuter.Bottom - 1 );

      switch( m_Style )
      {
        // LineAtTop draws only a horizontal rule from the caption's right edge to the control
        // width; Sunken and Etched look the same here.
        case GroupBoxStyle.LineAtTop:
          switch( m_Border )
          {
            case Border.Flat:
              g.DrawLine( dark, rText.Right, yCenter, Width, yCenter );
              break;

            case Border.Sunken:
            case Border.Etched:
              g.DrawLine( dark, rText.Right, yCenter, Width, yCenter );
              g.DrawLine( light, rText.Right, yCenter + 1, Width, yCenter + 1 );
              break;

            case Border.Raised:
              g.DrawLine( light, rText.Right, yCenter, Width, yCenter );
              g.DrawLine( dark, rText.Right, yCenter + 1, Width, yCenter + 1 );
              break;
          }
          break;

        case GroupBoxStyle.Default:
          DrawHelper.DrawBorder( g, rOuter, m_Border, light, dark );
          break;
      }

      // Filling the caption rectangle hides any frame line that runs under it; the same brush is
      // then reused with ForeColor for the text.
      g.FillRectangle( br, rText );
      br.Color = ForeColor;
      g.DrawString( this.Text, this.Font, br, rText, this.m_Format );

      light.Dispose();
      dark.Dispose();
      br.Dispose();
    }


    internal void InflateRect( ref Rectangle r, int x, int y, int width, int height )
    {
      r.X += x;
      r.Y += y;
      r.Width += width;
      r.Height += height;
    }

    internal Rectangle GetTextRect( Graphics g )
    {
      // If the caption plus the origin margin on both sides is wider than the control, the width
      // is clipped. With Width 100, origin 2 and text 120 wide, the width becomes 95, giving a
      // rectangle from x=2 that is 96 wide.
      Size size = g.MeasureString( Text, Font ).ToSize();

      if( ( size.Width + ( m_iBeginX * 2 ) ) > Width )
        size.Width = ( ( Width - ( m_iBeginX * 2 ) ) - 1 );

      Rectangle r = new Rectangle( m_iBeginX, 0, size.Width + 1, size.Height );

      return r;
    }



    [DefaultValue( Border.Etched )]
    public Border BorderStyle
    {
      get
      {
        return m_Border;
      }
      set
      {
        if( m_Border == value )
          return;
        m_Border = value;
        this.Refresh();
      }
    }

    [DefaultValue( GroupBoxStyle.LineAtTop )]
    public GroupBoxStyle Style
    {
      get
      {
        return m_Style;
      }
      set
      {
        if( m_Style == value )
          return;
        m_Style = value;
        this.Refresh();
      }
    }

    [
    Description( "The origin of the text. Min value is 2 and max is half of the control's width." ),
    DefaultValue( 2 )
    ]
    public int TextOrigin
    {
      get
      {
        return m_iBeginX;
      }
      set
      {
        if( m_iBeginX == value )
          return;
        // Values under 2 or over half the current Width are ignored without error. With Width 150
        // the largest accepted value is 75, so the limit depends on the size at the time of
        // setting.
        if( ( value < 2 ) || ( value > ( Width / 2 ) ) )
          return;
        m_iBeginX = value;
        this.Refresh();
      }
    }

    public Color LightBorder
    {
      get
      {
        return m_LightColor;
      }
      set
      {
        if( m_LightColor == value )
          return;

        m_LightColor = value;
        this.Refresh();
      }
    }
    /// <summary>
    /// The colour is saved only when it differs from the constructor default;
    /// ShouldSerializeDarkBorder does the same for the dark colour.
    /// </summary>
    private bool ShouldSerializeLightBorder()
    {
      return ( m_LightColor != SystemColors.ControlLightLight );
    }

    public Color DarkBorder
    {
      get
      {
        return m_DarkColor;
      }
      set
      {
        if( m_DarkColor == value )
          return;

        m_DarkColor = value;
        this.Refresh();
      }
    }
    private bool ShouldSerializeDarkBorder()
    {
      return ( m_DarkColor != SystemColors.ControlDarkDark );
    }
  }
}
