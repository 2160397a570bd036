/*
 * Shows a borderless, topmost popup window that lays out PopupItems in columns, with an optional
 * button at the bottom, tracks hover, and dispatches clicks. ShowPopupWindow raises WindowPopup,
 * shows the window without activating it, sizes it through the virtual RecalcSize and
 * RecalcLocation, records the caller's screen bounds and owner, and hooks the owner's top-level
 * window through Hooker so that clicks elsewhere close the popup. HidePopupWindow undoes this,
 * refreshes the owner, resets the status bar and raises WindowHide. It depends on m_Owner, so
 * ShowPopupWindow must run before it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Xceed.Chart.UIControls
{
  [Serializable()]
  [ToolboxItem( false )]
  [EditorBrowsable( EditorBrowsableState.Advanced )]
  public class PopupWindow : ScrollableControl
  {

    #region Win32 Constants[]
    /// <summary>
    /// Standard Win32 style, message and show-command values used by CreateParams, WndProc and
    /// Hooker.
    /// </summary>
    internal const int WS_POPUP = unchecked( (int)0x80000000 );
    internal const int WS_EX_TOPMOST = 0x00000008;
    internal const int WS_EX_TOOLWINDOW = 0x00000080;
    internal const int WM_DESTROY = 0x0002;
    internal const int WM_ACTIVATEAPP = 0x001C;
    internal const int WM_MOUSEACTIVATE = 0x0021;
    internal const int WM_NCLBUTTONDOWN = 0x00A1;
    internal const int WM_NCLBUTTONUP = 0x00A2;
    internal const int WM_NCRBUTTONDOWN = 0x00A4;
    internal const int WM_NCRBUTTONUP = 0x00A5;
    internal const int WM_LBUTTONDOWN = 0x0201;
    internal const int WM_RBUTTONDOWN = 0x0204;
    internal const int MA_NOACTIVATE = 3;
    internal const int SW_SHOWNOACTIVATE = 4;
    #endregion
    #region Events[]
    public event EventHandler MenuItemClicked;
    public event EventHandler ButtonItemClicked;
    public event EventHandler WindowPopup;
    public event EventHandler WindowHide;
    #endregion
    #region Internal Variables[]
    /// <summary>
    /// Extra margin added to the screen-edge tests in RecalcLocation.
    /// </summary>
    internal int m_iShadowOffset;
    [NonSerializedAttribute()]
    internal PopupWindowShadow m_Shadow;
    [NonSerializedAttribute()]
    internal PopupWindow.Hooker m_Hooker;
    [NonSerializedAttribute()]
    internal Control m_Owner;
    internal bool m_bHasShadow;
    /// <summary>
    /// True when the OS major version is 5 or higher; it also decides whether OnPaint draws the
    /// border.
    /// </summary>
    internal bool m_bCanHaveShadow;
    [NonSerializedAttribute()]
    internal Rectangle m_CallerBounds;
    /// <summary>
    /// Items are both painted and hit-tested in list order; after RecalcSize, m_Button is the last
    /// entry when HasButton is set.
    /// </summary>
    internal MenuItemCollection m_arrMenuItems;
    [NonSerializedAttribute()]
    internal PopupItem m_SelectedItem;
    [NonSerializedAttribute()]
    internal PopupItem m_Button;
    internal bool m_bHasButton;
    internal Command m_Command;
    [NonSerializedAttribute()]
    internal StatusBar m_StatusBar;
    #endregion
    #region Constructors[]
    public PopupWindow()
      : base()
    {
      // Double-buffered user painting keeps the frequent hover invalidations from flickering.
      SetStyle( ControlStyles.UserPaint, true );
      SetStyle( ControlStyles.DoubleBuffer, true );
      SetStyle( ControlStyles.AllPaintingInWmPaint, true );
      m_iShadowOffset = 4;
      m_bHasShadow = false;
      OperatingSystem o = System.Environment.OSVersion;
      Version v = o.Version;
      m_bCanHaveShadow = ( v.Major >= 5 )? true : false;
      if( m_bCanHaveShadow )
        m_bHasShadow = true;
      this.BackColor = SystemColors.Window;
      m_Hooker = new PopupWindow.Hooker( this );
      m_arrMenuItems = new MenuItemCollection( this );
      m_Button = new PopupItem();
      m_Button.m_Alignment = StringAlignment.Center;
      m_bHasButton = false;
      // The popup starts hidden, and HidePopupWindow returns early while it is hidden.
      this.Visible = false;
      m_Shadow = null;
    }
    #endregion
    #region Public Properties[]
    #region Command[]
    public Command Command
    {
      get{ return m_Command; }
      set{ m_Command = value; }
    }
    #endregion
    #region SelectedItem[]
    public PopupItem SelectedItem
    {
      get{ return m_SelectedItem; }
    }
    #endregion
    #region MenuItems[]
    public MenuItemCollection MenuItems
    {
      get{ return m_arrMenuItems; }
    }
    #endregion
    #region HasButton[]
    public bool HasButton
    {
      get{ return m_bHasButton; }
      set{ m_bHasButton = value; }
    }
    #endregion
    #region HasShadow[]
    public bool HasShadow
    {
      get{ return m_bHasShadow; }
      set{ m_bHasShadow = value; }
    }
    #endregion
    #region Button[]
    public PopupItem Button
    {
      get{ return m_Button; }
    }
    #endregion
    #region StatusBar[]
    public StatusBar StatusBar
    {
      get { return m_StatusBar; }
      set{ m_StatusBar = value; }
    }
    #endregion
    #endregion
    #region Internal Properties[]
    #region CreateParams[]
    protected override CreateParams CreateParams
    {
      get
      {
        // Built from scratch rather than from base.CreateParams, so the window has no parent, uses
        // the popup style, stays topmost, and as a tool window gets no taskbar button.
        CreateParams p = new CreateParams();
        p.Parent = IntPtr.Zero;
        p.Caption = string.Empty; // Mono's X11 window needs a caption
        p.Style = WS_POPUP;
        p.ExStyle = WS_EX_TOPMOST | WS_EX_TOOLWINDOW;
        return p;
      }
    }
    #endregion
    #endregion
    #region Event Raise Methods[]
    protected override void OnMouseLeave( EventArgs e )
    {
      if ( m_SelectedItem != null )
      {
        this.Invalidate( m_SelectedItem.Bounds );
        m_SelectedItem = null;
      }
    }

    /// <summary>
    /// With no parent window, Bounds is in screen coordinates like Control.MousePosition, so
    /// releases outside the popup are ignored. The popup hides before the click is dispatched.
    /// </summary>
    protected override void OnMouseUp( MouseEventArgs e )
    {
      if( this.Bounds.Contains( Control.MousePosition ) )
      {
        PopupItem i = GetItemFromPoint( new Point( e.X, e.Y ) );
        if( i == null )
          return;
        HidePopupWindow();
        OnItemClicked( i );
      }
    }

    /// <summary>
    /// Invalidates both the old and new hover rectangles so the highlight moves; when leaving all
    /// items, the bounds are saved before clearing so the old highlight is still repainted.
    /// </summary>
    protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
    {
      Point pt = new Point( e.X, e.Y );
      PopupItem i = GetItemFromPoint( pt );
      if ( i != null )
      {
        if ( m_SelectedItem != null )
          this.Invalidate( m_SelectedItem.Bounds );
        m_SelectedItem = i;
        this.Invalidate( i.Bounds );
        if( m_StatusBar != null )
          m_StatusBar.Panels[0].Text = i.Description;
      }
      else
      {
        if ( m_SelectedItem != null )
        {
          Rectangle r = m_SelectedItem.Bounds;
          m_SelectedItem = null;
          this.Invalidate( r );
        }
      }
    }

    /// <summary>
    /// Draws a border and then over-paints the stretch of the edge that touches the caller (top
    /// when the popup is below it, bottom otherwise) in the owner's back color. For a caller and
    /// popup both at left 100 with a caller width of 80, the line runs from x=1 to 78; delta grows
    /// to 4 when the popup is narrower than the caller.
    /// </summary>
    protected override void OnPaint(PaintEventArgs e)
    {
      Graphics g = e.Graphics;

      int x = 1 + Math.Abs(m_CallerBounds.Left - this.Bounds.Left);
      int delta = 3;
      if ( this.Width < m_CallerBounds.Width )
      {
        delta++;
      }
      Color backcolor;
      if ( m_Owner != null )
      {
        backcolor = m_Owner.BackColor;
      }
      else
        backcolor = this.BackColor;
      if ( m_bCanHaveShadow )
      {
        g.DrawRectangle( SystemPens.ControlDarkDark,
          0, 0, Width - 1, Height - 1 );
        if ( m_CallerBounds.Bottom < this.Bounds.Bottom )
          g.DrawLine( new Pen( backcolor ), x, 0,
            x + m_CallerBounds.Width - delta, 0 );
        else
          g.DrawLine( new Pen( backcolor ), x, Height - 1,
            x + m_CallerBounds.Width - delta, Height - 1 );
      }
      foreach( PopupItem i in m_arrMenuItems )
        i.Paint( g );
    }
    #endregion
    #region Unmanaged Event Overridables[]
    /// <summary>
    /// Losing or gaining app activation closes the popup and skips base processing. Mouse
    /// activation is answered with MA_NOACTIVATE and not passed on, so clicks in the popup leave
    /// the owner form active.
    /// </summary>
    protected override void WndProc( ref Message m )
    {
      switch( m.Msg )
      {
        case WM_ACTIVATEAPP:
          if( this.Visible )
            HidePopupWindow();
          break;

        case WM_MOUSEACTIVATE:
          m.Result = (IntPtr)MA_NOACTIVATE;
          return;

        default:
          base.WndProc( ref m );
          break;
      }
    }
    #endregion
    #region Dispose[]
    protected override void Dispose( bool disposing )
    {
      base.Dispose( disposing );
    }
    #endregion
    #region Public Methods[]
    #region ShowPopupWindow[]
    /// <summary>
    /// owner must be non-null and have a top-level control. Reading Handle creates the window if
    /// needed. Bounds are set after showing because the size comes from the virtual RecalcSize.
    /// </summary>
    public virtual void ShowPopupWindow( Rectangle bounds, Control owner )
    {
      OnWindowPopup();

      Interop.ShowWindow(
        this.Handle,
        SW_SHOWNOACTIVATE );

      SetPopupBounds( bounds );

      if( m_StatusBar != null )
        m_StatusBar.m_bSuspendUpdate = true;
      m_CallerBounds = bounds;
      m_Owner = owner;

      // AssignHandle to new owner
      if( (IntPtr)m_Hooker.Handle != owner.TopLevelControl.Handle )
      {
        if( m_Hooker.Handle != IntPtr.Zero )
          m_Hooker.ReleaseHandle();
        m_Hooker.AssignHandle( owner.TopLevelControl.Handle );
      }
    }
    #endregion
    #region HidePopupWindow[]

    /// <summary>
    /// Does nothing if already hidden. Otherwise it recreates the handle without the topmost style,
    /// hides, forces the owner's top-level window to repaint the area it uncovered, and restores
    /// the status bar.
    /// </summary>
    public virtual void HidePopupWindow()
    {
      if( !this.Visible )
        return;
      if( m_Shadow != null )
        m_Shadow.Dispose();
      SetTopMost( false );

      m_SelectedItem = null;
      this.Hide();

      m_Owner.TopLevelControl.Update();

      if( m_StatusBar != null )
      {
        m_StatusBar.Panels[0].Text = "Ready";
        m_StatusBar.m_bSuspendUpdate = false;
      }
      if( WindowHide != null )
        WindowHide( this, new EventArgs() );
    }
    #endregion

    #endregion
    #region Internal Methods[]
    #region SetTopMost[]
    /// <summary>
    /// RecreateHandle rebuilds the native window from CreateParams after the style change.
    /// </summary>
    internal void SetTopMost( bool topMost )
    {
      if( topMost )
        CreateParams.ExStyle |= WS_EX_TOPMOST;
      else
        CreateParams.ExStyle = WS_EX_TOOLWINDOW;
      RecreateHandle();
    }
    #endregion
    #region SetPopupBounds[]
    /// <summary>
    /// The size is computed first because the location depends on it.
    /// </summary>
    internal void SetPopupBounds( Rectangle bounds )
    {
      Size sz = RecalcSize();
      RecalcLocation( bounds, sz );
      this.Size = new Size( sz.Width, sz.Height );
    }
    #endregion
    #region RecalcLocation[]
    /// <summary>
    /// By default the popup opens below the caller, left-aligned and overlapping it by 1 px. If it
    /// would pass the right edge of the primary screen's working area, it is right-aligned to the
    /// caller when the caller itself reaches that edge, otherwise shifted left by the overflow plus
    /// the shadow offset; with a screen right of 1000, a caller spanning 900 to 950 and a width of
    /// 200, x = 900 - 100 - 4 = 796. If it would pass the bottom, it flips above the caller. Only
    /// the primary screen is considered.
    /// </summary>
    internal void RecalcLocation( Rectangle bounds, Size sz )
    {
      Rectangle screen = Screen.PrimaryScreen.WorkingArea;
      int x = bounds.Left;
      int y = bounds.Bottom - 1;
      int r = bounds.Left + sz.Width;
      int b = bounds.Bottom - 1 + sz.Height;
      if( r > screen.Right )
      {
        if( bounds.Right >= screen.Right )
          x = bounds.Right - sz.Width;
        else
          x = bounds.Left -
            ( r - screen.Right ) - m_iShadowOffset;
      }
      if( ( b + m_iShadowOffset ) > screen.Bottom )
      {
        y = bounds.Top + 1 - sz.Height;
      }

      this.Location = new Point( x, y );
    }
    #endregion
    #region RecalcSize[]
    /// <summary>
    /// Lays out columns from each item's existing Bounds. The first item sets the starting height,
    /// each Break item closes the previous column by widening it to its widest item, and the last
    /// item closes the final column. For a single 30x20 item with no button the result is 38x24;
    /// the minimum is 20x20 plus 4 in width.
    /// </summary>
    protected virtual Size RecalcSize()
    {
      int nVert = 0;
      int nHorz = 0;
      int nColumnStart = 0;

      // The button is removed so it is not measured as a grid item; it is appended again below.
      if ( m_arrMenuItems.IndexOf( m_Button ) != -1 )
      m_arrMenuItems.Remove( m_Button );
      int count;
      foreach ( PopupItem i in m_arrMenuItems )
      {
        count = m_arrMenuItems.IndexOf( i );
        if ( count == 0 )
        {
          nVert = i.Bounds.Height + 4;
          if(m_arrMenuItems.Count == 1)
            nHorz = i.Bounds.Width + 4;
        }
        else
        if ( i.m_bBreak )
        {
          nHorz += AdjustColumnWidth( count - 1, nColumnStart ) + 1;
          // A Break item that is also the last item forms a one-item column whose width is added
          // directly.
          if(count == m_arrMenuItems.Count - 1)
            nHorz += i.Bounds.Width + 1;
          nColumnStart = count;
        }
        else
        {
          // Height grows only when an item reaches below the current total, so the tallest column
          // decides the height.
          if( i.Bounds.Bottom + 2 > nVert )
            nVert += i.Bounds.Height + 1;
          if ( count == (m_arrMenuItems.Count - 1) )
            nHorz += AdjustColumnWidth(count, nColumnStart);
        }
      }
      if ( m_bHasButton )
      {
        m_arrMenuItems.Add( m_Button );
        // The button spans the whole grid width, is one system menu height plus 2 px tall, and
        // sits under the grid.
        int nHeight = ( SystemInformation.MenuHeight + 2 );
        m_Button.SetBounds(
          new Rectangle(
          2,
          nVert + 1,
          nHorz,
          nHeight ) );
        nVert += m_Button.Bounds.Height + 3;
      }
      int nMinWidth = 20;
      int nMinHeight = 20;
      // Get the size
      return new Size(
        Math.Max( nHorz, nMinWidth ) + 4,
        Math.Max( nVert, nMinHeight ) );
    }
    #endregion
    #region AdjustColumnWidth[]
    /// <summary>
    /// Walks from index down to end inclusive, first finding the widest item and then giving every
    /// item that width. Widths 20, 35 and 28 all become 35, and 35 is returned.
    /// </summary>
    internal int AdjustColumnWidth( int index, int end )
    {
      int nWidth = 0;
      for ( int i = index; i >= end; i-- )
      {
        PopupItem p = m_arrMenuItems[i];
        nWidth = Math.Max( nWidth, p.Bounds.Width );
      }
      for ( int i = index; i >= end; i-- )
      {
        PopupItem p = m_arrMenuItems[i];
        p.Width = nWidth;
      }
      return nWidth;
    }
    #endregion
    #region GetItemFromPoint[]
    /// <summary>
    /// pt is in client coordinates; the first item in list order whose bounds contain it wins, and
    /// null means no item.
    /// </summary>
    internal PopupItem GetItemFromPoint( Point pt )
    {
      foreach ( PopupItem i in m_arrMenuItems )
      {
        if ( i.Bounds.Contains( pt ) )
          return i;
      }
      return null;
    }
    #endregion
    #region OnItemClicked[]
    protected void OnItemClicked( PopupItem item )
    {
      // Disabled items ignore clicks.
      if( ! item.m_bEnabled )
        return;
      // The button is recognised by equal bounds, so any item with exactly the button's bounds is
      // treated as the button.
      if ( item.Bounds == m_Button.Bounds )
      {
        if ( ButtonItemClicked != null )
          ButtonItemClicked( m_Button, new EventArgs() );
      }
      else
      {
        // An item's Command runs with its parameter before MenuItemClicked is raised.
        if ( item.m_Command != null )
          item.m_Command.Execute( item.m_Param );
        if ( MenuItemClicked != null )
          MenuItemClicked( item, new EventArgs() );
      }
    }
    #endregion
    #region OnWindowPopup[]
    protected virtual void OnWindowPopup()
    {
      if ( WindowPopup != null )
        WindowPopup( this, new EventArgs() );
    }
    #endregion
    #region RedirectMessage[]
    internal bool RedirectMessage( IntPtr handle, ref Message m )
    {
      // Returns whatever Control.ReflectMessage reports for the given handle.
      return Control.ReflectMessage( handle, ref m );
    }
    #endregion

    #endregion

    #region Hooker[]
    /// <summary>
    /// While the popup is visible, mouse activation and button presses anywhere in the hooked
    /// window close it, except inside the caller's bounds, which are left to the caller. The
    /// message is always passed on so the click still reaches its target.
    /// </summary>
    internal class Hooker : NativeWindow
    {
      internal PopupWindow m_Window;
      internal Hooker(PopupWindow window)
      {
        m_Window = window;
      }
      protected override void WndProc( ref Message m )
      {
        if( !m_Window.Visible )
        {
          base.WndProc( ref m );
          return;
        }
        switch( m.Msg )
        {
          case WM_MOUSEACTIVATE:
          case WM_LBUTTONDOWN:
          case WM_RBUTTONDOWN:
          case WM_NCLBUTTONDOWN:
          case WM_NCLBUTTONUP:
          case WM_NCRBUTTONDOWN:
          case WM_NCRBUTTONUP:
            Rectangle r = m_Window.m_CallerBounds;
            // MousePosition is in screen coordinates, so the caller must pass screen bounds to
            // ShowPopupWindow.
            if( r.Contains( Control.MousePosition ) )
            {
              base.WndProc( ref m );
              return;
            }
            if( m_Window.Visible )
              m_Window.HidePopupWindow();
            base.WndProc( ref m );
            return;
          case WM_DESTROY:
            // Releasing on WM_DESTROY keeps the hooker from staying attached to a destroyed
            // window.
            ReleaseHandle();
            base.WndProc( ref m );
            return;
          default:
            base.WndProc( ref m );
            break;
        }
      }
    }
    #endregion
  }
}
