/*
 * Runs the main window of a bankroll tracker. It builds the menu bar and toolbar in code, then
 * runs a staged startup that loads settings, tests the database and checks the licence, and it can
 * stop the application at any stage. After that it wires the outlook bar, data grid, chart and tab
 * strip together. Menus, toolbar buttons, the outlook bar, the grid and a wizard callback all lead
 * to small dialog helpers, which on success set zp_RefreshStats and call ctlOutlookBar_Refresh.
 * Shared state, such as the current tree context, the selected ids, the search filter and the tab
 * view, lives in AppSettings members.
 */
using System;
using System.Windows.Forms;
using Xceed.SmartUI;
using Xceed.SmartUI.Controls.MenuBar;
using Xceed.SmartUI.Controls.StatusBar;
using ralbeMex;
using mitaVio;
using garreBex;
using cbpApplication;
using garbeVio;
using MenuItem = Xceed.SmartUI.Controls.MenuBar.MenuItem;

/// <summary>
/// Only the Load handler is attached in InitializeComponent. The key, resize, closing, splitter,
/// toolbar and control event handlers are all attached in code during Startup_Continue, so none of
/// them is active if startup stops before that point.
/// </summary>
public sealed class MainForm3 : Form
{

    #region  Variables

    /// <summary>
    /// Splash window shown during startup when the settings enable it. Every path that closes it
    /// also sets the field to null, so the later null checks skip a second CloseSplash call.
    /// </summary>
    private SplashForm zfm_Splash = null;
    /// <summary>
    /// True from the start of Startup until near the end of Startup_Continue. While it is set,
    /// ctlOutlookTab_Size_Update does nothing, so grid and chart layout requested during setup is
    /// skipped until the controls are initialised.
    /// </summary>
    private bool zp_Loading = false;
    /// <summary>
    /// Starts true, so the first ctlOutlookBar_Refresh_All after load builds the statistics line.
    /// ctlMyStats_Refresh clears it. Each successful add, edit, delete, filter or settings change
    /// sets it again, so the next refresh reads the statistics again.
    /// </summary>
    private bool zp_RefreshStats = true;

    /// <summary>
    /// The menu fields are created in code by the ctlSmartMenuBar_AddMenu_ methods, not by the
    /// designer. Their field names often differ from their captions, and their click handlers
    /// dispatch on the Tag string of the item.
    /// </summary>
    private MainMenuItem mnuExit;
    private MainMenuItem mnuEdit;
    private MainMenuItem mnuFileReport;
    private MainMenuItem mnuPrint;
    private MainMenuItem mnuView;
    private MainMenuItem mnuHelpManual;
    private MenuItem mnuExit_Exit;
    private MenuItem mnuExit_WinLogoff;
    private MenuItem mnuEdit_New;
    private MenuItem mnuEdit_Delete;
    private MenuItem mnuEdit_Edit;
    private MenuItem mnuFileReport_PrintReport;
    private MenuItem mnuFileReport_SaveReport;
    private MenuItem mnuFileReport_EmailReport;
    private MenuItem mnuPrint_PrintPreview;
    private MenuItem mnuPrint_PrintPreview_Formatted;
    private MenuItem mnuPrint_Print;
    private MenuItem mnuPrint_PrintSetup;
    private MenuItem mnuView_Refresh;
    private MenuItem mnuView_Filter;
    private MenuItem mnuHelpManual_Options;
    private MenuItem mnuHelpManual_Support_Request;
    private MenuItem mnuHelpManual_Support_Log;
    private MenuItem mnuHelpManual_UpdateDatabase;
    private MenuItem mnuHelpManual_Wizard;
    private MenuItem mnuHelpManual_ContactUs;
    private MenuItem mnuHelpManual_Support_ForumBradaVikOnline;

    /// <summary>
    /// Container that owns the image lists, tooltip, menu bar and status bar created with it in
    /// InitializeComponent; Dispose releases them through this container.
    /// </summary>
    private System.ComponentModel.IContainer components;
    private SmartMenuBar ctlSmartMenuBar;
    private System.Windows.Forms.ImageList ctlImageList4;
    private SmartStatusBar ctlSmartStatusBar;
    /// <summary>
    /// Status bar panel that shows the single status message. Every status update from this form,
    /// the outlook bar and the grid passes through ctlLabel3_Text_Update.
    /// </summary>
    private SpringPanel ctlLabel3;
    private System.Windows.Forms.ImageList ctlImageListButtons;
    private System.Windows.Forms.ToolTip ctlToolTip;
    /// <summary>
    /// Top-docked strip holding the 63-pixel toolbar panel and the bottom-docked statistics panel;
    /// ctlMyStats_Setup recomputes its height when the statistics strip is shown or hidden.
    /// </summary>
    private System.Windows.Forms.Panel ctlPanelTop;
    private System.Windows.Forms.Button btnSearch;
    private System.Windows.Forms.Button btnWithdrawal;
    private System.Windows.Forms.Button btnDeposit;
    private System.Windows.Forms.Button btnExpense;
    private System.Windows.Forms.Button btnDataEntry;
    /// <summary>
    /// Set to fill the form at startup. It holds ctlPanel3 docked left with the outlook bar, then
    /// the vertical splitter, then ctlPanel2, which fills the rest with the tab strip, grid and
    /// chart.
    /// </summary>
    private System.Windows.Forms.Panel ctlPanel1;
    private System.Windows.Forms.Panel ctlPanel2;
    private norteVex.ctlChart ctlChart;
    private tellaNo.ctlOutlookTab ctlOutlookTab;
    private norteTec.ctlDataGrid ctlDataGrid;
    /// <summary>
    /// Its Left is saved on closing and restored by setting ctlPanel3.Width. The splitter sits
    /// directly right of the left-docked panel, so both values match, 99 in the designer layout.
    /// </summary>
    private System.Windows.Forms.Splitter ctlSplitterVertical;
    private System.Windows.Forms.Panel ctlPanel3;
    private lorviLin.ctlOutlookBar ctlOutlookBar;
    /// <summary>
    /// Venue filter box. ctlSearchBar_Setup fills it, ctlApply_Filter reads its SelectedValue as an
    /// int venue id, and ctlClear_Filter resets it to index 0.
    /// </summary>
    private System.Windows.Forms.ComboBox ctlComboBoxSelectVenue;
    private System.Windows.Forms.Label lblDateTo;
    /// <summary>
    /// Both date pickers show a check box. An unchecked picker puts no bound on that side and is
    /// stored as DateTime.MinValue by the filter methods.
    /// </summary>
    private Umbrae.Windows.Forms.DateTimeSlicker ctlDateTimePickerTo;
    private Umbrae.Windows.Forms.DateTimeSlicker ctlDateTimePickerFrom;
    private System.Windows.Forms.Panel ctlPanelToolBar;
    private System.Windows.Forms.Button btnFilter;
    private System.Windows.Forms.Button btnFilterClear;
    private System.Windows.Forms.ImageList ctlImageListFilter;
    private System.Windows.Forms.Button btnGame;
    private System.Windows.Forms.Panel ctlPanelVenue;
    private System.Windows.Forms.Panel ctlPanelDate;
    private System.Windows.Forms.ImageList ctlImageListDate;
    private System.Windows.Forms.ImageList ctlImageListVenue;
    private System.Windows.Forms.Panel ctlPanelMyStats;
    private System.Windows.Forms.Label lblStatusCaption;
    /// <summary>
    /// Holds the statistics text built by ctlMyStats_Refresh. Its Left is kept equal to the outlook
    /// bar width, so the text lines up with the start of the main panel.
    /// </summary>
    private System.Windows.Forms.Label lblStatus;

    #endregion

    #region  Constructor

    /// <summary>
    /// Assigns the three component licence keys first, so they are in place when
    /// InitializeComponent constructs the grid, editor and menu-bar controls. A failure in either
    /// step shows the exception message and calls Application.Exit.
    /// </summary>
    public MainForm3()
    {
        try
        {
            Xceed.Grid.Licenser.LicenseKey = AppSettings.Xceed_Grid_Licence;
            Xceed.Editors.Licenser.LicenseKey = AppSettings.Xceed_Editors_Licence;
            Xceed.SmartUI.Licenser.LicenseKey = AppSettings.Xceed_SmartUI_Licence;

            InitializeComponent();
        }
        catch (Exception ex)
        {
            // The message box is owned by this form, which may be only partly built at this point
            // if InitializeComponent threw.
            MessageBox.Show(this, "Error loading form ..." + ex.Message);
            Application.Exit();
        }
    }

    #endregion

    #region  Event Procedures

    // Form Load
    private void MainForm3_Load(object sender, EventArgs e)
    {
        // Startup does all the checks and setup work. The full refresh that follows paints the
        // outlook bar, grid, chart and tab strip, and because zp_RefreshStats starts true it also
        // fills the statistics line.
        Startup();
        ctlOutlookBar_Refresh_All();
    }

    // Form Resize 
    private void MainForm3_Resize(object sender, EventArgs e)
    {
        // Passes straight to the layout method, which does nothing while zp_Loading is still set.
        ctlOutlookTab_Size_Update();
    }

    // Form Key Down
    private void MainForm3_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
    {
        // Receives keys even when a child control has focus, because Startup sets KeyPreview. F1
        // opens the help manual, and Escape closes the form through the normal closing path, which
        // saves settings.
        if (e.KeyCode == Keys.F1)
        {
            ShellFunctions.OpenHelpManual();
        }
        if (e.KeyCode == Keys.Escape)
        {
            Close();
        }
    }

    // Form Closing
    private void MainForm3_FormClosing(object sender, FormClosingEventArgs e)
    {
        // Copies the current bounds, the window state name and the splitter position into
        // AppSettings before a single Save call. Startup_Continue reads these same fields back on
        // the next start.
        Cursor = Cursors.WaitCursor;

        AppSettings.Form_Main_Xpos = this.Left;
        AppSettings.Form_Main_Ypos = this.Top;
        AppSettings.Form_Main_Height = this.Height;
        AppSettings.Form_Main_Width = this.Width;
        // Stored as the enum name, such as "Maximized", "Minimized" or "Normal", which are exactly
        // the strings the switch in Startup_Continue matches.
        AppSettings.Form_Main_WindowState = this.WindowState.ToString();
        AppSettings.Form_SplitterVertical = this.ctlSplitterVertical.Left;

        try
        {
            AppSettings.Save();
        }
        catch (Exception ex)
        {
            // A failed save only shows the message. The close is not cancelled, so the window
            // still closes and the values above are not kept.
            Cursor = Cursors.Default;
            MessageBox.Show("Error saving application settings ... " + ex.Message);
        }
    }

    #endregion

    #region  Procedures

    private void StartupPlus()
    {
        double[] vntArray;
        vntArray = new double[] { 1, 3, 4, 6, 9, 19 };
        MitaVios.CalculateStdDev(vntArray);
    }

    /// <summary>
    /// Writes nothing unless debug mode is on; then it passes the text to FileFunctions.WriteText
    /// with the configured file name. The error paths in the setup and dialog helpers send their
    /// exception text here.
    /// </summary>
    private void Debug(string vs_Text)
    {
        if (AppSettings.Application_DebugMode)
        {
            FileFunctions.WriteText(AppSettings.Application_DebugFileName, vs_Text);
        }
    }

    /// <summary>
    /// Attaches the key, resize, closing, splitter and tab-strip handlers. It runs only from
    /// Startup_Continue, so if startup stops earlier, none of them is active and closing the window
    /// saves no settings.
    /// </summary>
    private void Setup_Events()
    {
        // Handle Events
        this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainForm3_KeyDown);
        this.Resize += new System.EventHandler(this.MainForm3_Resize);
        this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm3_FormClosing);
        this.ctlSplitterVertical.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.MainForm3_SplitterMoved);

        // The tab strip reports the index of the clicked button to OnOutlookTabButtonClick, which
        // maps 0 to the grid view and 1 to the chart view.
        this.ctlOutlookTab.Event_ButtonClick += new tellaNo.OutlookTab_ButtonClick_EventHandler(this.OnOutlookTabButtonClick);
    }

    /// <summary>
    /// Stacks the grid and chart below the tab strip and stretches them across ctlPanel2, leaving
    /// one pixel at the bottom. For example, with ctlPanel2 302 pixels high and the tab strip 24
    /// high, both get Top 24 and Height 302 - 25 = 277.
    /// </summary>
    private void ctlOutlookTab_Size_Update()
    {
        if (!zp_Loading)
        {
            // The outlook bar fills ctlPanel3, whose width follows the splitter, so this keeps the
            // statistics text starting where the main panel starts.
            this.lblStatus.Left = this.ctlOutlookBar.Width;
            this.ctlDataGrid.Top = this.ctlOutlookTab.Height;
            this.ctlDataGrid.Height = ctlPanel2.Height - (this.ctlDataGrid.Top + 1);
            this.ctlDataGrid.Width = this.ctlPanel2.Width;
            this.ctlChart.Top = this.ctlOutlookTab.Height;
            this.ctlChart.Height = ctlPanel2.Height - (this.ctlDataGrid.Top + 1);
            this.ctlChart.Width = this.ctlPanel2.Width;
        }
    }

    /// <summary>
    /// Closes the splash first so it is not left on screen, then closes this form and ends the
    /// message loop. Any exception during these steps is swallowed.
    /// </summary>
    private void Shutdown()
    {
        try
        {
            // Clear SplashForm
            if (zfm_Splash != null)
            {
                zfm_Splash.CloseSplash();
                zfm_Splash = null;
            }

            Close();
            Application.Exit();
        }
        catch
        {
            // Ignore
        }
    }

    /// <summary>
    /// Runs the startup stages in a fixed order: load settings and version, test the database, show
    /// the splash, prepare the sandbox registry key, load options, validate them (with a
    /// licence-expiry branch), then show licence information for demo licences. Each stage sets
    /// lb_Error on failure, and the check after it calls Shutdown and returns, so no later stage
    /// runs after a failed one.
    /// </summary>
    private void Startup()
    {
        bool lb_Error = false;

        Cursor = Cursors.WaitCursor;

        // Stays set until Startup_Continue is nearly done, so resize-driven layout stays off
        // during setup.
        zp_Loading = true;
        // Lets the form see F1 and Escape before the focused child control handles them.
        KeyPreview = true;

        try
        {
            // Settings load first because every later stage reads them, for example the database
            // file name in the error message and the splash flag.
            AppSettings.Load();

            // Stores the version string of the executing assembly, which Startup_Continue puts in
            // the title bar.
            AppSettings.App_Version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }
        catch (Exception ex)
        {
            lb_Error = true;
            // Each catch restores the default cursor before its message box, so the wait cursor
            // set above does not stay during the prompt.
            Cursor = Cursors.Default;
            MessageBox.Show("Error loading application settings ... " + ex.Message);
        }

        if (lb_Error)
        {
            Shutdown();
            return;
        }

        // Test Database Connection
        try
        {
            // A count call proves the database can be reached. On failure the message shows the
            // configured database file name rather than the exception text.
            TestServices.GetCount();
        }
        catch (Exception)
        {
            lb_Error = true;
            Cursor = Cursors.Default;
            MessageBox.Show("Error testing database connection ..." + AppSettings.Database_FileName);
        }

        if (lb_Error)
        {
            Shutdown();
            return;
        }

        try
        {
            // The splash is created only if the settings ask for it; otherwise zfm_Splash stays
            // null and each later close check skips it.
            if (AppSettings.Application_ShowSplashScreen)
            {
                zfm_Splash = new SplashForm();
                zfm_Splash.ShowSplash();
            }
        }
        catch (Exception ex)
        {
            lb_Error = true;
            Cursor = Cursors.Default;
            MessageBox.Show("Error loading SplashForm ... " + ex.Message);
        }

        if (lb_Error)
        {
            Shutdown();
            return;
        }

        // SandBoxMode
        try
        {
            // A failure here shows the same text as a settings load failure and also stops
            // startup.
            AppSettings.Setup_RegistryKey_SandBoxMode();
        }
        catch (Exception ex)
        {
            lb_Error = true;
            Cursor = Cursors.Default;
            MessageBox.Show("Error loading application settings ... " + ex.Message);
        }

        if (lb_Error)
        {
            Shutdown();
            return;
        }

        // Load Options
        try
        {
            // Options are loaded here, before the validation step below checks them.
            AppDatabaseOptions.Options_Load();
        }
        catch (Exception vc_e)
        {
            lb_Error = true;
            Cursor = Cursors.Default;
            MessageBox.Show("Error loading options ... " + vc_e.Message);
        }

        if (lb_Error)
        {
            Shutdown();
            return;
        }

        // Validate Options
        try
        {
            // Validation and the second registry setup share one try, so an exception from either
            // one goes to the catch. Only inside the catch does the licence type decide between
            // the expiry dialogs and a plain error message.
            AppDatabaseOptions.Options_Validate();
            AppSettings.Setup_RegistryKey_CBP();
        }
        catch (Exception vc_e)
        {
            lb_Error = true;
            Cursor = Cursors.Default;

            if (AppDatabaseOptions.LicenceType == LicenceKey.LicenceTypes.Expired)
            {
                // For an expired licence the splash is closed first, so the warning and the
                // licence dialog are not hidden behind it.
                if (zfm_Splash != null)
                {
                    zfm_Splash.CloseSplash();
                    zfm_Splash = null;
                }

                string vs_Message;
                vs_Message = "Hi " + AppDatabaseOptions.HostName + ", The licence has expired, if you have a licence please renew to continue. If you do not have a licence please fill in the online read-only form ONLY to get a free non-expiring duration trial version. ";
                DialogFunctions.ShowWarningForm(vs_Message, "Licence has expired ...");

                bool lb_AppValidationError = false;
                try
                {
                    LicenceDialog vc_LicenceForm = new LicenceDialog();
                    vc_LicenceForm.ShowLicenceDialog();
                    // lb_AppValidationError receives IsRegistered(), so true here means the user
                    // registered in the dialog. The block below then clears lb_Error and retries
                    // the registry setup, and startup carries on.
                    lb_AppValidationError = vc_LicenceForm.IsRegistered();
                    vc_LicenceForm = null;
                }
                catch (Exception)
                {
                    // An exception from the licence dialog leaves lb_Error set, so the check after
                    // the catch shuts the application down.
                    lb_Error = true;
                }

                if (lb_AppValidationError)
                {
                    lb_Error = false;
                    AppSettings.Setup_RegistryKey_CBP();
                }
            }
            else
            {
                // Any other validation failure shows only the exception text; lb_Error stays set,
                // so startup stops.
                MessageBox.Show("Error validating options ... " + vc_e.Message);
            }
        }

        if (lb_Error)
        {
            Shutdown();
            return;
        }

        // Display licensing information
        if (AppDatabaseOptions.LicenceType == LicenceKey.LicenceTypes.Demo)
        {
            if (zfm_Splash != null)
            {
                zfm_Splash.CloseSplash();
                zfm_Splash = null;
            }

            bool lb_AppValidationError = false;
            try
            {
                LicenceInfoForm LicenceInfoForm = new LicenceInfoForm();
                LicenceInfoForm.ShowLicenceDialog();
                lb_AppValidationError = LicenceInfoForm.IsCancelled();
                LicenceInfoForm = null;
            }
            catch (Exception ex)
            {
                lb_Error = true;
                Cursor = Cursors.Default;
                MessageBox.Show("Error validating options ... " + ex.Message);
            }

            // Cancelling the licence information form, where IsCancelled returns true, ends the
            // application just as an exception from the form does.
            if (lb_Error || lb_AppValidationError)
            {
                Shutdown();
                return;
            }
        }

        // Continue
        Startup_Continue();
    }

    /// <summary>
    /// Finishes startup once every check has passed: it sets the title, restores the window state,
    /// builds the menus and events, and then sets up the outlook bar, grid, chart, tab strip,
    /// statistics strip, toolbar and search bar. Each control group has its own try that only
    /// writes to the debug log, so one failing control does not stop the others or keep the form
    /// from opening.
    /// </summary>
    private void Startup_Continue()
    {
        this.Text = AppDatabaseOptions.LicenceKey.ApplicationName + "  v" + AppSettings.App_Version;

        Debug("Startup");

        // Restores the state saved on closing. Maximized keeps the designer bounds behind the
        // maximised window. Minimized and Normal restore the saved position and size. Any other
        // text, such as an empty value before the first save, falls back to Normal with the
        // designer size.
        switch (AppSettings.Form_Main_WindowState)
        {
            case "Maximized":
                this.WindowState = FormWindowState.Maximized;
                break;
            case "Minimized":
                this.WindowState = FormWindowState.Minimized;
                this.Left = AppSettings.Form_Main_Xpos;
                this.Top = AppSettings.Form_Main_Ypos;
                this.Height = AppSettings.Form_Main_Height;
                this.Width = AppSettings.Form_Main_Width;
                break;
            case "Normal":
                this.WindowState = FormWindowState.Normal;
                this.Left = AppSettings.Form_Main_Xpos;
                this.Top = AppSettings.Form_Main_Ypos;
                this.Height = AppSettings.Form_Main_Height;
                this.Width = AppSettings.Form_Main_Width;
                break;
            default:
                this.WindowState = FormWindowState.Normal;
                break;
        }

        // Fill docking is set here; in the designer ctlPanel1 has a fixed position and size.
        ctlPanel1.Dock = DockStyle.Fill;
        ctlLabel3_Text_Update("Welcome to " + AppDatabaseOptions.LicenceKey.ApplicationName);

        // The menus exist only after this call; the menu item fields stay null until it runs.
        ctlSmartMenuBar_Setup();
        StartupPlus();
        Setup_Events();

        // Defaults
        this.ctlPanel3.Width = AppSettings.Form_SplitterVertical;

        try
        {
            ctlOutlookBar_Setup();
        }
        catch (Exception ex)
        {
            // Setup failures of single controls are only logged, not shown, so a control can be
            // missing without any message when debug mode is off.
            Debug("OutlookBar Error : " + ex.Message);
        }
        try
        {
            ctlDataGrid_Setup();
        }
        catch (Exception ex)
        {
            Debug("DataGrid Error : " + ex.Message);
        }
        try
        {
            ctlChart_Format();
        }
        catch (Exception ex)
        {
            Debug("Chart Error : " + ex.Message);
        }
        try
        {
            // These four calls share one try, so an exception from the tab strip setup also skips
            // the statistics, toolbar and search bar setup.
            ctlOutlookTab_Setup();
            ctlMyStats_Setup();
            ctlToolBar_Setup();
            ctlSearchBar_Setup();
        }
        catch (Exception ex)
        {
            Debug("Filter/Bank/Search/Recent Error : " + ex.Message);
        }

        if (zfm_Splash != null)
        {
            zfm_Splash.CloseSplash();
            zfm_Splash = null;
        }

        // The wait cursor set at the start of Startup is reset only here on the success path.
        Cursor = Cursors.Default;
        // Cleared before the layout call below, which its zp_Loading guard would otherwise skip.
        zp_Loading = false;

        ctlOutlookTab_Size_Update();

        // The wizard's actions go to OnOutlookBarMenuSelect, so it can open configuration,
        // settings or new-game editors on top of the finished form.
        if (AppSettings.App_StartupWizard_Display)
        {
            ctlSmartMenuBar_Event_Help_Wizard();
        }
    }

    /// <summary>
    /// Gives the outlook bar this form as its owner and displays it, then subscribes to its
    /// status-text, item-click, new, edit, delete and group-change events. A display failure shows
    /// the message and calls Close.
    /// </summary>
    private void ctlOutlookBar_Setup()
    {
        Cursor = Cursors.WaitCursor;

        try
        {
            this.ctlOutlookBar.Form_Owner = this;
            this.ctlOutlookBar.Form_Display();
        }
        catch (Exception ex)
        {
            Cursor = Cursors.Default;
            MessageBox.Show("Error loading ctlOutlookBar ... " + ex.Message);
            Close();
        }

        // Status text from the outlook bar goes to the status bar panel through OnStatusBarUpdate.
        this.ctlOutlookBar.Event_StatusBar_UpdateText += new lorviLin.OutlookBar_StatusBarUpdate_EventHandler(this.OnStatusBarUpdate);
        this.ctlOutlookBar.Event_OutlookBar_ItemClick += new lorviLin.OutlookBar_MenuClick_EventHandler(this.OnOutlookBarItemClick);
        this.ctlOutlookBar.Event_OutlookBar_DeleteClick += new lorviLin.OutlookBar_MenuClick_EventHandler(this.OnOutlookBarDeleteClick);
        this.ctlOutlookBar.Event_OutlookBar_NewClick += new lorviLin.OutlookBar_MenuClick_EventHandler(this.OnOutlookBarNewClick);
        this.ctlOutlookBar.Event_OutlookBar_EditClick += new lorviLin.OutlookBar_MenuClick_EventHandler(this.OnOutlookBarEditClick);
        // A group change redraws everything through ctlOutlookBar_Refresh_All, not only the
        // current node.
        this.ctlOutlookBar.Event_OutlookBar_Group_CtxChanged += new lorviLin.OutlookBar_MenuClick_EventHandler(this.OnOutlookBarGroupChanged);

        Cursor = Cursors.Default;
    }

    /// <summary>
    /// Shows or hides the statistics strip and sizes the top panel to match: 63 pixels for the
    /// toolbar alone, or 63 plus the strip height. With the designer strip height of 21 that gives
    /// 84. It runs at startup and again after an accepted settings change.
    /// </summary>
    private void ctlMyStats_Setup()
    {
        if (AppSettings.App_MyStats_Enabled)
        {
            this.ctlPanelMyStats.Visible = true;
            this.ctlPanelTop.Height = 63 + this.ctlPanelMyStats.Height;
        }
        else
        {
            this.ctlPanelMyStats.Visible = false;
            this.ctlPanelTop.Height = 63;
        }
        this.lblStatus.Left = this.ctlOutlookBar.Width;
    }

    /// <summary>
    /// Builds the statistics line from one Statistics read and the display switches for each item
    /// in AppSettings. Each enabled item adds "Label: value" plus a three-space separator, so the
    /// text keeps a trailing separator. With only cash in and win/loss on, the line reads "Cash In:
    /// x   Win/Loss: y   ".
    /// </summary>
    private void ctlMyStats_Refresh()
    {
        // Cleared first, even when statistics are disabled or the read fails, so the flag comes
        // back on only through a later change.
        zp_RefreshStats = false;

        if (AppSettings.App_MyStats_Enabled)
        {
            Cursor = Cursors.WaitCursor;

            string ls_Separator = "   ";

            try
            {
                Statistics vc_Stats = null;

                if (AppSettings.App_Search_Enabled)
                {
                    // With the search filter active, the read uses GameType.Null together with the
                    // filter's date range and venue id, so the totals follow the toolbar filter.
                    vc_Stats = StatisticsServices.Read(GameType.Null, AppSettings.App_Search_DateFrom, AppSettings.App_Search_DateTo, AppSettings.App_Search_VenueId);
                }
                else
                {
                    // Without an active filter, the totals cover all statistics types.
                    vc_Stats = StatisticsServices.Read(StatisticsType.AllTypes);
                }

                string ls_Text = string.Empty;

                if (AppSettings.App_MyStats_Total_CashIn)
                {
                    ls_Text = ls_Text + "Cash In: " + StringFunctions.GetDoubleString(vc_Stats.Total_CashIn) + ls_Separator;
                }
                if (AppSettings.App_MyStats_Total_CashOut)
                {
                    ls_Text = ls_Text + "Cash Out: " + StringFunctions.GetDoubleString(vc_Stats.Total_CashOut) + ls_Separator;
                }
                if (AppSettings.App_MyStats_Total_WinLoss)
                {
                    ls_Text = ls_Text + "Win/Loss: " + StringFunctions.GetDoubleString(vc_Stats.Total_WinLoss) + ls_Separator;
                }
                if (AppSettings.App_MyStats_Total_MinutesPlayed)
                {
                    ls_Text = ls_Text + "Time Played: " + StringFunctions.GetHoursString(vc_Stats.Total_MinutesPlayed) + ls_Separator;
                }
                if (AppSettings.App_MyStats_Total_TimesPlayed)
                {
                    ls_Text = ls_Text + "Times Played: " + vc_Stats.Total_TimesPlayed.ToString() + ls_Separator;
                }
                if (AppSettings.App_MyStats_WinLoss_ROI)
                {
                    // ROI and ratio are multiplied by 100 before formatting, so a value of 0.125
                    // is passed to GetRatioString as 12.5.
                    ls_Text = ls_Text + "ROI: " + StringFunctions.GetRatioString(vc_Stats.WinLoss_ROI * 100d) + ls_Separator;
                }
                if (AppSettings.App_MyStats_WinLoss_Ratio)
                {
                    ls_Text = ls_Text + "Ratio: " + StringFunctions.GetRatioString(vc_Stats.WinLoss_Ratio * 100d) + ls_Separator;
                }
                if (AppSettings.App_MyStats_WinLoss_Ave)
                {
                    ls_Text = ls_Text + "Average: " + StringFunctions.GetDoubleString(vc_Stats.WinLoss_Ave) + ls_Separator;
                }
                if (AppSettings.App_MyStats_WinLoss_HourRate)
                {
                    ls_Text = ls_Text + "Hourly: " + StringFunctions.GetDoubleString(vc_Stats.WinLoss_HourRate) + ls_Separator;
                }
                if (AppSettings.App_MyStats_WinLoss_StdDev)
                {
                    ls_Text = ls_Text + "Std Dev: " + StringFunctions.GetDoubleString(vc_Stats.WinLoss_StdDev) + ls_Separator;
                }
                if (AppSettings.App_MyStats_WinLoss_HourStdDev)
                {
                    ls_Text = ls_Text + "Hourly Std Dev: " + StringFunctions.GetDoubleString(vc_Stats.WinLoss_HourStdDev) + ls_Separator;
                }

                this.lblStatus.Text = ls_Text;
            }
            catch (Exception ex)
            {
                // On failure the line is blanked, and the error is both logged and shown as a
                // warning. The finally block restores the cursor whether or not the read succeeds.
                this.lblStatus.Text = string.Empty;
                Cursor = Cursors.Default;
                Debug("MyStats Error : " + ex.Message);
                DialogFunctions.ShowWarningMsg(this, "Error reading statistics ..." + ex.Message);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }
    }

    /// <summary>
    /// Initialises the tab strip at its normal size. Its buttons are added later by
    /// ctlOutlookTab_Refresh for each tree context.
    /// </summary>
    private void ctlOutlookTab_Setup()
    {
        this.ctlOutlookTab.Form_Initialise(tellaNo.OutlookTab_Size.Normal);
    }

    /// <summary>
    /// Replaces the designer positions with a fixed layout: six 62-pixel buttons 66 pixels apart
    /// from x=2 (2, 68, 134, 200, 266, 332), the venue panel at 398, the date panel at 502, and the
    /// two filter buttons after them. It also sets tab order 1 to 10, attaches shared click and
    /// hover handlers and loads the resting images.
    /// </summary>
    private void ctlToolBar_Setup()
    {
        this.btnDataEntry.Left = 2;
        this.btnDataEntry.Top = 3;
        this.btnDataEntry.TabIndex = 1;
        this.btnGame.Left = 68;
        this.btnGame.Top = 3;
        this.btnGame.TabIndex = 2;
        this.btnExpense.Left = 134;
        this.btnExpense.Top = 3;
        this.btnExpense.TabIndex = 3;
        this.btnDeposit.Left = 200;
        this.btnDeposit.Top = 3;
        this.btnDeposit.TabIndex = 4;
        this.btnWithdrawal.Left = 266;
        this.btnWithdrawal.Top = 3;
        this.btnWithdrawal.TabIndex = 5;
        this.btnSearch.Left = 332;
        this.btnSearch.Top = 3;
        this.btnSearch.TabIndex = 6;
        this.ctlPanelVenue.Left = 398;
        this.ctlPanelVenue.Top = 3;
        this.ctlPanelVenue.TabIndex = 7;
        this.ctlPanelDate.Left = 502;
        this.ctlPanelDate.Top = 3;
        this.ctlPanelDate.TabIndex = 8;
        // Placed from the date panel's Right edge instead of a fixed number. With the panel 245
        // wide, btnFilter lands at 502 + 245 + 3 = 750 and btnFilterClear at 750 + 38 + 4 = 792,
        // matching the designer values.
        this.btnFilter.Left = this.ctlPanelDate.Right + 3;
        this.btnFilter.Top = 10;
        this.btnFilter.TabIndex = 9;
        this.btnFilterClear.Left = this.btnFilter.Right + 4;
        this.btnFilterClear.Top = 10;
        this.btnFilterClear.TabIndex = 10;
        // The toolbar panel fills the top panel, and the statistics strip docks below it.
        this.ctlPanelToolBar.Dock = DockStyle.Fill;

        // All eight buttons share one click handler that dispatches on the control Name. A button
        // renamed in the designer therefore stops reaching its action.
        this.btnDataEntry.Click += new System.EventHandler(this.ctlToolBar_Button_Click);
        this.btnGame.Click += new System.EventHandler(this.ctlToolBar_Button_Click);
        this.btnExpense.Click += new System.EventHandler(this.ctlToolBar_Button_Click);
        this.btnDeposit.Click += new System.EventHandler(this.ctlToolBar_Button_Click);
        this.btnWithdrawal.Click += new System.EventHandler(this.ctlToolBar_Button_Click);
        this.btnSearch.Click += new System.EventHandler(this.ctlToolBar_Button_Click);
        this.btnFilter.Click += new System.EventHandler(this.ctlToolBar_Button_Click);
        this.btnFilterClear.Click += new System.EventHandler(this.ctlToolBar_Button_Click);

        this.btnDataEntry.MouseHover += new System.EventHandler(this.ctlToolBar_Button_MouseHover);
        this.btnGame.MouseHover += new System.EventHandler(this.ctlToolBar_Button_MouseHover);
        this.btnExpense.MouseHover += new System.EventHandler(this.ctlToolBar_Button_MouseHover);
        this.btnDeposit.MouseHover += new System.EventHandler(this.ctlToolBar_Button_MouseHover);
        this.btnWithdrawal.MouseHover += new System.EventHandler(this.ctlToolBar_Button_MouseHover);
        this.btnSearch.MouseHover += new System.EventHandler(this.ctlToolBar_Button_MouseHover);
        this.btnFilter.MouseHover += new System.EventHandler(this.ctlToolBar_Button_MouseHover);
        this.btnFilterClear.MouseHover += new System.EventHandler(this.ctlToolBar_Button_MouseHover);

        this.btnDataEntry.MouseLeave += new System.EventHandler(this.ctlToolBar_Button_MouseLeave);
        this.btnGame.MouseLeave += new System.EventHandler(this.ctlToolBar_Button_MouseLeave);
        this.btnExpense.MouseLeave += new System.EventHandler(this.ctlToolBar_Button_MouseLeave);
        this.btnDeposit.MouseLeave += new System.EventHandler(this.ctlToolBar_Button_MouseLeave);
        this.btnWithdrawal.MouseLeave += new System.EventHandler(this.ctlToolBar_Button_MouseLeave);
        this.btnSearch.MouseLeave += new System.EventHandler(this.ctlToolBar_Button_MouseLeave);
        this.btnFilter.MouseLeave += new System.EventHandler(this.ctlToolBar_Button_MouseLeave);
        this.btnFilterClear.MouseLeave += new System.EventHandler(this.ctlToolBar_Button_MouseLeave);

        // Resting images. In ctlImageListButtons, each button's hover image is at the next index
        // (0/1, 2/3, up to 10/11); in the filter list, apply uses 0/1 and clear uses 2/3. The
        // hover and leave handlers rely on this pairing.
        this.btnDataEntry.BackgroundImage = this.ctlImageListButtons.Images[0];
        this.btnGame.BackgroundImage = this.ctlImageListButtons.Images[10];
        this.btnExpense.BackgroundImage = this.ctlImageListButtons.Images[6];
        this.btnDeposit.BackgroundImage = this.ctlImageListButtons.Images[4];
        this.btnWithdrawal.BackgroundImage = this.ctlImageListButtons.Images[2];
        this.btnSearch.BackgroundImage = this.ctlImageListButtons.Images[8];
        this.btnFilter.BackgroundImage = this.ctlImageListFilter.Images[0];
        this.btnFilterClear.BackgroundImage = this.ctlImageListFilter.Images[2];

        // The venue and date panels use two-image lists: index 0 at rest and index 1 while the
        // pointer is over them.
        this.ctlPanelVenue.BackgroundImage = this.ctlImageListVenue.Images[0];
        this.ctlPanelVenue.MouseHover += new System.EventHandler(this.ctlPanelVenue_MouseHover);
        this.ctlPanelVenue.MouseLeave += new System.EventHandler(this.ctlPanelVenue_MouseLeave);
        // The combo box gets the same hover handlers as its panel, so the panel stays highlighted
        // while the pointer is over the inner control.
        this.ctlComboBoxSelectVenue.MouseHover += new System.EventHandler(this.ctlPanelVenue_MouseHover);
        this.ctlComboBoxSelectVenue.MouseLeave += new System.EventHandler(this.ctlPanelVenue_MouseLeave);

        this.ctlPanelDate.BackgroundImage = this.ctlImageListDate.Images[0];
        this.ctlPanelDate.MouseHover += new System.EventHandler(this.ctlPanelDate_MouseHover);
        this.ctlPanelDate.MouseLeave += new System.EventHandler(this.ctlPanelDate_MouseLeave);
        this.ctlDateTimePickerFrom.MouseHover += new System.EventHandler(this.ctlPanelDate_MouseHover);
        this.ctlDateTimePickerFrom.MouseLeave += new System.EventHandler(this.ctlPanelDate_MouseLeave);
        this.ctlDateTimePickerTo.MouseHover += new System.EventHandler(this.ctlPanelDate_MouseHover);
        this.ctlDateTimePickerTo.MouseLeave += new System.EventHandler(this.ctlPanelDate_MouseLeave);
    }

    /// <summary>
    /// Copies the stored filter into the controls. Both pickers get their saved dates, and the
    /// venue list is loaded from all venues with the saved venue id selected. Check_Search_Enabled
    /// runs after the controls are filled.
    /// </summary>
    private void ctlSearchBar_Setup()
    {
        // Date
        mitaVio.DatePickerFunctions.SetupCtl(this.ctlDateTimePickerFrom, AppSettings.App_Search_DateFrom, true);
        mitaVio.DatePickerFunctions.SetupCtl(this.ctlDateTimePickerTo, AppSettings.App_Search_DateTo, true);

        // Venue
        Venues vc_Venues = VenueServices.ReadAll();
        // Venues are read from the database each time this runs, so the list shows the venues as
        // they are at startup.
        mitaVio.ComboFunctions.LoadVenues(this.ctlComboBoxSelectVenue, vc_Venues, AppSettings.App_Search_VenueId, true);

        AppSettings.Check_Search_Enabled();
    }

    /// <summary>
    /// Shows the hover image for the toolbar button that raised the event, matched by Name; the
    /// first match returns. The sender must be a Button, because the cast throws for any other
    /// control.
    /// </summary>
    private void ctlToolBar_Button_MouseHover(object sender, EventArgs e)
    {
        System.Windows.Forms.Button vc_Button = (System.Windows.Forms.Button)sender;

        if (vc_Button.Name == "btnDeposit")
        {
            vc_Button.BackgroundImage = this.ctlImageListButtons.Images[5];
            return;
        }
        if (vc_Button.Name == "btnExpense")
        {
            vc_Button.BackgroundImage = this.ctlImageListButtons.Images[7];
            return;
        }
        if (vc_Button.Name == "btnWithdrawal")
        {
            vc_Button.BackgroundImage = this.ctlImageListButtons.Images[3];
            return;
        }
        if (vc_Button.Name == "btnSearch")
        {
            vc_Button.BackgroundImage = this.ctlImageListButtons.Images[9];
            return;
        }
        if (vc_Button.Name == "btnDataEntry")
        {
            vc_Button.BackgroundImage = this.ctlImageListButtons.Images[1];
            return;
        }
        if (vc_Button.Name == "btnFilter")
        {
            vc_Button.BackgroundImage = this.ctlImageListFilter.Images[1];
            return;
        }
        if (vc_Button.Name == "btnFilterClear")
        {
            vc_Button.BackgroundImage = this.ctlImageListFilter.Images[3];
            return;
        }
        if (vc_Button.Name == "btnGame")
        {
            vc_Button.BackgroundImage = this.ctlImageListButtons.Images[11];
        }
    }

    /// <summary>
    /// Restores the resting image, using the same Name matching and the even indexes that
    /// ctlToolBar_Setup loads.
    /// </summary>
    private void ctlToolBar_Button_MouseLeave(object sender, EventArgs e)
    {
        System.Windows.Forms.Button vc_Button = (System.Windows.Forms.Button)sender;

        if (vc_Button.Name == "btnDeposit")
        {
            vc_Button.BackgroundImage = this.ctlImageListButtons.Images[4];
            return;
        }
        if (vc_Button.Name == "btnExpense")
        {
            vc_Button.BackgroundImage = this.ctlImageListButtons.Images[6];
            return;
        }
        if (vc_Button.Name == "btnWithdrawal")
        {
            vc_Button.BackgroundImage = this.ctlImageListButtons.Images[2];
            return;
        }
        if (vc_Button.Name == "btnSearch")
        {
            vc_Button.BackgroundImage = this.ctlImageListButtons.Images[8];
            return;
        }
        if (vc_Button.Name == "btnDataEntry")
        {
            vc_Button.BackgroundImage = this.ctlImageListButtons.Images[0];
            return;
        }
        if (vc_Button.Name == "btnFilter")
        {
            vc_Button.BackgroundImage = this.ctlImageListFilter.Images[0];
            return;
        }
        if (vc_Button.Name == "btnFilterClear")
        {
            vc_Button.BackgroundImage = this.ctlImageListFilter.Images[2];
            return;
        }
        if (vc_Button.Name == "btnGame")
        {
            vc_Button.BackgroundImage = this.ctlImageListButtons.Images[10];
        }
    }

    private void ctlPanelVenue_MouseLeave(object sender, EventArgs e)
    {
        this.ctlPanelVenue.BackgroundImage = this.ctlImageListVenue.Images[0];
    }

    private void ctlPanelVenue_MouseHover(object sender, EventArgs e)
    {
        this.ctlPanelVenue.BackgroundImage = this.ctlImageListVenue.Images[1];
    }

    private void ctlPanelDate_MouseLeave(object sender, EventArgs e)
    {
        this.ctlPanelDate.BackgroundImage = this.ctlImageListDate.Images[0];
    }

    private void ctlPanelDate_MouseHover(object sender, EventArgs e)
    {
        this.ctlPanelDate.BackgroundImage = this.ctlImageListDate.Images[1];
    }

    /// <summary>
    /// Toolbar actions run only when the outlook bar is in BankRoll view; in any other view every
    /// button click is ignored. Deposit, expense, withdrawal and game open their new-entry dialogs,
    /// search opens the search dialog, data entry opens the entry form, and the two filter buttons
    /// apply or clear the filter.
    /// </summary>
    private void ctlToolBar_Button_Click(object sender, EventArgs e)
    {
        System.Windows.Forms.Button vc_Button = (System.Windows.Forms.Button)sender;

        if (AppSettings.OutlookBar_ViewState == OutlookViewState.BankRoll)
        {
            if (vc_Button.Name == "btnDeposit")
            {
                ctlSmartMenuBar_Event_Edit_Deposit_Method_New();
                return;
            }
            if (vc_Button.Name == "btnExpense")
            {
                ctlSmartMenuBar_Event_Edit_Expense_Method_New();
                return;
            }
            if (vc_Button.Name == "btnWithdrawal")
            {
                ctlSmartMenuBar_Event_Edit_Withdrawal_Method_New();
                return;
            }
            if (vc_Button.Name == "btnSearch")
            {
                ctlShow_Search();
                return;
            }
            if (vc_Button.Name == "btnDataEntry")
            {
                ctlShow_DataEntry();
                return;
            }
            if (vc_Button.Name == "btnFilter")
            {
                ctlApply_Filter();
                return;
            }
            if (vc_Button.Name == "btnFilterClear")
            {
                ctlClear_Filter();
                return;
            }
            if (vc_Button.Name == "btnGame")
            {
                ctlSmartMenuBar_Event_Edit_GameTransaction_Method_New();
            }
        }
    }

    /// <summary>
    /// Places the grid below the tab strip across the width of ctlPanel2, gives it an owner and
    /// initialises it, then subscribes to its game, transaction, search-edit and status events.
    /// These handlers take no arguments and read the selected ids and types from AppSettings.
    /// </summary>
    private void ctlDataGrid_Setup()
    {
        Cursor = Cursors.WaitCursor;

        try
        {
            this.ctlDataGrid.Left = 0;
            this.ctlDataGrid.Top = this.ctlOutlookTab.Height;
            this.ctlDataGrid.Height = ctlPanel2.Height - (this.ctlDataGrid.Top + 1);
            this.ctlDataGrid.Width = ctlPanel2.Width;

            this.ctlDataGrid.Form_Owner = this;
            this.ctlDataGrid.Form_Initialise();
        }
        catch (Exception ex)
        {
            Cursor = Cursors.Default;
            MessageBox.Show("Error loading ctlDataGrid ... " + ex.Message);
            // A failed initialisation shows the message and closes the form, but the event
            // subscriptions below still run.
            Close();
        }

        this.ctlDataGrid.Event_DataGrid_UserGame_DataEntryClick += new norteTec.DataGrid_MenuClick_EventHandler(this.OnDataGridDataEntryClick);
        this.ctlDataGrid.Event_DataGrid_UserGame_DeleteClick += new norteTec.DataGrid_MenuClick_EventHandler(this.OnDataGridUserGameDelete);
        this.ctlDataGrid.Event_DataGrid_UserGame_EditClick += new norteTec.DataGrid_MenuClick_EventHandler(this.OnDataGridUserGameEdit);
        this.ctlDataGrid.Event_DataGrid_UserGame_NewClick += new norteTec.DataGrid_MenuClick_EventHandler(this.OnDataGridUserGameNew);
        this.ctlDataGrid.Event_DataGrid_Transaction_DataEntryClick += new norteTec.DataGrid_MenuClick_EventHandler(this.OnDataGridTransactionEntry);
        this.ctlDataGrid.Event_DataGrid_Transaction_DeleteClick += new norteTec.DataGrid_MenuClick_EventHandler(this.OnDataGridTransactionDelete);
        this.ctlDataGrid.Event_DataGrid_Transaction_EditClick += new norteTec.DataGrid_MenuClick_EventHandler(this.OnDataGridTransactionEdit);
        this.ctlDataGrid.Event_DataGrid_Transaction_NewClick += new norteTec.DataGrid_MenuClick_EventHandler(this.OnDataGridTransactionNew);
        this.ctlDataGrid.Event_DataGrid_Search_EditClick += new norteTec.DataGrid_MenuClick_EventHandler(this.OnSearchResultEdit);
        // Status text from the grid goes to the same status panel as the outlook bar's messages.
        this.ctlDataGrid.Event_StatusBar_UpdateText += new norteTec.DataGrid_StatusBarUpdate_EventHandler(this.OnDataGridStatusUpdate);

        Cursor = Cursors.Default;
    }

    /// <summary>
    /// Sets the chart height to half the space below the chart's current top inside ctlPanel2, then
    /// places and displays it twice with the same bounds. With the designer values (panel height
    /// 302, chart top 10), integer division gives i_Height = (302 - 11) / 2 = 145.
    /// </summary>
    private void ctlChart_Format()
    {
        Cursor = Cursors.WaitCursor;

        try
        {
            int i_Height;
            // Computed once, before Top is moved, and used for both passes.
            i_Height = (this.ctlPanel2.Height - (this.ctlChart.Top + 1)) / 2;

            // ChartControl MUST be refreshed after format
            this.ctlChart.Left = 0;
            this.ctlChart.Top = this.ctlOutlookTab.Height;
            this.ctlChart.Height = i_Height;
            this.ctlChart.Width = ctlPanel2.Width;

            this.ctlChart.Form_Owner = this;
            this.ctlChart.Form_Display();

            // ChartControl MUST be refreshed after format
            this.ctlChart.Left = 0;
            this.ctlChart.Top = this.ctlOutlookTab.Height;
            this.ctlChart.Height = i_Height;
            this.ctlChart.Width = ctlPanel2.Width;

            this.ctlChart.Form_Owner = this;
            this.ctlChart.Form_Display();
        }
        catch (Exception ex)
        {
            Cursor = Cursors.Default;
            MessageBox.Show("Error loading ctlChart ... " + ex.Message);
            Close();
        }

        Cursor = Cursors.Default;
    }

    private void ctlLabel3_Text_Update(string vs_Text)
    {
        this.ctlLabel3.Text = vs_Text;
    }

    /// <summary>
    /// Points the menu bar at ctlImageList4, whose 13 images (0 to 12) are what each item's
    /// ImageIndex selects. It builds the six top-level menus, then adds them from left to right:
    /// Exit, Edit, Reports, Print, View, Help.
    /// </summary>
    private void ctlSmartMenuBar_Setup()
    {
        this.ctlSmartMenuBar.ItemsImageList = this.ctlImageList4;

        ctlSmartMenuBar_AddMenu_Exit();
        ctlSmartMenuBar_AddMenu_Edit();
        ctlSmartMenuBar_AddMenu_FileReport();
        ctlSmartMenuBar_AddMenu_Print();
        ctlSmartMenuBar_AddMenu_View();
        ctlSmartMenuBar_AddMenu_Help();

        this.ctlSmartMenuBar.Items.Add(this.mnuExit);
        this.ctlSmartMenuBar.Items.Add(this.mnuEdit);
        this.ctlSmartMenuBar.Items.Add(this.mnuFileReport);
        this.ctlSmartMenuBar.Items.Add(this.mnuPrint);
        this.ctlSmartMenuBar.Items.Add(this.mnuView);
        this.ctlSmartMenuBar.Items.Add(this.mnuHelpManual);
    }

    /// <summary>
    /// Both items share HandleExitItemClick, which switches on Tag; the Tag strings set here must
    /// match its case labels exactly.
    /// </summary>
    private void ctlSmartMenuBar_AddMenu_Exit()
    {
        this.mnuExit = new MainMenuItem("E&xit");
        this.mnuExit.Text = "E&xit";

        this.mnuExit_Exit = new MenuItem();
        this.mnuExit_Exit.Text = "Exit";
        this.mnuExit_Exit.ImageIndex = 3;
        this.mnuExit_Exit.Click += new SmartItemClickEventHandler(this.HandleExitItemClick);
        this.mnuExit_Exit.Tag = "Exit";

        this.mnuExit_WinLogoff = new MenuItem();
        this.mnuExit_WinLogoff.Text = "Release Bet";
        this.mnuExit_WinLogoff.Image = null;
        this.mnuExit_WinLogoff.Click += new SmartItemClickEventHandler(this.HandleExitItemClick);
        this.mnuExit_WinLogoff.Tag = "Release Bet";

        this.mnuExit.Items.Add(this.mnuExit_Exit);
        this.mnuExit.Items.Add(new SeparatorMenuItem());
        this.mnuExit.Items.Add(this.mnuExit_WinLogoff);
    }

    /// <summary>
    /// Captions and Tags differ: "Games" has Tag "New", "Expenses" has "Edit" and "Venues" has
    /// "Delete". HandleConfigItemClick maps these Tags to the games, expenses and venues
    /// configuration forms.
    /// </summary>
    private void ctlSmartMenuBar_AddMenu_Edit()
    {
        this.mnuEdit = new MainMenuItem("Ed&it");
        this.mnuEdit.Text = "Ed&it";

        this.mnuEdit_New = new MenuItem();
        this.mnuEdit_New.Text = "Games";
        this.mnuEdit_New.ImageIndex = 1;
        this.mnuEdit_New.Click += new SmartItemClickEventHandler(this.HandleConfigItemClick);
        this.mnuEdit_New.Tag = "New";

        this.mnuEdit_Edit = new MenuItem();
        this.mnuEdit_Edit.Text = "Expenses";
        this.mnuEdit_Edit.ImageIndex = 2;
        this.mnuEdit_Edit.Click += new SmartItemClickEventHandler(this.HandleConfigItemClick);
        this.mnuEdit_Edit.Tag = "Edit";

        this.mnuEdit_Delete = new MenuItem();
        this.mnuEdit_Delete.Text = "Venues";
        this.mnuEdit_Delete.ImageIndex = 0;
        this.mnuEdit_Delete.Click += new SmartItemClickEventHandler(this.HandleConfigItemClick);
        this.mnuEdit_Delete.Tag = "Delete";

        this.mnuEdit.Items.Add(this.mnuEdit_New);
        this.mnuEdit.Items.Add(new SeparatorMenuItem());
        this.mnuEdit.Items.Add(this.mnuEdit_Edit);
        this.mnuEdit.Items.Add(new SeparatorMenuItem());
        this.mnuEdit.Items.Add(this.mnuEdit_Delete);
    }

    /// <summary>
    /// The enabled "Settings" item has Tag "Print Report", which HandleToolsItemClick maps to the
    /// settings form. Save Report and Email Report are created disabled.
    /// </summary>
    private void ctlSmartMenuBar_AddMenu_FileReport()
    {
        this.mnuFileReport = new MainMenuItem("&Reports");
        this.mnuFileReport.Text = "&Reports";

        this.mnuFileReport_PrintReport = new MenuItem();
        this.mnuFileReport_PrintReport.Text = "Settings";
        this.mnuFileReport_PrintReport.ImageIndex = 4;
        this.mnuFileReport_PrintReport.Click += new SmartItemClickEventHandler(this.HandleToolsItemClick);
        this.mnuFileReport_PrintReport.Tag = "Print Report";

        this.mnuFileReport_SaveReport = new MenuItem();
        this.mnuFileReport_SaveReport.Text = "Save Report";
        this.mnuFileReport_SaveReport.ImageIndex = 10;
        this.mnuFileReport_SaveReport.Click += new SmartItemClickEventHandler(this.HandleToolsItemClick);
        this.mnuFileReport_SaveReport.Tag = "Save Report";
        this.mnuFileReport_SaveReport.Enabled = false;

        this.mnuFileReport_EmailReport = new MenuItem();
        this.mnuFileReport_EmailReport.Text = "Email Report";
        this.mnuFileReport_EmailReport.ImageIndex = 12;
        this.mnuFileReport_EmailReport.Click += new SmartItemClickEventHandler(this.HandleToolsItemClick);
        this.mnuFileReport_EmailReport.Tag = "Email Report";
        this.mnuFileReport_EmailReport.Enabled = false;

        this.mnuFileReport.Items.Add(this.mnuFileReport_PrintReport);
        this.mnuFileReport.Items.Add(new SeparatorMenuItem());
        this.mnuFileReport.Items.Add(this.mnuFileReport_SaveReport);
        this.mnuFileReport.Items.Add(new SeparatorMenuItem());
        this.mnuFileReport.Items.Add(this.mnuFileReport_EmailReport);
    }

    /// <summary>
    /// Print Preview opens the bank roll report through HandleReportItemClick. Print goes to
    /// HandlePrintItemClick, which previews whichever of grid or chart is active. Print Setup and
    /// Abstract Preview are created disabled.
    /// </summary>
    private void ctlSmartMenuBar_AddMenu_Print()
    {
        this.mnuPrint = new MainMenuItem("&Print");
        this.mnuPrint.Text = "&Print";

        this.mnuPrint_PrintPreview = new MenuItem();
        this.mnuPrint_PrintPreview.Text = "Print Preview";
        this.mnuPrint_PrintPreview.ImageIndex = 6;
        this.mnuPrint_PrintPreview.Click += new SmartItemClickEventHandler(this.HandleReportItemClick);
        this.mnuPrint_PrintPreview.Tag = "Print Preview";

        this.mnuPrint_PrintPreview_Formatted = new MenuItem();
        this.mnuPrint_PrintPreview_Formatted.Text = "Abstract Preview ";
        this.mnuPrint_PrintPreview_Formatted.ImageIndex = 6;
        this.mnuPrint_PrintPreview_Formatted.Click += new SmartItemClickEventHandler(this.HandleReportItemClick);
        this.mnuPrint_PrintPreview_Formatted.Tag = "Abstract Preview";
        this.mnuPrint_PrintPreview_Formatted.Enabled = false;

        this.mnuPrint_Print = new MenuItem();
        this.mnuPrint_Print.Text = "Print";
        this.mnuPrint_Print.ImageIndex = 7;
        this.mnuPrint_Print.Click += new SmartItemClickEventHandler(this.HandlePrintItemClick);
        this.mnuPrint_Print.Tag = "Print";

        this.mnuPrint_PrintSetup = new MenuItem();
        this.mnuPrint_PrintSetup.Text = "Print Setup";
        this.mnuPrint_PrintSetup.ImageIndex = 6;
        this.mnuPrint_PrintSetup.Click += new SmartItemClickEventHandler(this.HandleReportItemClick);
        this.mnuPrint_PrintSetup.Tag = "Print Setup";
        this.mnuPrint_PrintSetup.Enabled = false;

        this.mnuPrint.Items.Add(this.mnuPrint_PrintPreview);
        this.mnuPrint.Items.Add(new SeparatorMenuItem());
        this.mnuPrint.Items.Add(this.mnuPrint_PrintSetup);
        this.mnuPrint.Items.Add(new SeparatorMenuItem());
        this.mnuPrint.Items.Add(this.mnuPrint_PrintPreview_Formatted);
        this.mnuPrint.Items.Add(this.mnuPrint_Print);
    }

    private void ctlSmartMenuBar_AddMenu_View()
    {
        this.mnuView = new MainMenuItem("V&iew");
        this.mnuView.Text = "V&iew";

        this.mnuView_Refresh = new MenuItem();
        this.mnuView_Refresh.Text = "Refresh";
        this.mnuView_Refresh.ImageIndex = 8;
        this.mnuView_Refresh.Click += new SmartItemClickEventHandler(this.HandleViewItemClick);
        this.mnuView_Refresh.Tag = "Refresh";
        this.mnuView_Refresh.Enabled = false;

        this.mnuView_Filter = new MenuItem();
        this.mnuView_Filter.Text = "Filter";
        this.mnuView_Filter.ImageIndex = 8;
        this.mnuView_Filter.Click += new SmartItemClickEventHandler(this.HandleViewItemClick);
        this.mnuView_Filter.Tag = "Filter";
        this.mnuView_Filter.Enabled = false;

        this.mnuView.Items.Add(this.mnuView_Refresh);
        this.mnuView.Items.Add(new SeparatorMenuItem());
        this.mnuView.Items.Add(this.mnuView_Filter);
    }

    /// <summary>
    /// HandleHelpItemClick dispatches on Tag, and several Tags differ from their captions: "Show
    /// Wizard" has Tag "Contact Us" (opens the wizard), "Licence" has "Show Wizard" (licence
    /// dialog), "Visit the forum" has "Support Request (Email)" (forum link), and "Licence
    /// Information" has "Visit the forum" (licence info form). Captions can change freely, but the
    /// Tags must stay in step with the case labels.
    /// </summary>
    private void ctlSmartMenuBar_AddMenu_Help()
    {
        this.mnuHelpManual = new MainMenuItem("Help");
        this.mnuHelpManual.Text = "Help";

        this.mnuHelpManual_Options = new MenuItem();
        this.mnuHelpManual_Options.Text = "Help Manual";
        this.mnuHelpManual_Options.ImageIndex = 9;
        this.mnuHelpManual_Options.Click += new SmartItemClickEventHandler(this.HandleHelpItemClick);
        this.mnuHelpManual_Options.Tag = "Options";

        this.mnuHelpManual_ContactUs = new MenuItem();
        this.mnuHelpManual_ContactUs.Text = "Show Wizard";
        this.mnuHelpManual_ContactUs.Image = null;
        this.mnuHelpManual_ContactUs.Click += new SmartItemClickEventHandler(this.HandleHelpItemClick);
        this.mnuHelpManual_ContactUs.Tag = "Contact Us";

        this.mnuHelpManual_Wizard = new MenuItem();
        this.mnuHelpManual_Wizard.Text = "Licence";
        this.mnuHelpManual_Wizard.ImageIndex = 5;
        this.mnuHelpManual_Wizard.Click += new SmartItemClickEventHandler(this.HandleHelpItemClick);
        this.mnuHelpManual_Wizard.Tag = "Show Wizard";

        this.mnuHelpManual_UpdateDatabase = new MenuItem();
        this.mnuHelpManual_UpdateDatabase.Text = "Update Program/Database";
        this.mnuHelpManual_UpdateDatabase.ImageIndex = 11;
        this.mnuHelpManual_UpdateDatabase.Click += new SmartItemClickEventHandler(this.HandleHelpItemClick);
        this.mnuHelpManual_UpdateDatabase.Tag = "Update Program/Database";

        this.mnuHelpManual_Support_Log = new MenuItem();
        this.mnuHelpManual_Support_Log.Text = "Visit us online";
        this.mnuHelpManual_Support_Log.ImageIndex = 11;
        this.mnuHelpManual_Support_Log.Click += new SmartItemClickEventHandler(this.HandleHelpItemClick);
        this.mnuHelpManual_Support_Log.Tag = "Visit us online";

        this.mnuHelpManual_Support_Request = new MenuItem();
        this.mnuHelpManual_Support_Request.Text = "Visit the forum";
        this.mnuHelpManual_Support_Request.ImageIndex = 11;
        this.mnuHelpManual_Support_Request.Click += new SmartItemClickEventHandler(this.HandleHelpItemClick);
        this.mnuHelpManual_Support_Request.Tag = "Support Request (Email)";

        this.mnuHelpManual_Support_ForumBradaVikOnline = new MenuItem();
        this.mnuHelpManual_Support_ForumBradaVikOnline.Text = "Licence Information";
        this.mnuHelpManual_Support_ForumBradaVikOnline.ImageIndex = 9;
        this.mnuHelpManual_Support_ForumBradaVikOnline.Click += new SmartItemClickEventHandler(this.HandleHelpItemClick);
        this.mnuHelpManual_Support_ForumBradaVikOnline.Tag = "Visit the forum";

        this.mnuHelpManual.Items.Add(this.mnuHelpManual_Options);
        this.mnuHelpManual.Items.Add(new SeparatorMenuItem());
        this.mnuHelpManual.Items.Add(this.mnuHelpManual_ContactUs);
        this.mnuHelpManual.Items.Add(new SeparatorMenuItem());
        this.mnuHelpManual.Items.Add(this.mnuHelpManual_Wizard);
        this.mnuHelpManual.Items.Add(new SeparatorMenuItem());
        this.mnuHelpManual.Items.Add(this.mnuHelpManual_UpdateDatabase);
        this.mnuHelpManual.Items.Add(this.mnuHelpManual_Support_Log);
        this.mnuHelpManual.Items.Add(this.mnuHelpManual_Support_Request);
        this.mnuHelpManual.Items.Add(new SeparatorMenuItem());
        this.mnuHelpManual.Items.Add(this.mnuHelpManual_Support_ForumBradaVikOnline);
    }

    /// <summary>
    /// The Exit and "Release Bet" items both close the form through the normal closing path, so
    /// settings are saved in both cases. In every menu handler here, Tag.ToString() throws if an
    /// item has no Tag.
    /// </summary>
    protected void HandleExitItemClick(object sender, SmartItemClickEventArgs e)
    {
        MenuItem vc_MenuItem = (MenuItem)sender;
        switch (vc_MenuItem.Tag.ToString())
        {
            case "Exit":
                Close();
                break;

            case "Release Bet":
                Close();
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Prints the active view. In Details view it asks the grid for a report grid and, if one comes
    /// back, shows its print preview. In Chart view it asks the chart for its own preview. A
    /// failure restores the cursor, shows a warning and returns.
    /// </summary>
    protected void HandlePrintItemClick(object sender, SmartItemClickEventArgs e)
    {
        if (AppSettings.OutlookTab_ViewState == OutlookTabState.Details)
        {
            Xceed.Grid.GridControl vc_ReportGrid = null;

            try
            {
                Cursor = Cursors.WaitCursor;

                vc_ReportGrid = ctlDataGrid.Form_GetGridReport();

                // A null report grid means there is nothing to print, so no preview is shown.
                if (vc_ReportGrid != null)
                {
                    Print vc_PrintPreview = new Print();
                    vc_PrintPreview.PrintPreview(vc_ReportGrid, 100, true);
                    vc_PrintPreview = null;
                }
            }
            catch (Exception ex)
            {
                Cursor = Cursors.Default;
                DialogFunctions.ShowWarningForm(this, "Unhandled exception ..." + ex.Message, "Processing Print");
                return;
            }

            Cursor = Cursors.Default;
        }

        // The two view checks are separate ifs, but only one tab view state is active at a time,
        // so at most one preview opens.
        if (AppSettings.OutlookTab_ViewState == OutlookTabState.Chart)
        {
            Cursor = Cursors.WaitCursor;

            try
            {
                ctlChart.Form_Print_Preview();
            }
            catch (Exception ex)
            {
                Cursor = Cursors.Default;
                DialogFunctions.ShowWarningForm(this, "Unhandled exception ..." + ex.Message, "Processing Print");
                return;
            }

            Cursor = Cursors.Default;
        }
    }

    protected void HandleConfigItemClick(object sender, SmartItemClickEventArgs e)
    {
        MenuItem vc_MenuItem = (MenuItem)sender;
        switch (vc_MenuItem.Tag.ToString())
        {
            case "New":
                ctlShowConfiguration_Games();
                break;

            case "Edit":
                ctlShowConfiguration_Expenses();
                break;

            case "Delete":
                ctlShowConfiguration_Venues();
                break;

            default:
                break;
        }
    }

    protected void HandleToolsItemClick(object sender, SmartItemClickEventArgs e)
    {
        MenuItem vc_MenuItem = (MenuItem)sender;
        switch (vc_MenuItem.Tag.ToString())
        {
            case "Print Report":
                ctlShow_Settings();
                break;

            case "Save Report":
                break;

            case "Email Report":
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Only the Print Preview Tag acts here; it prints the bank roll report through
    /// ctlPrint_Report.
    /// </summary>
    protected void HandleReportItemClick(object sender, SmartItemClickEventArgs e)
    {
        MenuItem vc_MenuItem = (MenuItem)sender;
        switch (vc_MenuItem.Tag.ToString())
        {
            case "Print Preview":
                ctlPrint_Report(ReportType.BankRoll);
                break;

            default:
                break;
        }
    }

    protected void HandleViewItemClick(object sender, SmartItemClickEventArgs e)
    {
        MenuItem vc_MenuItem = (MenuItem)sender;
        switch (vc_MenuItem.Tag.ToString())
        {
            case "Refresh":
                break;

            case "Filter":
                break;

            default:
                break;
        }
    }

    protected void HandleHelpItemClick(object sender, SmartItemClickEventArgs e)
    {
        MenuItem vc_MenuItem = (MenuItem)sender;
        switch (vc_MenuItem.Tag.ToString())
        {
            case "Options":
                ShellFunctions.OpenHelpManual();
                break;

            case "Contact Us":
                ctlSmartMenuBar_Event_Help_Wizard();
                break;

            case "Show Wizard":
                ctlSmartMenuBar_Event_Help_Licence();
                break;

            case "Update Program/Database":
                ShellFunctions.OpenSomething(AppSettings.App_Help_Web_CasinoBankrollPro_Site);
                break;

            case "Visit us online":
                ShellFunctions.OpenSomething(AppSettings.App_Help_Web_BradaVikSoftware_Site);
                break;

            case "Support Request (Email)":
                ShellFunctions.OpenSomething(AppSettings.App_Help_Web_BradaVikSoftware_Forum);
                break;

            case "Visit the forum":
                ctlShow_LicenceInfo();
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Index 0 selects the grid and 1 the chart; any other index falls back to the grid. The view
    /// state changes only in BankRoll view, but ShowActiveView runs in every case.
    /// </summary>
    protected void OnOutlookTabButtonClick(int vi_Selected_Item)
    {
        if (AppSettings.OutlookBar_ViewState == OutlookViewState.BankRoll)
        {
            // Set OutlookTab ViewState
            switch (vi_Selected_Item)
            {
                case 0:
                    AppSettings.OutlookTab_ViewState = OutlookTabState.Details;
                    break;

                case 1:
                    AppSettings.OutlookTab_ViewState = OutlookTabState.Chart;
                    break;

                default:
                    AppSettings.OutlookTab_ViewState = OutlookTabState.Details;
                    break;
            }
        }
        ShowActiveView();
    }

    protected void OnStatusBarUpdate(string vs_Text)
    {
        // Status text raised by the outlook bar replaces the current status message.
        ctlLabel3_Text_Update(vs_Text);
    }

    protected void OnOutlookBarItemClick()
    {
        // Marks the chart dirty, as ctlOutlookBar_Refresh_All also does, before the lighter
        // refresh redisplays the clicked item.
        this.ctlChart.Form_Dirty = true;
        ctlOutlookBar_Refresh();
    }

    protected void OnOutlookBarDeleteClick()
    {
        MessageBox.Show(this, "Delete");
    }

    /// <summary>
    /// Chooses the new-entry action from the current tree context. A bank roll group opens the bank
    /// roll entry form and refreshes only if it was saved. The four transaction contexts open their
    /// new-transaction dialogs, and the four game contexts open the new game record editor. Other
    /// contexts do nothing.
    /// </summary>
    protected void OnOutlookBarNewClick()
    {
        TreeView_ViewState or_CurrentView;
        or_CurrentView = AppSettings.OutlookBar_TreeView_BankRollCtx;

        if (or_CurrentView == TreeView_ViewState.BankRoll_Group)
        {
            BankRollEntryForm vc_Form = new BankRollEntryForm();
            vc_Form.EditEntry();
            // Only a saved bank roll updates the status text, flags the statistics and refreshes;
            // closing the form without saving changes nothing.
            if (vc_Form.IsSaved())
            {
                ctlLabel3_Text_Update("Added a bank roll to the database.");
                zp_RefreshStats = true;
                ctlOutlookBar_Refresh();
            }
            return;
        }

        if (or_CurrentView == TreeView_ViewState.Transaction_Game)
        {
            ctlSmartMenuBar_Event_Edit_GameTransaction_Method_New();
            return;
        }

        if (or_CurrentView == TreeView_ViewState.Transaction_Deposit)
        {
            ctlSmartMenuBar_Event_Edit_Deposit_Method_New();
            return;
        }

        if (or_CurrentView == TreeView_ViewState.Transaction_Withdraw)
        {
            ctlSmartMenuBar_Event_Edit_Withdrawal_Method_New();
            return;
        }

        if (or_CurrentView == TreeView_ViewState.Transaction_Expense)
        {
            ctlSmartMenuBar_Event_Edit_Expense_Method_New();
            return;
        }

        if (or_CurrentView == TreeView_ViewState.UserGame_Ring)
        {
            ctlSmartMenuBar_Event_Edit_Record_Method_New();
            return;
        }

        if (or_CurrentView == TreeView_ViewState.UserGame_Tournament)
        {
            ctlSmartMenuBar_Event_Edit_Record_Method_New();
            return;
        }

        if (or_CurrentView == TreeView_ViewState.UserGame_Table)
        {
            ctlSmartMenuBar_Event_Edit_Record_Method_New();
            return;
        }

        if (or_CurrentView == TreeView_ViewState.UserGame_SitNGo)
        {
            ctlSmartMenuBar_Event_Edit_Record_Method_New();
        }
    }

    protected void OnOutlookBarEditClick()
    {
        MessageBox.Show(this, "Edit");
    }

    protected void OnOutlookBarGroupChanged()
    {
        ctlOutlookBar_Refresh_All();
    }

    /// <summary>
    /// Errors are shown and also written to the debug log under "ShowForm".
    /// </summary>
    private void ctlPrint_Report(ReportType vi_ReportType)
    {
        try
        {
            ReportPrinter vc_Printer = new ReportPrinter();
            vc_Printer.PrintReport(vi_ReportType);
            vc_Printer = null;
        }
        catch (Exception ex)
        {
            MessageBox.Show("Error displaying form ..." + ex.Message + ".");
            Debug("ShowForm : " + ex.Message);
        }
    }

    /// <summary>
    /// Shows the data entry form. Unless it throws, the statistics are flagged and the view
    /// refreshed, whatever the user did in the form.
    /// </summary>
    private void ctlShow_DataEntry()
    {
        try
        {
            MainForm vc_Form = new MainForm();
            vc_Form.ShowEntryForm();
            vc_Form = null;
        }
        catch (Exception ex)
        {
            MessageBox.Show("Error displaying form ..." + ex.Message + ".");
            Debug("ShowForm : " + ex.Message);
            return;
        }

        zp_RefreshStats = true;
        ctlOutlookBar_Refresh();
    }

    /// <summary>
    /// Chooses which game editor to open. If the current tree context is one of the four game
    /// views, that view is used directly. Otherwise the last game type used decides, and any
    /// unrecognised type falls back to Ring. Each editor is shown with 0 in place of a record id,
    /// and unless the user cancels, its result message goes to the status bar, followed by a
    /// refresh.
    /// </summary>
    private void ctlSmartMenuBar_Event_Edit_Record_Method_New()
    {
        bool lb_Cancelled = false;
        string ls_Message = string.Empty;

        try
        {
            TreeView_ViewState or_CurrentView = AppSettings.OutlookBar_TreeView_BankRollCtx;

            // Example: with the tree on Transaction_Deposit and Last_GameType Table, the context
            // becomes UserGame_Table and GameEditorForm opens.
            if (or_CurrentView != TreeView_ViewState.UserGame_Ring && or_CurrentView != TreeView_ViewState.UserGame_Tournament && or_CurrentView != TreeView_ViewState.UserGame_Table && or_CurrentView != TreeView_ViewState.UserGame_SitNGo)
            {
                if (AppSettings.Last_GameType == GameType.Ring)
                {
                    or_CurrentView = TreeView_ViewState.UserGame_Ring;
                }
                else if (AppSettings.Last_GameType == GameType.Tournament)
                {
                    or_CurrentView = TreeView_ViewState.UserGame_Tournament;
                }
                else if (AppSettings.Last_GameType == GameType.Table)
                {
                    or_CurrentView = TreeView_ViewState.UserGame_Table;
                }
                else if (AppSettings.Last_GameType == GameType.SitAndGo)
                {
                    or_CurrentView = TreeView_ViewState.UserGame_SitNGo;
                }
                else
                {
                    or_CurrentView = TreeView_ViewState.UserGame_Ring;
                }
            }

            if (or_CurrentView == TreeView_ViewState.UserGame_Ring)
            {
                CashGameRecord vc_Form = new CashGameRecord();
                vc_Form.ShowEditor(0);
                lb_Cancelled = vc_Form.IsCancelled();
                ls_Message = vc_Form.GetResultMessage();
                vc_Form = null;
            }

            if (or_CurrentView == TreeView_ViewState.UserGame_Tournament)
            {
                UserGameForm2 vc_Form = new UserGameForm2();
                vc_Form.ShowEditor(0);
                lb_Cancelled = vc_Form.IsCancelled();
                ls_Message = vc_Form.GetResultMessage();
                vc_Form = null;
            }

            if (or_CurrentView == TreeView_ViewState.UserGame_Table)
            {
                GameEditorForm vc_Form = new GameEditorForm();
                vc_Form.ShowEditor(0);
                // GameEditorForm reports cancellation through WasCancelled; the other three
                // editors use IsCancelled.
                lb_Cancelled = vc_Form.WasCancelled();
                ls_Message = vc_Form.GetResultMessage();
                vc_Form = null;
            }

            if (or_CurrentView == TreeView_ViewState.UserGame_SitNGo)
            {
                UserGameForm vc_Form = new UserGameForm();
                vc_Form.ShowEditor(0);
                lb_Cancelled = vc_Form.IsCancelled();
                ls_Message = vc_Form.GetResultMessage();
                vc_Form = null;
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show("Error displaying form ..." + ex.Message + ".");
            Debug("Method_New : " + ex.Message);
            // An exception here skips the status update and the refresh.
            return;
        }

        if (!lb_Cancelled)
        {
            ctlLabel3_Text_Update(ls_Message);
            zp_RefreshStats = true;
            ctlOutlookBar_Refresh();
        }
    }

    /// <summary>
    /// Reads the game by id and opens the editor that matches its type, starting on the requested
    /// tab. An id of 0 or below opens nothing, but lb_Cancelled then stays false, so that case
    /// still writes an empty status message and refreshes.
    /// </summary>
    private void ctlSmartMenuBar_Event_Edit_Record_Method_Edit(int vi_UserGameCtx, int vi_TabIndex)
    {
        bool lb_Cancelled = false;
        string ls_Message = string.Empty;

        try
        {
            if (vi_UserGameCtx > 0)
            {
                UserGame vc_Record = UserGameServices.Read(vi_UserGameCtx);

                if (vc_Record.Type == GameType.Ring)
                {
                    CashGameRecord vc_Form = new CashGameRecord();
                    // The start tab is set before ShowEditor, so the editor opens on it. The grid
                    // passes 0 and the search results pass 1.
                    vc_Form.SetStartTab(vi_TabIndex);
                    vc_Form.ShowEditor(vc_Record.Id);
                    lb_Cancelled = vc_Form.IsCancelled();
                    ls_Message = vc_Form.GetResultMessage();
                    vc_Form = null;
                }

                if (vc_Record.Type == GameType.Tournament)
                {
                    UserGameForm2 vc_Form = new UserGameForm2();
                    vc_Form.SetStartTab(vi_TabIndex);
                    vc_Form.ShowEditor(vc_Record.Id);
                    lb_Cancelled = vc_Form.IsCancelled();
                    ls_Message = vc_Form.GetResultMessage();
                    vc_Form = null;
                }

                if (vc_Record.Type == GameType.Table)
                {
                    GameEditorForm vc_Form = new GameEditorForm();
                    vc_Form.SetStartTabIndex(vi_TabIndex);
                    vc_Form.ShowEditor(vc_Record.Id);
                    lb_Cancelled = vc_Form.WasCancelled();
                    ls_Message = vc_Form.GetResultMessage();
                    vc_Form = null;
                }

                if (vc_Record.Type == GameType.SitAndGo)
                {
                    UserGameForm vc_Form = new UserGameForm();
                    vc_Form.SetStartTab(vi_TabIndex);
                    vc_Form.ShowEditor(vc_Record.Id);
                    lb_Cancelled = vc_Form.IsCancelled();
                    ls_Message = vc_Form.GetResultMessage();
                    vc_Form = null;
                }
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show("Error displaying form ..." + ex.Message + ".");
            Debug("Method_Edit : " + ex.Message);
            return;
        }

        if (!lb_Cancelled)
        {
            ctlLabel3_Text_Update(ls_Message);
            zp_RefreshStats = true;
            ctlOutlookBar_Refresh();
        }
    }

    /// <summary>
    /// Deletes the current game after a Yes in the confirmation. No, Cancel or closing the prompt
    /// returns with nothing changed, and the finally block still resets the cursor. After the
    /// delete, the current game id becomes -1, which the &gt; 0 checks in this form treat as no
    /// selection.
    /// </summary>
    private void ctlSmartMenuBar_Event_Edit_Record_Method_Delete()
    {
        bool lb_MessageRequired = false;
        string ls_Message = string.Empty;

        try
        {
            if (AppSettings.App_UserGameCtx > 0)
            {
                UserGame vc_Record = UserGameServices.Read(AppSettings.App_UserGameCtx);

                DialogResult vc_Response;
                vc_Response = DialogFunctions.ShowYesNoCancelMsg(this, "Are you sure you want to remove the record for " + vc_Record.Name + "?");

                if (vc_Response != DialogResult.Yes)
                {
                    return;
                }

                Cursor = Cursors.WaitCursor;

                UserGameServices.Delete(vc_Record);

                ls_Message = "Removed the record for " + vc_Record.Name + ".";
                AppSettings.App_UserGameCtx = -1;

                // Only a completed delete sets this flag, so the status text and refresh are
                // skipped when nothing was removed.
                lb_MessageRequired = true;
            }
        }
        catch (Exception ex)
        {
            Cursor = Cursors.Default;
            MessageBox.Show("Error deleting record from database ..." + ex.Message);
            Debug("Method_Delete : " + ex.Message);
            return;
        }
        finally
        {
            Cursor = Cursors.Default;
        }

        if (lb_MessageRequired)
        {
            ctlLabel3_Text_Update(ls_Message);
            zp_RefreshStats = true;
            ctlOutlookBar_Refresh();
        }
    }

    /// <summary>
    /// All four transaction deletes follow this pattern. With a current transaction id above 0, the
    /// method reads the transaction, asks for confirmation showing its amount or name, deletes it,
    /// resets the id to -1 and reports. Any answer other than Yes returns before the refresh, but
    /// the finally block still sets zp_RefreshStats, so the next refresh reads statistics again.
    /// With no current transaction, the method only refreshes.
    /// </summary>
    private void ctlSmartMenuBar_Event_Edit_Withdrawal_Method_Delete()
    {
        if (AppSettings.App_TransactionCtx > 0)
        {
            try
            {
                Cursor = Cursors.WaitCursor;

                Transaction vc_Record = TransactionServices.Read(AppSettings.App_TransactionCtx);

                DialogResult vc_Response;
                // The amount is formatted with GetDoubleString and shown after a dollar sign.
                vc_Response = DialogFunctions.ShowYesNoCancelMsg(this, "Are you sure you want to remove the withdrawal for $" + StringFunctions.GetDoubleString(vc_Record.WithdrawAmount) + "?");

                if (vc_Response != DialogResult.Yes)
                {
                    Cursor = Cursors.Default;
                    return;
                }

                TransactionServices.Delete(vc_Record);

                // Reset after Deletion
                AppSettings.App_TransactionCtx = -1;

                ctlLabel3_Text_Update("Removed a withdrawal from the database.");
            }
            catch (Exception ex)
            {
                Debug("Withdrawal_Delete : " + ex.Message);
                Cursor = Cursors.Default;
                DialogFunctions.ShowWarningMsg(this, "Error removing transaction from database ..." + ex.Message);
            }
            finally
            {
                Cursor = Cursors.Default;
                zp_RefreshStats = true;
            }
        }
        // Runs after a completed delete, after a failed delete, and when no transaction was
        // selected.
        ctlOutlookBar_Refresh();
    }

    /// <summary>
    /// Opens the withdrawal dialog on the given tab for an existing transaction. The refresh
    /// follows only when the dialog reports WasConfirmed, which is a positive check, unlike the
    /// IsCancelled checks used by the other editors.
    /// </summary>
    private void ctlSmartMenuBar_Event_Edit_Withdrawal_Method_Edit(int vi_TransactionCtx, int vi_TabIndex)
    {
        bool lb_Confirmed = false;
        string ls_Message = string.Empty;

        try
        {
            WithdrawalDialog vc_Form = new WithdrawalDialog();
            vc_Form.SetInitialTab(vi_TabIndex);
            vc_Form.ShowEdit(vi_TransactionCtx);
            lb_Confirmed = vc_Form.WasConfirmed();
            ls_Message = vc_Form.GetResultMessage();
            vc_Form = null;
        }
        catch (Exception ex)
        {
            MessageBox.Show("Error displaying form ..." + ex.Message + ".");
            Debug("Transaction_Edit : " + ex.Message);
            return;
        }

        if (lb_Confirmed)
        {
            ctlLabel3_Text_Update(ls_Message);
            zp_RefreshStats = true;
            ctlOutlookBar_Refresh();
        }
    }

    private void ctlSmartMenuBar_Event_Edit_Withdrawal_Method_New()
    {
        bool lb_Confirmed = false;
        string ls_Message = string.Empty;

        try
        {
            WithdrawalDialog vc_Form = new WithdrawalDialog();
            // A new withdrawal refreshes only when the dialog reports confirmation.
            vc_Form.ShowNew();
            lb_Confirmed = vc_Form.WasConfirmed();
            ls_Message = vc_Form.GetResultMessage();
            vc_Form = null;
        }
        catch (Exception ex)
        {
            MessageBox.Show("Error displaying form ..." + ex.Message + ".");
            Debug("Withdrawal_New : " + ex.Message);
            return;
        }

        if (lb_Confirmed)
        {
            ctlLabel3_Text_Update(ls_Message);
            zp_RefreshStats = true;
            ctlOutlookBar_Refresh();
        }
    }

    private void ctlShow_LicenceInfo()
    {
        LicenceInfoForm vc_Form = new LicenceInfoForm();
        vc_Form.ShowLicenceDialog();
        vc_Form = null;
    }

    /// <summary>
    /// Registers OnOutlookBarMenuSelect as the wizard's action handler before showing it, so wizard
    /// actions run this form's configuration and editor helpers.
    /// </summary>
    private void ctlSmartMenuBar_Event_Help_Wizard()
    {
        StartupWizardForm vc_Form = new StartupWizardForm();
        vc_Form.AddActionHandler(new CallbackHandler(this.OnOutlookBarMenuSelect));
        vc_Form.ShowWizard();
        vc_Form = null;
    }

    /// <summary>
    /// After an accepted settings dialog, the statistics strip is resized for its possibly changed
    /// visibility, the grid font style is applied again, and the view is refreshed with statistics
    /// read again.
    /// </summary>
    private void ctlShow_Settings()
    {
        bool lb_Updated = false;

        try
        {
            SettingsForm vc_Form = new SettingsForm();
            vc_Form.ShowSettings();
            if (!vc_Form.IsCancelled())
            {
                lb_Updated = true;
            }
            vc_Form = null;
        }
        catch (Exception ex)
        {
            MessageBox.Show("Error displaying form ..." + ex.Message + ".");
            Debug("Settings : " + ex.Message);
            return;
        }

        if (lb_Updated)
        {
            zp_RefreshStats = true;
            // Must run before the refresh so the top panel height matches whether statistics are
            // enabled.
            ctlMyStats_Setup();
            this.ctlDataGrid.Form_Update_FontStyle();
            ctlOutlookBar_Refresh();
        }
    }

    /// <summary>
    /// Refreshes only when the configuration form does not report IsClosing after it returns. The
    /// venues and expenses versions below differ only in their ConfigurationType.
    /// </summary>
    private void ctlShowConfiguration_Games()
    {
        bool lb_Updated = false;

        try
        {
            ConfigurationForm vc_Form = new ConfigurationForm();
            vc_Form.ShowConfiguration(ConfigurationType.Game);
            if (!vc_Form.IsClosing())
            {
                lb_Updated = true;
            }
            vc_Form = null;
        }
        catch (Exception ex)
        {
            MessageBox.Show("Error displaying form ..." + ex.Message + ".");
            Debug("Configuration_Games : " + ex.Message);
            return;
        }

        if (lb_Updated)
        {
            ctlOutlookBar_Refresh();
        }
    }

    private void ctlShowConfiguration_Venues()
    {
        bool lb_Updated = false;

        try
        {
            ConfigurationForm vc_Form = new ConfigurationForm();
            vc_Form.ShowConfiguration(ConfigurationType.Venue);
            if (!vc_Form.IsClosing())
            {
                lb_Updated = true;
            }
            vc_Form = null;
        }
        catch (Exception ex)
        {
            MessageBox.Show("Error displaying form ..." + ex.Message + ".");
            Debug("Configuration_Venues : " + ex.Message);
            return;
        }

        if (lb_Updated)
        {
            ctlOutlookBar_Refresh();
        }
    }

    private void ctlShowConfiguration_Expenses()
    {
        bool lb_Updated = false;

        try
        {
            ConfigurationForm vc_Form = new ConfigurationForm();
            vc_Form.ShowConfiguration(ConfigurationType.Expense);
            if (!vc_Form.IsClosing())
            {
                lb_Updated = true;
            }
            vc_Form = null;
        }
        catch (Exception ex)
        {
            MessageBox.Show("Error displaying form ..." + ex.Message + ".");
            Debug("Configuration_Expenses : " + ex.Message);
            return;
        }

        if (lb_Updated)
        {
            ctlOutlookBar_Refresh();
        }
    }

    /// <summary>
    /// After the licence dialog, the application ends if the licence type is then Null. Any other
    /// type keeps the form open.
    /// </summary>
    private void ctlSmartMenuBar_Event_Help_Licence()
    {
        try
        {
            LicenceDialog vc_Form = new LicenceDialog();
            vc_Form.ShowLicenceDialog();
            vc_Form = null;
        }
        catch (Exception ex)
        {
            MessageBox.Show("Error displaying form ..." + ex.Message + ".");
            Debug("Licence : " + ex.Message);
            return;
        }

        if (AppDatabaseOptions.LicenceType == LicenceKey.LicenceTypes.Null)
        {
            Close();
            Application.Exit();
        }
    }

    /// <summary>
    /// Switches the tree context to Search_Results and refreshes only when the dialog was not
    /// cancelled and the stored search text is not empty. The text returned by GetSearchText
    /// becomes the status message.
    /// </summary>
    private void ctlShow_Search()
    {
        bool lb_Cancelled = false;
        string ls_Message = string.Empty;

        try
        {
            SearchDialog vc_Form = new SearchDialog();
            vc_Form.ShowSearchDialog();
            lb_Cancelled = vc_Form.IsCancelled();
            ls_Message = vc_Form.GetSearchText();
            vc_Form = null;
        }
        catch (Exception ex)
        {
            MessageBox.Show("Error displaying form ..." + ex.Message + ".");
            Debug("Search : " + ex.Message);
            return;
        }

        if (!lb_Cancelled && AppSettings.App_Search_Text.Length > 0)
        {
            ctlLabel3_Text_Update(ls_Message);
            // Setting the context before the refresh makes the tab strip show a single "Search
            // Results" button.
            AppSettings.OutlookBar_TreeView_BankRollCtx = TreeView_ViewState.Search_Results;
            ctlOutlookBar_Refresh();
        }
    }

    /// <summary>
    /// Copies the toolbar filter into AppSettings: the venue id from the combo box, and each date
    /// only when its picker is checked, with DateTime.MinValue for an unchecked one.
    /// Check_Search_Enabled runs only after all three values are written, and then the statistics
    /// and view are refreshed.
    /// </summary>
    private void ctlApply_Filter()
    {
        try
        {
            // If SelectedValue is null or not a boxed int, the cast throws and the catch sets the
            // venue id to 0. A negative id leaves the previous venue id unchanged.
            int vi_VenueId = (int)this.ctlComboBoxSelectVenue.SelectedValue;
            if (vi_VenueId >= 0)
            {
                AppSettings.App_Search_VenueId = vi_VenueId;
            }
        }
        catch
        {
            AppSettings.App_Search_VenueId = 0;
        }

        if (!this.ctlDateTimePickerFrom.Checked)
        {
            AppSettings.App_Search_DateFrom = DateTime.MinValue;
        }
        else
        {
            AppSettings.App_Search_DateFrom = mitaVio.DatePickerFunctions.GetDate(this.ctlDateTimePickerFrom);
        }

        if (!this.ctlDateTimePickerTo.Checked)
        {
            AppSettings.App_Search_DateTo = DateTime.MinValue;
        }
        else
        {
            AppSettings.App_Search_DateTo = mitaVio.DatePickerFunctions.GetDate(this.ctlDateTimePickerTo);
        }

        AppSettings.Check_Search_Enabled();

        zp_RefreshStats = true;
        ctlOutlookBar_Refresh();
    }

    /// <summary>
    /// Resets the controls and the stored filter to the same cleared state: first venue entry, id
    /// 0, both pickers unchecked and both dates DateTime.MinValue.
    /// </summary>
    private void ctlClear_Filter()
    {
        this.ctlComboBoxSelectVenue.SelectedIndex = 0;
        AppSettings.App_Search_VenueId = 0;
        this.ctlDateTimePickerTo.Checked = false;
        this.ctlDateTimePickerFrom.Checked = false;
        AppSettings.App_Search_DateFrom = DateTime.MinValue;
        AppSettings.App_Search_DateTo = DateTime.MinValue;
        AppSettings.Check_Search_Enabled();

        zp_RefreshStats = true;
        ctlOutlookBar_Refresh();
    }

    /// <summary>
    /// Deposits are edited in TransactionForm, starting on the given tab; the view refreshes unless
    /// the form was cancelled.
    /// </summary>
    private void ctlSmartMenuBar_Event_Edit_Deposit_Method_Edit(int vi_TransactionCtx, int vi_TabIndex)
    {
        bool lb_Cancelled = false;
        string ls_Message = string.Empty;

        try
        {
            TransactionForm vc_Form = new TransactionForm();
            vc_Form.SetStartTab(vi_TabIndex);
            vc_Form.ShowEdit(vi_TransactionCtx);
            lb_Cancelled = vc_Form.IsCancelled();
            ls_Message = vc_Form.GetResultMessage();
            vc_Form = null;
        }
        catch (Exception ex)
        {
            MessageBox.Show("Error displaying form ..." + ex.Message + ".");
            Debug("Transaction_Edit : " + ex.Message);
            return;
        }

        if (!lb_Cancelled)
        {
            ctlLabel3_Text_Update(ls_Message);
            zp_RefreshStats = true;
            ctlOutlookBar_Refresh();
        }
    }

    private void ctlSmartMenuBar_Event_Edit_Deposit_Method_Delete()
    {
        if (AppSettings.App_TransactionCtx > 0)
        {
            try
            {
                Cursor = Cursors.WaitCursor;

                Transaction vc_Record = TransactionServices.Read(AppSettings.App_TransactionCtx);

                DialogResult vc_Response;
                vc_Response = DialogFunctions.ShowYesNoCancelMsg(this, "Are you sure you want to remove the deposit for $" + StringFunctions.GetDoubleString(vc_Record.DepositAmount) + "?");

                if (vc_Response != DialogResult.Yes)
                {
                    Cursor = Cursors.Default;
                    return;
                }

                TransactionServices.Delete(vc_Record);

                // Reset after Deletion
                AppSettings.App_TransactionCtx = -1;

                ctlLabel3_Text_Update("Removed a deposit from the database.");
            }
            catch (Exception ex)
            {
                Debug("Deposit_Delete : " + ex.Message);
                Cursor = Cursors.Default;
                DialogFunctions.ShowWarningMsg(this, "Error removing transaction from database ..." + ex.Message);
            }
            finally
            {
                Cursor = Cursors.Default;
                zp_RefreshStats = true;
            }
        }
        ctlOutlookBar_Refresh();
    }

    /// <summary>
    /// A new deposit refreshes only if it was not cancelled and AppSettings.App_TransactionCtx is
    /// above 0 afterwards; the other new-transaction methods check cancellation alone.
    /// </summary>
    private void ctlSmartMenuBar_Event_Edit_Deposit_Method_New()
    {
        bool lb_Cancelled = false;
        string ls_Message = string.Empty;

        try
        {
            TransactionForm vc_Form = new TransactionForm();
            vc_Form.ShowNew();
            lb_Cancelled = vc_Form.IsCancelled();
            ls_Message = vc_Form.GetResultMessage();
            vc_Form = null;
        }
        catch (Exception ex)
        {
            MessageBox.Show("Error displaying form ..." + ex.Message + ".");
            Debug("Deposit_New : " + ex.Message);
            return;
        }

        if (!lb_Cancelled && AppSettings.App_TransactionCtx > 0)
        {
            ctlLabel3_Text_Update(ls_Message);
            zp_RefreshStats = true;
            ctlOutlookBar_Refresh();
        }
    }

    private void ctlSmartMenuBar_Event_Edit_GameTransaction_Method_Delete()
    {
        if (AppSettings.App_TransactionCtx > 0)
        {
            try
            {
                Cursor = Cursors.WaitCursor;

                Transaction vc_Record = TransactionServices.Read(AppSettings.App_TransactionCtx);

                DialogResult vc_Response;
                // The confirmation for a game payment names the linked game instead of showing an
                // amount.
                vc_Response = DialogFunctions.ShowYesNoCancelMsg(this, "Are you sure you want to remove the payment of " + vc_Record.UserGame.Name + "?");

                if (vc_Response != DialogResult.Yes)
                {
                    Cursor = Cursors.Default;
                    return;
                }

                TransactionServices.Delete(vc_Record);

                // Reset after Deletion
                AppSettings.App_TransactionCtx = -1;

                ctlLabel3_Text_Update("Removed a payment from the database.");
            }
            catch (Exception ex)
            {
                Debug("GameTransaction_Delete : " + ex.Message);
                Cursor = Cursors.Default;
                DialogFunctions.ShowWarningMsg(this, "Error removing transaction from database ..." + ex.Message);
            }
            finally
            {
                Cursor = Cursors.Default;
                zp_RefreshStats = true;
            }
        }
        ctlOutlookBar_Refresh();
    }

    private void ctlSmartMenuBar_Event_Edit_Expense_Method_Delete()
    {
        if (AppSettings.App_TransactionCtx > 0)
        {
            try
            {
                Cursor = Cursors.WaitCursor;

                Transaction vc_Record = TransactionServices.Read(AppSettings.App_TransactionCtx);

                DialogResult vc_Response;
                // The confirmation for an expense names the expense and shows its amount.
                vc_Response = DialogFunctions.ShowYesNoCancelMsg(this, "Are you sure you want to remove the expense for " + vc_Record.Expense.Name + " of $" + StringFunctions.GetDoubleString(vc_Record.ExpenseAmount) + "?");

                if (vc_Response != DialogResult.Yes)
                {
                    Cursor = Cursors.Default;
                    return;
                }

                TransactionServices.Delete(vc_Record);

                // Reset after Deletion
                AppSettings.App_TransactionCtx = -1;

                ctlLabel3_Text_Update("Removed a expense from the database.");
            }
            catch (Exception ex)
            {
                Debug("Expense_Delete : " + ex.Message);
                Cursor = Cursors.Default;
                DialogFunctions.ShowWarningMsg(this, "Error removing transaction from database ..." + ex.Message);
            }
            finally
            {
                Cursor = Cursors.Default;
                zp_RefreshStats = true;
            }
        }
        ctlOutlookBar_Refresh();
    }

    /// <summary>
    /// ExpenseEntryForm uses SetSelectedTab and GetStatusMessage where the other editors use
    /// SetStartTab and GetResultMessage.
    /// </summary>
    private void ctlSmartMenuBar_Event_Edit_Expense_Method_Edit(int vi_TransactionCtx, int vi_TabIndex)
    {
        bool lb_Cancelled = false;
        string ls_Message = string.Empty;

        try
        {
            ExpenseEntryForm vc_Form = new ExpenseEntryForm();
            vc_Form.SetSelectedTab(vi_TabIndex);
            vc_Form.ShowForEditExpense(vi_TransactionCtx);
            lb_Cancelled = vc_Form.IsCancelled();
            ls_Message = vc_Form.GetStatusMessage();
            vc_Form = null;
        }
        catch (Exception ex)
        {
            MessageBox.Show("Error displaying form ..." + ex.Message + ".");
            Debug("Expense_Edit : " + ex.Message);
            return;
        }

        if (!lb_Cancelled)
        {
            ctlLabel3_Text_Update(ls_Message);
            zp_RefreshStats = true;
            ctlOutlookBar_Refresh();
        }
    }

    private void ctlSmartMenuBar_Event_Edit_Expense_Method_New()
    {
        bool lb_Cancelled = false;
        string ls_Message = string.Empty;

        try
        {
            ExpenseEntryForm vc_Form = new ExpenseEntryForm();
            vc_Form.ShowForNewExpense();
            lb_Cancelled = vc_Form.IsCancelled();
            ls_Message = vc_Form.GetStatusMessage();
            vc_Form = null;
        }
        catch (Exception ex)
        {
            MessageBox.Show("Error displaying form ..." + ex.Message + ".");
            Debug("Expense_New : " + ex.Message);
            return;
        }

        if (!lb_Cancelled)
        {
            ctlLabel3_Text_Update(ls_Message);
            zp_RefreshStats = true;
            ctlOutlookBar_Refresh();
        }
    }

    /// <summary>
    /// Reads the transaction and opens the editor for its game's type, passing both the game id and
    /// the transaction id: Ring uses TypeOneGameEditor, Tournament TypeFourGameEditor, SitAndGo
    /// UserGameTransactionForm and Table TypeThreeGameEditor. A transaction with no game opens
    /// nothing but still refreshes with an empty message. An id of 0 or below does nothing at all.
    /// </summary>
    private void ctlSmartMenuBar_Event_Edit_GameTransaction_Method_Edit(int vi_TransactionCtx, int vi_TabIndex)
    {
        bool lb_Cancelled = false;
        string ls_Message = string.Empty;

        if (vi_TransactionCtx > 0)
        {
            try
            {
                Transaction vc_Record = TransactionServices.Read(vi_TransactionCtx);

                if (vc_Record.UserGame != null)
                {
                    if (vc_Record.UserGame.Type == GameType.Ring)
                    {
                        TypeOneGameEditor vc_Form = new TypeOneGameEditor();
                        vc_Form.SetStartTab(vi_TabIndex);
                        vc_Form.ShowEditor(vc_Record.UserGame.Id, vc_Record.Id);
                        lb_Cancelled = vc_Form.IsCancelled();
                        ls_Message = vc_Form.GetResultMessage();
                        vc_Form = null;
                    }

                    if (vc_Record.UserGame.Type == GameType.Tournament)
                    {
                        TypeFourGameEditor vc_Form = new TypeFourGameEditor();
                        vc_Form.SetStartTab(vi_TabIndex);
                        vc_Form.ShowEditor(vc_Record.UserGame.Id, vc_Record.Id);
                        lb_Cancelled = vc_Form.IsCancelled();
                        ls_Message = vc_Form.GetResultMessage();
                        vc_Form = null;
                    }

                    if (vc_Record.UserGame.Type == GameType.SitAndGo)
                    {
                        UserGameTransactionForm vc_Form = new UserGameTransactionForm();
                        vc_Form.SetStartTab(vi_TabIndex);
                        vc_Form.ShowEditor(vc_Record.UserGame.Id, vc_Record.Id);
                        lb_Cancelled = vc_Form.IsCancelled();
                        ls_Message = vc_Form.GetResultMessage();
                        vc_Form = null;
                    }

                    if (vc_Record.UserGame.Type == GameType.Table)
                    {
                        TypeThreeGameEditor vc_Form = new TypeThreeGameEditor();
                        vc_Form.SetStartTab(vi_TabIndex);
                        vc_Form.ShowEditor(vc_Record.UserGame.Id, vc_Record.Id);
                        lb_Cancelled = vc_Form.IsCancelled();
                        ls_Message = vc_Form.GetResultMessage();
                        vc_Form = null;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error displaying form ..." + ex.Message + ".");
                Debug("GameTransaction_Edit : " + ex.Message);
                return;
            }

            if (!lb_Cancelled)
            {
                ctlLabel3_Text_Update(ls_Message);
                zp_RefreshStats = true;
                ctlOutlookBar_Refresh();
            }
        }
    }

    /// <summary>
    /// Needs a current game id above 0; otherwise it asks the user to select a game and writes "No
    /// game selected." to the status bar. With a game, it opens the same type-specific editor as
    /// the edit path, passing 0 as the transaction id. A null read skips the editors but still
    /// refreshes.
    /// </summary>
    private void ctlSmartMenuBar_Event_Edit_GameTransaction_Method_New()
    {
        bool lb_Cancelled = false;
        string ls_Message = string.Empty;

        if (AppSettings.App_UserGameCtx > 0)
        {
            try
            {
                UserGame vc_Record = UserGameServices.Read(AppSettings.App_UserGameCtx);

                if (vc_Record != null)
                {
                    if (vc_Record.Type == GameType.Ring)
                    {
                        TypeOneGameEditor vc_Form = new TypeOneGameEditor();
                        vc_Form.ShowEditor(vc_Record.Id, 0);
                        lb_Cancelled = vc_Form.IsCancelled();
                        ls_Message = vc_Form.GetResultMessage();
                        vc_Form = null;
                    }

                    if (vc_Record.Type == GameType.Tournament)
                    {
                        TypeFourGameEditor vc_Form = new TypeFourGameEditor();
                        vc_Form.ShowEditor(vc_Record.Id, 0);
                        lb_Cancelled = vc_Form.IsCancelled();
                        ls_Message = vc_Form.GetResultMessage();
                        vc_Form = null;
                    }

                    if (vc_Record.Type == GameType.SitAndGo)
                    {
                        UserGameTransactionForm vc_Form = new UserGameTransactionForm();
                        vc_Form.ShowEditor(vc_Record.Id, 0);
                        lb_Cancelled = vc_Form.IsCancelled();
                        ls_Message = vc_Form.GetResultMessage();
                        vc_Form = null;
                    }

                    if (vc_Record.Type == GameType.Table)
                    {
                        TypeThreeGameEditor vc_Form = new TypeThreeGameEditor();
                        vc_Form.ShowEditor(vc_Record.Id, 0);
                        lb_Cancelled = vc_Form.IsCancelled();
                        ls_Message = vc_Form.GetResultMessage();
                        vc_Form = null;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error displaying form ..." + ex.Message + ".");
                Debug("GameTransaction_New : " + ex.Message);
                return;
            }

            if (!lb_Cancelled)
            {
                ctlLabel3_Text_Update(ls_Message);
                zp_RefreshStats = true;
                ctlOutlookBar_Refresh();
                return;
            }
        }
        else
        {
            DialogFunctions.ShowInfoMsg(this, "Please select a game first.");
            ctlLabel3_Text_Update("No game selected.");
        }
    }

    /// <summary>
    /// Full redraw used on load and on a group change. It rebuilds the tab strip, marks the chart
    /// dirty, redisplays the whole outlook bar, then the grid and chart, shows the toolbar panel,
    /// chooses grid or chart, and reads statistics again if they are flagged.
    /// </summary>
    private void ctlOutlookBar_Refresh_All()
    {
        ctlOutlookTab_Refresh();
        this.ctlChart.Form_Dirty = true;
        this.ctlOutlookBar.Form_Display_Refresh();
        this.ctlDataGrid.Form_Display();
        this.ctlChart.Form_Display();
        ShowOutlookPanel();
        ShowActiveView();
        if (zp_RefreshStats)
        {
            ctlMyStats_Refresh();
        }
    }

    /// <summary>
    /// Lighter redraw used after edits. It updates only the current outlook bar node and skips both
    /// the chart dirty flag and ShowOutlookPanel. Because ctlOutlookTab_Refresh resets the tab view
    /// to Details first, every refresh ends on the grid.
    /// </summary>
    private void ctlOutlookBar_Refresh()
    {
        ctlOutlookTab_Refresh();
        this.ctlOutlookBar.Form_Display_UpdateNode();
        this.ctlDataGrid.Form_Display();
        this.ctlChart.Form_Display();
        ShowActiveView();
        if (zp_RefreshStats)
        {
            ctlMyStats_Refresh();
        }
    }

    /// <summary>
    /// In BankRoll view, rebuilds the tab strip for the current tree context and resets the active
    /// view to Details. The summary contexts (all transactions, all games, search results) get one
    /// button. Each single-type context gets a second "Chart" button through Form_AddButton2, for
    /// example "Deposits" plus "Chart". Any other context leaves the strip empty after Form_Clear.
    /// </summary>
    private void ctlOutlookTab_Refresh()
    {
        if (AppSettings.OutlookBar_ViewState == OutlookViewState.BankRoll)
        {
            TreeView_ViewState or_CurrentView = AppSettings.OutlookBar_TreeView_BankRollCtx;
            AppSettings.OutlookTab_ViewState = OutlookTabState.Details;

            this.ctlOutlookTab.Form_Clear();

            if (or_CurrentView == TreeView_ViewState.Transaction_All)
            {
                this.ctlOutlookTab.Form_AddButton("Bank", true);
                return;
            }
            if (or_CurrentView == TreeView_ViewState.Transaction_Deposit)
            {
                this.ctlOutlookTab.Form_AddButton2("Deposits", "Chart", 0);
                return;
            }
            if (or_CurrentView == TreeView_ViewState.Transaction_Expense)
            {
                this.ctlOutlookTab.Form_AddButton2("Expenses", "Chart", 0);
                return;
            }
            if (or_CurrentView == TreeView_ViewState.Transaction_Game)
            {
                this.ctlOutlookTab.Form_AddButton2("Games", "Chart", 0);
                return;
            }
            if (or_CurrentView == TreeView_ViewState.Transaction_Withdraw)
            {
                this.ctlOutlookTab.Form_AddButton2("Withdrawals", "Chart", 0);
                return;
            }
            if (or_CurrentView == TreeView_ViewState.UserGame_All)
            {
                this.ctlOutlookTab.Form_AddButton("Allocations", true);
                return;
            }
            if (or_CurrentView == TreeView_ViewState.UserGame_Ring)
            {
                // The game labels come from Game.GetTypeNameString with " Games" appended.
                this.ctlOutlookTab.Form_AddButton2(Game.GetTypeNameString(GameType.Ring) + " Games", "Chart", 0);
                return;
            }
            if (or_CurrentView == TreeView_ViewState.UserGame_Tournament)
            {
                this.ctlOutlookTab.Form_AddButton2(Game.GetTypeNameString(GameType.Tournament) + " Games", "Chart", 0);
                return;
            }
            if (or_CurrentView == TreeView_ViewState.UserGame_Table)
            {
                this.ctlOutlookTab.Form_AddButton2(Game.GetTypeNameString(GameType.Table) + " Games", "Chart", 0);
                return;
            }
            if (or_CurrentView == TreeView_ViewState.UserGame_SitNGo)
            {
                this.ctlOutlookTab.Form_AddButton2(Game.GetTypeNameString(GameType.SitAndGo) + " Games", "Chart", 0);
                return;
            }
            if (or_CurrentView == TreeView_ViewState.Search_Results)
            {
                this.ctlOutlookTab.Form_AddButton("Search Results", true);
            }
        }
    }

    /// <summary>
    /// Shows either the grid or the chart, hides the other and gives focus to the visible one.
    /// Outside BankRoll view nothing changes.
    /// </summary>
    protected void ShowActiveView()
    {
        if (AppSettings.OutlookBar_ViewState == OutlookViewState.BankRoll)
        {
            if (AppSettings.OutlookTab_ViewState == OutlookTabState.Details)
            {
                this.ctlDataGrid.Visible = true;
                this.ctlDataGrid.Focus();
                this.ctlChart.Visible = false;
            }
            if (AppSettings.OutlookTab_ViewState == OutlookTabState.Chart)
            {
                this.ctlChart.Visible = true;
                this.ctlChart.Focus();
                this.ctlDataGrid.Visible = false;
            }
        }
    }

    protected void ShowOutlookPanel()
    {
        if (AppSettings.OutlookBar_ViewState == OutlookViewState.BankRoll)
        {
            this.ctlPanelToolBar.Visible = true;
        }
    }

    /// <summary>
    /// The splitter changes the width of ctlPanel2, so the grid and chart are laid out again.
    /// </summary>
    private void MainForm3_SplitterMoved(object sender, SplitterEventArgs e)
    {
        ctlOutlookTab_Size_Update();
    }

    protected void OnDataGridDataEntryClick()
    {
        ctlShow_DataEntry();
    }

    protected void OnDataGridUserGameDelete()
    {
        ctlSmartMenuBar_Event_Edit_Record_Method_Delete();
    }

    protected void OnDataGridUserGameEdit()
    {
        ctlSmartMenuBar_Event_Edit_Record_Method_Edit(AppSettings.App_UserGameCtx, 0);
    }

    protected void OnDataGridUserGameNew()
    {
        ctlSmartMenuBar_Event_Edit_Record_Method_New();
    }

    protected void OnDataGridTransactionEntry()
    {
        ctlShow_DataEntry();
    }

    /// <summary>
    /// Routes the delete by the selected transaction type; each delete method reads the transaction
    /// id from AppSettings itself.
    /// </summary>
    protected void OnDataGridTransactionDelete()
    {
        if (AppSettings.App_TransactionTypeCtx == TransactionType.Deposit)
        {
            ctlSmartMenuBar_Event_Edit_Deposit_Method_Delete();
            return;
        }

        if (AppSettings.App_TransactionTypeCtx == TransactionType.Withdraw)
        {
            ctlSmartMenuBar_Event_Edit_Withdrawal_Method_Delete();
            return;
        }

        if (AppSettings.App_TransactionTypeCtx == TransactionType.Expense)
        {
            ctlSmartMenuBar_Event_Edit_Expense_Method_Delete();
            return;
        }

        if (AppSettings.App_TransactionTypeCtx == TransactionType.Game)
        {
            ctlSmartMenuBar_Event_Edit_GameTransaction_Method_Delete();
        }
    }

    /// <summary>
    /// Grid edits open on tab 0; search results open the same editors on tab 1.
    /// </summary>
    protected void OnDataGridTransactionEdit()
    {
        if (AppSettings.App_TransactionTypeCtx == TransactionType.Deposit)
        {
            ctlSmartMenuBar_Event_Edit_Deposit_Method_Edit(AppSettings.App_TransactionCtx, 0);
            return;
        }

        if (AppSettings.App_TransactionTypeCtx == TransactionType.Withdraw)
        {
            ctlSmartMenuBar_Event_Edit_Withdrawal_Method_Edit(AppSettings.App_TransactionCtx, 0);
            return;
        }

        if (AppSettings.App_TransactionTypeCtx == TransactionType.Expense)
        {
            ctlSmartMenuBar_Event_Edit_Expense_Method_Edit(AppSettings.App_TransactionCtx, 0);
            return;
        }

        if (AppSettings.App_TransactionTypeCtx == TransactionType.Game)
        {
            ctlSmartMenuBar_Event_Edit_GameTransaction_Method_Edit(AppSettings.App_TransactionCtx, 0);
        }
    }

    protected void OnDataGridTransactionNew()
    {
        if (AppSettings.App_TransactionTypeCtx == TransactionType.Deposit)
        {
            ctlSmartMenuBar_Event_Edit_Deposit_Method_New();
            return;
        }

        if (AppSettings.App_TransactionTypeCtx == TransactionType.Withdraw)
        {
            ctlSmartMenuBar_Event_Edit_Withdrawal_Method_New();
            return;
        }

        if (AppSettings.App_TransactionTypeCtx == TransactionType.Expense)
        {
            ctlSmartMenuBar_Event_Edit_Expense_Method_New();
            return;
        }

        if (AppSettings.App_TransactionTypeCtx == TransactionType.Game)
        {
            ctlSmartMenuBar_Event_Edit_GameTransaction_Method_New();
        }
    }

    /// <summary>
    /// Handles the wizard's actions. The four Filter_ actions set the tree context to a game view
    /// and then call the new-record helper, which opens the editor for that view: Filter_Game gives
    /// Ring, Filter_Slots Tournament, Filter_Keno Table and Filter_BlackJack SitNGo. The changed
    /// context also decides which tab buttons the next refresh builds.
    /// </summary>
    protected void OnOutlookBarMenuSelect(OutlookBarAction vi_Action)
    {
        if (vi_Action == OutlookBarAction.ConfigureGames)
        {
            ctlShowConfiguration_Games();
            return;
        }

        if (vi_Action == OutlookBarAction.ConfigureVenues)
        {
            ctlShowConfiguration_Venues();
            return;
        }

        if (vi_Action == OutlookBarAction.Settings)
        {
            ctlShow_Settings();
            return;
        }

        if (vi_Action == OutlookBarAction.Filter_Game)
        {
            AppSettings.OutlookBar_TreeView_BankRollCtx = TreeView_ViewState.UserGame_Ring;
            ctlSmartMenuBar_Event_Edit_Record_Method_New();
            return;
        }

        if (vi_Action == OutlookBarAction.Filter_Slots)
        {
            AppSettings.OutlookBar_TreeView_BankRollCtx = TreeView_ViewState.UserGame_Tournament;
            ctlSmartMenuBar_Event_Edit_Record_Method_New();
            return;
        }

        if (vi_Action == OutlookBarAction.Filter_Keno)
        {
            AppSettings.OutlookBar_TreeView_BankRollCtx = TreeView_ViewState.UserGame_Table;
            ctlSmartMenuBar_Event_Edit_Record_Method_New();
            return;
        }

        if (vi_Action == OutlookBarAction.Filter_BlackJack)
        {
            AppSettings.OutlookBar_TreeView_BankRollCtx = TreeView_ViewState.UserGame_SitNGo;
            ctlSmartMenuBar_Event_Edit_Record_Method_New();
        }
    }

    protected void OnDataGridStatusUpdate(string vs_Text)
    {
        ctlLabel3_Text_Update(vs_Text);
    }

    /// <summary>
    /// Opens the editor that matches the search result's object type, passing the result id and tab
    /// 1.
    /// </summary>
    protected void OnSearchResultEdit()
    {
        if (AppSettings.App_SearchResult_ObjectTypeCtx == ObjectTypes.TransExpense)
        {
            ctlSmartMenuBar_Event_Edit_Expense_Method_Edit(AppSettings.App_SearchResultCtx, 1);
            return;
        }

        if (AppSettings.App_SearchResult_ObjectTypeCtx == ObjectTypes.TransWithdraw)
        {
            ctlSmartMenuBar_Event_Edit_Withdrawal_Method_Edit(AppSettings.App_SearchResultCtx, 1);
            return;
        }

        if (AppSettings.App_SearchResult_ObjectTypeCtx == ObjectTypes.TransGameSession)
        {
            ctlSmartMenuBar_Event_Edit_GameTransaction_Method_Edit(AppSettings.App_SearchResultCtx, 1);
            return;
        }

        if (AppSettings.App_SearchResult_ObjectTypeCtx == ObjectTypes.TransDeposit)
        {
            ctlSmartMenuBar_Event_Edit_Deposit_Method_Edit(AppSettings.App_SearchResultCtx, 1);
            return;
        }

        if (AppSettings.App_SearchResult_ObjectTypeCtx == ObjectTypes.UserGame)
        {
            ctlSmartMenuBar_Event_Edit_Record_Method_Edit(AppSettings.App_SearchResultCtx, 1);
        }
    }

    #endregion

    #region  Designer

    /// <summary>
    /// Releases the designer container, which owns the image lists, tooltip, menu bar and status
    /// bar. Controls in the Controls collection are disposed by base.Dispose.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Designer layout: creates the controls, loads images from resources, sets initial positions
    /// and nests the panels. Several of these positions are replaced at startup by
    /// ctlToolBar_Setup, ctlDataGrid_Setup, ctlChart_Format and the fill docking of ctlPanel1. Load
    /// is the only event attached here.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm3));
        this.ctlImageListButtons = new System.Windows.Forms.ImageList(this.components);
        this.ctlSmartMenuBar = new SmartMenuBar(this.components);
        this.ctlImageList4 = new System.Windows.Forms.ImageList(this.components);
        this.ctlSmartStatusBar = new SmartStatusBar(this.components);
        this.ctlLabel3 = new SpringPanel("Ready");
        this.ctlToolTip = new System.Windows.Forms.ToolTip(this.components);
        this.btnSearch = new System.Windows.Forms.Button();
        this.btnWithdrawal = new System.Windows.Forms.Button();
        this.btnDeposit = new System.Windows.Forms.Button();
        this.btnExpense = new System.Windows.Forms.Button();
        this.btnDataEntry = new System.Windows.Forms.Button();
        this.ctlComboBoxSelectVenue = new System.Windows.Forms.ComboBox();
        this.ctlDateTimePickerTo = new Umbrae.Windows.Forms.DateTimeSlicker();
        this.ctlDateTimePickerFrom = new Umbrae.Windows.Forms.DateTimeSlicker();
        this.btnFilter = new System.Windows.Forms.Button();
        this.btnFilterClear = new System.Windows.Forms.Button();
        this.btnGame = new System.Windows.Forms.Button();
        this.lblStatus = new System.Windows.Forms.Label();
        this.ctlPanelTop = new System.Windows.Forms.Panel();
        this.ctlPanelMyStats = new System.Windows.Forms.Panel();
        this.lblStatusCaption = new System.Windows.Forms.Label();
        this.ctlPanelToolBar = new System.Windows.Forms.Panel();
        this.ctlPanelDate = new System.Windows.Forms.Panel();
        this.lblDateTo = new System.Windows.Forms.Label();
        this.ctlPanelVenue = new System.Windows.Forms.Panel();
        this.ctlPanel1 = new System.Windows.Forms.Panel();
        this.ctlPanel2 = new System.Windows.Forms.Panel();
        this.ctlChart = new norteVex.ctlChart();
        this.ctlOutlookTab = new tellaNo.ctlOutlookTab();
        this.ctlDataGrid = new norteTec.ctlDataGrid();
        this.ctlSplitterVertical = new System.Windows.Forms.Splitter();
        this.ctlPanel3 = new System.Windows.Forms.Panel();
        this.ctlOutlookBar = new lorviLin.ctlOutlookBar();
        this.ctlImageListFilter = new System.Windows.Forms.ImageList(this.components);
        this.ctlImageListDate = new System.Windows.Forms.ImageList(this.components);
        this.ctlImageListVenue = new System.Windows.Forms.ImageList(this.components);
        ((System.ComponentModel.ISupportInitialize)(this.ctlSmartMenuBar)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.ctlSmartStatusBar)).BeginInit();
        this.ctlPanelTop.SuspendLayout();
        this.ctlPanelMyStats.SuspendLayout();
        this.ctlPanelToolBar.SuspendLayout();
        this.ctlPanelDate.SuspendLayout();
        this.ctlPanelVenue.SuspendLayout();
        this.ctlPanel1.SuspendLayout();
        this.ctlPanel2.SuspendLayout();
        this.ctlPanel3.SuspendLayout();
        this.SuspendLayout();
        // 
        // ctlImageListButtons
        // 
        this.ctlImageListButtons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ctlImageListButtons.ImageStream")));
        this.ctlImageListButtons.TransparentColor = System.Drawing.Color.Transparent;
        this.ctlImageListButtons.Images.SetKeyName(0, "Button00");
        this.ctlImageListButtons.Images.SetKeyName(1, "Button01");
        this.ctlImageListButtons.Images.SetKeyName(2, "Button02");
        this.ctlImageListButtons.Images.SetKeyName(3, "Button03");
        this.ctlImageListButtons.Images.SetKeyName(4, "Button04");
        this.ctlImageListButtons.Images.SetKeyName(5, "Button05");
        this.ctlImageListButtons.Images.SetKeyName(6, "Button06");
        this.ctlImageListButtons.Images.SetKeyName(7, "Button07");
        this.ctlImageListButtons.Images.SetKeyName(8, "Button08");
        this.ctlImageListButtons.Images.SetKeyName(9, "Button09");
        this.ctlImageListButtons.Images.SetKeyName(10, "Button10");
        this.ctlImageListButtons.Images.SetKeyName(11, "Button11");
        // 
        // ctlSmartMenuBar
        // 
        this.ctlSmartMenuBar.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ctlSmartMenuBar.BackgroundImage")));
        this.ctlSmartMenuBar.Cursor = System.Windows.Forms.Cursors.Default;
        this.ctlSmartMenuBar.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.ctlSmartMenuBar.Location = new System.Drawing.Point(0, 0);
        this.ctlSmartMenuBar.Name = "ctlSmartMenuBar";
        this.ctlSmartMenuBar.Size = new System.Drawing.Size(832, 23);
        this.ctlSmartMenuBar.TabIndex = 20;
        this.ctlSmartMenuBar.UIStyle = Xceed.SmartUI.UIStyle.UIStyle.Office2003;
        // 
        // ctlImageList4
        // 
        this.ctlImageList4.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ctlImageList4.ImageStream")));
        this.ctlImageList4.TransparentColor = System.Drawing.Color.White;
        this.ctlImageList4.Images.SetKeyName(0, "Menu00");
        this.ctlImageList4.Images.SetKeyName(1, "Menu01");
        this.ctlImageList4.Images.SetKeyName(2, "Menu02");
        this.ctlImageList4.Images.SetKeyName(3, "Menu03");
        this.ctlImageList4.Images.SetKeyName(4, "Menu04");
        this.ctlImageList4.Images.SetKeyName(5, "Menu05");
        this.ctlImageList4.Images.SetKeyName(6, "Menu06");
        this.ctlImageList4.Images.SetKeyName(7, "Menu07");
        this.ctlImageList4.Images.SetKeyName(8, "Menu08");
        this.ctlImageList4.Images.SetKeyName(9, "Menu09");
        this.ctlImageList4.Images.SetKeyName(10, "Menu10");
        this.ctlImageList4.Images.SetKeyName(11, "Menu11");
        this.ctlImageList4.Images.SetKeyName(12, "Menu12");
        // 
        // ctlSmartStatusBar
        // 
        this.ctlSmartStatusBar.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ctlSmartStatusBar.BackgroundImage")));
        this.ctlSmartStatusBar.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.ctlSmartStatusBar.Items.AddRange(new SmartItem[] {
            this.ctlLabel3});
        this.ctlSmartStatusBar.Location = new System.Drawing.Point(0, 429);
        this.ctlSmartStatusBar.Name = "ctlSmartStatusBar";
        this.ctlSmartStatusBar.Size = new System.Drawing.Size(832, 23);
        this.ctlSmartStatusBar.TabIndex = 30;
        // 
        // ctlLabel3
        // 
        this.ctlLabel3.Text = "Ready";
        // 
        // btnSearch
        // 
        this.btnSearch.BackColor = System.Drawing.Color.DarkGray;
        this.btnSearch.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
        this.btnSearch.FlatAppearance.BorderSize = 0;
        this.btnSearch.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        this.btnSearch.Location = new System.Drawing.Point(332, 3);
        this.btnSearch.Name = "btnSearch";
        this.btnSearch.Size = new System.Drawing.Size(62, 57);
        this.btnSearch.TabIndex = 5;
        this.ctlToolTip.SetToolTip(this.btnSearch, "Search records");
        this.btnSearch.UseVisualStyleBackColor = false;
        // 
        // btnWithdrawal
        // 
        this.btnWithdrawal.BackColor = System.Drawing.Color.DarkGray;
        this.btnWithdrawal.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
        this.btnWithdrawal.FlatAppearance.BorderSize = 0;
        this.btnWithdrawal.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        this.btnWithdrawal.ImageIndex = 0;
        this.btnWithdrawal.Location = new System.Drawing.Point(266, 3);
        this.btnWithdrawal.Name = "btnWithdrawal";
        this.btnWithdrawal.Size = new System.Drawing.Size(62, 57);
        this.btnWithdrawal.TabIndex = 4;
        this.ctlToolTip.SetToolTip(this.btnWithdrawal, "New withdrawal");
        this.btnWithdrawal.UseVisualStyleBackColor = false;
        // 
        // btnDeposit
        // 
        this.btnDeposit.BackColor = System.Drawing.Color.DarkGray;
        this.btnDeposit.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
        this.btnDeposit.FlatAppearance.BorderSize = 0;
        this.btnDeposit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        this.btnDeposit.ImageIndex = 0;
        this.btnDeposit.Location = new System.Drawing.Point(200, 3);
        this.btnDeposit.Name = "btnDeposit";
        this.btnDeposit.Size = new System.Drawing.Size(62, 57);
        this.btnDeposit.TabIndex = 3;
        this.ctlToolTip.SetToolTip(this.btnDeposit, "New deposit");
        this.btnDeposit.UseVisualStyleBackColor = false;
        // 
        // btnExpense
        // 
        this.btnExpense.BackColor = System.Drawing.Color.DarkGray;
        this.btnExpense.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
        this.btnExpense.FlatAppearance.BorderSize = 0;
        this.btnExpense.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        this.btnExpense.ImageIndex = 0;
        this.btnExpense.Location = new System.Drawing.Point(134, 3);
        this.btnExpense.Name = "btnExpense";
        this.btnExpense.Size = new System.Drawing.Size(62, 57);
        this.btnExpense.TabIndex = 2;
        this.ctlToolTip.SetToolTip(this.btnExpense, "New expense");
        this.btnExpense.UseVisualStyleBackColor = false;
        // 
        // btnDataEntry
        // 
        this.btnDataEntry.BackColor = System.Drawing.Color.DarkGray;
        this.btnDataEntry.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
        this.btnDataEntry.FlatAppearance.BorderSize = 0;
        this.btnDataEntry.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        this.btnDataEntry.ImageIndex = 0;
        this.btnDataEntry.Location = new System.Drawing.Point(52, 3);
        this.btnDataEntry.Name = "btnDataEntry";
        this.btnDataEntry.Size = new System.Drawing.Size(62, 57);
        this.btnDataEntry.TabIndex = 0;
        this.ctlToolTip.SetToolTip(this.btnDataEntry, "Data entry");
        this.btnDataEntry.UseVisualStyleBackColor = false;
        // 
        // ctlComboBoxSelectVenue
        // 
        this.ctlComboBoxSelectVenue.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.ctlComboBoxSelectVenue.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.ctlComboBoxSelectVenue.Location = new System.Drawing.Point(6, 14);
        this.ctlComboBoxSelectVenue.Name = "ctlComboBoxSelectVenue";
        this.ctlComboBoxSelectVenue.Size = new System.Drawing.Size(89, 22);
        this.ctlComboBoxSelectVenue.TabIndex = 20;
        this.ctlToolTip.SetToolTip(this.ctlComboBoxSelectVenue, "Select venue");
        // 
        // ctlDateTimePickerTo
        // 
        this.ctlDateTimePickerTo.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.ctlDateTimePickerTo.Location = new System.Drawing.Point(135, 15);
        this.ctlDateTimePickerTo.Name = "ctlDateTimePickerTo";
        this.ctlDateTimePickerTo.ShowCheckBox = true;
        this.ctlDateTimePickerTo.Size = new System.Drawing.Size(105, 20);
        this.ctlDateTimePickerTo.TabIndex = 22;
        this.ctlToolTip.SetToolTip(this.ctlDateTimePickerTo, "Date to");
        this.ctlDateTimePickerTo.Value = new System.DateTime(2009, 5, 7, 16, 10, 4, 328);
        // 
        // ctlDateTimePickerFrom
        // 
        this.ctlDateTimePickerFrom.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.ctlDateTimePickerFrom.Location = new System.Drawing.Point(6, 15);
        this.ctlDateTimePickerFrom.Name = "ctlDateTimePickerFrom";
        this.ctlDateTimePickerFrom.ShowCheckBox = true;
        this.ctlDateTimePickerFrom.Size = new System.Drawing.Size(105, 20);
        this.ctlDateTimePickerFrom.TabIndex = 21;
        this.ctlToolTip.SetToolTip(this.ctlDateTimePickerFrom, "Date from");
        this.ctlDateTimePickerFrom.Value = new System.DateTime(2009, 5, 7, 16, 10, 4, 328);
        // 
        // btnFilter
        // 
        this.btnFilter.BackColor = System.Drawing.Color.DarkGray;
        this.btnFilter.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
        this.btnFilter.FlatAppearance.BorderSize = 0;
        this.btnFilter.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        this.btnFilter.Location = new System.Drawing.Point(750, 10);
        this.btnFilter.Name = "btnFilter";
        this.btnFilter.Size = new System.Drawing.Size(38, 42);
        this.btnFilter.TabIndex = 23;
        this.ctlToolTip.SetToolTip(this.btnFilter, "Apply filter");
        this.btnFilter.UseVisualStyleBackColor = false;
        // 
        // btnFilterClear
        // 
        this.btnFilterClear.BackColor = System.Drawing.Color.DarkGray;
        this.btnFilterClear.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
        this.btnFilterClear.FlatAppearance.BorderSize = 0;
        this.btnFilterClear.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        this.btnFilterClear.Location = new System.Drawing.Point(792, 10);
        this.btnFilterClear.Name = "btnFilterClear";
        this.btnFilterClear.Size = new System.Drawing.Size(38, 42);
        this.btnFilterClear.TabIndex = 24;
        this.ctlToolTip.SetToolTip(this.btnFilterClear, "Clear filter");
        this.btnFilterClear.UseVisualStyleBackColor = false;
        // 
        // btnGame
        // 
        this.btnGame.BackColor = System.Drawing.Color.DarkGray;
        this.btnGame.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
        this.btnGame.FlatAppearance.BorderSize = 0;
        this.btnGame.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        this.btnGame.ImageIndex = 0;
        this.btnGame.Location = new System.Drawing.Point(92, 3);
        this.btnGame.Name = "btnGame";
        this.btnGame.Size = new System.Drawing.Size(62, 57);
        this.btnGame.TabIndex = 1;
        this.ctlToolTip.SetToolTip(this.btnGame, "New game");
        this.btnGame.UseVisualStyleBackColor = false;
        // 
        // lblStatus
        // 
        this.lblStatus.AutoSize = true;
        this.lblStatus.BackColor = System.Drawing.Color.Transparent;
        this.lblStatus.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lblStatus.ForeColor = System.Drawing.Color.Navy;
        this.lblStatus.Location = new System.Drawing.Point(120, 4);
        this.lblStatus.Name = "lblStatus";
        this.lblStatus.Size = new System.Drawing.Size(77, 14);
        this.lblStatus.TabIndex = 3;
        this.lblStatus.Text = "Statistics";
        this.ctlToolTip.SetToolTip(this.lblStatus, "Statistics");
        // 
        // ctlPanelTop
        // 
        this.ctlPanelTop.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
        this.ctlPanelTop.Controls.Add(this.ctlPanelMyStats);
        this.ctlPanelTop.Controls.Add(this.ctlPanelToolBar);
        this.ctlPanelTop.Dock = System.Windows.Forms.DockStyle.Top;
        this.ctlPanelTop.Location = new System.Drawing.Point(0, 23);
        this.ctlPanelTop.Name = "ctlPanelTop";
        this.ctlPanelTop.Size = new System.Drawing.Size(832, 84);
        this.ctlPanelTop.TabIndex = 33;
        // 
        // ctlPanelMyStats
        // 
        this.ctlPanelMyStats.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ctlPanelMyStats.BackgroundImage")));
        this.ctlPanelMyStats.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
        this.ctlPanelMyStats.Controls.Add(this.lblStatus);
        this.ctlPanelMyStats.Controls.Add(this.lblStatusCaption);
        this.ctlPanelMyStats.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.ctlPanelMyStats.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.ctlPanelMyStats.Location = new System.Drawing.Point(0, 63);
        this.ctlPanelMyStats.Name = "ctlPanelMyStats";
        this.ctlPanelMyStats.Size = new System.Drawing.Size(832, 21);
        this.ctlPanelMyStats.TabIndex = 134;
        // 
        // lblStatusCaption
        // 
        this.lblStatusCaption.AutoSize = true;
        this.lblStatusCaption.BackColor = System.Drawing.Color.Transparent;
        this.lblStatusCaption.ForeColor = System.Drawing.Color.Navy;
        this.lblStatusCaption.Location = new System.Drawing.Point(2, 4);
        this.lblStatusCaption.Name = "lblStatusCaption";
        this.lblStatusCaption.Size = new System.Drawing.Size(112, 14);
        this.lblStatusCaption.TabIndex = 0;
        this.lblStatusCaption.Text = "My Statistics :";
        // 
        // ctlPanelToolBar
        // 
        this.ctlPanelToolBar.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ctlPanelToolBar.BackgroundImage")));
        this.ctlPanelToolBar.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
        this.ctlPanelToolBar.Controls.Add(this.ctlPanelDate);
        this.ctlPanelToolBar.Controls.Add(this.btnFilterClear);
        this.ctlPanelToolBar.Controls.Add(this.ctlPanelVenue);
        this.ctlPanelToolBar.Controls.Add(this.btnFilter);
        this.ctlPanelToolBar.Controls.Add(this.btnGame);
        this.ctlPanelToolBar.Controls.Add(this.btnDataEntry);
        this.ctlPanelToolBar.Controls.Add(this.btnExpense);
        this.ctlPanelToolBar.Controls.Add(this.btnSearch);
        this.ctlPanelToolBar.Controls.Add(this.btnDeposit);
        this.ctlPanelToolBar.Controls.Add(this.btnWithdrawal);
        this.ctlPanelToolBar.Location = new System.Drawing.Point(0, 0);
        this.ctlPanelToolBar.Name = "ctlPanelToolBar";
        this.ctlPanelToolBar.Size = new System.Drawing.Size(844, 63);
        this.ctlPanelToolBar.TabIndex = 133;
        // 
        // ctlPanelDate
        // 
        this.ctlPanelDate.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
        this.ctlPanelDate.Controls.Add(this.ctlDateTimePickerTo);
        this.ctlPanelDate.Controls.Add(this.lblDateTo);
        this.ctlPanelDate.Controls.Add(this.ctlDateTimePickerFrom);
        this.ctlPanelDate.Location = new System.Drawing.Point(502, 3);
        this.ctlPanelDate.Name = "ctlPanelDate";
        this.ctlPanelDate.Size = new System.Drawing.Size(245, 57);
        this.ctlPanelDate.TabIndex = 144;
        // 
        // lblDateTo
        // 
        this.lblDateTo.BackColor = System.Drawing.Color.Transparent;
        this.lblDateTo.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lblDateTo.ForeColor = System.Drawing.Color.DarkBlue;
        this.lblDateTo.Location = new System.Drawing.Point(116, 20);
        this.lblDateTo.Name = "lblDateTo";
        this.lblDateTo.Size = new System.Drawing.Size(18, 17);
        this.lblDateTo.TabIndex = 143;
        this.lblDateTo.Text = "to";
        // 
        // ctlPanelVenue
        // 
        this.ctlPanelVenue.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
        this.ctlPanelVenue.Controls.Add(this.ctlComboBoxSelectVenue);
        this.ctlPanelVenue.Location = new System.Drawing.Point(398, 3);
        this.ctlPanelVenue.Name = "ctlPanelVenue";
        this.ctlPanelVenue.Size = new System.Drawing.Size(100, 57);
        this.ctlPanelVenue.TabIndex = 8;
        // 
        // ctlPanel1
        // 
        this.ctlPanel1.BackColor = System.Drawing.Color.Blue;
        this.ctlPanel1.Controls.Add(this.ctlPanel2);
        this.ctlPanel1.Controls.Add(this.ctlSplitterVertical);
        this.ctlPanel1.Controls.Add(this.ctlPanel3);
        this.ctlPanel1.Location = new System.Drawing.Point(36, 114);
        this.ctlPanel1.Name = "ctlPanel1";
        this.ctlPanel1.Size = new System.Drawing.Size(458, 302);
        this.ctlPanel1.TabIndex = 132;
        // 
        // ctlPanel2
        // 
        this.ctlPanel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
        this.ctlPanel2.Controls.Add(this.ctlChart);
        this.ctlPanel2.Controls.Add(this.ctlOutlookTab);
        this.ctlPanel2.Controls.Add(this.ctlDataGrid);
        this.ctlPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
        this.ctlPanel2.Location = new System.Drawing.Point(101, 0);
        this.ctlPanel2.Name = "ctlPanel2";
        this.ctlPanel2.Size = new System.Drawing.Size(357, 302);
        this.ctlPanel2.TabIndex = 133;
        // 
        // ctlChart
        // 
        this.ctlChart.Form_Dirty = true;
        this.ctlChart.Form_Owner = null;
        this.ctlChart.Location = new System.Drawing.Point(50, 10);
        this.ctlChart.Name = "ctlChart";
        this.ctlChart.Size = new System.Drawing.Size(388, 72);
        this.ctlChart.TabIndex = 0;
        // 
        // ctlOutlookTab
        // 
        this.ctlOutlookTab.Dock = System.Windows.Forms.DockStyle.Top;
        this.ctlOutlookTab.Location = new System.Drawing.Point(0, 0);
        this.ctlOutlookTab.Name = "ctlOutlookTab";
        this.ctlOutlookTab.Size = new System.Drawing.Size(357, 24);
        this.ctlOutlookTab.TabIndex = 1;
        // 
        // ctlDataGrid
        // 
        this.ctlDataGrid.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.ctlDataGrid.Form_Owner = null;
        this.ctlDataGrid.Location = new System.Drawing.Point(84, 184);
        this.ctlDataGrid.Name = "ctlDataGrid";
        this.ctlDataGrid.Size = new System.Drawing.Size(220, 151);
        this.ctlDataGrid.TabIndex = 0;
        // 
        // ctlSplitterVertical
        // 
        this.ctlSplitterVertical.BackColor = System.Drawing.Color.RoyalBlue;
        this.ctlSplitterVertical.Location = new System.Drawing.Point(99, 0);
        this.ctlSplitterVertical.MinExtra = 100;
        this.ctlSplitterVertical.MinSize = 100;
        this.ctlSplitterVertical.Name = "ctlSplitterVertical";
        this.ctlSplitterVertical.Size = new System.Drawing.Size(2, 302);
        this.ctlSplitterVertical.TabIndex = 132;
        this.ctlSplitterVertical.TabStop = false;
        // 
        // ctlPanel3
        // 
        this.ctlPanel3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
        this.ctlPanel3.Controls.Add(this.ctlOutlookBar);
        this.ctlPanel3.Dock = System.Windows.Forms.DockStyle.Left;
        this.ctlPanel3.Location = new System.Drawing.Point(0, 0);
        this.ctlPanel3.Name = "ctlPanel3";
        this.ctlPanel3.Size = new System.Drawing.Size(99, 302);
        this.ctlPanel3.TabIndex = 31;
        // 
        // ctlOutlookBar
        // 
        this.ctlOutlookBar.BackColor = System.Drawing.Color.White;
        this.ctlOutlookBar.Dock = System.Windows.Forms.DockStyle.Fill;
        this.ctlOutlookBar.Form_Owner = null;
        this.ctlOutlookBar.Location = new System.Drawing.Point(0, 0);
        this.ctlOutlookBar.Name = "ctlOutlookBar";
        this.ctlOutlookBar.Size = new System.Drawing.Size(99, 302);
        this.ctlOutlookBar.TabIndex = 26;
        // 
        // ctlImageListFilter
        // 
        this.ctlImageListFilter.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ctlImageListFilter.ImageStream")));
        this.ctlImageListFilter.TransparentColor = System.Drawing.Color.Transparent;
        this.ctlImageListFilter.Images.SetKeyName(0, "Filter00");
        this.ctlImageListFilter.Images.SetKeyName(1, "Filter01");
        this.ctlImageListFilter.Images.SetKeyName(2, "Filter02");
        this.ctlImageListFilter.Images.SetKeyName(3, "Filter03");
        // 
        // ctlImageListDate
        // 
        this.ctlImageListDate.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ctlImageListDate.ImageStream")));
        this.ctlImageListDate.TransparentColor = System.Drawing.Color.Transparent;
        this.ctlImageListDate.Images.SetKeyName(0, "Date00");
        this.ctlImageListDate.Images.SetKeyName(1, "Date01");
        // 
        // ctlImageListVenue
        // 
        this.ctlImageListVenue.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ctlImageListVenue.ImageStream")));
        this.ctlImageListVenue.TransparentColor = System.Drawing.Color.Transparent;
        this.ctlImageListVenue.Images.SetKeyName(0, "Venue00");
        this.ctlImageListVenue.Images.SetKeyName(1, "Venue01");
        // 
        // MainForm3
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(832, 452);
        this.Controls.Add(this.ctlPanel1);
        this.Controls.Add(this.ctlPanelTop);
        this.Controls.Add(this.ctlSmartStatusBar);
        this.Controls.Add(this.ctlSmartMenuBar);
        this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        this.Name = "MainForm3";
        this.Text = "MainForm3";
        this.Load += new System.EventHandler(this.MainForm3_Load);
        ((System.ComponentModel.ISupportInitialize)(this.ctlSmartMenuBar)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.ctlSmartStatusBar)).EndInit();
        this.ctlPanelTop.ResumeLayout(false);
        this.ctlPanelMyStats.ResumeLayout(false);
        this.ctlPanelMyStats.PerformLayout();
        this.ctlPanelToolBar.ResumeLayout(false);
        this.ctlPanelDate.ResumeLayout(false);
        this.ctlPanelVenue.ResumeLayout(false);
        this.ctlPanel1.ResumeLayout(false);
        this.ctlPanel2.ResumeLayout(false);
        this.ctlPanel3.ResumeLayout(false);
        this.ResumeLayout(false);
    }

    #endregion
}
