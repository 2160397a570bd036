/*
 * Modal screen that shows the licence's application name and days-remaining text and lets the user
 * register, continue or cancel. ShowLicenceDialog fills the title and label from
 * cbpApplication.AppDatabaseOptions, disables Close when the licence has run out, wires the key
 * handler and blocks in ShowDialog. Logon opens a LicenceDialog and closes this form only when
 * that dialog reports registration. Close also closes with the cancelled flag false, while Cancel
 * and Escape set it true. The caller reads IsCancelled after ShowLicenceDialog returns.
 */
using Xceed.Editors;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
#pragma warning disable 0618
using cbpApplication;
using mitaVio;
using ralbeMex;
using garreBex;

#pragma warning restore 0618

public sealed class LicenceInfoForm : System.Windows.Forms.Form {

    /// <summary>
    /// False means the caller may go on; only cmdCancel_Click sets it true.
    /// </summary>
    private bool mvarCancelled = false;

    private bool mvarLoading;

    private System.ComponentModel.IContainer components;

    private System.Windows.Forms.Panel pnlLine1;

    private WinButton cmdCancel;

    private WinButton cmdLogon;

    private System.Windows.Forms.Label lblUserid;

    private WinButton cmdClose;

    private System.Windows.Forms.ToolTip ttpLogon;

    private System.Windows.Forms.Panel pnlTitleBackground;

    private System.Windows.Forms.PictureBox Picture11;

    public LicenceInfoForm() {
        Licenser.LicenseKey = ralbeMex.AppSettings.Xceed_Editors_Licence;
        this.InitializeComponent();
    }

    public bool IsCancelled() {
        return this.mvarCancelled;
    }

    private void frmLogon_Initialize() {
        this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmLogon_KeyDown);
        this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.KeyPreview = true;
        this.CancelButton = this.cmdCancel;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
    }

    private void frmLogon_DebugWrite(string pMessage) {
        if (ralbeMex.AppSettings.Application_DebugMode) {
            FileFunctions.WriteText(ralbeMex.AppSettings.Application_DebugFileName, pMessage);
        }
    }

    public void ShowLicenceDialog() {
        this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
        this.mvarLoading = true;
        this.Text = "Login - " + cbpApplication.AppDatabaseOptions.LicenceKey.ApplicationName;
        this.lblUserid.Text = "Version " + cbpApplication.AppDatabaseOptions.DaysRemainingText;
        // Close is disabled when DaysRemaining is zero or less, or the licence type is 0 or
        // Expired. For example, DaysRemaining 0 disables it even with a valid type, so on such a
        // licence the Close button cannot report a non-cancelled result.
        if (cbpApplication.AppDatabaseOptions.DaysRemaining <= 0 || cbpApplication.AppDatabaseOptions.LicenceType == 0 || cbpApplication.AppDatabaseOptions.LicenceType == LicenceKey.LicenceTypes.Expired) {
            this.cmdClose.Enabled = false;
        }
        this.frmLogon_Initialize();
        this.mvarLoading = false;
        // Reset before showing, so closing through the window frame also reports not cancelled.
        this.mvarCancelled = false;
        this.Cursor = System.Windows.Forms.Cursors.Default;
        base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        base.MinimizeBox = false;
        base.MaximizeBox = false;
        base.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        base.ShowDialog();
    }

    private void frmLogon_KeyDown(object eventSender, System.Windows.Forms.KeyEventArgs eventArgs) {
        if (eventArgs.KeyCode == System.Windows.Forms.Keys.F1) {
            ShellFunctions.OpenHelpManual();
        }
        if (eventArgs.KeyCode == System.Windows.Forms.Keys.Escape) {
            this.cmdCancel_Click(null, System.EventArgs.Empty);
        }
        // F10 runs the same path as the Logon button, matching its caption.
        if (eventArgs.KeyCode == System.Windows.Forms.Keys.F10) {
            this.cmdLogon_Click(null, System.EventArgs.Empty);
        }
    }

    private void cmdLogon_Click(object eventSender, System.EventArgs eventArgs) {
        LicenceDialog objLicenceDialog = new LicenceDialog();
        bool vLogonOk = false;
        try {
            // Blocks until the licence dialog closes; its IsRegistered result decides whether this
            // form closes.
            objLicenceDialog.ShowLicenceDialog();
            vLogonOk = objLicenceDialog.IsRegistered();
            objLicenceDialog = null;
        } catch (System.Exception e) {
            MessageBox.Show("Error initialising: " + e.Message + ", Please contact ExampleSoft");
            this.frmLogon_DebugWrite("Initialisation error: " + e.Message);
            // On an error this form stays open, so the user can retry or cancel.
            return;
        }
        // An unregistered result leaves this form open with the flag unchanged.
        if (vLogonOk) {
            this.mvarCancelled = false;
            this.Close();
        }
    }

    private void cmdCancel_Click(object eventSender, System.EventArgs eventArgs) {
        this.mvarCancelled = true;
        this.Close();
    }

    private void cmdClose_Click(object eventSender, System.EventArgs eventArgs) {
        this.mvarCancelled = false;
        this.Close();
    }

    private void Line1_Paint(object eventSender, System.Windows.Forms.PaintEventArgs eventArgs) {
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
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LicenceInfoForm));
        this.cmdClose = new Xceed.Editors.WinButton();
        this.cmdLogon = new Xceed.Editors.WinButton();
        this.pnlLine1 = new System.Windows.Forms.Panel();
        this.ttpLogon = new System.Windows.Forms.ToolTip(this.components);
        this.cmdCancel = new Xceed.Editors.WinButton();
        this.lblUserid = new System.Windows.Forms.Label();
        this.Picture11 = new System.Windows.Forms.PictureBox();
        this.pnlTitleBackground = new System.Windows.Forms.Panel();
        this.pnlTitleBackground.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)this.Picture11).BeginInit();
        this.SuspendLayout();
        this.cmdClose.BackColor = System.Drawing.SystemColors.Control;
        this.cmdClose.BackgroundImage = (Image)resources.GetObject("cmdClose.BackgroundImage");
        this.cmdClose.Font = new System.Drawing.Font("Verdana", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        this.cmdClose.Location = new System.Drawing.Point(302, 171);
        this.cmdClose.Name = "cmdClose";
        this.cmdClose.Size = new System.Drawing.Size(96, 26);
        this.cmdClose.TabIndex = 1;
        this.cmdClose.Text = "Close";
        this.ttpLogon.SetToolTip(this.cmdClose, "Close application down");
        ((Xceed.UI.ThemedControl)this.cmdClose).UIStyle = Xceed.UI.UIStyle.Office2010Blue;
        this.cmdClose.Click += new System.EventHandler(this.cmdClose_Click);
        this.cmdLogon.BackColor = System.Drawing.SystemColors.Control;
        this.cmdLogon.BackgroundImage = (Image)resources.GetObject("cmdLogon.BackgroundImage");
        this.cmdLogon.Font = new System.Drawing.Font("Verdana", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        this.cmdLogon.Location = new System.Drawing.Point(200, 171);
        this.cmdLogon.Name = "cmdLogon";
        this.cmdLogon.Size = new System.Drawing.Size(96, 26);
        this.cmdLogon.TabIndex = 0;
        this.cmdLogon.Text = "F10-Logon";
        this.ttpLogon.SetToolTip(this.cmdLogon, "F10-Logon");
        ((Xceed.UI.ThemedControl)this.cmdLogon).UIStyle = Xceed.UI.UIStyle.Office2010Blue;
        this.cmdLogon.Click += new System.EventHandler(this.cmdLogon_Click);
        this.pnlLine1.BackgroundImage = (Image)resources.GetObject("pnlLine1.BackgroundImage");
        this.pnlLine1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
        this.pnlLine1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
        this.pnlLine1.Location = new System.Drawing.Point(0, 163);
        this.pnlLine1.Name = "pnlLine1";
        this.pnlLine1.Size = new System.Drawing.Size(600, 2);
        this.pnlLine1.TabIndex = 181;
        this.pnlLine1.Paint += new System.Windows.Forms.PaintEventHandler(this.Line1_Paint);
        this.cmdCancel.BackColor = System.Drawing.SystemColors.Control;
        this.cmdCancel.BackgroundImage = (Image)resources.GetObject("cmdCancel.BackgroundImage");
        this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.cmdCancel.Font = new System.Drawing.Font("Verdana", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        this.cmdCancel.Location = new System.Drawing.Point(404, 171);
        this.cmdCancel.Name = "cmdCancel";
        this.cmdCancel.Size = new System.Drawing.Size(96, 26);
        this.cmdCancel.TabIndex = 2;
        this.cmdCancel.Text = "Cancel";
        this.ttpLogon.SetToolTip(this.cmdCancel, "Cancel");
        ((Xceed.UI.ThemedControl)this.cmdCancel).UIStyle = Xceed.UI.UIStyle.Office2010Blue;
        this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
        this.lblUserid.AutoSize = true;
        this.lblUserid.BackColor = System.Drawing.Color.Transparent;
        this.lblUserid.Font = new System.Drawing.Font("Verdana", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
        this.lblUserid.ForeColor = System.Drawing.Color.White;
        this.lblUserid.Location = new System.Drawing.Point(3, 10);
        this.lblUserid.Name = "lblUserid";
        this.lblUserid.Size = new System.Drawing.Size(127, 16);
        this.lblUserid.TabIndex = 185;
        this.lblUserid.Text = "Release 2.0 09";
        this.Picture11.BackColor = System.Drawing.Color.White;
        this.Picture11.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.Picture11.Image = (Image)resources.GetObject("Picture11.Image");
        this.Picture11.Location = new System.Drawing.Point(0, 0);
        this.Picture11.Name = "Picture11";
        this.Picture11.Size = new System.Drawing.Size(514, 119);
        this.Picture11.TabIndex = 188;
        this.Picture11.TabStop = false;
        this.pnlTitleBackground.BackColor = System.Drawing.Color.Navy;
        this.pnlTitleBackground.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
        this.pnlTitleBackground.Controls.Add(this.lblUserid);
        this.pnlTitleBackground.Location = new System.Drawing.Point(0, 119);
        this.pnlTitleBackground.Name = "pnlTitleBackground";
        this.pnlTitleBackground.Size = new System.Drawing.Size(588, 38);
        this.pnlTitleBackground.TabIndex = 187;
        System.Drawing.SizeF resources1 = new System.Drawing.SizeF(6f, 13f);
        this.AutoScaleDimensions = resources1;
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(512, 203);
        this.Controls.Add(this.Picture11);
        this.Controls.Add(this.pnlTitleBackground);
        this.Controls.Add(this.cmdClose);
        this.Controls.Add(this.pnlLine1);
        this.Controls.Add(this.cmdLogon);
        this.Controls.Add(this.cmdCancel);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.Icon = (Icon)resources.GetObject("$this.Icon");
        this.Name = "frmLogon";
        this.Text = "frmLogon";
        this.pnlTitleBackground.ResumeLayout(false);
        this.pnlTitleBackground.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)this.Picture11).EndInit();
        this.ResumeLayout(false);
    }
}
