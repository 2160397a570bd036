/*
 * Modal prompt that asks for an id, key or ui number and hands it back to the caller.
 * ShowSearchDialog prefills the box from AppSettings.App_Search_Text, marks the dialog as
 * cancelled, wires the key and focus handlers, then blocks in ShowDialog. The Ok button and the
 * Enter key both go through ValidData, which trims the text and refuses it if empty. Accepted text
 * is kept for GetSearchText and written back for the next prefill. After ShowSearchDialog returns,
 * the caller checks IsCancelled before reading GetSearchText.
 */
using Xceed.Editors;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
#pragma warning disable 0618
using mitaVio;
using ralbeMex;

#pragma warning restore 0618

public sealed class SearchDialog : System.Windows.Forms.Form {

    private System.ComponentModel.IContainer components;

    private WinButton cmdOk;

    private WinButton cmdCancel;

    private System.Windows.Forms.PictureBox Picture2;

    private System.Windows.Forms.ToolTip ttpLocate;

    private System.Windows.Forms.Label Label1;

    private System.Windows.Forms.TextBox mskDataItemValue;

    private System.Windows.Forms.GroupBox GroupBox1;

    /// <summary>
    /// Cleared only by ValidData, so closing through Cancel, Escape or the window frame leaves it
    /// true.
    /// </summary>
    private bool mvarCancelled = false;

    /// <summary>
    /// Last accepted search text; it stays empty until ValidData succeeds once.
    /// </summary>
    private string pvarAppDataItemValue1 = string.Empty;

    public SearchDialog() {
        Licenser.LicenseKey = ralbeMex.AppSettings.Xceed_Editors_Licence;
        this.InitializeComponent();
    }

    protected override void Dispose(bool disposing) {
        if (disposing) {
            if (this.components != null) {
                this.components.Dispose();
            }
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent() {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SearchDialog));
        this.cmdOk = new Xceed.Editors.WinButton();
        this.cmdCancel = new Xceed.Editors.WinButton();
        this.Picture2 = new System.Windows.Forms.PictureBox();
        this.ttpLocate = new System.Windows.Forms.ToolTip(this.components);
        this.mskDataItemValue = new System.Windows.Forms.TextBox();
        this.Label1 = new System.Windows.Forms.Label();
        this.GroupBox1 = new System.Windows.Forms.GroupBox();
        ((System.ComponentModel.ISupportInitialize)this.Picture2).BeginInit();
        this.GroupBox1.SuspendLayout();
        this.SuspendLayout();
        this.cmdOk.BackColor = System.Drawing.SystemColors.Control;
        this.cmdOk.BackgroundImage = (System.Drawing.Image)resources.GetObject("cmdOk.BackgroundImage");
        this.cmdOk.Font = new System.Drawing.Font("Verdana", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        this.cmdOk.Location = new System.Drawing.Point(187, 99);
        this.cmdOk.Name = "cmdOk";
        this.cmdOk.Size = new System.Drawing.Size(96, 26);
        this.cmdOk.TabIndex = 100;
        this.cmdOk.Text = "&Ok";
        this.ttpLocate.SetToolTip(this.cmdOk, "Ok- Re-initialise datagrid using specified search data");
        ((Xceed.UI.ThemedControl)this.cmdOk).UIStyle = Xceed.UI.UIStyle.Office2010Blue;
        this.cmdOk.Click += new System.EventHandler(this.cmdOk_Click);
        this.cmdCancel.BackColor = System.Drawing.SystemColors.Control;
        this.cmdCancel.BackgroundImage = (System.Drawing.Image)resources.GetObject("cmdCancel.BackgroundImage");
        this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.cmdCancel.Font = new System.Drawing.Font("Verdana", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        this.cmdCancel.Location = new System.Drawing.Point(287, 99);
        this.cmdCancel.Name = "cmdCancel";
        this.cmdCancel.Size = new System.Drawing.Size(96, 26);
        this.cmdCancel.TabIndex = 101;
        this.cmdCancel.Text = "Cancel";
        this.ttpLocate.SetToolTip(this.cmdCancel, "Cancel");
        ((Xceed.UI.ThemedControl)this.cmdCancel).UIStyle = Xceed.UI.UIStyle.Office2010Blue;
        this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
        this.Picture2.Image = (System.Drawing.Image)resources.GetObject("Picture11.Image");
        this.Picture2.Location = new System.Drawing.Point(4, 16);
        this.Picture2.Name = "Picture11";
        this.Picture2.Size = new System.Drawing.Size(40, 40);
        this.Picture2.TabIndex = 165;
        this.Picture2.TabStop = false;
        this.mskDataItemValue.Font = new System.Drawing.Font("Verdana", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        this.mskDataItemValue.Location = new System.Drawing.Point(50, 35);
        this.mskDataItemValue.MaxLength = 255;
        this.mskDataItemValue.Name = "mskDataItemValue";
        this.mskDataItemValue.Size = new System.Drawing.Size(307, 20);
        this.mskDataItemValue.TabIndex = 0;
        this.ttpLocate.SetToolTip(this.mskDataItemValue, "Specify id, key or ui number of record to be initially displayed");
        this.mskDataItemValue.WordWrap = false;
        this.Label1.Font = new System.Drawing.Font("Verdana", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        this.Label1.Location = new System.Drawing.Point(50, 17);
        this.Label1.Name = "Label1";
        this.Label1.Size = new System.Drawing.Size(297, 17);
        this.Label1.TabIndex = 166;
        this.Label1.Text = "Specify Id, Key or Ui Number";
        this.GroupBox1.Controls.Add(this.Picture2);
        this.GroupBox1.Controls.Add(this.mskDataItemValue);
        this.GroupBox1.Controls.Add(this.Label1);
        this.GroupBox1.Location = new System.Drawing.Point(6, 0);
        this.GroupBox1.Name = "GroupBox1";
        this.GroupBox1.Size = new System.Drawing.Size(377, 84);
        this.GroupBox1.TabIndex = 168;
        this.GroupBox1.TabStop = false;
        System.Drawing.SizeF resources1 = new System.Drawing.SizeF(6f, 14f);
        this.AutoScaleDimensions = resources1;
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(391, 135);
        this.Controls.Add(this.GroupBox1);
        this.Controls.Add(this.cmdOk);
        this.Controls.Add(this.cmdCancel);
        this.Font = new System.Drawing.Font("Verdana", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
        this.Name = "frmLocate";
        this.Text = "Locate Dataitem";
        ((System.ComponentModel.ISupportInitialize)this.Picture2).EndInit();
        this.GroupBox1.ResumeLayout(false);
        this.GroupBox1.PerformLayout();
        this.ResumeLayout(false);
    }

    public bool IsCancelled() {
        return this.mvarCancelled;
    }

    public string GetSearchText() {
        return this.pvarAppDataItemValue1;
    }

    public void ShowSearchDialog() {
        this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
        this.frmLocate_Initialize();
        this.mskDataItemValue.Text = ralbeMex.AppSettings.App_Search_Text;
        // Set before showing so that every close path other than a successful ValidData reports
        // cancelled.
        this.mvarCancelled = true;
        this.Cursor = System.Windows.Forms.Cursors.Default;
        base.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        base.ShowDialog();
    }

    private void frmLocate_DebugWrite(string pMessage) {
        if (ralbeMex.AppSettings.Application_DebugMode) {
            FileFunctions.WriteText(ralbeMex.AppSettings.Application_DebugFileName, pMessage);
        }
    }

    private void frmLocate_Initialize() {
        this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmLocate_KeyDown);
        base.Activated += new System.EventHandler(this.frmLocate_Activated);
        this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.mskDataItemValue.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.mskSearchText_KeyPress);
        // KeyPreview lets frmLocate_KeyDown see F1 and Escape even while the text box has focus.
        this.KeyPreview = true;
        this.CancelButton = this.cmdCancel;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
    }

    private void frmLocate_KeyDown(object eventSender, System.Windows.Forms.KeyEventArgs eventArgs) {
        if (eventArgs.KeyCode == System.Windows.Forms.Keys.F1) {
            ShellFunctions.OpenHelpManual();
        }
        if (eventArgs.KeyCode == System.Windows.Forms.Keys.Escape) {
            this.cmdCancel_Click(null, System.EventArgs.Empty);
        }
    }

    private void mskSearchText_KeyPress(object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs) {
        // Character 13 is Enter; when validation fails, the warning is shown and the dialog stays
        // open.
        if (eventArgs.KeyChar == 13 && this.ValidData()) {
            this.Close();
        }
    }

    private void frmLocate_Activated(object eventSender, System.EventArgs eventArgs) {
        this.mskDataItemValue.Focus();
    }

    private void cmdCancel_Click(object eventSender, System.EventArgs eventArgs) {
        this.mvarCancelled = true;
        this.Close();
    }

    private void cmdOk_Click(object eventSender, System.EventArgs eventArgs) {
        if (this.ValidData()) {
            this.Close();
        }
    }

    private bool ValidData() {
        if (!this.ValidateSearchText()) {
            return false;
        }
        // Writing back to AppSettings makes the next ShowSearchDialog open with this value, which
        // ValidateSearchText has already trimmed.
        ralbeMex.AppSettings.App_Search_Text = this.mskDataItemValue.Text;
        this.pvarAppDataItemValue1 = this.mskDataItemValue.Text;
        this.mvarCancelled = false;
        return true;
    }

    public bool ValidateSearchText() {
        bool IsValid = false;
        // Trimming the box itself turns whitespace-only input into an empty string that is then
        // rejected, and the trimmed value is what ValidData copies out.
        this.mskDataItemValue.Text = this.mskDataItemValue.Text.Trim();
        if (StringFunctions.IsStringEmpty(this.mskDataItemValue.Text)) {
            DialogFunctions.ShowWarningMsg(this, "Please specify data item using keyboard");
            this.mskDataItemValue.Focus();
            return IsValid;
        }
        return true;
    }
}
