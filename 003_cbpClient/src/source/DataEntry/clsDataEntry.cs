/*
 * Shows a modal data-entry window with two grids: the upper one lists the user games of one game
 * type, and the lower one lists the game transactions of the user game selected above. Each grid
 * ends in a bold totals row, and a tab strip switches the grids for a chart of the selected game.
 * ShowEntryForm restores the saved window size and search values, decides the game type, builds
 * and loads both grids and then opens the dialog. Searches, the game-type combo and every new,
 * edit or delete action store ids and filters in AppSettings, then reload through
 * Refresh_All_Data. Two flags keep the resize, selection and column-width handlers idle while the
 * form or a grid is being rebuilt.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using cbpApplication;
using norteVex;
using mitaVio;
using tellaNo;
using ralbeMex;
using garreBex;
using Umbrae.Windows.Forms;
using Xceed.Editors;
using Xceed.Grid;
using Xceed.SmartUI.Controls.StatusBar;
using Xceed.UI;
using HorizontalAlignment = Xceed.Grid.HorizontalAlignment;

public sealed class MainForm : Form
{
	/// <summary>
	/// Owns the tooltip, status bar and image lists that are created with it; Dispose releases it
	/// together with the form.
	/// </summary>
	private IContainer components;
	private ToolTip ToolTip1;
	private SmartStatusBar SmartStatusBar1;
	private SpringPanel SmartStatusBarItem_StatusBarText1;
	/// <summary>
	/// Icons registered at positions 0 to 25. Refresh_GameGrid picks one by a user game's IconId,
	/// so an IconId must be a valid position in this list.
	/// </summary>
	private ImageList GameIcons;
	/// <summary>
	/// Chart on the second tab view. Refresh_GameFooter tells it which user game to display
	/// whenever a game with a positive id is current.
	/// </summary>
	private ctlChart ctlChart1;
	/// <summary>
	/// Tab strip; its button-click event is wired to SwitchView, which receives the index of the
	/// pressed button.
	/// </summary>
	private ctlOutlookTab OutlookTab1;
	/// <summary>
	/// Hosts the chart. It is placed at the same point as PanelGrids, and SwitchView keeps exactly
	/// one of the two visible.
	/// </summary>
	private Panel PanelChart;
	private Panel PanelGrids;
	private GroupBox GroupBox1;
	/// <summary>
	/// Lower grid: the transactions of the user game selected in Grid1, followed by a totals row
	/// held as a fixed footer.
	/// </summary>
	private GridControl Grid2;
	private Xceed.Grid.DataRow dataRowTemplate2;
	private GroupBox GroupBox2;
	/// <summary>
	/// Upper grid: the user games of the current game type and search filter. The UserGameId cell
	/// of its current row drives the lower grid, the chart and every game and transaction action.
	/// </summary>
	private GridControl Grid1;
	private Xceed.Grid.DataRow dataRowTemplate1;
	/// <summary>
	/// Button images. Positions 0 and 1 are the normal and hover looks of Button12, and positions 2
	/// and 3 are those of Button13.
	/// </summary>
	private ImageList Gifs;
	/// <summary>
	/// Applies the venue and date filters through Icon_NextSearch; Setup_Click_Handlers attaches
	/// its handlers.
	/// </summary>
	private Button Button12;
	/// <summary>
	/// Resets the venue and date filters through Icon_PrevSearch and reloads.
	/// </summary>
	private Button Button13;
	private Panel Panel1;
	private Panel Panel3;
	/// <summary>
	/// End of the date filter. When it is unchecked, Icon_NextSearch stores DateTime.MinValue as
	/// the search end date.
	/// </summary>
	private DateTimeSlicker DateTimePicker1;
	private Label Label1;
	/// <summary>
	/// Start of the date filter. When it is unchecked, Icon_NextSearch stores DateTime.MinValue as
	/// the search start date.
	/// </summary>
	private DateTimeSlicker DateTimePicker2;
	private Panel Panel2;
	/// <summary>
	/// Venue filter. Icon_NextSearch casts its SelectedValue to an int venue id.
	/// </summary>
	private ComboBox ComboBox1;
	private Panel Panel4;
	/// <summary>
	/// Game-type selector. Its SelectedValue is cast to GameType when the selection changes and
	/// again when the form closes.
	/// </summary>
	private ComboBox ComboBox2;
	/// <summary>
	/// Panel images. Positions 0 and 1 are the normal and hover looks of the venue panel, and
	/// positions 2 and 3 are those of the game-type panel.
	/// </summary>
	private ImageList GifSearch;
	/// <summary>
	/// Normal (0) and hover (1) images of the date panel.
	/// </summary>
	private ImageList GifsDate;
	private WinButton Button_GameNew;
	private WinButton Button_TransDelete;
	private WinButton Button_TransNew;
	private WinButton Button_TransEdit;
	private WinButton Button_GameDelete;
	private WinButton Button_GameEdit;
	/// <summary>
	/// True from the start of ShowEntryForm until both grids are loaded. While it is set,
	/// Form_ReSize, the game-type change handler and the grid selection and width handlers do
	/// nothing, so setup work is not taken as user input.
	/// </summary>
	private bool _Form_DataEntry_Form_Loading;
	/// <summary>
	/// Set only when Escape closes the form. ShowEntryForm resets it before the dialog opens, and
	/// IsCancelled reports it to the caller afterwards.
	/// </summary>
	private bool _Form_DataEntry_Cancelled;
	/// <summary>
	/// Set when the user picks a game type after loading has finished; ShowEntryForm clears it.
	/// </summary>
	private bool Form_changes;
	/// <summary>
	/// Raised while a grid is being set up or reloaded. The WidthChanged and SelectedRowsChanged
	/// events fired by the rebuild are then ignored, so they do not save widths or reload the
	/// footer half-way through.
	/// </summary>
	private bool _Form_DataEntry_Grid_Changes;
	/// <summary>
	/// Game type whose user games are listed. ShowEntryForm chooses it, ComboBox2 or SetGameType
	/// can change it, and it selects the editor forms and the visible tournament columns.
	/// </summary>
	private GameType _Form_DataEntry_Game_Type;
	/// <summary>
	/// Column keys. Each string names a grid column when it is added and also reaches the matching
	/// cell in every row, so one string serves both uses.
	/// </summary>
	private string _Column_UserGameId = "UserGameId";
	private string _Column_Id = "Id";
	private string _Column_Icon = "Icon";
	private string _Column_Name = "Name";
	/// <summary>
	/// Venue column key, used only by Grid1.
	/// </summary>
	private string CONST_COLUMN_VENUE_NAME = "VenueName";
	private string _Column_Date = "Date";
	private string _Column_WinLoss = "WinLoss";
	private string _Column_CashIn = "CashIn";
	private string _Column_CashOut = "CashOut";
	private string _Column_Commission = "Commission";
	private string _Column_TimesPlayed = "TimesPlayed";
	private string _Column_MinutesPlayed = "MinutesPlayed";
	private string _Column_WinLoss_Ratio = "WinLossRatio";
	private string _Column_ROI = "ROI";
	private string _Column_WinLoss_Ave = "WinLossAve";
	private string _Column_WinLoss_StdDev = "WinLossStdDev";
	private string _Column_WinLoss_HourStdDev = "WinLossHourStdDev";
	private string _Column_WinLoss_HourRate = "WinLossHourRate";
	/// <summary>
	/// Holds the same string as _Column_WinLoss_HourRate. Grid1 uses that field and Grid2 uses this
	/// one, so each grid has a single column under the name.
	/// </summary>
	private string _Column_WinLossHour = "WinLossHourRate";
	private string _Column_RebuyCount = "RebuyCount";
	private string _Column_RebuyAmount = "RebuyAmount";
	private string _Column_FinalPlace = "FinalPlace";
	private string _Column_PlayerCount = "PlayerCount";
	private string _Column_Notes = "Notes";

	/// <summary>
	/// The Xceed editor and grid license keys are assigned before InitializeComponent creates the
	/// Xceed controls. The constructor only builds the form; ShowEntryForm loads the data and
	/// displays it.
	/// </summary>
	public MainForm()
	{
		Xceed.Editors.Licenser.LicenseKey = AppSettings.Xceed_Editors_Licence;
		Xceed.Grid.Licenser.LicenseKey = AppSettings.Xceed_Grid_Licence;
		InitializeComponent();
	}
	/// <summary>
	/// Disposes the component container, and with it the tooltip, status bar and image lists,
	/// before the base form cleans up.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing && this.components != null)
		{
			this.components.Dispose();
		}
		base.Dispose(disposing);
	}
	/// <summary>
	/// Creates and places every control. Layout is suspended and ISupportInitialize is opened on
	/// the status bar, grids and row templates until all properties are set. The image lists are
	/// loaded from the form's resources with the position keys used by the handlers. The six add,
	/// edit and delete buttons and the Resize and FormClosing events are wired here, while
	/// Button12, Button13 and the grid events are wired later by the Setup_ methods.
	/// </summary>
	private void InitializeComponent()
	{
		this.components = new Container();
		ComponentResourceManager resources = new ComponentResourceManager(typeof(MainForm));
		this.ToolTip1 = new ToolTip(this.components);
		this.Button12 = new Button();
		this.Button13 = new Button();
		this.DateTimePicker1 = new DateTimeSlicker();
		this.DateTimePicker2 = new DateTimeSlicker();
		this.ComboBox1 = new ComboBox();
		this.ComboBox2 = new ComboBox();
		this.Button_GameNew = new WinButton();
		this.Button_GameEdit = new WinButton();
		this.Button_GameDelete = new WinButton();
		this.Button_TransDelete = new WinButton();
		this.Button_TransNew = new WinButton();
		this.Button_TransEdit = new WinButton();
		this.SmartStatusBar1 = new SmartStatusBar(this.components);
		this.SmartStatusBarItem_StatusBarText1 = new SpringPanel("Ready");
		this.GameIcons = new ImageList(this.components);
		this.PanelChart = new Panel();
		this.ctlChart1 = new ctlChart();
		this.PanelGrids = new Panel();
		this.GroupBox1 = new GroupBox();
		this.Grid2 = new GridControl();
		this.dataRowTemplate2 = new Xceed.Grid.DataRow();
		this.GroupBox2 = new GroupBox();
		this.Grid1 = new GridControl();
		this.dataRowTemplate1 = new Xceed.Grid.DataRow();
		this.OutlookTab1 = new ctlOutlookTab();
		this.Gifs = new ImageList(this.components);
		this.Panel1 = new Panel();
		this.Panel4 = new Panel();
		this.Panel3 = new Panel();
		this.Label1 = new Label();
		this.Panel2 = new Panel();
		this.GifSearch = new ImageList(this.components);
		this.GifsDate = new ImageList(this.components);
		((ISupportInitialize)this.SmartStatusBar1).BeginInit();
		this.PanelChart.SuspendLayout();
		this.PanelGrids.SuspendLayout();
		this.GroupBox1.SuspendLayout();
		((ISupportInitialize)this.Grid2).BeginInit();
		((ISupportInitialize)this.dataRowTemplate2).BeginInit();
		this.GroupBox2.SuspendLayout();
		((ISupportInitialize)this.Grid1).BeginInit();
		((ISupportInitialize)this.dataRowTemplate1).BeginInit();
		this.Panel1.SuspendLayout();
		this.Panel4.SuspendLayout();
		this.Panel3.SuspendLayout();
		this.Panel2.SuspendLayout();
		this.SuspendLayout();
		this.Button12.BackColor = Color.DarkGray;
		this.Button12.BackgroundImageLayout = ImageLayout.None;
		this.Button12.FlatAppearance.BorderSize = 0;
		this.Button12.FlatStyle = FlatStyle.Flat;
		this.Button12.Location = new Point(460, 10);
		this.Button12.Name = "Button12";
		this.Button12.Size = new Size(38, 42);
		this.Button12.TabIndex = 4;
		this.ToolTip1.SetToolTip(this.Button12, "Search");
		this.Button12.UseVisualStyleBackColor = false;
		this.Button13.BackColor = Color.DarkGray;
		this.Button13.BackgroundImageLayout = ImageLayout.None;
		this.Button13.FlatAppearance.BorderSize = 0;
		this.Button13.FlatStyle = FlatStyle.Flat;
		this.Button13.Location = new Point(502, 10);
		this.Button13.Name = "Button13";
		this.Button13.Size = new Size(38, 42);
		this.Button13.TabIndex = 5;
		this.ToolTip1.SetToolTip(this.Button13, "Clear Search");
		this.Button13.UseVisualStyleBackColor = false;
		this.DateTimePicker1.Font = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
		this.DateTimePicker1.Location = new Point(135, 15);
		this.DateTimePicker1.Name = "DateTimePicker1";
		this.DateTimePicker1.ShowCheckBox = true;
		this.DateTimePicker1.Size = new Size(105, 20);
		this.DateTimePicker1.TabIndex = 3;
		this.ToolTip1.SetToolTip(this.DateTimePicker1, "Date To");
		this.DateTimePicker1.Value = new DateTime(2009, 5, 7, 16, 10, 4, 328);
		this.DateTimePicker2.Font = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
		this.DateTimePicker2.Location = new Point(6, 15);
		this.DateTimePicker2.Name = "DateTimePicker2";
		this.DateTimePicker2.ShowCheckBox = true;
		this.DateTimePicker2.Size = new Size(105, 20);
		this.DateTimePicker2.TabIndex = 2;
		this.ToolTip1.SetToolTip(this.DateTimePicker2, "Date From");
		this.DateTimePicker2.Value = new DateTime(2009, 5, 7, 16, 10, 4, 328);
		this.ComboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
		this.ComboBox1.Font = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
		this.ComboBox1.Location = new Point(6, 14);
		this.ComboBox1.Name = "ComboBox1";
		this.ComboBox1.Size = new Size(89, 22);
		this.ComboBox1.TabIndex = 1;
		this.ToolTip1.SetToolTip(this.ComboBox1, "Venue");
		this.ComboBox2.DropDownStyle = ComboBoxStyle.DropDownList;
		this.ComboBox2.Font = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
		this.ComboBox2.Location = new Point(6, 14);
		this.ComboBox2.Name = "ComboBox2";
		this.ComboBox2.Size = new Size(89, 22);
		this.ComboBox2.TabIndex = 0;
		this.ToolTip1.SetToolTip(this.ComboBox2, "Game Type");
		this.Button_GameNew.BackColor = SystemColors.Control;
		this.Button_GameNew.BackgroundImage = (Image)resources.GetObject("Button_GameNew.BackgroundImage");
		this.Button_GameNew.Font = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
		this.Button_GameNew.Image = (Image)resources.GetObject("Button_GameNew.Image");
		this.Button_GameNew.Location = new Point(610, 16);
		this.Button_GameNew.Name = "Button_GameNew";
		this.Button_GameNew.Size = new Size(26, 26);
		this.Button_GameNew.TabIndex = 11;
		this.ToolTip1.SetToolTip(this.Button_GameNew, "New User Game");
		this.Button_GameNew.UIStyle = UIStyle.System;
		this.Button_GameNew.Click += new EventHandler(this.Button_GameNew_Click);
		this.Button_GameEdit.BackColor = SystemColors.Control;
		this.Button_GameEdit.BackgroundImage = (Image)resources.GetObject("Button_GameEdit.BackgroundImage");
		this.Button_GameEdit.Font = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
		this.Button_GameEdit.Image = (Image)resources.GetObject("Button_GameEdit.Image");
		this.Button_GameEdit.Location = new Point(610, 46);
		this.Button_GameEdit.Name = "Button_GameEdit";
		this.Button_GameEdit.Size = new Size(26, 26);
		this.Button_GameEdit.TabIndex = 12;
		this.ToolTip1.SetToolTip(this.Button_GameEdit, "Edit User Game");
		this.Button_GameEdit.UIStyle = UIStyle.System;
		this.Button_GameEdit.Click += new EventHandler(this.Button_GameEdit_Click);
		this.Button_GameDelete.BackColor = SystemColors.Control;
		this.Button_GameDelete.BackgroundImage = (Image)resources.GetObject("Button_GameDelete.BackgroundImage");
		this.Button_GameDelete.Font = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
		this.Button_GameDelete.Image = (Image)resources.GetObject("Button_GameDelete.Image");
		this.Button_GameDelete.Location = new Point(610, 76);
		this.Button_GameDelete.Name = "Button_GameDelete";
		this.Button_GameDelete.Size = new Size(26, 26);
		this.Button_GameDelete.TabIndex = 13;
		this.ToolTip1.SetToolTip(this.Button_GameDelete, "Delete User Game");
		this.Button_GameDelete.UIStyle = UIStyle.System;
		this.Button_GameDelete.Click += new EventHandler(this.Button_GameDelete_Click);
		this.Button_TransDelete.BackColor = SystemColors.Control;
		this.Button_TransDelete.BackgroundImage = (Image)resources.GetObject("Button_TransDelete.BackgroundImage");
		this.Button_TransDelete.Font = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
		this.Button_TransDelete.Image = (Image)resources.GetObject("Button_TransDelete.Image");
		this.Button_TransDelete.Location = new Point(610, 76);
		this.Button_TransDelete.Name = "Button_TransDelete";
		this.Button_TransDelete.Size = new Size(26, 26);
		this.Button_TransDelete.TabIndex = 23;
		this.ToolTip1.SetToolTip(this.Button_TransDelete, "Delete Transaction");
		this.Button_TransDelete.UIStyle = UIStyle.System;
		this.Button_TransDelete.Click += new EventHandler(this.Button_TransDelete_Click);
		this.Button_TransNew.BackColor = SystemColors.Control;
		this.Button_TransNew.BackgroundImage = (Image)resources.GetObject("Button_TransNew.BackgroundImage");
		this.Button_TransNew.Font = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
		this.Button_TransNew.Image = (Image)resources.GetObject("Button_TransNew.Image");
		this.Button_TransNew.Location = new Point(610, 16);
		this.Button_TransNew.Name = "Button_TransNew";
		this.Button_TransNew.Size = new Size(26, 26);
		this.Button_TransNew.TabIndex = 21;
		this.ToolTip1.SetToolTip(this.Button_TransNew, "New Transaction");
		this.Button_TransNew.UIStyle = UIStyle.System;
		this.Button_TransNew.Click += new EventHandler(this.Button_TransNew_Click);
		this.Button_TransEdit.BackColor = SystemColors.Control;
		this.Button_TransEdit.BackgroundImage = (Image)resources.GetObject("Button_TransEdit.BackgroundImage");
		this.Button_TransEdit.Font = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
		this.Button_TransEdit.Image = (Image)resources.GetObject("Button_TransEdit.Image");
		this.Button_TransEdit.Location = new Point(610, 46);
		this.Button_TransEdit.Name = "Button_TransEdit";
		this.Button_TransEdit.Size = new Size(26, 26);
		this.Button_TransEdit.TabIndex = 22;
		this.ToolTip1.SetToolTip(this.Button_TransEdit, "Edit Transaction");
		this.Button_TransEdit.UIStyle = UIStyle.System;
		this.Button_TransEdit.Click += new EventHandler(this.Button_TransEdit_Click);
		this.SmartStatusBar1.BackgroundImage = (Image)resources.GetObject("SmartStatusBar1.BackgroundImage");
		this.SmartStatusBar1.Font = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
		this.SmartStatusBar1.Items.AddRange(new Xceed.SmartUI.SmartItem[] { this.SmartStatusBarItem_StatusBarText1 });
		this.SmartStatusBar1.Location = new Point(0, 381);
		this.SmartStatusBar1.Name = "SmartStatusBar1";
		this.SmartStatusBar1.Size = new Size(652, 23);
		this.SmartStatusBar1.TabIndex = 175;
		this.SmartStatusBarItem_StatusBarText1.Text = "Ready";
		this.GameIcons.ImageStream = (ImageListStreamer)resources.GetObject("GameIcons.ImageStream");
		this.GameIcons.TransparentColor = Color.Transparent;
		this.GameIcons.Images.SetKeyName(0, "game_00.ico");
		this.GameIcons.Images.SetKeyName(1, "game_01.ico");
		this.GameIcons.Images.SetKeyName(2, "game_02.ico");
		this.GameIcons.Images.SetKeyName(3, "game_03.ico");
		this.GameIcons.Images.SetKeyName(4, "game_04.ico");
		this.GameIcons.Images.SetKeyName(5, "game_05.ico");
		this.GameIcons.Images.SetKeyName(6, "game_06.ico");
		this.GameIcons.Images.SetKeyName(7, "game_07.ico");
		this.GameIcons.Images.SetKeyName(8, "game_08.ico");
		this.GameIcons.Images.SetKeyName(9, "game_09.ico");
		this.GameIcons.Images.SetKeyName(10, "game_10.ico");
		this.GameIcons.Images.SetKeyName(11, "game_11.ico");
		this.GameIcons.Images.SetKeyName(12, "game_12.ico");
		this.GameIcons.Images.SetKeyName(13, "game_13.ico");
		this.GameIcons.Images.SetKeyName(14, "game_14.ico");
		this.GameIcons.Images.SetKeyName(15, "game_15.ico");
		this.GameIcons.Images.SetKeyName(16, "game_16.ico");
		this.GameIcons.Images.SetKeyName(17, "game_17.ico");
		this.GameIcons.Images.SetKeyName(18, "game_18.ico");
		this.GameIcons.Images.SetKeyName(19, "game_19.ico");
		this.GameIcons.Images.SetKeyName(20, "game_20.ico");
		this.GameIcons.Images.SetKeyName(21, "game_21.ico");
		this.GameIcons.Images.SetKeyName(22, "game_22.ico");
		this.GameIcons.Images.SetKeyName(23, "game_23.ico");
		this.GameIcons.Images.SetKeyName(24, "game_24.ico");
		this.GameIcons.Images.SetKeyName(25, "game_25.ico");
		this.PanelChart.Controls.Add(this.ctlChart1);
		this.PanelChart.Location = new Point(23, 380);
		this.PanelChart.Name = "PanelChart";
		this.PanelChart.Size = new Size(282, 59);
		this.PanelChart.TabIndex = 179;
		this.ctlChart1.Dock = DockStyle.Fill;
		this.ctlChart1.Form_Dirty = true;
		this.ctlChart1.Form_Owner = null;
		this.ctlChart1.Location = new Point(0, 0);
		this.ctlChart1.Name = "ctlChart1";
		this.ctlChart1.Size = new Size(282, 59);
		this.ctlChart1.TabIndex = 176;
		this.PanelGrids.Controls.Add(this.GroupBox1);
		this.PanelGrids.Controls.Add(this.GroupBox2);
		this.PanelGrids.Location = new Point(0, 90);
		this.PanelGrids.Name = "PanelGrids";
		this.PanelGrids.Size = new Size(645, 284);
		this.PanelGrids.TabIndex = 180;
		this.GroupBox1.Controls.Add(this.Button_TransDelete);
		this.GroupBox1.Controls.Add(this.Grid2);
		this.GroupBox1.Controls.Add(this.Button_TransNew);
		this.GroupBox1.Controls.Add(this.Button_TransEdit);
		this.GroupBox1.Font = new Font("Tahoma", 8.25f, FontStyle.Bold);
		this.GroupBox1.ForeColor = Color.DarkBlue;
		this.GroupBox1.Location = new Point(4, 174);
		this.GroupBox1.Name = "GroupBox1";
		this.GroupBox1.Size = new Size(638, 104);
		this.GroupBox1.TabIndex = 166;
		this.GroupBox1.TabStop = false;
		this.GroupBox1.Text = "Count";
		this.Grid2.BorderStyle = BorderStyle.FixedSingle;
		this.Grid2.DataRowTemplate = this.dataRowTemplate2;
		this.Grid2.Font = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
		this.Grid2.GridLineColor = Color.Gainsboro;
		this.Grid2.GridLineStyle = DashStyle.Dash;
		this.Grid2.Location = new Point(4, 16);
		this.Grid2.Name = "Grid2";
		this.Grid2.RowSelectorPane.Width = 2;
		this.Grid2.ScrollBars = GridScrollBars.Vertical;
		this.Grid2.SelectionMode = SelectionMode.One;
		this.Grid2.Size = new Size(600, 82);
		this.Grid2.TabIndex = 20;
		this.Grid2.UIStyle = UIStyle.WindowsXP;
		this.GroupBox2.Controls.Add(this.Button_GameDelete);
		this.GroupBox2.Controls.Add(this.Button_GameEdit);
		this.GroupBox2.Controls.Add(this.Button_GameNew);
		this.GroupBox2.Controls.Add(this.Grid1);
		this.GroupBox2.Font = new Font("Tahoma", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
		this.GroupBox2.ForeColor = Color.DarkBlue;
		this.GroupBox2.Location = new Point(4, 0);
		this.GroupBox2.Name = "GroupBox2";
		this.GroupBox2.Size = new Size(638, 172);
		this.GroupBox2.TabIndex = 165;
		this.GroupBox2.TabStop = false;
		this.GroupBox2.Text = "User Games";
		this.Grid1.BorderStyle = BorderStyle.FixedSingle;
		this.Grid1.DataRowTemplate = this.dataRowTemplate1;
		this.Grid1.Font = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
		this.Grid1.GridLineColor = Color.Gainsboro;
		this.Grid1.GridLineStyle = DashStyle.Dash;
		this.Grid1.Location = new Point(4, 16);
		this.Grid1.Name = "Grid1";
		this.Grid1.RowSelectorPane.Width = 2;
		this.Grid1.ScrollBars = GridScrollBars.Vertical;
		this.Grid1.SelectionMode = SelectionMode.One;
		this.Grid1.Size = new Size(600, 150);
		this.Grid1.TabIndex = 10;
		this.Grid1.UIStyle = UIStyle.WindowsXP;
		this.OutlookTab1.Dock = DockStyle.Top;
		this.OutlookTab1.Location = new Point(0, 63);
		this.OutlookTab1.Name = "OutlookTab1";
		this.OutlookTab1.Size = new Size(652, 20);
		this.OutlookTab1.TabIndex = 178;
		this.Gifs.ImageStream = (ImageListStreamer)resources.GetObject("Gifs.ImageStream");
		this.Gifs.TransparentColor = Color.Transparent;
		this.Gifs.Images.SetKeyName(0, "search.gif");
		this.Gifs.Images.SetKeyName(1, "search_hover.gif");
		this.Gifs.Images.SetKeyName(2, "reset.gif");
		this.Gifs.Images.SetKeyName(3, "reset_hover.gif");
		this.Gifs.Images.SetKeyName(4, "button_4.gif");
		this.Gifs.Images.SetKeyName(5, "button_5.gif");
		this.Panel1.BackColor = Color.FromArgb(64, 64, 64);
		this.Panel1.BackgroundImage = (Image)resources.GetObject("Panel1.BackgroundImage");
		this.Panel1.BackgroundImageLayout = ImageLayout.Stretch;
		this.Panel1.Controls.Add(this.Panel4);
		this.Panel1.Controls.Add(this.Panel3);
		this.Panel1.Controls.Add(this.Panel2);
		this.Panel1.Controls.Add(this.Button13);
		this.Panel1.Controls.Add(this.Button12);
		this.Panel1.Dock = DockStyle.Top;
		this.Panel1.Location = new Point(0, 0);
		this.Panel1.Name = "Panel1";
		this.Panel1.Size = new Size(652, 63);
		this.Panel1.TabIndex = 173;
		this.Panel4.BackgroundImageLayout = ImageLayout.None;
		this.Panel4.Controls.Add(this.ComboBox2);
		this.Panel4.Location = new Point(4, 3);
		this.Panel4.Name = "Panel4";
		this.Panel4.Size = new Size(100, 57);
		this.Panel4.TabIndex = 181;
		this.Panel3.BackgroundImageLayout = ImageLayout.None;
		this.Panel3.Controls.Add(this.DateTimePicker1);
		this.Panel3.Controls.Add(this.Label1);
		this.Panel3.Controls.Add(this.DateTimePicker2);
		this.Panel3.Location = new Point(212, 3);
		this.Panel3.Name = "Panel3";
		this.Panel3.Size = new Size(245, 57);
		this.Panel3.TabIndex = 146;
		this.Label1.BackColor = Color.Transparent;
		this.Label1.Font = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
		this.Label1.ForeColor = Color.DarkBlue;
		this.Label1.Location = new Point(116, 20);
		this.Label1.Name = "Label1";
		this.Label1.Size = new Size(18, 17);
		this.Label1.TabIndex = 143;
		this.Label1.Text = "to";
		this.Panel2.BackgroundImageLayout = ImageLayout.None;
		this.Panel2.Controls.Add(this.ComboBox1);
		this.Panel2.Location = new Point(108, 3);
		this.Panel2.Name = "Panel2";
		this.Panel2.Size = new Size(100, 57);
		this.Panel2.TabIndex = 145;
		this.GifSearch.ImageStream = (ImageListStreamer)resources.GetObject("GifSearch.ImageStream");
		this.GifSearch.TransparentColor = Color.Transparent;
		this.GifSearch.Images.SetKeyName(0, "venue.gif");
		this.GifSearch.Images.SetKeyName(1, "venue_hover.gif");
		this.GifSearch.Images.SetKeyName(2, "game.gif");
		this.GifSearch.Images.SetKeyName(3, "game_hover.gif");
		this.GifsDate.ImageStream = (ImageListStreamer)resources.GetObject("GifsDate.ImageStream");
		this.GifsDate.TransparentColor = Color.Transparent;
		this.GifsDate.Images.SetKeyName(0, "date.gif");
		this.GifsDate.Images.SetKeyName(1, "date_hover.gif");
		this.AutoScaleDimensions = new SizeF(6f, 13f);
		this.AutoScaleMode = AutoScaleMode.Font;
		this.BackColor = SystemColors.Control;
		this.ClientSize = new Size(652, 404);
		this.Controls.Add(this.PanelGrids);
		this.Controls.Add(this.PanelChart);
		this.Controls.Add(this.OutlookTab1);
		this.Controls.Add(this.SmartStatusBar1);
		this.Controls.Add(this.Panel1);
		this.Icon = (Icon)resources.GetObject("$this.Icon");
		this.Name = "MainForm";
		this.Text = "frmDataEntry";
		this.Resize += new EventHandler(this.MainForm_Resize);
		this.FormClosing += new FormClosingEventHandler(this.MainForm_FormClosing);
		((ISupportInitialize)this.SmartStatusBar1).EndInit();
		this.PanelChart.ResumeLayout(false);
		this.PanelGrids.ResumeLayout(false);
		this.GroupBox1.ResumeLayout(false);
		((ISupportInitialize)this.Grid2).EndInit();
		((ISupportInitialize)this.dataRowTemplate2).EndInit();
		this.GroupBox2.ResumeLayout(false);
		((ISupportInitialize)this.Grid1).EndInit();
		((ISupportInitialize)this.dataRowTemplate1).EndInit();
		this.Panel1.ResumeLayout(false);
		this.Panel4.ResumeLayout(false);
		this.Panel3.ResumeLayout(false);
		this.Panel2.ResumeLayout(false);
		this.ResumeLayout(false);
	}
	/// <summary>
	/// Returns the game type currently being listed.
	/// </summary>
	public GameType GetGameType()
	{
		return this._Form_DataEntry_Game_Type;
	}
	/// <summary>
	/// Replaces the game type. It takes effect on the next load or reload, because nothing is
	/// refreshed here.
	/// </summary>
	public void SetGameType(GameType Value)
	{
		this._Form_DataEntry_Game_Type = Value;
	}
	/// <summary>
	/// True only if the form was closed with Escape since the last ShowEntryForm call.
	/// </summary>
	public bool IsCancelled()
	{
		return this._Form_DataEntry_Cancelled;
	}
	/// <summary>
	/// Prepares the tab strip with a "User Games" button and a "Chart" button and stacks both view
	/// panels at the same place. It then opens on the grid view.
	/// </summary>
	private void Setup_SideBar_OutlookTab()
	{
		this.OutlookTab1.Form_Initialise(OutlookTab_Size.Small);
		this.OutlookTab1.Form_AddButton2("User Games", "Chart", 0);
		// Both panels take the same top-left corner just under the tab strip, so they overlap
		// fully and only their Visible flags decide what is seen.
		this.PanelChart.Top = 84;
		this.PanelChart.Left = 0;
		this.PanelGrids.Top = 84;
		this.PanelGrids.Left = 0;
		// Index 0 shows the grids and focuses Grid1.
		this.SwitchView(0);
	}
	/// <summary>
	/// Wires the search buttons and the three filter panels for clicks and hover effects and sets
	/// their resting images. ShowEntryForm calls it once; any further call would attach every
	/// handler a second time.
	/// </summary>
	private void Setup_Click_Handlers()
	{
		// Both search buttons share one click handler and one pair of hover handlers, which branch
		// on the button's Name, so the names "Button12" and "Button13" must not change.
		this.Button12.Click += this.Button_Icon_Click;
		this.Button13.Click += this.Button_Icon_Click;
		this.Button12.MouseHover += this.Icon_Button_MouseHover;
		this.Button13.MouseHover += this.Icon_Button_MouseHover;
		this.Button12.MouseLeave += this.Icon_Button_MouseLeave;
		this.Button13.MouseLeave += this.Icon_Button_MouseLeave;
		// Resting images: position 0 for search and position 2 for clear, matching what the
		// MouseLeave handler restores.
		this.Button12.BackgroundImage = this.Gifs.Images[0];
		this.Button13.BackgroundImage = this.Gifs.Images[2];
		this.Panel2.BackgroundImage = this.GifSearch.Images[0];
		this.Panel2.MouseHover += this.PanelVenue_MouseHover;
		this.Panel2.MouseLeave += this.PanelVenue_MouseLeave;
		// The controls inside each panel get the same hover handlers as the panel, so the
		// highlight also appears when the pointer is over the combo or picker.
		this.ComboBox1.MouseHover += this.PanelVenue_MouseHover;
		this.ComboBox1.MouseLeave += this.PanelVenue_MouseLeave;
		this.Panel3.BackgroundImage = this.GifsDate.Images[0];
		this.Panel3.MouseHover += this.PanelDate_MouseHover;
		this.Panel3.MouseLeave += this.PanelDate_MouseLeave;
		this.DateTimePicker2.MouseHover += this.PanelDate_MouseHover;
		this.DateTimePicker2.MouseLeave += this.PanelDate_MouseLeave;
		this.DateTimePicker1.MouseHover += this.PanelDate_MouseHover;
		this.DateTimePicker1.MouseLeave += this.PanelDate_MouseLeave;
		this.Panel4.BackgroundImage = this.GifSearch.Images[2];
		this.Panel4.MouseHover += this.PanelGame_MouseHover;
		this.Panel4.MouseLeave += this.PanelGame_MouseLeave;
		this.ComboBox2.MouseHover += this.PanelGame_MouseHover;
		this.ComboBox2.MouseLeave += this.PanelGame_MouseLeave;
	}
	/// <summary>
	/// Fills the filter controls from the saved search values: the two date pickers get the stored
	/// start and end dates, and the venue combo is loaded with all venues and the saved venue
	/// selected.
	/// </summary>
	private void Setup_Search_Defaults()
	{
		DatePickerFunctions.SetupCtl(this.DateTimePicker2, AppSettings.App_Search_DateFrom, true);
		DatePickerFunctions.SetupCtl(this.DateTimePicker1, AppSettings.App_Search_DateTo, true);
		Venues venues = VenueServices.ReadAll();
		ComboFunctions.LoadVenues(this.ComboBox1, venues, AppSettings.App_Search_VenueId, true);
		// Called after the controls are loaded so that anything it derives from the saved search
		// values is ready before the first grid load.
		AppSettings.Check_Search_Enabled();
	}
	/// <summary>
	/// Hooks keyboard, mouse, selection and tab-strip events. ShowEntryForm calls it only after
	/// ComboBox2 is filled, so loading the game types raises no change handler.
	/// </summary>
	private void Setup_Form_Events()
	{
		// KeyPreview lets frmDataEntry_KeyDown see F1 and Escape before the focused grid does.
		base.KeyPreview = true;
		base.KeyDown += new KeyEventHandler(this.frmDataEntry_KeyDown);
		this.Grid1.MouseDown += new MouseEventHandler(this.Grid1_MouseDown);
		this.Grid1.KeyDown += new KeyEventHandler(this.Grid1_KeyDown);
		this.Grid1.KeyPress += new KeyPressEventHandler(this.Grid1_KeyPress);
		this.Grid1.SelectedRowsChanged += new EventHandler(this.Grid1_SelectedRowsChanged);
		this.Grid2.MouseDown += new MouseEventHandler(this.Grid2_MouseDown);
		this.Grid2.KeyDown += new KeyEventHandler(this.Grid2_KeyDown);
		this.Grid2.KeyPress += new KeyPressEventHandler(this.Grid2_KeyPress);
		this.ComboBox2.SelectedIndexChanged += new EventHandler(this.ComboBox2_SelectedIndexChanged);
		this.ComboBox2.Leave += new EventHandler(this.ComboBox2_Leave);
		this.ComboBox2.Enter += new EventHandler(this.ComboBox2_Enter);
		// A tab click calls SwitchView with the button index: 0 for the grids and 1 for the chart.
		this.OutlookTab1.Event_ButtonClick += new OutlookTab_ButtonClick_EventHandler(this.SwitchView);
	}
	/// <summary>
	/// Keeps the layout stretched to the window. The form is held to at least 660 by 430; num is
	/// the extra width and num2 the extra height beyond that. Example: an 800 by 500 window gives
	/// num = 140 and num2 = 70. The buttons then sit at 750, both grids become 740 wide, both group
	/// boxes 786, Grid2 152 high, GroupBox1 174 high and both view panels 368 high.
	/// </summary>
	private void Form_ReSize()
	{
		int num = 0;
		int num2 = 0;
		if (!this._Form_DataEntry_Form_Loading)
		{
			// Skipped while loading, because the saved size is applied first and the final layout
			// runs once at the end of ShowEntryForm.
			if (base.Width > 660)
			{
				num = base.Width - 660;
			}
			else
			{
				// Assigning Width raises Resize again, which reruns this method with the clamped
				// width and so with num = 0.
				base.Width = 660;
				num = 0;
			}
			if (base.Height > 430)
			{
				num2 = base.Height - 430;
			}
			else
			{
				// Same clamping for the height: anything at or below 430 is reset to 430 and adds
				// no extra height.
				base.Height = 430;
				num2 = 0;
			}
			// The six action buttons move right by the extra width, so they keep their gap to the
			// right edge.
			this.Button_TransNew.Left = 610 + num;
			this.Button_TransEdit.Left = 610 + num;
			this.Button_TransDelete.Left = 610 + num;
			this.Button_GameNew.Left = 610 + num;
			this.Button_GameEdit.Left = 610 + num;
			this.Button_GameDelete.Left = 610 + num;
			this.Grid2.Width = 600 + num;
			this.Grid1.Width = 600 + num;
			// The group boxes get 8 pixels more than the designer width even at the minimum size:
			// 638 + 0 + 8 = 646.
			this.GroupBox1.Width = 638 + num + 8;
			this.GroupBox2.Width = 638 + num + 8;
			// Only the transaction grid and its group box take the extra height; Grid1 keeps its
			// designer height.
			this.Grid2.Height = 82 + num2;
			this.GroupBox1.Height = 104 + num2;
			this.Panel1.Width = base.Width;
			this.OutlookTab1.Width = base.Width;
			// The view panels span the form height minus 132, the space taken by the header, tab
			// strip and status bar. A 430-high form gives 298.
			this.PanelChart.Height = base.Height - 132;
			this.PanelChart.Width = base.Width;
			this.PanelGrids.Height = base.Height - 132;
			this.PanelGrids.Width = base.Width;
		}
	}
	/// <summary>
	/// Appends the text to the debug file, and only when the application runs in debug mode;
	/// otherwise the message is dropped.
	/// </summary>
	private void Form_Write_Message(string txt)
	{
		if (AppSettings.Application_DebugMode)
		{
			FileFunctions.WriteText(AppSettings.Application_DebugFileName, txt);
		}
	}
	/// <summary>
	/// Reloads the game grid first so that its current row exists, then reloads everything that
	/// depends on that row.
	/// </summary>
	private void Refresh_All_Data()
	{
		this.Refresh_GameGrid();
		this.Refresh_GameFooter();
	}
	/// <summary>
	/// Reads the UserGameId of Grid1's current row. When it is above zero, that id becomes the
	/// shared game context, and the transactions grid and the chart are reloaded for it.
	/// </summary>
	private void Refresh_GameFooter()
	{
		int userGameId = GridFunctions.GetCurrentCellInteger(this.Grid1, this._Column_UserGameId);
		if (userGameId > 0)
		{
			AppSettings.App_UserGameCtx = userGameId;
			this.Refresh_TransGrid();
			this.ctlChart1.Form_Display(AppSettings.App_UserGameCtx);
			return;
		}
		// With no positive id, only the transactions grid is emptied; the chart keeps whatever it
		// last showed.
		GridFunctions.ClearGrid(this.Grid2);
	}
	/// <summary>
	/// Prepares the form and shows it modally. While the loading flag is up, the window size is
	/// restored, filters and handlers are set up, the game type is decided, and both grids are
	/// built and loaded. Then the flags are reset, the layout is applied once and the dialog opens.
	/// The call returns only when the form closes.
	/// </summary>
	public void ShowEntryForm()
	{
		this.Cursor = Cursors.WaitCursor;
		this._Form_DataEntry_Form_Loading = true;
		string text = AppSettings.Form_DataEntry_WindowState;
		// "Maximized" is the text that MainForm_FormClosing stores from WindowState.ToString(), so
		// the saved state round-trips through this comparison.
		if (text != null && text == "Maximized")
		{
			base.WindowState = FormWindowState.Maximized;
		}
		else
		{
			base.WindowState = FormWindowState.Normal;
			// These assignments raise Resize, but the loading flag keeps Form_ReSize idle until
			// the end of this method.
			base.Height = AppSettings.Form_DataEntry_Height;
			base.Width = AppSettings.Form_DataEntry_Width;
		}
		this.Setup_Click_Handlers();
		this.Setup_Search_Defaults();
		this.Setup_SideBar_OutlookTab();
		// Sets the chart's owner to this form before the first load asks it to display anything.
		this.ctlChart1.Form_Owner = this;
		// The game type comes from the user game already in context, if there is one; this
		// overrides the default of the field.
		if (AppSettings.App_UserGameCtx > 0)
		{
			UserGame userGame = UserGameServices.Read(AppSettings.App_UserGameCtx);
			this._Form_DataEntry_Game_Type = userGame.Type;
		}
		// With no context game, or one whose type is Null, the type last saved on close is used
		// instead.
		if (this._Form_DataEntry_Game_Type == GameType.Null)
		{
			this._Form_DataEntry_Game_Type = AppSettings.Last_GameType;
		}
		// Fills the game-type combo with the chosen type selected. This runs before
		// Setup_Form_Events, so it triggers no change handler.
		ComboFunctions.LoadGameTypes(this.ComboBox2, this._Form_DataEntry_Game_Type);
		this.Setup_Form_Events();
		// Grid columns must exist before Refresh_All_Data fills rows, because the reloads reach
		// cells by column name.
		this.Setup_Grid_UserGame();
		this.Setup_Grid_Transaction();
		// Despite its name, this builds the context menu for Grid1; the next call builds the one
		// for Grid2.
		this.Setup_Grid_Footer();
		this.Setup_Grid_ContextMenus();
		this.Refresh_All_Data();
		this._Form_DataEntry_Form_Loading = false;
		this.Form_changes = false;
		this._Form_DataEntry_Cancelled = false;
		// The first real layout pass, now that the loading flag is down.
		this.Form_ReSize();
		this.user_action_Msg("frmDataEntry");
		base.FormBorderStyle = FormBorderStyle.Sizable;
		base.StartPosition = FormStartPosition.CenterParent;
		this.Cursor = Cursors.Default;
		// Blocks until the form closes. FormClosing has saved the size, state and game type by the
		// time this returns.
		base.ShowDialog();
	}
	/// <summary>
	/// Builds the user-game grid: a read-only, single-selection grid with two alternating row
	/// styles, a sortable header row, 18 typed columns, mouse hooks on the data cells and saved
	/// column widths. The grid-changes flag stays raised throughout, so the width changes made here
	/// are not saved back.
	/// </summary>
	private void Setup_Grid_UserGame()
	{
		this._Form_DataEntry_Grid_Changes = true;
		this.Grid1.Clear();
		this.Grid1.Visible = true;
		this.Grid1.AllowDrop = false;
		this.Grid1.ReadOnly = true;
		this.Grid1.SelectionMode = SelectionMode.One;
		this.Grid1.CanSelect = true;
		this.Grid1.Font = new Font(AppSettings.App_Grid_FontName, (float)AppSettings.App_Grid_FontSize, FontStyle.Regular);
		this.Grid1.RowSelectorPane.Width = 0;
		this.Grid1.RowSelectorPane.Visible = false;
		this.Grid1.BackColor = ColorFunctions.Grid_BackGround_Color;
		this.Grid1.SelectionForeColor = ColorFunctions.Grid_Selection_ForeColor;
		this.Grid1.SelectionBackColor = ColorFunctions.Grid_Selection_BackColor;
		this.Grid1.GridLineColor = ColorFunctions.Grid_Line_Color;
		// No scroll bars are shown.
		this.Grid1.ScrollBars = GridScrollBars.None;
		// A new row template replaces the designer one. Handlers attached to its cells further
		// down are carried into each row added later.
		Xceed.Grid.DataRow dataRow = new Xceed.Grid.DataRow();
		dataRow.ReadOnly = false;
		dataRow.CanBeSelected = true;
		dataRow.AllowCellNavigation = false;
		this.Grid1.DataRowTemplate = dataRow;
		// Two template styles, which the grid applies to data rows in turn, give the alternating
		// back and fore colours.
		this.Grid1.DataRowTemplateStyles.Add(new VisualGridElementStyle());
		this.Grid1.DataRowTemplateStyles.Add(new VisualGridElementStyle());
		this.Grid1.DataRowTemplateStyles[0].BackColor = ColorFunctions.Grid_DataRow_BackColor0;
		this.Grid1.DataRowTemplateStyles[0].ForeColor = ColorFunctions.Grid_DataRow_ForeColor0;
		this.Grid1.DataRowTemplateStyles[1].BackColor = ColorFunctions.Grid_DataRow_BackColor1;
		this.Grid1.DataRowTemplateStyles[1].ForeColor = ColorFunctions.Grid_DataRow_ForeColor1;
		this.Grid1.DataRowTemplateStyles[0].Font = new Font(this.Grid1.Font.FontFamily.Name, this.Grid1.Font.Size, FontStyle.Regular);
		this.Grid1.DataRowTemplateStyles[1].Font = new Font(this.Grid1.Font.FontFamily.Name, this.Grid1.Font.Size, FontStyle.Regular);
		// Header row whose clicks sort the grid.
		ColumnManagerRow columnManagerRow = new ColumnManagerRow();
		columnManagerRow.AllowSort = true;
		columnManagerRow.Height = 16;
		columnManagerRow.Font = new Font(this.Grid1.Font.FontFamily.Name, this.Grid1.Font.Size, FontStyle.Regular);
		columnManagerRow.BackColor = ColorFunctions.Grid_HeaderRow_BackColor;
		columnManagerRow.ForeColor = ColorFunctions.Grid_HeaderRow_ForeColor;
		this.Grid1.FixedHeaderRows.Add(columnManagerRow);
		// The icon column holds the image as a byte array; Refresh_GameGrid converts the chosen
		// icon with ImageFunctions.GetByteArray.
		this.Grid1.Columns.Add(new Column(this._Column_Icon, Type.GetType("System.Byte[]")));
		this.Grid1.Columns.Add(new Column(this._Column_UserGameId, typeof(string)));
		this.Grid1.Columns.Add(new Column(this._Column_Name, typeof(string)));
		this.Grid1.Columns.Add(new Column(this.CONST_COLUMN_VENUE_NAME, typeof(string)));
		this.Grid1.Columns.Add(new Column(this._Column_Date, typeof(DateTime)));
		this.Grid1.Columns.Add(new Column(this._Column_WinLoss, typeof(double)));
		this.Grid1.Columns.Add(new Column(this._Column_CashIn, typeof(double)));
		this.Grid1.Columns.Add(new Column(this._Column_CashOut, typeof(double)));
		this.Grid1.Columns.Add(new Column(this._Column_Commission, typeof(double)));
		this.Grid1.Columns.Add(new Column(this._Column_TimesPlayed, typeof(int)));
		this.Grid1.Columns.Add(new Column(this._Column_MinutesPlayed, typeof(string)));
		this.Grid1.Columns.Add(new Column(this._Column_WinLoss_Ratio, typeof(double)));
		this.Grid1.Columns.Add(new Column(this._Column_WinLoss_Ave, typeof(double)));
		this.Grid1.Columns.Add(new Column(this._Column_WinLoss_StdDev, typeof(double)));
		this.Grid1.Columns.Add(new Column(this._Column_ROI, typeof(double)));
		this.Grid1.Columns.Add(new Column(this._Column_WinLoss_HourStdDev, typeof(double)));
		this.Grid1.Columns.Add(new Column(this._Column_WinLoss_HourRate, typeof(double)));
		this.Grid1.Columns.Add(new Column(this._Column_Notes, typeof(string)));
		// Right and double clicks are caught on each data cell except the icon and id cells, and
		// both routes lead to Grid1_MouseDown.
		this.Grid1.DataRowTemplate.Cells[this._Column_Name].MouseDown += new MouseEventHandler(this.Grid1_MouseDown);
		this.Grid1.DataRowTemplate.Cells[this.CONST_COLUMN_VENUE_NAME].MouseDown += new MouseEventHandler(this.Grid1_MouseDown);
		this.Grid1.DataRowTemplate.Cells[this._Column_Date].MouseDown += new MouseEventHandler(this.Grid1_MouseDown);
		this.Grid1.DataRowTemplate.Cells[this._Column_WinLoss].MouseDown += new MouseEventHandler(this.Grid1_MouseDown);
		this.Grid1.DataRowTemplate.Cells[this._Column_CashIn].MouseDown += new MouseEventHandler(this.Grid1_MouseDown);
		this.Grid1.DataRowTemplate.Cells[this._Column_CashOut].MouseDown += new MouseEventHandler(this.Grid1_MouseDown);
		this.Grid1.DataRowTemplate.Cells[this._Column_Commission].MouseDown += new MouseEventHandler(this.Grid1_MouseDown);
		this.Grid1.DataRowTemplate.Cells[this._Column_TimesPlayed].MouseDown += new MouseEventHandler(this.Grid1_MouseDown);
		this.Grid1.DataRowTemplate.Cells[this._Column_MinutesPlayed].MouseDown += new MouseEventHandler(this.Grid1_MouseDown);
		this.Grid1.DataRowTemplate.Cells[this._Column_WinLoss_Ratio].MouseDown += new MouseEventHandler(this.Grid1_MouseDown);
		this.Grid1.DataRowTemplate.Cells[this._Column_WinLoss_Ave].MouseDown += new MouseEventHandler(this.Grid1_MouseDown);
		this.Grid1.DataRowTemplate.Cells[this._Column_WinLoss_StdDev].MouseDown += new MouseEventHandler(this.Grid1_MouseDown);
		this.Grid1.DataRowTemplate.Cells[this._Column_ROI].MouseDown += new MouseEventHandler(this.Grid1_MouseDown);
		this.Grid1.DataRowTemplate.Cells[this._Column_WinLoss_HourStdDev].MouseDown += new MouseEventHandler(this.Grid1_MouseDown);
		this.Grid1.DataRowTemplate.Cells[this._Column_WinLoss_HourRate].MouseDown += new MouseEventHandler(this.Grid1_MouseDown);
		this.Grid1.DataRowTemplate.Cells[this._Column_Notes].MouseDown += new MouseEventHandler(this.Grid1_MouseDown);
		// Any width change of these columns reaches Grid1_Col2_WidthChanged, which saves all the
		// widths together.
		this.Grid1.Columns[this.CONST_COLUMN_VENUE_NAME].WidthChanged += new EventHandler(this.Grid1_Col2_WidthChanged);
		this.Grid1.Columns[this._Column_Name].WidthChanged += new EventHandler(this.Grid1_Col2_WidthChanged);
		this.Grid1.Columns[this._Column_Date].WidthChanged += new EventHandler(this.Grid1_Col2_WidthChanged);
		this.Grid1.Columns[this._Column_WinLoss].WidthChanged += new EventHandler(this.Grid1_Col2_WidthChanged);
		this.Grid1.Columns[this._Column_CashIn].WidthChanged += new EventHandler(this.Grid1_Col2_WidthChanged);
		this.Grid1.Columns[this._Column_CashOut].WidthChanged += new EventHandler(this.Grid1_Col2_WidthChanged);
		this.Grid1.Columns[this._Column_Commission].WidthChanged += new EventHandler(this.Grid1_Col2_WidthChanged);
		this.Grid1.Columns[this._Column_TimesPlayed].WidthChanged += new EventHandler(this.Grid1_Col2_WidthChanged);
		this.Grid1.Columns[this._Column_MinutesPlayed].WidthChanged += new EventHandler(this.Grid1_Col2_WidthChanged);
		this.Grid1.Columns[this._Column_WinLoss_Ratio].WidthChanged += new EventHandler(this.Grid1_Col2_WidthChanged);
		this.Grid1.Columns[this._Column_WinLoss_Ave].WidthChanged += new EventHandler(this.Grid1_Col2_WidthChanged);
		this.Grid1.Columns[this._Column_WinLoss_StdDev].WidthChanged += new EventHandler(this.Grid1_Col2_WidthChanged);
		this.Grid1.Columns[this._Column_ROI].WidthChanged += new EventHandler(this.Grid1_Col2_WidthChanged);
		this.Grid1.Columns[this._Column_WinLoss_HourStdDev].WidthChanged += new EventHandler(this.Grid1_Col2_WidthChanged);
		this.Grid1.Columns[this._Column_WinLoss_HourRate].WidthChanged += new EventHandler(this.Grid1_Col2_WidthChanged);
		this.Grid1.Columns[this._Column_Notes].WidthChanged += new EventHandler(this.Grid1_Col2_WidthChanged);
		// Sets caption, width and alignment for each column. The id column has no caption, width
		// 30 and false where every other column passes true.
		GridFunctions.Setup_Grid_TextColumn(this.Grid1, this._Column_UserGameId, string.Empty, string.Empty, string.Empty, 30, HorizontalAlignment.Left, false, 0);
		GridFunctions.Setup_Grid_BitmapColumn(this.Grid1, this._Column_Icon, string.Empty, AppSettings.CONST_GRID_ICON_WIDTH, HorizontalAlignment.Left, true, 1);
		GridFunctions.Setup_Grid_TextColumn(this.Grid1, this.CONST_COLUMN_VENUE_NAME, "Venue", string.Empty, string.Empty, 100, HorizontalAlignment.Left, true, 2);
		GridFunctions.Setup_Grid_TextColumn(this.Grid1, this._Column_Name, "User Game", string.Empty, string.Empty, 100, HorizontalAlignment.Left, true, 3);
		GridFunctions.Setup_Grid_DateTimeColumn(this.Grid1, this._Column_Date, "Last Played", string.Empty, string.Empty, 100, HorizontalAlignment.Left, true, 4);
		GridFunctions.Setup_Grid_CurrencyColumn(this.Grid1, this._Column_CashIn, "Buy In", string.Empty, string.Empty, 100, true, 5);
		GridFunctions.Setup_Grid_CurrencyColumn(this.Grid1, this._Column_CashOut, "Encash", string.Empty, string.Empty, 100, true, 6);
		GridFunctions.Setup_Grid_CurrencyColumn(this.Grid1, this._Column_WinLoss, "Profit", string.Empty, string.Empty, 100, true, 7);
		GridFunctions.Setup_Grid_CurrencyColumn(this.Grid1, this._Column_Commission, "Comm.", string.Empty, string.Empty, 100, true, 8);
		GridFunctions.Setup_Grid_IntegerColumn(this.Grid1, this._Column_TimesPlayed, "Count", string.Empty, string.Empty, 100, true, 9);
		GridFunctions.Setup_Grid_TextColumn(this.Grid1, this._Column_MinutesPlayed, "Time", string.Empty, string.Empty, 100, HorizontalAlignment.Left, true, 10);
		GridFunctions.Setup_Grid_PercentageColumn(this.Grid1, this._Column_WinLoss_Ratio, "Ratio", string.Empty, string.Empty, 100, true, 11);
		GridFunctions.Setup_Grid_CurrencyColumn(this.Grid1, this._Column_WinLoss_Ave, "Mean", string.Empty, string.Empty, 100, true, 12);
		GridFunctions.Setup_Grid_CurrencyColumn(this.Grid1, this._Column_WinLoss_StdDev, "Std Dev", string.Empty, string.Empty, 100, true, 13);
		GridFunctions.Setup_Grid_PercentageColumn(this.Grid1, this._Column_ROI, "ROI", string.Empty, string.Empty, 100, true, 14);
		GridFunctions.Setup_Grid_CurrencyColumn(this.Grid1, this._Column_WinLoss_HourStdDev, "Hr Ptn", string.Empty, string.Empty, 100, true, 15);
		GridFunctions.Setup_Grid_CurrencyColumn(this.Grid1, this._Column_WinLoss_HourRate, "Hourly", string.Empty, string.Empty, 100, true, 16);
		GridFunctions.Setup_Grid_TextColumn(this.Grid1, this._Column_Notes, "Notes", string.Empty, string.Empty, 100, HorizontalAlignment.Left, true, 17);
		// Restores the saved widths: setting N is applied to the column at index N + 1, for
		// indexes 2 to 17. Grid1_Col2_WidthChanged writes them back with the same mapping, so the
		// two lists must be changed together.
		GridFunctions.Set_Column_Width(this.Grid1.Columns[2], AppSettings.DataGrid_DataEntry_Game_ColWidth1);
		GridFunctions.Set_Column_Width(this.Grid1.Columns[3], AppSettings.DataGrid_DataEntry_Game_ColWidth2);
		GridFunctions.Set_Column_Width(this.Grid1.Columns[4], AppSettings.DataGrid_DataEntry_Game_ColWidth3);
		GridFunctions.Set_Column_Width(this.Grid1.Columns[5], AppSettings.DataGrid_DataEntry_Game_ColWidth4);
		GridFunctions.Set_Column_Width(this.Grid1.Columns[6], AppSettings.DataGrid_DataEntry_Game_ColWidth5);
		GridFunctions.Set_Column_Width(this.Grid1.Columns[7], AppSettings.DataGrid_DataEntry_Game_ColWidth6);
		GridFunctions.Set_Column_Width(this.Grid1.Columns[8], AppSettings.DataGrid_DataEntry_Game_ColWidth7);
		GridFunctions.Set_Column_Width(this.Grid1.Columns[9], AppSettings.DataGrid_DataEntry_Game_ColWidth8);
		GridFunctions.Set_Column_Width(this.Grid1.Columns[10], AppSettings.DataGrid_DataEntry_Game_ColWidth9);
		GridFunctions.Set_Column_Width(this.Grid1.Columns[11], AppSettings.DataGrid_DataEntry_Game_ColWidth10);
		GridFunctions.Set_Column_Width(this.Grid1.Columns[12], AppSettings.DataGrid_DataEntry_Game_ColWidth11);
		GridFunctions.Set_Column_Width(this.Grid1.Columns[13], AppSettings.DataGrid_DataEntry_Game_ColWidth12);
		GridFunctions.Set_Column_Width(this.Grid1.Columns[14], AppSettings.DataGrid_DataEntry_Game_ColWidth13);
		GridFunctions.Set_Column_Width(this.Grid1.Columns[15], AppSettings.DataGrid_DataEntry_Game_ColWidth14);
		GridFunctions.Set_Column_Width(this.Grid1.Columns[16], AppSettings.DataGrid_DataEntry_Game_ColWidth15);
		GridFunctions.Set_Column_Width(this.Grid1.Columns[17], AppSettings.DataGrid_DataEntry_Game_ColWidth16);
		this._Form_DataEntry_Grid_Changes = false;
	}
	/// <summary>
	/// Reloads the user-game grid. It reads the user games of the current type for the saved date
	/// and venue filter, together with the matching statistics. It then rebuilds one row per game,
	/// adds a bold totals row from the statistics as a fixed footer and restores the current row.
	/// Failures are logged and rethrown with a short prefix, after the cursor has been put back.
	/// </summary>
	private void Refresh_GameGrid()
	{
		Xceed.Grid.DataRow dataRow = null;
		this._Form_DataEntry_Grid_Changes = true;
		UserGames userGames = null;
		Statistics statistics = null;
		// The grid's Tag receives the context id as text only when an id exists; otherwise it
		// keeps its previous value.
		if (AppSettings.App_UserGameCtx > 0)
		{
			this.Grid1.Tag = AppSettings.App_UserGameCtx.ToString();
		}
		this.Cursor = Cursors.WaitCursor;
		try
		{
			// The user games are always read with the search dates and venue, whether or not
			// search is enabled.
			userGames = UserGameServices.ReadAll2(this._Form_DataEntry_Game_Type, AppSettings.App_Search_DateFrom, AppSettings.App_Search_DateTo, AppSettings.App_Search_VenueId);
			// Statistics follow the same filter as the rows when search is enabled, and the
			// whole-type totals otherwise. For a type outside these four, statistics stays null,
			// and filling the totals row throws inside the second try, which rethrows it as
			// "Problems loading grid".
			if (this._Form_DataEntry_Game_Type == GameType.Ring)
			{
				if (AppSettings.App_Search_Enabled)
				{
					statistics = StatisticsServices.Read(GameType.Ring, AppSettings.App_Search_DateFrom, AppSettings.App_Search_DateTo, AppSettings.App_Search_VenueId);
				}
				else
				{
					statistics = StatisticsServices.Read(StatisticsType.Ring);
				}
			}
			else if (this._Form_DataEntry_Game_Type == GameType.Table)
			{
				if (AppSettings.App_Search_Enabled)
				{
					statistics = StatisticsServices.Read(GameType.Table, AppSettings.App_Search_DateFrom, AppSettings.App_Search_DateTo, AppSettings.App_Search_VenueId);
				}
				else
				{
					statistics = StatisticsServices.Read(StatisticsType.Table);
				}
			}
			else if (this._Form_DataEntry_Game_Type == GameType.SitAndGo)
			{
				if (AppSettings.App_Search_Enabled)
				{
					statistics = StatisticsServices.Read(GameType.SitAndGo, AppSettings.App_Search_DateFrom, AppSettings.App_Search_DateTo, AppSettings.App_Search_VenueId);
				}
				else
				{
					statistics = StatisticsServices.Read(StatisticsType.SitAndGo);
				}
			}
			else if (this._Form_DataEntry_Game_Type == GameType.Tournament)
			{
				if (AppSettings.App_Search_Enabled)
				{
					statistics = StatisticsServices.Read(GameType.Tournament, AppSettings.App_Search_DateFrom, AppSettings.App_Search_DateTo, AppSettings.App_Search_VenueId);
				}
				else
				{
					statistics = StatisticsServices.Read(StatisticsType.Tournament);
				}
			}
		}
		catch (Exception ex)
		{
			this.Form_Write_Message("Refresh_GameGrid_1: " + ex.Message);
			this.Cursor = Cursors.Default;
			throw new Exception("Problems display list\r\n" + ex.Message);
		}
		try
		{
			GridFunctions.ClearGrid(this.Grid1);
			// Commission is shown only for Tournament and SitAndGo games.
			if (this._Form_DataEntry_Game_Type == GameType.Tournament || this._Form_DataEntry_Game_Type == GameType.SitAndGo)
			{
				this.Grid1.Columns[this._Column_Commission].Visible = true;
			}
			else
			{
				this.Grid1.Columns[this._Column_Commission].Visible = false;
			}
			// BeginInit and EndInit bracket the bulk row insertion.
			this.Grid1.BeginInit();
			foreach (UserGame userGame in userGames.Items)
			{
				dataRow = this.Grid1.DataRows.AddNew();
				dataRow.Height = 16;
				// The id is stored as text. GetCurrentCellInteger later reads it back as the
				// number that every action and the footer reload depend on.
				dataRow.Cells[this._Column_UserGameId].Value = userGame.Id.ToString();
				dataRow.Cells[this._Column_Name].Value = userGame.Name;
				// A game without a venue gets an empty venue cell.
				if (userGame.Venue == null)
				{
					dataRow.Cells[this.CONST_COLUMN_VENUE_NAME].Value = string.Empty;
				}
				else
				{
					dataRow.Cells[this.CONST_COLUMN_VENUE_NAME].Value = StringFunctions.GetString(userGame.Venue.Name, string.Empty);
				}
				dataRow.Cells[this._Column_Date].Value = userGame.LastPlayedDate;
				// Only an IconId above zero gets an image, so a game with IconId 0 shows an empty
				// icon cell.
				if (userGame.IconId > 0)
				{
					dataRow.Cells[this._Column_Icon].Value = ImageFunctions.GetByteArray(this.GameIcons.Images[userGame.IconId]);
				}
				GridFunctions.FormatCellCurrency(dataRow.Cells[this._Column_WinLoss], userGame.Total_WinLoss);
				GridFunctions.FormatCellCurrency(dataRow.Cells[this._Column_CashIn], userGame.Total_CashIn);
				GridFunctions.FormatCellCurrency(dataRow.Cells[this._Column_CashOut], userGame.Total_CashOut);
				GridFunctions.FormatCellCurrency(dataRow.Cells[this._Column_Commission], userGame.Total_Commission);
				GridFunctions.FormatCellCurrency(dataRow.Cells[this._Column_WinLoss_Ave], userGame.WinLoss_Ave);
				GridFunctions.FormatCellCurrency(dataRow.Cells[this._Column_WinLoss_StdDev], userGame.WinLoss_StdDev);
				GridFunctions.FormatCellCurrency(dataRow.Cells[this._Column_WinLoss_HourStdDev], userGame.WinLoss_HourStdDev);
				GridFunctions.FormatCellCurrency(dataRow.Cells[this._Column_WinLoss_HourRate], userGame.WinLoss_HourRate);
				GridFunctions.FormatCellPercentage(dataRow.Cells[this._Column_WinLoss_Ratio], userGame.WinLoss_Ratio);
				GridFunctions.FormatCellPercentage(dataRow.Cells[this._Column_ROI], userGame.WinLoss_ROI);
				GridFunctions.FormatCellInteger(dataRow.Cells[this._Column_TimesPlayed], userGame.Total_TimesPlayed);
				GridFunctions.FormatCellMinutes2(dataRow.Cells[this._Column_MinutesPlayed], userGame.Total_MinutesPlayed);
				// Notes are stored as RTF and shown as plain text.
				dataRow.Cells[this._Column_Notes].Value = StringFunctions.GetStringFromRTF(userGame.Notes);
				dataRow.EndEdit();
			}
			// The totals row has no UserGameId, so selecting it yields no positive id and leaves
			// the game actions disabled or rejected.
			dataRow = this.Grid1.DataRows.AddNew();
			dataRow.BackColor = ColorFunctions.Grid_Total_BackColour;
			dataRow.Height = 16;
			GridFunctions.FormatCellCurrency(dataRow.Cells[this._Column_WinLoss], statistics.Total_WinLoss);
			GridFunctions.FormatCellCurrency(dataRow.Cells[this._Column_CashIn], statistics.Total_CashIn);
			GridFunctions.FormatCellCurrency(dataRow.Cells[this._Column_CashOut], statistics.Total_CashOut);
			GridFunctions.FormatCellCurrency(dataRow.Cells[this._Column_Commission], statistics.Total_Commission);
			GridFunctions.FormatCellCurrency(dataRow.Cells[this._Column_WinLoss_Ave], statistics.WinLoss_Ave);
			GridFunctions.FormatCellCurrency(dataRow.Cells[this._Column_WinLoss_StdDev], statistics.WinLoss_StdDev);
			GridFunctions.FormatCellCurrency(dataRow.Cells[this._Column_WinLoss_HourStdDev], statistics.WinLoss_HourStdDev);
			GridFunctions.FormatCellCurrency(dataRow.Cells[this._Column_WinLoss_HourRate], statistics.WinLoss_HourRate);
			GridFunctions.FormatCellInteger(dataRow.Cells[this._Column_TimesPlayed], statistics.Total_TimesPlayed);
			GridFunctions.FormatCellMinutes2(dataRow.Cells[this._Column_MinutesPlayed], statistics.Total_MinutesPlayed);
			GridFunctions.FormatCellPercentage(dataRow.Cells[this._Column_WinLoss_Ratio], statistics.WinLoss_Ratio);
			GridFunctions.FormatCellPercentage(dataRow.Cells[this._Column_ROI], statistics.WinLoss_ROI);
			// The totals row is drawn in bold in the application grid font.
			dataRow.Font = new Font(AppSettings.App_Grid_FontName, (float)AppSettings.App_Grid_FontSize, FontStyle.Bold);
			this.Grid1.FixedFooterRows.Add(dataRow);
			this.Grid1.EndInit();
			// Tries to make a row current again after the rebuild, keyed on the UserGameId column.
			GridFunctions.ContextCurrentRowRestore(this.Grid1, this._Column_UserGameId);
		}
		catch (Exception ex3)
		{
			this.Form_Write_Message("Refresh_GameGrid_2: " + ex3.Message);
			this._Form_DataEntry_Grid_Changes = false;
			this.Cursor = Cursors.Default;
			throw new Exception("Problems loading grid\r\n" + ex3.Message);
		}
		this._Form_DataEntry_Grid_Changes = false;
		this.Cursor = Cursors.Default;
	}
	/// <summary>
	/// Builds the transaction grid in the same way as the user-game grid: read-only, single
	/// selection, two alternating styles, a sortable header and 14 typed columns with saved widths.
	/// The grid-changes flag stays raised while the columns are created and sized.
	/// </summary>
	private void Setup_Grid_Transaction()
	{
		this._Form_DataEntry_Grid_Changes = true;
		this.Grid2.Clear();
		this.Grid2.Visible = true;
		this.Grid2.AllowDrop = false;
		this.Grid2.ReadOnly = true;
		this.Grid2.SelectionMode = SelectionMode.One;
		this.Grid2.CanSelect = true;
		this.Grid2.Font = new Font(AppSettings.App_Grid_FontName, (float)AppSettings.App_Grid_FontSize, FontStyle.Regular);
		this.Grid2.RowSelectorPane.Width = 0;
		this.Grid2.RowSelectorPane.Visible = false;
		this.Grid2.BackColor = ColorFunctions.Grid_BackGround_Color;
		this.Grid2.SelectionForeColor = ColorFunctions.Grid_Selection_ForeColor;
		this.Grid2.SelectionBackColor = ColorFunctions.Grid_Selection_BackColor;
		this.Grid2.GridLineColor = ColorFunctions.Grid_Line_Color;
		this.Grid2.ScrollBars = GridScrollBars.None;
		Xceed.Grid.DataRow dataRow = new Xceed.Grid.DataRow();
		dataRow.ReadOnly = false;
		dataRow.CanBeSelected = true;
		dataRow.AllowCellNavigation = false;
		this.Grid2.DataRowTemplate = dataRow;
		this.Grid2.DataRowTemplateStyles.Add(new VisualGridElementStyle());
		this.Grid2.DataRowTemplateStyles.Add(new VisualGridElementStyle());
		this.Grid2.DataRowTemplateStyles[0].BackColor = ColorFunctions.Grid_DataRow_BackColor0;
		this.Grid2.DataRowTemplateStyles[0].ForeColor = ColorFunctions.Grid_DataRow_ForeColor0;
		this.Grid2.DataRowTemplateStyles[1].BackColor = ColorFunctions.Grid_DataRow_BackColor1;
		this.Grid2.DataRowTemplateStyles[1].ForeColor = ColorFunctions.Grid_DataRow_ForeColor1;
		this.Grid2.DataRowTemplateStyles[0].Font = new Font(this.Grid2.Font.FontFamily.Name, this.Grid2.Font.Size, FontStyle.Regular);
		this.Grid2.DataRowTemplateStyles[1].Font = new Font(this.Grid2.Font.FontFamily.Name, this.Grid2.Font.Size, FontStyle.Regular);
		ColumnManagerRow columnManagerRow = new ColumnManagerRow();
		columnManagerRow.AllowSort = true;
		columnManagerRow.Height = 16;
		columnManagerRow.Font = new Font(this.Grid2.Font.FontFamily.Name, this.Grid2.Font.Size, FontStyle.Regular);
		columnManagerRow.BackColor = ColorFunctions.Grid_HeaderRow_BackColor;
		columnManagerRow.ForeColor = ColorFunctions.Grid_HeaderRow_ForeColor;
		this.Grid2.FixedHeaderRows.Add(columnManagerRow);
		// Column order here fixes the indexes used by the saved-width mapping below and by
		// Grid2_Col2_WidthChanged: Id is index 0, Date 1 and so on up to Notes at 13.
		this.Grid2.Columns.Add(new Column(this._Column_Id, typeof(string)));
		this.Grid2.Columns.Add(new Column(this._Column_Date, typeof(DateTime)));
		this.Grid2.Columns.Add(new Column(this._Column_CashIn, typeof(double)));
		this.Grid2.Columns.Add(new Column(this._Column_CashOut, typeof(double)));
		this.Grid2.Columns.Add(new Column(this._Column_WinLoss, typeof(double)));
		this.Grid2.Columns.Add(new Column(this._Column_ROI, typeof(double)));
		this.Grid2.Columns.Add(new Column(this._Column_WinLossHour, typeof(double)));
		this.Grid2.Columns.Add(new Column(this._Column_RebuyCount, typeof(int)));
		this.Grid2.Columns.Add(new Column(this._Column_RebuyAmount, typeof(double)));
		this.Grid2.Columns.Add(new Column(this._Column_FinalPlace, typeof(int)));
		this.Grid2.Columns.Add(new Column(this._Column_PlayerCount, typeof(int)));
		this.Grid2.Columns.Add(new Column(this._Column_Commission, typeof(double)));
		this.Grid2.Columns.Add(new Column(this._Column_MinutesPlayed, typeof(string)));
		this.Grid2.Columns.Add(new Column(this._Column_Notes, typeof(string)));
		// Every data cell except Id routes mouse clicks to Grid2_MouseDown.
		this.Grid2.DataRowTemplate.Cells[this._Column_Date].MouseDown += new MouseEventHandler(this.Grid2_MouseDown);
		this.Grid2.DataRowTemplate.Cells[this._Column_CashIn].MouseDown += new MouseEventHandler(this.Grid2_MouseDown);
		this.Grid2.DataRowTemplate.Cells[this._Column_CashOut].MouseDown += new MouseEventHandler(this.Grid2_MouseDown);
		this.Grid2.DataRowTemplate.Cells[this._Column_WinLoss].MouseDown += new MouseEventHandler(this.Grid2_MouseDown);
		this.Grid2.DataRowTemplate.Cells[this._Column_ROI].MouseDown += new MouseEventHandler(this.Grid2_MouseDown);
		this.Grid2.DataRowTemplate.Cells[this._Column_WinLossHour].MouseDown += new MouseEventHandler(this.Grid2_MouseDown);
		this.Grid2.DataRowTemplate.Cells[this._Column_RebuyCount].MouseDown += new MouseEventHandler(this.Grid2_MouseDown);
		this.Grid2.DataRowTemplate.Cells[this._Column_RebuyAmount].MouseDown += new MouseEventHandler(this.Grid2_MouseDown);
		this.Grid2.DataRowTemplate.Cells[this._Column_FinalPlace].MouseDown += new MouseEventHandler(this.Grid2_MouseDown);
		this.Grid2.DataRowTemplate.Cells[this._Column_PlayerCount].MouseDown += new MouseEventHandler(this.Grid2_MouseDown);
		this.Grid2.DataRowTemplate.Cells[this._Column_Commission].MouseDown += new MouseEventHandler(this.Grid2_MouseDown);
		this.Grid2.DataRowTemplate.Cells[this._Column_MinutesPlayed].MouseDown += new MouseEventHandler(this.Grid2_MouseDown);
		this.Grid2.DataRowTemplate.Cells[this._Column_Notes].MouseDown += new MouseEventHandler(this.Grid2_MouseDown);
		this.Grid2.Columns[this._Column_Date].WidthChanged += new EventHandler(this.Grid2_Col2_WidthChanged);
		this.Grid2.Columns[this._Column_CashIn].WidthChanged += new EventHandler(this.Grid2_Col2_WidthChanged);
		this.Grid2.Columns[this._Column_CashOut].WidthChanged += new EventHandler(this.Grid2_Col2_WidthChanged);
		this.Grid2.Columns[this._Column_WinLoss].WidthChanged += new EventHandler(this.Grid2_Col2_WidthChanged);
		this.Grid2.Columns[this._Column_ROI].WidthChanged += new EventHandler(this.Grid2_Col2_WidthChanged);
		this.Grid2.Columns[this._Column_WinLossHour].WidthChanged += new EventHandler(this.Grid2_Col2_WidthChanged);
		this.Grid2.Columns[this._Column_RebuyCount].WidthChanged += new EventHandler(this.Grid2_Col2_WidthChanged);
		this.Grid2.Columns[this._Column_RebuyAmount].WidthChanged += new EventHandler(this.Grid2_Col2_WidthChanged);
		this.Grid2.Columns[this._Column_FinalPlace].WidthChanged += new EventHandler(this.Grid2_Col2_WidthChanged);
		this.Grid2.Columns[this._Column_PlayerCount].WidthChanged += new EventHandler(this.Grid2_Col2_WidthChanged);
		this.Grid2.Columns[this._Column_Commission].WidthChanged += new EventHandler(this.Grid2_Col2_WidthChanged);
		this.Grid2.Columns[this._Column_MinutesPlayed].WidthChanged += new EventHandler(this.Grid2_Col2_WidthChanged);
		this.Grid2.Columns[this._Column_Notes].WidthChanged += new EventHandler(this.Grid2_Col2_WidthChanged);
		// The Id column has no caption, width 30 and false where every other column passes true.
		GridFunctions.Setup_Grid_TextColumn(this.Grid2, this._Column_Id, string.Empty, string.Empty, string.Empty, 30, HorizontalAlignment.Left, false, 0);
		GridFunctions.Setup_Grid_DateTimeColumn(this.Grid2, this._Column_Date, "Date", string.Empty, string.Empty, 100, HorizontalAlignment.Left, true, 1);
		GridFunctions.Setup_Grid_CurrencyColumn(this.Grid2, this._Column_CashIn, "Buy In", string.Empty, string.Empty, 100, true, 2);
		GridFunctions.Setup_Grid_CurrencyColumn(this.Grid2, this._Column_CashOut, "Encash", string.Empty, string.Empty, 100, true, 3);
		GridFunctions.Setup_Grid_CurrencyColumn(this.Grid2, this._Column_WinLoss, "Profit", string.Empty, string.Empty, 100, true, 4);
		GridFunctions.Setup_Grid_PercentageColumn(this.Grid2, this._Column_ROI, "ROI", string.Empty, string.Empty, 100, true, 5);
		GridFunctions.Setup_Grid_CurrencyColumn(this.Grid2, this._Column_WinLossHour, "Hourly", string.Empty, string.Empty, 100, true, 6);
		GridFunctions.Setup_Grid_IntegerColumn(this.Grid2, this._Column_RebuyCount, "Reb Cnt", string.Empty, string.Empty, 100, true, 7);
		GridFunctions.Setup_Grid_CurrencyColumn(this.Grid2, this._Column_RebuyAmount, "Reb Amt", string.Empty, string.Empty, 100, true, 8);
		GridFunctions.Setup_Grid_CurrencyColumn(this.Grid2, this._Column_Commission, "Comm.", string.Empty, string.Empty, 100, true, 9);
		GridFunctions.Setup_Grid_IntegerColumn(this.Grid2, this._Column_PlayerCount, "Players", string.Empty, string.Empty, 100, true, 10);
		GridFunctions.Setup_Grid_IntegerColumn(this.Grid2, this._Column_FinalPlace, "Place", string.Empty, string.Empty, 100, true, 11);
		GridFunctions.Setup_Grid_TextColumn(this.Grid2, this._Column_MinutesPlayed, "Time", string.Empty, string.Empty, 100, HorizontalAlignment.Left, true, 12);
		GridFunctions.Setup_Grid_TextColumn(this.Grid2, this._Column_Notes, "Notes", string.Empty, string.Empty, 100, HorizontalAlignment.Left, true, 13);
		// Setting N is applied to the column at index N, from 1 to 13; the Id column width is
		// never saved. Grid2_Col2_WidthChanged writes back with the same mapping.
		GridFunctions.Set_Column_Width(this.Grid2.Columns[1], AppSettings.DataGrid_DataEntry_Trans_ColWidth1);
		GridFunctions.Set_Column_Width(this.Grid2.Columns[2], AppSettings.DataGrid_DataEntry_Trans_ColWidth2);
		GridFunctions.Set_Column_Width(this.Grid2.Columns[3], AppSettings.DataGrid_DataEntry_Trans_ColWidth3);
		GridFunctions.Set_Column_Width(this.Grid2.Columns[4], AppSettings.DataGrid_DataEntry_Trans_ColWidth4);
		GridFunctions.Set_Column_Width(this.Grid2.Columns[5], AppSettings.DataGrid_DataEntry_Trans_ColWidth5);
		GridFunctions.Set_Column_Width(this.Grid2.Columns[6], AppSettings.DataGrid_DataEntry_Trans_ColWidth6);
		GridFunctions.Set_Column_Width(this.Grid2.Columns[7], AppSettings.DataGrid_DataEntry_Trans_ColWidth7);
		GridFunctions.Set_Column_Width(this.Grid2.Columns[8], AppSettings.DataGrid_DataEntry_Trans_ColWidth8);
		GridFunctions.Set_Column_Width(this.Grid2.Columns[9], AppSettings.DataGrid_DataEntry_Trans_ColWidth9);
		GridFunctions.Set_Column_Width(this.Grid2.Columns[10], AppSettings.DataGrid_DataEntry_Trans_ColWidth10);
		GridFunctions.Set_Column_Width(this.Grid2.Columns[11], AppSettings.DataGrid_DataEntry_Trans_ColWidth11);
		GridFunctions.Set_Column_Width(this.Grid2.Columns[12], AppSettings.DataGrid_DataEntry_Trans_ColWidth12);
		GridFunctions.Set_Column_Width(this.Grid2.Columns[13], AppSettings.DataGrid_DataEntry_Trans_ColWidth13);
		this._Form_DataEntry_Grid_Changes = false;
	}
	/// <summary>
	/// Reloads the transactions of the context user game. One row is written per transaction, and
	/// running sums are kept for the totals row: num is profit, num2 buy-in, num3 cash-out, num5
	/// minutes, num4 the transaction count, and num6, num7 and num8 the commission, rebuy count and
	/// rebuy amount for tournament types. ROI and the hourly rate are computed from those sums once
	/// the rows are written.
	/// </summary>
	private void Refresh_TransGrid()
	{
		Xceed.Grid.DataRow dataRow = null;
		this._Form_DataEntry_Grid_Changes = true;
		double num = 0.0;
		double num2 = 0.0;
		double num3 = 0.0;
		int num4 = 0;
		int num5 = 0;
		double num6 = 0.0;
		int num7 = 0;
		double num8 = 0.0;
		double num9 = 0.0;
		double num10 = 0.0;
		Transactions transactions = null;
		// As in the game grid, the Tag is replaced only when a transaction id is in context.
		if (AppSettings.App_TransactionCtx > 0)
		{
			this.Grid2.Tag = AppSettings.App_TransactionCtx.ToString();
		}
		this.Cursor = Cursors.WaitCursor;
		try
		{
			// Only transactions of type Game are read, for the current campaign and user game.
			transactions = TransactionServices.ReadAll2(AppSettings.App_CampaignCtx, AppSettings.App_UserGameCtx, TransactionType.Game);
		}
		catch (Exception ex)
		{
			this.Form_Write_Message("Refresh_TransGrid1: " + ex.Message);
			this.Cursor = Cursors.Default;
			throw new Exception("Problems display list\r\n" + ex.Message);
		}
		try
		{
			GridFunctions.ClearGrid(this.Grid2);
			// Rebuy, place, player-count and commission columns appear only for Tournament and
			// SitAndGo games; for other types those cells are left unfilled.
			if (this._Form_DataEntry_Game_Type == GameType.Tournament || this._Form_DataEntry_Game_Type == GameType.SitAndGo)
			{
				this.Grid2.Columns[this._Column_RebuyCount].Visible = true;
				this.Grid2.Columns[this._Column_RebuyAmount].Visible = true;
				this.Grid2.Columns[this._Column_FinalPlace].Visible = true;
				this.Grid2.Columns[this._Column_PlayerCount].Visible = true;
				this.Grid2.Columns[this._Column_Commission].Visible = true;
			}
			else
			{
				this.Grid2.Columns[this._Column_RebuyCount].Visible = false;
				this.Grid2.Columns[this._Column_RebuyAmount].Visible = false;
				this.Grid2.Columns[this._Column_FinalPlace].Visible = false;
				this.Grid2.Columns[this._Column_PlayerCount].Visible = false;
				this.Grid2.Columns[this._Column_Commission].Visible = false;
			}
			this.Grid2.BeginInit();
			// The enumerator is disposed by the using block even when filling a row throws.
			using (IEnumerator<Transaction> enumerator = transactions.Items.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					Transaction current = enumerator.Current;
					dataRow = this.Grid2.DataRows.AddNew();
					dataRow.Height = 16;
					// Sums are built from the raw transaction values, not from the formatted
					// cells.
					num += current.WinLoss;
					num2 += current.CashIn;
					num3 += current.CashOut;
					num5 += current.MinutesPlayed;
					num4++;
					// Tournament fields are summed and shown only for the two tournament types,
					// matching the column visibility set above.
					if (this._Form_DataEntry_Game_Type == GameType.Tournament || this._Form_DataEntry_Game_Type == GameType.SitAndGo)
					{
						num6 += current.Torn_Commission;
						num7 += current.Torn_RebuyCount;
						num8 += current.Torn_RebuyAmount;
						GridFunctions.FormatCellInteger(dataRow.Cells[this._Column_RebuyCount], current.Torn_RebuyCount);
						GridFunctions.FormatCellCurrency(dataRow.Cells[this._Column_RebuyAmount], current.Torn_RebuyAmount);
						GridFunctions.FormatCellInteger(dataRow.Cells[this._Column_FinalPlace], current.Torn_FinalPlace);
						GridFunctions.FormatCellInteger(dataRow.Cells[this._Column_PlayerCount], current.Torn_NumberOfPlayers);
						GridFunctions.FormatCellCurrency(dataRow.Cells[this._Column_Commission], current.Torn_Commission);
					}
					dataRow.Cells[this._Column_Id].Value = current.Id.ToString();
					// The date column shows when the transaction was last updated.
					dataRow.Cells[this._Column_Date].Value = current.UpdatedDate;
					GridFunctions.FormatCellCurrency(dataRow.Cells[this._Column_CashIn], current.CashIn);
					GridFunctions.FormatCellCurrency(dataRow.Cells[this._Column_CashOut], current.CashOut);
					GridFunctions.FormatCellCurrency(dataRow.Cells[this._Column_WinLoss], current.WinLoss);
					GridFunctions.FormatCellPercentage(dataRow.Cells[this._Column_ROI], current.WinLoss_ROI);
					GridFunctions.FormatCellCurrency(dataRow.Cells[this._Column_WinLossHour], current.WinLoss_HourRate);
					GridFunctions.FormatCellMinutes2(dataRow.Cells[this._Column_MinutesPlayed], current.MinutesPlayed);
					dataRow.Cells[this._Column_Notes].Value = StringFunctions.GetStringFromRTF(current.Notes);
					dataRow.EndEdit();
				}
			}
			// ROI and the hourly rate are derived from the sums rather than averaged from the
			// rows. Example: buy-ins of 100 and 50 and cash-outs of 180 and 20 give num2 = 150 and
			// num3 = 200, so the hourly rate receives a profit of 200 - 150 = 50 over, for
			// example, 60 + 30 = 90 minutes.
			num9 = MitaVios.CalculateROI(num2, num3);
			num10 = MitaVios.CalculateWinLossHourRate(num3 - num2, num5);
			// Totals row, added as a fixed footer in bold after the data rows.
			dataRow = this.Grid2.DataRows.AddNew();
			dataRow.BackColor = ColorFunctions.Grid_Total_BackColour;
			dataRow.Height = 16;
			GridFunctions.FormatCellCurrency(dataRow.Cells[this._Column_CashIn], num2);
			GridFunctions.FormatCellCurrency(dataRow.Cells[this._Column_CashOut], num3);
			GridFunctions.FormatCellCurrency(dataRow.Cells[this._Column_WinLoss], num);
			GridFunctions.FormatCellMinutes2(dataRow.Cells[this._Column_MinutesPlayed], num5);
			GridFunctions.FormatCellPercentage(dataRow.Cells[this._Column_ROI], num9);
			GridFunctions.FormatCellCurrency(dataRow.Cells[this._Column_WinLossHour], num10);
			if (this._Form_DataEntry_Game_Type == GameType.Tournament || this._Form_DataEntry_Game_Type == GameType.SitAndGo)
			{
				GridFunctions.FormatCellInteger(dataRow.Cells[this._Column_RebuyCount], num7);
				GridFunctions.FormatCellCurrency(dataRow.Cells[this._Column_RebuyAmount], num8);
				GridFunctions.FormatCellCurrency(dataRow.Cells[this._Column_Commission], num6);
			}
			dataRow.Font = new Font(AppSettings.App_Grid_FontName, (float)AppSettings.App_Grid_FontSize, FontStyle.Bold);
			this.Grid2.FixedFooterRows.Add(dataRow);
			this.Grid2.EndInit();
			// Tries to make a row current again after the rebuild, keyed on the Id column.
			GridFunctions.ContextCurrentRowRestore(this.Grid2, this._Column_Id);
		}
		catch (Exception ex3)
		{
			this.Form_Write_Message("Refresh_TransGrid2: " + ex3.Message);
			this._Form_DataEntry_Grid_Changes = false;
			this.Cursor = Cursors.Default;
			throw new Exception("Problems loading grid\r\n" + ex3.Message);
		}
		this._Form_DataEntry_Grid_Changes = false;
		this.Cursor = Cursors.Default;
	}
	/// <summary>
	/// Attaches the New, Edit and Delete user-game menu to Grid1. Items 1 and 3 are separators, so
	/// the actions sit at positions 0, 2 and 4, which Grid1_ContextMenu relies on.
	/// </summary>
	private void Setup_Grid_Footer()
	{
		ContextMenuStrip contextMenuStrip = new ContextMenuStrip();
		contextMenuStrip.Items.Add("UserGame..New", null, new EventHandler(this.ToolStripMenuItem1_New_Click));
		contextMenuStrip.Items.Add("-");
		contextMenuStrip.Items.Add("UserGame..Edit", null, new EventHandler(this.ToolStripMenuItem2_Edit_Click));
		contextMenuStrip.Items.Add("-");
		contextMenuStrip.Items.Add("UserGame..Delete", null, new EventHandler(this.ToolStripMenuItem3_Delete_Click));
		this.Grid1.ContextMenuStrip = contextMenuStrip;
	}
	/// <summary>
	/// Runs on a single right click, before the menu opens. New stays enabled, while Edit and
	/// Delete are enabled only when the current row holds a user-game id above zero, so the totals
	/// row disables them.
	/// </summary>
	private void Grid1_ContextMenu()
	{
		bool flag = false;
		if (this.Grid1.ContextMenuStrip == null)
		{
			return;
		}
		// With no rows or no selection, nothing is updated and the items keep the state from the
		// previous right click.
		if (this.Grid1.DataRows.Count > 0 && this.Grid1.SelectedRows.Count > 0)
		{
			string currentCellString = GridFunctions.GetCurrentCellString(this.Grid1, this._Column_UserGameId);
			if (StringFunctions.GetInteger(currentCellString) > 0)
			{
				flag = true;
			}
			this.Grid1.ContextMenuStrip.Items[0].Enabled = true;
			this.Grid1.ContextMenuStrip.Items[2].Enabled = flag;
			this.Grid1.ContextMenuStrip.Items[4].Enabled = flag;
		}
	}
	/// <summary>
	/// Attaches the New, Manage and Delete transaction menu to Grid2, again with separators at
	/// positions 1 and 3.
	/// </summary>
	private void Setup_Grid_ContextMenus()
	{
		ContextMenuStrip contextMenuStrip = new ContextMenuStrip();
		contextMenuStrip.Items.Add("Add Transactions..New", null, new EventHandler(this.ToolStripMenuItem4_New_Click));
		contextMenuStrip.Items.Add("-");
		contextMenuStrip.Items.Add("Add Transactions..Manage", null, new EventHandler(this.ToolStripMenuItem5_Manage_Click));
		contextMenuStrip.Items.Add("-");
		contextMenuStrip.Items.Add("Add Transactions..Delete", null, new EventHandler(this.ToolStripMenuItem6_Delete_Click));
		this.Grid2.ContextMenuStrip = contextMenuStrip;
	}
	/// <summary>
	/// Same rule as Grid1_ContextMenu, tested on the transaction Id column.
	/// </summary>
	private void Grid2_ContextMenu()
	{
		bool flag = false;
		if (this.Grid2.ContextMenuStrip == null)
		{
			return;
		}
		if (this.Grid2.DataRows.Count > 0 && this.Grid2.SelectedRows.Count > 0)
		{
			string currentCellString = GridFunctions.GetCurrentCellString(this.Grid2, this._Column_Id);
			if (StringFunctions.GetInteger(currentCellString) > 0)
			{
				flag = true;
			}
			this.Grid2.ContextMenuStrip.Items[0].Enabled = true;
			this.Grid2.ContextMenuStrip.Items[2].Enabled = flag;
			this.Grid2.ContextMenuStrip.Items[4].Enabled = flag;
		}
	}
	/// <summary>
	/// Ctrl+N adds a user game, Delete removes the current one and Ctrl+O edits it. Each key is
	/// tested separately, and all three routes share the same Call_ methods as the buttons and
	/// menus.
	/// </summary>
	private void Grid1_KeyDown(object sender, KeyEventArgs e)
	{
		if (e.KeyCode == Keys.N && e.Control)
		{
			this.Call_GameNew();
		}
		if (e.KeyCode == Keys.Delete)
		{
			this.Call_GameDelete();
		}
		if (e.KeyCode == Keys.O && e.Control)
		{
			this.Call_GameEdit();
		}
	}
	/// <summary>
	/// Enter edits the current user game, by way of the Edit button handler.
	/// </summary>
	private void Grid1_KeyPress(object sender, KeyPressEventArgs e)
	{
		if (e.KeyChar == '\r')
		{
			this.Button_GameEdit_Click(null, EventArgs.Empty);
		}
	}
	/// <summary>
	/// Reloads the transactions and chart when the user picks another game. Selection changes fired
	/// while loading or rebuilding the grid are ignored.
	/// </summary>
	private void Grid1_SelectedRowsChanged(object sender, EventArgs e)
	{
		if (!this._Form_DataEntry_Form_Loading && !this._Form_DataEntry_Grid_Changes)
		{
			this.Refresh_GameFooter();
		}
	}
	/// <summary>
	/// A single right click only refreshes the menu state; a left double click (Clicks of 2 or
	/// more) edits the game under the pointer.
	/// </summary>
	private void Grid1_MouseDown(object sender, MouseEventArgs e)
	{
		if (e.Button == MouseButtons.Right && e.Clicks == 1)
		{
			this.Grid1_ContextMenu();
			return;
		}
		if (e.Button == MouseButtons.Left && e.Clicks >= 2)
		{
			this.Call_GameEdit();
		}
	}
	/// <summary>
	/// Runs when the user resizes any data column. It first forces the column at index 1 back to
	/// the icon width, then saves the widths at indexes 2 to 17 into the sixteen settings, in the
	/// mapping Setup_Grid_UserGame reads them with.
	/// </summary>
	private void Grid1_Col2_WidthChanged(object sender, EventArgs e)
	{
		if (!this._Form_DataEntry_Form_Loading && !this._Form_DataEntry_Grid_Changes)
		{
			this.Grid1.Columns[1].Width = AppSettings.CONST_GRID_ICON_WIDTH;
			AppSettings.DataGrid_DataEntry_Game_ColWidth1 = this.Grid1.Columns[2].Width;
			AppSettings.DataGrid_DataEntry_Game_ColWidth2 = this.Grid1.Columns[3].Width;
			AppSettings.DataGrid_DataEntry_Game_ColWidth3 = this.Grid1.Columns[4].Width;
			AppSettings.DataGrid_DataEntry_Game_ColWidth4 = this.Grid1.Columns[5].Width;
			AppSettings.DataGrid_DataEntry_Game_ColWidth5 = this.Grid1.Columns[6].Width;
			AppSettings.DataGrid_DataEntry_Game_ColWidth6 = this.Grid1.Columns[7].Width;
			AppSettings.DataGrid_DataEntry_Game_ColWidth7 = this.Grid1.Columns[8].Width;
			AppSettings.DataGrid_DataEntry_Game_ColWidth8 = this.Grid1.Columns[9].Width;
			AppSettings.DataGrid_DataEntry_Game_ColWidth9 = this.Grid1.Columns[10].Width;
			AppSettings.DataGrid_DataEntry_Game_ColWidth10 = this.Grid1.Columns[11].Width;
			AppSettings.DataGrid_DataEntry_Game_ColWidth11 = this.Grid1.Columns[12].Width;
			AppSettings.DataGrid_DataEntry_Game_ColWidth12 = this.Grid1.Columns[13].Width;
			AppSettings.DataGrid_DataEntry_Game_ColWidth13 = this.Grid1.Columns[14].Width;
			AppSettings.DataGrid_DataEntry_Game_ColWidth14 = this.Grid1.Columns[15].Width;
			AppSettings.DataGrid_DataEntry_Game_ColWidth15 = this.Grid1.Columns[16].Width;
			AppSettings.DataGrid_DataEntry_Game_ColWidth16 = this.Grid1.Columns[17].Width;
		}
	}
	/// <summary>
	/// Ctrl+N adds a transaction, Delete removes the current one and Ctrl+O edits it.
	/// </summary>
	private void Grid2_KeyDown(object sender, KeyEventArgs e)
	{
		if (e.KeyCode == Keys.N && e.Control)
		{
			this.Call_TransNew();
		}
		if (e.KeyCode == Keys.Delete)
		{
			this.Call_TransDelete();
		}
		if (e.KeyCode == Keys.O && e.Control)
		{
			this.Call_TransEdit();
		}
	}
	/// <summary>
	/// Enter edits the current transaction.
	/// </summary>
	private void Grid2_KeyPress(object sender, KeyPressEventArgs e)
	{
		if (e.KeyChar == '\r')
		{
			this.Call_TransEdit();
		}
	}
	/// <summary>
	/// A single right click refreshes the transaction menu state; a left double click edits the
	/// transaction.
	/// </summary>
	private void Grid2_MouseDown(object sender, MouseEventArgs e)
	{
		if (e.Button == MouseButtons.Right && e.Clicks == 1)
		{
			this.Grid2_ContextMenu();
			return;
		}
		if (e.Button == MouseButtons.Left && e.Clicks >= 2)
		{
			this.Call_TransEdit();
		}
	}
	/// <summary>
	/// Saves the widths of the columns at indexes 1 to 13 when the user resizes one, skipping
	/// changes made during loading or rebuilding.
	/// </summary>
	private void Grid2_Col2_WidthChanged(object sender, EventArgs e)
	{
		if (!this._Form_DataEntry_Form_Loading && !this._Form_DataEntry_Grid_Changes)
		{
			AppSettings.DataGrid_DataEntry_Trans_ColWidth1 = this.Grid2.Columns[1].Width;
			AppSettings.DataGrid_DataEntry_Trans_ColWidth2 = this.Grid2.Columns[2].Width;
			AppSettings.DataGrid_DataEntry_Trans_ColWidth3 = this.Grid2.Columns[3].Width;
			AppSettings.DataGrid_DataEntry_Trans_ColWidth4 = this.Grid2.Columns[4].Width;
			AppSettings.DataGrid_DataEntry_Trans_ColWidth5 = this.Grid2.Columns[5].Width;
			AppSettings.DataGrid_DataEntry_Trans_ColWidth6 = this.Grid2.Columns[6].Width;
			AppSettings.DataGrid_DataEntry_Trans_ColWidth7 = this.Grid2.Columns[7].Width;
			AppSettings.DataGrid_DataEntry_Trans_ColWidth8 = this.Grid2.Columns[8].Width;
			AppSettings.DataGrid_DataEntry_Trans_ColWidth9 = this.Grid2.Columns[9].Width;
			AppSettings.DataGrid_DataEntry_Trans_ColWidth10 = this.Grid2.Columns[10].Width;
			AppSettings.DataGrid_DataEntry_Trans_ColWidth11 = this.Grid2.Columns[11].Width;
			AppSettings.DataGrid_DataEntry_Trans_ColWidth12 = this.Grid2.Columns[12].Width;
			AppSettings.DataGrid_DataEntry_Trans_ColWidth13 = this.Grid2.Columns[13].Width;
		}
	}
	/// <summary>
	/// Opens the new-transaction editor for the current type's form, for the user game selected in
	/// Grid1. Transaction id 0 asks for a new record. The editor's cancel status and result message
	/// are read back afterwards, the message goes to the status bar and both grids reload unless
	/// the user cancelled.
	/// </summary>
	private void Call_TransNew()
	{
		bool user_cancelled = false;
		string user_action_msg = string.Empty;
		int currentCellInteger = GridFunctions.GetCurrentCellInteger(this.Grid1, this._Column_UserGameId);
		// Nothing opens without a positive user-game id; the status bar says so instead.
		if (currentCellInteger > 0)
		{
			AppSettings.App_UserGameCtx = currentCellInteger;
			try
			{
				// One editor per game type. For a type outside these four no editor opens, the
				// cancel flag stays false and the data is reloaded anyway.
				if (this._Form_DataEntry_Game_Type == GameType.Ring)
				{
					TypeOneGameEditor form_ScratchTrans = new TypeOneGameEditor();
					form_ScratchTrans.Form_DataEntry_Populate(AppSettings.App_UserGameCtx, 0);
					user_cancelled = form_ScratchTrans.Form_DataEntry_IOStatus();
					user_action_msg = form_ScratchTrans.Form_DataEntry_userAction_Msg();
					form_ScratchTrans = null;
				}
				if (this._Form_DataEntry_Game_Type == GameType.Tournament)
				{
					TypeFourGameEditor form_PokerTrans = new TypeFourGameEditor();
					form_PokerTrans.frm_dataentrytrans_Populate_Fields(AppSettings.App_UserGameCtx, 0);
					user_cancelled = form_PokerTrans.frm_dataentrytrans_IOStatus();
					user_action_msg = form_PokerTrans.frm_dataentrytrans_userAction_Msg();
					form_PokerTrans = null;
				}
				if (this._Form_DataEntry_Game_Type == GameType.Table)
				{
					TypeThreeGameEditor form_KenoTrans = new TypeThreeGameEditor();
					form_KenoTrans.frm_DataEntryTrans_Populate_Fields(AppSettings.App_UserGameCtx, 0);
					user_cancelled = form_KenoTrans.frm_DataEntryTrans_IOStatus();
					user_action_msg = form_KenoTrans.frm_DataEntryTrans_userAction_Msg();
					form_KenoTrans = null;
				}
				if (this._Form_DataEntry_Game_Type == GameType.SitAndGo)
				{
					UserGameTransactionForm form_RaffleTrans = new UserGameTransactionForm();
					form_RaffleTrans.frm_DataEntryTrans_Populate_Fields(AppSettings.App_UserGameCtx, 0);
					user_cancelled = form_RaffleTrans.frm_DataEntryTrans_IOStatus();
					user_action_msg = form_RaffleTrans.frm_DataEntryTrans_userAction_Msg();
					form_RaffleTrans = null;
				}
			}
			catch (Exception ex)
			{
				// An editor exception is shown and logged, and the method returns without a status
				// message or reload.
				MessageBox.Show("Problems saving User Game\r\n" + ex.Message + ",\r\nContact Software Developer");
				this.Form_Write_Message("Call_TransNew: " + ex.Message);
				return;
			}
			this.user_action_Msg(user_action_msg);
			// A cancelled editor leaves the grids as they are.
			if (!user_cancelled)
			{
				this.Refresh_All_Data();
			}
		}
		else
		{
			this.user_action_Msg("No User Game currently selected.");
		}
	}
	/// <summary>
	/// Same as Call_TransNew, but passes the selected transaction id so the editor loads that
	/// record. Both the game id and the transaction id are stored in context first.
	/// </summary>
	private void Call_TransEdit()
	{
		bool user_cancelled = false;
		string user_action_msg = string.Empty;
		int currentCellInteger = GridFunctions.GetCurrentCellInteger(this.Grid1, this._Column_UserGameId);
		int currentCellInteger2 = GridFunctions.GetCurrentCellInteger(this.Grid2, this._Column_Id);
		// Both ids must be above zero. The same "no user game" message is shown when only the
		// transaction is missing, for example when the totals row is current.
		if (currentCellInteger > 0 && currentCellInteger2 > 0)
		{
			AppSettings.App_UserGameCtx = currentCellInteger;
			AppSettings.App_TransactionCtx = currentCellInteger2;
			try
			{
				if (this._Form_DataEntry_Game_Type == GameType.Ring)
				{
					TypeOneGameEditor form_ScratchTrans = new TypeOneGameEditor();
					form_ScratchTrans.Form_DataEntry_Populate(AppSettings.App_UserGameCtx, AppSettings.App_TransactionCtx);
					user_cancelled = form_ScratchTrans.Form_DataEntry_IOStatus();
					user_action_msg = form_ScratchTrans.Form_DataEntry_userAction_Msg();
					form_ScratchTrans = null;
				}
				if (this._Form_DataEntry_Game_Type == GameType.Tournament)
				{
					TypeFourGameEditor form_PokerTrans = new TypeFourGameEditor();
					form_PokerTrans.frm_dataentrytrans_Populate_Fields(AppSettings.App_UserGameCtx, AppSettings.App_TransactionCtx);
					user_cancelled = form_PokerTrans.frm_dataentrytrans_IOStatus();
					user_action_msg = form_PokerTrans.frm_dataentrytrans_userAction_Msg();
					form_PokerTrans = null;
				}
				if (this._Form_DataEntry_Game_Type == GameType.Table)
				{
					TypeThreeGameEditor form_KenoTrans = new TypeThreeGameEditor();
					form_KenoTrans.frm_DataEntryTrans_Populate_Fields(AppSettings.App_UserGameCtx, AppSettings.App_TransactionCtx);
					user_cancelled = form_KenoTrans.frm_DataEntryTrans_IOStatus();
					user_action_msg = form_KenoTrans.frm_DataEntryTrans_userAction_Msg();
					form_KenoTrans = null;
				}
				if (this._Form_DataEntry_Game_Type == GameType.SitAndGo)
				{
					UserGameTransactionForm form_RaffleTrans = new UserGameTransactionForm();
					form_RaffleTrans.frm_DataEntryTrans_Populate_Fields(AppSettings.App_UserGameCtx, AppSettings.App_TransactionCtx);
					user_cancelled = form_RaffleTrans.frm_DataEntryTrans_IOStatus();
					user_action_msg = form_RaffleTrans.frm_DataEntryTrans_userAction_Msg();
					form_RaffleTrans = null;
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show("Problems saving User Game\r\n" + ex.Message + ",\r\nContact Software Developer");
				this.Form_Write_Message("Call_TransEdit: " + ex.Message);
				return;
			}
			this.user_action_Msg(user_action_msg);
			if (!user_cancelled)
			{
				this.Refresh_All_Data();
			}
		}
		else
		{
			this.user_action_Msg("No User Game currently selected.");
		}
	}
	/// <summary>
	/// Deletes the transaction current in Grid2 after a Yes, No or Cancel prompt. Only Yes deletes;
	/// the transaction context is then set to -1 and both grids reload.
	/// </summary>
	private void Call_TransDelete()
	{
		string text = string.Empty;
		int currentCellInteger = GridFunctions.GetCurrentCellInteger(this.Grid2, this._Column_Id);
		if (currentCellInteger > 0)
		{
			AppSettings.App_TransactionCtx = currentCellInteger;
			try
			{
				// The record is read before the prompt, so a read failure is reported as a delete
				// problem and no question is asked.
				Transaction transaction = TransactionServices.Read(AppSettings.App_TransactionCtx);
				// Answering No or Cancel returns at once, with no status message and no reload;
				// the finally block still restores the cursor.
				if (DialogFunctions.ShowYesNoCancelMsg(this, "Do you wish to delete selected User Transaction ?") != DialogResult.Yes)
				{
					return;
				}
				this.Cursor = Cursors.WaitCursor;
				TransactionServices.Delete(transaction);
				// -1 clears the transaction context, so the next transaction reload leaves Grid2's
				// Tag unchanged.
				AppSettings.App_TransactionCtx = -1;
				text = "Deleted user transaction";
			}
			catch (Exception ex)
			{
				this.Cursor = Cursors.Default;
				MessageBox.Show("Problems deleting transaction\r\n" + ex.Message);
				this.Form_Write_Message("Call_TransDelete: " + ex.Message);
				return;
			}
			finally
			{
				// Runs on every exit from the try, including the early return, so the wait cursor
				// never stays on.
				this.Cursor = Cursors.Default;
			}
			this.user_action_Msg(text);
			this.Refresh_All_Data();
			return;
		}
		this.user_action_Msg("No User Game currently selected.");
	}
	/// <summary>
	/// Opens the new-user-game editor matching the current type, with id 0. No selection is needed.
	/// As with transactions, the message goes to the status bar and the grids reload unless the
	/// editor reports a cancel or throws.
	/// </summary>
	private void Call_GameNew()
	{
		bool user_cancelled = false;
		string user_action_msg = string.Empty;
		try
		{
			// Types outside these four open nothing and still trigger a reload.
			if (this._Form_DataEntry_Game_Type == GameType.Ring)
			{
				CashGameRecord form_ScratchEdit = new CashGameRecord();
				form_ScratchEdit.frm_DataEntry_Populate_Fields(0);
				user_cancelled = form_ScratchEdit.frm_DataEntry_IOStatus();
				user_action_msg = form_ScratchEdit.frm_DataEntry_userAction_Msg();
				form_ScratchEdit = null;
			}
			if (this._Form_DataEntry_Game_Type == GameType.Tournament)
			{
				UserGameForm2 form_PokerEdit = new UserGameForm2();
				form_PokerEdit.frm_Dataentry_Populate_Fields(0);
				user_cancelled = form_PokerEdit.frm_Dataentry_IOStatus();
				user_action_msg = form_PokerEdit.frm_Dataentry_userAction_Msg();
				form_PokerEdit = null;
			}
			if (this._Form_DataEntry_Game_Type == GameType.Table)
			{
				GameEditorForm form_KenoEdit = new GameEditorForm();
				form_KenoEdit.ShowEditor(0);
				user_cancelled = form_KenoEdit.WasCancelled();
				user_action_msg = form_KenoEdit.GetResultMessage();
				form_KenoEdit = null;
			}
			if (this._Form_DataEntry_Game_Type == GameType.SitAndGo)
			{
				UserGameForm form_RaffleEdit = new UserGameForm();
				form_RaffleEdit.ShowEditor(0);
				user_cancelled = form_RaffleEdit.IsCancelled();
				user_action_msg = form_RaffleEdit.GetResultMessage();
				form_RaffleEdit = null;
			}
		}
		catch (Exception ex)
		{
			MessageBox.Show("Problems saving User Game\r\n" + ex.Message + ",\r\nContact Software Developer");
			this.Form_Write_Message("Call_GameNew: " + ex.Message);
			return;
		}
		this.user_action_Msg(user_action_msg);
		if (!user_cancelled)
		{
			this.Refresh_All_Data();
		}
	}
	/// <summary>
	/// Opens the user-game editor for the game selected in Grid1, storing its id as the context
	/// first. It reports the editor's message and reloads unless cancelled.
	/// </summary>
	private void Call_GameEdit()
	{
		bool user_cancelled = false;
		string user_action_msg = string.Empty;
		int currentCellInteger = GridFunctions.GetCurrentCellInteger(this.Grid1, this._Column_UserGameId);
		if (currentCellInteger > 0)
		{
			AppSettings.App_UserGameCtx = currentCellInteger;
			try
			{
				if (this._Form_DataEntry_Game_Type == GameType.Ring)
				{
					CashGameRecord form_ScratchEdit = new CashGameRecord();
					form_ScratchEdit.frm_DataEntry_Populate_Fields(AppSettings.App_UserGameCtx);
					user_action_msg = form_ScratchEdit.frm_DataEntry_userAction_Msg();
					user_cancelled = form_ScratchEdit.frm_DataEntry_IOStatus();
					form_ScratchEdit = null;
				}
				if (this._Form_DataEntry_Game_Type == GameType.Tournament)
				{
					UserGameForm2 form_PokerEdit = new UserGameForm2();
					form_PokerEdit.frm_Dataentry_Populate_Fields(AppSettings.App_UserGameCtx);
					user_cancelled = form_PokerEdit.frm_Dataentry_IOStatus();
					user_action_msg = form_PokerEdit.frm_Dataentry_userAction_Msg();
					form_PokerEdit = null;
				}
				if (this._Form_DataEntry_Game_Type == GameType.Table)
				{
					GameEditorForm form_KenoEdit = new GameEditorForm();
					form_KenoEdit.ShowEditor(AppSettings.App_UserGameCtx);
					user_cancelled = form_KenoEdit.WasCancelled();
					user_action_msg = form_KenoEdit.GetResultMessage();
					form_KenoEdit = null;
				}
				if (this._Form_DataEntry_Game_Type == GameType.SitAndGo)
				{
					UserGameForm form_RaffleEdit = new UserGameForm();
					form_RaffleEdit.ShowEditor(AppSettings.App_UserGameCtx);
					user_cancelled = form_RaffleEdit.IsCancelled();
					user_action_msg = form_RaffleEdit.GetResultMessage();
					form_RaffleEdit = null;
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show("Problems saving User Game\r\n" + ex.Message + ",\r\nContact Software Developer");
				this.Form_Write_Message("Call_GameEdit: " + ex.Message);
				return;
			}
			this.user_action_Msg(user_action_msg);
			if (!user_cancelled)
			{
				this.Refresh_All_Data();
				return;
			}
		}
		else
		{
			this.user_action_Msg("No User Game currently selected.");
		}
	}
	/// <summary>
	/// Deletes the selected user game after a prompt naming it. Only Yes deletes; the game context
	/// is then set to -1 before the reload, which picks a new current row and context.
	/// </summary>
	private void Call_GameDelete()
	{
		string text = string.Empty;
		int currentCellInteger = GridFunctions.GetCurrentCellInteger(this.Grid1, this._Column_UserGameId);
		if (currentCellInteger > 0)
		{
			AppSettings.App_UserGameCtx = currentCellInteger;
			try
			{
				UserGame userGame = UserGameServices.Read(AppSettings.App_UserGameCtx);
				if (DialogFunctions.ShowYesNoCancelMsg(this, "Do you wish to delete selected User Game (" + userGame.Name + ") ?") != DialogResult.Yes)
				{
					return;
				}
				this.Cursor = Cursors.WaitCursor;
				UserGameServices.Delete(userGame);
				// -1 clears the game context; Refresh_GameFooter sets it again from whichever row
				// is current after the reload.
				AppSettings.App_UserGameCtx = -1;
				text = "User Game " + userGame.Name + " deleted";
			}
			catch (Exception ex)
			{
				this.Cursor = Cursors.Default;
				MessageBox.Show("Problems deleting transaction\r\n" + ex.Message);
				this.Form_Write_Message("Call_GameDelete: " + ex.Message);
				return;
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
			this.user_action_Msg(text);
			this.Refresh_All_Data();
			return;
		}
		this.user_action_Msg("No User Game currently selected.");
	}
	/// <summary>
	/// The context-menu handlers below only route to the shared Call_ methods, so menu, button and
	/// keyboard actions behave alike.
	/// </summary>
	private void ToolStripMenuItem1_New_Click(object sender, EventArgs e)
	{
		this.Call_GameNew();
	}
	private void ToolStripMenuItem2_Edit_Click(object sender, EventArgs e)
	{
		this.Call_GameEdit();
	}
	private void ToolStripMenuItem3_Delete_Click(object sender, EventArgs e)
	{
		this.Call_GameDelete();
	}
	private void ToolStripMenuItem4_New_Click(object sender, EventArgs e)
	{
		this.Call_TransNew();
	}
	private void ToolStripMenuItem5_Manage_Click(object sender, EventArgs e)
	{
		this.Call_TransEdit();
	}
	private void ToolStripMenuItem6_Delete_Click(object sender, EventArgs e)
	{
		this.Call_TransDelete();
	}
	/// <summary>
	/// The button handlers below also route to the shared Call_ methods.
	/// </summary>
	private void Button_GameEdit_Click(object sender, EventArgs e)
	{
		this.Call_GameEdit();
	}
	private void Button_GameNew_Click(object sender, EventArgs e)
	{
		this.Call_GameNew();
	}
	private void Button_GameDelete_Click(object sender, EventArgs e)
	{
		this.Call_GameDelete();
	}
	private void Button_TransEdit_Click(object sender, EventArgs e)
	{
		this.Call_TransEdit();
	}
	private void Button_TransNew_Click(object sender, EventArgs e)
	{
		this.Call_TransNew();
	}
	private void Button_TransDelete_Click(object sender, EventArgs e)
	{
		this.Call_TransDelete();
	}
	/// <summary>
	/// Every resize goes through Form_ReSize, which does nothing while the form is loading.
	/// </summary>
	private void MainForm_Resize(object sender, EventArgs e)
	{
		this.Form_ReSize();
	}
	/// <summary>
	/// Saves the window height, width and state (as "Normal", "Minimized" or "Maximized") and the
	/// chosen game type, for ShowEntryForm to restore next time. The size is saved even when the
	/// window is maximized.
	/// </summary>
	private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
	{
		AppSettings.Form_DataEntry_Height = base.Height;
		AppSettings.Form_DataEntry_Width = base.Width;
		AppSettings.Form_DataEntry_WindowState = base.WindowState.ToString();
		// The cast requires ComboBox2 to have a selected value holding a GameType.
		AppSettings.Last_GameType = (GameType)this.ComboBox2.SelectedValue;
	}
	/// <summary>
	/// Switches the listed game type. Changes made while loading are ignored, and picking the type
	/// already shown does not reload.
	/// </summary>
	private void ComboBox2_SelectedIndexChanged(object sender, EventArgs e)
	{
		if (!this._Form_DataEntry_Form_Loading)
		{
			this.Form_changes = true;
			GameType gameType = (GameType)this.ComboBox2.SelectedValue;
			if (gameType != this._Form_DataEntry_Game_Type)
			{
				this._Form_DataEntry_Game_Type = gameType;
				this.Refresh_All_Data();
			}
		}
	}
	/// <summary>
	/// Applies the shared enter effect to the combo.
	/// </summary>
	private void ComboBox2_Enter(object sender, EventArgs e)
	{
		ComboBox comboBox = (ComboBox)sender;
		WinFormFunctions.SetControlEnter(comboBox);
	}
	/// <summary>
	/// Applies the shared leave effect to the combo.
	/// </summary>
	private void ComboBox2_Leave(object sender, EventArgs e)
	{
		ComboBox comboBox = (ComboBox)sender;
		WinFormFunctions.SetControlLeave(comboBox);
	}
	/// <summary>
	/// Shows the text in the status bar; every action reports its result here.
	/// </summary>
	private void user_action_Msg(string user_action_msg)
	{
		this.SmartStatusBarItem_StatusBarText1.Text = user_action_msg;
	}
	/// <summary>
	/// Form-wide keys, seen first because of KeyPreview: F1 opens the help manual, and Escape marks
	/// the form as cancelled and closes it.
	/// </summary>
	private void frmDataEntry_KeyDown(object sender, KeyEventArgs e)
	{
		if (e.KeyCode == Keys.F1)
		{
			ShellFunctions.OpenHelpManual();
		}
		if (e.KeyCode == Keys.Escape)
		{
			this._Form_DataEntry_Cancelled = true;
			this.Close();
		}
	}
	/// <summary>
	/// Dispatches by button name: Button12 applies the search and Button13 clears it. Any other
	/// sender does nothing.
	/// </summary>
	private void Button_Icon_Click(object sender, EventArgs e)
	{
		Button button = (Button)sender;
		if (button.Name == "Button12")
		{
			this.Icon_NextSearch();
			return;
		}
		if (button.Name == "Button13")
		{
			this.Icon_PrevSearch();
			return;
		}
	}
	/// <summary>
	/// Shows the hover image of the button under the pointer: position 1 for Button12 and 3 for
	/// Button13.
	/// </summary>
	private void Icon_Button_MouseHover(object sender, EventArgs e)
	{
		Button button = (Button)sender;
		if (button.Name == "Button12")
		{
			button.BackgroundImage = this.Gifs.Images[1];
			return;
		}
		if (button.Name == "Button13")
		{
			button.BackgroundImage = this.Gifs.Images[3];
			return;
		}
	}
	/// <summary>
	/// Restores the resting image of each button: position 0 for Button12 and 2 for Button13.
	/// </summary>
	private void Icon_Button_MouseLeave(object sender, EventArgs e)
	{
		Button button = (Button)sender;
		if (button.Name == "Button12")
		{
			button.BackgroundImage = this.Gifs.Images[0];
			return;
		}
		if (button.Name == "Button13")
		{
			button.BackgroundImage = this.Gifs.Images[2];
			return;
		}
	}
	/// <summary>
	/// The panel hover handlers below switch each filter panel between its resting and hover image
	/// from GifSearch or GifsDate.
	/// </summary>
	private void PanelGame_MouseLeave(object sender, EventArgs e)
	{
		this.Panel4.BackgroundImage = this.GifSearch.Images[2];
	}
	private void PanelGame_MouseHover(object sender, EventArgs e)
	{
		this.Panel4.BackgroundImage = this.GifSearch.Images[3];
	}
	private void PanelVenue_MouseLeave(object sender, EventArgs e)
	{
		this.Panel2.BackgroundImage = this.GifSearch.Images[0];
	}
	private void PanelVenue_MouseHover(object sender, EventArgs e)
	{
		this.Panel2.BackgroundImage = this.GifSearch.Images[1];
	}
	private void PanelDate_MouseLeave(object sender, EventArgs e)
	{
		this.Panel3.BackgroundImage = this.GifsDate.Images[0];
	}
	private void PanelDate_MouseHover(object sender, EventArgs e)
	{
		this.Panel3.BackgroundImage = this.GifsDate.Images[1];
	}
	/// <summary>
	/// Copies the filter controls into the search settings and reloads. The venue id is taken from
	/// ComboBox1, and each date becomes the picker's date when checked or DateTime.MinValue when
	/// not.
	/// </summary>
	private void Icon_NextSearch()
	{
		try
		{
			// If SelectedValue is null or not an int, the cast throws and the venue is reset to 0.
			// A negative id leaves the previous venue in place.
			int venueId = (int)this.ComboBox1.SelectedValue;
			if (venueId >= 0)
			{
				AppSettings.App_Search_VenueId = venueId;
			}
		}
		catch
		{
			AppSettings.App_Search_VenueId = 0;
		}
		if (!this.DateTimePicker2.Checked)
		{
			AppSettings.App_Search_DateFrom = DateTime.MinValue;
		}
		else
		{
			AppSettings.App_Search_DateFrom = DatePickerFunctions.GetDate(this.DateTimePicker2);
		}
		if (!this.DateTimePicker1.Checked)
		{
			AppSettings.App_Search_DateTo = DateTime.MinValue;
		}
		else
		{
			AppSettings.App_Search_DateTo = DatePickerFunctions.GetDate(this.DateTimePicker1);
		}
		// Runs before the reload, so whatever it derives from the new search values is in place
		// when Refresh_GameGrid reads the search settings.
		AppSettings.Check_Search_Enabled();
		this.Refresh_All_Data();
	}
	/// <summary>
	/// Resets the filters: the first venue entry, both date pickers unchecked, venue 0 and both
	/// dates at DateTime.MinValue, then reloads. Setting SelectedIndex to 0 needs ComboBox1 to hold
	/// at least one item.
	/// </summary>
	private void Icon_PrevSearch()
	{
		this.ComboBox1.SelectedIndex = 0;
		AppSettings.App_Search_VenueId = 0;
		this.DateTimePicker1.Checked = false;
		this.DateTimePicker2.Checked = false;
		AppSettings.App_Search_DateFrom = DateTime.MinValue;
		AppSettings.App_Search_DateTo = DateTime.MinValue;
		AppSettings.Check_Search_Enabled();
		this.Refresh_All_Data();
	}
	/// <summary>
	/// Shows one of the two overlapping panels and focuses its content: index 1 shows the chart,
	/// and 0 or any other index shows the grids.
	/// </summary>
	protected void SwitchView(int idx)
	{
		switch (idx)
		{
		case 0:
			this.PanelGrids.Visible = true;
			this.PanelChart.Visible = false;
			this.Grid1.Focus();
			return;
		case 1:
			this.PanelGrids.Visible = false;
			this.PanelChart.Visible = true;
			this.ctlChart1.Focus();
			return;
		default:
			this.PanelGrids.Visible = true;
			this.PanelChart.Visible = false;
			this.Grid1.Focus();
			return;
		}
	}
}
