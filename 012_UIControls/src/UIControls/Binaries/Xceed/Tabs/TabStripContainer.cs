/*
 * Hosts a scrollable TabStrip and a panel of close and scroll buttons along the tab row of a
 * TabControl parent, whose m_Layout decides whether the strip scrolls horizontally or vertically.
 * The strip scrolls by changing its Location. The scroll buttons move it by m_iScrollAmount,
 * clamped to its ends, and EnsureVisible moves it to show a selected tab. SetBoundsCore pulls it
 * back when the container grows. After each move, UpdateButtonsState enables a scroll button only
 * while strip is hidden in that direction. UpdateTabStripContainer sizes the strip, then the
 * panel, then places the buttons, and the placement reads the panel size set just before.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Xceed.Chart.UIControls
{
   [EditorBrowsable( EditorBrowsableState.Never )]
   [ToolboxItem( false )]
   public class TabStripContainer : Panel
   {
      #region Constructor

      /// <summary>
      /// Buttons are 14x14 and each scroll click moves 20 pixels. Arrows start on and close starts
      /// off, since m_bHasClose defaults to false. The strip is created first, so the panel brought
      /// to front in CreateButtons lies above it.
      /// </summary>
      public TabStripContainer()
      {
         m_ButtonSize = new System.Drawing.Size( 14, 14 );
         m_iScrollAmount = 20;
         m_bHasArrows = true;
         CreateStripCore();
         CreateButtons();
      }
      #endregion

      #region EventHandlers

      /// <summary>
      /// The background is derived from the parent's, so it is recomputed on attach, on a parent
      /// colour change and on a system colour change.
      /// </summary>
      protected override void OnParentChanged( EventArgs e )
      {
         base.OnParentChanged( e );

         if( Parent != null )
         {
            UpdateBackColor();
         }
      }

      protected override void OnParentBackColorChanged( EventArgs e )
      {
         base.OnParentBackColorChanged( e );

         UpdateBackColor();
      }

      protected override void OnSystemColorsChanged( EventArgs e )
      {
         base.OnSystemColorsChanged( e );
         UpdateBackColor();
      }

      /// <summary>
      /// Continues the content-side edge line from the strip's far end to the end of the container,
      /// where the strip does not reach, with the same pens the strip uses.
      /// </summary>
      protected override void OnPaint( PaintEventArgs e )
      {
         TabAlign layout = ( ( TabControl )Parent ).m_Layout;
         Pen light = ( ( TabControl )Parent ).m_LightPen;
         Pen dark = ( ( TabControl )Parent ).m_DarkPen;

         switch( layout )
         {
            case TabAlign.Top:
               e.Graphics.DrawLine( light, m_Strip.Right, Height - 1, Width, Height - 1 );
               break;

            case TabAlign.Bottom:
               e.Graphics.DrawLine( dark, m_Strip.Right, 0, Width, 0 );
               break;

            case TabAlign.Left:
               e.Graphics.DrawLine( light, Width - 1, m_Strip.Bottom, Width - 1, Height );
               break;

            case TabAlign.Right:
               e.Graphics.DrawLine( dark, 0, m_Strip.Bottom, 0, Height );
               break;
         }
      }

      /// <summary>
      /// When the container grows along the tab axis while the strip is scrolled back, the strip
      /// moves forward by the growth but not past 0. With strip Left -30, growth 50 gives Left 0
      /// and growth 10 gives Left -20. Shrinking, or an unscrolled strip, leaves it alone. Outside
      /// a TabControl the bounds are passed on unchanged.
      /// </summary>
      protected override void SetBoundsCore(
        int x,
        int y,
        int width,
        int height,
        BoundsSpecified specified )
      {
         TabControl tabControl = Parent as TabControl;

         if( tabControl == null )
         {
            base.SetBoundsCore( x, y, width, height, specified );
            return;
         }

         TabAlign layout = ( ( TabControl )Parent ).m_Layout;
         int iOffset;
         int iHeightOffset;
         switch( layout )
         {
            case TabAlign.Top:
            case TabAlign.Bottom:
               if( width > Width && m_Strip.Left < 0 )
               {
                  iOffset = width - Width;

                  if( m_Strip.Left + iOffset > 0 )
                     m_Strip.Left = 0;
                  else
                     m_Strip.Left += iOffset;
               }
               break;

            case TabAlign.Left:
            case TabAlign.Right:
               if( height > Height && m_Strip.Top < 0 )
               {
                  iHeightOffset = height - Height;

                  if( m_Strip.Top + iHeightOffset > 0 )
                     m_Strip.Top = 0;
                  else
                     m_Strip.Top += iHeightOffset;
               }
               break;
         }

         base.SetBoundsCore( x, y, width, height, specified );
      }
      #endregion

      #region Methods

      /// <summary>
      /// Virtual, and called from the constructor before CreateButtons.
      /// </summary>
      internal virtual void CreateStripCore()
      {
         m_Strip = new TabStrip();
         m_Strip.Parent = this;
         m_Strip.Location = new Point( 0, 0 );
      }

      /// <summary>
      /// Lightens the parent's back colour three times in a row, so the container is much paler
      /// than its parent. Parent must be set.
      /// </summary>
      internal void UpdateBackColor()
      {
         BackColor = ControlPaint.Light( Parent.BackColor );
         BackColor = ControlPaint.Light( BackColor );
         BackColor = ControlPaint.Light( BackColor );
      }

      internal void UpdateTabStripContainer()
      {
         UpdateTabStrip();
         UpdateButtonsPanel();
         UpdateButtons();
      }

      /// <summary>
      /// The scroll buttons are parented to the panel at once. The close button is only created
      /// here and gets its parent in UpdateButtonsPanel once m_bHasClose is set.
      /// </summary>
      internal void CreateButtons()
      {
         m_ButtonsPanel = new ContainerPanel();
         m_ButtonsPanel.AutoScroll = false;
         m_ButtonsPanel.Parent = this;
         m_ButtonsPanel.Dock = DockStyle.None;
         m_ButtonsPanel.BringToFront();

         m_ButtonClose = new TabButton( TabButtonStyle.Close );
         m_ButtonClose.Click += new EventHandler( ButtonClose_Click );

         m_ButtonScrollLeft = new TabButton( TabButtonStyle.LeftScroll );
         m_ButtonScrollLeft.Parent = m_ButtonsPanel;
         m_ButtonScrollLeft.Click += new EventHandler( ButtonScrollLeft_Click );

         m_ButtonScrollRight = new TabButton( TabButtonStyle.RightScroll );
         m_ButtonScrollRight.Parent = m_ButtonsPanel;
         m_ButtonScrollRight.Click += new EventHandler( ButtonScrollRight_Click );
      }

      /// <summary>
      /// Counts one button for close and two for arrows, and sizes the panel at the far end of the
      /// tab row to 14 px per button plus 6. With close and arrows that is 3*14+6 = 48, as width
      /// for Top/Bottom or as height for Left/Right, which also uses the button width. With no
      /// buttons the panel collapses to 0 along that axis. Turning a flag off does not unparent a
      /// button; it only stops counting it.
      /// </summary>
      internal virtual void UpdateButtonsPanel()
      {
         TabAlign layout = ( ( TabControl )Parent ).m_Layout;
         int iButtons = 0;

         if( m_bHasClose )
         {
            if( m_ButtonClose.Parent == null )
            {
               m_ButtonClose.Parent = m_ButtonsPanel;
            }
            iButtons++;
         }

         if( m_bHasArrows )
         {
            if( m_ButtonScrollLeft.Parent == null )
            {
               m_ButtonScrollLeft.Parent = m_ButtonsPanel;
            }

            if( m_ButtonScrollRight.Parent == null )
            {
               m_ButtonScrollRight.Parent = m_ButtonsPanel;
            }
            iButtons += 2;
         }

         switch( layout )
         {
            case TabAlign.Top:
            case TabAlign.Bottom:
               if( iButtons > 0 )
               {
                  m_ButtonsPanel.Width = ( iButtons * m_ButtonSize.Width ) + 6;
                  m_ButtonsPanel.Height = Height;
                  m_ButtonsPanel.Location = new Point( Width - m_ButtonsPanel.Width, 0 );
               }
               else
               {
                  m_ButtonsPanel.Width = 0;
               }
               break;

            case TabAlign.Left:
            case TabAlign.Right:
               if( iButtons > 0 )
               {
                  m_ButtonsPanel.Height = ( iButtons * m_ButtonSize.Width ) + 6;
                  m_ButtonsPanel.Width = Width;
                  m_ButtonsPanel.Location = new Point( 0, Height - m_ButtonsPanel.Height );
               }
               else
               {
                  m_ButtonsPanel.Height = 0;
               }
               break;

         }
      }

      /// <summary>
      /// Centres the buttons across the panel and lays them out from 1 px with 1 px gaps. With 14
      /// px buttons, left scroll sits at 1, right scroll at 16 and close at 31; without arrows,
      /// close starts at 1. Close gets bounds even while it has no parent.
      /// </summary>
      internal virtual void UpdateButtons()
      {
         TabAlign layout = ( ( TabControl )Parent ).m_Layout;

         Point pt;
         int iVertPos;
         int iHorPos;
         switch( layout )
         {
            case TabAlign.Top:
            case TabAlign.Bottom:
               iVertPos = ( m_ButtonsPanel.Height - m_ButtonSize.Height ) / 2;
               pt = new Point( 1, iVertPos );
               if( m_bHasArrows )
               {
                  m_ButtonScrollLeft.Bounds = new Rectangle( pt, m_ButtonSize );
                  pt.X += m_ButtonSize.Width + 1;

                  m_ButtonScrollRight.Bounds = new Rectangle( pt, m_ButtonSize );
                  pt.X += m_ButtonSize.Width + 1;
               }
               m_ButtonClose.Bounds = new Rectangle( pt, m_ButtonSize );

               break;

            case TabAlign.Left:
            case TabAlign.Right:
               iHorPos = ( m_ButtonsPanel.Width - m_ButtonSize.Width ) / 2;
               pt = new Point( iHorPos, 1 );
               if( m_bHasArrows )
               {
                  m_ButtonScrollLeft.Bounds = new Rectangle( pt, m_ButtonSize );
                  pt.Y += m_ButtonSize.Height + 1;

                  m_ButtonScrollRight.Bounds = new Rectangle( pt, m_ButtonSize );
                  pt.Y += m_ButtonSize.Height + 1;
               }
               m_ButtonClose.Bounds = new Rectangle( pt, m_ButtonSize );

               break;
         }

         UpdateButtonsState();
      }

      /// <summary>
      /// Scrolling back is enabled while the strip starts before 0, and scrolling forward while its
      /// far end runs under the buttons panel. Close is enabled whenever any tab exists.
      /// </summary>
      internal virtual void UpdateButtonsState()
      {
         TabAlign layout = ( ( TabControl )Parent ).m_Layout;

         switch( layout )
         {
            case TabAlign.Top:
            case TabAlign.Bottom:
               m_ButtonScrollLeft.Enabled = m_Strip.Location.X < 0;
               m_ButtonScrollRight.Enabled = m_Strip.Right > m_ButtonsPanel.Left;
               break;

            case TabAlign.Left:
            case TabAlign.Right:
               m_ButtonScrollLeft.Enabled = m_Strip.Top < 0;
               m_ButtonScrollRight.Enabled = m_Strip.Bottom > m_ButtonsPanel.Top;
               break;
         }

         m_ButtonClose.Enabled = m_Strip.m_arrTabs.Count > 0;
      }

      /// <summary>
      /// Matches only the strip's size across the tab axis to the container; its length is set by
      /// TabStrip.CalcSize.
      /// </summary>
      internal virtual void UpdateTabStrip()
      {
         TabAlign layout = ( ( TabControl )Parent ).m_Layout;

         switch( layout )
         {
            case TabAlign.Top:
            case TabAlign.Bottom:
               m_Strip.Height = Height;
               break;

            case TabAlign.Left:
            case TabAlign.Right:
               m_Strip.Width = Width;
               break;
         }
      }

      /// <summary>
      /// Left and Top add the offset, moving the strip toward positive coordinates to reveal
      /// earlier tabs, while Right and Bottom subtract it. None of the four clamps.
      /// </summary>
      internal void ScrollStripLeft( int offset )
      {
         m_Strip.Location = new Point( m_Strip.Location.X + offset, m_Strip.Location.Y );
      }

      internal void ScrollStripRight( int offset )
      {
         m_Strip.Location = new Point( m_Strip.Location.X - offset, m_Strip.Location.Y );
      }

      internal void ScrollStripTop( int offset )
      {
         m_Strip.Location = new Point( m_Strip.Location.X, m_Strip.Location.Y + offset );
      }

      internal void ScrollStripBottom( int offset )
      {
         m_Strip.Location = new Point( m_Strip.Location.X, m_Strip.Location.Y - offset );
      }

      /// <summary>
      /// Uses only horizontal edges. A fully visible tab returns without updating the buttons. A
      /// tab cut off on the left scrolls so its left edge meets the visible left edge. One cut off
      /// on the right scrolls 6 px further, so with visible right 200 and tab right 230 the strip
      /// moves 36 px.
      /// </summary>
      internal void EnsureVisible( Tab tab )
      {
         Rectangle rcTab = tab.m_Bounds;
         Rectangle rcVis = m_Strip.GetVisibleStrip();

         if( rcVis.Contains( rcTab ) )
            return;

         if( rcTab.Left < rcVis.Left )
         {
            ScrollStripLeft( rcVis.Left - rcTab.Left );
         }
         else if( rcTab.Right > rcVis.Right )
         {
            ScrollStripRight( ( rcTab.Right - rcVis.Right ) + 6 );
         }

         UpdateButtonsState();
      }

      #endregion

      #region EventHandlers

      protected virtual void ButtonClose_Click( object sender, EventArgs e )
      {
         // Removes the selected tab from the strip, then its page from the TabControl's controls
         // and page list, and disposes the page.
         Tab tab = m_Strip.m_SelectedTab;

         m_Strip.m_arrTabs.Remove( tab );
         Parent.Controls.Remove( tab.m_TabPage );
         ( ( TabControl )Parent ).m_arrTabPages.Remove( tab.m_TabPage );
         tab.m_TabPage.Dispose();

         // When no tabs remain the strip is only repainted; otherwise the remaining tabs are
         // re-arranged.
         if( m_Strip.m_arrTabs.Count == 0 )
         {
            m_Strip.Refresh();
         }
         else
         {
            m_Strip.ArrangeTabs();
         }

         UpdateButtonsState();
      }

      /// <summary>
      /// Moves the strip back by 20 px but not past 0: at Left -12 the step shrinks to 12 and Left
      /// ends at 0.
      /// </summary>
      protected virtual void ButtonScrollLeft_Click( object sender, EventArgs e )
      {
         int iScroll = m_iScrollAmount;
         TabAlign layout = ( ( TabControl )Parent ).m_Layout;

         switch( layout )
         {
            case TabAlign.Top:
            case TabAlign.Bottom:
               if( m_Strip.Left + iScroll > 0 )
               {
                  iScroll = -m_Strip.Left;
               }
               ScrollStripLeft( iScroll );
               break;

            case TabAlign.Left:
            case TabAlign.Right:
               if( m_Strip.Top + iScroll > 0 )
               {
                  iScroll = -m_Strip.Top;
               }
               ScrollStripTop( iScroll );
               break;
         }

         UpdateButtonsState();
      }

      /// <summary>
      /// Moves the strip forward by 20 px but stops when its far end reaches the buttons panel.
      /// With Right 310 and panel Left 300, the step is cut to 10.
      /// </summary>
      protected virtual void ButtonScrollRight_Click( object sender, EventArgs e )
      {
         int iScroll = m_iScrollAmount;
         TabAlign layout = ( ( TabControl )Parent ).m_Layout;

         switch( layout )
         {
            case TabAlign.Top:
            case TabAlign.Bottom:
               if( m_Strip.Right - iScroll < m_ButtonsPanel.Left )
               {
                  iScroll = m_Strip.Right - m_ButtonsPanel.Left;
               }
               ScrollStripRight( iScroll );
               break;

            case TabAlign.Left:
            case TabAlign.Right:
               if( m_Strip.Bottom - iScroll < m_ButtonsPanel.Top )
               {
                  iScroll = m_Strip.Bottom - m_ButtonsPanel.Top;
               }
               ScrollStripBottom( iScroll );
               break;
         }

         UpdateButtonsState();
      }
      #endregion

      #region Fields

      /// <summary>
      /// Scrolled by moving its Location inside this container.
      /// </summary>
      internal TabStrip m_Strip;
      internal TabButton m_ButtonClose;
      internal TabButton m_ButtonScrollLeft;
      internal TabButton m_ButtonScrollRight;
      internal ContainerPanel m_ButtonsPanel;
      /// <summary>
      /// Defaults to false, which keeps the close button unparented and uncounted.
      /// </summary>
      internal bool m_bHasClose;
      internal bool m_bHasArrows;
      internal System.Drawing.Size m_ButtonSize;
      /// <summary>
      /// Pixels moved per scroll button click, 20 by default.
      /// </summary>
      internal int m_iScrollAmount;
      #endregion
   }
}
