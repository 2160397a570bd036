/*
 * Puts three tab pages into a docked TabControl: Custom holds a ColorSelector, and Web and System
 * each hold a ColorListBox. Owners reach these controls through the internal fields.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Xceed.Chart.UIControls
{
  /// <summary>
  /// The picker of a ColorPopupWindow in ColorPicker mode: a custom palette, the web colours
  /// and the system colours, one tab page each.
  /// </summary>
  [ToolboxItem( false )]
  internal class InnerColorPicker : UserControl
  {
    #region Internal Variables[]
    internal TabControl tabControl1;
    internal TabPage m_CustomPage;
    internal TabPage m_WebPage;
    internal TabPage m_SystemPage;
    internal ColorListBox nColorListBox1;
    internal ColorListBox nColorListBox2;
    internal ColorSelector m_Selector;
    #endregion
    #region Constructors[]
    public InnerColorPicker()
    {
      m_Selector = new ColorSelector();
      m_Selector.Location = new Point( 4, 4 );
      // The list boxes fill their pages, while the selector keeps its own size at (4, 4).
      nColorListBox1 = new ColorListBox( ColorListBoxType.Web );
      nColorListBox1.Dock = DockStyle.Fill;
      nColorListBox2 = new ColorListBox( ColorListBoxType.System );
      nColorListBox2.Dock = DockStyle.Fill;

      m_CustomPage = new TabPage();
      m_CustomPage.Caption = "Custom";
      m_CustomPage.Controls.Add( m_Selector );
      m_WebPage = new TabPage();
      m_WebPage.Caption = "Web";
      m_WebPage.Controls.Add( nColorListBox1 );
      m_SystemPage = new TabPage();
      m_SystemPage.Caption = "System";
      m_SystemPage.Controls.Add( nColorListBox2 );

      tabControl1 = new TabControl();
      tabControl1.Dock = DockStyle.Fill;
      tabControl1.HasArrows = false;
      Controls.Add( tabControl1 );
      tabControl1.TabPages.Add( m_CustomPage );
      tabControl1.TabPages.Add( m_WebPage );
      tabControl1.TabPages.Add( m_SystemPage );

      // Width is the selector's 172 pixels plus 14, giving 186; height is fixed at 200.
      Size = new Size( m_Selector.Width + 14, 200 );
    }
    #endregion
  }
}
