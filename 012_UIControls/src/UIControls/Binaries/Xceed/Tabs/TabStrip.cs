/*
 * Draws a row of tabs inside a TabStripContainer and handles selecting and reordering them; the
 * container's parent is the TabControl that supplies alignment and pens. Every selection goes
 * through SetSelected, which swaps the visible TabPage, repaints the old and new tab areas, asks
 * the container to scroll the tab into view and sets m_bFireSelectedTabChange. A later left
 * mouse-up turns that flag into one SelectedTabChanged event and clears it. Arrow keys cycle the
 * selection with wrap-around, and dragging the selected tab over another swaps their places in
 * m_arrTabs. MdiTabStrip keeps the same state but leaves TabPage visibility alone, never takes
 * focus and always lays out horizontally.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Xceed.Chart.Utilities;

namespace Xceed.Chart.UIControls
{
   internal partial class TabStrip : Control
   {
      #region EventHandlers

      /// <summary>
      /// Acts only while the strip has focus and holds tabs. With 3 tabs and the first selected,
      /// Left wraps to index 2, and Right from index 2 wraps to 0. Returning true consumes the key,
      /// so the form does not move focus.
      /// </summary>
      protected override bool ProcessDialogKey( Keys keyData )
      {
         if( !Focused || m_arrTabs.Count == 0 )
         {
            return base.ProcessDialogKey( keyData );
         }

         Tab tab = m_SelectedTab;
         int iIndex = m_arrTabs.IndexOf( tab );
         switch( keyData )
         {
            case Keys.Left:
               if( iIndex == 0 )
               {
                  iIndex = m_arrTabs.Count - 1;
               }
               else
               {
                  iIndex--;
               }
               SetSelected( m_arrTabs[iIndex] );
               return true;

            case Keys.Right:
               if( iIndex == m_arrTabs.Count - 1 )
               {
                  iIndex = 0;
               }
               else
               {
                  iIndex++;
               }
               SetSelected( m_arrTabs[iIndex] );
               return true;

            default:
               return base.ProcessDialogKey( keyData );
         }
      }

      /// <summary>
      /// Invalidates only the selected tab's bounds when focus arrives, so the rest of the strip is
      /// not repainted.
      /// </summary>
      protected override void OnGotFocus( EventArgs e )
      {
         Tab tab = m_SelectedTab;
         if( tab != null )
         {
            Invalidate( tab.m_Bounds );
         }
         base.OnGotFocus( e );
      }

      protected override void OnLostFocus( EventArgs e )
      {
         Tab tab = m_SelectedTab;
         if( tab != null )
         {
            Invalidate( tab.m_Bounds );
         }
         base.OnLostFocus( e );
      }

      /// <summary>
      /// Tabs are arranged as soon as the strip is attached; detaching, with Parent null, skips
      /// this.
      /// </summary>
      protected override void OnParentChanged( EventArgs e )
      {
         base.OnParentChanged( e );

         if( Parent != null )
         {
            ArrangeTabs();
         }
      }

      /// <summary>
      /// Other buttons return before base.OnMouseDown, so MouseDown is not raised for them.
      /// </summary>
      protected override void OnMouseDown( MouseEventArgs e )
      {
         if( e.Button != MouseButtons.Left )
            return;

         Point pt = new Point( e.X, e.Y );

         Tab tabHit = TabFromPoint( pt );

         // A click on empty strip space or on the tab already selected changes no selection, but
         // can still give the strip focus when it is selectable.
         if( tabHit != null && !tabHit.m_bSelected )
         {
            SetSelected( tabHit );
         }

         if( m_bSelectable && !Focused )
         {
            Focus();
         }

         base.OnMouseDown( e );
      }

      protected override void OnMouseUp( MouseEventArgs e )
      {
         // The cursor is reset for every button, which undoes the SizeAll cursor set while
         // dragging.
         Cursor = Cursors.Default;

         if( e.Button != MouseButtons.Left )
            return;

         // A click selects on press but raises the event here on release, once per pending change.
         if( m_bFireSelectedTabChange )
         {
            OnSelectedTabChanged();
         }
         m_bFireSelectedTabChange = false;
      }

      protected override void OnPaint( PaintEventArgs e )
      {
         // Parent.Parent is cast to TabControl, so the strip must sit in a container inside a
         // TabControl before it paints.
         TabAlign layout = ( ( TabControl )Parent.Parent ).m_Layout;
         Pen dark = ( ( TabControl )Parent.Parent ).m_DarkPen;
         Pen light = ( ( TabControl )Parent.Parent ).m_LightPen;
         SolidBrush sbBackground = new SolidBrush( SystemColors.Control );

         Rectangle rcTab;
         Rectangle rcSel = Rectangle.Empty;
         Tab tabSel = m_SelectedTab;

         if( tabSel != null )
         {
            rcSel = tabSel.m_Bounds;
         }

         foreach( Tab tab in m_arrTabs )
         {
            rcTab = tab.m_Bounds;
            // Bounds grow by one pixel on each side, so a dirty area touching only a tab's outer
            // edge still repaints that tab.
            rcTab.Inflate( 1, 1 );
            if( rcTab.IntersectsWith( e.ClipRectangle ) )
            {
               tab.Paint( e.Graphics, sbBackground );
            }
         }

         // Draws the edge line on the content side in two pieces, leaving a gap under the selected
         // tab. With no selection rcSel is empty at (0,0), so for Top the first piece has zero
         // length and the second runs from x 1 to Width.
         switch( layout )
         {
            case TabAlign.Top:
               e.Graphics.DrawLine( light, 0, Height - 1, rcSel.Left, Height - 1 );
               e.Graphics.DrawLine( light, rcSel.Right + 1, Height - 1, Width, Height - 1 );
               break;

            case TabAlign.Bottom:
               e.Graphics.DrawLine( dark, 0, 0, rcSel.Left, 0 );
               e.Graphics.DrawLine( dark, rcSel.Right + 1, 0, Width, 0 );
               break;

            case TabAlign.Left:
               e.Graphics.DrawLine( light, Width - 1, Height - 1, Width - 1, rcSel.Bottom );
               e.Graphics.DrawLine( light, Width - 1, rcSel.Top, Width - 1, 0 );
               break;

            case TabAlign.Right:
               e.Graphics.DrawLine( dark, 0, 0, 0, rcSel.Top );
               e.Graphics.DrawLine( dark, 0, rcSel.Bottom, 0, Height );
               break;
         }
      }

      protected override void OnMouseMove( MouseEventArgs e )
      {
         Point pt = new Point( e.X, e.Y );
         Tab tabInUnder = TabFromPoint( pt );

         // Hovering with no button held only updates the tooltip when tooltips are shown. Dragging
         // needs the left button and a selected tab.
         if( e.Button != MouseButtons.Left || m_SelectedTab == null )
         {
            if( e.Button == 0 && m_bShowToolTips )
            {
               SetToolTip( tabInUnder );
            }

            base.OnMouseMove( e );
            return;
         }

         if( !m_bAllowTabReorder )
            return;

         Cursor = Cursors.SizeAll;

         // Hovering over the dragged tab itself or over empty space does nothing, though the
         // cursor stays SizeAll.
         if( tabInUnder == null || tabInUnder == m_SelectedTab )
            return;

         Rectangle visibleStrip = GetVisibleStrip();

         // The swap happens only inside the part not covered by scrolling or the buttons panel.
         if( !visibleStrip.Contains( pt ) )
         {
            base.OnMouseMove( e );
            return;
         }

         // Swaps the two positions: dragging the selected tab at index 1 over index 3 puts it at 3
         // and the other tab at 1.
         int iIndexOfOriginalTab = m_arrTabs.IndexOf( tabInUnder );
         int iIndexOfSelectedTab = m_arrTabs.IndexOf( m_SelectedTab );

         m_arrTabs.SetIndex( tabInUnder, iIndexOfSelectedTab );
         m_arrTabs.SetIndex( m_SelectedTab, iIndexOfOriginalTab );

         ArrangeTabs();

         // After the re-arrange, the pointer is moved to the centre of the selected tab's new
         // bounds in screen coordinates, so the next move starts over the dragged tab rather than
         // over the tab just swapped.
         Rectangle rcScreen = RectangleToScreen( m_SelectedTab.m_Bounds );
         Point pt2 = new Point( rcScreen.Left + rcScreen.Width / 2, rcScreen.Top + rcScreen.Height / 2 );
         Cursor.Position = pt2;

         base.OnMouseMove( e );
      }

      #endregion

      #region Events

      internal event EventHandler SelectedTabChanged;
      #endregion

      #region Methods

      /// <summary>
      /// Returns, in strip coordinates, the part of the strip that can be seen. If the strip is
      /// scrolled to Left -50, X becomes 2 + 50 = 52, and the width is the container width minus
      /// the buttons panel width. Only Left is used, so vertical layouts get no scroll offset.
      /// Parent must be a TabStripContainer.
      /// </summary>
      internal Rectangle GetVisibleStrip()
      {
         TabStripContainer container = Parent as TabStripContainer;

         int iStripLeft = 2;
         int iStripTop = 0;
         if( Left < 0 )
         {
            iStripLeft += Math.Abs( Left );
         }

         int iStripWidth = container.Width - container.m_ButtonsPanel.Width;
         int iStripHeight = Height;

         return new Rectangle( iStripLeft, iStripTop, iStripWidth, iStripHeight );
      }

      internal void OnSelectedTabChanged()
      {
         if( SelectedTabChanged != null )
         {
            SelectedTabChanged( this, new EventArgs() );
         }
      }

      internal Pen GetPen()
      {
         return ( ( TabControl )Parent.Parent ).m_DarkPen;
      }

      /// <summary>
      /// Along the tab axis the strip gets the summed tab lengths plus 3, and across it the
      /// parent's size. Without a parent it does nothing.
      /// </summary>
      internal virtual void CalcSize()
      {
         if( Parent == null )
         {
            return;
         }

         Size sizeStrip = GetStripSize();
         TabAlign layout = ( ( TabControl )Parent.Parent ).m_Layout;

         switch( layout )
         {
            case TabAlign.Top:
            case TabAlign.Bottom:
               Width = sizeStrip.Width + 3;
               Height = Parent.Height;
               break;

            case TabAlign.Left:
            case TabAlign.Right:
               Width = Parent.Width;
               Height = sizeStrip.Height + 3;
               break;
         }
      }

      /// <summary>
      /// Starts at 2 and adds both the width and the height of every tab; callers use only the part
      /// along their axis. Three tabs 60 wide give width 182, which CalcSize turns into 185.
      /// </summary>
      internal Size GetStripSize()
      {
         Size sizeStrip = new Size( 2, 2 );

         foreach( Tab tab in m_arrTabs )
         {
            sizeStrip.Width += tab.m_Bounds.Width;
            sizeStrip.Height += tab.m_Bounds.Height;
         }

         return sizeStrip;
      }

      /// <summary>
      /// The TabControl's layout is suspended while page visibility changes, then resumed at the
      /// end. The repaint area is the union of the new and old tab bounds, each grown by one pixel.
      /// tab must not be null, and reselecting the current tab runs the whole sequence again.
      /// </summary>
      internal virtual void SetSelected( Tab tab )
      {
         Parent.Parent.SuspendLayout();

         Rectangle rcInvalidate = tab.m_Bounds;
         rcInvalidate.Inflate( 1, 1 );
         if( m_SelectedTab != null )
         {
            m_SelectedTab.m_bSelected = false;
            m_SelectedTab.m_TabPage.Visible = false;
            Rectangle rcOldSel = m_SelectedTab.m_Bounds;
            rcOldSel.Inflate( 1, 1 );
            rcInvalidate = Rectangle.Union( rcInvalidate, rcOldSel );
         }

         tab.m_bSelected = true;
         m_SelectedTab = tab;
         tab.m_TabPage.Visible = true;
         m_bFireSelectedTabChange = true;

         Invalidate( rcInvalidate );

         ( ( TabStripContainer )Parent ).EnsureVisible( tab );

         Parent.Parent.ResumeLayout();
      }

      /// <summary>
      /// Returns the first tab whose bounds contain the point, in strip coordinates, or null.
      /// </summary>
      internal Tab TabFromPoint( Point pt )
      {
         foreach( Tab tab in m_arrTabs )
         {
            if( tab.m_Bounds.Contains( pt ) )
            {
               return tab;
            }
         }
         return null;
      }

      internal virtual void SetToolTip( Tab tab )
      {
         // A null tab clears every tooltip when the ToolTip is active. An empty text keeps the
         // current tooltip, and an unchanged text is not set again.
         if( tab == null )
         {
            if( m_ToolTip.Active )
            {
               m_ToolTip.RemoveAll();
            }
         }
         else
         {
            string toolTipText = tab.m_TabPage.m_sToolTip;

            if( toolTipText != "" && m_ToolTip.GetToolTip( this ) != toolTipText )
            {
               m_ToolTip.Active = false;
               m_ToolTip.SetToolTip( this, toolTipText );
               m_ToolTip.Active = true;
            }
         }
      }
      #endregion

      #region Properties

      /// <summary>
      /// Changing the value recreates the window handle after setting the Selectable style and
      /// TabStop.
      /// </summary>
      internal bool Selectable
      {
         get { return m_bSelectable; }
         set
         {
            m_bSelectable = value;
            if( value )
            {
               SetStyle( ControlStyles.Selectable, true );
               TabStop = true;
               RecreateHandle();
            }
            else
            {
               SetStyle( ControlStyles.Selectable, false );
               TabStop = false;
               RecreateHandle();
            }
         }
      }
      #endregion

      #region Fields

      internal Size m_TabSize;
      internal Color m_TabColor;
      internal ImageList m_ImageList;
      /// <summary>
      /// Tab order used for painting, hit testing, arrow keys and drag swaps.
      /// </summary>
      internal TabCollection m_arrTabs;
      internal StringFormat m_Format;
      internal ToolTip m_ToolTip;
      internal Size m_ImageSize;
      internal bool m_bSelectable;
      /// <summary>
      /// Set by SetSelected, and cleared on left mouse-up after SelectedTabChanged is raised.
      /// </summary>
      internal bool m_bFireSelectedTabChange;
      internal bool m_bAllowTabReorder;
      internal bool m_bShowToolTips;
      /// <summary>
      /// Current tab or null; SetSelected keeps its m_bSelected true and clears it on the previous
      /// tab.
      /// </summary>
      internal Tab m_SelectedTab;
      #endregion
   }


   /// <summary>
   /// A strip that is never selectable or a tab stop, swallows dialog keys, shows no tooltips and
   /// selects without touching TabPage visibility or the TabControl layout. Its painting and sizing
   /// ignore the TabControl alignment.
   /// </summary>
   internal class MdiTabStrip : TabStrip
   {
      internal MdiTabStrip()
      {
         SetStyle( ControlStyles.Selectable, false );
         TabStop = false;
         m_bSelectable = false;
         m_Format.Alignment = StringAlignment.Near;
      }

      protected override bool ProcessDialogKey( Keys keyData )
      {
         // Returning false for every key means arrow keys never cycle tabs here.
         return false;
      }

      protected override void OnGotFocus( EventArgs e )
      {
         base.OnGotFocus( e );
      }

      /// <summary>
      /// base.OnLostFocus is not called, so LostFocus is not raised and nothing is invalidated.
      /// </summary>
      protected override void OnLostFocus( EventArgs e )
      {
      }

      protected override void OnPaint( PaintEventArgs e )
      {
         SolidBrush sbBackground = new SolidBrush( SystemColors.Control );
         Rectangle rcTab;
         Rectangle rcSel = Rectangle.Empty;
         Tab tabSel = m_SelectedTab;

         if( tabSel != null )
         {
            rcSel = tabSel.m_Bounds;
         }

         foreach( Tab tab in m_arrTabs )
         {
            rcTab = tab.m_Bounds;
            rcTab.Inflate( 1, 1 );
            if( rcTab.IntersectsWith( e.ClipRectangle ) )
            {
               tab.Paint( e.Graphics, sbBackground );
            }
         }

         // The line is always drawn along the bottom edge with the system light pen, with a gap
         // under the selected tab.
         e.Graphics.DrawLine( SystemPens.ControlLightLight, 0, Height - 1, rcSel.Left, Height - 1 );
         e.Graphics.DrawLine( SystemPens.ControlLightLight, rcSel.Right + 1, Height - 1, Width, Height - 1 );
      }

      internal override void SetToolTip( Tab tab )
      {
      }

      internal override void CalcSize()
      {
         if( Parent == null )
         {
            return;
         }

         Size sizeStrip = GetStripSize();

         // Always sizes horizontally: width is the summed tab widths plus 3.
         Width = sizeStrip.Width + 3;
         Height = Parent.Height;
      }

      /// <summary>
      /// Like the base selection, but only the strip repaint and the scroll position respond; pages
      /// and TabControl layout stay as they are.
      /// </summary>
      internal override void SetSelected( Tab tab )
      {
         Rectangle rcInvalidate = tab.m_Bounds;
         rcInvalidate.Inflate( 1, 1 );
         if( m_SelectedTab != null )
         {
            m_SelectedTab.m_bSelected = false;
            Rectangle rcOldSel = m_SelectedTab.m_Bounds;
            rcOldSel.Inflate( 1, 1 );
            rcInvalidate = Rectangle.Union( rcInvalidate, rcOldSel );
         }

         tab.m_bSelected = true;
         m_SelectedTab = tab;
         m_bFireSelectedTabChange = true;

         Invalidate( rcInvalidate );

         ( ( TabStripContainer )Parent ).EnsureVisible( tab );
      }
   }
}
