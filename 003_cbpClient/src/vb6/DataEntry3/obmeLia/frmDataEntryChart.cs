/*
 * Resizable modal window that hosts a ctlChart for one user game, with Print and Cancel buttons in
 * a footer and a status bar naming the team. ShowUserGame restores the size saved in AppSettings,
 * reads the UserGame record for the status text, asks the chart control to display it and then
 * blocks in ShowDialog. If reading or display throws, it reports the error and closes without
 * showing. Resizing keeps the buttons right-aligned and enforces a minimum size, and closing
 * writes the current size back to AppSettings for the next opening.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
#pragma warning disable 0618
using norteVex;
using norteTec;
using mitaVio;
using ralbeMex;
using garreBex;
using cbpToolWebService;

#pragma warning restore 0618

public sealed class DataEntryChartForm : System.Windows.Forms.Form {

    private System.ComponentModel.IContainer components;

    private ctlChart mvarSubForm;

    private Xceed.SmartUI.Controls.StatusBar.SmartStatusBar staMessages;

    private Xceed.SmartUI.Controls.StatusBar.SpringPanel staRecords;

    /// <summary>
    /// True while ShowUserGame restores the saved size and loads data, so the resize handler
    /// neither realigns nor clamps during that time.
    /// </summary>
    private bool mvarLoading;

    private System.Windows.Forms.Panel pnlFooterBackground;

    private Xceed.Editors.WinButton cmdPreview;

    private Xceed.Editors.WinButton cmdCancel;

    private System.Windows.Forms.ToolTip ttpInfo;

    public DataEntryChartForm() {
        Xceed.Editors.Licenser.LicenseKey = AppSettings.Xceed_Editors_Licence;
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
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataEntryChartForm));
        this.mvarSubForm = new norteVex.ctlChart();
        this.staMessages = new Xceed.SmartUI.Controls.StatusBar.SmartStatusBar(this.components);
        this.staRecords = new Xceed.SmartUI.Controls.StatusBar.SpringPanel("SmartPanel4");
        this.pnlFooterBackground = new System.Windows.Forms.Panel();
        this.cmdPreview = new Xceed.Editors.WinButton();
        this.cmdCancel = new Xceed.Editors.WinButton();
        this.ttpInfo = new System.Windows.Forms.ToolTip(this.components);
        ((System.ComponentModel.ISupportInitialize)(this.staMessages)).BeginInit();
        this.pnlFooterBackground.SuspendLayout();
        this.SuspendLayout();
        this.mvarSubForm.Dock = System.Windows.Forms.DockStyle.Fill;
        this.mvarSubForm.Form_Dirty = true;
        this.mvarSubForm.Form_Owner = null;
        this.mvarSubForm.Location = new System.Drawing.Point(0, 0);
        this.mvarSubForm.Name = "mvarSubForm";
        this.mvarSubForm.Size = new System.Drawing.Size(492, 374);
        this.mvarSubForm.TabIndex = 177;
        this.staMessages.BackgroundImage = (System.Drawing.Image)resources.GetObject("staMessages.BackgroundImage");
        this.staMessages.Font = new System.Drawing.Font("Verdana", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        this.staMessages.Items.AddRange(new Xceed.SmartUI.SmartItem[] {
        this.staRecords});
        this.staMessages.Location = new System.Drawing.Point(0, 351);
        this.staMessages.Name = "staMessages";
        this.staMessages.Size = new System.Drawing.Size(492, 23);
        this.staMessages.TabIndex = 178;
        this.staRecords.Text = "SmartPanel4";
        this.pnlFooterBackground.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
        this.pnlFooterBackground.BackgroundImage = (System.Drawing.Image)resources.GetObject("pnlFooterBackground.BackgroundImage");
        this.pnlFooterBackground.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
        this.pnlFooterBackground.Controls.Add(this.cmdPreview);
        this.pnlFooterBackground.Controls.Add(this.cmdCancel);
        this.pnlFooterBackground.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.pnlFooterBackground.Location = new System.Drawing.Point(0, 311);
        this.pnlFooterBackground.Name = "pnlFooterBackground";
        this.pnlFooterBackground.Size = new System.Drawing.Size(492, 40);
        this.pnlFooterBackground.TabIndex = 179;
        this.cmdPreview.BackColor = System.Drawing.SystemColors.Control;
        this.cmdPreview.BackgroundImage = (System.Drawing.Image)resources.GetObject("cmdPreview.BackgroundImage");
        this.cmdPreview.Font = new System.Drawing.Font("Verdana", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        this.cmdPreview.Location = new System.Drawing.Point(283, 8);
        this.cmdPreview.Name = "cmdPreview";
        this.cmdPreview.Size = new System.Drawing.Size(96, 26);
        this.cmdPreview.TabIndex = 0;
        this.cmdPreview.Text = "Print";
        this.ttpInfo.SetToolTip(this.cmdPreview, "Print");
        ((Xceed.UI.ThemedControl)(this.cmdPreview)).UIStyle = Xceed.UI.UIStyle.Office2010Blue;
        this.cmdPreview.Click += new System.EventHandler(this.cmdPreview_Click);
        this.cmdCancel.BackColor = System.Drawing.SystemColors.Control;
        this.cmdCancel.BackgroundImage = (System.Drawing.Image)resources.GetObject("cmdCancel.BackgroundImage");
        this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.cmdCancel.Font = new System.Drawing.Font("Verdana", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        this.cmdCancel.Location = new System.Drawing.Point(385, 8);
        this.cmdCancel.Name = "cmdCancel";
        this.cmdCancel.Size = new System.Drawing.Size(96, 26);
        this.cmdCancel.TabIndex = 1;
        this.cmdCancel.Text = "Cancel";
        this.ttpInfo.SetToolTip(this.cmdCancel, "Cancel");
        ((Xceed.UI.ThemedControl)(this.cmdCancel)).UIStyle = Xceed.UI.UIStyle.Office2010Blue;
        this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
        System.Drawing.SizeF resources1 = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleDimensions = resources1;
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(492, 374);
        this.Controls.Add(this.pnlFooterBackground);
        this.Controls.Add(this.staMessages);
        this.Controls.Add(this.mvarSubForm);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
        this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
        this.Name = "frmDataEntryChart";
        this.Text = "Chart";
        this.Resize += new System.EventHandler(this.frmChart_Resize);
        ((System.ComponentModel.ISupportInitialize)(this.staMessages)).EndInit();
        this.pnlFooterBackground.ResumeLayout(false);
        this.ResumeLayout(false);
    }

    private void frmDataEntryChart_Initialize() {
        this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmDataEntryChart_KeyDown);
        this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmDataEntryChart_FormClosing);
        base.Activated += new System.EventHandler(this.frmDataEntryChart_Activated);
        this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        // KeyPreview lets F1 and Escape reach frmDataEntryChart_KeyDown whichever control has
        // focus.
        this.KeyPreview = true;
        this.CancelButton = this.cmdCancel;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
    }

    /// <summary>
    /// Keeps the footer buttons a fixed distance from the right edge by shifting them by however
    /// much the width exceeds 500, and grows the form back to at least 500 by 400. For example,
    /// width 700 gives ctr 200, which puts Print at 483 and Cancel at 585. Width 450 is reset to
    /// 500, and the buttons return to their designer positions of 283 and 385.
    /// </summary>
    private void frmDataEntryChart_AlignControls() {
        int ctr = 0;
        if (!this.mvarLoading) {
            if (this.Width > 500) {
                ctr = this.Width - 500;
            } else {
                // Setting Width here raises Resize again; that second pass finds the width already
                // at 500 and takes this branch with no further change.
                this.Width = 500;
                ctr = 0;
            }
            if (this.Height <= 400) {
                this.Height = 400;
            }
            this.cmdPreview.Left = 283 + ctr;
            this.cmdCancel.Left = 385 + ctr;
        }
    }

    private void frmDataEntryChart_DebugWrite(string pMessage) {
        if (ralbeMex.AppSettings.Application_DebugMode) {
            mitaVio.FileFunctions.WriteText(ralbeMex.AppSettings.Application_DebugFileName, pMessage);
        }
    }

    private void frmDataEntryChart_SetStatusText(string pMessage) {
        this.staRecords.Text = pMessage;
    }

    public void ShowUserGame(int pUserGame) {
        this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
        this.mvarLoading = true;
        base.Height = ralbeMex.AppSettings.Form_DataEntryChart_Height;
        base.Width = ralbeMex.AppSettings.Form_DataEntryChart_Width;
        this.frmDataEntryChart_Initialize();
        try {
            // A failure in Read or in Form_Display both land in the catch below.
            UserGame vDatabaseRecord = cbpApplication.UserGameServices.Read(pUserGame);
            string vStatusMessage = "Chart of Team '" + vDatabaseRecord.Name + "' as of end of period: ";
            this.frmDataEntryChart_SetStatusText(vStatusMessage);
            this.mvarSubForm.Form_Display(pUserGame);
        } catch (System.Exception e) {
            MessageBox.Show("Unable to display chart:" + e.Message);
            base.Close();
            return;
        }
        this.mvarLoading = false;
        base.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Cursor = System.Windows.Forms.Cursors.Default;
        base.ShowDialog();
    }

    private void cmdPreview_Click(object eventSender, System.EventArgs eventArgs) {
        this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
        try {
            // Printing is delegated to the chart control; on an error the cursor is restored
            // before the warning is shown.
            this.mvarSubForm.Form_Print_Preview();
        } catch (System.Exception e) {
            this.Cursor = System.Windows.Forms.Cursors.Default;
            DialogFunctions.ShowWarningForm(this, "Unable to invoke print routine, error: " + e.Message + ", Please contact ExampleSoft", "Report Error");
            return;
        }
        this.Cursor = System.Windows.Forms.Cursors.Default;
    }

    private void cmdCancel_Click(object eventSender, System.EventArgs eventArgs) {
        this.Close();
    }

    private void frmDataEntryChart_KeyDown(object eventSender, System.Windows.Forms.KeyEventArgs eventArgs) {
        if (eventArgs.KeyCode == System.Windows.Forms.Keys.F1) {
            mitaVio.ShellFunctions.OpenHelpManual();
        }
        if (eventArgs.KeyCode == System.Windows.Forms.Keys.Escape) {
            this.Close();
        }
    }

    private void frmChart_Resize(object eventSender, System.EventArgs eventArgs) {
        this.frmDataEntryChart_AlignControls();
    }

    private void frmDataEntryChart_FormClosing(object eventSender, System.Windows.Forms.FormClosingEventArgs eventArgs) {
        // Saved on every close, so the next ShowUserGame opens at this size.
        ralbeMex.AppSettings.Form_DataEntryChart_Height = this.Height;
        ralbeMex.AppSettings.Form_DataEntryChart_Width = this.Width;
    }

    private void frmDataEntryChart_Activated(object eventSender, System.EventArgs eventArgs) {
        // Puts focus on the Print button each time the window is activated.
        this.cmdPreview.Focus();
    }
}
