/*
 * A modal editor for an item with a name, a code and RTF notes, whose reading, uniqueness checks,
 * creating and updating are supplied by a subclass through the abstract hooks. ShowItem fills the
 * controls, either from ReadItem or for a new item, and then blocks in ShowDialog. Save checks
 * that both fields are filled, hands the values to SetItem, checks uniqueness, then creates or
 * updates the item. Three flags carry state across these steps: _LoadData hides the loading from
 * change tracking, _ExistSaving drives the prompt shown on close, and _isClick ends up false only
 * after a successful save.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using mitaVio;
using ralbeMex;
using garreBex;
using cbpApplication;

// NameCodeEditForm - what the venue and expense editors of the configuration window (ConfigurationForm) share:
// code and name on the first tab, notes on the second. ShowItem(id) loads and shows the item (0 = new),
// IsCancelled() is true when it was left without saving, and the message of the save is kept for the caller.
// VenueEditForm and ExpenseForm give the item's name and reach its services.
public abstract class NameCodeEditForm : System.Windows.Forms.Form
{
        /// <summary>
        /// Holds the tooltip so that Dispose releases it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Xceed.Editors.WinButton btnSave;
        private Xceed.Editors.WinButton btnCancel;
        private System.Windows.Forms.TabControl tbcItem;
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

        /// <summary>
        /// Used in the title, in the warnings and the result message, and, lowercased, in the
        /// tooltips.
        /// </summary>
        private readonly string _ItemName;
        /// <summary>
        /// Begins the duplicate warning, e.g. "A venue with the name [X] already exists!".
        /// </summary>
        private readonly string _AnItemName;
        /// <summary>
        /// Stays true until a save succeeds; IsCancelled returns it.
        /// </summary>
        private bool _isClick = true;
        private bool _LoadData = false;
        /// <summary>
        /// Set by any edit made after loading; while it is set, closing asks whether to save.
        /// </summary>
        private bool _ExistSaving = false;
        private string _ReturnMessage = string.Empty;

        protected NameCodeEditForm(string itemName, string anItemName)
        {
            _ItemName = itemName;
            _AnItemName = anItemName;
            // The licence key is set before InitializeComponent creates the Xceed buttons.
            Xceed.Editors.Licenser.LicenseKey = AppSettings.Xceed_Editors_Licence;
            InitializeComponent(itemName);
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
        /// <summary>
        /// The code box upper-cases its input and takes at most 10 characters; the name box takes
        /// at most 255.
        /// </summary>
        private void InitializeComponent(string itemName)
        {
            this.components = new System.ComponentModel.Container();
            this.btnSave = new Xceed.Editors.WinButton();
            this.btnCancel = new Xceed.Editors.WinButton();
            this.tbcItem = new System.Windows.Forms.TabControl();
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
            this.tbcItem.SuspendLayout();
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
            this.tbcItem.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
            this.tbcItem.Controls.Add(this.tbpInput);
            this.tbcItem.Controls.Add(this.tbpPreview);
            this.tbcItem.Location = new System.Drawing.Point(4, 4);
            this.tbcItem.Name = "tbcItem";
            this.tbcItem.Size = new System.Drawing.Size(416, 183);
            this.tbcItem.TabIndex = 0;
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
            this.toolTip.SetToolTip(this.txtName, "name of the " + itemName.ToLower());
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
            this.toolTip.SetToolTip(this.txtCode, "code of the " + itemName.ToLower());
            this.grbNote.Controls.Add(this.rtxNote);
            this.grbNote.Location = new System.Drawing.Point(4, 0);
            this.grbNote.Name = "grbNote";
            this.grbNote.Size = new System.Drawing.Size(400, 148);
            this.grbNote.TabStop = false;
            this.rtxNote.Location = new System.Drawing.Point(4, 14);
            this.rtxNote.Name = "rtxNote";
            this.rtxNote.Size = new System.Drawing.Size(390, 128);
            this.rtxNote.TabIndex = 2;
            this.toolTip.SetToolTip(this.rtxNote, "notes of the " + itemName.ToLower());
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(424, 226);
            this.Controls.Add(this.tbcItem);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnCancel);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = GetType().Name;
            this.Text = "Add " + itemName;
            this.tbcItem.ResumeLayout(false);
            this.tbpInput.ResumeLayout(false);
            this.tbpPreview.ResumeLayout(false);
            this.grbEdit.ResumeLayout(false);
            this.grbEdit.PerformLayout();
            this.grbNote.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        #region public methods
        /// <summary>
        /// Also true when the user answers No to the save prompt, because only Save clears the
        /// flag.
        /// </summary>
        public bool IsCancelled()
        {
            return _isClick;
        }
        #endregion

        #region item
        // the item the editor works on, through its own services
        protected abstract void NewItem();
        /// <summary>
        /// ReadItem has to set the subclass's current item, because every later hook works on that
        /// item.
        /// </summary>
        protected abstract void ReadItem(int itemId, out string name, out string code, out string notes);
        protected abstract bool IsNewItem();
        protected abstract void SetItem(string name, string code, string notes);
        protected abstract bool CheckUniqueName();
        protected abstract bool CheckUniqueCode();
        protected abstract void CreateItem();
        protected abstract void UpdateItem();
        protected abstract void SetItemCtx();

        protected string ReturnMessage
        {
            get { return _ReturnMessage; }
        }

        /// <summary>
        /// An itemId of 0 starts a new item; any other value is read through ReadItem. The call
        /// returns only after the dialog closes.
        /// </summary>
        protected void ShowItem(int itemId)
        {
            Cursor = Cursors.WaitCursor;
            _LoadData = true;
            SetFormDefaults();

            if (itemId == 0)
            {
                Text = "Add " + _ItemName;
                NewItem();
            }
            else
            {
                string name, code, notes;
                ReadItem(itemId, out name, out code, out notes);
                Text = "Edit " + _ItemName + " - " + name;
                txtName.Text = name;
                txtCode.Text = code;
                // Rtf takes RTF markup, so an empty notes string is not assigned.
                if (notes.Length > 0)
                    rtxNote.Rtf = notes;
            }
            tbcItem.SelectedIndex = 0;

            // The flags are reset after the controls are filled, so the TextChanged events fired
            // by loading do not count as edits.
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
        /// <summary>
        /// The handlers are attached here rather than in the constructor and run on each ShowItem
        /// call.
        /// </summary>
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
            // Ignores changes made while ShowItem fills the controls.
            if (!_LoadData)
                _ExistSaving = true;
        }

        private void Form_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview lets the form see F1 and Escape before the focused control does.
            if (e.KeyCode == Keys.F1)
                ShellFunctions.OpenHelpManual();

            if (e.KeyCode == Keys.Escape)
                btnCancel_Click(null, EventArgs.Empty);
        }

        /// <summary>
        /// Yes keeps the form open if Save fails, Cancel keeps it open, and No discards the edits
        /// and lets it close.
        /// </summary>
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

        /// <summary>
        /// A successful Save clears _ExistSaving first, so the close that follows raises no prompt.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            if (Save())
                Close();
        }

        private bool Required(TextBox txtField, string fieldName)
        {
            // The trimmed text is written back, so SetItem receives it; "  Casino " becomes
            // "Casino", and an input of only spaces counts as empty.
            txtField.Text = txtField.Text.Trim();
            if (txtField.Text.Length == 0)
            {
                DialogFunctions.ShowWarningMsg(this, "The " + fieldName + " of the " + _ItemName.ToLower() + " needs to be entered!");
                tbcItem.SelectedIndex = 0;
                txtField.Focus();
                return false;
            }
            return true;
        }

        private bool Unique(bool isUnique, TextBox txtField, string fieldName)
        {
            if (!isUnique)
            {
                DialogFunctions.ShowWarningMsg(this, _AnItemName + " with the " + fieldName + " [" + txtField.Text + "] already exists!");
                tbcItem.SelectedIndex = 0;
                txtField.Focus();
            }
            return isUnique;
        }

        /// <summary>
        /// The order matters: creating is read before anything changes the item, SetItem runs
        /// before the uniqueness checks because the services check the current item, and a failure
        /// in a check, Create or Update shows a warning and returns false.
        /// </summary>
        private bool Save()
        {
            bool creating = IsNewItem();

            if (!Required(txtName, "name") || !Required(txtCode, "code"))
                return false;

            // A null Rtf is stored as an empty string.
            SetItem(txtName.Text, txtCode.Text, (rtxNote.Rtf == null) ? string.Empty : rtxNote.Rtf);

            try
            {
                if (!Unique(CheckUniqueName(), txtName, "name")
                    || !Unique(CheckUniqueCode(), txtCode, "code"))
                    return false;

                Cursor = Cursors.WaitCursor;
                if (creating)
                    CreateItem();
                else
                    UpdateItem();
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
            // E.g. "Venue created: Casino.".
            _ReturnMessage = _ItemName + (creating ? " created: " : " updated: ") + txtName.Text + ".";
            // Records the saved item's id in the application settings.
            SetItemCtx();
            Cursor = Cursors.Default;
            return true;
        }
        #endregion
}
