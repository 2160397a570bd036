/*
 * Serializable snapshot of one toolbar button: its style, pushed and enabled flags, and, when it
 * has a command, that command's shortcut and ID.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Xceed.Chart.UIControls
{
    [Serializable]
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal class ToolBarButtonState
    {
        internal ToolBarButtonStyle m_Style;
        internal bool m_bPushed;
        internal bool m_bEnabled;
        internal Shortcut m_Shortcut;
        internal int m_iCommandID;

        internal ToolBarButtonState(ToolBarButton tbb)
        {
            this.m_Style = tbb.m_Style;
            this.m_bPushed = tbb.m_bPushed;
            this.m_bEnabled = tbb.m_bEnabled;

            // -1 marks a button without a command; its shortcut is then left at the default value.
            this.m_iCommandID = -1;
            if (tbb.m_Command != null)
            {
                this.m_Shortcut = tbb.m_Command.Shortcut;
                this.m_iCommandID = tbb.m_Command.ID;
            }
        }
    }
}
