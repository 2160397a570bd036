using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using mitaVio;
using ralbeMex;
using garreBex;
using cbpApplication;

// UserGameTransactionForm - the game-session window (the half beside GuildUserGameTransactionFrm.cs).
// A session of a ring or table game records cash in, cash out and minutes; a session of a
// tournament or sit and go adds commission, re-buys, re-buy amount, final place and players.
public partial class UserGameTransactionForm
{
        private int _StartTab;
        private string _ReturnMessage = string.Empty;
        private NumericUpDown[] _amounts;

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btnSave = new Xceed.Editors.WinButton();
            this.btnCancel = new Xceed.Editors.WinButton();
            this.tbcTransaction = new System.Windows.Forms.TabControl();
            this.tbpInput = new System.Windows.Forms.TabPage();
            this.tbpPreview = new System.Windows.Forms.TabPage();
            this.grbEdit = new System.Windows.Forms.GroupBox();
            this.pibTransaction = new System.Windows.Forms.PictureBox();
            this.lblUserGame = new System.Windows.Forms.Label();
            this.lblUserGameValue = new System.Windows.Forms.Label();
            this.lblTransaction = new System.Windows.Forms.Label();
            this.lblTransactionValue = new System.Windows.Forms.Label();
            this.lblTransactionDate = new System.Windows.Forms.Label();
            this.dtsTransactionDate = new Umbrae.Windows.Forms.DateTimeSlicker();
            this.pnlAmounts = new System.Windows.Forms.Panel();
            this.lblAmount1 = new Label(); this.nudAmount1 = new NumericUpDown();
            this.lblAmount2 = new Label(); this.nudAmount2 = new NumericUpDown();
            this.lblAmount3 = new Label(); this.nudAmount3 = new NumericUpDown();
            this.lblAmount4 = new Label(); this.nudAmount4 = new NumericUpDown();
            this.lblAmount5 = new Label(); this.nudAmount5 = new NumericUpDown();
            this.lblAmount6 = new Label(); this.nudAmount6 = new NumericUpDown();
            this.lblAmount7 = new Label(); this.nudAmount7 = new NumericUpDown();
            this.lblAmount8 = new Label(); this.nudAmount8 = new NumericUpDown();
            this.pnlSummary = new System.Windows.Forms.Panel();
            this.lblSummary1 = new Label(); this.lblSummary2 = new Label(); this.lblSummary3 = new Label();
            this.lblSummary4 = new Label(); this.lblSummary5 = new Label(); this.lblSummary6 = new Label();
            this.lblStatus = new System.Windows.Forms.Label();
            this.grbInforSaving = new System.Windows.Forms.GroupBox();
            this.pnlInfor = new System.Windows.Forms.Panel();
            this.btnSaving = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnEdit = new System.Windows.Forms.Button();
            this.btnSaveAs = new System.Windows.Forms.Button();
            this.btnNew = new System.Windows.Forms.Button();
            this.rtxFileName = new System.Windows.Forms.RichTextBox();
            this.lblNote = new System.Windows.Forms.Label();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this._amounts = new NumericUpDown[] { this.nudAmount1, this.nudAmount2, this.nudAmount3, this.nudAmount4,
                this.nudAmount5, this.nudAmount6, this.nudAmount7, this.nudAmount8 };
            Label[] amountLabels = new Label[] { this.lblAmount1, this.lblAmount2, this.lblAmount3, this.lblAmount4,
                this.lblAmount5, this.lblAmount6, this.lblAmount7, this.lblAmount8 };
            string[] amountTexts = new string[] { "cash in *", "cash out", "minutes played *", "commission",
                "re-buys", "re-buy amount", "final place", "players" };
            Label[] summaryLabels = new Label[] { this.lblSummary1, this.lblSummary2, this.lblSummary3,
                this.lblSummary4, this.lblSummary5, this.lblSummary6 };
            this.tbcTransaction.SuspendLayout();
            this.grbEdit.SuspendLayout();
            this.pnlAmounts.SuspendLayout();
            this.pnlSummary.SuspendLayout();
            this.grbInforSaving.SuspendLayout();
            this.pnlInfor.SuspendLayout();
            this.SuspendLayout();
            this.btnSave.BackColor = System.Drawing.SystemColors.Control;
            this.btnSave.Location = new System.Drawing.Point(312, 300);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(96, 26);
            this.btnSave.TabIndex = 100;
            this.btnSave.Text = "&Save";
            this.btnSave.UIStyle = (Xceed.UI.UIStyle)2;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            this.btnCancel.BackColor = System.Drawing.SystemColors.Control;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(412, 300);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(96, 26);
            this.btnCancel.TabIndex = 101;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UIStyle = (Xceed.UI.UIStyle)2;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            this.tbcTransaction.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
            this.tbcTransaction.Controls.Add(this.tbpInput);
            this.tbcTransaction.Controls.Add(this.tbpPreview);
            this.tbcTransaction.Location = new System.Drawing.Point(0, 2);
            this.tbcTransaction.Name = "tbcTransaction";
            this.tbcTransaction.Size = new System.Drawing.Size(642, 292);
            this.tbcTransaction.TabIndex = 0;
            this.tbpInput.Controls.Add(this.grbEdit);
            this.tbpInput.Name = "tbpInput";
            this.tbpInput.Text = "GENERAL";
            this.tbpPreview.Controls.Add(this.grbInforSaving);
            this.tbpPreview.Controls.Add(this.lblNote);
            this.tbpPreview.Name = "tbpPreview";
            this.tbpPreview.Text = "NOTES";
            this.grbEdit.Controls.Add(this.pibTransaction);
            this.grbEdit.Controls.Add(this.lblUserGame);
            this.grbEdit.Controls.Add(this.lblUserGameValue);
            this.grbEdit.Controls.Add(this.lblTransaction);
            this.grbEdit.Controls.Add(this.lblTransactionValue);
            this.grbEdit.Controls.Add(this.lblTransactionDate);
            this.grbEdit.Controls.Add(this.dtsTransactionDate);
            this.grbEdit.Controls.Add(this.pnlAmounts);
            this.grbEdit.Controls.Add(this.pnlSummary);
            this.grbEdit.Controls.Add(this.lblStatus);
            this.grbEdit.Location = new System.Drawing.Point(4, 0);
            this.grbEdit.Name = "grbEdit";
            this.grbEdit.Size = new System.Drawing.Size(500, 258);
            this.grbEdit.TabStop = false;
            this.pibTransaction.Location = new System.Drawing.Point(8, 12);
            this.pibTransaction.Name = "pibTransaction";
            this.pibTransaction.Size = new System.Drawing.Size(40, 40);
            this.pibTransaction.TabStop = false;
            this.lblUserGame.Location = new System.Drawing.Point(62, 15);
            this.lblUserGame.Name = "lblUserGame";
            this.lblUserGame.Size = new System.Drawing.Size(110, 17);
            this.lblUserGame.Text = "game";
            this.lblUserGameValue.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblUserGameValue.Location = new System.Drawing.Point(184, 15);
            this.lblUserGameValue.Name = "lblUserGameValue";
            this.lblUserGameValue.Size = new System.Drawing.Size(310, 17);
            this.lblTransaction.Location = new System.Drawing.Point(62, 37);
            this.lblTransaction.Name = "lblTransaction";
            this.lblTransaction.Size = new System.Drawing.Size(110, 17);
            this.lblTransaction.Text = "session";
            this.lblTransactionValue.Location = new System.Drawing.Point(184, 37);
            this.lblTransactionValue.Name = "lblTransactionValue";
            this.lblTransactionValue.Size = new System.Drawing.Size(310, 17);
            this.lblTransactionDate.Location = new System.Drawing.Point(62, 61);
            this.lblTransactionDate.Name = "lblTransactionDate";
            this.lblTransactionDate.Size = new System.Drawing.Size(110, 17);
            this.lblTransactionDate.Text = "date *";
            this.dtsTransactionDate.Location = new System.Drawing.Point(184, 59);
            this.dtsTransactionDate.Name = "dtsTransactionDate";
            this.dtsTransactionDate.Size = new System.Drawing.Size(120, 20);
            this.dtsTransactionDate.TabIndex = 0;
            this.pnlAmounts.Location = new System.Drawing.Point(62, 86);
            this.pnlAmounts.Name = "pnlAmounts";
            this.pnlAmounts.Size = new System.Drawing.Size(430, 104);
            for (int i = 0; i < this._amounts.Length; i++)
            {
                int nLeft = (i < 4) ? 0 : 220;
                int nTop = (i % 4) * 26;
                amountLabels[i].Location = new System.Drawing.Point(nLeft, nTop + 2);
                amountLabels[i].Name = "lblAmount" + (i + 1).ToString();
                amountLabels[i].Size = new System.Drawing.Size(110, 17);
                amountLabels[i].Text = amountTexts[i];
                this._amounts[i].Location = new System.Drawing.Point(nLeft + 122, nTop);
                this._amounts[i].Name = "nudAmount" + (i + 1).ToString();
                this._amounts[i].Size = new System.Drawing.Size(80, 20);
                this._amounts[i].TabIndex = i + 1;
                this._amounts[i].Maximum = 1000000;
                this.toolTip.SetToolTip(this._amounts[i], amountTexts[i]);
                this.pnlAmounts.Controls.Add(amountLabels[i]);
                this.pnlAmounts.Controls.Add(this._amounts[i]);
            }
            this.pnlSummary.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlSummary.Location = new System.Drawing.Point(62, 196);
            this.pnlSummary.Name = "pnlSummary";
            this.pnlSummary.Size = new System.Drawing.Size(420, 28);
            for (int i = 0; i < summaryLabels.Length; i++)
            {
                summaryLabels[i].Location = new System.Drawing.Point((i / 2) * 140 + ((i % 2) * 62), 6);
                summaryLabels[i].Name = "lblSummary" + (i + 1).ToString();
                summaryLabels[i].Size = new System.Drawing.Size((i % 2 == 0) ? 60 : 76, 17);
                if (i % 2 == 1)
                    summaryLabels[i].Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
                this.pnlSummary.Controls.Add(summaryLabels[i]);
            }
            this.lblSummary1.Text = "win/loss";
            this.lblSummary3.Text = "ROI";
            this.lblSummary5.Text = "per hour";
            this.lblStatus.Location = new System.Drawing.Point(62, 232);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(420, 17);
            this.grbInforSaving.Controls.Add(this.pnlInfor);
            this.grbInforSaving.Controls.Add(this.rtxFileName);
            this.grbInforSaving.Location = new System.Drawing.Point(4, 0);
            this.grbInforSaving.Name = "grbInforSaving";
            this.grbInforSaving.Size = new System.Drawing.Size(500, 258);
            this.grbInforSaving.TabStop = false;
            this.pnlInfor.Controls.Add(this.btnSaving);
            this.pnlInfor.Controls.Add(this.btnDelete);
            this.pnlInfor.Controls.Add(this.btnAdd);
            this.pnlInfor.Controls.Add(this.btnEdit);
            this.pnlInfor.Controls.Add(this.btnSaveAs);
            this.pnlInfor.Controls.Add(this.btnNew);
            this.pnlInfor.Location = new System.Drawing.Point(4, 12);
            this.pnlInfor.Name = "pnlInfor";
            this.pnlInfor.Size = new System.Drawing.Size(490, 26);
            this.toolTip.SetToolTip(this.btnSaving, "select font type, size, color");
            this.toolTip.SetToolTip(this.btnDelete, "cut selected text to clipboard");
            this.toolTip.SetToolTip(this.btnAdd, "copy selected text to clipboard");
            this.toolTip.SetToolTip(this.btnSaveAs, "paste selected text from clipboard");
            this.toolTip.SetToolTip(this.btnEdit, "undo deleted text");
            this.toolTip.SetToolTip(this.btnNew, "redo undone text");
            this.btnSaving.Name = "btnSaving";
            this.btnSaving.Text = "F";
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Text = "X";
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Text = "C";
            this.btnSaveAs.Name = "btnSaveAs";
            this.btnSaveAs.Text = "P";
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Text = "U";
            this.btnNew.Name = "btnNew";
            this.btnNew.Text = "R";
            int nButton = 8;
            foreach (System.Windows.Forms.Button btnTool in new System.Windows.Forms.Button[] { this.btnSaving, this.btnDelete, this.btnAdd, this.btnSaveAs, this.btnEdit, this.btnNew })
            {
                btnTool.FlatAppearance.BorderSize = 0;
                btnTool.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
                btnTool.Location = new System.Drawing.Point(nButton, 0);
                btnTool.Size = new System.Drawing.Size(26, 26);
                btnTool.TabStop = false;
                btnTool.Click += new System.EventHandler(this.Toolbar_Click);
                nButton += 26;
            }
            this.rtxFileName.Location = new System.Drawing.Point(4, 38);
            this.rtxFileName.Name = "rtxFileName";
            this.rtxFileName.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.ForcedBoth;
            this.rtxFileName.Size = new System.Drawing.Size(490, 214);
            this.rtxFileName.TabIndex = 9;
            this.lblNote.Location = new System.Drawing.Point(70, 42);
            this.lblNote.Name = "lblNote";
            this.lblNote.Size = new System.Drawing.Size(110, 17);
            this.lblNote.Text = "NOTES";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(517, 334);
            this.Controls.Add(this.tbcTransaction);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnCancel);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "UserGameTransactionForm";
            this.Text = "Create Session";
            this.tbcTransaction.ResumeLayout(false);
            this.grbEdit.ResumeLayout(false);
            this.pnlAmounts.ResumeLayout(false);
            this.pnlSummary.ResumeLayout(false);
            this.grbInforSaving.ResumeLayout(false);
            this.pnlInfor.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        #region public methods
        public void SetStartTab(int startTab)
        {
            _StartTab = startTab;
        }

        public bool IsCancelled()
        {
            return !_isClick;
        }

        public string GetResultMessage()
        {
            return _ReturnMessage;
        }

        public void frm_DataEntryTrans_Populate_Fields(int userGameId, int transactionId)
        {
            ShowEditor(userGameId, transactionId);
        }

        public bool frm_DataEntryTrans_IOStatus()
        {
            return IsCancelled();
        }

        public string frm_DataEntryTrans_userAction_Msg()
        {
            return GetResultMessage();
        }

        public void ShowEditor(int userGameId, int transactionId)
        {
            Cursor = Cursors.WaitCursor;
            _LoadData = true;
            SetFormDefaults();

            _currentUserGame = UserGameServices.Read(userGameId);
            bool isTournament = (_currentUserGame.Type == GameType.Tournament || _currentUserGame.Type == GameType.SitAndGo);
            for (int i = 3; i < _amounts.Length; i++)
            {
                _amounts[i].Visible = isTournament;
                pnlAmounts.Controls["lblAmount" + (i + 1).ToString()].Visible = isTournament;
            }
            lblUserGameValue.Text = _currentUserGame.Name;
            lblStatus.Text = Game.GetTypeNameString(_currentUserGame.Type) + " session";

            if (transactionId > 0)
            {
                _currentTransaction = TransactionServices.Read(transactionId);
                _editing = "Update Session - ";
                lblTransactionValue.Text = _currentTransaction.Id.ToString();
                DatePickerFunctions.SetupCtl(dtsTransactionDate, _currentTransaction.UpdatedDate);
                nudAmount1.Value = (decimal)_currentTransaction.CashIn;
                nudAmount2.Value = (decimal)_currentTransaction.CashOut;
                nudAmount3.Value = _currentTransaction.MinutesPlayed;
                nudAmount4.Value = (decimal)_currentTransaction.Torn_Commission;
                nudAmount5.Value = _currentTransaction.Torn_RebuyCount;
                nudAmount6.Value = (decimal)_currentTransaction.Torn_RebuyAmount;
                nudAmount7.Value = _currentTransaction.Torn_FinalPlace;
                nudAmount8.Value = _currentTransaction.Torn_NumberOfPlayers;
                if (_currentTransaction.Notes.Length > 0)
                    rtxFileName.Rtf = _currentTransaction.Notes;
            }
            else
            {
                _currentTransaction = null;
                _editing = "Create Session - ";
                lblTransactionValue.Text = "new session";
                DatePickerFunctions.SetupCtl(dtsTransactionDate, DateTime.Now);
                if (isTournament)
                {
                    nudAmount1.Value = (decimal)_currentUserGame.Torn_BuyIn;
                    nudAmount4.Value = (decimal)_currentUserGame.Torn_BuyInCommission;
                }
            }
            Text = _editing + _currentUserGame.Name;
            UpdateSummary();
            tbcTransaction.SelectedIndex = _StartTab;

            _LoadData = false;
            _ExistSaving = false;
            _isClick = false;

            Cursor = Cursors.Default;
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ShowDialog();
        }
        #endregion

        #region private methods
        private void SetFormDefaults()
        {
            for (int i = 0; i < _amounts.Length; i++)
            {
                bool isMoney = (i == 0 || i == 1 || i == 3 || i == 5);
                _amounts[i].DecimalPlaces = isMoney ? 2 : 0;
                _amounts[i].Minimum = 0;
                _amounts[i].Increment = isMoney ? (decimal)AppSettings.App_Spin_Dollar_Increment : ((i == 2) ? AppSettings.App_Spin_Minutes_Increment : 1);
                _amounts[i].ValueChanged += new EventHandler(this.Data_Changed);
            }
            nudAmount1.BackColor = ColorFunctions.Form_Control_BackColor_Mandatory;
            nudAmount3.BackColor = ColorFunctions.Form_Control_BackColor_Mandatory;

            this.KeyDown += new KeyEventHandler(this.Form_KeyDown);
            this.Closing += new CancelEventHandler(this.Form_Closing);
            this.KeyPreview = true;
            this.CancelButton = btnCancel;
            dtsTransactionDate.ValueChanged += new EventHandler(this.Data_Changed);
            rtxFileName.TextChanged += new EventHandler(this.Data_Changed);
        }

        private double GetWinLoss()
        {
            return (double)(nudAmount2.Value - nudAmount1.Value - nudAmount4.Value - nudAmount6.Value);
        }

        private void UpdateSummary()
        {
            double winLoss = GetWinLoss();
            lblSummary2.Text = StringFunctions.GetDoubleString(winLoss);
            lblSummary4.Text = StringFunctions.GetDoubleString(MitaVios.CalculateROI((double)nudAmount1.Value, (double)nudAmount2.Value));
            lblSummary6.Text = StringFunctions.GetDoubleString(MitaVios.CalculateWinLossHourRate(winLoss, (int)nudAmount3.Value));
        }

        private void Data_Changed(object sender, EventArgs e)
        {
            if (!_LoadData)
            {
                _ExistSaving = true;
                UpdateSummary();
            }
        }

        private void Toolbar_Click(object sender, EventArgs e)
        {
            switch (((Button)sender).Name)
            {
                case "btnSaving":
                    FontFunctions.TextSetFont(rtxFileName);
                    break;
                case "btnDelete":
                    ClipboardFunctions.TextCut(rtxFileName);
                    break;
                case "btnAdd":
                    ClipboardFunctions.TextCopy(rtxFileName);
                    break;
                case "btnSaveAs":
                    ClipboardFunctions.TextPaste(rtxFileName);
                    break;
                case "btnEdit":
                    ClipboardFunctions.TextUndo(rtxFileName);
                    break;
                case "btnNew":
                    ClipboardFunctions.TextRedo(rtxFileName);
                    break;
            }
        }

        private void Form_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
                ShellFunctions.OpenHelpManual();

            if (e.KeyCode == Keys.Escape)
                btnCancel_Click(null, EventArgs.Empty);
        }

        private void Form_Closing(object sender, CancelEventArgs e)
        {
            if (_ExistSaving)
            {
                DialogResult drSaveChanges = DialogFunctions.ShowYesNoCancelMsg(this, cbpMessage.CloseSaveMessage);
                if (drSaveChanges == DialogResult.Yes)
                    e.Cancel = !Save();
                else if (drSaveChanges == DialogResult.Cancel)
                    e.Cancel = true;
                else
                    _ExistSaving = false;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            _isClick = false;
            Close();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            if (Save())
                Close();
        }

        private bool Save()
        {
            if (nudAmount1.Value <= 0)
            {
                DialogFunctions.ShowWarningMsg(this, "Cash in amount needs to be entered!");
                tbcTransaction.SelectedIndex = 0;
                nudAmount1.Focus();
                return false;
            }

            if (nudAmount3.Value <= 0)
            {
                DialogFunctions.ShowWarningMsg(this, "Minutes played need to be entered!");
                tbcTransaction.SelectedIndex = 0;
                nudAmount3.Focus();
                return false;
            }

            bool creating = (_currentTransaction == null);
            Transaction transaction = creating ? new Transaction() : _currentTransaction;
            if (creating)
            {
                transaction.Type = TransactionType.Game;
                transaction.Campaign.Id = AppSettings.App_CampaignCtx;
                transaction.Campaign.BankRoll.Id = AppSettings.App_BankRollCtx;
                transaction.CreatedDate = DatePickerFunctions.GetDateTime(dtsTransactionDate);
            }
            transaction.UserGame = _currentUserGame;
            transaction.Game = _currentUserGame.Game;
            transaction.Venue = _currentUserGame.Venue;
            transaction.UpdatedDate = DatePickerFunctions.GetDateTime(dtsTransactionDate);
            transaction.DateEnquiry = DatePickerFunctions.GetDate(dtsTransactionDate);
            transaction.CashIn = (double)nudAmount1.Value;
            transaction.CashOut = (double)nudAmount2.Value;
            transaction.MinutesPlayed = (int)nudAmount3.Value;
            transaction.Torn_Commission = (double)nudAmount4.Value;
            transaction.Torn_RebuyCount = (int)nudAmount5.Value;
            transaction.Torn_RebuyAmount = (double)nudAmount6.Value;
            transaction.Torn_FinalPlace = (int)nudAmount7.Value;
            transaction.Torn_NumberOfPlayers = (int)nudAmount8.Value;
            transaction.WinLoss = GetWinLoss();
            transaction.Notes = (rtxFileName.Rtf == null) ? string.Empty : rtxFileName.Rtf;

            try
            {
                Cursor = Cursors.WaitCursor;
                if (creating)
                    transaction.Id = TransactionServices.Create(transaction);
                else
                    TransactionServices.Update(transaction);
            }
            catch (Exception ex)
            {
                Cursor = Cursors.Default;
                DialogFunctions.ShowWarningMsg(this, "Unable to save the session: " + ex.Message);
                btnCancel.Focus();
                return false;
            }
            finally
            {
                Cursor = Cursors.Default;
            }

            _currentTransaction = transaction;
            AppSettings.App_TransactionCtx = transaction.Id;
            AppSettings.App_UserGameCtx = _currentUserGame.Id;
            _ReturnMessage = (creating ? "Session created: " : "Session updated: ") + _currentUserGame.Name + " " + StringFunctions.GetDoubleString(transaction.WinLoss) + ".";
            _ExistSaving = false;
            _isClick = true;
            return true;
        }
        #endregion
}

// TypeOneGameEditor, TypeThreeGameEditor and TypeFourGameEditor - UserGameTransactionForm under the
// names MainForm3 and the data entry MainForm call it by for the ring, table and tournament games.
public sealed class TypeOneGameEditor : UserGameTransactionForm
{
        public void Form_DataEntry_Populate(int userGameId, int transactionId)
        {
            ShowEditor(userGameId, transactionId);
        }

        public bool Form_DataEntry_IOStatus()
        {
            return IsCancelled();
        }

        public string Form_DataEntry_userAction_Msg()
        {
            return GetResultMessage();
        }
}

public sealed class TypeThreeGameEditor : UserGameTransactionForm
{
}

public sealed class TypeFourGameEditor : UserGameTransactionForm
{
        public void frm_dataentrytrans_Populate_Fields(int userGameId, int transactionId)
        {
            ShowEditor(userGameId, transactionId);
        }

        public bool frm_dataentrytrans_IOStatus()
        {
            return IsCancelled();
        }

        public string frm_dataentrytrans_userAction_Msg()
        {
            return GetResultMessage();
        }
}
