/*
 * Sets up a double-buffered, user-painted strip that can take focus. The strip holds one
 * StringFormat (centred, no wrap, ellipsis) that every Tab.Paint shares. ArrangeTabs places the
 * tabs end to end, sizes the strip through CalcSize, and drops a selected tab that is no longer in
 * the collection. When the strip's container has a buttons panel, it also selects the first tab if
 * none is selected. ArrangeTabs does nothing until the strip has a parent, and for a plain strip
 * until that parent sits in a TabControl.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Xceed.Chart.UIControls
{
   internal partial class TabStrip
   {
      #region Constructor

      internal TabStrip()
      {
         SetStyle( ControlStyles.UserPaint, true );
         SetStyle( ControlStyles.DoubleBuffer, true );
         SetStyle( ControlStyles.AllPaintingInWmPaint, true );
         SetStyle( ControlStyles.Selectable, true );
         TabStop = true;

         m_arrTabs = new TabCollection( this );
         m_Format = new StringFormat();
         m_Format.Alignment = StringAlignment.Center;
         m_Format.LineAlignment = StringAlignment.Center;
         m_Format.FormatFlags = StringFormatFlags.NoWrap;
         m_Format.Trimming = StringTrimming.EllipsisCharacter;
         m_ToolTip = new ToolTip();
         // The width is the minimum tab length used by Tab.MeasureLength.
         m_TabSize = new Size( 40, 18 );
         m_ImageSize = new Size( 16, 16 );
         m_TabColor = SystemColors.Control;
         m_bSelectable = true;
         m_bShowToolTips = true;
      }
      #endregion

      #region Methods

      /// <summary>
      /// Lays the tabs out one after the other along the strip, sizes the strip to them and
      /// keeps a tab selected.
      /// </summary>
      internal void ArrangeTabs()
      {
         if( Parent == null )
            return;

         // a TabControl's strip is laid out once its container is in the TabControl
         TabControl tabControl = Parent.Parent as TabControl;
         // An MdiTabStrip is laid out without a TabControl, always with Top alignment.
         if( tabControl == null && !( this is MdiTabStrip ) )
            return;

         TabAlign layout = ( tabControl == null ) ? TabAlign.Top : tabControl.m_Layout;
         // Tabs fill the container across the strip. For example, a Top strip in a container 22 px
         // high gets tabs 19 px high at y = 2; Bottom puts them at y = 1.
         int iThickness = ( layout == TabAlign.Top || layout == TabAlign.Bottom ) ? Parent.Height : Parent.Width;
         int iPos = 2;

         // A 1×1 bitmap supplies a Graphics for measuring text outside of painting.
         using( Bitmap bmp = new Bitmap( 1, 1 ) )
         using( Graphics g = Graphics.FromImage( bmp ) )
         {
            foreach( Tab tab in m_arrTabs )
            {
               int iLength = tab.MeasureLength( g );
               switch( layout )
               {
                  case TabAlign.Top:
                     tab.m_Bounds = new Rectangle( iPos, 2, iLength, iThickness - 3 );
                     break;
                  case TabAlign.Bottom:
                     tab.m_Bounds = new Rectangle( iPos, 1, iLength, iThickness - 3 );
                     break;
                  case TabAlign.Left:
                     tab.m_Bounds = new Rectangle( 2, iPos, iThickness - 3, iLength );
                     break;
                  case TabAlign.Right:
                     tab.m_Bounds = new Rectangle( 1, iPos, iThickness - 3, iLength );
                     break;
               }
               // Tabs touch end to end from offset 2. For example, lengths 40 and 63 give spans
               // 2–42 and 42–105.
               iPos += iLength;
            }
         }

         CalcSize();

         // A selected tab that has been removed from the collection is forgotten here, before
         // anything is selected again.
         if( m_SelectedTab != null && !m_arrTabs.Contains( m_SelectedTab ) )
            m_SelectedTab = null;

         TabStripContainer container = Parent as TabStripContainer;
         // Automatic selection of the first tab, and the button state update, happen only inside a
         // container with a buttons panel.
         if( container != null && container.m_ButtonsPanel != null )
         {
            if( m_SelectedTab == null && m_arrTabs.Count > 0 )
               SetSelected( m_arrTabs[0] );
            container.UpdateButtonsState();
         }

         Invalidate();
      }
      #endregion
   }
}
