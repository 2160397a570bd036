using System;
using System.Windows.Forms;

static class Program
{
    #region  Main

    // The start of MainForm2.exe: MainForm2, the tab strip's designer window.
    [STAThread]
    static void Main()
    {
        Application.Run(new MainForm2());
    }

    #endregion
}
