/*
 * A borderless, topmost window without a taskbar entry that shows the application name and version
 * while start-up runs.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ralbeMex;

// SplashForm - shown by MainForm3.Startup while the settings, database and licence load (ShowSplash),
// closed when the main window is ready or the start-up stops (CloseSplash).
public sealed class SplashForm : Form
{

    #region  Variables

    private Label lblApplication;
    private Label lblStatus;

    #endregion

    #region  Constructor

    public SplashForm()
    {
        InitializeComponent();
    }

    #endregion

    #region  Procedures

    /// <summary>
    /// Refresh forces an immediate repaint, so the labels are visible before the caller continues.
    /// </summary>
    public void ShowSplash()
    {
        this.lblApplication.Text = AppSettings.Application_Name;
        this.lblStatus.Text = "Loading ...  v" + AppSettings.App_Version;

        Show();
        Refresh();
    }

    /// <summary>
    /// Disposed right after it closes, so an instance cannot be shown again.
    /// </summary>
    public void CloseSplash()
    {
        Close();
        Dispose();
    }

    #endregion

    #region  Designer

    private void InitializeComponent()
    {
        this.lblApplication = new System.Windows.Forms.Label();
        this.lblStatus = new System.Windows.Forms.Label();
        this.SuspendLayout();
        // 
        // lblApplication
        // 
        this.lblApplication.BackColor = System.Drawing.Color.Transparent;
        this.lblApplication.Font = new System.Drawing.Font("Tahoma", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lblApplication.ForeColor = System.Drawing.Color.Navy;
        this.lblApplication.Location = new System.Drawing.Point(12, 40);
        this.lblApplication.Name = "lblApplication";
        this.lblApplication.Size = new System.Drawing.Size(356, 30);
        this.lblApplication.TabIndex = 0;
        this.lblApplication.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        // 
        // lblStatus
        // 
        this.lblStatus.BackColor = System.Drawing.Color.Transparent;
        this.lblStatus.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lblStatus.ForeColor = System.Drawing.Color.Navy;
        this.lblStatus.Location = new System.Drawing.Point(12, 90);
        this.lblStatus.Name = "lblStatus";
        this.lblStatus.Size = new System.Drawing.Size(356, 20);
        this.lblStatus.TabIndex = 1;
        this.lblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        // 
        // SplashForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(203)))), ((int)(((byte)(225)))), ((int)(((byte)(252)))));
        this.ClientSize = new System.Drawing.Size(380, 150);
        this.Controls.Add(this.lblStatus);
        this.Controls.Add(this.lblApplication);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
        this.Name = "SplashForm";
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = "SplashForm";
        this.TopMost = true;
        this.ResumeLayout(false);
    }

    #endregion
}
