// cApp, cbpMessage and cbpError - the application font and the texts ExpenseEntryForm
// (frmExpDetail.cs) shows, as the program's other windows word them.

namespace cbpApplication
{
    public static class cApp
    {
        // font family of the window's controls, as the other designers use it
        public static string gAppSysFont = "Tahoma";
    }
}

public static class cbpMessage
{
    // the question asked when a changed window is closed
    public static string CloseSaveMessage = "The data has changed. Do you want to save the changes?";
}

public static class cbpError
{
    // put before the message of an error met while a window loads its data
    public static string DefaultStartupMessage = "Error loading the data of this window: ";
}
