using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

using Xceed.Editors;

using mitaVio;
using cbpApplication;
using ralbeMex;

partial class SettingsForm
{
    private IContainer components;
    private WinButton cbpCancel;
    private WinButton cbpOkay;
    private System.Windows.Forms.Panel panel4;
    private ToolTip toolTip1;
    private TabControl cbpTabs;
    private TabPage cbpMainTabPage;
    private GroupBox cbpGroupBox;
    private Label cbpLabelMinuteIncrement;
    private NumericUpDown cbpNumericUpDownMinuteIncrement;
    private PictureBox cbpPictureBox;
    private Label cbpLabelDollarIncrement;
    private NumericUpDown cbpNumericUpDownDollarIncrement;
    private Label cbpLabelGridFont;
    private System.Windows.Forms.ComboBox cbpComboBoxChartDates;
    private Label cbpLabelDateFormatChart;
    private System.Windows.Forms.ComboBox cbpComboBoxGridDates;
    private Label cbpLabelDateFormatGrid;
    private System.Windows.Forms.ComboBox cbpComboBoxFormDates;
    private Label cbpLabelDateFormatForm;
    private TextBox cbpTextBoxGridFont;
    private NumericUpDown cbpNumericUpDownGridFont;
    private Label cbpLabelFontSize;
    private GroupBox cbpGroupBoxOther;
    private GroupBox cbpGroupBoxAppColors;
    private WinButton cbpButtonGridFont;
    private TabPage _cbpMyStatsTabPage;
    private PictureBox cbpPictureBoxMyStats;
    private GroupBox cbpGroupBoxMyStats;
    private CheckBox cbpCheckBoxMyStats;
    private CheckBox cbpCheckBoxTotal_WinLoss;
    private CheckBox cbpCheckBoxTotal_CashIn;
    private CheckBox cbpCheckBoxTotal_CashOut;
    private CheckBox cbpCheckBoxTotal_Hours;
    private CheckBox cbpCheckBoxWinLoss_Ratio;
    private System.Windows.Forms.Label cbpLabelMyStatsNote;
    private CheckBox cbpCheckBoxWinLoss_Ave;
    private CheckBox cbpCheckBoxWinLoss_StdDev;
    private CheckBox cbpCheckBoxWinLoss_HourStdDev;
    private CheckBox cbpCheckBoxWinLoss_HourRate;
    private CheckBox cbpCheckBoxWinLoss_ROI;
    private CheckBox cbpCheckBoxTotal_Plays;

    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsForm));
        this.cbpCancel = new Xceed.Editors.WinButton();
        this.cbpOkay = new Xceed.Editors.WinButton();
        this.panel4 = new System.Windows.Forms.Panel();
        this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
        this.cbpNumericUpDownMinuteIncrement = new System.Windows.Forms.NumericUpDown();
        this.cbpNumericUpDownDollarIncrement = new System.Windows.Forms.NumericUpDown();
        this.cbpComboBoxChartDates = new System.Windows.Forms.ComboBox();
        this.cbpComboBoxFormDates = new System.Windows.Forms.ComboBox();
        this.cbpComboBoxGridDates = new System.Windows.Forms.ComboBox();
        this.cbpTextBoxGridFont = new System.Windows.Forms.TextBox();
        this.cbpNumericUpDownGridFont = new System.Windows.Forms.NumericUpDown();
        this.cbpCheckBoxMyStats = new System.Windows.Forms.CheckBox();
        this.cbpCheckBoxTotal_Hours = new System.Windows.Forms.CheckBox();
        this.cbpCheckBoxTotal_CashOut = new System.Windows.Forms.CheckBox();
        this.cbpCheckBoxTotal_CashIn = new System.Windows.Forms.CheckBox();
        this.cbpCheckBoxTotal_WinLoss = new System.Windows.Forms.CheckBox();
        this.cbpCheckBoxWinLoss_ROI = new System.Windows.Forms.CheckBox();
        this.cbpCheckBoxWinLoss_Ratio = new System.Windows.Forms.CheckBox();
        this.cbpCheckBoxWinLoss_HourRate = new System.Windows.Forms.CheckBox();
        this.cbpCheckBoxWinLoss_HourStdDev = new System.Windows.Forms.CheckBox();
        this.cbpCheckBoxWinLoss_StdDev = new System.Windows.Forms.CheckBox();
        this.cbpCheckBoxWinLoss_Ave = new System.Windows.Forms.CheckBox();
        this.cbpCheckBoxTotal_Plays = new System.Windows.Forms.CheckBox();
        this.cbpTabs = new System.Windows.Forms.TabControl();
        this.cbpMainTabPage = new System.Windows.Forms.TabPage();
        this.cbpGroupBoxAppColors = new System.Windows.Forms.GroupBox();
        this.cbpLabelDateFormatChart = new System.Windows.Forms.Label();
        this.cbpLabelDateFormatForm = new System.Windows.Forms.Label();
        this.cbpLabelDateFormatGrid = new System.Windows.Forms.Label();
        this.cbpGroupBoxOther = new System.Windows.Forms.GroupBox();
        this.cbpLabelMinuteIncrement = new System.Windows.Forms.Label();
        this.cbpLabelDollarIncrement = new System.Windows.Forms.Label();
        this.cbpGroupBox = new System.Windows.Forms.GroupBox();
        this.cbpButtonGridFont = new Xceed.Editors.WinButton();
        this.cbpLabelFontSize = new System.Windows.Forms.Label();
        this.cbpLabelGridFont = new System.Windows.Forms.Label();
        this.cbpPictureBox = new System.Windows.Forms.PictureBox();
        this._cbpMyStatsTabPage = new System.Windows.Forms.TabPage();
        this.cbpGroupBoxMyStats = new System.Windows.Forms.GroupBox();
        this.cbpLabelMyStatsNote = new System.Windows.Forms.Label();
        this.cbpPictureBoxMyStats = new System.Windows.Forms.PictureBox();
        ((System.ComponentModel.ISupportInitialize)(this.cbpNumericUpDownMinuteIncrement)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.cbpNumericUpDownDollarIncrement)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.cbpNumericUpDownGridFont)).BeginInit();
        this.cbpTabs.SuspendLayout();
        this.cbpMainTabPage.SuspendLayout();
        this.cbpGroupBoxAppColors.SuspendLayout();
        this.cbpGroupBoxOther.SuspendLayout();
        this.cbpGroupBox.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.cbpPictureBox)).BeginInit();
        this._cbpMyStatsTabPage.SuspendLayout();
        this.cbpGroupBoxMyStats.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.cbpPictureBoxMyStats)).BeginInit();
        this.SuspendLayout();
        // 
        // cbpCancel
        // 
        this.cbpCancel.BackColor = System.Drawing.SystemColors.Control;
        this.cbpCancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cbpCancel.BackgroundImage")));
        this.cbpCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.cbpCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.cbpCancel.Location = new System.Drawing.Point(373, 322);
        this.cbpCancel.Name = "cbpCancel";
        this.cbpCancel.Size = new System.Drawing.Size(96, 26);
        this.cbpCancel.TabIndex = 102;
        this.cbpCancel.Text = "&Cancel";
        this.cbpCancel.UIStyle = Xceed.UI.UIStyle.System;
        this.cbpCancel.Click += new System.EventHandler(this.cbpCancelButton_Click);
        // 
        // cbpOkay
        // 
        this.cbpOkay.BackColor = System.Drawing.SystemColors.Control;
        this.cbpOkay.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cbpOkay.BackgroundImage")));
        this.cbpOkay.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.cbpOkay.Location = new System.Drawing.Point(273, 322);
        this.cbpOkay.Name = "cbpOkay";
        this.cbpOkay.Size = new System.Drawing.Size(96, 26);
        this.cbpOkay.TabIndex = 100;
        this.cbpOkay.Text = "&OK";
        this.cbpOkay.UIStyle = Xceed.UI.UIStyle.System;
        this.cbpOkay.Click += new System.EventHandler(this.cbpOkayButton_Click);
        // 
        // panel4
        // 
        this.panel4.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel4.BackgroundImage")));
        this.panel4.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
        this.panel4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
        this.panel4.Location = new System.Drawing.Point(-12, 312);
        this.panel4.Name = "panel4";
        this.panel4.Size = new System.Drawing.Size(600, 2);
        this.panel4.TabIndex = 160;
        // 
        // cbpNumericUpDownMinuteIncrement
        // 
        this.cbpNumericUpDownMinuteIncrement.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.cbpNumericUpDownMinuteIncrement.Location = new System.Drawing.Point(200, 18);
        this.cbpNumericUpDownMinuteIncrement.Maximum = new decimal(new int[] {
        1000000,
        0,
        0,
        0});
        this.cbpNumericUpDownMinuteIncrement.Name = "cbpNumericUpDownMinuteIncrement";
        this.cbpNumericUpDownMinuteIncrement.Size = new System.Drawing.Size(53, 20);
        this.cbpNumericUpDownMinuteIncrement.TabIndex = 0;
        this.toolTip1.SetToolTip(this.cbpNumericUpDownMinuteIncrement, "Minute increment for the time spinner control");
        // 
        // cbpNumericUpDownDollarIncrement
        // 
        this.cbpNumericUpDownDollarIncrement.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.cbpNumericUpDownDollarIncrement.Location = new System.Drawing.Point(200, 44);
        this.cbpNumericUpDownDollarIncrement.Maximum = new decimal(new int[] {
        1000000,
        0,
        0,
        0});
        this.cbpNumericUpDownDollarIncrement.Name = "cbpNumericUpDownDollarIncrement";
        this.cbpNumericUpDownDollarIncrement.Size = new System.Drawing.Size(53, 20);
        this.cbpNumericUpDownDollarIncrement.TabIndex = 1;
        this.toolTip1.SetToolTip(this.cbpNumericUpDownDollarIncrement, "Increment for the adjust button");
        // 
        // cbpComboBoxChartDates
        // 
        this.cbpComboBoxChartDates.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cbpComboBoxChartDates.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.cbpComboBoxChartDates.Location = new System.Drawing.Point(200, 18);
        this.cbpComboBoxChartDates.Name = "cbpComboBoxChartDates";
        this.cbpComboBoxChartDates.Size = new System.Drawing.Size(116, 22);
        this.cbpComboBoxChartDates.TabIndex = 2;
        this.toolTip1.SetToolTip(this.cbpComboBoxChartDates, "Choose date format to use in the charts");
        // 
        // cbpComboBoxFormDates
        // 
        this.cbpComboBoxFormDates.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cbpComboBoxFormDates.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.cbpComboBoxFormDates.Location = new System.Drawing.Point(200, 70);
        this.cbpComboBoxFormDates.Name = "cbpComboBoxFormDates";
        this.cbpComboBoxFormDates.Size = new System.Drawing.Size(116, 22);
        this.cbpComboBoxFormDates.TabIndex = 4;
        this.toolTip1.SetToolTip(this.cbpComboBoxFormDates, "Choose date format to use on the form ");
        // 
        // cbpComboBoxGridDates
        // 
        this.cbpComboBoxGridDates.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cbpComboBoxGridDates.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.cbpComboBoxGridDates.Location = new System.Drawing.Point(200, 44);
        this.cbpComboBoxGridDates.Name = "cbpComboBoxGridDates";
        this.cbpComboBoxGridDates.Size = new System.Drawing.Size(116, 22);
        this.cbpComboBoxGridDates.TabIndex = 3;
        this.toolTip1.SetToolTip(this.cbpComboBoxGridDates, "Choose date format to use in the data grids");
        // 
        // cbpTextBoxGridFont
        // 
        this.cbpTextBoxGridFont.Location = new System.Drawing.Point(200, 18);
        this.cbpTextBoxGridFont.Name = "cbpTextBoxGridFont";
        this.cbpTextBoxGridFont.ReadOnly = true;
        this.cbpTextBoxGridFont.Size = new System.Drawing.Size(100, 20);
        this.cbpTextBoxGridFont.TabIndex = 5;
        this.toolTip1.SetToolTip(this.cbpTextBoxGridFont, "Font Name :");
        // 
        // cbpNumericUpDownGridFont
        // 
        this.cbpNumericUpDownGridFont.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.cbpNumericUpDownGridFont.Location = new System.Drawing.Point(200, 44);
        this.cbpNumericUpDownGridFont.Maximum = new decimal(new int[] {
        1000000,
        0,
        0,
        0});
        this.cbpNumericUpDownGridFont.Name = "cbpNumericUpDownGridFont";
        this.cbpNumericUpDownGridFont.Size = new System.Drawing.Size(53, 20);
        this.cbpNumericUpDownGridFont.TabIndex = 156;
        this.toolTip1.SetToolTip(this.cbpNumericUpDownGridFont, "Font Size :");
        // 
        // cbpCheckBoxMyStats
        // 
        this.cbpCheckBoxMyStats.AutoSize = true;
        this.cbpCheckBoxMyStats.Location = new System.Drawing.Point(11, 25);
        this.cbpCheckBoxMyStats.Name = "cbpCheckBoxMyStats";
        this.cbpCheckBoxMyStats.Size = new System.Drawing.Size(149, 18);
        this.cbpCheckBoxMyStats.TabIndex = 0;
        this.cbpCheckBoxMyStats.Text = "Enable MyStats Calcs";
        this.toolTip1.SetToolTip(this.cbpCheckBoxMyStats, "Enable or disable the MyStats calculations");
        this.cbpCheckBoxMyStats.UseVisualStyleBackColor = true;
        // 
        // cbpCheckBoxTotal_Hours
        // 
        this.cbpCheckBoxTotal_Hours.AutoSize = true;
        this.cbpCheckBoxTotal_Hours.Location = new System.Drawing.Point(11, 146);
        this.cbpCheckBoxTotal_Hours.Name = "cbpCheckBoxTotal_Hours";
        this.cbpCheckBoxTotal_Hours.Size = new System.Drawing.Size(74, 18);
        this.cbpCheckBoxTotal_Hours.TabIndex = 4;
        this.cbpCheckBoxTotal_Hours.Text = "Total Minutes";
        this.toolTip1.SetToolTip(this.cbpCheckBoxTotal_Hours, "Total minutes (time spent)");
        this.cbpCheckBoxTotal_Hours.UseVisualStyleBackColor = true;
        // 
        // cbpCheckBoxTotal_CashOut
        // 
        this.cbpCheckBoxTotal_CashOut.AutoSize = true;
        this.cbpCheckBoxTotal_CashOut.Location = new System.Drawing.Point(11, 100);
        this.cbpCheckBoxTotal_CashOut.Name = "cbpCheckBoxTotal_CashOut";
        this.cbpCheckBoxTotal_CashOut.Size = new System.Drawing.Size(97, 18);
        this.cbpCheckBoxTotal_CashOut.TabIndex = 2;
        this.cbpCheckBoxTotal_CashOut.Text = "Total Buyout";
        this.toolTip1.SetToolTip(this.cbpCheckBoxTotal_CashOut, "Total money paid out on buyout");
        this.cbpCheckBoxTotal_CashOut.UseVisualStyleBackColor = true;
        // 
        // cbpCheckBoxTotal_CashIn
        // 
        this.cbpCheckBoxTotal_CashIn.AutoSize = true;
        this.cbpCheckBoxTotal_CashIn.Location = new System.Drawing.Point(11, 77);
        this.cbpCheckBoxTotal_CashIn.Name = "cbpCheckBoxTotal_CashIn";
        this.cbpCheckBoxTotal_CashIn.Size = new System.Drawing.Size(88, 18);
        this.cbpCheckBoxTotal_CashIn.TabIndex = 1;
        this.cbpCheckBoxTotal_CashIn.Text = "Total Maxbuy";
        this.toolTip1.SetToolTip(this.cbpCheckBoxTotal_CashIn, "Total money bought in (bank)");
        this.cbpCheckBoxTotal_CashIn.UseVisualStyleBackColor = true;
        // 
        // cbpCheckBoxTotal_WinLoss
        // 
        this.cbpCheckBoxTotal_WinLoss.AutoSize = true;
        this.cbpCheckBoxTotal_WinLoss.Location = new System.Drawing.Point(11, 169);
        this.cbpCheckBoxTotal_WinLoss.Name = "cbpCheckBoxTotal_WinLoss";
        this.cbpCheckBoxTotal_WinLoss.Size = new System.Drawing.Size(94, 18);
        this.cbpCheckBoxTotal_WinLoss.TabIndex = 5;
        this.cbpCheckBoxTotal_WinLoss.Text = "Total Gross W/L";
        this.toolTip1.SetToolTip(this.cbpCheckBoxTotal_WinLoss, "Total gross win/loss");
        this.cbpCheckBoxTotal_WinLoss.UseVisualStyleBackColor = true;
        // 
        // cbpCheckBoxWinLoss_ROI
        // 
        this.cbpCheckBoxWinLoss_ROI.AutoSize = true;
        this.cbpCheckBoxWinLoss_ROI.Location = new System.Drawing.Point(181, 169);
        this.cbpCheckBoxWinLoss_ROI.Name = "cbpCheckBoxWinLoss_ROI";
        this.cbpCheckBoxWinLoss_ROI.Size = new System.Drawing.Size(88, 18);
        this.cbpCheckBoxWinLoss_ROI.TabIndex = 10;
        this.cbpCheckBoxWinLoss_ROI.Text = "ROI";
        this.toolTip1.SetToolTip(this.cbpCheckBoxWinLoss_ROI, "Return On Investment");
        this.cbpCheckBoxWinLoss_ROI.UseVisualStyleBackColor = true;
        // 
        // cbpCheckBoxWinLoss_Ratio
        // 
        this.cbpCheckBoxWinLoss_Ratio.AutoSize = true;
        this.cbpCheckBoxWinLoss_Ratio.Location = new System.Drawing.Point(181, 146);
        this.cbpCheckBoxWinLoss_Ratio.Name = "cbpCheckBoxWinLoss_Ratio";
        this.cbpCheckBoxWinLoss_Ratio.Size = new System.Drawing.Size(95, 18);
        this.cbpCheckBoxWinLoss_Ratio.TabIndex = 9;
        this.cbpCheckBoxWinLoss_Ratio.Text = "W/L % Of Total In";
        this.toolTip1.SetToolTip(this.cbpCheckBoxWinLoss_Ratio, "Percentage Win/Loss of total initial bankroll");
        this.cbpCheckBoxWinLoss_Ratio.UseVisualStyleBackColor = true;
        // 
        // cbpCheckBoxWinLoss_HourRate
        // 
        this.cbpCheckBoxWinLoss_HourRate.AutoSize = true;
        this.cbpCheckBoxWinLoss_HourRate.Location = new System.Drawing.Point(181, 123);
        this.cbpCheckBoxWinLoss_HourRate.Name = "cbpCheckBoxWinLoss_HourRate";
        this.cbpCheckBoxWinLoss_HourRate.Size = new System.Drawing.Size(127, 18);
        this.cbpCheckBoxWinLoss_HourRate.TabIndex = 8;
        this.cbpCheckBoxWinLoss_HourRate.Text = "W/L Per Minute";
        this.toolTip1.SetToolTip(this.cbpCheckBoxWinLoss_HourRate, "Ratio Win/Loss per minute to total win/loss");
        this.cbpCheckBoxWinLoss_HourRate.UseVisualStyleBackColor = true;
        // 
        // cbpCheckBoxWinLoss_HourStdDev
        // 
        this.cbpCheckBoxWinLoss_HourStdDev.AutoSize = true;
        this.cbpCheckBoxWinLoss_HourStdDev.Location = new System.Drawing.Point(181, 100);
        this.cbpCheckBoxWinLoss_HourStdDev.Name = "cbpCheckBoxWinLoss_HourStdDev";
        this.cbpCheckBoxWinLoss_HourStdDev.Size = new System.Drawing.Size(143, 18);
        this.cbpCheckBoxWinLoss_HourStdDev.TabIndex = 7;
        this.cbpCheckBoxWinLoss_HourStdDev.Text = "W/L StdDev";
        this.toolTip1.SetToolTip(this.cbpCheckBoxWinLoss_HourStdDev, "Standard deviation of the win/loss per minute");
        this.cbpCheckBoxWinLoss_HourStdDev.UseVisualStyleBackColor = true;
        // 
        // cbpCheckBoxWinLoss_StdDev
        // 
        this.cbpCheckBoxWinLoss_StdDev.AutoSize = true;
        this.cbpCheckBoxWinLoss_StdDev.Location = new System.Drawing.Point(181, 192);
        this.cbpCheckBoxWinLoss_StdDev.Name = "cbpCheckBoxWinLoss_StdDev";
        this.cbpCheckBoxWinLoss_StdDev.Size = new System.Drawing.Size(109, 18);
        this.cbpCheckBoxWinLoss_StdDev.TabIndex = 11;
        this.cbpCheckBoxWinLoss_StdDev.Text = "Standard Dev";
        this.toolTip1.SetToolTip(this.cbpCheckBoxWinLoss_StdDev, "Standard deviation of the win/loss");
        this.cbpCheckBoxWinLoss_StdDev.UseVisualStyleBackColor = true;
        // 
        // cbpCheckBoxWinLoss_Ave
        // 
        this.cbpCheckBoxWinLoss_Ave.AutoSize = true;
        this.cbpCheckBoxWinLoss_Ave.Location = new System.Drawing.Point(181, 77);
        this.cbpCheckBoxWinLoss_Ave.Name = "cbpCheckBoxWinLoss_Ave";
        this.cbpCheckBoxWinLoss_Ave.Size = new System.Drawing.Size(113, 18);
        this.cbpCheckBoxWinLoss_Ave.TabIndex = 6;
        this.cbpCheckBoxWinLoss_Ave.Text = "W/L Average";
        this.toolTip1.SetToolTip(this.cbpCheckBoxWinLoss_Ave, "Average of the win/loss");
        this.cbpCheckBoxWinLoss_Ave.UseVisualStyleBackColor = true;
        // 
        // cbpCheckBoxTotal_Plays
        // 
        this.cbpCheckBoxTotal_Plays.AutoSize = true;
        this.cbpCheckBoxTotal_Plays.Location = new System.Drawing.Point(11, 123);
        this.cbpCheckBoxTotal_Plays.Name = "cbpCheckBoxTotal_Plays";
        this.cbpCheckBoxTotal_Plays.Size = new System.Drawing.Size(97, 18);
        this.cbpCheckBoxTotal_Plays.TabIndex = 3;
        this.cbpCheckBoxTotal_Plays.Text = "Total Play";
        this.toolTip1.SetToolTip(this.cbpCheckBoxTotal_Plays, "Total times played");
        this.cbpCheckBoxTotal_Plays.UseVisualStyleBackColor = true;
        // 
        // cbpTabs
        // 
        this.cbpTabs.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
        this.cbpTabs.Controls.Add(this.cbpMainTabPage);
        this.cbpTabs.Controls.Add(this._cbpMyStatsTabPage);
        this.cbpTabs.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.cbpTabs.Location = new System.Drawing.Point(0, 2);
        this.cbpTabs.Name = "cbpTabs";
        this.cbpTabs.SelectedIndex = 0;
        this.cbpTabs.Size = new System.Drawing.Size(642, 305);
        this.cbpTabs.TabIndex = 162;
        // 
        // cbpMainTabPage
        // 
        this.cbpMainTabPage.BackColor = System.Drawing.SystemColors.Control;
        this.cbpMainTabPage.Controls.Add(this.cbpGroupBoxAppColors);
        this.cbpMainTabPage.Controls.Add(this.cbpGroupBoxOther);
        this.cbpMainTabPage.Controls.Add(this.cbpGroupBox);
        this.cbpMainTabPage.Controls.Add(this.cbpPictureBox);
        this.cbpMainTabPage.Location = new System.Drawing.Point(4, 26);
        this.cbpMainTabPage.Name = "cbpMainTabPage";
        this.cbpMainTabPage.Padding = new System.Windows.Forms.Padding(3);
        this.cbpMainTabPage.Size = new System.Drawing.Size(634, 275);
        this.cbpMainTabPage.TabIndex = 0;
        this.cbpMainTabPage.Text = "General";
        // 
        // cbpGroupBoxAppColors
        // 
        this.cbpGroupBoxAppColors.Controls.Add(this.cbpLabelDateFormatChart);
        this.cbpGroupBoxAppColors.Controls.Add(this.cbpComboBoxChartDates);
        this.cbpGroupBoxAppColors.Controls.Add(this.cbpComboBoxGridDates);
        this.cbpGroupBoxAppColors.Controls.Add(this.cbpLabelDateFormatGrid);
        this.cbpGroupBoxAppColors.Controls.Add(this.cbpComboBoxFormDates);
        this.cbpGroupBoxAppColors.Controls.Add(this.cbpLabelDateFormatForm);
        this.cbpGroupBoxAppColors.Location = new System.Drawing.Point(60, 90);
        this.cbpGroupBoxAppColors.Name = "cbpGroupBoxAppColors";
        this.cbpGroupBoxAppColors.Size = new System.Drawing.Size(405, 100);
        this.cbpGroupBoxAppColors.TabIndex = 160;
        this.cbpGroupBoxAppColors.TabStop = false;
        this.cbpGroupBoxAppColors.Text = "Date Formats :";
        // 
        // cbpLabelDateFormatChart
        // 
        this.cbpLabelDateFormatChart.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.cbpLabelDateFormatChart.Location = new System.Drawing.Point(4, 20);
        this.cbpLabelDateFormatChart.Name = "cbpLabelDateFormatChart";
        this.cbpLabelDateFormatChart.Size = new System.Drawing.Size(174, 17);
        this.cbpLabelDateFormatChart.TabIndex = 147;
        this.cbpLabelDateFormatChart.Text = "Charts :";
        // 
        // cbpLabelDateFormatForm
        // 
        this.cbpLabelDateFormatForm.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.cbpLabelDateFormatForm.Location = new System.Drawing.Point(4, 72);
        this.cbpLabelDateFormatForm.Name = "cbpLabelDateFormatForm";
        this.cbpLabelDateFormatForm.Size = new System.Drawing.Size(174, 17);
        this.cbpLabelDateFormatForm.TabIndex = 151;
        this.cbpLabelDateFormatForm.Text = "Forms :";
        // 
        // cbpLabelDateFormatGrid
        // 
        this.cbpLabelDateFormatGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.cbpLabelDateFormatGrid.Location = new System.Drawing.Point(4, 46);
        this.cbpLabelDateFormatGrid.Name = "cbpLabelDateFormatGrid";
        this.cbpLabelDateFormatGrid.Size = new System.Drawing.Size(174, 17);
        this.cbpLabelDateFormatGrid.TabIndex = 149;
        this.cbpLabelDateFormatGrid.Text = "Data Grids :";
        // 
        // cbpGroupBoxOther
        // 
        this.cbpGroupBoxOther.Controls.Add(this.cbpLabelMinuteIncrement);
        this.cbpGroupBoxOther.Controls.Add(this.cbpNumericUpDownMinuteIncrement);
        this.cbpGroupBoxOther.Controls.Add(this.cbpNumericUpDownDollarIncrement);
        this.cbpGroupBoxOther.Controls.Add(this.cbpLabelDollarIncrement);
        this.cbpGroupBoxOther.Location = new System.Drawing.Point(60, 10);
        this.cbpGroupBoxOther.Name = "cbpGroupBoxOther";
        this.cbpGroupBoxOther.Size = new System.Drawing.Size(405, 74);
        this.cbpGroupBoxOther.TabIndex = 161;
        this.cbpGroupBoxOther.TabStop = false;
        this.cbpGroupBoxOther.Text = "Play Session :";
        // 
        // cbpLabelMinuteIncrement
        // 
        this.cbpLabelMinuteIncrement.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.cbpLabelMinuteIncrement.Location = new System.Drawing.Point(4, 20);
        this.cbpLabelMinuteIncrement.Name = "cbpLabelMinuteIncrement";
        this.cbpLabelMinuteIncrement.Size = new System.Drawing.Size(159, 17);
        this.cbpLabelMinuteIncrement.TabIndex = 143;
        this.cbpLabelMinuteIncrement.Text = "Timer Minute Increment :";
        // 
        // cbpLabelDollarIncrement
        // 
        this.cbpLabelDollarIncrement.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.cbpLabelDollarIncrement.Location = new System.Drawing.Point(4, 46);
        this.cbpLabelDollarIncrement.Name = "cbpLabelDollarIncrement";
        this.cbpLabelDollarIncrement.Size = new System.Drawing.Size(159, 17);
        this.cbpLabelDollarIncrement.TabIndex = 145;
        this.cbpLabelDollarIncrement.Text = "Adjust Bankroll Increment :";
        // 
        // cbpGroupBox
        // 
        this.cbpGroupBox.Controls.Add(this.cbpButtonGridFont);
        this.cbpGroupBox.Controls.Add(this.cbpNumericUpDownGridFont);
        this.cbpGroupBox.Controls.Add(this.cbpLabelFontSize);
        this.cbpGroupBox.Controls.Add(this.cbpLabelGridFont);
        this.cbpGroupBox.Controls.Add(this.cbpTextBoxGridFont);
        this.cbpGroupBox.Location = new System.Drawing.Point(60, 196);
        this.cbpGroupBox.Name = "cbpGroupBox";
        this.cbpGroupBox.Size = new System.Drawing.Size(405, 74);
        this.cbpGroupBox.TabIndex = 159;
        this.cbpGroupBox.TabStop = false;
        this.cbpGroupBox.Text = "Data Grid Font :";
        // 
        // cbpButtonGridFont
        // 
        this.cbpButtonGridFont.BackColor = System.Drawing.SystemColors.Control;
        this.cbpButtonGridFont.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
        this.cbpButtonGridFont.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.cbpButtonGridFont.Image = ((System.Drawing.Image)(resources.GetObject("cbpButtonGridFont.Image")));
        this.cbpButtonGridFont.Location = new System.Drawing.Point(306, 15);
        this.cbpButtonGridFont.Name = "cbpButtonGridFont";
        this.cbpButtonGridFont.Size = new System.Drawing.Size(35, 26);
        this.cbpButtonGridFont.TabIndex = 157;
        this.cbpButtonGridFont.UIStyle = Xceed.UI.UIStyle.System;
        this.cbpButtonGridFont.Click += new System.EventHandler(this.cbpButtonGridFont_Click);
        // 
        // cbpLabelFontSize
        // 
        this.cbpLabelFontSize.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.cbpLabelFontSize.Location = new System.Drawing.Point(4, 46);
        this.cbpLabelFontSize.Name = "cbpLabelFontSize";
        this.cbpLabelFontSize.Size = new System.Drawing.Size(174, 17);
        this.cbpLabelFontSize.TabIndex = 155;
        this.cbpLabelFontSize.Text = "Font Size :";
        // 
        // cbpLabelGridFont
        // 
        this.cbpLabelGridFont.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.cbpLabelGridFont.Location = new System.Drawing.Point(4, 20);
        this.cbpLabelGridFont.Name = "cbpLabelGridFont";
        this.cbpLabelGridFont.Size = new System.Drawing.Size(174, 17);
        this.cbpLabelGridFont.TabIndex = 154;
        this.cbpLabelGridFont.Text = "Font Name :";
        // 
        // cbpPictureBox
        // 
        this.cbpPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("cbpPictureBox.Image")));
        this.cbpPictureBox.Location = new System.Drawing.Point(8, 12);
        this.cbpPictureBox.Name = "cbpPictureBox";
        this.cbpPictureBox.Size = new System.Drawing.Size(40, 40);
        this.cbpPictureBox.TabIndex = 134;
        this.cbpPictureBox.TabStop = false;
        // 
        // _cbpMyStatsTabPage
        // 
        this._cbpMyStatsTabPage.Controls.Add(this.cbpGroupBoxMyStats);
        this._cbpMyStatsTabPage.Controls.Add(this.cbpPictureBoxMyStats);
        this._cbpMyStatsTabPage.Location = new System.Drawing.Point(4, 26);
        this._cbpMyStatsTabPage.Name = "_cbpMyStatsTabPage";
        this._cbpMyStatsTabPage.Padding = new System.Windows.Forms.Padding(3);
        this._cbpMyStatsTabPage.Size = new System.Drawing.Size(634, 275);
        this._cbpMyStatsTabPage.TabIndex = 1;
        this._cbpMyStatsTabPage.Text = "MyStats";
        this._cbpMyStatsTabPage.UseVisualStyleBackColor = true;
        // 
        // cbpGroupBoxMyStats
        // 
        this.cbpGroupBoxMyStats.Controls.Add(this.cbpLabelMyStatsNote);
        this.cbpGroupBoxMyStats.Controls.Add(this.cbpCheckBoxMyStats);
        this.cbpGroupBoxMyStats.Controls.Add(this.cbpCheckBoxTotal_Hours);
        this.cbpGroupBoxMyStats.Controls.Add(this.cbpCheckBoxTotal_Plays);
        this.cbpGroupBoxMyStats.Controls.Add(this.cbpCheckBoxWinLoss_ROI);
        this.cbpGroupBoxMyStats.Controls.Add(this.cbpCheckBoxWinLoss_Ratio);
        this.cbpGroupBoxMyStats.Controls.Add(this.cbpCheckBoxWinLoss_HourRate);
        this.cbpGroupBoxMyStats.Controls.Add(this.cbpCheckBoxWinLoss_HourStdDev);
        this.cbpGroupBoxMyStats.Controls.Add(this.cbpCheckBoxWinLoss_StdDev);
        this.cbpGroupBoxMyStats.Controls.Add(this.cbpCheckBoxWinLoss_Ave);
        this.cbpGroupBoxMyStats.Controls.Add(this.cbpCheckBoxTotal_CashOut);
        this.cbpGroupBoxMyStats.Controls.Add(this.cbpCheckBoxTotal_CashIn);
        this.cbpGroupBoxMyStats.Controls.Add(this.cbpCheckBoxTotal_WinLoss);
        this.cbpGroupBoxMyStats.Location = new System.Drawing.Point(60, 10);
        this.cbpGroupBoxMyStats.Name = "cbpGroupBoxMyStats";
        this.cbpGroupBoxMyStats.Size = new System.Drawing.Size(405, 244);
        this.cbpGroupBoxMyStats.TabIndex = 136;
        this.cbpGroupBoxMyStats.TabStop = false;
        this.cbpGroupBoxMyStats.Text = "MyStats Presentation :";
        // 
        // cbpLabelMyStatsNote
        // 
        this.cbpLabelMyStatsNote.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.cbpLabelMyStatsNote.ForeColor = System.Drawing.Color.Blue;
        this.cbpLabelMyStatsNote.Location = new System.Drawing.Point(8, 57);
        this.cbpLabelMyStatsNote.Name = "cbpLabelMyStatsNote";
        this.cbpLabelMyStatsNote.Size = new System.Drawing.Size(203, 17);
        this.cbpLabelMyStatsNote.TabIndex = 144;
        this.cbpLabelMyStatsNote.Text = "(Restart Game Selection Form after changes)";
        // 
        // cbpPictureBoxMyStats
        // 
        this.cbpPictureBoxMyStats.Image = ((System.Drawing.Image)(resources.GetObject("cbpPictureBoxMyStats.Image")));
        this.cbpPictureBoxMyStats.Location = new System.Drawing.Point(8, 12);
        this.cbpPictureBoxMyStats.Name = "cbpPictureBoxMyStats";
        this.cbpPictureBoxMyStats.Size = new System.Drawing.Size(40, 40);
        this.cbpPictureBoxMyStats.TabIndex = 135;
        this.cbpPictureBoxMyStats.TabStop = false;
        // 
        // SettingsForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.BackColor = System.Drawing.SystemColors.Control;
        this.ClientSize = new System.Drawing.Size(479, 356);
        this.Controls.Add(this.cbpTabs);
        this.Controls.Add(this.panel4);
        this.Controls.Add(this.cbpOkay);
        this.Controls.Add(this.cbpCancel);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        this.Name = "SettingsForm";
        this.Text = "Program Settings";
        ((System.ComponentModel.ISupportInitialize)(this.cbpNumericUpDownMinuteIncrement)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.cbpNumericUpDownDollarIncrement)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.cbpNumericUpDownGridFont)).EndInit();
        this.cbpTabs.ResumeLayout(false);
        this.cbpMainTabPage.ResumeLayout(false);
        this.cbpGroupBoxAppColors.ResumeLayout(false);
        this.cbpGroupBoxOther.ResumeLayout(false);
        this.cbpGroupBox.ResumeLayout(false);
        this.cbpGroupBox.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.cbpPictureBox)).EndInit();
        this._cbpMyStatsTabPage.ResumeLayout(false);
        this.cbpGroupBoxMyStats.ResumeLayout(false);
        this.cbpGroupBoxMyStats.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.cbpPictureBoxMyStats)).EndInit();
        this.ResumeLayout(false);

    }

    #endregion
}
