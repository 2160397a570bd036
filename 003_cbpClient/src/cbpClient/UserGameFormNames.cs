using garreBex;


// CashGameRecord and GameEditorForm - UserGameForm under the names MainForm3 and the data
// entry MainForm call it by: the user-game editor of the ring (cash) game and of the table game.

public sealed class CashGameRecord : UserGameForm
{
   public CashGameRecord() : base(GameType.Ring)
   {
   }

   #region data entry names
   public void frm_DataEntry_Populate_Fields(int intNormalRT)
   {
      ShowEditor(intNormalRT);
   }

   public bool frm_DataEntry_IOStatus()
   {
      return IsCancelled();
   }

   public string frm_DataEntry_userAction_Msg()
   {
      return GetResultMessage();
   }
   #endregion
}

public sealed class GameEditorForm : UserGameForm
{
   public GameEditorForm() : base(GameType.Table)
   {
   }

   public void SetStartTabIndex(int NormalRT)
   {
      SetStartTab(NormalRT);
   }

   public bool WasCancelled()
   {
      return IsCancelled();
   }
}
