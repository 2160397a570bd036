using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using mitaVio;
using ralbeMex;
using garreBex;
using cbpApplication;

// TransactionForm - the deposit and withdrawal window (the half beside GuildUserGameEditFrm.cs):
// type, amount and date on the first tab, notes on the second.
public partial class TransactionForm
{
        private int _StartTab;
        private bool _isCancelled;
        private string _ReturnMessage = string.Empty;
        protected TransactionType _NewType = TransactionType.Deposit;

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
            this.lblType = new System.Windows.Forms.Label();
            this.cbxType = new System.Windows.Forms.ComboBox();
            this.lblAmount = new System.Windows.Forms.Label();
            this.nudAmount = new System.Windows.Forms.NumericUpDown();
            this.lblDate = new System.Windows.Forms.Label();
            this.dtsDate = new Umbrae.Windows.Forms.DateTimeSlicker();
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
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.tbcTransaction.SuspendLayout();
            this.grbEdit.SuspendLayout();
            this.grbInforSaving.SuspendLayout();
            this.pnlInfor.SuspendLayout();
            this.SuspendLayout();
            this.btnSave.BackColor = System.Drawing.SystemColors.Control;
            this.btnSave.Location = new System.Drawing.Point(312, 192);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(96, 26);
            this.btnSave.TabIndex = 100;
            this.btnSave.Text = "&Save";
            this.btnSave.UIStyle = (Xceed.UI.UIStyle)2;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            this.btnCancel.BackColor = System.Drawing.SystemColors.Control;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(412, 192);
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
            this.tbcTransaction.Size = new System.Drawing.Size(642, 184);
            this.tbcTransaction.TabIndex = 0;
            this.tbpInput.Controls.Add(this.grbEdit);
            this.tbpInput.Name = "tbpInput";
            this.tbpInput.Text = "GENERAL";
            this.tbpPreview.Controls.Add(this.grbInforSaving);
            this.tbpPreview.Name = "tbpPreview";
            this.tbpPreview.Text = "NOTES";
            this.grbEdit.Controls.Add(this.pibTransaction);
            this.grbEdit.Controls.Add(this.lblType);
            this.grbEdit.Controls.Add(this.cbxType);
            this.grbEdit.Controls.Add(this.lblAmount);
            this.grbEdit.Controls.Add(this.nudAmount);
            this.grbEdit.Controls.Add(this.lblDate);
            this.grbEdit.Controls.Add(this.dtsDate);
            this.grbEdit.Location = new System.Drawing.Point(4, 0);
            this.grbEdit.Name = "grbEdit";
            this.grbEdit.Size = new System.Drawing.Size(500, 150);
            this.grbEdit.TabStop = false;
            this.pibTransaction.Location = new System.Drawing.Point(8, 12);
            this.pibTransaction.Name = "pibTransaction";
            this.pibTransaction.Size = new System.Drawing.Size(40, 40);
            this.pibTransaction.TabStop = false;
            this.lblType.Location = new System.Drawing.Point(62, 15);
            this.lblType.Name = "lblType";
            this.lblType.Size = new System.Drawing.Size(110, 17);
            this.lblType.Text = "type *";
            this.cbxType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxType.Location = new System.Drawing.Point(184, 13);
            this.cbxType.Name = "cbxType";
            this.cbxType.Size = new System.Drawing.Size(200, 22);
            this.cbxType.TabIndex = 0;
            this.lblAmount.Location = new System.Drawing.Point(62, 41);
            this.lblAmount.Name = "lblAmount";
            this.lblAmount.Size = new System.Drawing.Size(110, 17);
            this.lblAmount.Text = "amount *";
            this.nudAmount.Location = new System.Drawing.Point(184, 39);
            this.nudAmount.Name = "nudAmount";
            this.nudAmount.Size = new System.Drawing.Size(120, 20);
            this.nudAmount.TabIndex = 1;
            this.toolTip.SetToolTip(this.nudAmount, "amount of the transaction");
            this.lblDate.Location = new System.Drawing.Point(62, 67);
            this.lblDate.Name = "lblDate";
            this.lblDate.Size = new System.Drawing.Size(110, 17);
            this.lblDate.Text = "date *";
            this.dtsDate.Location = new System.Drawing.Point(184, 65);
            this.dtsDate.Name = "dtsDate";
            this.dtsDate.Size = new System.Drawing.Size(120, 20);
            this.dtsDate.TabIndex = 2;
            this.grbInforSaving.Controls.Add(this.pnlInfor);
            this.grbInforSaving.Controls.Add(this.rtxNote);
            this.grbInforSaving.Location = new System.Drawing.Point(4, 0);
            this.grbInforSaving.Name = "grbInforSaving";
            this.grbInforSaving.Size = new System.Drawing.Size(500, 150);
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
            this.lblInforSave.Text = "notes of the transaction";
            this.rtxNote.Location = new System.Drawing.Point(4, 38);
            this.rtxNote.Name = "rtxNote";
            this.rtxNote.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.ForcedBoth;
            this.rtxNote.Size = new System.Drawing.Size(490, 106);
            this.rtxNote.TabIndex = 3;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(517, 226);
            this.Controls.Add(this.tbcTransaction);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnCancel);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "TransactionForm";
            this.Text = "Create Deposit";
            this.tbcTransaction.ResumeLayout(false);
            this.grbEdit.ResumeLayout(false);
            this.grbInforSaving.ResumeLayout(false);
            this.pnlInfor.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        #region public methods
        public bool IsCancelled()
        {
            return _isCancelled;
        }

        public string GetResultMessage()
        {
            return _ReturnMessage;
        }

        public void SetStartTab(int startTab)
        {
            _StartTab = startTab;
        }

        public void ShowNew()
        {
            _LoadData = true;
            SetFormDefaults(_NewType);
            DatePickerFunctions.SetupCtl(dtsDate, DateTime.Now);
            nudAmount.Value = 0;
            tbcTransaction.SelectedIndex = 0;
            ShowForm();
        }

        public void ShowEdit(int transactionId)
        {
            _LoadData = true;
            _currentTransaction = TransactionServices.Read(transactionId);
            SetFormDefaults(_currentTransaction.Type);
            cbxType.Enabled = false;
            DatePickerFunctions.SetupCtl(dtsDate, _currentTransaction.UpdatedDate);
            nudAmount.Value = (decimal)((_currentTransaction.Type == TransactionType.Withdraw) ? _currentTransaction.WithdrawAmount : _currentTransaction.DepositAmount);
            if (_currentTransaction.Notes.Length > 0)
                rtxNote.Rtf = _currentTransaction.Notes;
            tbcTransaction.SelectedIndex = _StartTab;
            ShowForm();
        }
        #endregion

        #region private methods
        private void SetFormDefaults(TransactionType transactionType)
        {
            System.Collections.ArrayList list = new System.Collections.ArrayList();
            list.Add(new System.Collections.DictionaryEntry(Transaction.GetTypeNameString(TransactionType.Deposit), TransactionType.Deposit));
            list.Add(new System.Collections.DictionaryEntry(Transaction.GetTypeNameString(TransactionType.Withdraw), TransactionType.Withdraw));
            cbxType.DisplayMember = "Key";
            cbxType.ValueMember = "Value";
            cbxType.DataSource = list;
            cbxType.SelectedIndex = (transactionType == TransactionType.Withdraw) ? 1 : 0;

            nudAmount.DecimalPlaces = 2;
            nudAmount.Minimum = 0;
            nudAmount.Maximum = 1000000;
            nudAmount.Increment = (decimal)AppSettings.App_Spin_Dollar_Increment;
            nudAmount.BackColor = ColorFunctions.Form_Control_BackColor_Mandatory;

            this.KeyDown += new KeyEventHandler(this.Form_KeyDown);
            this.Closing += new CancelEventHandler(this.Form_Closing);
            this.KeyPreview = true;
            this.CancelButton = btnCancel;
            cbxType.SelectedIndexChanged += new EventHandler(this.Data_Changed);
            nudAmount.ValueChanged += new EventHandler(this.Data_Changed);
            dtsDate.ValueChanged += new EventHandler(this.Data_Changed);
            rtxNote.TextChanged += new EventHandler(this.Data_Changed);
        }

        private void ShowForm()
        {
            _editing = (_currentTransaction == null) ? "Create " : "Update ";
            Text = _editing + (((TransactionType)cbxType.SelectedValue == TransactionType.Withdraw) ? "Withdrawal" : "Deposit");
            _LoadData = false;
            _ExistSaving = false;
            _isCancelled = true;
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ShowDialog();
        }

        private void Data_Changed(object sender, EventArgs e)
        {
            if (!_LoadData)
                _ExistSaving = true;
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
            _isCancelled = true;
            Close();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            if (Save())
                Close();
        }

        private bool Save()
        {
            TransactionType transactionType = (TransactionType)cbxType.SelectedValue;
            string typeName = (transactionType == TransactionType.Withdraw) ? "withdrawal" : "deposit";

            if (nudAmount.Value <= 0)
            {
                DialogFunctions.ShowWarningMsg(this, "Please enter the amount of the " + typeName + "!");
                tbcTransaction.SelectedIndex = 0;
                nudAmount.Focus();
                return false;
            }

            bool creating = (_currentTransaction == null);
            Transaction transaction = creating ? new Transaction() : _currentTransaction;
            if (creating)
            {
                transaction.Type = transactionType;
                transaction.Campaign.Id = AppSettings.App_CampaignCtx;
                transaction.Campaign.BankRoll.Id = AppSettings.App_BankRollCtx;
                transaction.CreatedDate = DatePickerFunctions.GetDateTime(dtsDate);
            }
            transaction.UpdatedDate = DatePickerFunctions.GetDateTime(dtsDate);
            transaction.DateEnquiry = DatePickerFunctions.GetDate(dtsDate);
            if (transactionType == TransactionType.Withdraw)
                transaction.WithdrawAmount = (double)nudAmount.Value;
            else
                transaction.DepositAmount = (double)nudAmount.Value;
            transaction.Notes = (rtxNote.Rtf == null) ? string.Empty : rtxNote.Rtf;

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
                DialogFunctions.ShowWarningMsg(this, "Unable to save the " + typeName + ": " + ex.Message);
                btnCancel.Focus();
                return false;
            }
            finally
            {
                Cursor = Cursors.Default;
            }

            _currentTransaction = transaction;
            AppSettings.App_TransactionCtx = transaction.Id;
            _ReturnMessage = (creating ? "Created a " : "Updated a ") + typeName + " of $" + StringFunctions.GetDoubleString((double)nudAmount.Value) + ".";
            _ExistSaving = false;
            _isCancelled = false;
            return true;
        }
        #endregion
}

// WithdrawalDialog - TransactionForm under the name MainForm3 calls it by for a withdrawal.
public sealed class WithdrawalDialog : TransactionForm
{
        public WithdrawalDialog()
        {
            _NewType = TransactionType.Withdraw;
        }

        public void SetInitialTab(int startTab)
        {
            SetStartTab(startTab);
        }

        // true when the withdrawal was saved
        public bool WasConfirmed()
        {
            return !IsCancelled();
        }
}
