using System;
using System.Windows.Forms;

static class Program
{
    #region  Main

    // The start of cbpClient.exe: the main window runs the start-up (settings, database, splash, licence).
    [STAThread]
    static void Main()
    {
        Application.EnableVisualStyles();
        Application.Run(new MainForm3());
    }

    #endregion
}
