using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using mitaVio;
using ralbeMex;
using garreBex;
using cbpApplication;

// UserGameForm2 - the user-game editor of the tournament game (the half beside GuildUserGameFrm.cs):
// game, venue, icon, buy in, commission and re-buy on the first tab, notes on the second.
public sealed partial class UserGameForm2
{
        private int _StartTab;
        private string _ReturnMessage = string.Empty;

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserGameForm2));
            this.btnSave = new Xceed.Editors.WinButton();
            this.btnCancel = new Xceed.Editors.WinButton();
            this.tbcGuildUserGame = new System.Windows.Forms.TabControl();
            this.tbpInput = new System.Windows.Forms.TabPage();
            this.tbpPreview = new System.Windows.Forms.TabPage();
            this.grbEdit = new System.Windows.Forms.GroupBox();
            this.pibValues = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.lblGame = new System.Windows.Forms.Label();
            this.cbxGame = new System.Windows.Forms.ComboBox();
            this.lblInfo1 = new System.Windows.Forms.Label();
            this.lblUser = new System.Windows.Forms.Label();
            this.cbxUser = new System.Windows.Forms.ComboBox();
            this.lblInfo2 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.pibIcon = new System.Windows.Forms.PictureBox();
            this.btnSelect = new Xceed.Editors.WinButton();
            this.pnlValues = new System.Windows.Forms.Panel();
            this.lblValue1 = new System.Windows.Forms.Label();
            this.nudValue1 = new System.Windows.Forms.NumericUpDown();
            this.pibValuesStatus = new System.Windows.Forms.PictureBox();
            this.lblValue2 = new System.Windows.Forms.Label();
            this.nudValue2 = new System.Windows.Forms.NumericUpDown();
            this.pibExistUserGame = new System.Windows.Forms.PictureBox();
            this.lblValue3 = new System.Windows.Forms.Label();
            this.nudValue3 = new System.Windows.Forms.NumericUpDown();
            this.grbInforSaving = new System.Windows.Forms.GroupBox();
            this.pnlInfor = new System.Windows.Forms.Panel();
            this.btnSaving = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnEdit = new System.Windows.Forms.Button();
            this.btnSaveAs = new System.Windows.Forms.Button();
            this.btnNew = new System.Windows.Forms.Button();
            this.lblInforSave = new System.Windows.Forms.Label();
            this.rtxNote = new System.Windows.Forms.RichTextBox();
            this.lblNote = new System.Windows.Forms.Label();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.imlIcon = new System.Windows.Forms.ImageList(this.components);
            this.tbcGuildUserGame.SuspendLayout();
            this.tbpInput.SuspendLayout();
            this.tbpPreview.SuspendLayout();
            this.grbEdit.SuspendLayout();
            this.pnlValues.SuspendLayout();
            this.grbInforSaving.SuspendLayout();
            this.pnlInfor.SuspendLayout();
            this.SuspendLayout();
            this.btnSave.BackColor = System.Drawing.SystemColors.Control;
            this.btnSave.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.btnSave.Location = new System.Drawing.Point(312, 255);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(96, 26);
            this.btnSave.TabIndex = 100;
            this.btnSave.Text = "&Save";
            this.btnSave.UIStyle = (Xceed.UI.UIStyle)2;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            this.btnCancel.BackColor = System.Drawing.SystemColors.Control;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.btnCancel.Location = new System.Drawing.Point(416, 255);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(96, 26);
            this.btnCancel.TabIndex = 101;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UIStyle = (Xceed.UI.UIStyle)2;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            this.tbcGuildUserGame.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
            this.tbcGuildUserGame.Controls.Add(this.tbpInput);
            this.tbcGuildUserGame.Controls.Add(this.tbpPreview);
            this.tbcGuildUserGame.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.tbcGuildUserGame.Location = new System.Drawing.Point(4, 4);
            this.tbcGuildUserGame.Name = "tbcGuildUserGame";
            this.tbcGuildUserGame.Size = new System.Drawing.Size(642, 245);
            this.tbcGuildUserGame.TabIndex = 0;
            this.tbpInput.Controls.Add(this.grbEdit);
            this.tbpInput.Name = "tbpInput";
            this.tbpInput.Text = "GENERAL";
            this.tbpPreview.Controls.Add(this.grbInforSaving);
            this.tbpPreview.Controls.Add(this.lblNote);
            this.tbpPreview.Name = "tbpPreview";
            this.tbpPreview.Text = "NOTES";
            this.grbEdit.Controls.Add(this.pibValues);
            this.grbEdit.Controls.Add(this.label1);
            this.grbEdit.Controls.Add(this.lblGame);
            this.grbEdit.Controls.Add(this.cbxGame);
            this.grbEdit.Controls.Add(this.lblInfo1);
            this.grbEdit.Controls.Add(this.lblUser);
            this.grbEdit.Controls.Add(this.cbxUser);
            this.grbEdit.Controls.Add(this.lblInfo2);
            this.grbEdit.Controls.Add(this.label2);
            this.grbEdit.Controls.Add(this.pibIcon);
            this.grbEdit.Controls.Add(this.btnSelect);
            this.grbEdit.Controls.Add(this.pnlValues);
            this.grbEdit.Location = new System.Drawing.Point(4, 0);
            this.grbEdit.Name = "grbEdit";
            this.grbEdit.Size = new System.Drawing.Size(500, 210);
            this.grbEdit.TabStop = false;
            this.pibValues.Location = new System.Drawing.Point(4, 20);
            this.pibValues.Name = "pibValues";
            this.pibValues.Size = new System.Drawing.Size(46, 44);
            this.pibValues.TabStop = false;
            this.label1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(170, 18);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(320, 17);
            this.lblGame.Location = new System.Drawing.Point(60, 42);
            this.lblGame.Name = "lblGame";
            this.lblGame.Size = new System.Drawing.Size(98, 17);
            this.lblGame.Text = "game *";
            this.cbxGame.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxGame.Location = new System.Drawing.Point(170, 40);
            this.cbxGame.Name = "cbxGame";
            this.cbxGame.Size = new System.Drawing.Size(311, 22);
            this.cbxGame.TabIndex = 0;
            this.lblInfo1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblInfo1.Location = new System.Drawing.Point(170, 42);
            this.lblInfo1.Name = "lblInfo1";
            this.lblInfo1.Size = new System.Drawing.Size(314, 17);
            this.toolTip.SetToolTip(this.lblInfo1, "game played");
            this.lblUser.Location = new System.Drawing.Point(60, 68);
            this.lblUser.Name = "lblUser";
            this.lblUser.Size = new System.Drawing.Size(98, 17);
            this.lblUser.Text = "venue *";
            this.cbxUser.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxUser.Location = new System.Drawing.Point(170, 66);
            this.cbxUser.Name = "cbxUser";
            this.cbxUser.Size = new System.Drawing.Size(311, 22);
            this.cbxUser.TabIndex = 1;
            this.lblInfo2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblInfo2.Location = new System.Drawing.Point(170, 68);
            this.lblInfo2.Name = "lblInfo2";
            this.lblInfo2.Size = new System.Drawing.Size(314, 17);
            this.toolTip.SetToolTip(this.lblInfo2, "venue of the game");
            this.label2.Location = new System.Drawing.Point(60, 96);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(98, 17);
            this.label2.Text = "icon";
            this.pibIcon.BackColor = System.Drawing.Color.Black;
            this.pibIcon.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pibIcon.Location = new System.Drawing.Point(170, 96);
            this.pibIcon.Name = "pibIcon";
            this.pibIcon.Size = new System.Drawing.Size(18, 18);
            this.pibIcon.TabStop = false;
            this.btnSelect.BackColor = System.Drawing.SystemColors.Control;
            this.btnSelect.Location = new System.Drawing.Point(192, 92);
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.Size = new System.Drawing.Size(35, 26);
            this.btnSelect.TabIndex = 2;
            this.btnSelect.Text = "...";
            this.toolTip.SetToolTip(this.btnSelect, "select the icon of the game");
            this.btnSelect.UIStyle = (Xceed.UI.UIStyle)2;
            this.btnSelect.Click += new System.EventHandler(this.btnSelect_Click);
            this.pnlValues.Controls.Add(this.lblValue1);
            this.pnlValues.Controls.Add(this.nudValue1);
            this.pnlValues.Controls.Add(this.pibValuesStatus);
            this.pnlValues.Controls.Add(this.lblValue2);
            this.pnlValues.Controls.Add(this.nudValue2);
            this.pnlValues.Controls.Add(this.pibExistUserGame);
            this.pnlValues.Controls.Add(this.lblValue3);
            this.pnlValues.Controls.Add(this.nudValue3);
            this.pnlValues.Location = new System.Drawing.Point(60, 124);
            this.pnlValues.Name = "pnlValues";
            this.pnlValues.Size = new System.Drawing.Size(248, 80);
            this.lblValue1.Location = new System.Drawing.Point(0, 5);
            this.lblValue1.Name = "lblValue1";
            this.lblValue1.Size = new System.Drawing.Size(98, 17);
            this.lblValue1.Text = "buy in *";
            this.nudValue1.Location = new System.Drawing.Point(110, 3);
            this.nudValue1.Name = "nudValue1";
            this.nudValue1.Size = new System.Drawing.Size(70, 20);
            this.nudValue1.TabIndex = 3;
            this.toolTip.SetToolTip(this.nudValue1, "buy in *");
            this.pibValuesStatus.Location = new System.Drawing.Point(188, 6);
            this.pibValuesStatus.Name = "pibValuesStatus";
            this.pibValuesStatus.Size = new System.Drawing.Size(12, 12);
            this.pibValuesStatus.BackColor = System.Drawing.Color.LightBlue;
            this.toolTip.SetToolTip(this.pibValuesStatus, "Required field");
            this.lblValue2.Location = new System.Drawing.Point(0, 31);
            this.lblValue2.Name = "lblValue2";
            this.lblValue2.Size = new System.Drawing.Size(98, 17);
            this.lblValue2.Text = "commission *";
            this.nudValue2.Location = new System.Drawing.Point(110, 29);
            this.nudValue2.Name = "nudValue2";
            this.nudValue2.Size = new System.Drawing.Size(70, 20);
            this.nudValue2.TabIndex = 4;
            this.toolTip.SetToolTip(this.nudValue2, "commission *");
            this.pibExistUserGame.Location = new System.Drawing.Point(188, 32);
            this.pibExistUserGame.Name = "pibExistUserGame";
            this.pibExistUserGame.Size = new System.Drawing.Size(12, 12);
            this.pibExistUserGame.BackColor = System.Drawing.Color.LightBlue;
            this.toolTip.SetToolTip(this.pibExistUserGame, "Required field");
            this.lblValue3.Location = new System.Drawing.Point(0, 57);
            this.lblValue3.Name = "lblValue3";
            this.lblValue3.Size = new System.Drawing.Size(98, 17);
            this.lblValue3.Text = "re-buy";
            this.nudValue3.Location = new System.Drawing.Point(110, 55);
            this.nudValue3.Name = "nudValue3";
            this.nudValue3.Size = new System.Drawing.Size(70, 20);
            this.nudValue3.TabIndex = 5;
            this.toolTip.SetToolTip(this.nudValue3, "re-buy");
            this.grbInforSaving.Controls.Add(this.pnlInfor);
            this.grbInforSaving.Controls.Add(this.rtxNote);
            this.grbInforSaving.Location = new System.Drawing.Point(4, 0);
            this.grbInforSaving.Name = "grbInforSaving";
            this.grbInforSaving.Size = new System.Drawing.Size(500, 210);
            this.grbInforSaving.TabStop = false;
            this.pnlInfor.Controls.Add(this.btnSaving);
            this.pnlInfor.Controls.Add(this.btnDelete);
            this.pnlInfor.Controls.Add(this.btnAdd);
            this.pnlInfor.Controls.Add(this.btnEdit);
            this.pnlInfor.Controls.Add(this.btnSaveAs);
            this.pnlInfor.Controls.Add(this.btnNew);
            this.pnlInfor.Controls.Add(this.lblInforSave);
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
            int nLeft = 8;
            foreach (System.Windows.Forms.Button btnTool in new System.Windows.Forms.Button[] { this.btnSaving, this.btnDelete, this.btnAdd, this.btnSaveAs, this.btnEdit, this.btnNew })
            {
                btnTool.FlatAppearance.BorderSize = 0;
                btnTool.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
                btnTool.Location = new System.Drawing.Point(nLeft, 0);
                btnTool.Size = new System.Drawing.Size(26, 26);
                btnTool.TabStop = false;
                btnTool.Click += new System.EventHandler(this.Toolbar_Click);
                nLeft += 26;
            }
            this.lblInforSave.Location = new System.Drawing.Point(180, 6);
            this.lblInforSave.Name = "lblInforSave";
            this.lblInforSave.Size = new System.Drawing.Size(300, 17);
            this.lblInforSave.Text = "notes of the game";
            this.rtxNote.Location = new System.Drawing.Point(4, 38);
            this.rtxNote.Name = "rtxNote";
            this.rtxNote.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.ForcedBoth;
            this.rtxNote.Size = new System.Drawing.Size(490, 166);
            this.rtxNote.TabIndex = 8;
            this.lblNote.Location = new System.Drawing.Point(70, 42);
            this.lblNote.Name = "lblNote";
            this.lblNote.Size = new System.Drawing.Size(110, 17);
            this.lblNote.Text = "NOTES";
            this.imlIcon.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlIcon.ImageStream")));
            this.imlIcon.TransparentColor = System.Drawing.Color.Transparent;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(517, 288);
            this.Controls.Add(this.tbcGuildUserGame);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnCancel);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "UserGameForm2";
            this.Text = "Add Tournament";
            this.tbcGuildUserGame.ResumeLayout(false);
            this.tbpInput.ResumeLayout(false);
            this.tbpPreview.ResumeLayout(false);
            this.grbEdit.ResumeLayout(false);
            this.pnlValues.ResumeLayout(false);
            this.grbInforSaving.ResumeLayout(false);
            this.pnlInfor.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        #region public methods
        public bool IsCancelled()
        {
            return _isClick;
        }

        public void SetStartTab(int startTab)
        {
            _StartTab = startTab;
        }

        public string GetResultMessage()
        {
            return _ReturnMessage;
        }

        public void frm_Dataentry_Populate_Fields(int userGameId)
        {
            ShowEditor(userGameId);
        }

        public bool frm_Dataentry_IOStatus()
        {
            return IsCancelled();
        }

        public string frm_Dataentry_userAction_Msg()
        {
            return GetResultMessage();
        }

        public void ShowEditor(int userGameId)
        {
            Cursor = Cursors.WaitCursor;
            _LoadData = true;
            SetFormDefaults();

            if (VenueServices.GetCount() == 0)
            {
                Cursor = Cursors.Default;
                DialogFunctions.ShowInfoMsg(this, "Please enter at least one venue before coming here!");
                Close();
                return;
            }

            SetupValue(nudValue1);
            SetupValue(nudValue2);
            SetupValue(nudValue3);

            if (userGameId == 0)
            {
                Text = "Add Tournament";
                _currentUserGame = new UserGame();
                _currentUserGame.Type = GameType.Tournament;

                ComboFunctions.LoadGames(cbxGame, GameServices.ReadAll(GameType.Tournament), AppSettings.Last_Trans_GameId);
                ComboFunctions.LoadVenues(cbxUser, VenueServices.ReadAll(), AppSettings.Last_Trans_VenueId, false);
                lblInfo1.Visible = false;
                lblInfo2.Visible = false;

                if (cbxGame.SelectedValue != null)
                    _currentUserGame.IconId = GameServices.ReadIconId((int)cbxGame.SelectedValue);

                nudValue1.Value = (decimal)AppSettings.Last_Tournament_BuyIn_Amount;
                nudValue2.Value = (decimal)AppSettings.Last_Tournament_Commission_Amount;
                nudValue3.Value = (decimal)AppSettings.Last_Tournament_ReBuy_Amount;
            }
            else
            {
                _currentUserGame = UserGameServices.Read(userGameId);

                cbxGame.Visible = false;
                cbxUser.Visible = false;
                lblInfo1.Text = _currentUserGame.Game.Name;
                lblInfo2.Text = _currentUserGame.Venue.Name;
                Text = "Edit Tournament - " + _currentUserGame.Name;

                nudValue1.Value = (decimal)_currentUserGame.Torn_BuyIn;
                nudValue2.Value = (decimal)_currentUserGame.Torn_BuyInCommission;
                nudValue3.Value = (decimal)_currentUserGame.Torn_RebuyAmount;

                if (_currentUserGame.Notes.Length > 0)
                    rtxNote.Rtf = _currentUserGame.Notes;
            }
            UpdateIcon();
            CreateName();
            tbcGuildUserGame.SelectedIndex = _StartTab;

            _LoadData = false;
            _ExistSaving = false;
            _isClick = true;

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
            this.KeyDown += new KeyEventHandler(this.Form_KeyDown);
            this.Closing += new CancelEventHandler(this.Form_Closing);
            this.KeyPreview = true;
            this.CancelButton = btnCancel;

            cbxGame.SelectedIndexChanged += new EventHandler(this.cbxGame_SelectedIndexChanged);
            cbxUser.SelectedIndexChanged += new EventHandler(this.Data_Changed);
            nudValue1.ValueChanged += new EventHandler(this.Data_Changed);
            nudValue2.ValueChanged += new EventHandler(this.Data_Changed);
            nudValue3.ValueChanged += new EventHandler(this.Data_Changed);
            rtxNote.TextChanged += new EventHandler(this.Data_Changed);
        }

        private void SetupValue(NumericUpDown nudValue)
        {
            nudValue.DecimalPlaces = 2;
            nudValue.Minimum = 0;
            nudValue.Maximum = 1000000;
            nudValue.Increment = (decimal)AppSettings.App_Spin_Dollar_Increment;
            nudValue.BackColor = ColorFunctions.Form_Control_BackColor_Mandatory;
        }

        private void CreateName()
        {
            string gameName = (_currentUserGame.Id == 0) ? cbxGame.Text : _currentUserGame.Game.ShortName;
            _editing = gameName + " - $" + StringFunctions.GetInteger(nudValue1.Value).ToString() + " Tournament Plus Re Buy " + StringFunctions.GetInteger(nudValue3.Value).ToString();
            label1.Text = _editing;
        }

        private void UpdateIcon()
        {
            if ((_currentUserGame.IconId > 0) && (_currentUserGame.IconId < imlIcon.Images.Count))
            {
                pibIcon.Visible = true;
                pibIcon.BackgroundImage = imlIcon.Images[_currentUserGame.IconId];
            }
            else
            {
                pibIcon.Visible = false;
            }
        }

        private void Data_Changed(object sender, EventArgs e)
        {
            if (!_LoadData)
            {
                _ExistSaving = true;
                CreateName();
            }
        }

        private void cbxGame_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_LoadData && cbxGame.SelectedValue != null)
            {
                _currentUserGame.IconId = GameServices.ReadIconId((int)cbxGame.SelectedValue);
                UpdateIcon();
            }
            Data_Changed(sender, e);
        }

        private void btnSelect_Click(object sender, EventArgs e)
        {
            IconPickerForm IconSelectForm = new IconPickerForm();
            IconSelectForm.CurrentIcon(_currentUserGame.IconId);
            IconSelectForm.AllIcons();
            if (IconSelectForm.ReturnIcon() == false)
            {
                _currentUserGame.IconId = IconSelectForm.ChosenIcon();
                UpdateIcon();
                _ExistSaving = true;
            }
            IconSelectForm = null;
        }

        private void Toolbar_Click(object sender, EventArgs e)
        {
            switch (((Button)sender).Name)
            {
                case "btnSaving":
                    FontFunctions.TextSetFont(rtxNote);
                    break;
                case "btnDelete":
                    ClipboardFunctions.TextCut(rtxNote);
                    break;
                case "btnAdd":
                    ClipboardFunctions.TextCopy(rtxNote);
                    break;
                case "btnSaveAs":
                    ClipboardFunctions.TextPaste(rtxNote);
                    break;
                case "btnEdit":
                    ClipboardFunctions.TextUndo(rtxNote);
                    break;
                case "btnNew":
                    ClipboardFunctions.TextRedo(rtxNote);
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
                DialogResult drSaveChanges = DialogFunctions.ShowYesNoCancelMsg(this, "Save Changes made ?");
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
            _isClick = true;
            Close();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            if (Save())
                Close();
        }

        private bool ValidateAmounts()
        {
            if (nudValue1.Value <= 0)
            {
                DialogFunctions.ShowWarningMsg(this, "Buy in amount needs to be entered!");
                tbcGuildUserGame.SelectedIndex = 0;
                nudValue1.Focus();
                return false;
            }

            if (nudValue2.Value <= 0)
            {
                DialogFunctions.ShowWarningMsg(this, "Commission amount needs to be entered!");
                tbcGuildUserGame.SelectedIndex = 0;
                nudValue2.Focus();
                return false;
            }
            return true;
        }

        private bool Save()
        {
            bool creating = (_currentUserGame.Id == 0);

            if (!ValidateAmounts())
                return false;

            if (creating && cbxGame.SelectedValue == null)
            {
                DialogFunctions.ShowWarningMsg(this, "Game needs to be selected!");
                tbcGuildUserGame.SelectedIndex = 0;
                return false;
            }

            Cursor = Cursors.WaitCursor;
            if (creating)
            {
                _currentUserGame.CreatedDate = DateTime.Now;
                _currentUserGame.Venue = new Venue();
                _currentUserGame.Venue.Id = (int)cbxUser.SelectedValue;
                _currentUserGame.Game = new Game();
                _currentUserGame.Game.Id = (int)cbxGame.SelectedValue;
            }
            _currentUserGame.Name = label1.Text;
            _currentUserGame.UpdatedDate = DateTime.Now;
            _currentUserGame.Campaign = new Campaign();
            _currentUserGame.Campaign.Id = AppSettings.App_CampaignCtx;
            _currentUserGame.Campaign.BankRoll.Id = AppSettings.App_BankRollCtx;
            _currentUserGame.Notes = (rtxNote.Rtf == null) ? string.Empty : rtxNote.Rtf;
            _currentUserGame.Torn_BuyIn = (double)nudValue1.Value;
            _currentUserGame.Torn_BuyInCommission = (double)nudValue2.Value;
            _currentUserGame.Torn_RebuyAmount = (double)nudValue3.Value;

            AppSettings.Last_Tournament_BuyIn_Amount = _currentUserGame.Torn_BuyIn;
            AppSettings.Last_Tournament_Commission_Amount = _currentUserGame.Torn_BuyInCommission;
            AppSettings.Last_Tournament_ReBuy_Amount = _currentUserGame.Torn_RebuyAmount;

            try
            {
                if (creating)
                    _currentUserGame.Id = UserGameServices.Create(_currentUserGame);
                else
                    UserGameServices.UpdateDetails(_currentUserGame);
            }
            catch (Exception ex)
            {
                Cursor = Cursors.Default;
                DialogFunctions.ShowWarningMsg(this, "Operation terminated - Error occurred. " + ex.Message);
                btnCancel.Focus();
                return false;
            }

            _ExistSaving = false;
            _isClick = false;
            _ReturnMessage = (creating ? "Game created: " : "Game updated: ") + _currentUserGame.Name + ".";
            AppSettings.App_UserGameCtx = _currentUserGame.Id;
            AppSettings.Last_GameType = GameType.Tournament;
            Cursor = Cursors.Default;
            return true;
        }
        #endregion
}
