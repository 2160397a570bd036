/*
 * Shows one of three lists (games, venues or expenses) in a single Xceed grid, and lets the user
 * add, open and delete entries in that list. ShowConfiguration is the entry point. It restores the
 * saved window size, picks the list from the ConfigurationType value and sets the key column name.
 * It then builds the matching columns with a Setup method, fills the rows and a totals footer with
 * the matching Load method, and shows the form modally. Buttons, the grid's context menu, keyboard
 * shortcuts and double clicks all lead to AddItem, OpenItem or DeleteItem, which branch on
 * configurationType and reload the rows through RefreshData. The isInitialising and isRefreshing
 * flags stop resize and column-width events from writing to ralbeMex.AppSettings while the form is
 * being built or filled.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

public sealed class ConfigurationForm : System.Windows.Forms.Form
{
	/// <summary>
	/// Container that owns toolTip1, smartStatusBar1 and imageList1, since each is created with it
	/// as its owner; Dispose releases it on an explicit dispose.
	/// </summary>
	private System.ComponentModel.IContainer components;
	private Xceed.Grid.GridControl grdItems;
	private Xceed.SmartUI.Controls.StatusBar.SmartStatusBar smartStatusBar1;
	private tellaNo.ctlOutlookTab ctlOutlookTab1;
	private System.Windows.Forms.ImageList imageList1;
	private Xceed.Grid.DataRow dataRowTemplate1;
	/// <summary>
	/// True only inside ShowConfiguration, while the window size, columns and rows are being set.
	/// While it is set, ResizeControls does nothing and column_WidthChanged stores no widths.
	/// </summary>
	private bool isInitialising = false;
	/// <summary>
	/// Set only just before Close, from the Escape key or btnClose_Click; callers read it through
	/// IsClosing.
	/// </summary>
	private bool isClosing = false;
	/// <summary>
	/// True while a Setup method builds columns or a Load method fills rows. column_WidthChanged
	/// checks it so that widths applied by code are not saved back as user choices.
	/// </summary>
	private bool isRefreshing = false;
	/// <summary>
	/// Selects which of the three lists every branching method below works on. ShowConfiguration
	/// and SetConfigurationType assign it.
	/// </summary>
	private garreBex.ConfigurationType configurationType;
	private System.Windows.Forms.ToolTip toolTip1;
	private Xceed.Editors.WinButton btnDelete;
	private Xceed.Editors.WinButton btnDetails;
	private Xceed.Editors.WinButton btnNew;
	private Xceed.SmartUI.Controls.StatusBar.SpringPanel springPanel1;
	private System.Drawing.Color highlightColor = System.Drawing.Color.LightSteelBlue;
	/// <summary>
	/// Name of the id column for the current list: "expcx_expense_id", "progx_program_id" or
	/// "icecx_venue_id". It stays empty until ShowConfiguration sets it. OpenItem, DeleteItem, the
	/// context-menu updates and the row restore after loading all read the current row's cell in
	/// this column.
	/// </summary>
	private string keyFieldName = string.Empty;
	
	public ConfigurationForm()
	{
		// The license keys are assigned before InitializeComponent creates the Xceed grid, buttons
		// and status bar.
		Xceed.Editors.Licenser.LicenseKey = ralbeMex.AppSettings.Xceed_Editors_Licence;
		Xceed.Grid.Licenser.LicenseKey = ralbeMex.AppSettings.Xceed_Grid_Licence;
		InitializeComponent();
	}
	
	/// <summary>
	/// Clean up any resources being used.
	/// </summary>
	protected override void Dispose( bool disposing )
	{
		// Components in the container are released only on an explicit dispose; the base class is
		// disposed on both paths.
		if( disposing )
		{
			if (components != null)
			{
				components.Dispose();
			}
		}
		base.Dispose( disposing );
	}
			
	#region Windows Form Designer generated code
	
	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigurationForm));
        this.grdItems = new Xceed.Grid.GridControl();
        this.dataRowTemplate1 = new Xceed.Grid.DataRow();
        this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
        this.btnDelete = new Xceed.Editors.WinButton();
        this.btnDetails = new Xceed.Editors.WinButton();
        this.btnNew = new Xceed.Editors.WinButton();
        this.smartStatusBar1 = new Xceed.SmartUI.Controls.StatusBar.SmartStatusBar(this.components);
        this.springPanel1 = new Xceed.SmartUI.Controls.StatusBar.SpringPanel("");
        this.ctlOutlookTab1 = new tellaNo.ctlOutlookTab();
        this.imageList1 = new System.Windows.Forms.ImageList(this.components);
        ((System.ComponentModel.ISupportInitialize)(this.grdItems)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.smartStatusBar1)).BeginInit();
        this.SuspendLayout();
        // 
        // grdItems
        // 
        this.grdItems.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.grdItems.DataRowTemplate = this.dataRowTemplate1;
        this.grdItems.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.grdItems.GridLineColor = System.Drawing.Color.Gainsboro;
        this.grdItems.GridLineStyle = System.Drawing.Drawing2D.DashStyle.Dash;
        this.grdItems.Location = new System.Drawing.Point(0, 24);
        this.grdItems.Name = "grdItems";
        this.grdItems.RowSelectorPane.Width = 2;
        this.grdItems.ScrollBars = Xceed.Grid.GridScrollBars.Vertical;
        this.grdItems.SelectionMode = System.Windows.Forms.SelectionMode.One;
        this.grdItems.SingleClickEdit = true;
        this.grdItems.Size = new System.Drawing.Size(518, 320);
        this.grdItems.TabIndex = 0;
        this.grdItems.UIStyle = Xceed.UI.UIStyle.WindowsClassic;
        // 
        // btnDelete
        // 
        this.btnDelete.BackColor = System.Drawing.SystemColors.Control;
        this.btnDelete.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.btnDelete.Image = ((System.Drawing.Image)(resources.GetObject("WinButton5.Image")));
        this.btnDelete.Location = new System.Drawing.Point(524, 86);
        this.btnDelete.Name = "btnDelete";
        this.btnDelete.Size = new System.Drawing.Size(26, 26);
        this.btnDelete.TabIndex = 179;
        this.toolTip1.SetToolTip(this.btnDelete, "Click on this button to delete the selected entry.");
        this.btnDelete.UIStyle = Xceed.UI.UIStyle.WindowsXP;
        this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
        // 
        // btnDetails
        // 
        this.btnDetails.BackColor = System.Drawing.SystemColors.Control;
        this.btnDetails.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.btnDetails.Image = ((System.Drawing.Image)(resources.GetObject("WinButton6.Image")));
        this.btnDetails.Location = new System.Drawing.Point(524, 58);
        this.btnDetails.Name = "btnDetails";
        this.btnDetails.Size = new System.Drawing.Size(26, 26);
        this.btnDetails.TabIndex = 178;
        this.toolTip1.SetToolTip(this.btnDetails, "Click on this button to open the selected entry.");
        this.btnDetails.UIStyle = Xceed.UI.UIStyle.WindowsXP;
        this.btnDetails.Click += new System.EventHandler(this.btnDetails_Click);
        // 
        // btnNew
        // 
        this.btnNew.BackColor = System.Drawing.SystemColors.Control;
        this.btnNew.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("aho.BackgroundImage")));
        this.btnNew.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.btnNew.Image = ((System.Drawing.Image)(resources.GetObject("WinButton9.Image")));
        this.btnNew.Location = new System.Drawing.Point(524, 30);
        this.btnNew.Name = "btnNew";
        this.btnNew.Size = new System.Drawing.Size(26, 26);
        this.btnNew.TabIndex = 177;
        this.toolTip1.SetToolTip(this.btnNew, "Click on this button to create a new entry.");
        this.btnNew.UIStyle = Xceed.UI.UIStyle.WindowsXP;
        this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
        // 
        // smartStatusBar1
        // 
        this.smartStatusBar1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ahi.BackgroundImage")));
        this.smartStatusBar1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.smartStatusBar1.Items.AddRange(new Xceed.SmartUI.SmartItem[] {
        this.springPanel1});
        this.smartStatusBar1.Location = new System.Drawing.Point(0, 343);
        this.smartStatusBar1.Name = "smartStatusBar1";
        this.smartStatusBar1.Size = new System.Drawing.Size(552, 23);
        this.smartStatusBar1.TabIndex = 175;
        // 
        // springPanel1
        // 
        this.springPanel1.Text = "";
        // 
        // ctlOutlookTab1
        // 
        this.ctlOutlookTab1.Dock = System.Windows.Forms.DockStyle.Top;
        this.ctlOutlookTab1.Location = new System.Drawing.Point(0, 0);
        this.ctlOutlookTab1.Name = "ctlOutlookTab1";
        this.ctlOutlookTab1.Size = new System.Drawing.Size(552, 24);
        this.ctlOutlookTab1.TabIndex = 176;
        // 
        // imageList1
        // 
        this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ahl.ImageStream")));
        this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
        this.imageList1.Images.SetKeyName(0, "");
        this.imageList1.Images.SetKeyName(1, "person01.gif");
        this.imageList1.Images.SetKeyName(2, "football01.gif");
        this.imageList1.Images.SetKeyName(3, "horse01.gif");
        this.imageList1.Images.SetKeyName(4, "kart01.gif");
        this.imageList1.Images.SetKeyName(5, "race01.gif");
        this.imageList1.Images.SetKeyName(6, "plane01.gif");
        this.imageList1.Images.SetKeyName(7, "lotto01.gif");
        this.imageList1.Images.SetKeyName(8, "poker01.gif");
        this.imageList1.Images.SetKeyName(9, "casino01.gif");
        this.imageList1.Images.SetKeyName(10, "coins01.gif");
        this.imageList1.Images.SetKeyName(11, "arrowup01.gif");
        this.imageList1.Images.SetKeyName(12, "arrowdn01.gif");
        this.imageList1.Images.SetKeyName(13, "compass01.gif");
        this.imageList1.Images.SetKeyName(14, "chart01.gif");
        this.imageList1.Images.SetKeyName(15, "clock01.gif");
        this.imageList1.Images.SetKeyName(16, "document01.gif");
        this.imageList1.Images.SetKeyName(17, "email01.gif");
        this.imageList1.Images.SetKeyName(18, "vault01.gif");
        this.imageList1.Images.SetKeyName(19, "book01.gif");
        this.imageList1.Images.SetKeyName(20, "box01.gif");
        this.imageList1.Images.SetKeyName(21, "cabinet01.gif");
        this.imageList1.Images.SetKeyName(22, "desk01.gif");
        this.imageList1.Images.SetKeyName(23, "cog01.gif");
        this.imageList1.Images.SetKeyName(24, "tool01.gif");
        this.imageList1.Images.SetKeyName(25, "star01.gif");
        // 
        // ConfigurationForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.BackColor = System.Drawing.SystemColors.Control;
        this.ClientSize = new System.Drawing.Size(552, 366);
        this.Controls.Add(this.btnDelete);
        this.Controls.Add(this.btnDetails);
        this.Controls.Add(this.btnNew);
        this.Controls.Add(this.grdItems);
        this.Controls.Add(this.smartStatusBar1);
        this.Controls.Add(this.ctlOutlookTab1);
        this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        this.Name = "ConfigurationForm";
        this.Text = "Configurations Management";
        this.Resize += new System.EventHandler(this.ConfigurationForm_Resize);
        this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ConfigurationForm_FormClosing);
        ((System.ComponentModel.ISupportInitialize)(this.grdItems)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.smartStatusBar1)).EndInit();
        this.ResumeLayout(false);

	}
	
	#endregion

	public garreBex.ConfigurationType GetConfigurationType() {
		return this.configurationType;

	}
	/// <summary>
	/// Only stores the type. It builds no columns and loads no rows; that work happens in
	/// ShowConfiguration, which overwrites this value with its own argument.
	/// </summary>
	public void SetConfigurationType(garreBex.ConfigurationType Value) {
		this.configurationType = Value;

	}
	/// <summary>
	/// Reports true only after the Escape key or btnClose_Click has started closing the form.
	/// </summary>
	public bool IsClosing() {
		return this.isClosing;

	}
	/// <summary>
	/// Rebuilds the grid for the game list. It clears the grid, applies the shared font and
	/// colours, installs a new template row, two row styles and a sortable header row, then adds
	/// ten columns in a fixed order that the saved width settings depend on. isRefreshing stays
	/// true from start to end, so the Set_Column_Width calls below cannot trigger a save in
	/// column_WidthChanged. The context menu is created last.
	/// </summary>
	private void SetupGameGrid() {
		this.isRefreshing = true;

		this.grdItems.Clear();
		this.grdItems.Visible = true;
		this.grdItems.AllowDrop = false;
		this.grdItems.ReadOnly = true;
		this.grdItems.SelectionMode = System.Windows.Forms.SelectionMode.One;
		this.grdItems.CanSelect = true;
		this.grdItems.Font = new System.Drawing.Font(ralbeMex.AppSettings.App_Grid_FontName, ralbeMex.AppSettings.App_Grid_FontSize, System.Drawing.FontStyle.Regular);
		this.grdItems.RowSelectorPane.Width = 0;
		this.grdItems.RowSelectorPane.Visible = false;
		this.grdItems.BackColor = mitaVio.ColorFunctions.Grid_BackGround_Color;
		this.grdItems.SelectionForeColor = mitaVio.ColorFunctions.Grid_Selection_ForeColor;
		this.grdItems.SelectionBackColor = mitaVio.ColorFunctions.Grid_Selection_BackColor;
		this.grdItems.GridLineColor = mitaVio.ColorFunctions.Grid_Line_Color;
		this.grdItems.ScrollBars = Xceed.Grid.GridScrollBars.None;
		// These handlers are added with +=, so each call of a Setup method adds one more
		// subscription. ShowConfiguration calls exactly one Setup method, once.
		this.grdItems.MouseDown += new System.Windows.Forms.MouseEventHandler(this.grid_MouseDown);
		this.grdItems.KeyDown += new System.Windows.Forms.KeyEventHandler(this.grid_KeyDown);
		this.grdItems.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.grid_KeyPress);

		// The template row is editable and selectable but blocks moving between cells, so keyboard
		// and mouse actions apply to the whole row. Rows created by DataRows.AddNew in LoadGames
		// are based on this template.
		Xceed.Grid.DataRow objTemplateRow = new Xceed.Grid.DataRow();
		objTemplateRow.ReadOnly = false;
		objTemplateRow.CanBeSelected = true;
		objTemplateRow.AllowCellNavigation = false;
		this.grdItems.DataRowTemplate = objTemplateRow;

		// Two template styles, at index 0 and 1, each get their own back and fore colours from
		// ColorFunctions and a regular copy of the grid's current font. The grid applies them to
		// data rows as its style set.
		this.grdItems.DataRowTemplateStyles.Add(new Xceed.Grid.VisualGridElementStyle());
		this.grdItems.DataRowTemplateStyles.Add(new Xceed.Grid.VisualGridElementStyle());
		((Xceed.Grid.VisualGridElementStyle)this.grdItems.DataRowTemplateStyles[0]).BackColor = mitaVio.ColorFunctions.Grid_DataRow_BackColor0;
		((Xceed.Grid.VisualGridElementStyle)this.grdItems.DataRowTemplateStyles[0]).ForeColor = mitaVio.ColorFunctions.Grid_DataRow_ForeColor0;
		((Xceed.Grid.VisualGridElementStyle)this.grdItems.DataRowTemplateStyles[1]).BackColor = mitaVio.ColorFunctions.Grid_DataRow_BackColor1;
		((Xceed.Grid.VisualGridElementStyle)this.grdItems.DataRowTemplateStyles[1]).ForeColor = mitaVio.ColorFunctions.Grid_DataRow_ForeColor1;
		((Xceed.Grid.VisualGridElementStyle)this.grdItems.DataRowTemplateStyles[0]).Font = new System.Drawing.Font(this.grdItems.Font.FontFamily.Name, this.grdItems.Font.Size, System.Drawing.FontStyle.Regular);
		((Xceed.Grid.VisualGridElementStyle)this.grdItems.DataRowTemplateStyles[1]).Font = new System.Drawing.Font(this.grdItems.Font.FontFamily.Name, this.grdItems.Font.Size, System.Drawing.FontStyle.Regular);

		// The column manager row is the sortable header. Its 16 pixel height matches the row
		// height LoadGames gives every data and footer row.
		Xceed.Grid.ColumnManagerRow objFixedRow = new Xceed.Grid.ColumnManagerRow();
		objFixedRow.AllowSort = true;
		objFixedRow.Height = 16;
		objFixedRow.Font = new System.Drawing.Font(this.grdItems.Font.FontFamily.Name, this.grdItems.Font.Size, System.Drawing.FontStyle.Regular);
		objFixedRow.BackColor = mitaVio.ColorFunctions.Grid_HeaderRow_BackColor;
		objFixedRow.ForeColor = mitaVio.ColorFunctions.Grid_HeaderRow_ForeColor;
		this.grdItems.FixedHeaderRows.Add(objFixedRow);

		// Columns are added in a fixed order: index 0 holds the string id, index 1 the picture
		// bytes and indexes 2 to 9 the displayed values. Set_Column_Width below and
		// column_WidthChanged both address columns by these indexes, so reordering these lines
		// moves saved widths onto other columns.
		this.grdItems.Columns.Add(new Xceed.Grid.Column("icecx_venue_id", typeof(string)));
		// Holds a byte array, which LoadGames fills from imageList1 through
		// ImageFunctions.GetByteArray.
		this.grdItems.Columns.Add(new Xceed.Grid.Column("vecx_picture", System.Type.GetType("System.Byte[]")));
		this.grdItems.Columns.Add(new Xceed.Grid.Column("vecx_vname", typeof(string)));
		this.grdItems.Columns.Add(new Xceed.Grid.Column("vecx_vcode", typeof(string)));
		this.grdItems.Columns.Add(new Xceed.Grid.Column("txcx_tran_number", typeof(string)));
		this.grdItems.Columns.Add(new Xceed.Grid.Column("vecx_total_cashin", typeof(double)));
		this.grdItems.Columns.Add(new Xceed.Grid.Column("vecx_total_cashout", typeof(double)));
		this.grdItems.Columns.Add(new Xceed.Grid.Column("vecx_total_winloss", typeof(double)));
		this.grdItems.Columns.Add(new Xceed.Grid.Column("txcx_tran_count", typeof(int)));
		this.grdItems.Columns.Add(new Xceed.Grid.Column("vecn_notes_formatted", typeof(string)));
	
		((Xceed.Grid.VisualGridElement)((Xceed.Grid.CellRow)this.grdItems.DataRowTemplate).Cells["vecx_vcode"]).MouseDown += new System.Windows.Forms.MouseEventHandler(this.grid_MouseDown);
		((Xceed.Grid.VisualGridElement)((Xceed.Grid.CellRow)this.grdItems.DataRowTemplate).Cells["vecx_vname"]).MouseDown += new System.Windows.Forms.MouseEventHandler(this.grid_MouseDown);
		((Xceed.Grid.VisualGridElement)((Xceed.Grid.CellRow)this.grdItems.DataRowTemplate).Cells["txcx_tran_number"]).MouseDown += new System.Windows.Forms.MouseEventHandler(this.grid_MouseDown);
		((Xceed.Grid.VisualGridElement)((Xceed.Grid.CellRow)this.grdItems.DataRowTemplate).Cells["vecx_total_cashin"]).MouseDown += new System.Windows.Forms.MouseEventHandler(this.grid_MouseDown);
		((Xceed.Grid.VisualGridElement)((Xceed.Grid.CellRow)this.grdItems.DataRowTemplate).Cells["vecx_total_cashout"]).MouseDown += new System.Windows.Forms.MouseEventHandler(this.grid_MouseDown);
		((Xceed.Grid.VisualGridElement)((Xceed.Grid.CellRow)this.grdItems.DataRowTemplate).Cells["vecx_total_winloss"]).MouseDown += new System.Windows.Forms.MouseEventHandler(this.grid_MouseDown);
		((Xceed.Grid.VisualGridElement)((Xceed.Grid.CellRow)this.grdItems.DataRowTemplate).Cells["txcx_tran_count"]).MouseDown += new System.Windows.Forms.MouseEventHandler(this.grid_MouseDown);
		((Xceed.Grid.VisualGridElement)((Xceed.Grid.CellRow)this.grdItems.DataRowTemplate).Cells["vecn_notes_formatted"]).MouseDown += new System.Windows.Forms.MouseEventHandler(this.grid_MouseDown);
		// Width handlers are attached to the eight data columns only. The id and picture columns
		// have none, so setting their widths never reaches column_WidthChanged.
		this.grdItems.Columns["vecx_vcode"].WidthChanged += new System.EventHandler(this.column_WidthChanged);
		this.grdItems.Columns["vecx_vname"].WidthChanged += new System.EventHandler(this.column_WidthChanged);
		this.grdItems.Columns["txcx_tran_number"].WidthChanged += new System.EventHandler(this.column_WidthChanged);
		this.grdItems.Columns["vecx_total_cashin"].WidthChanged += new System.EventHandler(this.column_WidthChanged);
		this.grdItems.Columns["vecx_total_cashout"].WidthChanged += new System.EventHandler(this.column_WidthChanged);
		this.grdItems.Columns["vecx_total_winloss"].WidthChanged += new System.EventHandler(this.column_WidthChanged);
		this.grdItems.Columns["txcx_tran_count"].WidthChanged += new System.EventHandler(this.column_WidthChanged);
		this.grdItems.Columns["vecn_notes_formatted"].WidthChanged += new System.EventHandler(this.column_WidthChanged);

		// The key column gets width 30 and passes false where every other column passes true.
		// LoadGames writes each game's id into it as a string, and OpenItem and DeleteItem read it
		// back through keyFieldName.
		mitaVio.GridFunctions.Setup_Grid_TextColumn(this.grdItems, "icecx_venue_id", string.Empty, string.Empty, string.Empty, 30, Xceed.Grid.HorizontalAlignment.Left, false, 0);
		// The picture column takes CONST_GRID_ICON_WIDTH, the same constant column_WidthChanged
		// writes back to Columns[1] whenever a game column is resized.
		mitaVio.GridFunctions.Setup_Grid_BitmapColumn(this.grdItems, "vecx_picture", string.Empty, ralbeMex.AppSettings.CONST_GRID_ICON_WIDTH, Xceed.Grid.HorizontalAlignment.Left, true, 1);
		mitaVio.GridFunctions.Setup_Grid_TextColumn(this.grdItems, "vecx_vcode", "Code", string.Empty, string.Empty, 100, Xceed.Grid.HorizontalAlignment.Left, true, 2);
		mitaVio.GridFunctions.Setup_Grid_TextColumn(this.grdItems, "vecx_vname", "Name", string.Empty, string.Empty, 200, Xceed.Grid.HorizontalAlignment.Left, true, 3);
		mitaVio.GridFunctions.Setup_Grid_TextColumn(this.grdItems, "txcx_tran_number", "Type", string.Empty, string.Empty, 100, Xceed.Grid.HorizontalAlignment.Left, true, 4);
		mitaVio.GridFunctions.Setup_Grid_CurrencyColumn(this.grdItems, "vecx_total_cashin", "Cash In", string.Empty, string.Empty, 100, true, 5);
		mitaVio.GridFunctions.Setup_Grid_CurrencyColumn(this.grdItems, "vecx_total_cashout", "Cash Out", string.Empty, string.Empty, 100, true, 6);
		mitaVio.GridFunctions.Setup_Grid_CurrencyColumn(this.grdItems, "vecx_total_winloss", "Win Loss", string.Empty, string.Empty, 100, true, 7);
		mitaVio.GridFunctions.Setup_Grid_IntegerColumn(this.grdItems, "txcx_tran_count", "Trans", string.Empty, string.Empty, 100, true, 8);
		mitaVio.GridFunctions.Setup_Grid_TextColumn(this.grdItems, "vecn_notes_formatted", "vecn_notes_formatted", string.Empty, string.Empty, 100, Xceed.Grid.HorizontalAlignment.Left, true, 9);
	
		// Saved widths are applied by position: Game_ColWidth1 goes to Columns[2], and so on up to
		// Game_ColWidth8 on Columns[9]. column_WidthChanged stores them with the same pairing, so
		// each width returns to the column it came from.
		mitaVio.GridFunctions.Set_Column_Width(this.grdItems.Columns[2], ralbeMex.AppSettings.DataGrid_Config_Game_ColWidth1);
		mitaVio.GridFunctions.Set_Column_Width(this.grdItems.Columns[3], ralbeMex.AppSettings.DataGrid_Config_Game_ColWidth2);
		mitaVio.GridFunctions.Set_Column_Width(this.grdItems.Columns[4], ralbeMex.AppSettings.DataGrid_Config_Game_ColWidth3);
		mitaVio.GridFunctions.Set_Column_Width(this.grdItems.Columns[5], ralbeMex.AppSettings.DataGrid_Config_Game_ColWidth4);
		mitaVio.GridFunctions.Set_Column_Width(this.grdItems.Columns[6], ralbeMex.AppSettings.DataGrid_Config_Game_ColWidth5);
		mitaVio.GridFunctions.Set_Column_Width(this.grdItems.Columns[7], ralbeMex.AppSettings.DataGrid_Config_Game_ColWidth6);
		mitaVio.GridFunctions.Set_Column_Width(this.grdItems.Columns[8], ralbeMex.AppSettings.DataGrid_Config_Game_ColWidth7);
		mitaVio.GridFunctions.Set_Column_Width(this.grdItems.Columns[9], ralbeMex.AppSettings.DataGrid_Config_Game_ColWidth8);
		// A fresh menu is built on every setup, and UpdateGameContextMenu relies on its item
		// positions.
		this.CreateGameContextMenu();
		this.isRefreshing = false;

	}
	/// <summary>
	/// Reads every game through GameServices.ReadAll and adds one grid row per game. It sums cash
	/// in, cash out, win/loss and transaction count into a totals row placed in the fixed footer.
	/// For example, two games with cash in 100 and 40 and with 3 and 2 transactions give a footer
	/// of 140 cash in and 5 transactions. An empty list still adds a footer with all four totals at
	/// zero. A failure is logged, the cursor is reset, and a new Exception carrying the original
	/// message is thrown to the caller.
	/// </summary>
	private void LoadGames() {
		Xceed.Grid.DataRow objTranRow = null;
		mitaVio.GridFunctions.ClearGrid(this.grdItems);
		double cx_cashin = 0;
		double cx_cashout = 0;
		double cx_winloss = 0;
		int cx_count = 0;
		garreBex.Games objGames = null;
		// The Tag gets the remembered game context id only when it is above zero. After DeleteItem
		// sets App_GameCtx to -1, this branch is skipped and the Tag keeps whatever it held
		// before.
		if (ralbeMex.AppSettings.App_GameCtx > 0) {
			this.grdItems.Tag = ralbeMex.AppSettings.App_GameCtx.ToString();
		}

		// The wait cursor is put back to Default on each of the three exits: both catch blocks and
		// the normal end.
		this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
		try {
			objGames = cbpApplication.GameServices.ReadAll();

		}	catch(Exception err) {
			// The message passed to WriteDebug is written only in debug mode; the rethrown
			// exception reaches the caller in either mode.
			WriteDebug("Error: in btnGames_Click-ReadAll: " + err.Message);
			this.Cursor = System.Windows.Forms.Cursors.Default;
			throw new Exception("Unable to access the Venues Grid Control : " + err.Message);

		}
		// isRefreshing is set only after the read succeeds, so the first catch block has only the
		// cursor to restore.
		this.isRefreshing = true;
		try {
			// This is a preventive measure in case the data called is large
			// the control has the chance to temporarily turn off events
			this.grdItems.BeginInit();
			foreach (garreBex.Game objGame in objGames.Items) {
				objTranRow = this.grdItems.DataRows.AddNew();
				objTranRow.Height = 16;
				cx_cashin = cx_cashin + objGame.Total_CashIn;
				cx_cashout = cx_cashout + objGame.Total_CashOut;
				cx_winloss = cx_winloss + objGame.Total_WinLoss;
				cx_count = cx_count + objGame.Total_Trans;
				// An IconId of zero or less leaves the picture cell unset. A positive IconId is
				// used directly as an index into imageList1, whose images are keyed at indexes 0
				// through 25.
				if (objGame.IconId > 0) {
					objTranRow.Cells["vecx_picture"].Value = mitaVio.ImageFunctions.GetByteArray(this.imageList1.Images[(int) objGame.IconId]);

				}
				// The id is stored as text in the key column, and GetCurrentCellInteger turns it
				// back into a number when an item is opened or deleted.
				objTranRow.Cells["icecx_venue_id"].Value = objGame.Id.ToString();
				objTranRow.Cells["vecx_vcode"].Value = objGame.ShortName;
				objTranRow.Cells["vecx_vname"].Value = objGame.Name;
				// The game's type value is shown as the text GetTypeString returns for it, not as
				// the raw value.
				objTranRow.Cells["txcx_tran_number"].Value = garreBex.Game.GetTypeString(objGame.Type);
				mitaVio.GridFunctions.FormatCellInteger(objTranRow.Cells["txcx_tran_count"], objGame.Total_Trans);
				mitaVio.GridFunctions.FormatCellCurrency(objTranRow.Cells["vecx_total_cashin"], objGame.Total_CashIn);
				mitaVio.GridFunctions.FormatCellCurrency(objTranRow.Cells["vecx_total_cashout"], objGame.Total_CashOut);
				mitaVio.GridFunctions.FormatCellCurrency(objTranRow.Cells["vecx_total_winloss"], objGame.Total_WinLoss);
				// Notes are passed through GetStringFromRTF before they go into the grid cell.
				objTranRow.Cells["vecn_notes_formatted"].Value = mitaVio.StringFunctions.GetStringFromRTF(objGame.Notes);
				// Each row is committed with EndEdit before the next AddNew starts another row.
				objTranRow.EndEdit();

			}
			// The totals row is created with AddNew like a data row. It then gets the total
			// colour, has only its four number cells filled, and is added to FixedFooterRows.
			objTranRow = this.grdItems.DataRows.AddNew();
			objTranRow.BackColor = mitaVio.ColorFunctions.Grid_Total_BackColour;
			objTranRow.Height = 16;
			mitaVio.GridFunctions.FormatCellInteger(objTranRow.Cells["txcx_tran_count"], cx_count);
			mitaVio.GridFunctions.FormatCellCurrency(objTranRow.Cells["vecx_total_cashin"], cx_cashin);
			mitaVio.GridFunctions.FormatCellCurrency(objTranRow.Cells["vecx_total_cashout"], cx_cashout);
			mitaVio.GridFunctions.FormatCellCurrency(objTranRow.Cells["vecx_total_winloss"], cx_winloss);
			this.grdItems.FixedFooterRows.Add(objTranRow);
			this.grdItems.EndInit();
			// The row restore runs after EndInit, once every data row exists, using the key column
			// name set by ShowConfiguration.
			mitaVio.GridFunctions.ContextCurrentRowRestore(this.grdItems, this.keyFieldName);

		} catch (Exception err) {
			WriteDebug("Error: in btnGames_Click-DisplayData: " + err.Message);
			this.isRefreshing = false;
			this.Cursor = System.Windows.Forms.Cursors.Default;
			throw new Exception("Unable to access the Venues Grid Control : " + err.Message);

		}

		// Normal end: clears isRefreshing so later user resizes are saved again, and restores the
		// cursor.
		this.isRefreshing = false;
		this.Cursor = System.Windows.Forms.Cursors.Default;

	}
	/// <summary>
	/// Menu layout: index 0 is Add, index 2 is Open and index 4 is Delete, with "-" entries at
	/// indexes 1 and 3. UpdateGameContextMenu switches items by these indexes, so inserting an
	/// entry here shifts which item it enables.
	/// </summary>
	private void CreateGameContextMenu() {
		System.Windows.Forms.ContextMenuStrip objMenu = new System.Windows.Forms.ContextMenuStrip();
		objMenu.Items.Add("Add", null, new System.EventHandler(this.mnuAdd_Click));
		objMenu.Items.Add("-");
		objMenu.Items.Add("Open", null, new System.EventHandler(this.mnuOpen_Click));
		objMenu.Items.Add("-");
		objMenu.Items.Add("Delete", null, new System.EventHandler(this.mnuDelete_Click));
		this.grdItems.ContextMenuStrip = objMenu;

	}
	/// <summary>
	/// Runs on a single right-button press in the grid. Add is always enabled. Open and Delete are
	/// enabled only when the current row's key cell converts to an integer above zero; for example,
	/// a key of "12" enables both. With no data rows or no selected row nothing changes, so the
	/// items keep whatever state they had last.
	/// </summary>
	private void UpdateGameContextMenu() {
		bool modeOk = false;
		// Returns early when no menu has been created, which avoids indexing into a null
		// ContextMenuStrip.
		if (this.grdItems.ContextMenuStrip == null) {
			return;
		}
		if (this.grdItems.DataRows.Count > 0 && this.grdItems.SelectedRows.Count > 0) {
			string keyField = mitaVio.GridFunctions.GetCurrentCellString(grdItems, this.keyFieldName);
			if (mitaVio.StringFunctions.GetInteger(keyField) > 0) {
				modeOk = true;
			}
			this.grdItems.ContextMenuStrip.Items[0].Enabled = true;
			this.grdItems.ContextMenuStrip.Items[2].Enabled = modeOk;
			this.grdItems.ContextMenuStrip.Items[4].Enabled = modeOk;

		}
	}
	/// <summary>
	/// Rebuilds the grid for the venue list with the same steps as SetupGameGrid, but with eight
	/// columns and no picture. Columns[0] is the key "progx_program_id", and Columns[1] to [7]
	/// receive Venue_ColWidth1 to 7. isRefreshing is held true throughout so the width calls do not
	/// save settings.
	/// </summary>
	private void SetupVenueGrid() {
		this.isRefreshing = true;

		this.grdItems.Clear();
		this.grdItems.Visible = true;
		this.grdItems.AllowDrop = false;
		this.grdItems.ReadOnly = true;
		this.grdItems.SelectionMode = System.Windows.Forms.SelectionMode.One;
		this.grdItems.CanSelect = true;
		this.grdItems.Font = new System.Drawing.Font(ralbeMex.AppSettings.App_Grid_FontName, ralbeMex.AppSettings.App_Grid_FontSize, System.Drawing.FontStyle.Regular);
		this.grdItems.RowSelectorPane.Width = 0;
		this.grdItems.RowSelectorPane.Visible = false;
		this.grdItems.BackColor = mitaVio.ColorFunctions.Grid_BackGround_Color;
		this.grdItems.SelectionForeColor = mitaVio.ColorFunctions.Grid_Selection_ForeColor;
		this.grdItems.SelectionBackColor = mitaVio.ColorFunctions.Grid_Selection_BackColor;
		this.grdItems.GridLineColor = mitaVio.ColorFunctions.Grid_Line_Color;
		this.grdItems.ScrollBars = Xceed.Grid.GridScrollBars.None;
		this.grdItems.MouseDown += new System.Windows.Forms.MouseEventHandler(this.grid_MouseDown);
		this.grdItems.KeyDown += new System.Windows.Forms.KeyEventHandler(this.grid_KeyDown);
		this.grdItems.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.grid_KeyPress);

		Xceed.Grid.DataRow objTemplateRow = new Xceed.Grid.DataRow();
		objTemplateRow.ReadOnly = false;
		objTemplateRow.CanBeSelected = true;
		objTemplateRow.AllowCellNavigation = false;
		this.grdItems.DataRowTemplate = objTemplateRow;

		this.grdItems.DataRowTemplateStyles.Add(new Xceed.Grid.VisualGridElementStyle());
		this.grdItems.DataRowTemplateStyles.Add(new Xceed.Grid.VisualGridElementStyle());
		((Xceed.Grid.VisualGridElementStyle)this.grdItems.DataRowTemplateStyles[0]).BackColor = mitaVio.ColorFunctions.Grid_DataRow_BackColor0;
		((Xceed.Grid.VisualGridElementStyle)this.grdItems.DataRowTemplateStyles[0]).ForeColor = mitaVio.ColorFunctions.Grid_DataRow_ForeColor0;
		((Xceed.Grid.VisualGridElementStyle)this.grdItems.DataRowTemplateStyles[1]).BackColor = mitaVio.ColorFunctions.Grid_DataRow_BackColor1;
		((Xceed.Grid.VisualGridElementStyle)this.grdItems.DataRowTemplateStyles[1]).ForeColor = mitaVio.ColorFunctions.Grid_DataRow_ForeColor1;

		((Xceed.Grid.VisualGridElementStyle)this.grdItems.DataRowTemplateStyles[0]).Font = new System.Drawing.Font(this.grdItems.Font.FontFamily.Name, this.grdItems.Font.Size, System.Drawing.FontStyle.Regular);
		((Xceed.Grid.VisualGridElementStyle)this.grdItems.DataRowTemplateStyles[1]).Font = new System.Drawing.Font(this.grdItems.Font.FontFamily.Name, this.grdItems.Font.Size, System.Drawing.FontStyle.Regular);

		Xceed.Grid.ColumnManagerRow objFixedRow = new Xceed.Grid.ColumnManagerRow();
		objFixedRow.AllowSort = true;
		objFixedRow.Height = 16;
		objFixedRow.Font = new System.Drawing.Font(this.grdItems.Font.FontFamily.Name, this.grdItems.Font.Size, System.Drawing.FontStyle.Regular);
		objFixedRow.BackColor = mitaVio.ColorFunctions.Grid_HeaderRow_BackColor;
		objFixedRow.ForeColor = mitaVio.ColorFunctions.Grid_HeaderRow_ForeColor;
		this.grdItems.FixedHeaderRows.Add(objFixedRow);

		// Column order fixes the indexes used by Set_Column_Width below and by the venue branch of
		// column_WidthChanged: id first, then the two text columns, three currency columns, the
		// count and the notes.
		this.grdItems.Columns.Add(new Xceed.Grid.Column("progx_program_id", typeof(string)));
		this.grdItems.Columns.Add(new Xceed.Grid.Column("progx_description", typeof(string)));
		this.grdItems.Columns.Add(new Xceed.Grid.Column("progx_formatted", typeof(string)));
		this.grdItems.Columns.Add(new Xceed.Grid.Column("vecx_total_cashin", typeof(double)));
		this.grdItems.Columns.Add(new Xceed.Grid.Column("vecx_total_cashout", typeof(double)));
		this.grdItems.Columns.Add(new Xceed.Grid.Column("vecx_total_winloss", typeof(double)));
		this.grdItems.Columns.Add(new Xceed.Grid.Column("txcx_tran_count", typeof(int)));
		this.grdItems.Columns.Add(new Xceed.Grid.Column("vecn_notes_formatted", typeof(string)));

		((Xceed.Grid.VisualGridElement)((Xceed.Grid.CellRow)this.grdItems.DataRowTemplate).Cells["progx_program_id"]).MouseDown += new System.Windows.Forms.MouseEventHandler(this.grid_MouseDown);
		((Xceed.Grid.VisualGridElement)((Xceed.Grid.CellRow)this.grdItems.DataRowTemplate).Cells["progx_formatted"]).MouseDown += new System.Windows.Forms.MouseEventHandler(this.grid_MouseDown);
		((Xceed.Grid.VisualGridElement)((Xceed.Grid.CellRow)this.grdItems.DataRowTemplate).Cells["progx_description"]).MouseDown += new System.Windows.Forms.MouseEventHandler(this.grid_MouseDown);
		((Xceed.Grid.VisualGridElement)((Xceed.Grid.CellRow)this.grdItems.DataRowTemplate).Cells["vecx_total_cashin"]).MouseDown += new System.Windows.Forms.MouseEventHandler(this.grid_MouseDown);
		((Xceed.Grid.VisualGridElement)((Xceed.Grid.CellRow)this.grdItems.DataRowTemplate).Cells["vecx_total_cashout"]).MouseDown += new System.Windows.Forms.MouseEventHandler(this.grid_MouseDown);
		((Xceed.Grid.VisualGridElement)((Xceed.Grid.CellRow)this.grdItems.DataRowTemplate).Cells["vecx_total_winloss"]).MouseDown += new System.Windows.Forms.MouseEventHandler(this.grid_MouseDown);
		((Xceed.Grid.VisualGridElement)((Xceed.Grid.CellRow)this.grdItems.DataRowTemplate).Cells["txcx_tran_count"]).MouseDown += new System.Windows.Forms.MouseEventHandler(this.grid_MouseDown);
		((Xceed.Grid.VisualGridElement)((Xceed.Grid.CellRow)this.grdItems.DataRowTemplate).Cells["vecn_notes_formatted"]).MouseDown += new System.Windows.Forms.MouseEventHandler(this.grid_MouseDown);
		// Seven width handlers, on every column except the id, match the seven Venue_ColWidth
		// settings.
		this.grdItems.Columns["progx_formatted"].WidthChanged += new System.EventHandler(this.column_WidthChanged);
		this.grdItems.Columns["progx_description"].WidthChanged += new System.EventHandler(this.column_WidthChanged);
		this.grdItems.Columns["vecx_total_cashin"].WidthChanged += new System.EventHandler(this.column_WidthChanged);
		this.grdItems.Columns["vecx_total_cashout"].WidthChanged += new System.EventHandler(this.column_WidthChanged);
		this.grdItems.Columns["vecx_total_winloss"].WidthChanged += new System.EventHandler(this.column_WidthChanged);
		this.grdItems.Columns["txcx_tran_count"].WidthChanged += new System.EventHandler(this.column_WidthChanged);
		this.grdItems.Columns["vecn_notes_formatted"].WidthChanged += new System.EventHandler(this.column_WidthChanged);

		// The id column gets width 30 and false where the others pass true. Its text is what
		// keyFieldName "progx_program_id" reads back.
		mitaVio.GridFunctions.Setup_Grid_TextColumn(this.grdItems, "progx_program_id", string.Empty, string.Empty, string.Empty, 30, Xceed.Grid.HorizontalAlignment.Left, false, 0);
		mitaVio.GridFunctions.Setup_Grid_TextColumn(this.grdItems, "progx_formatted", "Code", string.Empty, string.Empty, 100, Xceed.Grid.HorizontalAlignment.Left, true, 1);
		mitaVio.GridFunctions.Setup_Grid_TextColumn(this.grdItems, "progx_description", "Name", string.Empty, string.Empty, 200, Xceed.Grid.HorizontalAlignment.Left, true, 2);
		mitaVio.GridFunctions.Setup_Grid_CurrencyColumn(this.grdItems, "vecx_total_cashin", "Cash In", string.Empty, string.Empty, 100, true, 3);
		mitaVio.GridFunctions.Setup_Grid_CurrencyColumn(this.grdItems, "vecx_total_cashout", "Cash Out", string.Empty, string.Empty, 100, true, 4);
		mitaVio.GridFunctions.Setup_Grid_CurrencyColumn(this.grdItems, "vecx_total_winloss", "Win Loss", string.Empty, string.Empty, 100, true, 5);
		mitaVio.GridFunctions.Setup_Grid_IntegerColumn(this.grdItems, "txcx_tran_count", "Trans", string.Empty, string.Empty, 100, true, 6);
		mitaVio.GridFunctions.Setup_Grid_TextColumn(this.grdItems, "vecn_notes_formatted", "vecn_notes_formatted", string.Empty, string.Empty, 100, Xceed.Grid.HorizontalAlignment.Left, true, 7);

		// Venue_ColWidth1 goes to Columns[1], through Venue_ColWidth7 on Columns[7], the same
		// pairing column_WidthChanged writes back.
		mitaVio.GridFunctions.Set_Column_Width(this.grdItems.Columns[1], ralbeMex.AppSettings.DataGrid_Config_Venue_ColWidth1);
		mitaVio.GridFunctions.Set_Column_Width(this.grdItems.Columns[2], ralbeMex.AppSettings.DataGrid_Config_Venue_ColWidth2);
		mitaVio.GridFunctions.Set_Column_Width(this.grdItems.Columns[3], ralbeMex.AppSettings.DataGrid_Config_Venue_ColWidth3);
		mitaVio.GridFunctions.Set_Column_Width(this.grdItems.Columns[4], ralbeMex.AppSettings.DataGrid_Config_Venue_ColWidth4);
		mitaVio.GridFunctions.Set_Column_Width(this.grdItems.Columns[5], ralbeMex.AppSettings.DataGrid_Config_Venue_ColWidth5);
		mitaVio.GridFunctions.Set_Column_Width(this.grdItems.Columns[6], ralbeMex.AppSettings.DataGrid_Config_Venue_ColWidth6);
		mitaVio.GridFunctions.Set_Column_Width(this.grdItems.Columns[7], ralbeMex.AppSettings.DataGrid_Config_Venue_ColWidth7);
		this.CreateVenueContextMenu();
		this.isRefreshing = false;

	}
	/// <summary>
	/// Reads every venue through VenueServices.ReadAll, adds one row per venue and a footer
	/// totalling cash in, cash out, win/loss and transaction count. For example, venues with
	/// win/loss 30 and -10 give a footer of 20. Failures are handled as in LoadGames: logged,
	/// cursor reset, rethrown as a new Exception.
	/// </summary>
	private void LoadVenues() {
		Xceed.Grid.DataRow objTranRow = null;
		mitaVio.GridFunctions.ClearGrid(this.grdItems);
		double cx_cashin = 0;
		double cx_cashout = 0;
		double cx_winloss = 0;
		int cx_count = 0;
		garreBex.Venues objVenues = null;
		// The Tag is set only for a positive context id; after a venue delete sets App_VenueCtx to
		// -1, the Tag is left unchanged.
		if (ralbeMex.AppSettings.App_VenueCtx > 0) {
			this.grdItems.Tag = ralbeMex.AppSettings.App_VenueCtx.ToString();
		}

		this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
		try {
			objVenues = cbpApplication.VenueServices.ReadAll();

		}	catch(Exception err) {
			WriteDebug("Error: in btnVenues_Click-ReadAll: " + err.Message);
			this.Cursor = System.Windows.Forms.Cursors.Default;
			throw new Exception("Unable to access the Venues Grid Control : " + err.Message);

		}
		// isRefreshing is raised only after the read, covering the row filling and the row
		// restore.
		this.isRefreshing = true;
		try {
			// This is a preventive measure in case the data called is large
			// the control has the chance to temporarily turn off events
			this.grdItems.BeginInit();
			foreach (garreBex.Venue objVenue in objVenues.Items) {
				objTranRow = this.grdItems.DataRows.AddNew();
				objTranRow.Height = 16;
				cx_cashin = cx_cashin + objVenue.Total_CashIn;
				cx_cashout = cx_cashout + objVenue.Total_CashOut;
				cx_winloss = cx_winloss + objVenue.Total_WinLoss;
				cx_count = cx_count + objVenue.Total_Trans;
				// The venue id is written as text into the key column that OpenItem and DeleteItem
				// parse back to an integer.
				objTranRow.Cells["progx_program_id"].Value = objVenue.Id.ToString();
				objTranRow.Cells["progx_formatted"].Value = objVenue.Code;
				objTranRow.Cells["progx_description"].Value = objVenue.Name;
				mitaVio.GridFunctions.FormatCellInteger(objTranRow.Cells["txcx_tran_count"], objVenue.Total_Trans);
				mitaVio.GridFunctions.FormatCellCurrency(objTranRow.Cells["vecx_total_cashin"], objVenue.Total_CashIn);
				mitaVio.GridFunctions.FormatCellCurrency(objTranRow.Cells["vecx_total_cashout"], objVenue.Total_CashOut);
				mitaVio.GridFunctions.FormatCellCurrency(objTranRow.Cells["vecx_total_winloss"], objVenue.Total_WinLoss);
				// Notes go through GetStringFromRTF before they are stored in the cell.
				objTranRow.Cells["vecn_notes_formatted"].Value = mitaVio.StringFunctions.GetStringFromRTF(objVenue.Notes);
				objTranRow.EndEdit();

			}
			// The totals row holds only the four sums and goes into FixedFooterRows after the
			// loop, using the same colour and height as the other lists.
			objTranRow = this.grdItems.DataRows.AddNew();
			objTranRow.BackColor = mitaVio.ColorFunctions.Grid_Total_BackColour;
			objTranRow.Height = 16;
			mitaVio.GridFunctions.FormatCellInteger(objTranRow.Cells["txcx_tran_count"], cx_count);
			mitaVio.GridFunctions.FormatCellCurrency(objTranRow.Cells["vecx_total_cashin"], cx_cashin);
			mitaVio.GridFunctions.FormatCellCurrency(objTranRow.Cells["vecx_total_cashout"], cx_cashout);
			mitaVio.GridFunctions.FormatCellCurrency(objTranRow.Cells["vecx_total_winloss"], cx_winloss);
			this.grdItems.FixedFooterRows.Add(objTranRow);
			this.grdItems.EndInit();
			// Runs after EndInit so all venue rows exist when the current row is restored by the
			// "progx_program_id" column.
			mitaVio.GridFunctions.ContextCurrentRowRestore(this.grdItems, this.keyFieldName);

		} catch (Exception err) {
			WriteDebug("Error: in btnVenues_Click-DisplayData: " + err.Message);
			this.isRefreshing = false;
			this.Cursor = System.Windows.Forms.Cursors.Default;
			throw new Exception("Unable to access the Venues Grid Control : " + err.Message);

		}

		this.isRefreshing = false;
		this.Cursor = System.Windows.Forms.Cursors.Default;

	}
	private void CreateVenueContextMenu() {
		System.Windows.Forms.ContextMenuStrip objMenu = new System.Windows.Forms.ContextMenuStrip();
		objMenu.Items.Add("Add", null, new System.EventHandler(this.mnuAdd_Click));
		objMenu.Items.Add("-");
		objMenu.Items.Add("Open", null, new System.EventHandler(this.mnuOpen_Click));
		objMenu.Items.Add("-");
		objMenu.Items.Add("Delete", null, new System.EventHandler(this.mnuDelete_Click));
		this.grdItems.ContextMenuStrip = objMenu;

	}
	/// <summary>
	/// Uses the same rules as UpdateGameContextMenu: Add is always enabled, Open and Delete only
	/// for a positive key, and nothing changes when there are no rows or no selection.
	/// </summary>
	private void UpdateVenueContextMenu() {
		bool modeOk = false;
		if (this.grdItems.ContextMenuStrip == null) {
			return;
		}
		if (this.grdItems.DataRows.Count > 0 && this.grdItems.SelectedRows.Count > 0) {
			string keyField = mitaVio.GridFunctions.GetCurrentCellString(grdItems, this.keyFieldName);
			if (mitaVio.StringFunctions.GetInteger(keyField) > 0) {
				modeOk = true;
			}
			this.grdItems.ContextMenuStrip.Items[0].Enabled = true;
			this.grdItems.ContextMenuStrip.Items[2].Enabled = modeOk;
			this.grdItems.ContextMenuStrip.Items[4].Enabled = modeOk;

		}
	}
	/// <summary>
	/// Rebuilds the grid for the expense list with six columns: id, two text columns, the
	/// transaction count, one outlay currency column and notes. Columns[1] to [5] receive
	/// Expense_ColWidth1 to 5, and isRefreshing guards the width calls from being saved.
	/// </summary>
	private void SetupExpenseGrid() {
		this.isRefreshing = true;

		this.grdItems.Clear();
		this.grdItems.Visible = true;
		this.grdItems.AllowDrop = false;
		this.grdItems.ReadOnly = true;
		this.grdItems.SelectionMode = System.Windows.Forms.SelectionMode.One;
		this.grdItems.CanSelect = true;
		this.grdItems.Font = new System.Drawing.Font(ralbeMex.AppSettings.App_Grid_FontName, ralbeMex.AppSettings.App_Grid_FontSize, System.Drawing.FontStyle.Regular);
		this.grdItems.RowSelectorPane.Width = 0;
		this.grdItems.RowSelectorPane.Visible = false;
		this.grdItems.BackColor = mitaVio.ColorFunctions.Grid_BackGround_Color;
		this.grdItems.SelectionForeColor = mitaVio.ColorFunctions.Grid_Selection_ForeColor;
		this.grdItems.SelectionBackColor = mitaVio.ColorFunctions.Grid_Selection_BackColor;
		this.grdItems.GridLineColor = mitaVio.ColorFunctions.Grid_Line_Color;
		this.grdItems.ScrollBars = Xceed.Grid.GridScrollBars.None;
		this.grdItems.MouseDown += new System.Windows.Forms.MouseEventHandler(this.grid_MouseDown);
		this.grdItems.KeyDown += new System.Windows.Forms.KeyEventHandler(this.grid_KeyDown);
		this.grdItems.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.grid_KeyPress);

		Xceed.Grid.DataRow objTemplateRow = new Xceed.Grid.DataRow();
		objTemplateRow.ReadOnly = false;
		objTemplateRow.CanBeSelected = true;
		objTemplateRow.AllowCellNavigation = false;
		this.grdItems.DataRowTemplate = objTemplateRow;

		this.grdItems.DataRowTemplateStyles.Add(new Xceed.Grid.VisualGridElementStyle());
		this.grdItems.DataRowTemplateStyles.Add(new Xceed.Grid.VisualGridElementStyle());
		((Xceed.Grid.VisualGridElementStyle)this.grdItems.DataRowTemplateStyles[0]).BackColor = mitaVio.ColorFunctions.Grid_DataRow_BackColor0;
		((Xceed.Grid.VisualGridElementStyle)this.grdItems.DataRowTemplateStyles[0]).ForeColor = mitaVio.ColorFunctions.Grid_DataRow_ForeColor0;
		((Xceed.Grid.VisualGridElementStyle)this.grdItems.DataRowTemplateStyles[1]).BackColor = mitaVio.ColorFunctions.Grid_DataRow_BackColor1;
		((Xceed.Grid.VisualGridElementStyle)this.grdItems.DataRowTemplateStyles[1]).ForeColor = mitaVio.ColorFunctions.Grid_DataRow_ForeColor1;
		((Xceed.Grid.VisualGridElementStyle)this.grdItems.DataRowTemplateStyles[0]).Font = new System.Drawing.Font(this.grdItems.Font.FontFamily.Name, this.grdItems.Font.Size, System.Drawing.FontStyle.Regular);
		((Xceed.Grid.VisualGridElementStyle)this.grdItems.DataRowTemplateStyles[1]).Font = new System.Drawing.Font(this.grdItems.Font.FontFamily.Name, this.grdItems.Font.Size, System.Drawing.FontStyle.Regular);

		Xceed.Grid.ColumnManagerRow objFixedRow = new Xceed.Grid.ColumnManagerRow();
		objFixedRow.AllowSort = true;
		objFixedRow.Height = 16;
		objFixedRow.Font = new System.Drawing.Font(this.grdItems.Font.FontFamily.Name, this.grdItems.Font.Size, System.Drawing.FontStyle.Regular);
		objFixedRow.BackColor = mitaVio.ColorFunctions.Grid_HeaderRow_BackColor;
		objFixedRow.ForeColor = mitaVio.ColorFunctions.Grid_HeaderRow_ForeColor;
		this.grdItems.FixedHeaderRows.Add(objFixedRow);

		// Order of addition sets the indexes that Set_Column_Width and the expense branch of
		// column_WidthChanged use.
		this.grdItems.Columns.Add(new Xceed.Grid.Column("expcx_expense_id", typeof(string)));
		this.grdItems.Columns.Add(new Xceed.Grid.Column("expcx_ename", typeof(string)));
		this.grdItems.Columns.Add(new Xceed.Grid.Column("expcx_ecode", typeof(string)));
		this.grdItems.Columns.Add(new Xceed.Grid.Column("expcx_cashout", typeof(double)));
		this.grdItems.Columns.Add(new Xceed.Grid.Column("txcx_tran_count", typeof(int)));
		this.grdItems.Columns.Add(new Xceed.Grid.Column("vecn_notes_formatted", typeof(string)));

		((Xceed.Grid.VisualGridElement)((Xceed.Grid.CellRow)this.grdItems.DataRowTemplate).Cells["expcx_expense_id"]).MouseDown += new System.Windows.Forms.MouseEventHandler(this.grid_MouseDown);
		((Xceed.Grid.VisualGridElement)((Xceed.Grid.CellRow)this.grdItems.DataRowTemplate).Cells["expcx_ecode"]).MouseDown += new System.Windows.Forms.MouseEventHandler(this.grid_MouseDown);
		((Xceed.Grid.VisualGridElement)((Xceed.Grid.CellRow)this.grdItems.DataRowTemplate).Cells["expcx_ename"]).MouseDown += new System.Windows.Forms.MouseEventHandler(this.grid_MouseDown);
		((Xceed.Grid.VisualGridElement)((Xceed.Grid.CellRow)this.grdItems.DataRowTemplate).Cells["txcx_tran_count"]).MouseDown += new System.Windows.Forms.MouseEventHandler(this.grid_MouseDown);
		((Xceed.Grid.VisualGridElement)((Xceed.Grid.CellRow)this.grdItems.DataRowTemplate).Cells["expcx_cashout"]).MouseDown += new System.Windows.Forms.MouseEventHandler(this.grid_MouseDown);
		((Xceed.Grid.VisualGridElement)((Xceed.Grid.CellRow)this.grdItems.DataRowTemplate).Cells["vecn_notes_formatted"]).MouseDown += new System.Windows.Forms.MouseEventHandler(this.grid_MouseDown);
		// Five width handlers, for every column except the id, line up with the five
		// Expense_ColWidth settings.
		this.grdItems.Columns["expcx_ecode"].WidthChanged += new System.EventHandler(this.column_WidthChanged);
		this.grdItems.Columns["expcx_ename"].WidthChanged += new System.EventHandler(this.column_WidthChanged);
		this.grdItems.Columns["txcx_tran_count"].WidthChanged += new System.EventHandler(this.column_WidthChanged);
		this.grdItems.Columns["expcx_cashout"].WidthChanged += new System.EventHandler(this.column_WidthChanged);
		this.grdItems.Columns["vecn_notes_formatted"].WidthChanged += new System.EventHandler(this.column_WidthChanged);

		// The key column "expcx_expense_id" gets width 30 and the false flag, like the id columns
		// of the other lists.
		mitaVio.GridFunctions.Setup_Grid_TextColumn(this.grdItems, "expcx_expense_id", string.Empty, string.Empty, string.Empty, 30, Xceed.Grid.HorizontalAlignment.Left, false, 0);
		mitaVio.GridFunctions.Setup_Grid_TextColumn(this.grdItems, "expcx_ecode", "Code", string.Empty, string.Empty, 100, Xceed.Grid.HorizontalAlignment.Left, true, 1);
		mitaVio.GridFunctions.Setup_Grid_TextColumn(this.grdItems, "expcx_ename", "Name", string.Empty, string.Empty, 200, Xceed.Grid.HorizontalAlignment.Left, true, 2);
		mitaVio.GridFunctions.Setup_Grid_IntegerColumn(this.grdItems, "txcx_tran_count", "Trans", string.Empty, string.Empty, 100, true, 3);
		mitaVio.GridFunctions.Setup_Grid_CurrencyColumn(this.grdItems, "expcx_cashout", "Outlay", string.Empty, string.Empty, 100, true, 4);
		mitaVio.GridFunctions.Setup_Grid_TextColumn(this.grdItems, "vecn_notes_formatted", "vecn_notes_formatted", string.Empty, string.Empty, 100, Xceed.Grid.HorizontalAlignment.Left, true, 5);

		// Expense_ColWidth1 goes to Columns[1], through Expense_ColWidth5 on Columns[5];
		// column_WidthChanged stores them with the same pairing.
		mitaVio.GridFunctions.Set_Column_Width(this.grdItems.Columns[1], ralbeMex.AppSettings.DataGrid_Config_Expense_ColWidth1);
		mitaVio.GridFunctions.Set_Column_Width(this.grdItems.Columns[2], ralbeMex.AppSettings.DataGrid_Config_Expense_ColWidth2);
		mitaVio.GridFunctions.Set_Column_Width(this.grdItems.Columns[3], ralbeMex.AppSettings.DataGrid_Config_Expense_ColWidth3);
		mitaVio.GridFunctions.Set_Column_Width(this.grdItems.Columns[4], ralbeMex.AppSettings.DataGrid_Config_Expense_ColWidth4);
		mitaVio.GridFunctions.Set_Column_Width(this.grdItems.Columns[5], ralbeMex.AppSettings.DataGrid_Config_Expense_ColWidth5);
		this.CreateExpenseContextMenu();
		this.isRefreshing = false;

	}
	/// <summary>
	/// Reads every expense through ExpenseServices.ReadAll and adds one row each. The footer totals
	/// only two values: the outlay from Total_Expense and the transaction count. For example,
	/// expenses of 25.5 and 10 with 1 and 4 transactions give a footer of 35.5 and 5. Errors are
	/// logged, the cursor is reset, and a new Exception is thrown.
	/// </summary>
	private void LoadExpenses() {
		Xceed.Grid.DataRow objTranRow = null;
		mitaVio.GridFunctions.ClearGrid(this.grdItems);
		double cx_cashout = 0;
		int cx_count = 0;
		garreBex.Expenses objExpenses = null;
		// The Tag is written only when App_ExpenseCtx is above zero, which DeleteItem prevents by
		// setting it to -1.
		if (ralbeMex.AppSettings.App_ExpenseCtx > 0) {
			this.grdItems.Tag = ralbeMex.AppSettings.App_ExpenseCtx.ToString();
		}

		this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
		try {
			objExpenses = cbpApplication.ExpenseServices.ReadAll();

		}	catch(Exception err) {
			WriteDebug("Error: in btnExpense_Click-ReadAll: " + err.Message);
			this.Cursor = System.Windows.Forms.Cursors.Default;
			throw new Exception("Unable to access the Venues Grid Control : " + err.Message);

		}
		// isRefreshing is set after the read succeeds, so the read failure path only restores the
		// cursor.
		this.isRefreshing = true;
		try {
			// This is a preventive measure in case the data called is large
			// the control has the chance to temporarily turn off events
			this.grdItems.BeginInit();
			foreach (garreBex.Expense objExpense in objExpenses.Items) {
				objTranRow = this.grdItems.DataRows.AddNew();
				objTranRow.Height = 16;
				// Total_Expense feeds the "Outlay" column; there are no cash-in or win/loss totals
				// for expenses.
				cx_cashout = cx_cashout + objExpense.Total_Expense;
				cx_count = cx_count + objExpense.Total_Trans;
				objTranRow.Cells["expcx_expense_id"].Value = objExpense.Id.ToString();
				objTranRow.Cells["expcx_ecode"].Value = objExpense.Code;
				objTranRow.Cells["expcx_ename"].Value = objExpense.Name;
				mitaVio.GridFunctions.FormatCellInteger(objTranRow.Cells["txcx_tran_count"], objExpense.Total_Trans);
				mitaVio.GridFunctions.FormatCellCurrency(objTranRow.Cells["expcx_cashout"], objExpense.Total_Expense);
				objTranRow.Cells["vecn_notes_formatted"].Value = mitaVio.StringFunctions.GetStringFromRTF(objExpense.Notes);
				objTranRow.EndEdit();

			}
			// The footer fills only the count and outlay cells before it is added to
			// FixedFooterRows.
			objTranRow = this.grdItems.DataRows.AddNew();
			objTranRow.BackColor = mitaVio.ColorFunctions.Grid_Total_BackColour;
			objTranRow.Height = 16;
			mitaVio.GridFunctions.FormatCellInteger(objTranRow.Cells["txcx_tran_count"], cx_count);
			mitaVio.GridFunctions.FormatCellCurrency(objTranRow.Cells["expcx_cashout"], cx_cashout);
			this.grdItems.FixedFooterRows.Add(objTranRow);
			this.grdItems.EndInit();
			mitaVio.GridFunctions.ContextCurrentRowRestore(this.grdItems, this.keyFieldName);

		} catch (Exception err) {
			WriteDebug("Error: in btnExpense_Click-DisplayData : " + err.Message);
			this.isRefreshing = false;
			this.Cursor = System.Windows.Forms.Cursors.Default;
			throw new Exception("Unable to access the Venues Grid Control : " + err.Message);

		}

		this.isRefreshing = false;
		this.Cursor = System.Windows.Forms.Cursors.Default;

	}
	/// <summary>
	/// Same layout as the other menus: Add at 0, Open at 2, Delete at 4, with "-" entries between
	/// them.
	/// </summary>
	private void CreateExpenseContextMenu() {
		System.Windows.Forms.ContextMenuStrip objMenu = new System.Windows.Forms.ContextMenuStrip();
		objMenu.Items.Add("Add", null, new System.EventHandler(this.mnuAdd_Click));
		objMenu.Items.Add("-");
		objMenu.Items.Add("Open", null, new System.EventHandler(this.mnuOpen_Click));
		objMenu.Items.Add("-");
		objMenu.Items.Add("Delete", null, new System.EventHandler(this.mnuDelete_Click));
		this.grdItems.ContextMenuStrip = objMenu;

	}
	/// <summary>
	/// Add is always enabled; Open and Delete are enabled only when the current row's key converts
	/// to a positive integer. With no rows or no selection the items are left as they were.
	/// </summary>
	private void UpdateExpenseContextMenu() {
		bool modeOk = false;
		if (this.grdItems.ContextMenuStrip == null) {
			return;
		}
		if (this.grdItems.DataRows.Count > 0 && this.grdItems.SelectedRows.Count > 0) {
			string keyField = mitaVio.GridFunctions.GetCurrentCellString(grdItems, this.keyFieldName);
			if (mitaVio.StringFunctions.GetInteger(keyField) > 0) {
				modeOk = true;
			}
			this.grdItems.ContextMenuStrip.Items[0].Enabled = true;
			this.grdItems.ContextMenuStrip.Items[2].Enabled = modeOk;
			this.grdItems.ContextMenuStrip.Items[4].Enabled = modeOk;

		}
	}
	/// <summary>
	/// Grows the grid and moves the three buttons by however far the form exceeds a base size of
	/// 560 by 402. Sizes at or below the base give zero extra, so the controls never go below their
	/// base layout. For example, a 700 by 500 form gives 140 and 98 extra: the buttons move to 661
	/// and the grid becomes 658 by 426. A 500 wide form keeps the grid 518 wide.
	/// </summary>
	private void ResizeControls() {
		int nExtraWidth=0;
		int nExtraHeight=0;
		// Add extra width or height accordingly if the form is out of bounds default size stated in app settings
		if(!this.isInitialising) {
			if (this.Width>560) {
				nExtraWidth=this.Width-560;
			}
			if (this.Height>402) {
				nExtraHeight=this.Height-402;
			}
			this.btnNew.Left=521+nExtraWidth;
			this.btnDetails.Left=521+nExtraWidth;
			this.btnDelete.Left=521+nExtraWidth;

			this.grdItems.Width=518+nExtraWidth;
			this.grdItems.Height=328+nExtraHeight;
			// The tab strip is made as wide as the whole form rather than receiving the extra
			// width.
			this.ctlOutlookTab1.Width=this.Width;
		}

	}
	/// <summary>
	/// Appends the message through FileFunctions.WriteText to the configured debug file only when
	/// Application_DebugMode is true; otherwise the message is dropped.
	/// </summary>
	private void WriteDebug(string msg) {
		if (ralbeMex.AppSettings.Application_DebugMode == true) {
			mitaVio.FileFunctions.WriteText(ralbeMex.AppSettings.Application_DebugFileName, msg);
		}

	}
	private void RegisterFormEvents() {
		// register keyboard shortcuts (for navigation)
		this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ConfigurationForm_KeyDown);
		// This handler is added after the designer's FormClosing handler, so on close
		// ConfigurationForm_FormClosing runs first and ConfigurationForm_SaveWindowState second.
		// Both store height and width, and the second also stores the window state.
		FormClosing += new FormClosingEventHandler(this.ConfigurationForm_SaveWindowState);

		// KeyPreview lets ConfigurationForm_KeyDown see F1 and Escape before the focused grid
		// handles the key.
		KeyPreview = true;
		StartPosition = FormStartPosition.CenterParent;

	}
	/// <summary>
	/// Reloads rows for the current list without rebuilding columns, so the column layout and
	/// context menu stay as they are. A type that matches none of the three lists does nothing.
	/// </summary>
	private void RefreshData() {
		if (this.configurationType == garreBex.ConfigurationType.Game) {
			this.LoadGames();
			return;
		}
		if (this.configurationType == garreBex.ConfigurationType.Expense) {
			this.LoadExpenses();
			return;
		}
		if (this.configurationType == garreBex.ConfigurationType.Venue) {
			this.LoadVenues();
			return;
		}

	}
	/// <summary>
	/// Opens the form for one list. Step order matters. The saved size is applied while
	/// isInitialising blocks resize and width saving. Form events are registered once. Then the
	/// branch for the chosen list sets keyFieldName before its Setup and Load run, because the row
	/// restore inside Load reads it. Only after the flag is cleared does ResizeControls lay out the
	/// controls, and ShowDialog keeps the call blocked until the form closes.
	/// </summary>
	public void ShowConfiguration(garreBex.ConfigurationType Value) {
		this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
		this.isInitialising = true;

		// To override the default max height and width of a form it is necessary to
		// first check the default (max) height and widths and then increase using the
		// window state and height/width parameters saved in application settings
		// Set the height and width to the default values found in the app settings
		switch(ralbeMex.AppSettings.Form_Config_WindowState) {
			// The saved window state is compared as text. "Normal" and any other text, such as
			// "Minimized", restore the saved height and width in Normal state. "Maximized"
			// maximises the form and leaves the stored size untouched.
			case "Normal":
				this.WindowState = FormWindowState.Normal;
				Height = ralbeMex.AppSettings.Form_Config_Height;
				Width = ralbeMex.AppSettings.Form_Config_Width;
				break;

			case "Maximized":
				this.WindowState = FormWindowState.Maximized;
				break;

			default:
				this.WindowState = FormWindowState.Normal;
				Height = ralbeMex.AppSettings.Form_Config_Height;
				Width = ralbeMex.AppSettings.Form_Config_Width;
				break;

		}
		this.RegisterFormEvents();
		// The argument replaces any value set earlier through SetConfigurationType.
		this.configurationType = Value;
		if (this.configurationType ==garreBex.ConfigurationType.Expense) {

			this.ctlOutlookTab1.Form_AddButton("Expns",true);
			// The key column name must match the id column that SetupExpenseGrid creates, or the
			// key lookups would read a column that does not exist.
			this.keyFieldName = "expcx_expense_id";
			this.Text = "Expense Management";
			this.SetStatus("Expense Management");
			this.toolTip1.SetToolTip(this.btnNew, "[Ctrl-N] or click to add a new Expense.");
			this.toolTip1.SetToolTip(this.btnDelete, "[Del] or click to delete highlighted Expense.");
			this.toolTip1.SetToolTip(this.btnDetails, "[Ctrl-O] or double-click to edit the highlighted Expense.");
			this.SetupExpenseGrid();
			this.LoadExpenses();
		}

		if (this.configurationType ==garreBex.ConfigurationType.Venue) {
			this.ctlOutlookTab1.Form_AddButton("Venues",true);
			// "progx_program_id" is the first column SetupVenueGrid adds and the one LoadVenues
			// fills with venue ids.
			this.keyFieldName = "progx_program_id";
			this.Text = "Venue Management";
			this.SetStatus("Venue Management");
			this.toolTip1.SetToolTip(this.btnNew, "[Ctrl-N] or click to add a new Venue.");
			this.toolTip1.SetToolTip(this.btnDelete, "[Del] or click to delete highlighted Venue.");
			this.toolTip1.SetToolTip(this.btnDetails, "[Ctrl-O] or double-click to edit the highlighted Venue.");
			this.SetupVenueGrid();
			this.LoadVenues();
		}
		if (this.configurationType ==garreBex.ConfigurationType.Game) {

			this.ctlOutlookTab1.Form_AddButton("Games",true);
			// "icecx_venue_id" is the first column SetupGameGrid adds, and LoadGames writes each
			// game's id into it.
			this.keyFieldName = "icecx_venue_id";
			this.Text = "Game Management";
			this.SetStatus("Game Management");
			// The game tooltips mention no shortcuts, although grid_KeyDown handles Ctrl+N, Delete
			// and Ctrl+O for every list.
			this.toolTip1.SetToolTip(this.btnNew, "Click on this button to create a new entry.");
			this.toolTip1.SetToolTip(this.btnDetails, "Click on this button to open the selected entry.");
			this.toolTip1.SetToolTip(this.btnDelete, "Click on this button to delete the selected entry.");
			this.SetupGameGrid();
			this.LoadGames();
		}

		// Cleared before ResizeControls, which would otherwise return without moving anything.
		this.isInitialising = false;

		this.ResizeControls();
			
		// Centre the Screen
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
		this.Cursor = System.Windows.Forms.Cursors.Default;
		// Runs modally, so this call returns only after the form has closed and its closing
		// handlers have saved the window settings.
		ShowDialog();

	}
	/// <summary>
	/// All three menu handlers lead to the same methods as the buttons and the keyboard shortcuts.
	/// </summary>
	private void mnuAdd_Click(object sender, System.EventArgs e) {
		this.AddItem();

	}
	private void mnuDelete_Click(object sender, System.EventArgs e) {
		this.DeleteItem();

	}
	private void mnuOpen_Click(object sender, System.EventArgs e) {
		this.OpenItem();

	}
	/// <summary>
	/// The three checks are independent. Ctrl+N adds an item, Ctrl+O opens the current item, and
	/// Delete deletes it whether or not Ctrl is held.
	/// </summary>
	private void grid_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e) {
		if (e.KeyCode == Keys.N && e.Control) {
			this.AddItem();

		}
		if (e.KeyCode == Keys.Delete) {
			this.DeleteItem();

		}
		if (e.KeyCode == Keys.O && e.Control) {
			this.OpenItem();

		}

	}
	private void grid_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs  e) {
		// Character 13 is the carriage return produced by the Enter key, which opens the current
		// item.
		if (e.KeyChar == 13) {
			this.OpenItem();

		}
	}
	/// <summary>
	/// A single right-button press refreshes the menu for the current list, so Open and Delete
	/// reflect the row under the selection. A left press with two or more clicks opens the current
	/// item; any other button or click count does nothing.
	/// </summary>
	private void grid_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e) {
		if (e.Button == System.Windows.Forms.MouseButtons.Right && e.Clicks == 1) {
			if (this.configurationType == garreBex.ConfigurationType.Expense) {
				this.UpdateExpenseContextMenu();
				return;
			}
			if (this.configurationType == garreBex.ConfigurationType.Venue) {
 				this.UpdateVenueContextMenu();
				return;
			}
			if (this.configurationType == garreBex.ConfigurationType.Game) {
				this.UpdateGameContextMenu();
				return;
			}
		} else {
			if (e.Button == System.Windows.Forms.MouseButtons.Left && e.Clicks >= 2) {
				this.OpenItem();
			}
		}
	}
	/// <summary>
	/// Stores the widths of all resizable columns for the current list, not just the one that
	/// changed. It does nothing while the form is being built or rows are being loaded. Widths go
	/// into the AppSettings values read by the matching Setup method. For example, dragging the
	/// "Name" column in the venue list writes all seven venue widths.
	/// </summary>
	private void column_WidthChanged(object sender, System.EventArgs e) {
		// Save the new column width if not initial form setup or during data refresh
		if (!this.isInitialising && !this.isRefreshing) {
			if (this.configurationType == garreBex.ConfigurationType.Venue) {
				ralbeMex.AppSettings.DataGrid_Config_Venue_ColWidth1 = this.grdItems.Columns[1].Width;
				ralbeMex.AppSettings.DataGrid_Config_Venue_ColWidth2 = this.grdItems.Columns[2].Width;
				ralbeMex.AppSettings.DataGrid_Config_Venue_ColWidth3 = this.grdItems.Columns[3].Width;
				ralbeMex.AppSettings.DataGrid_Config_Venue_ColWidth4 = this.grdItems.Columns[4].Width;
				ralbeMex.AppSettings.DataGrid_Config_Venue_ColWidth5 = this.grdItems.Columns[5].Width;
				ralbeMex.AppSettings.DataGrid_Config_Venue_ColWidth6 = this.grdItems.Columns[6].Width;
				ralbeMex.AppSettings.DataGrid_Config_Venue_ColWidth7 = this.grdItems.Columns[7].Width;
			}
			if (this.configurationType == garreBex.ConfigurationType.Expense) {
				ralbeMex.AppSettings.DataGrid_Config_Expense_ColWidth1 = this.grdItems.Columns[1].Width;
				ralbeMex.AppSettings.DataGrid_Config_Expense_ColWidth2 = this.grdItems.Columns[2].Width;
				ralbeMex.AppSettings.DataGrid_Config_Expense_ColWidth3 = this.grdItems.Columns[3].Width;
				ralbeMex.AppSettings.DataGrid_Config_Expense_ColWidth4 = this.grdItems.Columns[4].Width;
				ralbeMex.AppSettings.DataGrid_Config_Expense_ColWidth5 = this.grdItems.Columns[5].Width;
			}
			if (this.configurationType == garreBex.ConfigurationType.Game) {
				// The picture column is set back to the icon width before the game widths are
				// stored. It has no width handler, so this assignment does not call back into this
				// method.
				this.grdItems.Columns[1].Width = ralbeMex.AppSettings.CONST_GRID_ICON_WIDTH;
				ralbeMex.AppSettings.DataGrid_Config_Game_ColWidth1 = this.grdItems.Columns[2].Width;
				ralbeMex.AppSettings.DataGrid_Config_Game_ColWidth2 = this.grdItems.Columns[3].Width;
				ralbeMex.AppSettings.DataGrid_Config_Game_ColWidth3 = this.grdItems.Columns[4].Width;
				ralbeMex.AppSettings.DataGrid_Config_Game_ColWidth4 = this.grdItems.Columns[5].Width;
				ralbeMex.AppSettings.DataGrid_Config_Game_ColWidth5 = this.grdItems.Columns[6].Width;
				ralbeMex.AppSettings.DataGrid_Config_Game_ColWidth6 = this.grdItems.Columns[7].Width;
				ralbeMex.AppSettings.DataGrid_Config_Game_ColWidth7 = this.grdItems.Columns[8].Width;
				ralbeMex.AppSettings.DataGrid_Config_Game_ColWidth8 = this.grdItems.Columns[9].Width;
			}
		}
	}
	/// <summary>
	/// Opens the editor for the current list with id 0, then reads back a boolean and a message.
	/// For the game list it calls cq with 0 and reads cq() and bau() into the same two variables.
	/// The message goes to the status bar, and the grid reloads when the boolean is false. Any
	/// exception is shown, logged and ends the method before the status is set or the grid reloads.
	/// </summary>
	private void AddItem() {
		bool success = false;
		string returnMsg=string.Empty;

		try  {
			if (this.configurationType == garreBex.ConfigurationType.Expense) {
				ExpenseForm frmExpensesItemForm = new ExpenseForm();
				frmExpensesItemForm.LoadExpense(0);
				// success holds the value returned by IsCancelled, and RefreshData below runs only
				// when it is false.
				success = frmExpensesItemForm.IsCancelled();
				returnMsg = frmExpensesItemForm.GetResultMessage();
				frmExpensesItemForm = null;
			}
			if (this.configurationType == garreBex.ConfigurationType.Game) {
				GameEditForm frmGamesItemForm = new GameEditForm();
				frmGamesItemForm.cq(0);
				success = frmGamesItemForm.cq();
				returnMsg = frmGamesItemForm.bau();
				frmGamesItemForm = null;
			}
			if (this.configurationType == garreBex.ConfigurationType.Venue) {
				VenueEditForm frmVenuesItemForm = new VenueEditForm();
				frmVenuesItemForm.LoadVenue(0);
				success = frmVenuesItemForm.IsCancelled();
				returnMsg = frmVenuesItemForm.GetStatusMessage();
				frmVenuesItemForm = null;
			}

		} catch(Exception err) {
			MessageBox.Show("Unable to create a new item\r\nMessage: [" + err.Message + "]");
			this.WriteDebug("Error: in frmConfiguration.AddItem-frmExpensesItem: " + err.Message);
			return;
		}
		// An empty message clears the status bar text.
		this.SetStatus(returnMsg);
		if (success == false) {
			this.RefreshData();
		}

	}
	/// <summary>
	/// Reads the current row's key cell as an integer. A value above zero opens that item's editor;
	/// for example, a key of "7" in the expense list calls LoadExpense(7). The status text and the
	/// refresh decision then follow the same rules as AddItem. A key of zero or less only writes a
	/// "No ... Selected" message for the current list.
	/// </summary>
	private void OpenItem() {
		bool success=false;
		string returnMsg = string.Empty;
		int itemId = mitaVio.GridFunctions.GetCurrentCellInteger(grdItems, this.keyFieldName);
		if (itemId > 0) {
			try {
				if (this.configurationType == garreBex.ConfigurationType.Expense) {
					ExpenseForm frmExpensesItemForm = new ExpenseForm();
					frmExpensesItemForm.LoadExpense(itemId);
					success = frmExpensesItemForm.IsCancelled();
					returnMsg = frmExpensesItemForm.GetResultMessage();
					frmExpensesItemForm = null;
				}
				if (this.configurationType == garreBex.ConfigurationType.Game) {
					GameEditForm frmGamesItemForm = new GameEditForm();
					frmGamesItemForm.cq(itemId);
					success = frmGamesItemForm.cq();
					returnMsg = frmGamesItemForm.bau();
					frmGamesItemForm = null;
				}
				if (this.configurationType == garreBex.ConfigurationType.Venue) {
					VenueEditForm frmVenuesItemForm = new VenueEditForm();
					frmVenuesItemForm.LoadVenue(itemId);
					success = frmVenuesItemForm.IsCancelled();
					returnMsg = frmVenuesItemForm.GetStatusMessage();
					frmVenuesItemForm = null;
				}
			} catch(Exception err) {
				// Failures here use DialogFunctions.ShowWarningForm, not the MessageBox that
				// AddItem uses, and skip both the status update and the reload.
				mitaVio.DialogFunctions.ShowWarningForm(this, "Unable to edit selected item\r\nMessage: [" + err.Message + "]", "Form Error");
				this.WriteDebug("Error: in btnDetails_Click: " + err.Message);
				return;
			}
			this.SetStatus(returnMsg);
			if (success == false) {
				this.RefreshData();
			}

		} else {
			if (this.configurationType == garreBex.ConfigurationType.Expense) {
				this.SetStatus("No Expense Item Selected");
			}
			if (this.configurationType == garreBex.ConfigurationType.Venue) {
				this.SetStatus("No Venue Selected");
			}
			if (this.configurationType == garreBex.ConfigurationType.Game) {
				this.SetStatus("No Game Selected");
			}
		}

	}
	/// <summary>
	/// Re-reads the selected record by its id and deletes it only after several checks. The record
	/// must not be flagged active, a game must also not be read-only, and the user must answer Yes.
	/// After a delete the list's context id is set to -1 and the grid reloads. Every early return
	/// still passes through the finally block, which restores the cursor.
	/// </summary>
	private void DeleteItem() {
		string returnMsg = string.Empty;
		int itemId = mitaVio.GridFunctions.GetCurrentCellInteger(grdItems, this.keyFieldName);
		if (itemId > 0) {
			try {
				if (this.configurationType == garreBex.ConfigurationType.Expense) {
					garreBex.Expense objExpense = cbpApplication.ExpenseServices.Read(itemId);
					// An active expense is never deleted; the warning is shown and the method
					// returns before the confirmation prompt.
					if (objExpense.ActiveFlag) {
						mitaVio.DialogFunctions.ShowWarningMsg(this, "This Expense has been marked as active. Unable to delete.");
						return;
					}
					// Only Yes continues; No and Cancel both return without deleting.
					if (mitaVio.DialogFunctions.ShowYesNoCancelMsg(this, "Are you sure you want to delete " + objExpense.Name + "?") != DialogResult.Yes) {
						return;
					}
					this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
					cbpApplication.ExpenseServices.Delete(objExpense);
					// -1 makes the next LoadExpenses skip its positive-id check, so the grid Tag
					// is not set to the deleted item's context.
					ralbeMex.AppSettings.App_ExpenseCtx = -1;
					returnMsg = "Expense: [" + objExpense.Name + "] deleted!";
				}
				if (this.configurationType == garreBex.ConfigurationType.Game) {
					garreBex.Game objGame = cbpApplication.GameServices.Read(itemId);
					if (objGame.ActiveFlag) {
						mitaVio.DialogFunctions.ShowWarningMsg(this, "This Game has been marked as active. Unable to delete.");
						return;
					}
					// The read-only check applies to games only; expenses and venues have no such
					// check here.
					if (objGame.ReadOnlyFlag) {
						mitaVio.DialogFunctions.ShowWarningMsg(this, "This is a default item and cannot be removed. Uncheck the Read Only flag to delete.");
						return;
					}
					if (mitaVio.DialogFunctions.ShowYesNoCancelMsg(this, "Are you sure you want to delete " + objGame.Name + "?") != DialogResult.Yes) {
						return;
					}
					this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
					cbpApplication.GameServices.Delete(objGame);
					ralbeMex.AppSettings.App_GameCtx = -1;
					returnMsg = "Game: [" + objGame.Name + "] deleted!"; 
				}
				if (this.configurationType == garreBex.ConfigurationType.Venue) {
					garreBex.Venue objVenue = cbpApplication.VenueServices.Read(itemId);
					if (objVenue.ActiveFlag) {
						mitaVio.DialogFunctions.ShowWarningMsg(this, "This Venue has been marked as active. Unable to delete.");
						return;
					}
					if (mitaVio.DialogFunctions.ShowYesNoCancelMsg(this, "Are you sure you want to delete " + objVenue.Name + "?") != DialogResult.Yes) {
						return;
					}
					this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
					cbpApplication.VenueServices.Delete(objVenue);
					// Resetting the venue context to -1 stops LoadVenues from writing the deleted
					// id into the grid Tag.
					ralbeMex.AppSettings.App_VenueCtx = -1;
					returnMsg = "Venue: [" + objVenue.Name + "] deleted!"; 
				}
			} catch(Exception err) {
				this.Cursor = System.Windows.Forms.Cursors.Default;
				// A failure shows the exception message and returns. The status bar is not updated
				// and the grid is not reloaded, so the deleted-or-not state shown may be out of
				// date.
				MessageBox.Show("Internal Error\r\n Message : " + err.Message);
				this.WriteDebug("Error in: frmConfiguration.DeleteItem-btnDelete_Click: " + err.Message);
				return;
			}  finally {
				this.Cursor = System.Windows.Forms.Cursors.Default;
			}
			// Reached only when no branch returned early, so the status and reload follow an
			// actual delete.
			this.SetStatus(returnMsg);
			this.RefreshData();

		} else {
			if (this.configurationType == garreBex.ConfigurationType.Expense) {
				this.SetStatus("No Expense Item Selected");
			}
			if (this.configurationType == garreBex.ConfigurationType.Venue) {
				this.SetStatus("No Venue Selected");
			}
			if (this.configurationType == garreBex.ConfigurationType.Game) {
				this.SetStatus("No Game Selected");
			}
		}
	}
	private void btnDetails_Click(object sender, System.EventArgs e) {
		this.OpenItem();

	}
	private void btnNew_Click(object sender, System.EventArgs e) {
		this.AddItem();

	}
	private void btnDelete_Click(object sender, System.EventArgs e) {
		this.DeleteItem();

	}
	private void btnClose_Click(object sender, System.EventArgs e) {
		// isClosing is set before Close so that IsClosing already reports true while the closing
		// handlers run.
		this.isClosing = true;
		this.Close();

	}
	/// <summary>
	/// Every resize passes through ResizeControls, which ignores the event while isInitialising is
	/// set.
	/// </summary>
	private void ConfigurationForm_Resize(object sender, System.EventArgs e) {
		this.ResizeControls();

	}
	private void ConfigurationForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e) {
		// Save height and width
		ralbeMex.AppSettings.Form_Config_Height = this.Height;
		// Wired in the designer, so this runs before ConfigurationForm_SaveWindowState. Both write
		// the same height and width.
		ralbeMex.AppSettings.Form_Config_Width = this.Width;

	}
	/// <summary>
	/// Status messages from ShowConfiguration, AddItem, OpenItem and DeleteItem all appear in
	/// springPanel1.
	/// </summary>
	private void SetStatus(string msg) {
		this.springPanel1.Text = msg;

	}
	private void ConfigurationForm_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e) {
		// With KeyPreview on, F1 and Escape reach this handler from any focused control on the
		// form.
		if (e.KeyCode == Keys.F1) {
			//open help file
			mitaVio.ShellFunctions.OpenHelpManual();
		}
		// Escape marks the form as closing and closes it, which runs both FormClosing handlers and
		// saves the size and window state.
		if (e.KeyCode == Keys.Escape) {
			this.isClosing = true;
			this.Close();
		}
	}

	private void ConfigurationForm_SaveWindowState(object sender, System.Windows.Forms.FormClosingEventArgs e) {
		// Save window state then set and save height and width
		ralbeMex.AppSettings.Form_Config_Height = this.Height;
		ralbeMex.AppSettings.Form_Config_Width = this.Width;
		// Stored as the enum's name, "Normal", "Maximized" or "Minimized". ShowConfiguration reads
		// it back with a string switch, where "Minimized" falls into the default branch.
		ralbeMex.AppSettings.Form_Config_WindowState = this.WindowState.ToString();

	}
	private void FocusGrid(object sender, System.EventArgs e) {
		// Moves keyboard focus to the grid, so the grid's key handlers receive the next key
		// presses.
		this.grdItems.Focus();

	}
}
