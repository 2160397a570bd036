/*
 * A menu item that draws itself. The menu system calls OnMeasureItem, which records whether the XP
 * look is active and whether the item is top-level, and then OnDrawItem, which takes the
 * separator, top-level, selected or normal path. These paths share DrawText, DrawShortcut,
 * DrawImage and DrawCheckMark. An attached Command supplies the image, the shortcut text and the
 * enabled and checked states of child items, which are refreshed in OnPopup, and it is executed
 * with Param on click. When a status bar is set, selecting the item shows Description in it.
 */
#region Using directives

using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

#endregion


namespace Xceed.Chart.UIControls
{
  [ToolboxItem( false )]
  public class OwnerDrawMenuItem : MenuItem
  {
    /// <summary>
    /// Flag to draw XP appearance
    /// </summary>
    protected  bool m_bXPAppearance;

    /// <summary>
    /// Recomputed on every measure, since a newly built item has no parent and the constructor's
    /// value is therefore false.
    /// </summary>
    internal bool m_bTopMenuItem;
    /// <summary>
    /// Shared by every drawing method; those that switch Alignment set it back to Near afterwards.
    /// </summary>
    internal StringFormat m_Format;
    internal StatusBar m_StatusBar;
    protected object m_Param;
    internal Command m_Command;
    protected bool m_bDrawImage;
    internal Image m_Image;
    internal string m_Description;
    internal string m_OldStatusText;

    public OwnerDrawMenuItem()
    {
      m_bTopMenuItem = IsTopMenuItem();
      this.OwnerDraw = true;

      m_Description = string.Empty;
      m_OldStatusText = string.Empty;

      m_bDrawImage = true;
      m_Format = new StringFormat();
      m_Format.Alignment = StringAlignment.Near;
      m_Format.LineAlignment = StringAlignment.Center;      
      m_Format.FormatFlags = StringFormatFlags.NoWrap;
      m_Format.Trimming = StringTrimming.EllipsisCharacter;

      // Show underlines the character that follows '&' in Text.
      m_Format.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
    }

    public OwnerDrawMenuItem( string text ) : this()
    {
      this.Text = text;
    }

    protected override void OnMeasureItem( MeasureItemEventArgs e )
    {
      m_bXPAppearance = Environment.IsXPAppearance();

      m_bTopMenuItem = IsTopMenuItem();

      Graphics g = e.Graphics;

      int MenuItemHeight = SystemInformation.MenuHeight;

      SizeF sizeText = g.MeasureString( Text, SystemInformation.MenuFont );
      Size sizeCheck = SystemInformation.MenuCheckSize;
      SizeF sizeShortcut = MeasureShortcut( e.Graphics );
      
      // Width is check width + text + shortcut + 10 padding: check 13, text 60 and shortcut 40
      // give 123, and items with submenus get 20 more. Top-level items instead use text width
      // minus check width.
      int width = sizeCheck.Width + (int)sizeText.Width + (int)sizeShortcut.Width + 10;

      if( this.IsParent )
        width += 20;

      if( m_bTopMenuItem )
        width = (int)sizeText.Width - sizeCheck.Width;

      // The text "-" marks a separator, which is 5 pixels high; other items are the system menu
      // height plus 2.
      if ( Text == "-" )
        e.ItemHeight = 5;
      else      
        e.ItemHeight = MenuItemHeight + 2;

      e.ItemWidth = width;      
    }

    protected override void OnDrawItem( DrawItemEventArgs e )
    {      
      Graphics g = e.Graphics;
      
      if( m_bTopMenuItem )
        g.FillRectangle( SystemBrushes.Control, e.Bounds );
      else
        g.FillRectangle( SystemBrushes.Menu, e.Bounds );

      Rectangle r = e.Bounds;
      r.Width -= 1;
      r.Height -= 1;
      
      int checkWidth = SystemInformation.MenuCheckSize.Width;
      int imageWidth = 16;

      // A 16-pixel image box, vertically centred and inset by a quarter of the check width; the
      // text starts a further quarter to its right. With check width 16 and left 0, the image
      // spans 4..20 and the text starts at 24.
      Rectangle rImage = new Rectangle( r.Left + checkWidth / 4, r.Top + ( r.Height - imageWidth ) / 2, imageWidth, imageWidth );
      Rectangle rText = new Rectangle( rImage.Right + checkWidth / 4, r.Top, r.Width - rImage.Width - 10, r.Height );

      if ( Text == "-" )
      {
        DrawSeparator( e.Graphics, r );
        return;
      }

      if( !m_bTopMenuItem )
      {
        if( ( e.State & DrawItemState.Selected ) != 0 )
          DrawItemSelected( g, r, rText, rImage, e.State );
        else
          DrawItemNormal( g, r, rText, rImage, e.State );
      }
      else
      {
        DrawTopMenuItem( e.Graphics, e.Bounds, e.State );
      }
    }
    
    protected override void OnClick( EventArgs e )
    {
      // The command runs with Param before the base handler raises Click.
      if( m_Command != null )
        m_Command.Execute( m_Param );
      
      base.OnClick( e );
    }

    protected override void OnSelect( EventArgs e )
    {
      base.OnSelect( e );

      if( m_StatusBar == null )
        return;

      // Sets the status bar's suspend flag, then shows Description in its main panel.
      m_StatusBar.m_bSuspendUpdate = true;
			m_StatusBar.MainPanel.Text = m_Description;
    }

    protected override void OnPopup( EventArgs e )
    {
      // Before a submenu opens, each owner-drawn child with a command gets Enabled from CanExecute
      // and Checked from IsChecked; other children are left as they are.
      foreach( MenuItem m in MenuItems )
      {
        if( m is OwnerDrawMenuItem )
        {
          OwnerDrawMenuItem item = m as OwnerDrawMenuItem;
          if( item.Command != null )
          {
            item.Enabled = item.Command.CanExecute();
            item.Checked = item.Command.IsChecked();
          }
        }
      }

      base.OnPopup(e);
    }

    protected override void Dispose( bool disposing )
    {
			if( m_StatusBar != null )
			{
				// Disposing resets the status bar text to "Ready".
				m_StatusBar.MainPanel.Text = "Ready";
			}

      base.Dispose( disposing );
    }

    protected virtual void DrawItemSelected( Graphics g, Rectangle r, Rectangle rText, Rectangle rImage, DrawItemState state )
    {
      Color background =  SystemColors.Highlight;
      Color foreground = SystemColors.HighlightText;
                                  
      SolidBrush backgroundBrush = new SolidBrush( background );
            
      // XP look: a highlight outline, a fill of Highlight at alpha 80, and text in the normal menu
      // colour instead of HighlightText.
      if( m_bXPAppearance )
      {
        g.DrawRectangle( SystemPens.Highlight, r );
        backgroundBrush.Color = Color.FromArgb( 80, SystemColors.Highlight );
        foreground = SystemColors.MenuText;
      }

      if( ( state & DrawItemState.Disabled ) != 0 )
      {
        foreground = SystemColors.GrayText;
        
        if( Checked )          
          DrawCheckMark( g, rImage, foreground, true );
        else
          DrawImage( g, rImage, 0, 0, true );
      }
      else
      {
        // Covers the image column, from the item's left edge to where the text begins.
        Rectangle rCheckSelection = new Rectangle( r.Left, r.Top, rText.Left, r.Height );
        if( Checked )
        {
          DrawImageSelection( g, rCheckSelection, true );
          DrawCheckMark( g, rImage, foreground, false );
          // The fill is widened by 50 so the highlight reaches further right, and the width is
          // restored before text is drawn.
          rText.Width += 50;
          g.FillRectangle( backgroundBrush, rText );
          rText.Width -= 50;
        }
        else
        {
          if( !m_bXPAppearance )
          {
            if( GetImage() != null )
            {
              // Classic look with an image: highlights from the text onward and raises a border
              // around the image column. Without an image, the whole row is highlighted.
              g.FillRectangle( backgroundBrush, new Rectangle( rText.Left, rText.Top, r.Width, rText.Height ) );
              ControlPaint.DrawBorder3D( g, rCheckSelection, Border3DStyle.RaisedInner );
            }
            else
              g.FillRectangle( backgroundBrush, r );

            DrawImage( g, rImage, 0, 0, false );
          }
          else
          {
            g.FillRectangle( backgroundBrush, r );
            // Draws a disabled copy shifted (1,1), then the normal image shifted (-1,-1), so a
            // grayed copy shows below-right of it.
            DrawImage( g, rImage, 1, 1, true );
            DrawImage( g, rImage, -1, -1, false );
          }
        }
      }

      DrawText( g, rText, foreground, 0, 0 );
      DrawShortcut( g, rText, foreground );

      backgroundBrush.Dispose();
    }

    protected virtual void DrawItemNormal( Graphics g, Rectangle r, Rectangle rText, Rectangle rImage, DrawItemState state )
    {
      Color foreground = SystemColors.MenuText;
      Rectangle rChecked = new Rectangle(r.Left, r.Top, rText.Left, r.Height );

      if( ( state & DrawItemState.Disabled ) != 0 )
      {
        foreground = SystemColors.GrayText;
        if( Checked )
          DrawCheckMark( g, rImage, foreground, true );
        else
          DrawImage( g, rImage, 0, 0, true );
      }
      else
      {
        if( Checked )
        {
          DrawImageSelection( g, rChecked, true );
          DrawCheckMark( g, rImage, foreground, false );
        }
        else
          DrawImage( g, rImage, 0, 0, false );
      }

      DrawText( g, rText, foreground, 0, 0 );
      DrawShortcut( g, rText, foreground );
    }

    internal void DrawTopMenuItem( Graphics g, Rectangle r, DrawItemState state )
    {
      // Top-level text is centred; Near is restored at the end because m_Format is shared.
      m_Format.Alignment = StringAlignment.Center;
            
      Rectangle rDraw = r;
      rDraw.Width -= 1;
      rDraw.Height -= 1;

      // HotLight is tested before Selected, so the hot-tracked look wins when both flags are set.
      if( ( state & DrawItemState.HotLight ) != 0 )
      {
        if( m_bXPAppearance )
        {
          g.FillRectangle( new SolidBrush( Color.FromArgb( 80, SystemColors.Highlight ) ), r );
          g.DrawRectangle( SystemPens.Highlight, rDraw );
          DrawText( g, r, SystemColors.MenuText, 0, 0 );
        }
        else
        {
          ControlPaint.DrawBorder3D( g, r, Border3DStyle.RaisedInner );
          DrawText( g, r, SystemColors.MenuText, 0, 0 );
        }
      }
      else if( ( state & DrawItemState.Selected ) != 0 )
      {        
        if( m_bXPAppearance )
        {
          g.FillRectangle( new SolidBrush( SystemColors.Highlight ), r );
          DrawText( g, r, SystemColors.HighlightText, 0, 0 );
        }
        else
        {
          ControlPaint.DrawBorder3D( g, r, Border3DStyle.SunkenOuter );
          DrawText( g, r, SystemColors.MenuText, 1, 1 );
        }
      }
      else
        DrawText( g, r, SystemColors.MenuText, 0, 0 );

      m_Format.Alignment = StringAlignment.Near;
    }

    protected virtual void DrawCheckMark( Graphics g, Rectangle r, Color c, bool disabled )
    {
      // An available image replaces the check glyph.
      bool hasImage = GetImage() != null;
      if( hasImage )
      {
        DrawImage( g, r, 0, 0, disabled );
        return;
      }

      float fontSize = SystemInformation.MenuFont.SizeInPoints;
      
      // Small menu fonts are enlarged for the glyph: 8 pt becomes 9.3.
      if( fontSize <= 10 )
        fontSize += 1.3f;

      SolidBrush brush = new SolidBrush( SystemColors.MenuText );
      
      // The brush colour depends only on Enabled.
      if( !Enabled )
        brush.Color = SystemColors.GrayText;

      Font checkMarkFont = new Font( "Marlett", fontSize );
      m_Format.Alignment = StringAlignment.Center;

      r.X += 1;
      r.Y += 1;

      // Radio-check items draw a different Marlett glyph from ordinary checked items.
      if ( RadioCheck )
        g.DrawString( "h", checkMarkFont, brush, r, m_Format );
      else
        g.DrawString( "a", checkMarkFont, brush, r, m_Format );
      
      r.X -= 1;
      r.Y -= 1;
      
      m_Format.Alignment = StringAlignment.Near;

      brush.Dispose();
      checkMarkFont.Dispose();
    }

		protected virtual void DrawSeparator( Graphics g, Rectangle r )
    {
      if( m_bXPAppearance )
      {
        g.DrawLine( SystemPens.ControlDark, r.Left + 2, r.Top + 2, r.Right - 2, r.Top + 2 );
        return;
      }

      g.DrawLine( SystemPens.ControlDark, r.Left + 2, r.Top + 1, r.Right - 2, r.Top + 1 );
      g.DrawLine( SystemPens.ControlLightLight, r.Left + 2, r.Top + 2, r.Right - 2, r.Top + 2 );
    }

		protected virtual void DrawImage( Graphics g, Rectangle r, int xOffset, int yOffset, bool disabled )
    {
      Image image =  GetImage();
      if( image == null )
        return;

      DrawHelper.DrawImage( g, image, r, xOffset, yOffset, disabled, false );
    }

		public bool IsTopMenuItem()
    {
      if( Parent is MainMenu )
        return true;

      return false;
    }

		protected virtual void DrawText( Graphics g, Rectangle r, Color c, int xOffset, int yOffset )
    {
      r.Offset( xOffset, yOffset );
      SolidBrush brush = new SolidBrush( c );
      
      // Items that are not top-level shift their text 2 pixels right.
      if( !IsTopMenuItem() )
        r.X += 2;

      g.DrawString( Text, SystemInformation.MenuFont, brush, r, m_Format );
      brush.Dispose();
    }

		protected virtual void DrawImageSelection( Graphics g, Rectangle r, bool check )
    {
      if( check )
      {
        // Classic look: fills with a colour DrawHelper computes from Control and
        // ControlLightLight, then adds a sunken border. XP fills with the menu colour and outlines
        // it in highlight.
        Color back = DrawHelper.CalculateColor( SystemColors.Control, SystemColors.ControlLightLight, 100 );
        SolidBrush backgroundBrush = new SolidBrush( back );

        if( m_bXPAppearance )
        {
          backgroundBrush.Color = SystemColors.Menu;
          g.FillRectangle( backgroundBrush, r );
          g.DrawRectangle( SystemPens.Highlight, r );
        }
        else
        {
          g.FillRectangle( backgroundBrush, r );
          ControlPaint.DrawBorder3D( g, r, Border3DStyle.SunkenOuter );
        }

        backgroundBrush.Dispose();
      }
      else
      {
        if( m_bXPAppearance )
        {
          g.DrawRectangle( SystemPens.Highlight, r );
          return;
        }

        ControlPaint.DrawBorder3D( g, r, Border3DStyle.RaisedInner );
      }
    }

		protected virtual void DrawShortcut( Graphics g, Rectangle r, Color c )
    {
      if( m_Command == null )
        return;

      if( m_Command.Shortcut == null )
        return;

      // Items with submenus show no shortcut. Otherwise the shortcut is right-aligned in the same
      // rectangle as the label.
      if( IsParent )
        return;

      m_Format.Alignment = StringAlignment.Far;

      g.DrawString( m_Command.Shortcut.ToString(), SystemInformation.MenuFont, new SolidBrush( c ), r, m_Format );
      m_Format.Alignment = StringAlignment.Near;
    }

    private SizeF MeasureShortcut( Graphics g )
    {
      SizeF sizeShortcut = SizeF.Empty;

      // Returns an empty size when there is no command or no shortcut, so measuring adds no width.
      if( m_Command == null  )
        return sizeShortcut;

      if( m_Command.Shortcut == null )        
        return sizeShortcut;
      
      sizeShortcut = g.MeasureString( m_Command.Shortcut.ToString(), SystemInformation.MenuFont );

      return sizeShortcut;
    }

    internal Image GetImage()
    {
      // With drawing turned off, returns null. With no command, returns m_Image. With a command,
      // returns its image-list entry when ImageIndex is in range, else null; m_Image is then not
      // used.
      if( !m_bDrawImage )
        return null;
      
      if( m_Command == null )
      {
        if( m_Image != null )
          return m_Image;
        else
          return null;
      }      

      if( m_Command.ImageList == null )
        return null;

      if( ( m_Command.ImageIndex > -1 ) && ( m_Command.ImageIndex < m_Command.ImageList.Images.Count ) )
        return m_Command.ImageList.Images[ m_Command.ImageIndex ];
      else
        return null;
    }

    public object Param
    {
      get
      {
        return m_Param;
      }

      set
      {
        m_Param = value;
      }
    }

    public StatusBar StatusBar
    {
      get
      {
        return m_StatusBar;
      }

      set
      {
        m_StatusBar = value;
      }
    }

    public Command Command
    {
      get
      {
        return m_Command;
      }

      set
      {
        m_Command = value;
      }
    }

    public Image Image
    {
      get
      {
        return m_Image;
      }

      set
      {
        m_Image = value;
      }
    }

		public string Description
    {
			get
      {
        return m_Description;
      }

			set
      {
        m_Description = value;
      }
    }

		/// <summary>
		/// False hides the image on every drawing path, since GetImage then returns null.
		/// </summary>
		[ Browsable( false ) ]
    public bool ShouldDrawImage
    {
			get
      {
        return m_bDrawImage;
      }

			set
      {
        m_bDrawImage = value;
      }
    }  
  }
}
