/*
 * Declares two void callback signatures, one parameterless and one taking a string.
 */
using System.Windows.Forms;

namespace lorviLin
{
    public delegate void OutlookBar_MenuClick_EventHandler();

    public delegate void OutlookBar_StatusBarUpdate_EventHandler(string text);
}
