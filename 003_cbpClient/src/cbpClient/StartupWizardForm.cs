/*
 * A modal dialog of action buttons. It does no work itself: each button's Tag holds an
 * OutlookBarAction, and a click passes that value to the one registered callback. The "Show at
 * start-up" checkbox is loaded from App_StartupWizard_Display when the wizard is shown and written
 * back when Close is clicked.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ralbeMex;
using garreBex;

// What the start-up wizard asks the main window to do (MainForm3.OnOutlookBarMenuSelect).
public enum OutlookBarAction
{
    ConfigureGames,
    ConfigureVenues,
    Settings,
    Filter_Game,
    Filter_Slots,
    Filter_Keno,
    Filter_BlackJack
}

/// <summary>
/// The receiver of a wizard button's action.
/// </summary>
public delegate void CallbackHandler(OutlookBarAction action);

// StartupWizardForm - the first steps of a new user: configure games and venues, settings, and a first
// user game of each type. Shown at start-up while App_StartupWizard_Display is set, and from the Help menu.
public sealed class StartupWizardForm : Form
{

    #region  Variables

    /// <summary>
    /// Holds only one handler; when it is null, clicks do nothing.
    /// </summary>
    private CallbackHandler zp_ActionHandler = null;

    private Label lblCaption;
    private Button btnGames;
    private Button btnVenues;
    private Button btnSettings;
    private Button btnGameRing;
    private Button btnGameTournament;
    private Button btnGameTable;
    private Button btnGameSitAndGo;
    private CheckBox chkShowAtStartup;
    private Button btnClose;

    #endregion

    #region  Constructor

    /// <summary>
    /// The game buttons take their text from Game.GetTypeNameString, replacing the placeholder "New
    /// Game". The Tags set here are the values that btnAction_Click sends.
    /// </summary>
    public StartupWizardForm()
    {
        InitializeComponent();

        this.btnGameRing.Text = "New " + Game.GetTypeNameString(GameType.Ring);
        this.btnGameTournament.Text = "New " + Game.GetTypeNameString(GameType.Tournament);
        this.btnGameTable.Text = "New " + Game.GetTypeNameString(GameType.Table);
        this.btnGameSitAndGo.Text = "New " + Game.GetTypeNameString(GameType.SitAndGo);

        this.btnGames.Tag = OutlookBarAction.ConfigureGames;
        this.btnVenues.Tag = OutlookBarAction.ConfigureVenues;
        this.btnSettings.Tag = OutlookBarAction.Settings;
        this.btnGameRing.Tag = OutlookBarAction.Filter_Game;
        this.btnGameTournament.Tag = OutlookBarAction.Filter_Slots;
        this.btnGameTable.Tag = OutlookBarAction.Filter_Keno;
        this.btnGameSitAndGo.Tag = OutlookBarAction.Filter_BlackJack;
    }

    #endregion

    #region  Procedures

    /// <summary>
    /// Replaces any handler registered before.
    /// </summary>
    public void AddActionHandler(CallbackHandler vc_Handler)
    {
        zp_ActionHandler = vc_Handler;
    }

    public void ShowWizard()
    {
        this.chkShowAtStartup.Checked = AppSettings.App_StartupWizard_Display;
        ShowDialog();
    }

    /// <summary>
    /// Each button made by NewButton comes here. The Tag cast needs every such button to carry an
    /// OutlookBarAction.
    /// </summary>
    private void btnAction_Click(object sender, EventArgs e)
    {
        if (zp_ActionHandler != null)
        {
            zp_ActionHandler((OutlookBarAction)((Button)sender).Tag);
        }
    }

    /// <summary>
    /// As the CancelButton, this also runs on Escape.
    /// </summary>
    private void btnClose_Click(object sender, EventArgs e)
    {
        AppSettings.App_StartupWizard_Display = this.chkShowAtStartup.Checked;
        Close();
    }

    #endregion

    #region  Designer

    /// <summary>
    /// Every button built here shares x = 24 and width 252 and is wired to btnAction_Click.
    /// </summary>
    private Button NewButton(string vs_Name, string vs_Text, int vi_Top, int vi_TabIndex)
    {
        Button vc_Button = new Button();
        vc_Button.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        vc_Button.Location = new System.Drawing.Point(24, vi_Top);
        vc_Button.Name = vs_Name;
        vc_Button.Size = new System.Drawing.Size(252, 26);
        vc_Button.TabIndex = vi_TabIndex;
        vc_Button.Text = vs_Text;
        vc_Button.Click += new System.EventHandler(this.btnAction_Click);
        return vc_Button;
    }

    private void InitializeComponent()
    {
        this.lblCaption = new System.Windows.Forms.Label();
        this.btnGames = NewButton("btnGames", "Configure Games", 44, 1);
        this.btnVenues = NewButton("btnVenues", "Configure Venues", 76, 2);
        this.btnSettings = NewButton("btnSettings", "Settings", 108, 3);
        this.btnGameRing = NewButton("btnGameRing", "New Game", 150, 4);
        this.btnGameTournament = NewButton("btnGameTournament", "New Game", 182, 5);
        this.btnGameTable = NewButton("btnGameTable", "New Game", 214, 6);
        this.btnGameSitAndGo = NewButton("btnGameSitAndGo", "New Game", 246, 7);
        this.chkShowAtStartup = new System.Windows.Forms.CheckBox();
        this.btnClose = new System.Windows.Forms.Button();
        this.SuspendLayout();
        // 
        // lblCaption
        // 
        this.lblCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lblCaption.ForeColor = System.Drawing.Color.Navy;
        this.lblCaption.Location = new System.Drawing.Point(12, 12);
        this.lblCaption.Name = "lblCaption";
        this.lblCaption.Size = new System.Drawing.Size(276, 24);
        this.lblCaption.TabIndex = 0;
        this.lblCaption.Text = "Set up games and venues, then record a game.";
        // 
        // chkShowAtStartup
        // 
        this.chkShowAtStartup.Location = new System.Drawing.Point(24, 286);
        this.chkShowAtStartup.Name = "chkShowAtStartup";
        this.chkShowAtStartup.Size = new System.Drawing.Size(160, 24);
        this.chkShowAtStartup.TabIndex = 8;
        this.chkShowAtStartup.Text = "Show at start-up";
        // 
        // btnClose
        // 
        this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        this.btnClose.Location = new System.Drawing.Point(196, 286);
        this.btnClose.Name = "btnClose";
        this.btnClose.Size = new System.Drawing.Size(80, 26);
        this.btnClose.TabIndex = 9;
        this.btnClose.Text = "Close";
        this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
        // 
        // StartupWizardForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.CancelButton = this.btnClose;
        this.ClientSize = new System.Drawing.Size(300, 326);
        this.Controls.Add(this.lblCaption);
        this.Controls.Add(this.btnGames);
        this.Controls.Add(this.btnVenues);
        this.Controls.Add(this.btnSettings);
        this.Controls.Add(this.btnGameRing);
        this.Controls.Add(this.btnGameTournament);
        this.Controls.Add(this.btnGameTable);
        this.Controls.Add(this.btnGameSitAndGo);
        this.Controls.Add(this.chkShowAtStartup);
        this.Controls.Add(this.btnClose);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "StartupWizardForm";
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = "Startup Wizard";
        this.ResumeLayout(false);
    }

    #endregion
}
