/*
 * Hosts three Xceed grids (user games, transactions and search results) in one user control, and
 * Form_Display shows one of them based on the outlook-bar view stored in AppSettings. The host
 * calls Form_Initialise to build each grid's columns, row styles, menus and handlers. After that,
 * each call to Form_Display refills the matching grid from the service classes and puts a bold
 * totals row at the bottom. Clicks, double-clicks, menu items and keys write the chosen ids into
 * AppSettings context fields and then raise one of the public events, which leaves the actual
 * edit, delete or data-entry work to the subscriber. Column widths the user drags are saved back
 * to AppSettings; the EventsEnabled flag keeps widths set by code during setup and refill from
 * being saved. Each user-game row also owns a nested detail grid of game transactions, filled when
 * Xceed initialises that detail grid.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Text;

using Xceed.Grid;
using Xceed.UI;
using Xceed.Utils;
using mitaVio;
using ralbeMex;
using cbpApplication;
using garreBex;

namespace norteTec
{

    /// <summary>
    /// A UserControl holding four GridControls that all dock to fill it. State shared across
    /// handlers lives partly in fields (TransactionId, EventsEnabled, the menus) and partly in
    /// static AppSettings context values. Those values are read by whoever handles the raised
    /// events.
    /// </summary>
    public class ctlDataGrid : System.Windows.Forms.UserControl
    {
        #region " Control Definition - ctlDataGrid "
        /// <summary>
        /// ctlDataGrid - data grids
        /// </summary>
        private System.ComponentModel.Container components;
        /// <summary>
        /// Grid of user games with a nested detail grid of game transactions per row; its template
        /// row, columns and detail template are all rebuilt by _Form_Setup_UserGame_Initialise.
        /// </summary>
        private GridControl gridUserGames;
        /// <summary>
        /// Designer-created template row; _Form_Setup_UserGame_Initialise assigns a new DataRow as
        /// gridUserGames.DataRowTemplate, so this instance applies only until then.
        /// </summary>
        private DataRow UserGameBasicRow;
        /// <summary>
        /// Grid listing transactions of the selected type with a running balance column; configured
        /// by _Form_Setup_Transactions_Initialise and filled by _Form_Update_Transactions.
        /// </summary>
        private GridControl gridTransactions;
        /// <summary>
        /// Designer template row, replaced by a new DataRow in _Form_Setup_Transactions_Initialise.
        /// </summary>
        private DataRow TransactionBasicRow;
        /// <summary>
        /// Grid listing search hits for AppSettings.App_Search_Text; configured by
        /// _Form_Setup_Search_Initialise and filled by _Form_Update_Search.
        /// </summary>
        private GridControl gridSearch;
        /// <summary>
        /// Designer template row, replaced by a new DataRow in _Form_Setup_Search_Initialise.
        /// </summary>
        private DataRow SearchBasicRow;
        /// <summary>
        /// Image list loaded from the control's resources. Rows pick icons by position: a user
        /// game's IconId, or a fixed position per transaction or search object type. Reordering the
        /// images therefore changes which icon each row gets.
        /// </summary>
        private ImageList imageList;
        /// <summary>
        /// Configured only by the designer; every branch of Form_Display hides it, and no method
        /// here fills it.
        /// </summary>
        private GridControl gridGames;
        private DataRow GameBasicRow;
        /// <summary>
        /// Constant - for setup of the grids
        /// </summary>
        private String CONST_ID = "FID";
        /// <summary>
        /// Key of the column holding a transaction id in the transactions grid and in the nested
        /// detail grid. CONST_ID holds the user game id in the user-games grid and the owning user
        /// game id in the other two. Handlers read whichever column matches the id they need.
        /// </summary>
        private String CONST_DELETED = "FDELETED";
        /// <summary>
        /// Key of the hidden search-grid column holding the search result id, read back by
        /// searchOpenEntry_Click and _Set_ContextualMenu_Search.
        /// </summary>
        private String CONST_SELECTED = "FSELECTED";
        /// <summary>
        /// Variables - for the grids
        /// </summary>
        private BankRoll BankRoll = null;
        private Boolean MyDisposing;
        /// <summary>
        /// Set true at the start of each setup and refill method and false when they finish. While
        /// it is true, the three width-changed handlers save nothing, so widths set by code are not
        /// written back to AppSettings.
        /// </summary>
        private Boolean EventsEnabled = false;
        /// <summary>
        /// Owner window given by the host through Form_Owner.
        /// </summary>
        private IWin32Window _Form_Owner;
        /// <summary>
        /// Menu for user-game rows. Positions 0 and 4 (Open and Delete) are toggled by
        /// _Set_ContextualMenu_UserGame, so inserting or removing items means updating those
        /// indices.
        /// </summary>
        private ContextMenuStrip mnu_UserGames;
        /// <summary>
        /// Menu of the transactions grid; _Set_ContextualMenu_Insert toggles positions 0 and 7
        /// (Expand Transaction Entry and Delete).
        /// </summary>
        private ContextMenuStrip mnu_Insert;
        /// <summary>
        /// Id of the nested transaction last clicked in a detail grid, 0 when none. The detail-menu
        /// handlers read this field instead of the grid's current cell, because the detail rows sit
        /// in nested grids.
        /// </summary>
        private int TransactionId = 0;
        /// <summary>
        /// Menu swapped onto gridUserGames when a detail row is right-clicked. Positions 0 and 4
        /// (Expand and Delete) are enabled only while TransactionId is positive.
        /// </summary>
        private ContextMenuStrip mnu_Transactions;
        /// <summary>
        /// Search grid menu with a single Open Retrieved Entry item at position 0.
        /// </summary>
        private ContextMenuStrip mnu_Search;
        #endregion

        /// <summary>
        /// Builds the designer layout only. Form_Initialise must run afterwards to create the
        /// columns, menus and handlers that Form_Display's refills depend on.
        /// </summary>
        public ctlDataGrid()
        {
            // Assigned before InitializeComponent constructs the four GridControls, so the licence
            // is in place when they are created.
            Xceed.Grid.Licenser.LicenseKey = AppSettings.Xceed_Grid_Licence;
            InitializeComponent();
        }
        /// <summary>
        /// Disposes the designer container, which owns imageList, then lets the base class dispose
        /// the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        #region " Windows Form Designer generated code "

        /// <summary>
        /// Designer layout: creates the four grids with placeholder positions and sizes, loads
        /// imageList from resources and hooks Resize. The setup methods later dock each grid to
        /// fill and replace most of these settings.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ctlDataGrid));
            this.gridGames = new Xceed.Grid.GridControl();
            this.GameBasicRow = new Xceed.Grid.DataRow();
            this.gridUserGames = new Xceed.Grid.GridControl();
            this.UserGameBasicRow = new Xceed.Grid.DataRow();
            this.gridTransactions = new Xceed.Grid.GridControl();
            this.TransactionBasicRow = new Xceed.Grid.DataRow();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.gridSearch = new Xceed.Grid.GridControl();
            this.SearchBasicRow = new Xceed.Grid.DataRow();

            ((System.ComponentModel.ISupportInitialize)(this.gridGames)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.GameBasicRow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridUserGames)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.UserGameBasicRow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridTransactions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TransactionBasicRow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridSearch)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SearchBasicRow)).BeginInit();
            this.SuspendLayout();

            //
            // Game Grid
            //
            this.gridGames.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.gridGames.DataRowTemplate = this.GameBasicRow;
            this.gridGames.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.gridGames.GridLineColor = System.Drawing.Color.Gainsboro;
            this.gridGames.GridLineStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            this.gridGames.Location = new System.Drawing.Point(0, 0);
            this.gridGames.Name = "gridGames";
            this.gridGames.RowSelectorPane.Width = 2;
            this.gridGames.ScrollBars = Xceed.Grid.GridScrollBars.Vertical;
            this.gridGames.SelectionMode = System.Windows.Forms.SelectionMode.One;
            this.gridGames.Size = new System.Drawing.Size(121, 73);
            this.gridGames.TabIndex = 2;
            this.gridGames.UIStyle = Xceed.UI.UIStyle.WindowsClassic;

            //
            // UserGames Grid
            //
            this.gridUserGames.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.gridUserGames.DataRowTemplate = this.UserGameBasicRow;
            this.gridUserGames.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.gridUserGames.GridLineColor = System.Drawing.Color.Gainsboro;
            this.gridUserGames.GridLineStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            this.gridUserGames.Location = new System.Drawing.Point(42, 83);
            this.gridUserGames.Name = "gridUserGames";
            this.gridUserGames.RowSelectorPane.Width = 2;
            this.gridUserGames.ScrollBars = Xceed.Grid.GridScrollBars.Vertical;
            this.gridUserGames.SelectionMode = System.Windows.Forms.SelectionMode.One;
            this.gridUserGames.Size = new System.Drawing.Size(121, 73);
            this.gridUserGames.TabIndex = 3;
            this.gridUserGames.UIStyle = Xceed.UI.UIStyle.WindowsClassic;

            //
            // Transaction Grid
            //
            this.gridTransactions.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.gridTransactions.DataRowTemplate = this.TransactionBasicRow;
            this.gridTransactions.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.gridTransactions.GridLineColor = System.Drawing.Color.Gainsboro;
            this.gridTransactions.GridLineStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            this.gridTransactions.Location = new System.Drawing.Point(42, 162);
            this.gridTransactions.Name = "gridTransactions";
            this.gridTransactions.RowSelectorPane.Width = 2;
            this.gridTransactions.ScrollBars = Xceed.Grid.GridScrollBars.Vertical;
            this.gridTransactions.SelectionMode = System.Windows.Forms.SelectionMode.One;
            this.gridTransactions.Size = new System.Drawing.Size(121, 73);
            this.gridTransactions.TabIndex = 4;
            this.gridTransactions.UIStyle = Xceed.UI.UIStyle.WindowsClassic;

            //
            // Image List
            //
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "");
            this.imageList.Images.SetKeyName(1, "");
            this.imageList.Images.SetKeyName(2, "");
            this.imageList.Images.SetKeyName(3, "");
            this.imageList.Images.SetKeyName(4, "");
            this.imageList.Images.SetKeyName(5, "");
            this.imageList.Images.SetKeyName(6, "");
            this.imageList.Images.SetKeyName(7, "");
            this.imageList.Images.SetKeyName(8, "");
            this.imageList.Images.SetKeyName(9, "");
            this.imageList.Images.SetKeyName(10, "");
            this.imageList.Images.SetKeyName(11, "");
            this.imageList.Images.SetKeyName(12, "");
            this.imageList.Images.SetKeyName(13, "");
            this.imageList.Images.SetKeyName(14, "");
            this.imageList.Images.SetKeyName(15, "");
            this.imageList.Images.SetKeyName(16, "");
            this.imageList.Images.SetKeyName(17, "");
            this.imageList.Images.SetKeyName(18, "");
            this.imageList.Images.SetKeyName(19, "");
            this.imageList.Images.SetKeyName(20, "");
            this.imageList.Images.SetKeyName(21, "");
            this.imageList.Images.SetKeyName(22, "");
            this.imageList.Images.SetKeyName(23, "");
            this.imageList.Images.SetKeyName(24, "");
            this.imageList.Images.SetKeyName(25, "");
            this.imageList.Images.SetKeyName(26, "");
            this.imageList.Images.SetKeyName(27, "");
            this.imageList.Images.SetKeyName(28, "");
            this.imageList.Images.SetKeyName(29, "");
            this.imageList.Images.SetKeyName(30, "");
            this.imageList.Images.SetKeyName(31, "");
            this.imageList.Images.SetKeyName(32, "");

            //
            // Search Grid
            //
            this.gridSearch.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.gridSearch.DataRowTemplate = this.SearchBasicRow;
            this.gridSearch.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.gridSearch.GridLineColor = System.Drawing.Color.Gainsboro;
            this.gridSearch.GridLineStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            this.gridSearch.Location = new System.Drawing.Point(83, 48);
            this.gridSearch.Name = "gridSearch";
            this.gridSearch.RowSelectorPane.Width = 2;
            this.gridSearch.ScrollBars = Xceed.Grid.GridScrollBars.Vertical;
            this.gridSearch.SelectionMode = System.Windows.Forms.SelectionMode.One;
            this.gridSearch.Size = new System.Drawing.Size(121, 73);
            this.gridSearch.TabIndex = 5;
            this.gridSearch.UIStyle = Xceed.UI.UIStyle.WindowsClassic;


            //
            // ctlDataGrid
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gridSearch);
            this.Controls.Add(this.gridTransactions);
            this.Controls.Add(this.gridUserGames);
            this.Controls.Add(this.gridGames);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.Name = "ctlDataGrid";
            this.Size = new System.Drawing.Size(204, 238);
            this.Resize += new System.EventHandler(this.DataGrid_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.gridGames)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GameBasicRow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridUserGames)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.UserGameBasicRow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridTransactions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TransactionBasicRow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridSearch)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SearchBasicRow)).EndInit();

            this.ResumeLayout(false);

        }

        #endregion

        #region " Events - ctlDataGrid Events "

        /// <summary>
        /// Raised when the user opens a search result, after searchOpenEntry_Click stores the
        /// result id and object type in AppSettings. These events are invoked directly with no null
        /// check, so the host must subscribe to every event the user can trigger.
        /// </summary>
        public event DataGrid_MenuClick_EventHandler Event_DataGrid_Search_EditClick;
        /// <summary>
        /// Raised by _Form_Update_Search with a message text when the search service returns null.
        /// </summary>
        public event DataGrid_StatusBarUpdate_EventHandler Event_StatusBar_UpdateText;
        /// <summary>
        /// The UserGame events carry no arguments. Subscribers learn which game is meant from
        /// AppSettings.App_UserGameCtx, which is set just before each raise (-1 for New).
        /// </summary>
        public event DataGrid_MenuClick_EventHandler Event_DataGrid_UserGame_EditClick;
        public event DataGrid_MenuClick_EventHandler Event_DataGrid_UserGame_DeleteClick;
        public event DataGrid_MenuClick_EventHandler Event_DataGrid_UserGame_NewClick;
        public event DataGrid_MenuClick_EventHandler Event_DataGrid_UserGame_DataEntryClick;
        /// <summary>
        /// The Transaction events likewise rely on AppSettings.App_TransactionCtx and
        /// App_TransactionTypeCtx set before each raise. DataEntry instead sets App_UserGameCtx.
        /// </summary>
        public event DataGrid_MenuClick_EventHandler Event_DataGrid_Transaction_EditClick;
        public event DataGrid_MenuClick_EventHandler Event_DataGrid_Transaction_DeleteClick;
        public event DataGrid_MenuClick_EventHandler Event_DataGrid_Transaction_NewClick;
        public event DataGrid_MenuClick_EventHandler Event_DataGrid_Transaction_DataEntryClick;
        #endregion

        #region " Properties "

        /// <summary>
        /// Holds the owner window given by the host.
        /// </summary>
        public System.Windows.Forms.IWin32Window Form_Owner
        {
            set
            {
                _Form_Owner = value;
            }
            get
            {
                return _Form_Owner;
            }
        }

        #endregion

        #region " Public Methods "


        public void Form_Resize()
        {
            DataGrid_Resize();
        }
        /// <summary>
        /// Builds the three data grids' columns, styles, handlers and menus. Call it before
        /// Form_Display, since the refill methods look cells up by the column keys created here.
        /// The grid-level mouse and key handlers are added with += on every call.
        /// </summary>
        public void Form_Initialise()
        {
            _Form_Setup_UserGame_Initialise();
            _Form_Setup_Transactions_Initialise();
            _Form_Setup_Search_Initialise();
        }
        /// <summary>
        /// Applies the AppSettings grid font to the three data grids. The template row styles and
        /// header rows keep the separate Font objects made during setup, and gridGames is not
        /// touched.
        /// </summary>
        public void Form_Update_FontStyle()
        {
            //
            //   UserGame
            //   
            this.gridUserGames.Font = new System.Drawing.Font(AppSettings.App_Grid_FontName, (float)AppSettings.App_Grid_FontSize, FontStyle.Regular);
            //
            //   Transactions
            //
            this.gridTransactions.Font = new System.Drawing.Font(AppSettings.App_Grid_FontName, (float)AppSettings.App_Grid_FontSize, FontStyle.Regular);
            //
            //   Search
            //
            this.gridSearch.Font = new System.Drawing.Font(AppSettings.App_Grid_FontName, (float)AppSettings.App_Grid_FontSize, FontStyle.Regular);
        }

        /// <summary>
        /// Returns a report grid for the current bank-roll tree selection: any transaction view
        /// maps to GetReport_Transactions and any user-game view to GetReport_Games.
        /// Search_Results, any other tree value, and any outlook view other than BankRoll all reach
        /// the final null, so callers must handle null.
        /// </summary>
        public GridControl Form_GetGridReport()
        {
            if (AppSettings.OutlookBar_ViewState == OutlookViewState.BankRoll)
            {
                switch (AppSettings.OutlookBar_TreeView_BankRollCtx)
                {
                    case TreeView_ViewState.Transaction_All:
                        return GridReports.GetReport_Transactions();
                    case TreeView_ViewState.Transaction_Deposit:
                        return GridReports.GetReport_Transactions();
                    case TreeView_ViewState.Transaction_Game:
                        return GridReports.GetReport_Transactions();
                    case TreeView_ViewState.Transaction_Expense:
                        return GridReports.GetReport_Transactions();
                    case TreeView_ViewState.Transaction_Withdraw:
                        return GridReports.GetReport_Transactions();
                    case TreeView_ViewState.UserGame_All:
                        return GridReports.GetReport_Games();
                    case TreeView_ViewState.UserGame_SitNGo:
                        return GridReports.GetReport_Games();
                    case TreeView_ViewState.UserGame_Ring:
                        return GridReports.GetReport_Games();
                    case TreeView_ViewState.UserGame_Table:
                        return GridReports.GetReport_Games();
                    case TreeView_ViewState.UserGame_Tournament:
                        return GridReports.GetReport_Games();
                }
            }
            return null;
        }

        /// <summary>
        /// Shows and refills the grid matching the current bank-roll tree selection. The three
        /// switches test the same value against separate case sets, so at most one runs. If the
        /// outlook view is not BankRoll or no case matches, the visible grid and its rows stay as
        /// they were.
        /// </summary>
        public void Form_Display()
        {
            // Cleared so that a transaction id picked in an earlier detail grid cannot enable the
            // detail menu items, or feed Expand and Delete, after the view changes.
            TransactionId = 0;

            if (AppSettings.OutlookBar_ViewState == OutlookViewState.BankRoll)
            {
                switch (AppSettings.OutlookBar_TreeView_BankRollCtx)
                {
                    case TreeView_ViewState.UserGame_All:
                    case TreeView_ViewState.UserGame_SitNGo:
                    case TreeView_ViewState.UserGame_Ring:
                    case TreeView_ViewState.UserGame_Table:
                    case TreeView_ViewState.UserGame_Tournament:
                        // Each branch shows its grid and gives it focus before hiding the others
                        // and refilling, so the keyboard shortcuts reach the visible grid.
                        this.gridUserGames.Visible = true;
                        this.gridUserGames.Focus();
                        this.gridGames.Visible = false;
                        this.gridTransactions.Visible = false;
                        this.gridSearch.Visible = false;
                        // _Form_Update_UserGame is reached only from these five cases, and it
                        // relies on that: each case has a branch there that assigns the user-game
                        // list.
                        _Form_Update_UserGame();
                        break;
                }


                switch (AppSettings.OutlookBar_TreeView_BankRollCtx)
                {
                    case TreeView_ViewState.Transaction_All:
                    case TreeView_ViewState.Transaction_Deposit:
                    case TreeView_ViewState.Transaction_Game:
                    case TreeView_ViewState.Transaction_Expense:
                    case TreeView_ViewState.Transaction_Withdraw:
                        this.gridTransactions.Visible = true;
                        this.gridTransactions.Focus();
                        this.gridGames.Visible = false;
                        this.gridUserGames.Visible = false;
                        this.gridSearch.Visible = false;
                        // Likewise, _Form_Update_Transactions has a branch for each of these five
                        // views.
                        _Form_Update_Transactions();
                        break;
                }

                switch (AppSettings.OutlookBar_TreeView_BankRollCtx)
                {
                    case TreeView_ViewState.Search_Results:
                        this.gridSearch.Visible = true;
                        this.gridSearch.Focus();
                        this.gridGames.Visible = false;
                        this.gridUserGames.Visible = false;
                        this.gridTransactions.Visible = false;
                        // The search refill reads only AppSettings.App_Search_Text; the date and
                        // venue settings play no part in it.
                        _Form_Update_Search();
                        break;
                }
            }
        }

        #endregion

        #region " Private Functions "

        /// <summary>
        /// Appends text to the debug file only when AppSettings.Application_DebugMode is on; every
        /// catch block in the refill methods logs through it before rethrowing.
        /// </summary>
        private void Write_Debug_Text(string Text)
        {
            if (AppSettings.Application_DebugMode)
            {
                FileFunctions.WriteText(AppSettings.Application_DebugFileName, Text);
            }
        }
        private void DataGrid_Setup_ALLUNBOUND_Columns()
        {
        }
        #endregion

        private void DataGrid_Resize(System.Object sender, System.EventArgs e)
        {
            if (MyDisposing)
                return;
            DataGrid_Resize();
        }
        private void DataGrid_Resize()
        {
        }

        #region " Setup - Display - Grid - Backup - Signup "
        /// <summary>
        /// Rebuilds gridUserGames: applies look and behaviour, attaches handlers, and creates the
        /// template row, header row and eighteen columns. It then restores saved widths, builds
        /// both menus and adds the nested detail template. EventsEnabled stays true throughout, so
        /// width changes made here are not saved.
        /// </summary>
        public void _Form_Setup_UserGame_Initialise()
        {
            EventsEnabled = true;
            this.gridUserGames.Clear();
            //
            //   gridUserGames
            //
            this.gridUserGames.Visible = true;
            this.gridUserGames.AllowDrop = false;
            // ReadOnly stops cell editing, while CanSelect and single selection still let the user
            // pick one row for the menus, keys and double-click to act on.
            this.gridUserGames.ReadOnly = true;
            this.gridUserGames.SelectionMode = SelectionMode.One;
            this.gridUserGames.CanSelect = true;
            // All data grids dock to fill the control and overlap, so visibility alone decides
            // which one the user sees.
            this.gridUserGames.Dock = DockStyle.Fill;
            this.gridUserGames.Font = new System.Drawing.Font(AppSettings.App_Grid_FontName, (float)AppSettings.App_Grid_FontSize, FontStyle.Regular);
            this.gridUserGames.RowSelectorPane.Width = 0;
            this.gridUserGames.RowSelectorPane.Visible = false;
            this.gridUserGames.BackColor = ColorFunctions.Grid_BackGround_Color;
            this.gridUserGames.SelectionForeColor = ColorFunctions.Grid_Selection_ForeColor;
            this.gridUserGames.SelectionBackColor = ColorFunctions.Grid_Selection_BackColor;
            this.gridUserGames.GridLineColor = ColorFunctions.Grid_Line_Color;
            this.gridUserGames.ScrollBars = GridScrollBars.None;
            //
            //   Events
            //
            this.gridUserGames.MouseDown += new MouseEventHandler(this.gridUserGames_MouseDown);
            // Grid-level key handlers. The mouse handler is attached both here and to each data
            // cell of the template below, so a click on a cell reaches gridUserGames_MouseDown as
            // well.
            this.gridUserGames.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridUserGame_KeyDown);
            this.gridUserGames.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.gridUserGame_KeyPress);
            //
            //   DataRow - GridControlStyle
            //
            DataRow dr = new DataRow();
            // A fresh template row replaces the designer's UserGameBasicRow. It is assigned before
            // the columns are added, and the cell lookups on DataRowTemplate below reach its cells
            // by column key.
            dr.ReadOnly = false;
            dr.CanBeSelected = true;
            dr.AllowCellNavigation = false;
            this.gridUserGames.DataRowTemplate = dr;
            // Two styles are added because Xceed cycles through DataRowTemplateStyles row by row,
            // so rows alternate between the 0 and 1 colour pairs.
            this.gridUserGames.DataRowTemplateStyles.Add(new VisualGridElementStyle());
            this.gridUserGames.DataRowTemplateStyles.Add(new VisualGridElementStyle());

            this.gridUserGames.DataRowTemplateStyles[0].BackColor = ColorFunctions.Grid_DataRow_BackColor0;
            this.gridUserGames.DataRowTemplateStyles[0].ForeColor = ColorFunctions.Grid_DataRow_ForeColor0;
            this.gridUserGames.DataRowTemplateStyles[1].BackColor = ColorFunctions.Grid_DataRow_BackColor1;
            this.gridUserGames.DataRowTemplateStyles[1].ForeColor = ColorFunctions.Grid_DataRow_ForeColor1;
            // The row styles get their own Font objects built from the grid font at this moment,
            // so they keep this family and size.
            this.gridUserGames.DataRowTemplateStyles[0].Font = new System.Drawing.Font(this.gridUserGames.Font.FontFamily.Name, this.gridUserGames.Font.Size, System.Drawing.FontStyle.Regular);
            this.gridUserGames.DataRowTemplateStyles[1].Font = new System.Drawing.Font(this.gridUserGames.Font.FontFamily.Name, this.gridUserGames.Font.Size, System.Drawing.FontStyle.Regular);

            //
            //   FixedHeaderRows
            //
            Xceed.Grid.ColumnManagerRow fhr = new Xceed.Grid.ColumnManagerRow();
            // The header row lets the user sort by clicking a column; its 16-pixel height matches
            // the data rows set during refill.
            fhr.AllowSort = true;
            fhr.Height = 16;
            fhr.Font = new System.Drawing.Font(this.gridUserGames.Font.FontFamily.Name, this.gridUserGames.Font.Size, System.Drawing.FontStyle.Regular);
            fhr.BackColor = ColorFunctions.Grid_HeaderRow_BackColor;
            fhr.ForeColor = ColorFunctions.Grid_HeaderRow_ForeColor;
            this.gridUserGames.FixedHeaderRows.Add(fhr);

            //
            // Setup Columns
            //
            this.gridUserGames.Columns.Add(new Xceed.Grid.Column(CONST_ID, typeof(System.String)));
            // Every refill and handler finds cells by these column keys. The captions set further
            // down differ: FCampaign is shown as Name, FVenue as Game and FType as Date. The icon
            // column holds image bytes produced by ImageFunctions.GetByteArray.
            this.gridUserGames.Columns.Add(new Xceed.Grid.Column("FIcon", System.Type.GetType("System.Byte[]")));
            this.gridUserGames.Columns.Add(new Xceed.Grid.Column("FCampaign", typeof(string)));
            this.gridUserGames.Columns.Add(new Xceed.Grid.Column("FVenue", typeof(string)));
            this.gridUserGames.Columns.Add(new Xceed.Grid.Column("FType", typeof(System.DateTime)));
            this.gridUserGames.Columns.Add(new Xceed.Grid.Column("FTotal_Winloss", typeof(System.Double)));
            this.gridUserGames.Columns.Add(new Xceed.Grid.Column("FTotal_CashIn", typeof(System.Double)));
            this.gridUserGames.Columns.Add(new Xceed.Grid.Column("FTotal_CashOut", typeof(System.Double)));
            this.gridUserGames.Columns.Add(new Xceed.Grid.Column("FTotal_Commission", typeof(System.Double)));
            this.gridUserGames.Columns.Add(new Xceed.Grid.Column("FTotal_TimesPlayed", typeof(System.Int32)));
            // Declared as text, unlike the numeric totals around it, and shown under the Hours
            // caption.
            this.gridUserGames.Columns.Add(new Xceed.Grid.Column("FTotal_MinutesPlayed", typeof(System.String)));
            this.gridUserGames.Columns.Add(new Xceed.Grid.Column("FWinLoss_Ratio", typeof(System.Double)));
            this.gridUserGames.Columns.Add(new Xceed.Grid.Column("FWinLoss_Ave", typeof(System.Double)));
            this.gridUserGames.Columns.Add(new Xceed.Grid.Column("FWinLoss_StdDev", typeof(System.Double)));
            this.gridUserGames.Columns.Add(new Xceed.Grid.Column("FWinLoss_ROI", typeof(System.Double)));
            this.gridUserGames.Columns.Add(new Xceed.Grid.Column("FWinLoss_HourStdDev", typeof(System.Double)));
            this.gridUserGames.Columns.Add(new Xceed.Grid.Column("FWinLoss_HourRate", typeof(System.Double)));
            this.gridUserGames.Columns.Add(new Xceed.Grid.Column("Notes", typeof(System.String)));

            //
            // Events
            //
            ((VisualGridElement)((CellRow)this.gridUserGames.DataRowTemplate).Cells["FCampaign"]).MouseDown += new MouseEventHandler(gridUserGames_MouseDown);
            ((VisualGridElement)((CellRow)this.gridUserGames.DataRowTemplate).Cells["FVenue"]).MouseDown += new MouseEventHandler(gridUserGames_MouseDown);
            ((VisualGridElement)((CellRow)this.gridUserGames.DataRowTemplate).Cells["FType"]).MouseDown += new MouseEventHandler(gridUserGames_MouseDown);
            ((VisualGridElement)((CellRow)this.gridUserGames.DataRowTemplate).Cells["FTotal_Winloss"]).MouseDown += new MouseEventHandler(gridUserGames_MouseDown);
            ((VisualGridElement)((CellRow)this.gridUserGames.DataRowTemplate).Cells["FTotal_CashIn"]).MouseDown += new MouseEventHandler(gridUserGames_MouseDown);
            ((VisualGridElement)((CellRow)this.gridUserGames.DataRowTemplate).Cells["FTotal_CashOut"]).MouseDown += new MouseEventHandler(gridUserGames_MouseDown);
            ((VisualGridElement)((CellRow)this.gridUserGames.DataRowTemplate).Cells["FTotal_Commission"]).MouseDown += new MouseEventHandler(gridUserGames_MouseDown);
            ((VisualGridElement)((CellRow)this.gridUserGames.DataRowTemplate).Cells["FTotal_TimesPlayed"]).MouseDown += new MouseEventHandler(gridUserGames_MouseDown);
            ((VisualGridElement)((CellRow)this.gridUserGames.DataRowTemplate).Cells["FTotal_MinutesPlayed"]).MouseDown += new MouseEventHandler(gridUserGames_MouseDown);
            ((VisualGridElement)((CellRow)this.gridUserGames.DataRowTemplate).Cells["FWinLoss_Ratio"]).MouseDown += new MouseEventHandler(gridUserGames_MouseDown);
            ((VisualGridElement)((CellRow)this.gridUserGames.DataRowTemplate).Cells["FWinLoss_Ave"]).MouseDown += new MouseEventHandler(gridUserGames_MouseDown);
            ((VisualGridElement)((CellRow)this.gridUserGames.DataRowTemplate).Cells["FWinLoss_StdDev"]).MouseDown += new MouseEventHandler(gridUserGames_MouseDown);
            ((VisualGridElement)((CellRow)this.gridUserGames.DataRowTemplate).Cells["FWinLoss_ROI"]).MouseDown += new MouseEventHandler(gridUserGames_MouseDown);
            ((VisualGridElement)((CellRow)this.gridUserGames.DataRowTemplate).Cells["FWinLoss_HourStdDev"]).MouseDown += new MouseEventHandler(gridUserGames_MouseDown);
            ((VisualGridElement)((CellRow)this.gridUserGames.DataRowTemplate).Cells["FWinLoss_HourRate"]).MouseDown += new MouseEventHandler(gridUserGames_MouseDown);
            ((VisualGridElement)((CellRow)this.gridUserGames.DataRowTemplate).Cells["Notes"]).MouseDown += new MouseEventHandler(gridUserGames_MouseDown);

            // Width changes on the data columns all go to DataGrid_Column_Width_Changed. The id
            // and icon columns are not subscribed, which lets that handler reset the icon width
            // without calling itself again.
            this.gridUserGames.Columns["FCampaign"].WidthChanged += new EventHandler(DataGrid_Column_Width_Changed);
            this.gridUserGames.Columns["FVenue"].WidthChanged += new EventHandler(DataGrid_Column_Width_Changed);
            this.gridUserGames.Columns["FType"].WidthChanged += new EventHandler(DataGrid_Column_Width_Changed);
            this.gridUserGames.Columns["FTotal_Winloss"].WidthChanged += new EventHandler(DataGrid_Column_Width_Changed);
            this.gridUserGames.Columns["FTotal_CashIn"].WidthChanged += new EventHandler(DataGrid_Column_Width_Changed);
            this.gridUserGames.Columns["FTotal_CashOut"].WidthChanged += new EventHandler(DataGrid_Column_Width_Changed);
            this.gridUserGames.Columns["FTotal_Commission"].WidthChanged += new EventHandler(DataGrid_Column_Width_Changed);
            this.gridUserGames.Columns["FTotal_TimesPlayed"].WidthChanged += new EventHandler(DataGrid_Column_Width_Changed);
            this.gridUserGames.Columns["FTotal_MinutesPlayed"].WidthChanged += new EventHandler(DataGrid_Column_Width_Changed);
            this.gridUserGames.Columns["FWinLoss_Ratio"].WidthChanged += new EventHandler(DataGrid_Column_Width_Changed);
            this.gridUserGames.Columns["FWinLoss_Ave"].WidthChanged += new EventHandler(DataGrid_Column_Width_Changed);
            this.gridUserGames.Columns["FWinLoss_StdDev"].WidthChanged += new EventHandler(DataGrid_Column_Width_Changed);
            this.gridUserGames.Columns["FWinLoss_ROI"].WidthChanged += new EventHandler(DataGrid_Column_Width_Changed);
            this.gridUserGames.Columns["FWinLoss_HourStdDev"].WidthChanged += new EventHandler(DataGrid_Column_Width_Changed);
            this.gridUserGames.Columns["FWinLoss_HourRate"].WidthChanged += new EventHandler(DataGrid_Column_Width_Changed);
            this.gridUserGames.Columns["Notes"].WidthChanged += new EventHandler(DataGrid_Column_Width_Changed);
            //
            // Column Setup
            //
            GridFunctions.Setup_Grid_TextColumn(gridUserGames, CONST_ID, string.Empty, string.Empty, string.Empty, 30, Xceed.Grid.HorizontalAlignment.Left, false, 0);
            // The icon column's width comes from AppSettings.CONST_GRID_ICON_WIDTH; the id column
            // before it is the only one passed false, with width 30.
            GridFunctions.Setup_Grid_BitmapColumn(gridUserGames, "FIcon", string.Empty, AppSettings.CONST_GRID_ICON_WIDTH, Xceed.Grid.HorizontalAlignment.Left, true, 1);
            // These calls give each column its caption, display type and a starting width of 100;
            // the saved settings overwrite those widths straight after.
            GridFunctions.Setup_Grid_TextColumn(gridUserGames, "FCampaign", "Name", string.Empty, string.Empty, 100, Xceed.Grid.HorizontalAlignment.Left, true, 2);
            GridFunctions.Setup_Grid_TextColumn(gridUserGames, "FVenue", "Game", string.Empty, string.Empty, 100, Xceed.Grid.HorizontalAlignment.Left, true, 3);
            GridFunctions.Setup_Grid_DateTimeColumn(gridUserGames, "FType", "Date", string.Empty, string.Empty, 100, Xceed.Grid.HorizontalAlignment.Left, true, 4);
            GridFunctions.Setup_Grid_CurrencyColumn(gridUserGames, "FTotal_CashIn", "In", string.Empty, string.Empty, 100, true, 5);
            GridFunctions.Setup_Grid_CurrencyColumn(gridUserGames, "FTotal_CashOut", "Out", string.Empty, string.Empty, 100, true, 6);
            GridFunctions.Setup_Grid_CurrencyColumn(gridUserGames, "FTotal_Winloss", "Win", string.Empty, string.Empty, 100, true, 7);
            GridFunctions.Setup_Grid_CurrencyColumn(gridUserGames, "FTotal_Commission", "Commission", string.Empty, string.Empty, 100, true, 8);
            GridFunctions.Setup_Grid_IntegerColumn(gridUserGames, "FTotal_TimesPlayed", "Sessions", string.Empty, string.Empty, 100, true, 9);
            GridFunctions.Setup_Grid_TextColumn(gridUserGames, "FTotal_MinutesPlayed", "Hours", string.Empty, string.Empty, 100, Xceed.Grid.HorizontalAlignment.Left, true, 10);
            GridFunctions.Setup_Grid_PercentageColumn(gridUserGames, "FWinLoss_Ratio", "Rank", string.Empty, string.Empty, 100, true, 11);
            GridFunctions.Setup_Grid_CurrencyColumn(gridUserGames, "FWinLoss_Ave", "Average", string.Empty, string.Empty, 100, true, 12);
            GridFunctions.Setup_Grid_CurrencyColumn(gridUserGames, "FWinLoss_StdDev", "Std Dev", string.Empty, string.Empty, 100, true, 13);
            GridFunctions.Setup_Grid_PercentageColumn(gridUserGames, "FWinLoss_ROI", "ROI", string.Empty, string.Empty, 100, true, 14);
            GridFunctions.Setup_Grid_CurrencyColumn(gridUserGames, "FWinLoss_HourStdDev", "Hourly Std Dev", string.Empty, string.Empty, 100, true, 15);
            GridFunctions.Setup_Grid_CurrencyColumn(gridUserGames, "FWinLoss_HourRate", "Hourly", string.Empty, string.Empty, 100, true, 16);
            GridFunctions.Setup_Grid_TextColumn(gridUserGames, "Notes", "Notes", string.Empty, string.Empty, 100, Xceed.Grid.HorizontalAlignment.Left, true, 17);
            // Saved widths replace the defaults of 100 on columns 2 to 17, using ColWidth1 to
            // ColWidth16 in order. Setting column 2 raises WidthChanged. Without EventsEnabled
            // being true, the handler would then save all sixteen widths while columns 3 to 17
            // were still 100, overwriting the saved values.
            GridFunctions.Set_Column_Width(gridUserGames.Columns[2], AppSettings.DataGrid_Main_Game_ColWidth1);
            GridFunctions.Set_Column_Width(gridUserGames.Columns[3], AppSettings.DataGrid_Main_Game_ColWidth2);
            GridFunctions.Set_Column_Width(gridUserGames.Columns[4], AppSettings.DataGrid_Main_Game_ColWidth3);
            GridFunctions.Set_Column_Width(gridUserGames.Columns[5], AppSettings.DataGrid_Main_Game_ColWidth4);
            GridFunctions.Set_Column_Width(gridUserGames.Columns[6], AppSettings.DataGrid_Main_Game_ColWidth5);
            GridFunctions.Set_Column_Width(gridUserGames.Columns[7], AppSettings.DataGrid_Main_Game_ColWidth6);
            GridFunctions.Set_Column_Width(gridUserGames.Columns[8], AppSettings.DataGrid_Main_Game_ColWidth7);
            GridFunctions.Set_Column_Width(gridUserGames.Columns[9], AppSettings.DataGrid_Main_Game_ColWidth8);
            GridFunctions.Set_Column_Width(gridUserGames.Columns[10], AppSettings.DataGrid_Main_Game_ColWidth9);
            GridFunctions.Set_Column_Width(gridUserGames.Columns[11], AppSettings.DataGrid_Main_Game_ColWidth10);
            GridFunctions.Set_Column_Width(gridUserGames.Columns[12], AppSettings.DataGrid_Main_Game_ColWidth11);
            GridFunctions.Set_Column_Width(gridUserGames.Columns[13], AppSettings.DataGrid_Main_Game_ColWidth12);
            GridFunctions.Set_Column_Width(gridUserGames.Columns[14], AppSettings.DataGrid_Main_Game_ColWidth13);
            GridFunctions.Set_Column_Width(gridUserGames.Columns[15], AppSettings.DataGrid_Main_Game_ColWidth14);
            GridFunctions.Set_Column_Width(gridUserGames.Columns[16], AppSettings.DataGrid_Main_Game_ColWidth15);
            GridFunctions.Set_Column_Width(gridUserGames.Columns[17], AppSettings.DataGrid_Main_Game_ColWidth16);

            // Builds both the user-game menu and the detail-row menu, and attaches the user-game
            // menu to the grid.
            _Form_Setup_UserGames_PopUpMenu();

            //
            //   Setup the All Transactions Detail
            //
            DetailGrid dg = new DetailGrid();
            //
            //   FixedHeaderRows
            //
            fhr = new Xceed.Grid.ColumnManagerRow();
            fhr.AllowSort = false;
            fhr.AllowColumnResize = false;
            fhr.AllowColumnReorder = false;
            fhr.AllowSort = false;
            fhr.Height = 16;
            fhr.Font = new System.Drawing.Font(this.gridUserGames.Font.FontFamily.Name, this.gridUserGames.Font.Size, System.Drawing.FontStyle.Regular);
            fhr.BackColor = ColorFunctions.Grid_HeaderRow_BackColor;
            fhr.ForeColor = ColorFunctions.Grid_HeaderRow_ForeColor;
            dg.HeaderRows.Add(new Xceed.Grid.ColumnManagerRow());

            // Detail grid columns: CONST_ID carries the parent user game id and CONST_DELETED the
            // transaction id, both hidden with width 0. Every other cell holds preformatted text
            // rather than numbers.
            dg.Columns.Add(new Xceed.Grid.Column(CONST_ID, typeof(System.String)));
            dg.Columns.Add(new Xceed.Grid.Column(CONST_DELETED, typeof(System.String)));
            dg.Columns.Add(new Xceed.Grid.Column("FCampaign", typeof(System.String)));
            dg.Columns.Add(new Xceed.Grid.Column("FCashIn", typeof(System.String)));
            dg.Columns.Add(new Xceed.Grid.Column("FCashOut", typeof(System.String)));
            dg.Columns.Add(new Xceed.Grid.Column("FWinLoss", typeof(System.String)));
            dg.Columns.Add(new Xceed.Grid.Column("FWinLoss_ROI", typeof(System.String)));
            dg.Columns.Add(new Xceed.Grid.Column("FWinLoss_HourRate", typeof(System.String)));
            dg.Columns.Add(new Xceed.Grid.Column("FName", typeof(System.String)));
            // Added as the template from which Xceed creates a detail grid under each user-game
            // row. The style and column setup below still changes this same template object.
            this.gridUserGames.DetailGridTemplates.Add(dg);
            //
            //   DataRow GridStyles
            //
            dg.DataRowTemplateStyles.Add(new VisualGridElementStyle());
            // Same two-style alternation as the parent rows.
            dg.DataRowTemplateStyles.Add(new VisualGridElementStyle());

            dg.DataRowTemplateStyles[0].BackColor = ColorFunctions.Grid_DataRow_BackColor0;
            dg.DataRowTemplateStyles[0].ForeColor = ColorFunctions.Grid_DataRow_ForeColor0;
            dg.DataRowTemplateStyles[1].BackColor = ColorFunctions.Grid_DataRow_BackColor1;
            dg.DataRowTemplateStyles[1].ForeColor = ColorFunctions.Grid_DataRow_ForeColor1;
            dg.DataRowTemplateStyles[0].Font = new System.Drawing.Font(this.gridUserGames.Font.FontFamily.Name, this.gridUserGames.Font.Size, System.Drawing.FontStyle.Regular);
            dg.DataRowTemplateStyles[1].Font = new System.Drawing.Font(this.gridUserGames.Font.FontFamily.Name, this.gridUserGames.Font.Size, System.Drawing.FontStyle.Regular);
            //
            //   Events
            //
            ((VisualGridElement)((CellRow)dg.DataRowTemplate).Cells["FCampaign"]).MouseDown += new MouseEventHandler(gridDetail_MouseDown);
            ((VisualGridElement)((CellRow)dg.DataRowTemplate).Cells["FCashIn"]).MouseDown += new MouseEventHandler(gridDetail_MouseDown);
            ((VisualGridElement)((CellRow)dg.DataRowTemplate).Cells["FCashOut"]).MouseDown += new MouseEventHandler(gridDetail_MouseDown);
            ((VisualGridElement)((CellRow)dg.DataRowTemplate).Cells["FWinLoss"]).MouseDown += new MouseEventHandler(gridDetail_MouseDown);
            ((VisualGridElement)((CellRow)dg.DataRowTemplate).Cells["FWinLoss_ROI"]).MouseDown += new MouseEventHandler(gridDetail_MouseDown);
            ((VisualGridElement)((CellRow)dg.DataRowTemplate).Cells["FWinLoss_HourRate"]).MouseDown += new MouseEventHandler(gridDetail_MouseDown);
            ((VisualGridElement)((CellRow)dg.DataRowTemplate).Cells["FName"]).MouseDown += new MouseEventHandler(gridDetail_MouseDown);
            //
            //   Column Setup
            //
            GridFunctions.Setup_Grid_TextColumn(dg, CONST_ID, string.Empty, string.Empty, string.Empty, 0, Xceed.Grid.HorizontalAlignment.Left, false, 0);
            GridFunctions.Setup_Grid_TextColumn(dg, CONST_DELETED, string.Empty, string.Empty, string.Empty, 0, Xceed.Grid.HorizontalAlignment.Left, false, 1);
            // Keys and captions differ here too: FCampaign shows the transaction date and FName
            // shows the minutes under Hours. Widths come from the DataGrid_DataEntry_Trans
            // settings, and no handler in this control saves them back.
            GridFunctions.Setup_Grid_TextColumn(dg, "FCampaign", "Date", string.Empty, string.Empty, AppSettings.DataGrid_DataEntry_Trans_ColWidth1, Xceed.Grid.HorizontalAlignment.Left, true, 2);
            GridFunctions.Setup_Grid_TextColumn(dg, "FCashIn", "In", string.Empty, string.Empty, AppSettings.DataGrid_DataEntry_Trans_ColWidth2, Xceed.Grid.HorizontalAlignment.Right, true, 3);
            GridFunctions.Setup_Grid_TextColumn(dg, "FCashOut", "Out", string.Empty, string.Empty, AppSettings.DataGrid_DataEntry_Trans_ColWidth3, Xceed.Grid.HorizontalAlignment.Right, true, 4);
            GridFunctions.Setup_Grid_TextColumn(dg, "FWinLoss", "Win", string.Empty, string.Empty, AppSettings.DataGrid_DataEntry_Trans_ColWidth4, Xceed.Grid.HorizontalAlignment.Right, true, 5);
            GridFunctions.Setup_Grid_TextColumn(dg, "FWinLoss_ROI", "ROI", string.Empty, string.Empty, AppSettings.DataGrid_DataEntry_Trans_ColWidth5, Xceed.Grid.HorizontalAlignment.Right, true, 6);
            GridFunctions.Setup_Grid_TextColumn(dg, "FWinLoss_HourRate", "Hourly", string.Empty, string.Empty, AppSettings.DataGrid_DataEntry_Trans_ColWidth6, Xceed.Grid.HorizontalAlignment.Right, true, 7);
            GridFunctions.Setup_Grid_TextColumn(dg, "FName", "Hours", string.Empty, string.Empty, AppSettings.DataGrid_DataEntry_Trans_ColWidth12, Xceed.Grid.HorizontalAlignment.Right, true, 8);

            // Detail grids start collapsed; gridUserGames_InitializingDetailGrid expands only the
            // one whose parent id equals AppSettings.App_UserGameCtx.
            gridUserGames.DetailGridTemplates[0].Collapse();
            gridUserGames.DetailGridTemplates[0].ShowTreeLines = false;
            // Each detail grid's rows are written in this handler when the grid creates that
            // detail grid, not during _Form_Update_UserGame.
            gridUserGames.InitializingDetailGrid += new InitializingDetailGridEventHandler(gridUserGames_InitializingDetailGrid);
            EventsEnabled = false;
        }

        /// <summary>
        /// Refills gridUserGames for the current user-game view. It reads the matching games and
        /// statistics and writes one row per game. It then adds a bold totals row taken from the
        /// statistics rather than summed from the rows, and restores the current row. A failure in
        /// either phase is logged and rethrown as a new Exception carrying only the message.
        /// </summary>
        private void _Form_Update_UserGame()
        {
            DataRow dr = null;
            EventsEnabled = true;
            UserGames userGames = null;
            Statistics statistics = null;
            // Tag is refreshed only for a positive context, so after New (context -1) it keeps the
            // previous game's id.
            if (AppSettings.App_UserGameCtx > 0)
                this.gridUserGames.Tag = AppSettings.App_UserGameCtx.ToString();

            //------------------------------------------
            //	Read Appropriate UserGames from database
            //-------------------------------
            try
            {
                // Each branch sets the commission column's visibility: shown for Tournament,
                // SitNGo and All, hidden for Ring and Table. It then reads games filtered by the
                // search dates and venue, whether or not App_Search_Enabled is set.
                if (AppSettings.OutlookBar_TreeView_BankRollCtx == TreeView_ViewState.UserGame_Tournament)
                {
                    this.gridUserGames.Columns["FTotal_Commission"].Visible = true;
                    userGames = UserGameServices.ReadAll2(GameType.Tournament, AppSettings.App_Search_DateFrom, AppSettings.App_Search_DateTo, AppSettings.App_Search_VenueId);
                    // With searching on, the totals use the same game type and filters as the
                    // list. Otherwise they come from the unfiltered StatisticsType figures, so the
                    // totals row can cover games the filtered list does not show.
                    if (AppSettings.App_Search_Enabled)
                    {
                        statistics = StatisticsServices.Read(GameType.Tournament, AppSettings.App_Search_DateFrom, AppSettings.App_Search_DateTo, AppSettings.App_Search_VenueId); ;
                    }
                    else
                    {
                        statistics = StatisticsServices.Read(StatisticsType.Tournament);
                    }
                }
                else if (AppSettings.OutlookBar_TreeView_BankRollCtx == TreeView_ViewState.UserGame_Ring)
                {
                    this.gridUserGames.Columns["FTotal_Commission"].Visible = false;
                    userGames = UserGameServices.ReadAll2(GameType.Ring, AppSettings.App_Search_DateFrom, AppSettings.App_Search_DateTo, AppSettings.App_Search_VenueId);
                    if (AppSettings.App_Search_Enabled)
                    {
                        statistics = StatisticsServices.Read(GameType.Ring, AppSettings.App_Search_DateFrom, AppSettings.App_Search_DateTo, AppSettings.App_Search_VenueId); ;
                    }
                    else
                    {
                        statistics = StatisticsServices.Read(StatisticsType.Ring);
                    }
                }
                else if (AppSettings.OutlookBar_TreeView_BankRollCtx == TreeView_ViewState.UserGame_Table)
                {
                    this.gridUserGames.Columns["FTotal_Commission"].Visible = false;
                    userGames = UserGameServices.ReadAll2(GameType.Table, AppSettings.App_Search_DateFrom, AppSettings.App_Search_DateTo, AppSettings.App_Search_VenueId);
                    if (AppSettings.App_Search_Enabled)
                    {
                        statistics = StatisticsServices.Read(GameType.Table, AppSettings.App_Search_DateFrom, AppSettings.App_Search_DateTo, AppSettings.App_Search_VenueId); ;
                    }
                    else
                    {
                        statistics = StatisticsServices.Read(StatisticsType.Table);
                    }
                }
                else if (AppSettings.OutlookBar_TreeView_BankRollCtx == TreeView_ViewState.UserGame_SitNGo)
                {
                    this.gridUserGames.Columns["FTotal_Commission"].Visible = true;
                    userGames = UserGameServices.ReadAll2(GameType.SitAndGo, AppSettings.App_Search_DateFrom, AppSettings.App_Search_DateTo, AppSettings.App_Search_VenueId);
                    if (AppSettings.App_Search_Enabled)
                    {
                        statistics = StatisticsServices.Read(GameType.SitAndGo, AppSettings.App_Search_DateFrom, AppSettings.App_Search_DateTo, AppSettings.App_Search_VenueId); ;
                    }
                    else
                    {
                        statistics = StatisticsServices.Read(StatisticsType.SitAndGo);
                    }
                }
                else if (AppSettings.OutlookBar_TreeView_BankRollCtx == TreeView_ViewState.UserGame_All)
                {
                    this.gridUserGames.Columns["FTotal_Commission"].Visible = true;
                    // The All view passes GameType.Null and StatisticsType.AllTypes in place of a
                    // single type.
                    userGames = UserGameServices.ReadAll2(GameType.Null, AppSettings.App_Search_DateFrom, AppSettings.App_Search_DateTo, AppSettings.App_Search_VenueId);
                    if (AppSettings.App_Search_Enabled)
                    {
                        statistics = StatisticsServices.Read(GameType.Null, AppSettings.App_Search_DateFrom, AppSettings.App_Search_DateTo, AppSettings.App_Search_VenueId); ;
                    }
                    else
                    {
                        statistics = StatisticsServices.Read(StatisticsType.AllTypes);
                    }
                }
            }
            catch (Exception ex)
            {
                // Reset here because the finally block that normally clears the flag belongs to
                // the later try and is never reached from this one.
                EventsEnabled = false;
                Write_Debug_Text("DataGrid_Update_UserGame_Grid Method :" + ex.Message);
                throw new Exception("DataGrid_Update_UserGame_Grid Method :" + ex.Message);
            }

            try
            {
                // Rows are cleared and added between BeginInit and EndInit, grouping the whole
                // refill into one initialisation batch.
                GridFunctions.ClearGrid(this.gridUserGames);
                this.gridUserGames.BeginInit();
                foreach (UserGame item in userGames.Items)
                {
                    dr = this.gridUserGames.DataRows.AddNew();
                    dr.Height = 16;
                    // Rows with IconId 0 or less get no icon; a positive IconId is used directly
                    // as the imageList position.
                    if (item.IconId > 0)
                        ((CellRow)dr).Cells["FIcon"].Value = ImageFunctions.GetByteArray(imageList.Images[item.IconId]);
                    ((CellRow)dr).Cells[CONST_ID].Value = item.Id.ToString();
                    ((CellRow)dr).Cells["FCampaign"].Value = item.Name;
                    // A game without a venue shows an empty Game cell instead of failing on
                    // Venue.Name.
                    if (item.Venue == null)
                        ((CellRow)dr).Cells["FVenue"].Value = string.Empty;
                    else
                        ((CellRow)dr).Cells["FVenue"].Value = StringFunctions.GetString(item.Venue.Name, string.Empty);
                    ((CellRow)dr).Cells["FType"].Value = item.UpdatedDate;
                    // Money, percentage, count and minute cells go through the GridFunctions
                    // formatters rather than direct assignment; the Date column above takes the
                    // game's UpdatedDate.
                    GridFunctions.FormatCellCurrency(((CellRow)dr).Cells["FTotal_Winloss"], item.Total_WinLoss);
                    GridFunctions.FormatCellCurrency(((CellRow)dr).Cells["FTotal_CashIn"], item.Total_CashIn);
                    GridFunctions.FormatCellCurrency(((CellRow)dr).Cells["FTotal_CashOut"], item.Total_CashOut);
                    GridFunctions.FormatCellCurrency(((CellRow)dr).Cells["FTotal_Commission"], item.Total_Commission);
                    GridFunctions.FormatCellCurrency(((CellRow)dr).Cells["FWinLoss_Ave"], item.WinLoss_Ave);
                    GridFunctions.FormatCellCurrency(((CellRow)dr).Cells["FWinLoss_StdDev"], item.WinLoss_StdDev);
                    GridFunctions.FormatCellCurrency(((CellRow)dr).Cells["FWinLoss_HourStdDev"], item.WinLoss_HourStdDev);
                    GridFunctions.FormatCellCurrency(((CellRow)dr).Cells["FWinLoss_HourRate"], item.WinLoss_HourRate);
                    GridFunctions.FormatCellPercentage(((CellRow)dr).Cells["FWinLoss_Ratio"], item.WinLoss_Ratio);
                    GridFunctions.FormatCellPercentage(((CellRow)dr).Cells["FWinLoss_ROI"], item.WinLoss_ROI);
                    GridFunctions.FormatCellInteger(((CellRow)dr).Cells["FTotal_TimesPlayed"], item.Total_TimesPlayed);
                    GridFunctions.FormatCellMinutes2(((CellRow)dr).Cells["FTotal_MinutesPlayed"], item.Total_MinutesPlayed);
                    ((CellRow)dr).Cells["Notes"].Value = StringFunctions.GetStringFromRTF(item.Notes);
                    ((CellRow)dr).EndEdit();
                }
                //
                //  Add Total Row to the GridControl (bottom)
                //
                dr = null;
                // The totals row is created like a data row, given the total colour and a bold
                // font, then added to FixedFooterRows to keep it at the bottom. Only its numeric
                // cells are set; its id cell is left unset.
                dr = this.gridUserGames.DataRows.AddNew();
                dr.BackColor = ColorFunctions.Grid_Total_BackColour;
                dr.Height = 16;
                // Every total comes from the statistics object; none is recomputed from the rows
                // above.
                GridFunctions.FormatCellCurrency(((CellRow)dr).Cells["FTotal_Winloss"], statistics.Total_WinLoss);
                GridFunctions.FormatCellCurrency(((CellRow)dr).Cells["FTotal_CashIn"], statistics.Total_CashIn);
                GridFunctions.FormatCellCurrency(((CellRow)dr).Cells["FTotal_CashOut"], statistics.Total_CashOut);
                GridFunctions.FormatCellCurrency(((CellRow)dr).Cells["FTotal_Commission"], statistics.Total_Commission);
                GridFunctions.FormatCellInteger(((CellRow)dr).Cells["FTotal_TimesPlayed"], statistics.Total_TimesPlayed);
                GridFunctions.FormatCellMinutes2(((CellRow)dr).Cells["FTotal_MinutesPlayed"], statistics.Total_MinutesPlayed);
                GridFunctions.FormatCellCurrency(((CellRow)dr).Cells["FWinLoss_Ave"], statistics.WinLoss_Ave);
                GridFunctions.FormatCellCurrency(((CellRow)dr).Cells["FWinLoss_StdDev"], statistics.WinLoss_StdDev);
                GridFunctions.FormatCellCurrency(((CellRow)dr).Cells["FWinLoss_HourStdDev"], statistics.WinLoss_HourStdDev);
                GridFunctions.FormatCellCurrency(((CellRow)dr).Cells["FWinLoss_HourRate"], statistics.WinLoss_HourRate);
                GridFunctions.FormatCellPercentage(((CellRow)dr).Cells["FWinLoss_Ratio"], statistics.WinLoss_Ratio);
                GridFunctions.FormatCellPercentage(((CellRow)dr).Cells["FWinLoss_ROI"], statistics.WinLoss_ROI);

                ((GridElement)dr).Font = new System.Drawing.Font(AppSettings.App_Grid_FontName, (float)AppSettings.App_Grid_FontSize, FontStyle.Bold);
                this.gridUserGames.FixedFooterRows.Add(dr);

                // EndInit comes before ContextCurrentRowRestore, so the current row is restored on
                // the finished row set.
                this.gridUserGames.EndInit();
                //------------------------------------------
                //  Position the Cursor if there is a saved Ctx
                //-------------------------------
                GridFunctions.ContextCurrentRowRestore(this.gridUserGames, CONST_ID);
            }
            catch (Exception ex)
            {
                Write_Debug_Text("DataGrid_Update_UserGame_Grid Method :" + ex.Message);
                throw new Exception("DataGrid_Update_UserGame_Grid Method :" + ex.Message);
            }
            finally
            {
                // Clears the guard whether population succeeded or threw.
                EventsEnabled = false;
            }
        }
        /// <summary>
        /// Fills one nested detail grid when Xceed initialises it under a user-game row. The parent
        /// row's CONST_ID gives the game id. Game transactions for the current campaign and that
        /// game are listed, each with its id in CONST_DELETED and a click handler. A bold totals
        /// row computed from those transactions follows.
        /// </summary>
        private void gridUserGames_InitializingDetailGrid(object sender, Xceed.Grid.InitializingDetailGridEventArgs e)
        {

            Transactions transactions = null;
            string UserGameId = StringFunctions.GetString(((CellRow)e.Grid.ParentDataRow).Cells[CONST_ID].Value);
            // An empty id, or one that GetInteger does not turn into a positive number, leaves the
            // detail grid empty.
            if (UserGameId.Length > 0)
            {
                int ugid = StringFunctions.GetInteger(UserGameId);
                if (ugid > 0)
                {
                    // The detail grid of the game in App_UserGameCtx opens expanded, so the game
                    // the user last worked on shows its transactions after a refill.
                    if (ugid == AppSettings.App_UserGameCtx)
                        ((GroupBase)e.Grid).Expand();
                    //
                    //   Read Appropriate Transactions from database
                    //   
                    try
                    {
                        // Only game-type transactions are read, scoped to
                        // AppSettings.App_CampaignCtx and this game id.
                        transactions = TransactionServices.ReadAll2(AppSettings.App_CampaignCtx, ugid, TransactionType.Game);
                    }
                    catch (Exception ex)
                    {
                        Write_Debug_Text("DataGrid_Update_UserGame_InitializeNestedGrid Method :" + ex.Message);
                        throw new Exception("DataGrid_Update_UserGame_Grid Method :" + ex.Message);
                    }
                    //
                    //   Populate the NestedGrid
                    //
                    try
                    {

                        double W = 0;
                        double I = 0;
                        double O = 0;
                        int M = 0;
                        double H = 0;
                        double R = 0;
                        // Example: two sessions with cash in 50 and 30, cash out 80 and 10,
                        // win/loss 30 and -20, and 60 and 45 minutes leave I = 80, O = 90, W = 10
                        // and M = 105 for the totals row.
                        foreach (Transaction item in transactions.Items)
                        {
                            W = W + item.WinLoss;
                            I = I + item.CashIn;
                            O = O + item.CashOut;
                            M = M + item.MinutesPlayed;

                            // Each detail row stores the parent game id in CONST_ID and the
                            // transaction id in CONST_DELETED, which gridTransactions_Click and
                            // gridDetail_MouseDown read back.
                            DataRow dr1 = e.Grid.DataRows.AddNew();
                            ((CellRow)dr1).Cells[CONST_ID].Value = UserGameId;
                            ((CellRow)dr1).Cells[CONST_DELETED].Value = item.Id.ToString();
                            ((CellRow)dr1).Cells["FCampaign"].Value = item.UpdatedDate.ToString(AppSettings.App_DateFormat_Grid);
                            // Detail cells use the FormatCellDouble2, FormatCellPercentage2 and
                            // FormatCellMinutes2 variants, unlike the currency formatters of the
                            // parent grid.
                            GridFunctions.FormatCellDouble2(((CellRow)dr1).Cells["FCashIn"], item.CashIn);
                            GridFunctions.FormatCellDouble2(((CellRow)dr1).Cells["FCashOut"], item.CashOut);
                            GridFunctions.FormatCellDouble2(((CellRow)dr1).Cells["FWinLoss"], item.WinLoss);
                            GridFunctions.FormatCellPercentage2(((CellRow)dr1).Cells["FWinLoss_ROI"], item.WinLoss_ROI);
                            GridFunctions.FormatCellDouble2(((CellRow)dr1).Cells["FWinLoss_HourRate"], item.WinLoss_HourRate);
                            GridFunctions.FormatCellMinutes2(((CellRow)dr1).Cells["FName"], item.MinutesPlayed);
                            ((VisualGridElement)dr1).Click += new EventHandler(gridTransactions_Click);
                            ((CellRow)dr1).EndEdit();
                        }
                        //
                        //  Add Total Row to the NestedGrid (bottom)
                        //
                        DataRow dr = e.Grid.DataRows.AddNew(); ;
                        ((GridElement)dr).BackColor = ColorFunctions.Grid_Total_BackColour;
                        // With the sums from the example above, CalculateROI receives cash in 80
                        // and cash out 90, and CalculateWinLossHourRate receives win/loss 10 over
                        // 105 minutes.
                        H = MitaVios.CalculateROI(I, O);
                        R = MitaVios.CalculateWinLossHourRate(W, M);
                        ((CellRow)dr).Cells[CONST_DELETED].Value = string.Empty;
                        ((CellRow)dr).Cells[CONST_ID].Value = UserGameId;
                        // The totals row is the last ordinary data row of the detail grid, not a
                        // footer, and it gets no click handler. Its CONST_DELETED cell is empty,
                        // so clicking it leaves TransactionId at 0 in gridDetail_MouseDown.
                        GridFunctions.FormatCellDouble2(((CellRow)dr).Cells["FCashIn"], I);
                        GridFunctions.FormatCellDouble2(((CellRow)dr).Cells["FCashOut"], O);
                        GridFunctions.FormatCellDouble2(((CellRow)dr).Cells["FWinLoss"], W);
                        GridFunctions.FormatCellPercentage2(((CellRow)dr).Cells["FWinLoss_ROI"], H);
                        GridFunctions.FormatCellDouble2(((CellRow)dr).Cells["FWinLoss_HourRate"], R);
                        GridFunctions.FormatCellMinutes2(((CellRow)dr).Cells["FName"], M);
                        ((GridElement)dr).Font = new System.Drawing.Font(AppSettings.App_Grid_FontName, (float)AppSettings.App_Grid_FontSize, FontStyle.Bold);
                        ((CellRow)dr).EndEdit();
                    }
                    catch (Exception ex)
                    {
                        Write_Debug_Text("DataGrid_Update_UserGame_InitializeNestedGrid Method :" + ex.Message);
                        throw new Exception("DataGrid_Update_UserGame_InitializeNestedGrid Method :" + ex.Message);
                    }
                }
            }
        }
        /// <summary>
        /// New from the user-game menu or Ctrl+N stores -1 as the user-game context before raising
        /// NewClick; existing games are passed as positive ids.
        /// </summary>
        private void designNewEntry_Click(object sender, System.EventArgs e)
        {
            AppSettings.App_UserGameCtx = -1;
            Event_DataGrid_UserGame_NewClick();
        }
        /// <summary>
        /// Open reads the current row's id and raises EditClick only when it comes back positive.
        /// </summary>
        private void designOpenEntry_Click(object sender, System.EventArgs e)
        {
            int ctx = GridFunctions.GetCurrentCellInteger(this.gridUserGames, CONST_ID);
            if (ctx > 0)
            {
                AppSettings.App_UserGameCtx = ctx;
                Event_DataGrid_UserGame_EditClick();
            }
        }
        /// <summary>
        /// Bound to the Delete menu item and the Delete key; it raises the UserGame DeleteClick
        /// event for the current row's positive id.
        /// </summary>
        private void designHours_Click(object sender, System.EventArgs e)
        {
            int ctx = GridFunctions.GetCurrentCellInteger(this.gridUserGames, CONST_ID);
            if (ctx > 0)
            {
                AppSettings.App_UserGameCtx = ctx;
                Event_DataGrid_UserGame_DeleteClick();
            }
        }
        /// <summary>
        /// Data Entry applies the same positive-id check, then raises the UserGame DataEntryClick
        /// event.
        /// </summary>
        private void designDetailEntry_Click(object sender, System.EventArgs e)
        {
            int ctx = GridFunctions.GetCurrentCellInteger(this.gridUserGames, CONST_ID);
            if (ctx > 0)
            {
                AppSettings.App_UserGameCtx = ctx;
                Event_DataGrid_UserGame_DataEntryClick();
            }
        }
        /// <summary>
        /// New from the detail-row menu stores transaction context -1 and type Game before raising
        /// NewClick.
        /// </summary>
        private void newEntry_Click(object sender, System.EventArgs e)
        {
            AppSettings.App_TransactionCtx = -1;
            AppSettings.App_TransactionTypeCtx = TransactionType.Game;
            Event_DataGrid_Transaction_NewClick();
        }
        /// <summary>
        /// Expand from the detail-row menu uses the TransactionId captured by the last detail-row
        /// click, not the grid's current cell. It sets the type to Game because the detail grids
        /// list only game transactions.
        /// </summary>
        private void detailEntry_Click(object sender, System.EventArgs e)
        {
            if (TransactionId > 0)
            {
                AppSettings.App_TransactionCtx = TransactionId;
                AppSettings.App_TransactionTypeCtx = TransactionType.Game;
                Event_DataGrid_Transaction_EditClick();
            }
        }
        /// <summary>
        /// Delete from the detail-row menu, with the same TransactionId check and Game type as
        /// Expand.
        /// </summary>
        private void hours_Click(object sender, System.EventArgs e)
        {
            if (TransactionId > 0)
            {
                AppSettings.App_TransactionCtx = TransactionId;
                AppSettings.App_TransactionTypeCtx = TransactionType.Game;
                Event_DataGrid_Transaction_DeleteClick();
            }
        }
        /// <summary>
        /// User-game grid shortcuts: Ctrl+N for new, Delete, and Ctrl+O to open. Each check is
        /// independent, so a key event triggers only the matching action.
        /// </summary>
        private void gridUserGame_KeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.N && e.Control == true)
                designNewEntry_Click(null, System.EventArgs.Empty);

            if (e.KeyCode == System.Windows.Forms.Keys.Delete)
                designHours_Click(null, System.EventArgs.Empty);

            if (e.KeyCode == System.Windows.Forms.Keys.O && e.Control == true)
                designOpenEntry_Click(null, System.EventArgs.Empty);
        }

        /// <summary>
        /// Enter opens the current game, the same as Ctrl+O and a double-click.
        /// </summary>
        private void gridUserGame_KeyPress(System.Object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r') // ENTER
            {
                designOpenEntry_Click(null, System.EventArgs.Empty);
            }
        }
        private void gridDetail_KeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.N && e.Control == true)
                newEntry_Click(null, System.EventArgs.Empty);

            if (e.KeyCode == System.Windows.Forms.Keys.Delete)
                hours_Click(null, System.EventArgs.Empty);

            if (e.KeyCode == System.Windows.Forms.Keys.O && e.Control == true)
                detailEntry_Click(null, System.EventArgs.Empty);
        }
        private void gridDetail_KeyPress(System.Object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r') // ENTER
            {
                detailEntry_Click(null, System.EventArgs.Empty);
            }
        }
        /// <summary>
        /// Click handler attached to each detail row. It records the transaction id from
        /// CONST_DELETED. Only when that id is positive does it also set the Game type, the
        /// transaction context and the parent game context from CONST_ID. The cast expects a
        /// DataRow sender.
        /// </summary>
        private void gridTransactions_Click(object sender, System.EventArgs e)
        {
            DataRow dr = (DataRow)sender;
            if (dr != null)
            {
                TransactionId = StringFunctions.GetInteger(((CellRow)dr).Cells[CONST_DELETED].Value);
                if (TransactionId > 0)
                {
                    AppSettings.App_TransactionTypeCtx = TransactionType.Game;
                    AppSettings.App_TransactionCtx = TransactionId;
                    AppSettings.App_UserGameCtx = StringFunctions.GetInteger(((CellRow)dr).Cells[CONST_ID].Value);
                }
            }
        }
        /// <summary>
        /// Mouse handler on the detail template's cells. It resets TransactionId, then reads the
        /// clicked cell's row: CONST_DELETED gives the transaction id and CONST_ID the parent game,
        /// each only when non-empty. Any exception in that lookup is swallowed, leaving
        /// TransactionId at 0, so the menu items and double-click edit stay off.
        /// </summary>
        private void gridDetail_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            TransactionId = 0;
            try
            {
                Cell cell = (Cell)sender;
                if (cell != null)
                {
                    CellRow row = cell.ParentRow;
                    if (row != null)
                    {
                        if (((object)row.Cells[CONST_DELETED].Value).ToString().Length > 0)
                        {
                            TransactionId = StringFunctions.GetInteger(((object)row.Cells[CONST_DELETED].Value).ToString());
                        }
                        if (((object)row.Cells[CONST_ID].Value).ToString().Length > 0)
                        {
                            AppSettings.App_UserGameCtx = StringFunctions.GetInteger(((object)row.Cells[CONST_ID].Value).ToString());
                        }
                    }
                }
            }
            catch { }

            // The detail grids live inside gridUserGames, so a right-click swaps the parent grid's
            // menu to the transaction menu. gridUserGames_MouseDown swaps it back on a right-click
            // over a game row.
            if (e.Button == System.Windows.Forms.MouseButtons.Right && e.Clicks == 1)
            {
                this.gridUserGames.ContextMenuStrip = mnu_Transactions;
                _Set_ContextualMenu_Transactions();
            }
            // A double-click edits only when a transaction id was found, so double-clicking the
            // detail totals row does nothing.
            if (e.Button == System.Windows.Forms.MouseButtons.Left && e.Clicks >= 2 && TransactionId > 0)
            {
                //----------------------
                // Edit Current Entry
                //---------------------
                AppSettings.App_TransactionCtx = TransactionId;
                AppSettings.App_TransactionTypeCtx = TransactionType.Game;
                Event_DataGrid_Transaction_EditClick();
            }
        }
        /// <summary>
        /// Mouse handler for the user-game grid and its template cells. It records the current
        /// row's id in App_UserGameCtx when positive. A right single-click resets the grid menu to
        /// the game menu, and a double-click opens the game.
        /// </summary>
        private void gridUserGames_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            int ctx = GridFunctions.GetCurrentCellInteger(this.gridUserGames, CONST_ID);
            if (ctx > 0)
            {
                AppSettings.App_UserGameCtx = ctx;
            }
            if (e.Button == System.Windows.Forms.MouseButtons.Right && e.Clicks == 1)
            {
                this.gridUserGames.ContextMenuStrip = mnu_UserGames;
                _Set_ContextualMenu_UserGame();
            }
            if (e.Button == System.Windows.Forms.MouseButtons.Left && e.Clicks >= 2)
            {
                designOpenEntry_Click(null, System.EventArgs.Empty);
            }
        }
        /// <summary>
        /// Saves user-dragged widths of the user-game grid into AppSettings, but only while
        /// EventsEnabled is false, which is outside setup and refill.
        /// </summary>
        private void DataGrid_Column_Width_Changed(object sender, EventArgs e)
        {
            if (EventsEnabled == false)
            {
                // Pins the icon column at the fixed icon width; the icon column has no
                // WidthChanged subscription, so this does not re-enter the handler.
                this.gridUserGames.Columns[1].Width = AppSettings.CONST_GRID_ICON_WIDTH;

                //
                //  Save player column widths.
                //
                // For the BasicRow
                AppSettings.DataGrid_Main_Game_ColWidth1 = this.gridUserGames.Columns[2].Width;
                // Setting ColWidthN is read from Columns[N+1]: ColWidth1 comes from column 2
                // (FCampaign) and ColWidth16 from column 17 (Notes). This matches the order used
                // when widths are restored during setup.
                AppSettings.DataGrid_Main_Game_ColWidth2 = this.gridUserGames.Columns[3].Width;
                AppSettings.DataGrid_Main_Game_ColWidth3 = this.gridUserGames.Columns[4].Width;
                AppSettings.DataGrid_Main_Game_ColWidth4 = this.gridUserGames.Columns[5].Width;
                AppSettings.DataGrid_Main_Game_ColWidth5 = this.gridUserGames.Columns[6].Width;
                AppSettings.DataGrid_Main_Game_ColWidth6 = this.gridUserGames.Columns[7].Width;
                AppSettings.DataGrid_Main_Game_ColWidth7 = this.gridUserGames.Columns[8].Width;
                AppSettings.DataGrid_Main_Game_ColWidth8 = this.gridUserGames.Columns[9].Width;
                AppSettings.DataGrid_Main_Game_ColWidth9 = this.gridUserGames.Columns[10].Width;
                AppSettings.DataGrid_Main_Game_ColWidth10 = this.gridUserGames.Columns[11].Width;
                AppSettings.DataGrid_Main_Game_ColWidth11 = this.gridUserGames.Columns[12].Width;
                AppSettings.DataGrid_Main_Game_ColWidth12 = this.gridUserGames.Columns[13].Width;
                AppSettings.DataGrid_Main_Game_ColWidth13 = this.gridUserGames.Columns[14].Width;
                AppSettings.DataGrid_Main_Game_ColWidth14 = this.gridUserGames.Columns[15].Width;
                AppSettings.DataGrid_Main_Game_ColWidth15 = this.gridUserGames.Columns[16].Width;
                AppSettings.DataGrid_Main_Game_ColWidth16 = this.gridUserGames.Columns[17].Width;
            }
        }
        /// <summary>
        /// Creates the user-game menu and the detail-row menu; only the first is attached now, and
        /// gridDetail_MouseDown swaps the second onto gridUserGames.
        /// </summary>
        private void _Form_Setup_UserGames_PopUpMenu()
        {
            mnu_UserGames = new ContextMenuStrip();
            // Separators sit at positions 1, 3 and 5, which puts Open at 0, New at 2, Delete at 4
            // and Data Entry at 6; _Set_ContextualMenu_UserGame relies on these positions.
            mnu_UserGames.Items.Add("Open", null, new EventHandler(designOpenEntry_Click));
            mnu_UserGames.Items.Add("-");
            mnu_UserGames.Items.Add("New", null, new EventHandler(designNewEntry_Click));
            mnu_UserGames.Items.Add("-");
            mnu_UserGames.Items.Add("Delete", null, new EventHandler(designHours_Click));
            mnu_UserGames.Items.Add("-");
            mnu_UserGames.Items.Add("Data Entry", null, new EventHandler(designDetailEntry_Click));
            this.gridUserGames.ContextMenuStrip = mnu_UserGames;
            //
            //  Setup the ContextMenuStrip for the Transaction Grid
            //
            mnu_Transactions = new ContextMenuStrip();
            // Positions here are Expand 0, New 2 and Delete 4, as toggled by
            // _Set_ContextualMenu_Transactions.
            mnu_Transactions.Items.Add("Expand", null, new EventHandler(detailEntry_Click));
            mnu_Transactions.Items.Add("-");
            mnu_Transactions.Items.Add("New", null, new EventHandler(newEntry_Click));
            mnu_Transactions.Items.Add("-");
            mnu_Transactions.Items.Add("Delete", null, new EventHandler(hours_Click));
        }
        /// <summary>
        /// Enables Open and Delete only when the grid has rows, a row is selected and the current
        /// row has a positive game id. New and Data Entry are never disabled here.
        /// </summary>
        private void _Set_ContextualMenu_UserGame()
        {
            //
            //  Setup the PopUp Menu for the UserGame Grid
            //
            bool bEnable = false;
            // Returns early, leaving the items as they were, when the grid has no menu attached.
            if (this.gridUserGames.ContextMenuStrip == null)
                return;


            if (this.gridUserGames.DataRows.Count > 0 && this.gridUserGames.SelectedRows.Count > 0)
            {
                int ctx = GridFunctions.GetCurrentCellInteger(this.gridUserGames, CONST_ID);
                if (ctx > 0)
                    bEnable = true;
            }
            mnu_UserGames.Items[0].Enabled = bEnable;
            mnu_UserGames.Items[4].Enabled = bEnable;
        }
        /// <summary>
        /// Enables Expand and Delete in the detail-row menu exactly when a detail click has set a
        /// positive TransactionId.
        /// </summary>
        private void _Set_ContextualMenu_Transactions()
        {
            //
            //  Setup the PopUp Menu for the Transaction Grid
            //
            bool bEnable = false;
            if (TransactionId > 0)
            {
                bEnable = true;
            }
            mnu_Transactions.Items[0].Enabled = bEnable;
            mnu_Transactions.Items[4].Enabled = bEnable;
        }
        /// <summary>
        /// Builds gridTransactions in the same pattern as the user-game setup. It creates the
        /// template row, header row, fourteen columns and handlers, then restores saved widths and
        /// attaches the menu, with EventsEnabled true throughout.
        /// </summary>
        public void _Form_Setup_Transactions_Initialise()
        {
            EventsEnabled = true;
            this.gridTransactions.Clear();
            //
            //   gridTransactions
            //
            this.gridTransactions.Visible = true;
            this.gridTransactions.AllowDrop = false;
            this.gridTransactions.ReadOnly = true;
            this.gridTransactions.SelectionMode = SelectionMode.One;
            this.gridTransactions.CanSelect = true;
            this.gridTransactions.Dock = DockStyle.Fill;
            this.gridTransactions.Font = new System.Drawing.Font(AppSettings.App_Grid_FontName, (float)AppSettings.App_Grid_FontSize, FontStyle.Regular);
            this.gridTransactions.RowSelectorPane.Width = 0;
            this.gridTransactions.RowSelectorPane.Visible = false;
            this.gridTransactions.BackColor = ColorFunctions.Grid_BackGround_Color;
            this.gridTransactions.SelectionForeColor = ColorFunctions.Grid_Selection_ForeColor;
            this.gridTransactions.SelectionBackColor = ColorFunctions.Grid_Selection_BackColor;
            this.gridTransactions.GridLineColor = ColorFunctions.Grid_Line_Color;
            this.gridTransactions.ScrollBars = GridScrollBars.None;
            //
            //    Events
            //
            this.gridTransactions.MouseDown += new MouseEventHandler(gridTransactions_MouseDown);
            // Ctrl+N, Delete, Ctrl+O and Enter are handled by gridTransactions_KeyDown and
            // gridTransactions_KeyPress.
            this.gridTransactions.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridTransactions_KeyDown);
            this.gridTransactions.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.gridTransactions_KeyPress);
            //
            //   DataRow - GridControlStyle
            //
            DataRow dr = new DataRow();
            dr.ReadOnly = false;
            dr.CanBeSelected = true;
            dr.AllowCellNavigation = false;
            // Replaces TransactionBasicRow as the template before the columns are added, as in the
            // user-game setup.
            this.gridTransactions.DataRowTemplate = dr;
            this.gridTransactions.DataRowTemplateStyles.Add(new VisualGridElementStyle());
            this.gridTransactions.DataRowTemplateStyles.Add(new VisualGridElementStyle());

            this.gridTransactions.DataRowTemplateStyles[0].BackColor = ColorFunctions.Grid_DataRow_BackColor0;
            this.gridTransactions.DataRowTemplateStyles[0].ForeColor = ColorFunctions.Grid_DataRow_ForeColor0;
            this.gridTransactions.DataRowTemplateStyles[1].BackColor = ColorFunctions.Grid_DataRow_BackColor1;
            this.gridTransactions.DataRowTemplateStyles[1].ForeColor = ColorFunctions.Grid_DataRow_ForeColor1;
            this.gridTransactions.DataRowTemplateStyles[0].Font = new System.Drawing.Font(this.gridTransactions.Font.FontFamily.Name, this.gridTransactions.Font.Size, System.Drawing.FontStyle.Regular);
            this.gridTransactions.DataRowTemplateStyles[1].Font = new System.Drawing.Font(this.gridTransactions.Font.FontFamily.Name, this.gridTransactions.Font.Size, System.Drawing.FontStyle.Regular);
            //
            //   FixedHeaderRows
            //
            Xceed.Grid.ColumnManagerRow fhr = new Xceed.Grid.ColumnManagerRow();
            fhr.AllowSort = true;
            fhr.Height = 16;
            fhr.Font = new System.Drawing.Font(this.gridTransactions.Font.FontFamily.Name, this.gridTransactions.Font.Size, System.Drawing.FontStyle.Regular);
            fhr.BackColor = ColorFunctions.Grid_HeaderRow_BackColor;
            fhr.ForeColor = ColorFunctions.Grid_HeaderRow_ForeColor;
            this.gridTransactions.FixedHeaderRows.Add(fhr);
            //
            //  Column Setup
            //
            this.gridTransactions.Columns.Add(new Xceed.Grid.Column(CONST_DELETED, typeof(System.String)));
            // The order of adding fixes the indices used by the width code: 0 CONST_DELETED
            // (transaction id), 1 FIcon, 2 CONST_ID (owning user game id), then FType at 3 through
            // Notes at 13.
            this.gridTransactions.Columns.Add(new Xceed.Grid.Column("FIcon", System.Type.GetType("System.Byte[]")));
            this.gridTransactions.Columns.Add(new Xceed.Grid.Column(CONST_ID, typeof(string)));
            this.gridTransactions.Columns.Add(new Xceed.Grid.Column("FType", typeof(System.DateTime)));
            this.gridTransactions.Columns.Add(new Xceed.Grid.Column("FComment", typeof(string)));
            this.gridTransactions.Columns.Add(new Xceed.Grid.Column("FName", typeof(string)));
            this.gridTransactions.Columns.Add(new Xceed.Grid.Column("FVenue", typeof(string)));
            this.gridTransactions.Columns.Add(new Xceed.Grid.Column("FCashIn", typeof(System.Double)));
            this.gridTransactions.Columns.Add(new Xceed.Grid.Column("FCashOut", typeof(System.Double)));
            this.gridTransactions.Columns.Add(new Xceed.Grid.Column("FWinLoss", typeof(System.Double)));
            this.gridTransactions.Columns.Add(new Xceed.Grid.Column("FWinLoss_ROI", typeof(System.Double)));
            this.gridTransactions.Columns.Add(new Xceed.Grid.Column("FWinLoss_HourRate", typeof(System.Double)));
            this.gridTransactions.Columns.Add(new Xceed.Grid.Column("FWinLoss_Total", typeof(System.Double)));
            this.gridTransactions.Columns.Add(new Xceed.Grid.Column("Notes", typeof(System.String)));
            //
            // Events
            //
            ((VisualGridElement)((CellRow)this.gridTransactions.DataRowTemplate).Cells["FType"]).MouseDown += new MouseEventHandler(gridTransactions_MouseDown);
            ((VisualGridElement)((CellRow)this.gridTransactions.DataRowTemplate).Cells["FComment"]).MouseDown += new MouseEventHandler(gridTransactions_MouseDown);
            ((VisualGridElement)((CellRow)this.gridTransactions.DataRowTemplate).Cells["FName"]).MouseDown += new MouseEventHandler(gridTransactions_MouseDown);
            ((VisualGridElement)((CellRow)this.gridTransactions.DataRowTemplate).Cells["FVenue"]).MouseDown += new MouseEventHandler(gridTransactions_MouseDown);
            ((VisualGridElement)((CellRow)this.gridTransactions.DataRowTemplate).Cells["FCashIn"]).MouseDown += new MouseEventHandler(gridTransactions_MouseDown);
            ((VisualGridElement)((CellRow)this.gridTransactions.DataRowTemplate).Cells["FCashOut"]).MouseDown += new MouseEventHandler(gridTransactions_MouseDown);
            ((VisualGridElement)((CellRow)this.gridTransactions.DataRowTemplate).Cells["FWinLoss"]).MouseDown += new MouseEventHandler(gridTransactions_MouseDown);
            ((VisualGridElement)((CellRow)this.gridTransactions.DataRowTemplate).Cells["FWinLoss_ROI"]).MouseDown += new MouseEventHandler(gridTransactions_MouseDown);
            ((VisualGridElement)((CellRow)this.gridTransactions.DataRowTemplate).Cells["FWinLoss_HourRate"]).MouseDown += new MouseEventHandler(gridTransactions_MouseDown);
            ((VisualGridElement)((CellRow)this.gridTransactions.DataRowTemplate).Cells["FWinLoss_Total"]).MouseDown += new MouseEventHandler(gridTransactions_MouseDown);
            ((VisualGridElement)((CellRow)this.gridTransactions.DataRowTemplate).Cells["Notes"]).MouseDown += new MouseEventHandler(gridTransactions_MouseDown);

            // The hidden id columns and the icon column are left unsubscribed, so only the data
            // columns save widths.
            this.gridTransactions.Columns["FType"].WidthChanged += new EventHandler(DataGrid_Transactions_Column_Width_Changed);
            this.gridTransactions.Columns["FComment"].WidthChanged += new EventHandler(DataGrid_Transactions_Column_Width_Changed);
            this.gridTransactions.Columns["FName"].WidthChanged += new EventHandler(DataGrid_Transactions_Column_Width_Changed);
            this.gridTransactions.Columns["FVenue"].WidthChanged += new EventHandler(DataGrid_Transactions_Column_Width_Changed);
            this.gridTransactions.Columns["FCashIn"].WidthChanged += new EventHandler(DataGrid_Transactions_Column_Width_Changed);
            this.gridTransactions.Columns["FCashOut"].WidthChanged += new EventHandler(DataGrid_Transactions_Column_Width_Changed);
            this.gridTransactions.Columns["FWinLoss"].WidthChanged += new EventHandler(DataGrid_Transactions_Column_Width_Changed);
            this.gridTransactions.Columns["FWinLoss_ROI"].WidthChanged += new EventHandler(DataGrid_Transactions_Column_Width_Changed);
            this.gridTransactions.Columns["FWinLoss_HourRate"].WidthChanged += new EventHandler(DataGrid_Transactions_Column_Width_Changed);
            this.gridTransactions.Columns["FWinLoss_Total"].WidthChanged += new EventHandler(DataGrid_Transactions_Column_Width_Changed);
            this.gridTransactions.Columns["Notes"].WidthChanged += new EventHandler(DataGrid_Transactions_Column_Width_Changed);
            //
            // Column Setup
            //
            GridFunctions.Setup_Grid_TextColumn(gridTransactions, CONST_DELETED, string.Empty, string.Empty, string.Empty, 0, Xceed.Grid.HorizontalAlignment.Left, false, 0);
            // Both id columns get width 0 and are passed false, unlike the visible columns.
            GridFunctions.Setup_Grid_TextColumn(gridTransactions, CONST_ID, string.Empty, string.Empty, string.Empty, 0, Xceed.Grid.HorizontalAlignment.Left, false, 1);
            GridFunctions.Setup_Grid_BitmapColumn(gridTransactions, "FIcon", string.Empty, AppSettings.CONST_GRID_ICON_WIDTH, Xceed.Grid.HorizontalAlignment.Left, true, 2);
            GridFunctions.Setup_Grid_DateTimeColumn(gridTransactions, "FType", "Date", string.Empty, string.Empty, 100, Xceed.Grid.HorizontalAlignment.Left, true, 3);
            // FComment holds the transaction type text under the Type caption. It is hidden on
            // every refill, but itemEdit_Click and itemDelete_Click still read it to recover the
            // type.
            GridFunctions.Setup_Grid_TextColumn(gridTransactions, "FComment", "Type", string.Empty, string.Empty, 100, Xceed.Grid.HorizontalAlignment.Left, true, 4);
            GridFunctions.Setup_Grid_TextColumn(gridTransactions, "FVenue", "Game", string.Empty, string.Empty, 100, Xceed.Grid.HorizontalAlignment.Left, true, 5);
            GridFunctions.Setup_Grid_TextColumn(gridTransactions, "FName", "Name", string.Empty, string.Empty, 100, Xceed.Grid.HorizontalAlignment.Left, true, 6);
            GridFunctions.Setup_Grid_CurrencyColumn(gridTransactions, "FCashIn", "In", string.Empty, string.Empty, 100, true, 7);
            GridFunctions.Setup_Grid_CurrencyColumn(gridTransactions, "FCashOut", "Out", string.Empty, string.Empty, 100, true, 8);
            GridFunctions.Setup_Grid_CurrencyColumn(gridTransactions, "FWinLoss", "Win", string.Empty, string.Empty, 100, true, 9);
            GridFunctions.Setup_Grid_PercentageColumn(gridTransactions, "FWinLoss_ROI", "ROI", string.Empty, string.Empty, 100, true, 10);
            GridFunctions.Setup_Grid_CurrencyColumn(gridTransactions, "FWinLoss_HourRate", "Hourly", string.Empty, string.Empty, 100, true, 11);
            GridFunctions.Setup_Grid_CurrencyColumn(gridTransactions, "FWinLoss_Total", "Balance", string.Empty, string.Empty, 100, true, 12);
            GridFunctions.Setup_Grid_TextColumn(gridTransactions, "Notes", "Notes", string.Empty, string.Empty, 100, Xceed.Grid.HorizontalAlignment.Left, true, 13);
            // Restores ColWidth1 to ColWidth11 onto columns 3 to 13; the EventsEnabled guard keeps
            // these half-applied assignments from being saved back.
            GridFunctions.Set_Column_Width(gridTransactions.Columns[3], AppSettings.DataGrid_Main_AllTransactions_ColWidth1);
            GridFunctions.Set_Column_Width(gridTransactions.Columns[4], AppSettings.DataGrid_Main_AllTransactions_ColWidth2);
            GridFunctions.Set_Column_Width(gridTransactions.Columns[5], AppSettings.DataGrid_Main_AllTransactions_ColWidth3);
            GridFunctions.Set_Column_Width(gridTransactions.Columns[6], AppSettings.DataGrid_Main_AllTransactions_ColWidth4);
            GridFunctions.Set_Column_Width(gridTransactions.Columns[7], AppSettings.DataGrid_Main_AllTransactions_ColWidth5);
            GridFunctions.Set_Column_Width(gridTransactions.Columns[8], AppSettings.DataGrid_Main_AllTransactions_ColWidth6);
            GridFunctions.Set_Column_Width(gridTransactions.Columns[9], AppSettings.DataGrid_Main_AllTransactions_ColWidth7);
            GridFunctions.Set_Column_Width(gridTransactions.Columns[10], AppSettings.DataGrid_Main_AllTransactions_ColWidth8);
            GridFunctions.Set_Column_Width(gridTransactions.Columns[11], AppSettings.DataGrid_Main_AllTransactions_ColWidth9);
            GridFunctions.Set_Column_Width(gridTransactions.Columns[12], AppSettings.DataGrid_Main_AllTransactions_ColWidth10);
            GridFunctions.Set_Column_Width(gridTransactions.Columns[13], AppSettings.DataGrid_Main_AllTransactions_ColWidth11);

            _Form_Setup_Transactions_PopUpMenu();
            EventsEnabled = false;
        }

        /// <summary>
        /// Refills gridTransactions for the current transaction view. It reads transactions of the
        /// chosen type for the current campaign and writes one row per transaction with a running
        /// balance. A bold totals row follows, then the current row is restored. Unlike the
        /// user-game grid, all totals are computed here from the rows.
        /// </summary>
        private void _Form_Update_Transactions()
        {
            DataRow dr = null;
            EventsEnabled = true;

            // inTotal, outTotal and winTotal sum every listed transaction; running is the balance
            // after each row and ends equal to winTotal.
            double inTotal = 0;
            double outTotal = 0;
            double winTotal = 0;
            double running = 0;

            double WinLoss_ROI = 0;
            double WinLoss_HourRate = 0;
            int Total_MinutesPlayed = 0;
            // These sums include only Game transactions and feed the ROI and hourly rate of the
            // totals row.
            double Total_CashIn = 0;
            double Total_CashOut = 0;

            Transactions transactions = null;
            // As in the user-game refill, Tag changes only for a positive transaction context.
            if (AppSettings.App_TransactionCtx > 0)
                this.gridTransactions.Tag = (object)AppSettings.App_TransactionCtx.ToString();

            //------------------------------------------
            //	Read Appropriate Transactions from database
            //-------------------------------
            try
            {
                TreeView_ViewState view = AppSettings.OutlookBar_TreeView_BankRollCtx;
                // FComment is hidden in every view, but its type text is still read back when
                // editing or deleting.
                this.gridTransactions.Columns["FComment"].Visible = false;
                // Each view also stores its transaction type in AppSettings.App_TransactionTypeCtx
                // as a side effect of displaying, with TransactionType.Null for the All view.
                if (view == TreeView_ViewState.Transaction_All)
                {
                    this.gridTransactions.Columns["FCashIn"].Visible = true;
                    this.gridTransactions.Columns["FCashOut"].Visible = true;
                    this.gridTransactions.Columns["FWinLoss_ROI"].Visible = true;
                    this.gridTransactions.Columns["FWinLoss_HourRate"].Visible = true;
                    AppSettings.App_TransactionTypeCtx = TransactionType.Null;
                    transactions = TransactionServices.ReadAll2(AppSettings.App_CampaignCtx, 0, TransactionType.Null);
                }
                else if (view == TreeView_ViewState.Transaction_Game)
                {
                    this.gridTransactions.Columns["FCashIn"].Visible = true;
                    this.gridTransactions.Columns["FCashOut"].Visible = true;
                    this.gridTransactions.Columns["FWinLoss_ROI"].Visible = true;
                    this.gridTransactions.Columns["FWinLoss_HourRate"].Visible = true;
                    AppSettings.App_TransactionTypeCtx = TransactionType.Game;
                    transactions = TransactionServices.ReadAll2(AppSettings.App_CampaignCtx, 0, TransactionType.Game);
                }
                else if (view == TreeView_ViewState.Transaction_Expense)
                {
                    // The expense, withdraw and deposit views hide the cash in, cash out, ROI and
                    // hourly columns, leaving date, name, game, win, balance and notes.
                    this.gridTransactions.Columns["FCashIn"].Visible = false;
                    this.gridTransactions.Columns["FCashOut"].Visible = false;
                    this.gridTransactions.Columns["FWinLoss_ROI"].Visible = false;
                    this.gridTransactions.Columns["FWinLoss_HourRate"].Visible = false;
                    AppSettings.App_TransactionTypeCtx = TransactionType.Expense;
                    transactions = TransactionServices.ReadAll2(AppSettings.App_CampaignCtx, 0, TransactionType.Expense);
                }
                else if (view == TreeView_ViewState.Transaction_Withdraw)
                {
                    this.gridTransactions.Columns["FCashIn"].Visible = false;
                    this.gridTransactions.Columns["FCashOut"].Visible = false;
                    this.gridTransactions.Columns["FWinLoss_ROI"].Visible = false;
                    this.gridTransactions.Columns["FWinLoss_HourRate"].Visible = false;
                    AppSettings.App_TransactionTypeCtx = TransactionType.Withdraw;
                    transactions = TransactionServices.ReadAll2(AppSettings.App_CampaignCtx, 0, TransactionType.Withdraw);
                }
                else if (view == TreeView_ViewState.Transaction_Deposit)
                {
                    this.gridTransactions.Columns["FCashIn"].Visible = false;
                    this.gridTransactions.Columns["FCashOut"].Visible = false;
                    this.gridTransactions.Columns["FWinLoss_ROI"].Visible = false;
                    this.gridTransactions.Columns["FWinLoss_HourRate"].Visible = false;
                    AppSettings.App_TransactionTypeCtx = TransactionType.Deposit;
                    transactions = TransactionServices.ReadAll2(AppSettings.App_CampaignCtx, 0, TransactionType.Deposit);
                }
            }
            catch (Exception ex)
            {
                // Cleared here because the finally block belongs to the next try.
                EventsEnabled = false;
                Write_Debug_Text("DataGrid_Update_Transactions_Grid Method :" + ex.Message);
                throw new Exception("DataGrid_Update_UserGame_Grid Method :" + ex.Message);
            }

            //------------------------------------------------
            //	Populate the Transactions Grid
            //----------------------------

            try
            {

                // Batch refill between BeginInit and EndInit, as in the user-game grid.
                GridFunctions.ClearGrid(this.gridTransactions);
                this.gridTransactions.BeginInit();
                foreach (Transaction item in transactions.Items)
                {
                    dr = this.gridTransactions.DataRows.AddNew();
                    dr.Height = 16;
                    // Non-game types fold their amount into WinLoss: a deposit adds DepositAmount,
                    // an expense subtracts ExpenseAmount and a withdraw subtracts WithdrawAmount.
                    // The adjusted value is stored back on the item and then feeds the Win cell,
                    // winTotal and the balance.
                    if (item.Type == TransactionType.Deposit)
                    {
                        item.WinLoss = item.WinLoss + item.DepositAmount;
                        ((CellRow)dr).Cells["FName"].Value = Transaction.GetTypeNameString(item.Type);
                        ((CellRow)dr).Cells["FIcon"].Value = ImageFunctions.GetByteArray(this.imageList.Images[27]);
                    }
                    else if (item.Type == TransactionType.Expense)
                    {
                        ((CellRow)dr).Cells["FName"].Value = StringFunctions.GetString(item.Expense.Name);
                        // Expense rows take their name from the linked expense, so item.Expense
                        // must be set on expense transactions.
                        item.WinLoss = item.WinLoss - item.ExpenseAmount;
                        ((CellRow)dr).Cells["FIcon"].Value = ImageFunctions.GetByteArray(this.imageList.Images[28]);
                    }
                    else if (item.Type == TransactionType.Withdraw)
                    {
                        item.WinLoss = item.WinLoss - item.WithdrawAmount;
                        ((CellRow)dr).Cells["FName"].Value = Transaction.GetTypeNameString(item.Type);
                        ((CellRow)dr).Cells["FIcon"].Value = ImageFunctions.GetByteArray(this.imageList.Images[26]);
                    }
                    else if (item.Type == TransactionType.Game)
                    {
                        ((CellRow)dr).Cells["FName"].Value = StringFunctions.GetString(item.UserGame.Name);
                        // Game rows take their name and icon from the linked user game, so
                        // item.UserGame must be set on game transactions; the icon is added only
                        // for a positive IconId.
                        if (item.UserGame.IconId > 0)
                        {
                            ((CellRow)dr).Cells["FIcon"].Value = ImageFunctions.GetByteArray(this.imageList.Images[item.UserGame.IconId]);
                        }
                        Total_CashIn += item.CashIn;
                        Total_CashOut += item.CashOut;
                        Total_MinutesPlayed += item.MinutesPlayed;
                    }
                    // Example: a deposit of 100 (WinLoss 0), a game with WinLoss -20, then an
                    // expense of 15 (WinLoss 0) give Win cells 100, -20 and -15. Their Balance
                    // cells read 100, 80 and 65, and winTotal and running both end at 65.
                    winTotal = winTotal + item.WinLoss;
                    inTotal = inTotal + item.CashIn;
                    outTotal = outTotal + item.CashOut;
                    running = running + item.WinLoss;
                    ((CellRow)dr).Cells[CONST_DELETED].Value = item.Id.ToString();
                    ((CellRow)dr).Cells["FType"].Value = item.UpdatedDate;
                    ((CellRow)dr).Cells["FComment"].Value = Transaction.GetTypeString(item.Type);
                    // CONST_ID gets the owning user game id when the transaction has one and is
                    // empty otherwise; itemHours_Click reads it for Data Entry.
                    if (item.UserGame == null)
                        ((CellRow)dr).Cells[CONST_ID].Value = string.Empty;
                    else
                        ((CellRow)dr).Cells[CONST_ID].Value = StringFunctions.GetString(item.UserGame.Id);
                    // Transactions without a venue show an empty Game cell.
                    if (item.Venue == null)
                        ((CellRow)dr).Cells["FVenue"].Value = string.Empty;
                    else
                        ((CellRow)dr).Cells["FVenue"].Value = StringFunctions.GetString(item.Venue.Name, string.Empty);

                    GridFunctions.FormatCellCurrency(((CellRow)dr).Cells["FCashIn"], item.CashIn);
                    GridFunctions.FormatCellCurrency(((CellRow)dr).Cells["FCashOut"], item.CashOut);
                    GridFunctions.FormatCellCurrency(((CellRow)dr).Cells["FWinLoss"], item.WinLoss);
                    // The Balance column shows the running total up to and including this row, in
                    // the order the service returned the rows.
                    GridFunctions.FormatCellCurrency(((CellRow)dr).Cells["FWinLoss_Total"], running);
                    GridFunctions.FormatCellPercentage(((CellRow)dr).Cells["FWinLoss_ROI"], item.WinLoss_ROI);
                    GridFunctions.FormatCellCurrency(((CellRow)dr).Cells["FWinLoss_HourRate"], item.WinLoss_HourRate);

                    ((CellRow)dr).Cells["Notes"].Value = StringFunctions.GetStringFromRTF(item.Notes);
                    ((CellRow)dr).EndEdit();
                }

                // The totals row's ROI uses the game-only cash in and out. Its hourly rate uses
                // game cash out minus cash in over game minutes, so deposits, expenses and
                // withdrawals affect neither.
                WinLoss_ROI = MitaVios.CalculateROI(Total_CashIn, Total_CashOut);
                WinLoss_HourRate = MitaVios.CalculateWinLossHourRate(Total_CashOut - Total_CashIn, Total_MinutesPlayed);

                // The totals row leaves both id cells empty and is then moved into
                // FixedFooterRows.
                dr = this.gridTransactions.DataRows.AddNew(); ;
                dr.BackColor = ColorFunctions.Grid_Total_BackColour;
                dr.Height = 16;
                ((CellRow)dr).Cells[CONST_DELETED].Value = string.Empty;
                ((CellRow)dr).Cells[CONST_ID].Value = string.Empty;
                GridFunctions.FormatCellCurrency(((CellRow)dr).Cells["FCashIn"], inTotal);
                GridFunctions.FormatCellCurrency(((CellRow)dr).Cells["FCashOut"], outTotal);
                GridFunctions.FormatCellCurrency(((CellRow)dr).Cells["FWinLoss"], winTotal);
                // The Balance and Win totals hold the same value, since both accumulators add the
                // same adjusted WinLoss.
                GridFunctions.FormatCellCurrency(((CellRow)dr).Cells["FWinLoss_Total"], running);
                GridFunctions.FormatCellPercentage(((CellRow)dr).Cells["FWinLoss_ROI"], WinLoss_ROI);
                GridFunctions.FormatCellCurrency(((CellRow)dr).Cells["FWinLoss_HourRate"], WinLoss_HourRate);
                ((GridElement)dr).Font = new System.Drawing.Font(AppSettings.App_Grid_FontName, (float)AppSettings.App_Grid_FontSize, FontStyle.Bold);
                this.gridTransactions.FixedFooterRows.Add(dr);


                // Restores the current row by the transaction id column, CONST_DELETED, after
                // EndInit.
                this.gridTransactions.EndInit();
                //------------------------------------------
                //  Position the Cursor if there is a saved Ctx
                //-------------------------------
                GridFunctions.ContextCurrentRowRestore(gridTransactions, CONST_DELETED);
            }
            catch (Exception ex)
            {
                Write_Debug_Text("DataGrid_Update_Transactions_Grid Method :" + ex.Message);
                throw new Exception("DataGrid_Update_UserGame_Grid Method :" + ex.Message);
            }
            finally
            {
                EventsEnabled = false;
            }
            EventsEnabled = false;
        }
        /// <summary>
        /// Builds the transactions grid menu. Positions are 0 Expand Transaction Entry, 2 New, 3
        /// Insert Deposit, 4 Insert Expense, 5 Insert Withdrawal, 7 Delete and 9 Data Entry;
        /// _Set_ContextualMenu_Insert relies on 0 and 7.
        /// </summary>
        private void _Form_Setup_Transactions_PopUpMenu()
        {
            mnu_Insert = new ContextMenuStrip();
            mnu_Insert.Items.Add("Expand Transaction Entry", null, new EventHandler(itemEdit_Click));
            mnu_Insert.Items.Add("-");
            mnu_Insert.Items.Add("New", null, new EventHandler(transactionEntry_Click));
            mnu_Insert.Items.Add("Insert Deposit", null, new EventHandler(depositEntry_Click));
            mnu_Insert.Items.Add("Insert Expense", null, new EventHandler(expenseEntry_Click));
            mnu_Insert.Items.Add("Insert Withdrawal", null, new EventHandler(withdrawalEntry_Click));
            mnu_Insert.Items.Add("-");
            mnu_Insert.Items.Add("Delete", null, new EventHandler(itemDelete_Click));
            mnu_Insert.Items.Add("-");
            mnu_Insert.Items.Add("Data Entry", null, new EventHandler(itemHours_Click));
            this.gridTransactions.ContextMenuStrip = mnu_Insert;

        }
        /// <summary>
        /// The four insert handlers differ only in the transaction type stored with context -1
        /// before NewClick is raised: Game for New, then Deposit, Expense and Withdraw.
        /// </summary>
        private void transactionEntry_Click(object sender, System.EventArgs e)
        {
            AppSettings.App_TransactionCtx = -1;
            AppSettings.App_TransactionTypeCtx = TransactionType.Game;
            Event_DataGrid_Transaction_NewClick();
        }
        private void depositEntry_Click(object sender, System.EventArgs e)
        {
            AppSettings.App_TransactionCtx = -1;
            AppSettings.App_TransactionTypeCtx = TransactionType.Deposit;
            Event_DataGrid_Transaction_NewClick();
        }
        private void expenseEntry_Click(object sender, System.EventArgs e)
        {
            AppSettings.App_TransactionCtx = -1;
            AppSettings.App_TransactionTypeCtx = TransactionType.Expense;
            Event_DataGrid_Transaction_NewClick();
        }
        private void withdrawalEntry_Click(object sender, System.EventArgs e)
        {
            AppSettings.App_TransactionCtx = -1;
            AppSettings.App_TransactionTypeCtx = TransactionType.Withdraw;
            Event_DataGrid_Transaction_NewClick();
        }
        /// <summary>
        /// Edits the current row's transaction. The id comes from CONST_DELETED, and the type is
        /// recovered from the hidden FComment text through Transaction.GetTypeEnum, so the editor
        /// gets the row's own type rather than the view's type.
        /// </summary>
        private void itemEdit_Click(object sender, System.EventArgs e)
        {
            int ctx = GridFunctions.GetCurrentCellInteger(this.gridTransactions, CONST_DELETED);
            string type = GridFunctions.GetCurrentCellString(this.gridTransactions, "FComment");
            if (ctx > 0)
            {
                AppSettings.App_TransactionCtx = ctx;
                AppSettings.App_TransactionTypeCtx = Transaction.GetTypeEnum(type);
                Event_DataGrid_Transaction_EditClick();
            }
        }
        /// <summary>
        /// Delete recovers the id and type the same way as itemEdit_Click, then raises the
        /// transaction DeleteClick event.
        /// </summary>
        private void itemDelete_Click(object sender, System.EventArgs e)
        {
            int ctx = GridFunctions.GetCurrentCellInteger(this.gridTransactions, CONST_DELETED);
            string type = GridFunctions.GetCurrentCellString(this.gridTransactions, "FComment");
            if (ctx > 0)
            {
                AppSettings.App_TransactionCtx = ctx;
                AppSettings.App_TransactionTypeCtx = Transaction.GetTypeEnum(type);
                Event_DataGrid_Transaction_DeleteClick();
            }
        }
        /// <summary>
        /// Data Entry stores the current row's owning user game id from CONST_ID, which is empty
        /// when the transaction has no user game, then raises the transaction DataEntryClick event.
        /// </summary>
        private void itemHours_Click(object sender, System.EventArgs e)
        {
            AppSettings.App_UserGameCtx = GridFunctions.GetCurrentCellInteger(this.gridTransactions, CONST_ID);
            Event_DataGrid_Transaction_DataEntryClick();
        }
        /// <summary>
        /// Ctrl+N starts a new Game transaction, Delete deletes the current row and Ctrl+O edits
        /// it.
        /// </summary>
        private void gridTransactions_KeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.N && e.Control == true)
                transactionEntry_Click(null, System.EventArgs.Empty);

            if (e.KeyCode == System.Windows.Forms.Keys.Delete)
                itemDelete_Click(null, System.EventArgs.Empty);

            if (e.KeyCode == System.Windows.Forms.Keys.O && e.Control == true)
                itemEdit_Click(null, System.EventArgs.Empty);
        }
        /// <summary>
        /// Enter edits the current row, the same as Ctrl+O.
        /// </summary>
        private void gridTransactions_KeyPress(System.Object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r') // ENTER
            {
                itemEdit_Click(null, System.EventArgs.Empty);
            }
        }
        /// <summary>
        /// Mouse handler for the grid and its template cells. A right single-click updates which
        /// menu items are enabled before the menu opens, and a left double-click edits the current
        /// row.
        /// </summary>
        private void gridTransactions_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Right && e.Clicks == 1)
            {
                _Set_ContextualMenu_Insert();
            }
            if (e.Button == System.Windows.Forms.MouseButtons.Left && e.Clicks >= 2)
            {
                //----------------------
                // Edit Current Entry
                //---------------------
                this.itemEdit_Click(null, System.EventArgs.Empty);
            }
        }
        /// <summary>
        /// Saves the transactions grid widths after the user drags a column; nothing is saved while
        /// EventsEnabled is true.
        /// </summary>
        private void DataGrid_Transactions_Column_Width_Changed(object sender, EventArgs e)
        {
            if (EventsEnabled == false)
            {
                // Pins column 1, which is FIcon in this grid, at the icon width; FIcon has no
                // WidthChanged subscription, so there is no re-entry.
                this.gridTransactions.Columns[1].Width = AppSettings.CONST_GRID_ICON_WIDTH;
                //
                //  Save transaction column widths.
                //
                AppSettings.DataGrid_Main_AllTransactions_ColWidth1 = this.gridTransactions.Columns[3].Width;
                // ColWidthN comes from Columns[N+2]: ColWidth1 from FType at 3 and ColWidth11 from
                // Notes at 13, the same mapping the setup uses to restore them.
                AppSettings.DataGrid_Main_AllTransactions_ColWidth2 = this.gridTransactions.Columns[4].Width;
                AppSettings.DataGrid_Main_AllTransactions_ColWidth3 = this.gridTransactions.Columns[5].Width;
                AppSettings.DataGrid_Main_AllTransactions_ColWidth4 = this.gridTransactions.Columns[6].Width;
                AppSettings.DataGrid_Main_AllTransactions_ColWidth5 = this.gridTransactions.Columns[7].Width;
                AppSettings.DataGrid_Main_AllTransactions_ColWidth6 = this.gridTransactions.Columns[8].Width;
                AppSettings.DataGrid_Main_AllTransactions_ColWidth7 = this.gridTransactions.Columns[9].Width;
                AppSettings.DataGrid_Main_AllTransactions_ColWidth8 = this.gridTransactions.Columns[10].Width;
                AppSettings.DataGrid_Main_AllTransactions_ColWidth9 = this.gridTransactions.Columns[11].Width;
                AppSettings.DataGrid_Main_AllTransactions_ColWidth10 = this.gridTransactions.Columns[12].Width;
                AppSettings.DataGrid_Main_AllTransactions_ColWidth11 = this.gridTransactions.Columns[13].Width;
            }
        }
        /// <summary>
        /// Enables Expand Transaction Entry and Delete only when rows exist, one is selected and
        /// its CONST_DELETED id is positive; the New, Insert and Data Entry items are never
        /// disabled here.
        /// </summary>
        private void _Set_ContextualMenu_Insert()
        {
            //
            //  Setup the PopUp Menu for the Transaction Grid
            //
            bool bEnable = false;
            if (this.gridTransactions.ContextMenuStrip == null)
                return;

            if (this.gridTransactions.DataRows.Count > 0 && this.gridTransactions.SelectedRows.Count > 0)
            {
                int ctx = GridFunctions.GetCurrentCellInteger(this.gridTransactions, CONST_DELETED);
                if (ctx > 0)
                    bEnable = true;
            }
            mnu_Insert.Items[7].Enabled = bEnable;
            mnu_Insert.Items[0].Enabled = bEnable;
        }

        #endregion

        #region " Setup - Display - Grid - Signup "

        /// <summary>
        /// Builds gridSearch in the same pattern: template row, header row, six columns (two of
        /// them hidden), saved widths and a one-item menu, with EventsEnabled true during the work.
        /// </summary>
        public void _Form_Setup_Search_Initialise()
        {
            EventsEnabled = true;
            this.gridSearch.Clear();
            //
            //   gridSearch
            //
            this.gridSearch.Visible = true;
            this.gridSearch.AllowDrop = false;
            this.gridSearch.ReadOnly = true;
            this.gridSearch.SelectionMode = SelectionMode.One;
            this.gridSearch.CanSelect = true;
            this.gridSearch.Dock = DockStyle.Fill;
            this.gridSearch.Font = new System.Drawing.Font(AppSettings.App_Grid_FontName, (float)AppSettings.App_Grid_FontSize, FontStyle.Regular);
            this.gridSearch.RowSelectorPane.Width = 0;
            this.gridSearch.RowSelectorPane.Visible = false;
            this.gridSearch.BackColor = ColorFunctions.Grid_BackGround_Color;
            this.gridSearch.SelectionForeColor = ColorFunctions.Grid_Selection_ForeColor;
            this.gridSearch.SelectionBackColor = ColorFunctions.Grid_Selection_BackColor;
            this.gridSearch.GridLineColor = ColorFunctions.Grid_Line_Color;
            this.gridSearch.ScrollBars = GridScrollBars.None;

            //
            //    Events
            //
            this.gridSearch.MouseDown += new MouseEventHandler(gridSearch_MouseDown);
            this.gridSearch.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridSearch_KeyDown);
            this.gridSearch.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.gridSearch_KeyPress);
            //
            //   DataRow - GridControlStyle
            //
            DataRow dr = new DataRow();
            dr.ReadOnly = false;
            dr.CanBeSelected = true;
            dr.AllowCellNavigation = false;
            // Replaces SearchBasicRow as the template before the columns are added.
            this.gridSearch.DataRowTemplate = dr;
            this.gridSearch.DataRowTemplateStyles.Add(new VisualGridElementStyle());
            this.gridSearch.DataRowTemplateStyles.Add(new VisualGridElementStyle());

            this.gridSearch.DataRowTemplateStyles[0].BackColor = ColorFunctions.Grid_DataRow_BackColor0;
            this.gridSearch.DataRowTemplateStyles[0].ForeColor = ColorFunctions.Grid_DataRow_ForeColor0;
            this.gridSearch.DataRowTemplateStyles[1].BackColor = ColorFunctions.Grid_DataRow_BackColor1;
            this.gridSearch.DataRowTemplateStyles[1].ForeColor = ColorFunctions.Grid_DataRow_ForeColor1;
            this.gridSearch.DataRowTemplateStyles[0].Font = new System.Drawing.Font(this.gridSearch.Font.FontFamily.Name, this.gridSearch.Font.Size, System.Drawing.FontStyle.Regular);
            this.gridSearch.DataRowTemplateStyles[1].Font = new System.Drawing.Font(this.gridSearch.Font.FontFamily.Name, this.gridSearch.Font.Size, System.Drawing.FontStyle.Regular);
            //
            //   FixedHeaderRows
            //
            Xceed.Grid.ColumnManagerRow fhr = new Xceed.Grid.ColumnManagerRow();
            fhr.AllowSort = true;
            fhr.Height = 16;
            fhr.Font = new System.Drawing.Font(this.gridSearch.Font.FontFamily.Name, this.gridSearch.Font.Size, System.Drawing.FontStyle.Regular);
            fhr.BackColor = ColorFunctions.Grid_HeaderRow_BackColor;
            fhr.ForeColor = ColorFunctions.Grid_HeaderRow_ForeColor;
            this.gridSearch.FixedHeaderRows.Add(fhr);
            //
            //  Column Setup
            //
            this.gridSearch.Columns.Add(new Xceed.Grid.Column(CONST_SELECTED, typeof(System.String)));
            // Indices are 0 CONST_SELECTED (result id), 1 FModule (object type text), 2 FIcon, 3
            // FDate, 4 FName and 5 FNotes; the width code depends on these positions.
            this.gridSearch.Columns.Add(new Xceed.Grid.Column("FModule", typeof(System.String)));
            this.gridSearch.Columns.Add(new Xceed.Grid.Column("FIcon", System.Type.GetType("System.Byte[]")));
            this.gridSearch.Columns.Add(new Xceed.Grid.Column("FDate", typeof(System.DateTime)));
            this.gridSearch.Columns.Add(new Xceed.Grid.Column("FName", typeof(string)));
            this.gridSearch.Columns.Add(new Xceed.Grid.Column("FNotes", typeof(string)));
            //
            // Events
            //
            ((VisualGridElement)((CellRow)this.gridSearch.DataRowTemplate).Cells["FDate"]).MouseDown += new MouseEventHandler(gridSearch_MouseDown);
            ((VisualGridElement)((CellRow)this.gridSearch.DataRowTemplate).Cells["FName"]).MouseDown += new MouseEventHandler(gridSearch_MouseDown);
            ((VisualGridElement)((CellRow)this.gridSearch.DataRowTemplate).Cells["FNotes"]).MouseDown += new MouseEventHandler(gridSearch_MouseDown);

            // Only date, name and notes save their widths.
            this.gridSearch.Columns["FDate"].WidthChanged += new EventHandler(DataGrid_Search_Column_Width_Changed);
            this.gridSearch.Columns["FName"].WidthChanged += new EventHandler(DataGrid_Search_Column_Width_Changed);
            this.gridSearch.Columns["FNotes"].WidthChanged += new EventHandler(DataGrid_Search_Column_Width_Changed);
            //
            // Column Setup
            //
            GridFunctions.Setup_Grid_TextColumn(gridSearch, CONST_SELECTED, string.Empty, string.Empty, string.Empty, 0, Xceed.Grid.HorizontalAlignment.Left, false, 0);
            // FModule is hidden, but searchOpenEntry_Click reads it back to recover the object
            // type.
            GridFunctions.Setup_Grid_TextColumn(gridSearch, "FModule", string.Empty, string.Empty, string.Empty, 0, Xceed.Grid.HorizontalAlignment.Left, false, 1);
            GridFunctions.Setup_Grid_BitmapColumn(gridSearch, "FIcon", string.Empty, AppSettings.CONST_GRID_ICON_WIDTH, Xceed.Grid.HorizontalAlignment.Left, true, 2);
            GridFunctions.Setup_Grid_DateTimeColumn(gridSearch, "FDate", "Date", string.Empty, string.Empty, 100, Xceed.Grid.HorizontalAlignment.Left, true, 3);
            GridFunctions.Setup_Grid_TextColumn(gridSearch, "FName", "Name", string.Empty, string.Empty, 100, Xceed.Grid.HorizontalAlignment.Left, true, 4);
            GridFunctions.Setup_Grid_TextColumn(gridSearch, "FNotes", "Notes", string.Empty, string.Empty, 100, Xceed.Grid.HorizontalAlignment.Left, true, 5);
            // Restores ColWidth1 to ColWidth3 onto columns 3 to 5.
            GridFunctions.Set_Column_Width(gridSearch.Columns[3], AppSettings.DataGrid_Main_Search_ColWidth1);
            GridFunctions.Set_Column_Width(gridSearch.Columns[4], AppSettings.DataGrid_Main_Search_ColWidth2);
            GridFunctions.Set_Column_Width(gridSearch.Columns[5], AppSettings.DataGrid_Main_Search_ColWidth3);
            _Form_Setup_Search_PopUpMenu();
            EventsEnabled = false;
        }
        /// <summary>
        /// Refills gridSearch from SearchResultServices.ReadAll with the search text. Each row's
        /// icon is chosen by object type, and a footer counts the results. A null result instead
        /// clears the grid and reports through the status bar event.
        /// </summary>
        private void _Form_Update_Search()
        {
            // Counts data rows for the footer text; the footer itself is not counted.
            int count = 0;

            DataRow dr = null;
            EventsEnabled = true;
            SearchResults searchResults = null;
            try
            {
                searchResults = SearchResultServices.ReadAll(AppSettings.App_Search_Text); ;
            }
            catch (Exception ex)
            {
                EventsEnabled = false;
                Write_Debug_Text("DataGrid_Update_Search_Grid Method :" + ex.Message);
                throw new Exception("DataGrid_Update_UserGame_Grid Method :" + ex.Message);
            }
            // On a null result the grid is cleared, the guard is reset and the status bar is told.
            // No footer row is added.
            if (searchResults == null)
            {
                GridFunctions.ClearGrid(this.gridSearch);
                EventsEnabled = false;
                Event_StatusBar_UpdateText("Oops - No entries found for your search!  Please try again.");
                return;
            }

            try
            {
                GridFunctions.ClearGrid(this.gridSearch);
                this.gridSearch.BeginInit();
                foreach (SearchResult item in searchResults.Items)
                {
                    // Example: three results leave count at 3, and the footer's Name cell reads "3
                    // items found".
                    count++;
                    dr = this.gridSearch.DataRows.AddNew();
                    dr.Height = 16;
                    ((CellRow)dr).Cells[CONST_SELECTED].Value = item.Id.ToString();
                    ((CellRow)dr).Cells["FModule"].Value = item.ObjectTypeString.ToString();
                    ((CellRow)dr).Cells["FDate"].Value = item.Date;
                    ((CellRow)dr).Cells["FName"].Value = item.Name;
                    ((CellRow)dr).Cells["FNotes"].Value = StringFunctions.GetStringFromRTF(item.Notes);
                    // Icons come from fixed imageList positions per object type, with Expense and
                    // TransExpense sharing one; any other object type gets no icon.
                    if (item.ObjectType == ObjectTypes.Expense || item.ObjectType == ObjectTypes.TransExpense)
                    {
                        ((CellRow)dr).Cells["FIcon"].Value = ImageFunctions.GetByteArray(imageList.Images[28]);
                    }
                    else if (item.ObjectType == ObjectTypes.Venue)
                    {
                        ((CellRow)dr).Cells["FIcon"].Value = ImageFunctions.GetByteArray(imageList.Images[32]);
                    }
                    else if (item.ObjectType == ObjectTypes.TransDeposit)
                    {
                        ((CellRow)dr).Cells["FIcon"].Value = ImageFunctions.GetByteArray(imageList.Images[30]);
                    }
                    else if (item.ObjectType == ObjectTypes.TransGameSession)
                    {
                        ((CellRow)dr).Cells["FIcon"].Value = ImageFunctions.GetByteArray(imageList.Images[29]);
                    }
                    else if (item.ObjectType == ObjectTypes.UserGame)
                    {
                        ((CellRow)dr).Cells["FIcon"].Value = ImageFunctions.GetByteArray(imageList.Images[27]);
                    }
                    else if (item.ObjectType == ObjectTypes.TransWithdraw)
                    {
                        ((CellRow)dr).Cells["FIcon"].Value = ImageFunctions.GetByteArray(imageList.Images[26]);
                    }
                    else if (item.ObjectType == ObjectTypes.Game)
                    {
                        ((CellRow)dr).Cells["FIcon"].Value = ImageFunctions.GetByteArray(imageList.Images[31]);
                    }
                    ((CellRow)dr).EndEdit();
                }
                //
                //  Add Total Row to the GridControl (bottom)
                //
                dr = null;
                // Footer row whose id and module cells are set to empty strings, so it carries no
                // id or module for searchOpenEntry_Click.
                dr = this.gridSearch.DataRows.AddNew(); ;
                dr.BackColor = ColorFunctions.Grid_Total_BackColour;
                dr.Height = 16;
                ((CellRow)dr).Cells[CONST_SELECTED].Value = string.Empty;
                ((CellRow)dr).Cells["FModule"].Value = string.Empty;
                ((CellRow)dr).Cells["FName"].Value = count.ToString() + " items found";
                this.gridSearch.FixedFooterRows.Add(dr);

                this.gridSearch.EndInit();
            }
            catch (Exception ex)
            {
                Write_Debug_Text("DataGrid_Update_Search_Grid Method :" + ex.Message);
                throw new Exception("DataGrid_Update_UserGame_Grid Method :" + ex.Message);
            }
            finally
            {
                EventsEnabled = false;
            }
            EventsEnabled = false;
        }
        /// <summary>
        /// Opens the current search hit. The result id and module text must both be non-empty. The
        /// id is then parsed into App_SearchResultCtx, and the module text is mapped back to an
        /// object type with ObjectType.GetEnum before EditClick is raised.
        /// </summary>
        private void searchOpenEntry_Click(object sender, System.EventArgs e)
        {
            string ctx = GridFunctions.GetCurrentCellString(this.gridSearch, CONST_SELECTED);
            string mod = GridFunctions.GetCurrentCellString(this.gridSearch, "FModule");
            if (ctx.Length > 0 && mod.Length > 0)
            {
                AppSettings.App_SearchResultCtx = StringFunctions.GetInteger(ctx);
                AppSettings.App_SearchResult_ObjectTypeCtx = ObjectType.GetEnum(mod);
                Event_DataGrid_Search_EditClick();
            }
        }
        /// <summary>
        /// Search grid shortcut: Ctrl+O opens the current hit; this grid has no New or Delete keys.
        /// </summary>
        private void gridSearch_KeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.O && e.Control == true)
                searchOpenEntry_Click(null, System.EventArgs.Empty);
        }
        /// <summary>
        /// Enter opens the current hit, the same as Ctrl+O.
        /// </summary>
        private void gridSearch_KeyPress(System.Object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r') // ENTER
            {
                searchOpenEntry_Click(null, System.EventArgs.Empty);
            }
        }
        /// <summary>
        /// A right single-click refreshes the menu's enabled state; a left double-click opens the
        /// hit.
        /// </summary>
        private void gridSearch_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Right && e.Clicks == 1)
            {
                _Set_ContextualMenu_Search();
            }
            if (e.Button == System.Windows.Forms.MouseButtons.Left && e.Clicks >= 2)
            {
                searchOpenEntry_Click(null, System.EventArgs.Empty);
            }
        }
        /// <summary>
        /// Saves the search grid's widths after a user drag; nothing is saved while EventsEnabled
        /// is true.
        /// </summary>
        private void DataGrid_Search_Column_Width_Changed(object sender, EventArgs e)
        {
            if (EventsEnabled == false)
            {
                // Column 2 is FIcon in this grid and is held at the icon width; it has no
                // WidthChanged subscription.
                this.gridSearch.Columns[2].Width = AppSettings.CONST_GRID_ICON_WIDTH;
                //
                //  Save search column widths.
                //
                // For the BasicRow
                AppSettings.DataGrid_Main_Search_ColWidth1 = this.gridSearch.Columns[3].Width;
                // ColWidthN comes from Columns[N+2]: ColWidth1 from FDate at 3, ColWidth2 from
                // FName at 4 and ColWidth3 from FNotes at 5.
                AppSettings.DataGrid_Main_Search_ColWidth2 = this.gridSearch.Columns[4].Width;
                AppSettings.DataGrid_Main_Search_ColWidth3 = this.gridSearch.Columns[5].Width;
            }
        }
        /// <summary>
        /// Builds the one-item search menu and attaches it to the grid.
        /// </summary>
        private void _Form_Setup_Search_PopUpMenu()
        {
            mnu_Search = new ContextMenuStrip();
            mnu_Search.Items.Add("Open Retrieved Entry", null, new EventHandler(searchOpenEntry_Click));
            this.gridSearch.ContextMenuStrip = mnu_Search;
        }
        /// <summary>
        /// Enables Open Retrieved Entry only when rows exist, one is selected and its
        /// CONST_SELECTED id is positive.
        /// </summary>
        private void _Set_ContextualMenu_Search()
        {
            //
            //  Setup the PopUp Menu for the Search Grid
            //
            bool bEnable = false;
            if (this.gridSearch.ContextMenuStrip == null)
                return;

            if (this.gridSearch.DataRows.Count > 0 && this.gridSearch.SelectedRows.Count > 0)
            {
                int ctx = GridFunctions.GetCurrentCellInteger(this.gridSearch, CONST_SELECTED);
                if (ctx > 0)
                    bEnable = true;

            }
            mnu_Search.Items[0].Enabled = bEnable;
        }


        #endregion

    }
}
