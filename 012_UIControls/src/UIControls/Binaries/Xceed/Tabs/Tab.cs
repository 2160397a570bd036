/*
 * Holds one tab of a strip. TabStrip.ArrangeTabs calls MeasureLength and writes m_Bounds, and
 * Paint then draws the tab inside those bounds. The alignment comes from a TabControl two levels
 * above the strip (the strip's Parent's Parent), or is Top when there is none; MdiTab overrides
 * both GetText and GetLayout. Paint briefly adds the vertical flag to the strip's shared
 * StringFormat and removes it again, so those two steps must stay paired.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Xceed.Chart.UIControls
{
   /// <summary>
   /// One tab of a TabStrip: its bounds in the strip, the page it selects, and its painting
   /// for each TabAlign.
   /// </summary>
   internal class Tab
   {
      #region Constructor

      internal Tab( TabPage page, TabStrip strip )
      {
         m_TabPage = page;
         m_Strip = strip;
         // -1 means no image, and GetImage returns null for it.
         m_iImageIndex = -1;
      }
      #endregion

      #region Methods

      internal virtual string GetText()
      {
         // This reads the page's text, so a base Tab needs a non-null page; MdiTab passes null but
         // overrides this method.
         return m_TabPage.m_sText;
      }

      internal virtual TabAlign GetLayout()
      {
         // The strip sits in a container, and the container's parent is the TabControl; a strip
         // outside one lays its tabs out as Top.
         TabControl tabControl = ( m_Strip.Parent == null ) ? null : m_Strip.Parent.Parent as TabControl;
         return ( tabControl == null ) ? TabAlign.Top : tabControl.m_Layout;
      }

      internal Image GetImage()
      {
         ImageList images = m_Strip.m_ImageList;
         // Any index outside the list gives no image. For example, index 5 with 3 images returns
         // null, as does -1.
         if( images == null || m_iImageIndex < 0 || m_iImageIndex >= images.Images.Count )
            return null;
         return images.Images[m_iImageIndex];
      }

      /// <summary>
      /// Length of the tab along the strip: text, image and padding.
      /// </summary>
      internal int MeasureLength( Graphics g )
      {
         // Text width is rounded up and 12 px of padding added. For example, text 50.3 px wide
         // gives 51 + 12 = 63, and a 16 px image adds 18 to make 81.
         int iLength = ( int )Math.Ceiling( g.MeasureString( GetText(), m_Strip.Font ).Width ) + 12;
         if( GetImage() != null )
            iLength += m_Strip.m_ImageSize.Width + 2;
         // The strip's minimum tab width wins for short captions: 10 px of text gives 22, raised
         // to 40 with the strip's default m_TabSize.
         return Math.Max( iLength, m_Strip.m_TabSize.Width );
      }

      internal void Paint( Graphics g, SolidBrush background )
      {
         TabControl tabControl = ( m_Strip.Parent == null ) ? null : m_Strip.Parent.Parent as TabControl;
         Pen light = ( tabControl == null ) ? SystemPens.ControlLightLight : tabControl.m_LightPen;
         Pen dark = ( tabControl == null ) ? SystemPens.ControlDark : tabControl.m_DarkPen;
         TabAlign layout = GetLayout();
         Rectangle rc = m_Bounds;

         if( m_bSelected )
         {
            background.Color = m_Strip.m_TabColor;
            // Each case fills the tab one pixel past its bounds on the side facing the page and
            // draws no edge there, so the selected tab looks joined to the page. Light edges go on
            // the top and left, dark ones on the bottom and right.
            switch( layout )
            {
               case TabAlign.Top:
                  g.FillRectangle( background, rc.Left, rc.Top, rc.Width, rc.Height + 1 );
                  g.DrawLine( light, rc.Left, rc.Bottom, rc.Left, rc.Top );
                  g.DrawLine( light, rc.Left, rc.Top, rc.Right, rc.Top );
                  g.DrawLine( dark, rc.Right, rc.Top + 1, rc.Right, rc.Bottom );
                  break;

               case TabAlign.Bottom:
                  g.FillRectangle( background, rc.Left, rc.Top - 1, rc.Width, rc.Height + 1 );
                  g.DrawLine( light, rc.Left, rc.Top, rc.Left, rc.Bottom );
                  g.DrawLine( dark, rc.Left, rc.Bottom, rc.Right, rc.Bottom );
                  g.DrawLine( dark, rc.Right, rc.Bottom, rc.Right, rc.Top );
                  break;

               case TabAlign.Left:
                  g.FillRectangle( background, rc.Left, rc.Top, rc.Width + 1, rc.Height );
                  g.DrawLine( light, rc.Right, rc.Top, rc.Left, rc.Top );
                  g.DrawLine( light, rc.Left, rc.Top, rc.Left, rc.Bottom );
                  g.DrawLine( dark, rc.Left + 1, rc.Bottom, rc.Right, rc.Bottom );
                  break;

               case TabAlign.Right:
                  g.FillRectangle( background, rc.Left - 1, rc.Top, rc.Width + 1, rc.Height );
                  g.DrawLine( light, rc.Left, rc.Top, rc.Right, rc.Top );
                  g.DrawLine( dark, rc.Right, rc.Top, rc.Right, rc.Bottom );
                  g.DrawLine( dark, rc.Right, rc.Bottom, rc.Left, rc.Bottom );
                  break;
            }
         }
         else
         {
            // a short separator after each unselected tab
            if( layout == TabAlign.Top || layout == TabAlign.Bottom )
               g.DrawLine( dark, rc.Right, rc.Top + 3, rc.Right, rc.Bottom - 3 );
            else
               g.DrawLine( dark, rc.Left + 3, rc.Bottom, rc.Right - 3, rc.Bottom );
         }

         // The text starts with the whole tab, and an image takes its space off the front.
         Rectangle rcText = rc;
         Image image = GetImage();
         if( image != null )
         {
            Size sz = m_Strip.m_ImageSize;
            Rectangle rcImage;
            if( layout == TabAlign.Top || layout == TabAlign.Bottom )
            {
               // Horizontal tabs put the image 4 px in and centre it across. For example, a tab 20
               // px high with a 16 px image places it at Top + 2.
               rcImage = new Rectangle( rc.Left + 4, rc.Top + ( rc.Height - sz.Height ) / 2, sz.Width, sz.Height );
               rcText.X += sz.Width + 2;
               rcText.Width -= sz.Width + 2;
            }
            else
            {
               rcImage = new Rectangle( rc.Left + ( rc.Width - sz.Width ) / 2, rc.Top + 4, sz.Width, sz.Height );
               rcText.Y += sz.Height + 2;
               rcText.Height -= sz.Height + 2;
            }
            DrawHelper.DrawImage( g, image, rcImage, 0, 0, false, !m_bSelected );
         }

         // This is the strip's single StringFormat, shared by every tab, so the vertical flag set
         // here must be cleared below, or later horizontal tabs would draw vertical text.
         StringFormat format = m_Strip.m_Format;
         bool bVertical = ( layout == TabAlign.Left || layout == TabAlign.Right );
         if( bVertical )
            format.FormatFlags |= StringFormatFlags.DirectionVertical;

         // Selected tabs use the normal text colour and the others a darker grey; the brush is
         // disposed right after drawing.
         SolidBrush text = new SolidBrush( m_bSelected ? SystemColors.ControlText : SystemColors.ControlDarkDark );
         g.DrawString( GetText(), m_Strip.Font, text, rcText, format );
         text.Dispose();

         if( bVertical )
            format.FormatFlags &= ~StringFormatFlags.DirectionVertical;

         // The focus rectangle, inset 3 px, appears only on the selected tab and only while the
         // strip has keyboard focus.
         if( m_bSelected && m_Strip.Focused )
         {
            Rectangle rcFocus = rc;
            rcFocus.Inflate( -3, -3 );
            ControlPaint.DrawFocusRectangle( g, rcFocus );
         }
      }
      #endregion

      #region Fields

      /// <summary>
      /// These are strip client coordinates, set by TabStrip.ArrangeTabs.
      /// </summary>
      internal Rectangle m_Bounds;
      internal TabPage m_TabPage;
      internal TabStrip m_Strip;
      /// <summary>
      /// Paint chooses between the filled, edged look and the separator-only look from this flag.
      /// </summary>
      internal bool m_bSelected;
      internal int m_iImageIndex;
      #endregion
   }
}
