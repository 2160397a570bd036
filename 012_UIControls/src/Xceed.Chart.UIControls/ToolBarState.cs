/*
 * Serializable snapshot of a toolbar: its button size, text, visibility and default-toolbar flag,
 * plus a ToolBarButtonState for each button in collection order.
 */
using System.Collections;
using System;
using System.Drawing;

namespace Xceed.Chart.UIControls
{
    [Serializable]
    internal class ToolBarState
    {
        internal ArrayList m_arrButtons;
        internal Size m_ButtonSize;
        internal string m_Text;
        internal bool m_bVisible;
        internal bool m_bDefaultToolBar;

        internal ToolBarState( ToolBar tb )
        {
            this.m_arrButtons = new ArrayList();
            this.m_ButtonSize = tb.m_ButtonSize;
            this.m_Text = tb.m_Text;
            this.m_bVisible = tb.Visible;
            this.m_bDefaultToolBar = tb.m_bDefaultToolBar;

            foreach( ToolBarButton btn in tb.m_Buttons )
            {
                ToolBarButtonState tbbh = new ToolBarButtonState( btn );
                m_arrButtons.Add( tbbh );
            }
        }
    }
}
