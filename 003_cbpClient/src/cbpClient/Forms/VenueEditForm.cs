using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using mitaVio;
using ralbeMex;
using garreBex;
using cbpApplication;

// VenueEditForm - the venue editor of the configuration window (ConfigurationForm):
// code and name on the first tab, notes on the second. LoadVenue(id) loads and shows it (0 = new),
// IsCancelled() is true when it was left without saving, GetStatusMessage() gives the message of the save.
public sealed class VenueEditForm : System.Windows.Forms.Form
{
        private System.ComponentModel.IContainer components = null;
        private Xceed.Editors.WinButton btnSave;
        private Xceed.Editors.WinButton btnCancel;
        private System.Windows.Forms.TabControl tbcVenue;
        private System.Windows.Forms.TabPage tbpInput;
        private System.Windows.Forms.TabPage tbpPreview;
        private System.Windows.Forms.GroupBox grbEdit;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.Label lblCode;
        private System.Windows.Forms.TextBox txtCode;
        private System.Windows.Forms.GroupBox grbNote;
        private System.Windows.Forms.RichTextBox rtxNote;
        private System.Windows.Forms.ToolTip toolTip;

        private Venue _currentVenue;
        private bool _isClick = true;
        private bool _LoadData = false;
        private bool _ExistSaving = false;
        private string _ReturnMessage = string.Empty;

        public VenueEditForm()
        {
            Xceed.Editors.Licenser.LicenseKey = AppSettings.Xceed_Editors_Licence;
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btnSave = new Xceed.Editors.WinButton();
            this.btnCancel = new Xceed.Editors.WinButton();
            this.tbcVenue = new System.Windows.Forms.TabControl();
            this.tbpInput = new System.Windows.Forms.TabPage();
            this.tbpPreview = new System.Windows.Forms.TabPage();
            this.grbEdit = new System.Windows.Forms.GroupBox();
            this.lblName = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.lblCode = new System.Windows.Forms.Label();
            this.txtCode = new System.Windows.Forms.TextBox();
            this.grbNote = new System.Windows.Forms.GroupBox();
            this.rtxNote = new System.Windows.Forms.RichTextBox();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.tbcVenue.SuspendLayout();
            this.tbpInput.SuspendLayout();
            this.tbpPreview.SuspendLayout();
            this.grbEdit.SuspendLayout();
            this.grbNote.SuspendLayout();
            this.SuspendLayout();
            this.btnSave.BackColor = System.Drawing.SystemColors.Control;
            this.btnSave.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.btnSave.Location = new System.Drawing.Point(216, 193);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(96, 26);
            this.btnSave.TabIndex = 100;
            this.btnSave.Text = "&Save";
            this.btnSave.UIStyle = (Xceed.UI.UIStyle)2;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            this.btnCancel.BackColor = System.Drawing.SystemColors.Control;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.btnCancel.Location = new System.Drawing.Point(320, 193);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(96, 26);
            this.btnCancel.TabIndex = 101;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UIStyle = (Xceed.UI.UIStyle)2;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            this.tbcVenue.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
            this.tbcVenue.Controls.Add(this.tbpInput);
            this.tbcVenue.Controls.Add(this.tbpPreview);
            this.tbcVenue.Location = new System.Drawing.Point(4, 4);
            this.tbcVenue.Name = "tbcVenue";
            this.tbcVenue.Size = new System.Drawing.Size(416, 183);
            this.tbcVenue.TabIndex = 0;
            this.tbpInput.Controls.Add(this.grbEdit);
            this.tbpInput.Name = "tbpInput";
            this.tbpInput.Text = "GENERAL";
            this.tbpPreview.Controls.Add(this.grbNote);
            this.tbpPreview.Name = "tbpPreview";
            this.tbpPreview.Text = "NOTES";
            this.grbEdit.Controls.Add(this.lblName);
            this.grbEdit.Controls.Add(this.txtName);
            this.grbEdit.Controls.Add(this.lblCode);
            this.grbEdit.Controls.Add(this.txtCode);
            this.grbEdit.Location = new System.Drawing.Point(4, 0);
            this.grbEdit.Name = "grbEdit";
            this.grbEdit.Size = new System.Drawing.Size(400, 148);
            this.grbEdit.TabStop = false;
            this.lblName.Location = new System.Drawing.Point(20, 24);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(90, 17);
            this.lblName.Text = "name *";
            this.txtName.Location = new System.Drawing.Point(116, 22);
            this.txtName.MaxLength = 255;
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(270, 20);
            this.txtName.TabIndex = 0;
            this.toolTip.SetToolTip(this.txtName, "name of the venue");
            this.lblCode.Location = new System.Drawing.Point(20, 52);
            this.lblCode.Name = "lblCode";
            this.lblCode.Size = new System.Drawing.Size(90, 17);
            this.lblCode.Text = "code *";
            this.txtCode.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtCode.Location = new System.Drawing.Point(116, 50);
            this.txtCode.MaxLength = 10;
            this.txtCode.Name = "txtCode";
            this.txtCode.Size = new System.Drawing.Size(80, 20);
            this.txtCode.TabIndex = 1;
            this.toolTip.SetToolTip(this.txtCode, "code of the venue");
            this.grbNote.Controls.Add(this.rtxNote);
            this.grbNote.Location = new System.Drawing.Point(4, 0);
            this.grbNote.Name = "grbNote";
            this.grbNote.Size = new System.Drawing.Size(400, 148);
            this.grbNote.TabStop = false;
            this.rtxNote.Location = new System.Drawing.Point(4, 14);
            this.rtxNote.Name = "rtxNote";
            this.rtxNote.Size = new System.Drawing.Size(390, 128);
            this.rtxNote.TabIndex = 2;
            this.toolTip.SetToolTip(this.rtxNote, "notes of the venue");
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(424, 226);
            this.Controls.Add(this.tbcVenue);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnCancel);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "VenueEditForm";
            this.Text = "Add Venue";
            this.tbcVenue.ResumeLayout(false);
            this.tbpInput.ResumeLayout(false);
            this.tbpPreview.ResumeLayout(false);
            this.grbEdit.ResumeLayout(false);
            this.grbEdit.PerformLayout();
            this.grbNote.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        #region public methods
        public void LoadVenue(int venueId)
        {
            Cursor = Cursors.WaitCursor;
            _LoadData = true;
            SetFormDefaults();

            if (venueId == 0)
            {
                Text = "Add Venue";
                _currentVenue = new Venue();
            }
            else
            {
                _currentVenue = VenueServices.Read(venueId);
                Text = "Edit Venue - " + _currentVenue.Name;
                txtName.Text = _currentVenue.Name;
                txtCode.Text = _currentVenue.Code;
                if (_currentVenue.Notes.Length > 0)
                    rtxNote.Rtf = _currentVenue.Notes;
            }
            tbcVenue.SelectedIndex = 0;

            _LoadData = false;
            _ExistSaving = false;
            _isClick = true;

            Cursor = Cursors.Default;
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ShowDialog();
        }

        public bool IsCancelled()
        {
            return _isClick;
        }

        public string GetStatusMessage()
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

            txtName.BackColor = ColorFunctions.Form_Control_BackColor_Mandatory;
            txtCode.BackColor = ColorFunctions.Form_Control_BackColor_Mandatory;
            txtName.TextChanged += new EventHandler(this.Data_Changed);
            txtCode.TextChanged += new EventHandler(this.Data_Changed);
            rtxNote.TextChanged += new EventHandler(this.Data_Changed);
        }

        private void Data_Changed(object sender, EventArgs e)
        {
            if (!_LoadData)
                _ExistSaving = true;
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
                DialogFunctions.ShowWarningMsg(this, "The " + fieldName + " of the venue needs to be entered!");
                tbcVenue.SelectedIndex = 0;
                txtField.Focus();
                return false;
            }
            return true;
        }

        private bool Unique(bool isUnique, TextBox txtField, string fieldName)
        {
            if (!isUnique)
            {
                DialogFunctions.ShowWarningMsg(this, "A venue with the " + fieldName + " [" + txtField.Text + "] already exists!");
                tbcVenue.SelectedIndex = 0;
                txtField.Focus();
            }
            return isUnique;
        }

        private bool Save()
        {
            bool creating = (_currentVenue.Id == 0);

            if (!Required(txtName, "name") || !Required(txtCode, "code"))
                return false;

            _currentVenue.Name = txtName.Text;
            _currentVenue.Code = txtCode.Text;
            _currentVenue.Notes = (rtxNote.Rtf == null) ? string.Empty : rtxNote.Rtf;

            try
            {
                if (!Unique(VenueServices.CheckUniqueName(_currentVenue), txtName, "name")
                    || !Unique(VenueServices.CheckUniqueCode(_currentVenue), txtCode, "code"))
                    return false;

                Cursor = Cursors.WaitCursor;
                if (creating)
                {
                    _currentVenue.CreatedDate = DateTime.Now;
                    _currentVenue.Id = VenueServices.Create(_currentVenue);
                }
                else
                    VenueServices.Update(_currentVenue);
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
            _ReturnMessage = (creating ? "Venue created: " : "Venue updated: ") + _currentVenue.Name + ".";
            AppSettings.App_VenueCtx = _currentVenue.Id;
            Cursor = Cursors.Default;
            return true;
        }
        #endregion
}
