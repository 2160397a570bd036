/*
 * Defines two callback signatures, one taking no arguments and one passing a string of text.
 */
using System.Windows.Forms;

namespace norteTec
{
    public delegate void DataGrid_MenuClick_EventHandler();
    public delegate void DataGrid_StatusBarUpdate_EventHandler(string text);
}
