using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using mitaVio;
using ralbeMex;
using garreBex;
using cbpApplication;

// GameEditForm - the game editor of the configuration window (the half beside GroupFrm.cs):
// name, short name, code, type and icon on the first tab, notes on the second.
// ConfigurationForm drives it as cq(gameId) (load and show, 0 = new), cq() (cancelled) and bau() (result message).
public sealed partial class GameEditForm
{
        private bool _isClick = true;
        private bool _LoadData = false;
        private string _ReturnMessage = string.Empty;

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GameEditForm));
            this.btnSave = new Xceed.Editors.WinButton();
            this.btnCancel = new Xceed.Editors.WinButton();
            this.tabGuildDlg = new System.Windows.Forms.TabControl();
            this.tpgEdit = new System.Windows.Forms.TabPage();
            this.tpgPreview = new System.Windows.Forms.TabPage();
            this.grbEdit = new System.Windows.Forms.GroupBox();
            this.lblGuildNameEN = new System.Windows.Forms.Label();
            this.txtGuildName = new System.Windows.Forms.TextBox();
            this.pibExistGuild = new System.Windows.Forms.PictureBox();
            this.lblLanguage = new System.Windows.Forms.Label();
            this.txtLanguageName = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtGuildCode = new System.Windows.Forms.TextBox();
            this.lblCountry = new System.Windows.Forms.Label();
            this.cbxCountry = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.picGuild = new System.Windows.Forms.PictureBox();
            this.btnRoute = new Xceed.Editors.WinButton();
            this.grbInforSaving = new System.Windows.Forms.GroupBox();
            this.pnlInfor = new System.Windows.Forms.Panel();
            this.btnSaving = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnEdit = new System.Windows.Forms.Button();
            this.btnSaveAs = new System.Windows.Forms.Button();
            this.btnNew = new System.Windows.Forms.Button();
            this.lblInforSave = new System.Windows.Forms.Label();
            this.rtxFileName = new System.Windows.Forms.RichTextBox();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.imlIcon = new System.Windows.Forms.ImageList(this.components);
            this.tabGuildDlg.SuspendLayout();
            this.tpgEdit.SuspendLayout();
            this.tpgPreview.SuspendLayout();
            this.grbEdit.SuspendLayout();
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
            this.tabGuildDlg.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
            this.tabGuildDlg.Controls.Add(this.tpgEdit);
            this.tabGuildDlg.Controls.Add(this.tpgPreview);
            this.tabGuildDlg.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.tabGuildDlg.Location = new System.Drawing.Point(4, 4);
            this.tabGuildDlg.Name = "tabGuildDlg";
            this.tabGuildDlg.Size = new System.Drawing.Size(512, 245);
            this.tabGuildDlg.TabIndex = 0;
            this.tpgEdit.Controls.Add(this.grbEdit);
            this.tpgEdit.Name = "tpgEdit";
            this.tpgEdit.Text = "GENERAL";
            this.tpgPreview.Controls.Add(this.grbInforSaving);
            this.tpgPreview.Name = "tpgPreview";
            this.tpgPreview.Text = "NOTES";
            this.grbEdit.Controls.Add(this.lblGuildNameEN);
            this.grbEdit.Controls.Add(this.txtGuildName);
            this.grbEdit.Controls.Add(this.pibExistGuild);
            this.grbEdit.Controls.Add(this.lblLanguage);
            this.grbEdit.Controls.Add(this.txtLanguageName);
            this.grbEdit.Controls.Add(this.label1);
            this.grbEdit.Controls.Add(this.txtGuildCode);
            this.grbEdit.Controls.Add(this.lblCountry);
            this.grbEdit.Controls.Add(this.cbxCountry);
            this.grbEdit.Controls.Add(this.label2);
            this.grbEdit.Controls.Add(this.picGuild);
            this.grbEdit.Controls.Add(this.btnRoute);
            this.grbEdit.Location = new System.Drawing.Point(4, 0);
            this.grbEdit.Name = "grbEdit";
            this.grbEdit.Size = new System.Drawing.Size(500, 210);
            this.grbEdit.TabStop = false;
            this.lblGuildNameEN.Location = new System.Drawing.Point(20, 24);
            this.lblGuildNameEN.Name = "lblGuildNameEN";
            this.lblGuildNameEN.Size = new System.Drawing.Size(110, 17);
            this.lblGuildNameEN.Text = "name *";
            this.txtGuildName.Location = new System.Drawing.Point(140, 22);
            this.txtGuildName.MaxLength = 255;
            this.txtGuildName.Name = "txtGuildName";
            this.txtGuildName.Size = new System.Drawing.Size(311, 20);
            this.txtGuildName.TabIndex = 0;
            this.toolTip.SetToolTip(this.txtGuildName, "name of the game");
            this.pibExistGuild.BackColor = System.Drawing.Color.LightBlue;
            this.pibExistGuild.Location = new System.Drawing.Point(458, 26);
            this.pibExistGuild.Name = "pibExistGuild";
            this.pibExistGuild.Size = new System.Drawing.Size(12, 12);
            this.pibExistGuild.TabStop = false;
            this.toolTip.SetToolTip(this.pibExistGuild, "Required field");
            this.lblLanguage.Location = new System.Drawing.Point(20, 52);
            this.lblLanguage.Name = "lblLanguage";
            this.lblLanguage.Size = new System.Drawing.Size(110, 17);
            this.lblLanguage.Text = "short name *";
            this.txtLanguageName.Location = new System.Drawing.Point(140, 50);
            this.txtLanguageName.MaxLength = 20;
            this.txtLanguageName.Name = "txtLanguageName";
            this.txtLanguageName.Size = new System.Drawing.Size(160, 20);
            this.txtLanguageName.TabIndex = 1;
            this.toolTip.SetToolTip(this.txtLanguageName, "short name of the game, used in the names of user games");
            this.label1.Location = new System.Drawing.Point(20, 80);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(110, 17);
            this.label1.Text = "code *";
            this.txtGuildCode.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtGuildCode.Location = new System.Drawing.Point(140, 78);
            this.txtGuildCode.MaxLength = 10;
            this.txtGuildCode.Name = "txtGuildCode";
            this.txtGuildCode.Size = new System.Drawing.Size(80, 20);
            this.txtGuildCode.TabIndex = 2;
            this.toolTip.SetToolTip(this.txtGuildCode, "code of the game");
            this.lblCountry.Location = new System.Drawing.Point(20, 108);
            this.lblCountry.Name = "lblCountry";
            this.lblCountry.Size = new System.Drawing.Size(110, 17);
            this.lblCountry.Text = "type *";
            this.cbxCountry.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxCountry.Location = new System.Drawing.Point(140, 106);
            this.cbxCountry.Name = "cbxCountry";
            this.cbxCountry.Size = new System.Drawing.Size(160, 22);
            this.cbxCountry.TabIndex = 3;
            this.toolTip.SetToolTip(this.cbxCountry, "type of the game");
            this.label2.Location = new System.Drawing.Point(20, 140);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(110, 17);
            this.label2.Text = "icon";
            this.picGuild.BackColor = System.Drawing.Color.Black;
            this.picGuild.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.picGuild.Location = new System.Drawing.Point(140, 140);
            this.picGuild.Name = "picGuild";
            this.picGuild.Size = new System.Drawing.Size(18, 18);
            this.picGuild.TabStop = false;
            this.btnRoute.BackColor = System.Drawing.SystemColors.Control;
            this.btnRoute.Location = new System.Drawing.Point(164, 136);
            this.btnRoute.Name = "btnRoute";
            this.btnRoute.Size = new System.Drawing.Size(35, 26);
            this.btnRoute.TabIndex = 4;
            this.btnRoute.Text = "...";
            this.toolTip.SetToolTip(this.btnRoute, "select the icon of the game");
            this.btnRoute.UIStyle = (Xceed.UI.UIStyle)2;
            this.btnRoute.Click += new System.EventHandler(this.btnRoute_Click);
            this.grbInforSaving.Controls.Add(this.pnlInfor);
            this.grbInforSaving.Controls.Add(this.rtxFileName);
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
            this.rtxFileName.Location = new System.Drawing.Point(4, 38);
            this.rtxFileName.Name = "rtxFileName";
            this.rtxFileName.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.ForcedBoth;
            this.rtxFileName.Size = new System.Drawing.Size(490, 166);
            this.rtxFileName.TabIndex = 8;
            this.imlIcon.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlIcon.ImageStream")));
            this.imlIcon.TransparentColor = System.Drawing.Color.Transparent;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(520, 288);
            this.Controls.Add(this.tabGuildDlg);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnCancel);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "GameEditForm";
            this.Text = "Add Game";
            this.tabGuildDlg.ResumeLayout(false);
            this.tpgEdit.ResumeLayout(false);
            this.tpgPreview.ResumeLayout(false);
            this.grbEdit.ResumeLayout(false);
            this.grbEdit.PerformLayout();
            this.grbInforSaving.ResumeLayout(false);
            this.pnlInfor.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        #region public methods
        /// <summary>Loads the game (0 = a new game) and shows the editor.</summary>
        public void cq(int gameId)
        {
            Cursor = Cursors.WaitCursor;
            _LoadData = true;
            SetFormDefaults();

            if (gameId == 0)
            {
                Text = "Add Game";
                _currentGame = new Game();
                _currentGame.Type = GameType.Ring;
            }
            else
            {
                _currentGame = GameServices.Read(gameId);
                Text = "Edit Game - " + _currentGame.Name;
                txtGuildName.Text = _currentGame.Name;
                txtLanguageName.Text = _currentGame.ShortName;
                txtGuildCode.Text = _currentGame.Code;
                if (_currentGame.Notes.Length > 0)
                    rtxFileName.Rtf = _currentGame.Notes;
            }
            _guildEditing = _currentGame.Name;
            ComboFunctions.LoadGameTypes(cbxCountry, _currentGame.Type);
            UpdateIcon();
            tabGuildDlg.SelectedIndex = 0;

            _LoadData = false;
            _ExistSaving = false;
            _isClick = true;

            Cursor = Cursors.Default;
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ShowDialog();
        }

        /// <summary>True when the editor was left without saving.</summary>
        public bool cq()
        {
            return _isClick;
        }

        /// <summary>The message of the last save.</summary>
        public string bau()
        {
            return _ReturnMessage;
        }
        #endregion

        #region private methods
        private void SetFormDefaults()
        {
            this.KeyDown += new KeyEventHandler(this.Form_KeyDown);
            this.Closing += new CancelEventHandler(this.Form_Closing);
            this.KeyPreview = true;
            this.CancelButton = btnCancel;

            txtGuildName.BackColor = ColorFunctions.Form_Control_BackColor_Mandatory;
            txtLanguageName.BackColor = ColorFunctions.Form_Control_BackColor_Mandatory;
            txtGuildCode.BackColor = ColorFunctions.Form_Control_BackColor_Mandatory;

            txtGuildName.TextChanged += new EventHandler(this.Data_Changed);
            txtLanguageName.TextChanged += new EventHandler(this.Data_Changed);
            txtGuildCode.TextChanged += new EventHandler(this.Data_Changed);
            cbxCountry.SelectedIndexChanged += new EventHandler(this.Data_Changed);
            rtxFileName.TextChanged += new EventHandler(this.Data_Changed);
        }

        private void UpdateIcon()
        {
            if ((_currentGame.IconId > 0) && (_currentGame.IconId < imlIcon.Images.Count))
            {
                picGuild.Visible = true;
                picGuild.BackgroundImage = imlIcon.Images[_currentGame.IconId];
            }
            else
            {
                picGuild.Visible = false;
            }
        }

        private void Data_Changed(object sender, EventArgs e)
        {
            if (!_LoadData)
                _ExistSaving = true;
        }

        private void btnRoute_Click(object sender, EventArgs e)
        {
            IconPickerForm IconSelectForm = new IconPickerForm();
            IconSelectForm.CurrentIcon(_currentGame.IconId);
            IconSelectForm.AllIcons();
            if (IconSelectForm.ReturnIcon() == false)
            {
                _currentGame.IconId = IconSelectForm.ChosenIcon();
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

        private bool Required(TextBox txtField, string fieldName)
        {
            txtField.Text = txtField.Text.Trim();
            if (txtField.Text.Length == 0)
            {
                DialogFunctions.ShowWarningMsg(this, "The " + fieldName + " of the game needs to be entered!");
                tabGuildDlg.SelectedIndex = 0;
                txtField.Focus();
                return false;
            }
            return true;
        }

        private bool Unique(bool isUnique, TextBox txtField, string fieldName)
        {
            if (!isUnique)
            {
                DialogFunctions.ShowWarningMsg(this, "A game with the " + fieldName + " [" + txtField.Text + "] already exists!");
                tabGuildDlg.SelectedIndex = 0;
                txtField.Focus();
            }
            return isUnique;
        }

        private bool Save()
        {
            bool creating = (_currentGame.Id == 0);

            if (!Required(txtGuildName, "name") || !Required(txtLanguageName, "short name") || !Required(txtGuildCode, "code"))
                return false;

            _currentGame.Name = txtGuildName.Text;
            _currentGame.ShortName = txtLanguageName.Text;
            _currentGame.Code = txtGuildCode.Text;
            _currentGame.Type = (GameType)cbxCountry.SelectedValue;
            _currentGame.Notes = (rtxFileName.Rtf == null) ? string.Empty : rtxFileName.Rtf;

            Cursor = Cursors.WaitCursor;
            try
            {
                _GuildExist = !GameServices.CheckUniqueName(_currentGame);
                _SubGuildExist = !GameServices.CheckUniqueShortName(_currentGame);
                Cursor = Cursors.Default;
                if (!Unique(!_GuildExist, txtGuildName, "name") || !Unique(!_SubGuildExist, txtLanguageName, "short name")
                    || !Unique(GameServices.CheckUniqueCode(_currentGame), txtGuildCode, "code"))
                    return false;

                Cursor = Cursors.WaitCursor;
                if (creating)
                {
                    _currentGame.CreatedDate = DateTime.Now;
                    _currentGame.Id = GameServices.Create(_currentGame);
                }
                else
                    GameServices.Update(_currentGame);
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
            _ReturnMessage = (creating ? "Game created: " : "Game updated: ") + _currentGame.Name + ".";
            AppSettings.App_GameCtx = _currentGame.Id;
            Cursor = Cursors.Default;
            return true;
        }
        #endregion
}
