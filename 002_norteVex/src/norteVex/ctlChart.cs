/*
 * Draws charts of bank roll, deposit, withdrawal, expense and per-game win/loss data into one
 * Chart that holds two areas, a line area and a bar area. A host calls Form_Display with no
 * argument to draw the view picked by AppSettings.OutlookBar_TreeView_BankRollCtx, or with a game
 * id to draw one game's rows. Each path clears the chart, then runs one or two Report methods that
 * fetch Reports from ReportServices, build Series, style the axes, add titles and legends, and
 * refresh. The Report methods share Chart_2 and find its two areas by string name, so series and
 * titles from the first report of a pair stay when the second adds its own. Fetch failures and
 * empty results inside a Report method swap the title for a message through clearCharts(string)
 * instead of throwing; exceptions raised elsewhere reach a message box in Form_Display.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using cbpApplication;
using mitaVio;
using ralbeMex;
using garreBex;

namespace norteVex
{
	/// <summary>
	/// User control wrapping a single Chart, Chart_2. Apart from the constructor, its public
	/// members all start with Form_ and are how a host drives it; everything else is private
	/// drawing code built around Chart_2.
	/// </summary>
	public class ctlChart : UserControl
	{
		#region Private data members
		/// <summary>
		/// Fixed palette read by the Report methods. Series pick these by role, not by field name:
		/// the "Bank Roll" spline in ReportBankRoll_Games uses the WinLoss colours, and the "Cash
		/// In" columns use the CashIn ones. Changing a field changes every series that reads it.
		/// </summary>
		private Color bg_Color_BackgroundLight = Color.Gainsboro;
		private Color bg_Color_BackgroundDark = Color.Silver;
		private Color bg_Color_Border = Color.Gray;
		private Color bg_Color_BankRoll = Color.Red;
		private Color bg_Color_Deposit = Color.IndianRed;
		private Color bg_Color_Expense = Color.Gold;
		private Color bg_Color_Withdrawl = Color.Tomato;
		private Color bg_Color_WinLoss = Color.DarkSlateBlue;
		private Color bg_Color_WinLoss_Border = Color.SteelBlue;
		private Color bg_Color_WinLoss_HIGHLIGHT3D = Color.DarkSlateBlue;
		private Color bg_Color_WinLoss_Border_HIGHLIGHT3D = Color.SteelBlue;
		private Color bg_Color_WinLoss_MarkerFill = Color.SkyBlue;
		private Color bg_Color_WinLoss_MarkerBorder = Color.CornflowerBlue;
		private Color bg_Color_CashIn = Color.ForestGreen;
		private Color bg_Color_CashIn_Border = Color.DarkGreen;
		private Color bg_Color_CashIn_HIGHLIGHT3D = Color.ForestGreen;
		private Color bg_Color_CashIn_Border_HIGHLIGHT3D = Color.DarkGreen;
		private Color bg_Color_CashIn_MarkerFill = Color.LawnGreen;
		private Color bg_Color_CashIn_MarkerBorder = Color.Olive;
		private Color bg_Color_TimesPlayed = Color.Red;
		private Color bg_Color_TimesPlayed_Border = Color.IndianRed;
		private Color bg_Color_TimesPlayed_HIGHLIGHT3D = Color.Red;
		private Color bg_Color_TimesPlayed_Border_HIGHLIGHT3D = Color.IndianRed;
		private Color bg_Color_TimesPlayed_MarkerFill = Color.LightPink;
		private Color bg_Color_TimesPlayed_MarkerBorder = Color.DarkRed;
		private Color bg_Color_BankRoll_Border = Color.Brown;
		private Color bg_Color_BankRoll_Fill = Color.SaddleBrown;
		private Color bg_Color_BankRoll_MarkerFill = Color.Khaki;
		private Color bg_Color_BankRoll_MarkerBorder = Color.Sienna;
		private Color bg_Color_Deposit_Border = Color.CadetBlue;
		private Color bg_Color_Deposit_Fill = Color.RoyalBlue;
		private Color bg_Color_Deposit_HIGHLIGHT3D = Color.CadetBlue;
		private Color bg_Color_Deposit_Border_HIGHLIGHT3D = Color.RoyalBlue;
		private Color bg_Color_Deposit_MarkerFill = Color.CornflowerBlue;
		private Color bg_Color_Deposit_MarkerBorder = Color.SlateGray;
		/// <summary>
		/// bg_Color_Expense_Border and bg_Color_Expense_Fill colour the average strip line in both
		/// win/loss reports, the first as its BackColor and the second as its border.
		/// </summary>
		private Color bg_Color_Expense_Border = Color.Orange;
		private Color bg_Color_Expense_Fill = Color.DarkOrange;
		/// <summary>
		/// Fills the standard-deviation strip band in ReportPlayerCumulativeWinLoss and
		/// ReportGameType; the expense pie sets its own colour.
		/// </summary>
		private Color bg_Color_Pie_Color = Color.LightSteelBlue;
		private Color bg_Color_StripLine_Highlight = Color.Coral;
		private Color bg_Color_StripLine_Border = Color.Chartreuse;

		/// <summary>
		/// Parallel per-game style tables. Entry i of each array gives the line colour, marker
		/// fill, marker border and marker shape for the i-th game series in ReportGameType. All
		/// four must keep the same length, and InitializePersonalizedChartData fills them.
		/// </summary>
		private Color[] bg_GameColor = new Color[30];
		private Color[] bg_GameColor_Marker_HIGHLIGHT3D = new Color[30];
		private Color[] bg_GameColor_Marker_Border = new Color[30];
		private MarkerStyle[] bg_MarkerStyles = new MarkerStyle[30];
		/// <summary>
		/// Wrap bound for the style index in ReportGameType and loop end in
		/// InitializePersonalizedChartData. It must not exceed the length of the four arrays above,
		/// or indexing past their end throws IndexOutOfRangeException.
		/// </summary>
		private Int32 bg_Colors_Max = 30;

		private float bf_3DChartAngle = 80;

		/// <summary>
		/// True only while a Form_Display overload is building the chart; OnResize reads it.
		/// </summary>
		private bool bf_FirstTime = false;
		private bool bf_IsRunning = false;
		/// <summary>
		/// Gates the rebuild in the parameterless Form_Display. It starts true and only the
		/// Form_Dirty setter changes it, so that overload rebuilds on every call unless the host
		/// clears it.
		/// </summary>
		private bool bf_Dirty = true;
		/// <summary>
		/// Held for the host through Form_Owner; nothing else in this class reads it.
		/// </summary>
		private IWin32Window bf_Owner = null;

		private IContainer components;
		/// <summary>
		/// Both areas are created and named in InitializeComponent. The Report methods mostly look
		/// them up as "ChartArea_Line" and "ChartArea_Bar", so these fields and those strings must
		/// stay in step.
		/// </summary>
		private ChartArea ChartArea_Line;
		private ChartArea ChartArea_Bar;
		private Chart Chart_2;

		#endregion

		/// <summary>
		/// InitializeComponent must run first so Chart_2 and its areas exist; the style tables are
		/// filled afterwards and are only read when ReportGameType draws.
		/// </summary>
		public ctlChart()
		{
			InitializeComponent();

			InitializePersonalizedChartData();
		}

		#region Properties
		/// <summary>
		/// Stores the window handed in by the host and returns it unchanged.
		/// </summary>
		public IWin32Window Form_Owner
		{
			get { return this.bf_Owner; }
			set { this.bf_Owner = value; }
		}

		private void debug_ (string _Text)
		{
			if (AppSettings.Application_DebugMode)
			{
				FileFunctions.WriteText(AppSettings.Application_DebugFileName, _Text);
			}
		}
		/// <summary>
		/// When set to false, Form_Display() skips the rebuild and leaves the current chart on
		/// screen; Form_Display(Int32) does not look at it.
		/// </summary>
		public bool Form_Dirty
		{
			get { return this.bf_Dirty; }
			set { this.bf_Dirty = value; }
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Switches the chart's print document to landscape, then opens the chart's print preview.
		/// The landscape setting stays on the print document's default page settings for later
		/// prints.
		/// </summary>
		public void Form_Print_Preview()
		{
			this.Chart_2.Printing.PrintDocument.DefaultPageSettings.Landscape = true;

			this.Chart_2.Printing.PrintPreview();
		}

		/// <summary>
		/// Picks what to draw from the tree view state in AppSettings. Null and BankRoll_Group
		/// return at once and leave the chart untouched. Each Transaction case clears the chart,
		/// then runs a line report into ChartArea_Line followed by a second report into
		/// ChartArea_Bar; each UserGame case leaves clearing to ReportGameType. Any other state
		/// hides the bar area and draws nothing new.
		/// </summary>
		public void Form_Display()
		{
			// Set before the early-return test so the flag covers the whole call; both exits below
			// reset it.
			this.bf_FirstTime = true;

			// Read once, so the early-return test and the switch see the same value.
			TreeView_ViewState _ViewState = AppSettings.OutlookBar_TreeView_BankRollCtx;
			if (_ViewState == TreeView_ViewState.Null || _ViewState == TreeView_ViewState.BankRoll_Group)
			{
				this.bf_FirstTime = false;
				return;
			}

			// Skipped when the host has marked the chart as up to date through Form_Dirty.
			if (this.bf_Dirty)
			{
				try
				{
					// Hidden first so any state missing from the switch ends with only the line
					// area showing; every listed case turns it back on.
					this.ChartArea_Bar.Visible = false;

					switch (_ViewState)
					{
						// All-transactions view: running win/loss and bank roll lines over time,
						// then win/loss and cash-in columns per game.
						case TreeView_ViewState.Transaction_All:
							this.ChartArea_Bar.Visible = true;
							// clearCharts precedes both reports because ReportBankRoll_Games
							// styles its title as Titles[0], which is its own title only after the
							// clear. The bar report then adds its series beside the line series
							// already in the chart.
							this.clearCharts();
							this.ReportBankRoll_Games();
							this.ReportBankRoll_Bar_Games();
							break;
						// Expense view. The expense lines assign their series to a legend named
						// "ChartArea_Line"; ReportExpense_Pie, run next, is the call that adds a
						// legend with that name.
						case TreeView_ViewState.Transaction_Expense:
							this.ChartArea_Bar.Visible = true;
							this.clearCharts();
							this.ReportExpense_Lines();
							this.ReportExpense_Pie();
							break;
						// Deposit view: running deposit and bank roll lines, then deposit columns
						// per venue.
						case TreeView_ViewState.Transaction_Deposit:
							this.ChartArea_Bar.Visible = true;
							this.clearCharts();
							this.ReportDeposit_Lines();
							this.ReportBankRoll_Bar_Deposit();
							break;
						// Withdraw view: running withdrawal and bank roll lines, then withdrawal
						// columns per venue.
						case TreeView_ViewState.Transaction_Withdraw:
							this.ChartArea_Bar.Visible = true;
							this.clearCharts();
							this.ReportWithdrawl_Lines();
							this.ReportWithdrawl_Bar_Venue();
							break;
						// No clearCharts here: ReportGameType clears the chart itself before
						// reading its data.
						case TreeView_ViewState.UserGame_Ring:
							this.ChartArea_Bar.Visible = true;
							this.ReportGameType(GameType.Ring);
							break;
						case TreeView_ViewState.UserGame_SitNGo:
							this.ChartArea_Bar.Visible = true;
							this.ReportGameType(GameType.SitAndGo);
							break;
						case TreeView_ViewState.UserGame_Table:
							this.ChartArea_Bar.Visible = true;
							this.ReportGameType(GameType.Table);
							break;
						case TreeView_ViewState.UserGame_Tournament:
							this.ChartArea_Bar.Visible = true;
							this.ReportGameType(GameType.Tournament);
							break;
					}
				}
				catch (Exception _e)
				{
					// Exceptions raised outside a Report method's own try blocks land here; series
					// already added before the failure stay on the chart behind the message box.
					MessageBox.Show(this, "An error has ocurred:  " + _e.Message);
				}
			}
			// Reset on both the normal path and the caught-exception path, since the catch sits
			// inside the method.
			this.bf_FirstTime = false;
		}

		/// <summary>
		/// Draws the rows of the game identified by userGameId, in the line area only. It ignores
		/// bf_Dirty and the tree view state and always clears the chart first.
		/// </summary>
		public void Form_Display(Int32 userGameId)
		{
			this.bf_FirstTime = true;

			try
			{
				// Hidden because ReportPlayerCumulativeWinLoss draws only into ChartArea_Line;
				// only an error or no-data message from that report turns it back on, through
				// clearCharts(string).
				this.ChartArea_Bar.Visible = false;
				this.clearCharts();
				this.ReportPlayerCumulativeWinLoss(userGameId);
			}
			catch (Exception _e)
			{
				MessageBox.Show(this, "An error has ocurred:  " + _e.Message);
			}
			this.bf_FirstTime = false;
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// Sets ten distinct styles in slots 0 to 9 and repeats them through the rest of the
		/// arrays, so every index below bg_Colors_Max has a style and ReportGameType can index
		/// freely up to that bound.
		/// </summary>
		private void InitializePersonalizedChartData()
		{
			// Colors
			this.bg_GameColor[0] = Color.MediumBlue;
			this.bg_GameColor_Marker_HIGHLIGHT3D[0] = Color.Aqua;
			this.bg_GameColor_Marker_Border[0] = Color.Teal;
			this.bg_MarkerStyles[0] = MarkerStyle.Circle;

			this.bg_GameColor[1] = Color.Red;
			this.bg_GameColor_Marker_HIGHLIGHT3D[1] = Color.Gold;
			this.bg_GameColor_Marker_Border[1] = Color.Tomato;
			this.bg_MarkerStyles[1] = MarkerStyle.Cross;

			this.bg_GameColor[2] = Color.DarkOliveGreen;
			this.bg_GameColor_Marker_HIGHLIGHT3D[2] = Color.LimeGreen;
			this.bg_GameColor_Marker_Border[2] = Color.Olive;
			this.bg_MarkerStyles[2] = MarkerStyle.Diamond;

			this.bg_GameColor[3] = Color.DarkMagenta;
			this.bg_GameColor_Marker_HIGHLIGHT3D[3] = Color.Violet;
			this.bg_GameColor_Marker_Border[3] = Color.MediumSlateBlue;
			this.bg_MarkerStyles[3] = MarkerStyle.Square;

			this.bg_GameColor[4] = Color.Brown;
			this.bg_GameColor_Marker_HIGHLIGHT3D[4] = Color.Khaki;
			this.bg_GameColor_Marker_Border[4] = Color.Sienna;
			this.bg_MarkerStyles[4] = MarkerStyle.Triangle;

			this.bg_GameColor[5] = Color.Salmon;
			this.bg_GameColor_Marker_HIGHLIGHT3D[5] = Color.Khaki;
			this.bg_GameColor_Marker_Border[5] = Color.Sienna;
			this.bg_MarkerStyles[5] = MarkerStyle.Star10;

			this.bg_GameColor[6] = Color.DarkGreen;
			this.bg_GameColor_Marker_HIGHLIGHT3D[6] = Color.Wheat;
			this.bg_GameColor_Marker_Border[6] = Color.Olive;
			this.bg_MarkerStyles[6] = MarkerStyle.Star4;

			this.bg_GameColor[7] = Color.DarkGoldenrod;
			this.bg_GameColor_Marker_HIGHLIGHT3D[7] = Color.Yellow;
			this.bg_GameColor_Marker_Border[7] = Color.DarkKhaki;
			this.bg_MarkerStyles[7] = MarkerStyle.Star5;

			this.bg_GameColor[8] = Color.Plum;
			this.bg_GameColor_Marker_HIGHLIGHT3D[8] = Color.Orange;
			this.bg_GameColor_Marker_Border[8] = Color.IndianRed;
			this.bg_MarkerStyles[8] = MarkerStyle.Star6;

			this.bg_GameColor[9] = Color.Gray;
			this.bg_GameColor_Marker_HIGHLIGHT3D[9] = Color.PowderBlue;
			this.bg_GameColor_Marker_Border[9] = Color.DarkGray;
			this.bg_MarkerStyles[9] = MarkerStyle.Circle;

			Int32 x = 0;
			// Starts at Length / 3, which is 10 for arrays of 30, and copies from x cycling 0 to
			// 9: slot 10 copies 0, slot 19 copies 9, slot 20 copies 0 again, up to slot 29. The
			// start relies on the explicit entries above filling exactly the first third of each
			// array.
			for (Int32 i = this.bg_GameColor.Length / 3; i < this.bg_Colors_Max; i++)
			{
				this.bg_GameColor[i] = this.bg_GameColor[x];
				this.bg_GameColor_Marker_HIGHLIGHT3D[i] = this.bg_GameColor_Marker_HIGHLIGHT3D[x];
				this.bg_GameColor_Marker_Border[i] = this.bg_GameColor_Marker_Border[x];
				this.bg_MarkerStyles[i] = this.bg_MarkerStyles[x];

				x = x + 1;

				// Wraps the source index back to the first explicit style once it reaches the end
				// of the explicit block.
				if (x >= (this.bg_GameColor.Length / 3))
				{
					x = 0;
				}
			}
		}
		#endregion

		#region Event Handlers
		private void OnResize(object sender, EventArgs e)
		{
			if (this.bf_FirstTime)
			{
				return;
			}
		}
		#endregion

		#region Common Methods
		/// <summary>
		/// Resets Chart_2 for a new view: removes titles, series, legends and the strip lines on
		/// both areas, then reapplies the area backgrounds. Axis titles, label formats and label
		/// angles are not reset here, so each Report method sets the axis properties it relies on.
		/// </summary>
		private void clearCharts()
		{
			// Clear all Chart objects
			this.Chart_2.Titles.Clear();
			this.Chart_2.Series.Clear();
			this.Chart_2.Legends.Clear();
			this.ChartArea_Line.AxisX.StripLines.Clear();
			this.ChartArea_Line.AxisY.StripLines.Clear();

			// Set the chart areas appearance
			this.ChartArea_Line.BackGradientStyle = GradientStyle.HorizontalCenter;
			// Replaces the TopBottom gradient and colours set in InitializeComponent with the
			// light palette each time the chart is cleared.
			this.ChartArea_Line.BackColor = this.bg_Color_BackgroundLight;
			this.ChartArea_Line.BorderColor = this.bg_Color_Border;
			this.ChartArea_Line.ShadowColor = Color.Transparent;

			this.ChartArea_Bar.AxisX.StripLines.Clear();
			this.ChartArea_Bar.AxisY.StripLines.Clear();

			this.ChartArea_Bar.BackGradientStyle = GradientStyle.HorizontalCenter;
			this.ChartArea_Bar.BackColor = this.bg_Color_BackgroundLight;
			this.ChartArea_Bar.BorderColor = this.bg_Color_Border;
			this.ChartArea_Bar.ShadowColor = Color.Transparent;

			// Reached by name rather than through the ChartArea_Bar field; both refer to the same
			// area, added under that name in InitializeComponent.
			this.Chart_2.ChartAreas["ChartArea_Bar"].AlignmentOrientation = AreaAlignmentOrientations.Vertical;
		}

		/// <summary>
		/// Shows an error or no-data message: replaces every title with chart_Title in bold black
		/// at the top, makes the bar area visible and refreshes. Series, legends and strip lines
		/// already added stay, so a message from the second report of a pair appears over the first
		/// report's series.
		/// </summary>
		private void clearCharts(string chart_Title)
		{
			// Each call creates a new 10-point bold Font from AppSettings.Default_Font_Name.
			Title _Title_Chart = new Title(chart_Title, System.Windows.Forms.DataVisualization.Charting.Docking.Top, new Font(AppSettings.Default_Font_Name, 10, FontStyle.Bold), Color.Black);

			this.Chart_2.Titles.Clear();
			this.Chart_2.Titles.Add(_Title_Chart);
			this.ChartArea_Bar.Visible = true;

			this.Chart_2.Refresh();
		}
		#endregion

		#region Report -> Bank Roll
		/// <summary>
		/// Plots two running totals over time in the line area from SummaryBankRoll: "Bank Roll"
		/// accumulates TotalWinLoss and "Deposit" accumulates BankRoll. Fetch errors and empty
		/// results end in clearCharts(string) with no series added.
		/// </summary>
		private void ReportBankRoll_Games()
		{
			Reports _Reports = null;
			String _Description;
			Double totalWinLoss = 0;
			Double totalExpense = 0;

			try
			{
				// Only the fetch is guarded here; exceptions while building the series further
				// down propagate to the catch in Form_Display.
				_Reports = ReportServices.SummaryBankRoll(AppSettings.App_CampaignCtx);
			}
			catch (Exception _e)
			{
				this.clearCharts("An error has ocurred:  " + _e.Message);
				return;
			}

			if (_Reports.Items.Count == 0)
			{
				this.clearCharts(AppSettings.Message_No_Data);
				return;
			}

			Series series1 = new Series();
			series1.ChartArea = "ChartArea_Line";
			series1.Name = "Bank Roll";
			series1.ChartType = SeriesChartType.Spline;
			series1.BorderColor = this.bg_Color_WinLoss_Border_HIGHLIGHT3D;
			series1.BorderWidth = 2;
			series1.Color = this.bg_Color_WinLoss_HIGHLIGHT3D;
			series1.MarkerSize = 8;
			series1.MarkerStyle = MarkerStyle.Circle;
			series1.MarkerColor = this.bg_Color_WinLoss_MarkerFill;
			series1.MarkerBorderColor = this.bg_Color_WinLoss_MarkerBorder;
			series1.ShadowColor = Color.Gray;
			series1.ShadowOffset = 2;
			series1.YValueType = ChartValueType.Double;
			// X values go in as OLE Automation date doubles from DateTime.ToOADate, matching the
			// Date value type declared for the axis.
			series1.XValueType = ChartValueType.Date;

			Series series2 = new Series();
			series2.ChartArea = "ChartArea_Line";
			series2.Name = "Deposit";
			series2.ChartType = SeriesChartType.Spline;
			series2.BorderColor = this.bg_Color_BankRoll_Fill;
			series2.BorderWidth = 2;
			series2.Color = this.bg_Color_BankRoll_Border;
			series2.MarkerSize = 8;
			series2.MarkerStyle = MarkerStyle.Cross;
			series2.MarkerColor = this.bg_Color_BankRoll_MarkerFill;
			series2.MarkerBorderColor = this.bg_Color_BankRoll_MarkerBorder;
			series2.ShadowColor = Color.Gray;
			series2.ShadowOffset = 2;
			series2.YValueType = ChartValueType.Double;
			series2.XValueType = ChartValueType.Date;

			// Both totals run over the rows in the order returned. With TotalWinLoss 10, 0, -5 and
			// BankRoll 100, 50, 0, "Bank Roll" gets points 10 and 5 at the first and third dates,
			// while "Deposit" gets 100, 150, 150 at all three.
			for (Int32 i = 0; i < _Reports.Items.Count; i++)
			{
				Report _Report = (Report)_Reports.Items[i];
				totalWinLoss = totalWinLoss + _Report.TotalWinLoss;
				totalExpense = totalExpense + _Report.BankRoll;

				// Rows with zero win/loss add no point, so the spline joins only dates where the
				// win/loss moved; adding zero leaves the running total as it was.
				if (_Report.TotalWinLoss != 0)
				{
					series1.Points.AddXY(_Report.DateEnquiry.ToOADate(), totalWinLoss);
				}

				series2.Points.AddXY(_Report.DateEnquiry.ToOADate(), totalExpense);
			}

			_Description = "Bank Roll Evolution";
			this.Chart_2.Titles.Add(_Description);
			// Index 0 is this method's title only because clearCharts() emptied Titles just before
			// this report ran in Form_Display.
			this.Chart_2.Titles[0].Font = new Font(AppSettings.Default_Font_Name, 12, FontStyle.Bold);

			// Label font, format and angle are reapplied on every draw because clearCharts()
			// leaves axis styling alone; date labels use AppSettings.App_DateFormat_Chart at a -30
			// degree angle.
			this.Chart_2.ChartAreas["ChartArea_Line"].AxisX.IsLabelAutoFit = true;
			this.Chart_2.ChartAreas["ChartArea_Line"].AxisX.LabelStyle.Font = new Font(AppSettings.Default_Font_Name, 8.25F, FontStyle.Regular);
			this.Chart_2.ChartAreas["ChartArea_Line"].AxisX.LabelStyle.Format = AppSettings.App_DateFormat_Chart;
			this.Chart_2.ChartAreas["ChartArea_Line"].AxisX.LabelStyle.Angle = -30;
			this.Chart_2.ChartAreas["ChartArea_Line"].AxisY.IsLabelAutoFit = true;
			this.Chart_2.ChartAreas["ChartArea_Line"].AxisY.LabelStyle.Font = new Font(AppSettings.Default_Font_Name, 8.25F, FontStyle.Regular);
			// The Y axis uses the shared number format AppSettings.Default_DoubleString, the same
			// one the bar reports apply to their Y axis.
			this.Chart_2.ChartAreas["ChartArea_Line"].AxisY.LabelStyle.Format = AppSettings.Default_DoubleString;

			// Min and max are taken over all rows, including those skipped by the zero test, so
			// the axis title can span dates that carry no win/loss point.
			DateTime minDate = this.myMinDateEnquiry(_Reports);
			DateTime maxDate = this.myMaxDateEnquiry(_Reports);
			String sDate = minDate.ToString(AppSettings.App_DateFormat_Chart) + " / " + maxDate.ToString(AppSettings.App_DateFormat_Chart);
			this.Chart_2.ChartAreas["ChartArea_Line"].AxisX.Title = "Date From " + sDate + AppSettings.Application_NewLine;
			this.Chart_2.ChartAreas["ChartArea_Line"].AxisX.TitleFont = new Font(AppSettings.Default_Font_Name, 8.25F, FontStyle.Bold);

			// series2 is added first, so "Deposit" comes before "Bank Roll" in the chart's series
			// order.
			this.Chart_2.Series.Add(series2);
			this.Chart_2.Series.Add(series1);

			this.Chart_2.Refresh();
		}

		/// <summary>
		/// Draws one pair of columns per row of ReportGames in the bar area: "Cash In" from
		/// TotalCashIn and "Win/Loss" from TotalWinLoss. Both points of a pair share the same X
		/// index, so the two columns sit side by side under one category.
		/// </summary>
		private void ReportBankRoll_Bar_Games()
		{
			Reports _Reports = null;

			try
			{
				_Reports = ReportServices.ReportGames(AppSettings.App_CampaignCtx);
			}
			catch (Exception _e)
			{
				this.clearCharts("An error has ocurred:  " + _e.Message);
				return;
			}

			if (_Reports.Items.Count == 0)
			{
				this.clearCharts(AppSettings.Message_No_Data);
				return;
			}

			Series series1 = new Series();
			series1.ChartArea = "ChartArea_Bar";
			series1.Name = "Win/Loss";
			series1.ChartType = SeriesChartType.Column;
			series1.CustomProperties = "";
			series1.BorderWidth = 1;
			series1.Color = this.bg_Color_WinLoss;
			series1.BorderColor = this.bg_Color_WinLoss_Border;
			series1.ShadowColor = Color.Gray;
			series1.ShadowOffset = 2;
			series1.BackGradientStyle = GradientStyle.TopBottom;
			series1.YValueType = ChartValueType.Double;
			series1.XValueType = ChartValueType.String;

			Series series2 = new Series();
			series2.ChartArea = "ChartArea_Bar";
			series2.Name = "Cash In";
			series2.ChartType = SeriesChartType.Column;
			series2.CustomProperties = "";
			series2.BorderWidth = 1;
			series2.Color = this.bg_Color_CashIn;
			series2.BorderColor = this.bg_Color_CashIn_Border;
			series2.ShadowColor = Color.Gray;
			series2.ShadowOffset = 2;
			series2.BackGradientStyle = GradientStyle.TopBottom;
			series2.YValueType = ChartValueType.Double;
			series2.XValueType = ChartValueType.String;

			// X indexes run 1, 2, 3 in the order the rows arrive; with three games the pairs sit
			// at X = 1, 2 and 3.
			Int32 PointIndex = 1;
			foreach (Report _Report in _Reports.Items)
			{
				DataPoint dp2 = new DataPoint(PointIndex, _Report.TotalCashIn);
				dp2.CustomProperties = "PieLabelStyle=Inside";
				// Only the Win/Loss point carries the game name, so each category gets one axis
				// label rather than two.
				dp2.AxisLabel = string.Empty;

				DataPoint dp1 = new DataPoint(PointIndex, _Report.TotalWinLoss);
				dp1.CustomProperties = "PieLabelStyle=Inside";
				dp1.AxisLabel = _Report.ObjectName;

				PointIndex = PointIndex + 1;

				series2.Points.Add(dp2);
				series1.Points.Add(dp1);
			}

			this.Chart_2.ChartAreas["ChartArea_Bar"].AxisX.IsLabelAutoFit = true;
			this.Chart_2.ChartAreas["ChartArea_Bar"].AxisX.LabelStyle.Font = new Font(AppSettings.Default_Font_Name, 8.25F, FontStyle.Regular);
			this.Chart_2.ChartAreas["ChartArea_Bar"].AxisX.LabelStyle.Angle = -30;
			this.Chart_2.ChartAreas["ChartArea_Bar"].AxisX.Title = "Games";
			this.Chart_2.ChartAreas["ChartArea_Bar"].AxisX.TitleFont = new Font(AppSettings.Default_Font_Name, 8.25F, FontStyle.Bold);

			// Add legends 
			Legend _Legend = new Legend();
			// A single legend named "ChartArea_Line" is added, docked to the right; it is the only
			// legend this view creates, and clearCharts() removes it before the next view.
			_Legend.IsTextAutoFit = false;
			_Legend.BackColor = Color.Transparent;
			_Legend.Font = new Font(AppSettings.Default_Font_Name, 8.25F, FontStyle.Regular);
			_Legend.TitleFont = new Font(AppSettings.Default_Font_Name, 10, FontStyle.Regular);
			_Legend.Name = "ChartArea_Line";
			_Legend.Docking = Docking.Right;
			_Legend.LegendStyle = LegendStyle.Table;
			_Legend.Alignment = StringAlignment.Center;
			this.Chart_2.Legends.Add(_Legend);

			// Cash In is added before Win/Loss, so it precedes it in the series order.
			this.Chart_2.Series.Add(series2);
			this.Chart_2.Series.Add(series1);
			this.Chart_2.Refresh();
		}

		private void ReportBankRoll_Games_StatisticsLines()
		{
			Reports _Reports = null;

			try
			{
				_Reports = ReportServices.SummaryBankRoll(AppSettings.App_CampaignCtx);
			}
			catch (Exception _e)
			{
				this.clearCharts("An error has ocurred:  " + _e.Message);
				return;
			}

			if (_Reports.Items.Count == 0)
			{
				this.clearCharts(AppSettings.Message_No_Data);
				return;
			}

			Series series1 = new Series();
			series1.ChartArea = "ChartArea_Line";
			series1.Name = "Bank Roll";
			series1.ChartType = SeriesChartType.Spline;
			series1.BorderColor = this.bg_Color_WinLoss_Border_HIGHLIGHT3D;
			series1.BorderWidth = 2;
			series1.Color = this.bg_Color_WinLoss_HIGHLIGHT3D;
			series1.MarkerSize = 8;
			series1.MarkerStyle = MarkerStyle.Circle;
			series1.MarkerColor = this.bg_Color_WinLoss_MarkerFill;
			series1.MarkerBorderColor = this.bg_Color_WinLoss_MarkerBorder;
			series1.ShadowColor = Color.Gray;
			series1.ShadowOffset = 2;
			series1.YValueType = ChartValueType.Double;
			series1.XValueType = ChartValueType.Date;

			Series series2 = new Series();
			series2.ChartArea = "ChartArea_Line";
			series2.Name = "Deposit";
			series2.ChartType = SeriesChartType.Spline;
			series2.BorderColor = this.bg_Color_BankRoll_Fill;
			series2.BorderWidth = 2;
			series2.Color = this.bg_Color_BankRoll_Border;
			series2.MarkerSize = 8;
			series2.MarkerStyle = MarkerStyle.Cross;
			series2.MarkerColor = this.bg_Color_BankRoll_MarkerFill;
			series2.MarkerBorderColor = this.bg_Color_BankRoll_MarkerBorder;
			series2.ShadowColor = Color.Gray;
			series2.ShadowOffset = 2;
			series2.YValueType = ChartValueType.Double;
			series2.XValueType = ChartValueType.Date;

			Series series3 = new Series();
			series3.ChartArea = "ChartArea_Line";
			series3.Name = "Expense";
			series3.ChartType = SeriesChartType.Line;
			series3.BorderColor = this.bg_Color_CashIn_Border_HIGHLIGHT3D;
			series3.BorderWidth = 2;
			series3.Color = this.bg_Color_CashIn_HIGHLIGHT3D;
			series3.MarkerSize = 8;
			series3.MarkerStyle = MarkerStyle.Diamond;
			series3.MarkerColor = this.bg_Color_CashIn_MarkerFill;
			series3.MarkerBorderColor = this.bg_Color_CashIn_MarkerBorder;
			series3.ShadowColor = Color.Gray;
			series3.ShadowOffset = 2;
			series3.YValueType = ChartValueType.Double;
			series3.XValueType = ChartValueType.Date;

			Series series4 = new Series();
			series4.ChartArea = "ChartArea_Line";
			series4.Name = "Withdrawl";
			series4.ChartType = SeriesChartType.Line;
			series4.BorderColor = this.bg_Color_TimesPlayed_Border_HIGHLIGHT3D;
			series4.BorderWidth = 2;
			series4.Color = this.bg_Color_TimesPlayed_HIGHLIGHT3D;
			series4.MarkerSize = 8;
			series4.MarkerStyle = MarkerStyle.Square;
			series4.MarkerColor = this.bg_Color_TimesPlayed_MarkerFill;
			series4.MarkerBorderColor = this.bg_Color_TimesPlayed_MarkerBorder;
			series4.ShadowColor = Color.Gray;
			series4.ShadowOffset = 2;
			series4.YValueType = ChartValueType.Double;
			series4.XValueType = ChartValueType.Date;

			Series series5 = new Series();
			series5.ChartArea = "ChartArea_Line";
			series5.Name = "Game Play";
			series5.ChartType = SeriesChartType.Line;
			series5.BorderColor = this.bg_Color_Deposit_Border_HIGHLIGHT3D;
			series5.BorderWidth = 2;
			series5.Color = this.bg_Color_Deposit_HIGHLIGHT3D;
			series5.MarkerSize = 8;
			series5.MarkerStyle = MarkerStyle.Triangle;
			series5.MarkerColor = this.bg_Color_Deposit_MarkerFill;
			series5.MarkerBorderColor = this.bg_Color_Deposit_MarkerBorder;
			series5.ShadowColor = Color.Gray;
			series5.ShadowOffset = 2;
			series5.YValueType = ChartValueType.Double;
			series5.XValueType = ChartValueType.Date;

			double totalExpense_Line = 0;
			double totalWithdrawl_Line = 0;
			double totalDeposit_Line = 0;
			double totalWinLoss_Line = 0;
			double totalBankRoll_Line = 0;

			foreach (Report _Report in _Reports.Items)
			{
				totalExpense_Line = totalExpense_Line + _Report.TotalExpense;
				totalWithdrawl_Line = totalWithdrawl_Line + _Report.TotalWithdrawl;
				totalDeposit_Line = totalDeposit_Line + _Report.TotalDeposit;
				totalWinLoss_Line = totalWinLoss_Line + _Report.TotalWinLoss;
				totalBankRoll_Line = totalBankRoll_Line + _Report.BankRoll;

				if (_Report.TotalExpense > 0)
				{
					series4.Points.AddXY(_Report.DateEnquiry.ToOADate(), totalExpense_Line);
				}

				if (_Report.TotalWithdrawl > 0)
				{
					series4.Points.AddXY(_Report.DateEnquiry.ToOADate(), totalWithdrawl_Line);
				}

				if (_Report.TotalDeposit > 0)
				{
					series3.Points.AddXY(_Report.DateEnquiry.ToOADate(), totalDeposit_Line);
				}

				if (_Report.TotalWinLoss != 0)
				{
					series1.Points.AddXY(_Report.DateEnquiry.ToOADate(), totalWinLoss_Line);
				}

				series2.Points.AddXY(_Report.DateEnquiry.ToOADate(), totalBankRoll_Line);
			}

			String _Description = "Bank Roll Evolution";
			this.Chart_2.Titles.Add(_Description);
			this.Chart_2.Titles[0].Font = new Font(AppSettings.Default_Font_Name, 12, FontStyle.Bold);

			this.Chart_2.ChartAreas["ChartArea_Line"].AxisX.IsLabelAutoFit = true;
			this.Chart_2.ChartAreas["ChartArea_Line"].AxisX.LabelStyle.Font = new Font(AppSettings.Default_Font_Name, 8.25F, FontStyle.Regular);
			this.Chart_2.ChartAreas["ChartArea_Line"].AxisX.LabelStyle.Format = AppSettings.App_DateFormat_Chart;
			this.Chart_2.ChartAreas["ChartArea_Line"].AxisX.LabelStyle.Angle = -30;
			this.Chart_2.ChartAreas["ChartArea_Line"].AxisY.IsLabelAutoFit = true;
			this.Chart_2.ChartAreas["ChartArea_Line"].AxisY.LabelStyle.Font = new Font(AppSettings.Default_Font_Name, 8.25F, FontStyle.Regular);
			this.Chart_2.ChartAreas["ChartArea_Line"].AxisY.LabelStyle.Format = AppSettings.Default_DoubleString;

			DateTime minDate = this.myMinDateEnquiry(_Reports);
			DateTime maxDate = this.myMaxDateEnquiry(_Reports);
			String sDate = minDate.ToString(AppSettings.App_DateFormat_Chart) + " / " + maxDate.ToString(AppSettings.App_DateFormat_Chart);
			this.Chart_2.ChartAreas["ChartArea_Line"].AxisX.Title = "Date From " + sDate + AppSettings.Application_NewLine;
			this.Chart_2.ChartAreas["ChartArea_Line"].AxisX.TitleFont = new Font(AppSettings.Default_Font_Name, 8.25F, FontStyle.Bold);

			this.Chart_2.Series.Add(series2);
			this.Chart_2.Series.Add(series1);
			this.Chart_2.Series.Add(series3);
			this.Chart_2.Series.Add(series4);
			this.Chart_2.Series.Add(series5);

			// Add legends 
			Legend _Legend = new Legend();
			_Legend.IsTextAutoFit = false;
			_Legend.BackColor = Color.Transparent;
			_Legend.Font = new Font(AppSettings.Default_Font_Name, 8.25F, FontStyle.Regular);
			_Legend.TitleFont = new Font(AppSettings.Default_Font_Name, 10, FontStyle.Regular);
			_Legend.Name = "ChartArea_Line";
			_Legend.Docking = Docking.Bottom;
			_Legend.LegendStyle = LegendStyle.Table;
			_Legend.Alignment = StringAlignment.Center;
			this.Chart_2.Legends.Add(_Legend);

			this.Chart_2.Refresh();
		}

		/// <summary>
		/// Adds one "Deposit" column per venue row from SummaryBankRoll_ByVenue, valued at
		/// TotalDeposit, in the bar area; it runs after ReportDeposit_Lines in the deposit view.
		/// </summary>
		private void ReportBankRoll_Bar_Deposit()
		{
			Reports _Reports = null;

			try
			{
				_Reports = ReportServices.SummaryBankRoll_ByVenue(AppSettings.App_CampaignCtx);
			}
			catch (Exception _e)
			{
				this.clearCharts("An error has ocurred:  " + _e.Message);
				return;
			}

			if (_Reports.Items.Count == 0)
			{
				this.clearCharts(AppSettings.Message_No_Data);
				return;
			}

			Series series2 = new Series();
			series2.ChartArea = "ChartArea_Bar";
			series2.Name = "Deposit";
			series2.ChartType = SeriesChartType.Column;
			series2.CustomProperties = "";
			series2.BorderWidth = 1;
			series2.Color = this.bg_Color_CashIn;
			series2.BorderColor = this.bg_Color_CashIn_Border;
			series2.ShadowColor = Color.Gray;
			series2.ShadowOffset = 2;
			series2.BackGradientStyle = GradientStyle.TopBottom;
			series2.YValueType = ChartValueType.Double;
			series2.XValueType = ChartValueType.String;

			for (Int32 i = 0; i < _Reports.Items.Count; i++)
			{
				Report _Report = (Report)_Reports.Items[i];

				// X runs from 1 rather than 0, matching the other bar reports; each point is
				// labelled with the row's ObjectName.
				DataPoint dp2 = new DataPoint(i + 1, _Report.TotalDeposit);
				dp2.CustomProperties = "PieLabelStyle=Inside";
				dp2.AxisLabel = _Report.ObjectName;

				series2.Points.Add(dp2);
			}

			this.Chart_2.ChartAreas["ChartArea_Bar"].AxisX.IsLabelAutoFit = true;
			this.Chart_2.ChartAreas["ChartArea_Bar"].AxisX.LabelStyle.Font = new Font(AppSettings.Default_Font_Name, 8.25F, FontStyle.Regular);
			this.Chart_2.ChartAreas["ChartArea_Bar"].AxisX.LabelStyle.Angle = -30;

			this.Chart_2.ChartAreas["ChartArea_Bar"].AxisY.IsLabelAutoFit = true;
			this.Chart_2.ChartAreas["ChartArea_Bar"].AxisY.LabelStyle.Font = new Font(AppSettings.Default_Font_Name, 8.25F, FontStyle.Regular);
			this.Chart_2.ChartAreas["ChartArea_Bar"].AxisY.LabelStyle.Format = AppSettings.Default_DoubleString;
			this.Chart_2.ChartAreas["ChartArea_Bar"].AxisX.Title = "Venues / Bank Roll";
			this.Chart_2.ChartAreas["ChartArea_Bar"].AxisX.TitleFont = new Font(AppSettings.Default_Font_Name, 8.25F, FontStyle.Bold);

			// Add legends 
			Legend _Legend = new Legend();
			_Legend.IsTextAutoFit = false;
			_Legend.BackColor = Color.Transparent;
			_Legend.Font = new Font(AppSettings.Default_Font_Name, 8.25F, FontStyle.Regular);
			_Legend.TitleFont = new Font(AppSettings.Default_Font_Name, 10, FontStyle.Regular);
			_Legend.Name = "ChartArea_Line";
			_Legend.Docking = Docking.Right;
			_Legend.LegendStyle = LegendStyle.Table;
			_Legend.Alignment = StringAlignment.Center;
			this.Chart_2.Legends.Add(_Legend);

			this.Chart_2.Series.Add(series2);
			this.Chart_2.Refresh();
		}

		private void ReportBankRoll_Bar_Venue()
		{
			Reports _Reports = null;

			try
			{
				_Reports = ReportServices.SummaryBankRoll_ByVenue(AppSettings.App_CampaignCtx);
			}
			catch (Exception _e)
			{
				this.clearCharts("An error has ocurred:  " + _e.Message);
				return;
			}

			if (_Reports.Items.Count == 0)
			{
				this.clearCharts(AppSettings.Message_No_Data);
				return;
			}

			Series series1 = new Series();
			series1.ChartArea = "ChartArea_Bar";
			series1.Name = "Bank Roll";
			series1.ChartType = SeriesChartType.Column;
			series1.CustomProperties = "";
			series1.BorderWidth = 1;
			series1.Color = this.bg_Color_CashIn;
			series1.BorderColor = this.bg_Color_CashIn_Border;
			series1.ShadowColor = Color.Gray;
			series1.ShadowOffset = 2;
			series1.BackGradientStyle = GradientStyle.TopBottom;
			series1.YValueType = ChartValueType.Double;
			series1.XValueType = ChartValueType.String;

			Series series2 = new Series();
			series2.ChartArea = "ChartArea_Bar";
			series2.Name = "Deposit";
			series2.ChartType = SeriesChartType.Column;
			series2.CustomProperties = "";
			series2.BorderWidth = 1;
			series2.Color = this.bg_Color_TimesPlayed;
			series2.BorderColor = this.bg_Color_TimesPlayed_Border;
			series2.ShadowColor = Color.Gray;
			series2.ShadowOffset = 2;
			series2.BackGradientStyle = GradientStyle.TopBottom;
			series2.YValueType = ChartValueType.Double;
			series2.XValueType = ChartValueType.String;

			Series series3 = new Series();
			series3.ChartArea = "ChartArea_Bar";
			series3.Name = "Cash In";
			series3.ChartType = SeriesChartType.Column;
			series3.CustomProperties = "";
			series3.BorderWidth = 1;
			series3.Color = this.bg_Color_Deposit_Border;
			series3.BorderColor = this.bg_Color_Deposit_Fill;
			series3.ShadowColor = Color.Gray;
			series3.ShadowOffset = 2;
			series3.BackGradientStyle = GradientStyle.TopBottom;
			series3.YValueType = ChartValueType.Double;
			series3.XValueType = ChartValueType.String;

			Series series4 = new Series();
			series4.ChartArea = "ChartArea_Bar";
			series4.Name = "Win/Loss";
			series4.ChartType = SeriesChartType.Column;
			series4.CustomProperties = "";
			series4.BorderWidth = 1;
			series4.Color = this.bg_Color_WinLoss;
			series4.BorderColor = this.bg_Color_WinLoss_Border;
			series4.ShadowColor = Color.Gray;
			series4.ShadowOffset = 2;
			series4.BackGradientStyle = GradientStyle.TopBottom;
			series4.YValueType = ChartValueType.Double;
			series4.XValueType = ChartValueType.String;

			Int32 PointIndex = 1;
			for (Int32 i = 0; i < _Reports.Items.Count; i++)
			{
				Report _Report = (Report)_Reports.Items[i];

				DataPoint dp1 = new DataPoint(PointIndex, _Report.TotalDeposit);
				dp1.CustomProperties = "LabelStyle=Outside";
				dp1.AxisLabel = _Report.ObjectName;

				DataPoint dp2 = new DataPoint(PointIndex, _Report.TotalWithdrawl);
				dp2.CustomProperties = "LabelStyle=Outside";
				dp2.AxisLabel = _Report.ObjectName;

				DataPoint dp3 = new DataPoint(PointIndex, _Report.TotalExpense);
				dp3.CustomProperties = "LabelStyle=Outside";
				dp3.AxisLabel = _Report.ObjectName;

				DataPoint dp4 = new DataPoint(PointIndex, _Report.TotalWinLoss);
				dp4.CustomProperties = "LabelStyle=Outside";
				dp4.AxisLabel = _Report.ObjectName;

				PointIndex = PointIndex + 1;

				series1.Points.Add(dp1);
				series3.Points.Add(dp3);
				series2.Points.Add(dp2);
				series4.Points.Add(dp4);
			}

			this.Chart_2.ChartAreas["ChartArea_Bar"].AxisX.IsLabelAutoFit = true;
			this.Chart_2.ChartAreas["ChartArea_Bar"].AxisX.LabelStyle.Font = new Font(AppSettings.Default_Font_Name, 8.25F, FontStyle.Regular);
			this.Chart_2.ChartAreas["ChartArea_Bar"].AxisX.LabelStyle.Angle = -30;

			this.Chart_2.ChartAreas["ChartArea_Bar"].AxisY.IsLabelAutoFit = true;
			this.Chart_2.ChartAreas["ChartArea_Bar"].AxisY.LabelStyle.Font = new Font(AppSettings.Default_Font_Name, 8.25F, FontStyle.Regular);
			this.Chart_2.ChartAreas["ChartArea_Bar"].AxisY.LabelStyle.Format = AppSettings.Default_DoubleString;
			this.Chart_2.ChartAreas["ChartArea_Bar"].AxisX.Title = "Venues";
			this.Chart_2.ChartAreas["ChartArea_Bar"].AxisX.TitleFont = new Font(AppSettings.Default_Font_Name, 8.25F, FontStyle.Bold);

			// Add legends 
			Legend _Legend = new Legend();
			_Legend.IsTextAutoFit = false;
			_Legend.BackColor = Color.Transparent;
			_Legend.Font = new Font(AppSettings.Default_Font_Name, 8.25F, FontStyle.Regular);
			_Legend.TitleFont = new Font(AppSettings.Default_Font_Name, 10, FontStyle.Regular);
			_Legend.Name = "ChartArea_Line";
			_Legend.Docking = Docking.Bottom;
			_Legend.LegendStyle = LegendStyle.Table;
			_Legend.Alignment = StringAlignment.Center;
			this.Chart_2.Legends.Add(_Legend);

			this.Chart_2.Series.Add(series1);
			this.Chart_2.Series.Add(series3);
			this.Chart_2.Series.Add(series2);
			this.Chart_2.Series.Add(series4);
			this.Chart_2.Refresh();
		}
		#endregion

		#region Report -> Deposit
		/// <summary>
		/// Plots running totals from SummaryBankRoll in the line area: "Bank Roll" accumulates
		/// BankRoll at every row, and "Deposit" accumulates TotalDeposit but only adds a point on
		/// rows where a deposit was made.
		/// </summary>
		private void ReportDeposit_Lines()
		{
			Reports _Reports = null;

			try
			{
				_Reports = ReportServices.SummaryBankRoll(AppSettings.App_CampaignCtx);
			}
			catch (Exception _e)
			{
				this.clearCharts("An error has ocurred:  " + _e.Message);
				return;
			}

			if (_Reports.Items.Count == 0)
			{
				this.clearCharts(AppSettings.Message_No_Data);
				return;
			}

			Series series1 = new Series();
			series1.ChartArea = "ChartArea_Line";
			series1.Name = "Bank Roll";
			series1.ChartType = SeriesChartType.Spline;
			series1.BorderColor = this.bg_Color_BankRoll_Fill;
			series1.BorderWidth = 2;
			series1.Color = this.bg_Color_BankRoll_Border;
			series1.MarkerSize = 8;
			series1.MarkerStyle = MarkerStyle.Cross;
			series1.MarkerColor = this.bg_Color_BankRoll_MarkerFill;
			series1.MarkerBorderColor = this.bg_Color_BankRoll_MarkerBorder;
			series1.ShadowColor = Color.Gray;
			series1.ShadowOffset = 2;
			series1.YValueType = ChartValueType.Double;
			series1.XValueType = ChartValueType.Date;

			Series series2 = new Series();
			series2.ChartArea = "ChartArea_Line";
			series2.Name = "Deposit";
			series2.ChartType = SeriesChartType.Line;
			series2.BorderColor = this.bg_Color_CashIn_Border_HIGHLIGHT3D;
			series2.BorderWidth = 2;
			series2.Color = this.bg_Color_CashIn_HIGHLIGHT3D;
			series2.MarkerSize = 8;
			series2.MarkerStyle = MarkerStyle.Diamond;
			series2.MarkerColor = this.bg_Color_CashIn_MarkerFill;
			series2.MarkerBorderColor = this.bg_Color_CashIn_MarkerBorder;
			series2.ShadowColor = Color.Gray;
			series2.ShadowOffset = 2;
			series2.YValueType = ChartValueType.Double;
			series2.XValueType = ChartValueType.Date;

			double totalBankRoll = 0;
			double totalDeposit = 0;

			// Example: deposits 0, 200, 0, 50 give the Deposit series two points, 200 and 250, at
			// the second and fourth dates, while Bank Roll gets four points.
			foreach (Report _Report in _Reports.Items)
			{
				totalBankRoll = totalBankRoll + _Report.BankRoll;
				totalDeposit = totalDeposit + _Report.TotalDeposit;
				// Zero and negative deposits add no point, yet a negative value still lowers the
				// running total that the next point shows.
				if (_Report.TotalDeposit > 0)
				{
					series2.Points.AddXY(_Report.DateEnquiry.ToOADate(), totalDeposit);
				}
				series1.Points.AddXY(_Report.DateEnquiry.ToOADate(), totalBankRoll);
			}

			String _Description = "Deposit Evolution";
			this.Chart_2.Titles.Add(_Description);
			this.Chart_2.Titles[0].Font = new Font(AppSettings.Default_Font_Name, 12, FontStyle.Bold);

			this.Chart_2.ChartAreas["ChartArea_Line"].AxisX.IsLabelAutoFit = true;
			this.Chart_2.ChartAreas["ChartArea_Line"].AxisX.LabelStyle.Font = new Font(AppSettings.Default_Font_Name, 8.25F, FontStyle.Regular);
			this.Chart_2.ChartAreas["ChartArea_Line"].AxisX.LabelStyle.Format = AppSettings.App_DateFormat_Chart;
			this.Chart_2.ChartAreas["ChartArea_Line"].AxisX.LabelStyle.Angle = -30;
			this.Chart_2.ChartAreas["ChartArea_Line"].AxisY.IsLabelAutoFit = true;
			this.Chart_2.ChartAreas["ChartArea_Line"].AxisY.LabelStyle.Font = new Font(AppSettings.Default_Font_Name, 8.25F, FontStyle.Regular);
			this.Chart_2.ChartAreas["ChartArea_Line"].AxisY.LabelStyle.Format = AppSettings.Default_DoubleString;

			DateTime minDate = this.myMinDateEnquiry(_Reports);
			DateTime maxDate = this.myMaxDateEnquiry(_Reports);
			String sDate = minDate.ToString(AppSettings.App_DateFormat_Chart) + " / " + maxDate.ToString(AppSettings.App_DateFormat_Chart);
			this.Chart_2.ChartAreas["ChartArea_Line"].AxisX.Title = "Date From " + sDate + AppSettings.Application_NewLine;
			this.Chart_2.ChartAreas["ChartArea_Line"].AxisX.TitleFont = new Font(AppSettings.Default_Font_Name, 8.25F, FontStyle.Bold);
			this.Chart_2.Series.Add(series1);
			this.Chart_2.Series.Add(series2);
			this.Chart_2.Refresh();
		}
		#endregion

		#region Report -> Withdrawl
		/// <summary>
		/// Same shape as ReportDeposit_Lines with TotalWithdrawl in place of TotalDeposit: the
		/// Withdrawl line gets a point only on rows with a positive withdrawal, while Bank Roll
		/// gets one per row.
		/// </summary>
		private void ReportWithdrawl_Lines()
		{
			Reports _Reports = null;

			try
			{
				_Reports = ReportServices.SummaryBankRoll(AppSettings.App_CampaignCtx);
			}
			catch (Exception _e)
			{
				this.clearCharts("An error has ocurred:  " + _e.Message);
				return;
			}

			if (_Reports.Items.Count == 0)
			{
				this.clearCharts(AppSettings.Message_No_Data);
				return;
			}

			Series series1 = new Series();
			series1.ChartArea = "ChartArea_Line";
			series1.Name = "Bank Roll";
			series1.ChartType = SeriesChartType.Spline;
			series1.BorderColor = this.bg_Color_BankRoll_Fill;
			series1.BorderWidth = 2;
			series1.Color = this.bg_Color_BankRoll_Border;
			series1.MarkerSize = 8;
			series1.MarkerStyle = MarkerStyle.Cross;
			series1.MarkerColor = this.bg_Color_BankRoll_MarkerFill;
			series1.MarkerBorderColor = this.bg_Color_BankRoll_MarkerBorder;
			series1.ShadowColor = Color.Gray;
			series1.ShadowOffset = 2;
			series1.YValueType = ChartValueType.Double;
			series1.XValueType = ChartValueType.Date;

			Series series2 = new Series();
			series2.ChartArea = "ChartArea_Line";
			series2.Name = "Withdrawl";
			series2.ChartType = SeriesChartType.Line;
			series2.BorderColor = this.bg_Color_TimesPlayed_Border_HIGHLIGHT3D;
			series2.BorderWidth = 2;
			series2.Color = this.bg_Color_TimesPlayed_HIGHLIGHT3D;
			series2.MarkerSize = 8;
			series2.MarkerStyle = MarkerStyle.Square;
			series2.MarkerColor = this.bg_Color_TimesPlayed_MarkerFill;
			series2.MarkerBorderColor = this.bg_Color_TimesPlayed_MarkerBorder;
			series2.ShadowColor = Color.Gray;
			series2.ShadowOffset = 2;
			series2.YValueType = ChartValueType.Double;
			series2.XValueType = ChartValueType.Date;

			double totalBankRoll = 0;
			double totalWithdrawl = 0;

			foreach (Report _Report in _Reports.Items)
			{
				totalBankRoll = totalBankRoll + _Report.BankRoll;
				totalWithdrawl = totalWithdrawl + _Report.TotalWithdrawl;
				// Example: withdrawals 30, 0, 20 give points 30 and 50; a row of -10 between them
				// would add no point but would make the second point 40.
				if (_Report.TotalWithdrawl > 0)
				{
					series2.Points.AddXY(_Report.DateEnquiry.ToOADate(), totalWithdrawl);
				}
				series1.Points.AddXY(_Report.DateEnquiry.ToOADate(), totalBankRoll);
			}

			String _Description = "Withdrawl Evolution";
			this.Chart_2.Titles.Add(_Description);
			this.Chart_2.Titles[0].Font = new Font(AppSettings.Default_Font_Name, 12, FontStyle.Bold);

			this.Chart_2.ChartAreas["ChartArea_Line"].AxisX.IsLabelAutoFit = true;
			this.Chart_2.ChartAreas["ChartArea_Line"].AxisX.LabelStyle.Font = new Font(AppSettings.Default_Font_Name, 8.25F, FontStyle.Regular);
			this.Chart_2.ChartAreas["ChartArea_Line"].AxisX.LabelStyle.Format = AppSettings.App_DateFormat_Chart;
			this.Chart_2.ChartAreas["ChartArea_Line"].AxisX.LabelStyle.Angle = -30;
			this.Chart_2.ChartAreas["ChartArea_Line"].AxisY.IsLabelAutoFit = true;
			this.Chart_2.ChartAreas["ChartArea_Line"].AxisY.LabelStyle.Font = new Font(AppSettings.Default_Font_Name, 8.25F, FontStyle.Regular);
			this.Chart_2.ChartAreas["ChartArea_Line"].AxisY.LabelStyle.Format = AppSettings.Default_DoubleString;

			DateTime minDate = this.myMinDateEnquiry(_Reports);
			DateTime maxDate = this.myMaxDateEnquiry(_Reports);
			String sDate = minDate.ToString(AppSettings.App_DateFormat_Chart) + " / " + maxDate.ToString(AppSettings.App_DateFormat_Chart);
			this.Chart_2.ChartAreas["ChartArea_Line"].AxisX.Title = "Date From " + sDate + AppSettings.Application_NewLine;
			this.Chart_2.ChartAreas["ChartArea_Line"].AxisX.TitleFont = new Font(AppSettings.Default_Font_Name, 8.25F, FontStyle.Bold);
			this.Chart_2.Series.Add(series1);
			this.Chart_2.Series.Add(series2);
			this.Chart_2.Refresh();
		}

		/// <summary>
		/// Adds one "Withdrawl" column per venue row from SummaryBankRoll_ByVenue, valued at
		/// TotalWithdrawl, with X indexes from 1 and the venue's ObjectName as its axis label.
		/// </summary>
		private void ReportWithdrawl_Bar_Venue()
		{
			Reports _Reports = null;

			try
			{
				_Reports = ReportServices.SummaryBankRoll_ByVenue(AppSettings.App_CampaignCtx);
			}
			catch (Exception _e)
			{
				this.clearCharts("An error has ocurred:  " + _e.Message);
				return;
			}

			if (_Reports.Items.Count == 0)
			{
				this.clearCharts(AppSettings.Message_No_Data);
				return;
			}

			Series series1 = new Series();
			series1.ChartArea = "ChartArea_Bar";
			series1.Name = "Withdrawl";
			series1.ChartType = SeriesChartType.Column;
			series1.CustomProperties = "";
			series1.BorderWidth = 1;
			series1.Color = this.bg_Color_TimesPlayed;
			series1.BorderColor = this.bg_Color_TimesPlayed_Border;
			series1.ShadowColor = Color.Gray;
			series1.ShadowOffset = 2;
			series1.BackGradientStyle = GradientStyle.TopBottom;
			series1.YValueType = ChartValueType.Double;
			series1.XValueType = ChartValueType.String;

			Int32 PointIndex = 1;
			foreach (Report _Report in _Reports.Items)
			{
				DataPoint dp1 = new DataPoint(PointIndex, _Report.TotalWithdrawl);
				dp1.CustomProperties = "PieLabelStyle=Inside";
				dp1.AxisLabel = _Report.ObjectName;
				PointIndex = PointIndex + 1;

				series1.Points.Add(dp1);
			}

			this.Chart_2.ChartAreas["ChartArea_Bar"].AxisX.IsLabelAutoFit = true;
			this.Chart_2.ChartAreas["ChartArea_Bar"].AxisX.LabelStyle.Font = new Font(AppSettings.Default_Font_Name, 8.25F, FontStyle.Regular);
			this.Chart_2.ChartAreas["ChartArea_Bar"].AxisX.LabelStyle.Angle = -30;

			this.Chart_2.ChartAreas["ChartArea_Bar"].AxisY.IsLabelAutoFit = true;
			this.Chart_2.ChartAreas["ChartArea_Bar"].AxisY.LabelStyle.Font = new Font(AppSettings.Default_Font_Name, 8.25F, FontStyle.Regular);
			this.Chart_2.ChartAreas["ChartArea_Bar"].AxisY.LabelStyle.Format = AppSettings.Default_DoubleString;
			this.Chart_2.ChartAreas["ChartArea_Bar"].AxisX.Title = "Venues / Withdrawl";
			this.Chart_2.ChartAreas["ChartArea_Bar"].AxisX.TitleFont = new Font(AppSettings.Default_Font_Name, 8.25F, FontStyle.Bold);

			// Add legends 
			Legend _Legend = new Legend();
			_Legend.IsTextAutoFit = false;
			_Legend.BackColor = Color.Transparent;
			_Legend.Font = new Font(AppSettings.Default_Font_Name, 8.25F, FontStyle.Regular);
			_Legend.TitleFont = new Font(AppSettings.Default_Font_Name, 10, FontStyle.Regular);
			_Legend.Name = "ChartArea_Line";
			_Legend.Docking = Docking.Right;
			_Legend.LegendStyle = LegendStyle.Table;
			_Legend.Alignment = StringAlignment.Center;
			this.Chart_2.Legends.Add(_Legend);

			this.Chart_2.Series.Add(series1);
			this.Chart_2.Refresh();
		}
		#endregion

		#region Report -> ReportExpense
		/// <summary>
		/// Plots running BankRoll and running TotalExpense from SummaryBankRoll in the line area;
		/// the Expense line adds a point only on rows with a positive expense. Both series name the
		/// legend "ChartArea_Line", which ReportExpense_Pie adds afterwards in the expense view.
		/// </summary>
		private void ReportExpense_Lines()
		{
			Reports _Reports = null;

			try
			{
				_Reports = ReportServices.SummaryBankRoll(AppSettings.App_CampaignCtx);
			}
			catch (Exception _e)
			{
				this.clearCharts("An error has ocurred:  " + _e.Message);
				return;
			}

			if (_Reports.Items.Count == 0)
			{
				this.clearCharts(AppSettings.Message_No_Data);
				return;
			}

			Series series1 = new Series();
			series1.ChartArea = "ChartArea_Line";
			series1.Name = "Bank Roll";
			series1.Legend = "ChartArea_Line";
			series1.ChartType = SeriesChartType.Spline;
			series1.BorderColor = this.bg_Color_BankRoll_Fill;
			series1.BorderWidth = 2;
			series1.Color = this.bg_Color_BankRoll_Border;
			series1.MarkerSize = 8;
			series1.MarkerStyle = MarkerStyle.Cross;
			series1.MarkerColor = this.bg_Color_BankRoll_MarkerFill;
			series1.MarkerBorderColor = this.bg_Color_BankRoll_MarkerBorder;
			series1.ShadowColor = Color.Gray;
			series1.ShadowOffset = 2;
			series1.YValueType = ChartValueType.Double;
			series1.XValueType = ChartValueType.Date;

			Series series2 = new Series();
			series2.ChartArea = "ChartArea_Line";
			series2.Name = "Expense";
			series2.Legend = "ChartArea_Line";
			series2.ChartType = SeriesChartType.Line;
			series2.BorderColor = this.bg_Color_Deposit_Border_HIGHLIGHT3D;
			series2.BorderWidth = 2;
			series2.Color = this.bg_Color_Deposit_HIGHLIGHT3D;
			series2.MarkerSize = 8;
			series2.MarkerStyle = MarkerStyle.Triangle;
			series2.MarkerColor = this.bg_Color_Deposit_MarkerFill;
			series2.MarkerBorderColor = this.bg_Color_Deposit_MarkerBorder;
			series2.ShadowColor = Color.Gray;
			series2.ShadowOffset = 2;
			series2.YValueType = ChartValueType.Double;
			series2.XValueType = ChartValueType.Date;

			double totalExpense = 0;
			double totalBankRoll = 0;

			foreach (Report _Report in _Reports.Items)
			{
				totalExpense = totalExpense + _Report.TotalExpense;
				totalBankRoll = totalBankRoll + _Report.BankRoll;
				// Example: expenses 15, 0, 5 give Expense points 15 and 20 at the first and third
				// dates, while Bank Roll gets three points.
				if (_Report.TotalExpense > 0)
				{
					series2.Points.AddXY(_Report.DateEnquiry.ToOADate(), totalExpense);
				}
				series1.Points.AddXY(_Report.DateEnquiry.ToOADate(), totalBankRoll);
			}

			String _Description = "Expense Evolution";
			this.Chart_2.Titles.Add(_Description);
			this.Chart_2.Titles[0].Font = new Font(AppSettings.Default_Font_Name, 12, FontStyle.Bold);

			this.Chart_2.ChartAreas["ChartArea_Line"].AxisX.IsLabelAutoFit = true;
			this.Chart_2.ChartAreas["ChartArea_Line"].AxisX.LabelStyle.Font = new Font(AppSettings.Default_Font_Name, 8.25F, FontStyle.Regular);
			this.Chart_2.ChartAreas["ChartArea_Line"].AxisX.LabelStyle.Format = AppSettings.App_DateFormat_Chart;
			this.Chart_2.ChartAreas["ChartArea_Line"].AxisX.LabelStyle.Angle = -30;
			this.Chart_2.ChartAreas["ChartArea_Line"].AxisY.IsLabelAutoFit = true;
			this.Chart_2.ChartAreas["ChartArea_Line"].AxisY.LabelStyle.Font = new Font(AppSettings.Default_Font_Name, 8.25F, FontStyle.Regular);
			this.Chart_2.ChartAreas["ChartArea_Line"].AxisY.LabelStyle.Format = AppSettings.Default_DoubleString;

			DateTime minDate = this.myMinDateEnquiry(_Reports);
			DateTime maxDate = this.myMaxDateEnquiry(_Reports);
			String sDate = minDate.ToString(AppSettings.App_DateFormat_Chart) + " / " + maxDate.ToString(AppSettings.App_DateFormat_Chart);
			this.Chart_2.ChartAreas["ChartArea_Line"].AxisX.Title = "Date From " + sDate + AppSettings.Application_NewLine;
			this.Chart_2.ChartAreas["ChartArea_Line"].AxisX.TitleFont = new Font(AppSettings.Default_Font_Name, 8.25F, FontStyle.Bold);
			this.Chart_2.Series.Add(series1);
			this.Chart_2.Series.Add(series2);
			this.Chart_2.Refresh();
		}

		private void ReportExpense_Bar()
		{
			Reports _Reports = null;

			try
			{
				_Reports = ReportServices.ReportExpense(AppSettings.App_CampaignCtx);
			}
			catch (Exception _e)
			{
				this.clearCharts("An error has ocurred:  " + _e.Message);
				return;
			}

			if (_Reports.Items.Count == 0)
			{
				this.clearCharts(AppSettings.Message_No_Data);
				return;
			}

			Series series1 = new Series();
			series1.ChartArea = "ChartArea_Bar";
			series1.Name = "Expense";
			series1.ChartType = SeriesChartType.Column;
			series1.CustomProperties = "";
			series1.BorderWidth = 1;
			series1.Color = this.bg_Color_Deposit_Border;
			series1.BorderColor = this.bg_Color_Deposit_Fill;
			series1.ShadowColor = Color.Gray;
			series1.ShadowOffset = 2;
			series1.BackGradientStyle = GradientStyle.TopBottom;
			series1.YValueType = ChartValueType.Double;
			series1.XValueType = ChartValueType.String;

			double totalExpense = 0;
			int PointIndex = 1;
			foreach (Report _Report in _Reports.Items)
			{
				totalExpense = totalExpense + _Report.TotalExpense;

				DataPoint dp1 = new DataPoint(PointIndex, _Report.TotalExpense);
				dp1.CustomProperties = "PieLabelStyle=Inside";
				dp1.AxisLabel = _Report.ObjectName;
				PointIndex = PointIndex + 1;

				series1.Points.Add(dp1);
			}

			this.Chart_2.ChartAreas["ChartArea_Bar"].AxisX.IsLabelAutoFit = true;
			this.Chart_2.ChartAreas["ChartArea_Bar"].AxisX.LabelStyle.Font = new Font(AppSettings.Default_Font_Name, 8.25F, FontStyle.Regular);
			this.Chart_2.ChartAreas["ChartArea_Bar"].AxisX.LabelStyle.Angle = -30;

			this.Chart_2.ChartAreas["ChartArea_Bar"].AxisY.IsLabelAutoFit = true;
			this.Chart_2.ChartAreas["ChartArea_Bar"].AxisY.LabelStyle.Font = new Font(AppSettings.Default_Font_Name, 8.25F, FontStyle.Regular);
			this.Chart_2.ChartAreas["ChartArea_Bar"].AxisY.LabelStyle.Format = AppSettings.Default_DoubleString;
			this.Chart_2.ChartAreas["ChartArea_Bar"].AxisX.Title = "Expense";
			this.Chart_2.ChartAreas["ChartArea_Bar"].AxisX.TitleFont = new Font(AppSettings.Default_Font_Name, 8.25F, FontStyle.Bold);

			// Add legends 
			Legend _Legend = new Legend();
			_Legend.IsTextAutoFit = false;
			_Legend.BackColor = Color.Transparent;
			_Legend.Font = new Font(AppSettings.Default_Font_Name, 8.25F, FontStyle.Regular);
			_Legend.TitleFont = new Font(AppSettings.Default_Font_Name, 10, FontStyle.Regular);
			_Legend.Name = "ChartArea_Line";
			_Legend.Docking = Docking.Bottom;
			_Legend.LegendStyle = LegendStyle.Table;
			_Legend.Alignment = StringAlignment.Center;
			this.Chart_2.Legends.Add(_Legend);

			this.Chart_2.Series.Add(series1);
			this.Chart_2.Refresh();
		}

		/// <summary>
		/// Draws a pie of ReportExpense rows in the bar area, one slice per row sized by
		/// TotalExpense, each slice labelled with its formatted amount and ObjectName and listed in
		/// the legend by ObjectName.
		/// </summary>
		private void ReportExpense_Pie()
		{
			Reports _Reports = null;

			try
			{
				_Reports = ReportServices.ReportExpense(AppSettings.App_CampaignCtx);
			}
			catch (Exception _e)
			{
				this.clearCharts("An error has ocurred:  " + _e.Message);
				return;
			}

			if (_Reports.Items.Count == 0)
			{
				this.clearCharts(AppSettings.Message_No_Data);
				return;
			}

			Series series1 = new Series();
			series1.ChartArea = "ChartArea_Bar";
			series1.Name = "Expense";
			series1.BorderColor = Color.Gray;
			series1.ChartType = SeriesChartType.Pie;
			// Alpha 180 of 255 makes the series colour partly transparent.
			series1.Color = Color.FromArgb(180, 65, 140, 240);
			series1.Label = "{0} (Total:{1}) \n{2} %  ,  {4} ";
			series1.Font = new Font(AppSettings.Default_Font_Name, 8.25F, System.Drawing.FontStyle.Bold);
			series1.MarkerStyle = MarkerStyle.Circle;
			series1.Legend = "";

			Double totalExpense_Pie = 0;
			foreach (Report _Report in _Reports.Items)
			{
				totalExpense_Pie = totalExpense_Pie + _Report.TotalExpense;

				// X is 0 for every slice; a pie sizes its slices from the Y value, so X plays no
				// part.
				DataPoint dp1 = new DataPoint(0, _Report.TotalExpense);
				dp1.CustomProperties = "PieLabelStyle=Outside";
				dp1.IsValueShownAsLabel = false;
				// This per-point Label takes precedence over the series Label template set above.
				dp1.Label = StringFunctions.GetDoubleString(_Report.TotalExpense) + "  -  " + _Report.ObjectName;
				// LegendText gives each slice its own legend entry, the row's ObjectName.
				dp1.LegendText = _Report.ObjectName;
				series1.Points.Add(dp1);
			}

			this.Chart_2.ChartAreas["ChartArea_Bar"].AxisX.IsLabelAutoFit = true;
			this.Chart_2.ChartAreas["ChartArea_Bar"].AxisX.LabelStyle.Font = new Font(AppSettings.Default_Font_Name, 8.25F, FontStyle.Regular);
			this.Chart_2.ChartAreas["ChartArea_Bar"].AxisX.Title = "Expense";
			this.Chart_2.ChartAreas["ChartArea_Bar"].AxisX.TitleFont = new Font(AppSettings.Default_Font_Name, 8.25F, FontStyle.Bold);

			// Add legends 
			Legend _Legend = new Legend();
			_Legend.IsTextAutoFit = false;
			_Legend.BackColor = Color.Transparent;
			_Legend.Font = new Font(AppSettings.Default_Font_Name, 8.25F, FontStyle.Regular);
			_Legend.TitleFont = new Font(AppSettings.Default_Font_Name, 10, FontStyle.Regular);
			_Legend.Name = "ChartArea_Line";
			_Legend.Docking = Docking.Right;
			_Legend.LegendStyle = LegendStyle.Table;
			_Legend.Alignment = StringAlignment.Center;
			this.Chart_2.Legends.Add(_Legend);

			this.Chart_2.Series.Add(series1);
			this.Chart_2.Refresh();
		}
		#endregion

		#region Report -> Player Cumulative Winloss - Line
		/// <summary>
		/// Returns the earliest DateEnquiry in _Reports, or DateTime.MaxValue when there are no
		/// rows. The sentinel lets a caller fold results with a plain less-than test:
		/// ReportGameType keeps its running minimum unchanged for a game whose report list is
		/// empty.
		/// </summary>
		private DateTime myMinDateEnquiry(Reports _Reports)
		{
			DateTime _DateEnquiry = DateTime.MaxValue;
			if (_Reports.Items.Count > 0)
			{
				foreach (Report _Report in _Reports.Items)
				{
					if (_Report.DateEnquiry < _DateEnquiry)
					{
						_DateEnquiry = _Report.DateEnquiry;
					}
				}
			}
			return _DateEnquiry;
		}

		/// <summary>
		/// Mirror of myMinDateEnquiry: the latest DateEnquiry, or DateTime.MinValue for an empty
		/// list. Rows dated day 3 and day 1 give day 3; no rows give MinValue, which never raises a
		/// caller's running maximum.
		/// </summary>
		private DateTime myMaxDateEnquiry(Reports _Reports)
		{
			DateTime _DateEnquiry = DateTime.MinValue;
			if (_Reports.Items.Count > 0)
			{
				foreach (Report _Report in _Reports.Items)
				{
					if (_Report.DateEnquiry > _DateEnquiry)
					{
						_DateEnquiry = _Report.DateEnquiry;
					}
				}
			}
			return _DateEnquiry;
		}

		//Note:This code is used to convert time in long format to double format.
		private double Convertlong(long ticks)
		{
			double ret = 0;
			if (ticks == 0)
			{
				return ret;
			}
			if (ticks < 864000000000L)
			{
				ticks = ticks + 599264352000000000L;
			}
			if (ticks < 31241376000000000L)
			{
				throw new OverflowException();
			}
			long num2 = (ticks - 599264352000000000L) / 10000L;
			if (num2 < 0L)
			{
				long num = num2 % 0x5265c00L;
				if (num != 0L)
				{
					num2 -= (0x5265c00L + num) * 2L;
				}
			}
			return (((double)num2) / 86400000.0);
		}

		/// <summary>
		/// Draws one game's rows from ReportUserGame as a "Bank Roll" line of each row's own
		/// TotalWinLoss, not a running total, then overlays on the Y axis an average strip line and
		/// a band one standard deviation either side of it. The game record from UserGameServices
		/// supplies only the title text.
		/// </summary>
		private void ReportPlayerCumulativeWinLoss(Int32 userGameId)
		{
			Reports _Reports = null;
			UserGame _UserGame = null;

			try
			{
				// Both reads share one try, so a failure in either one produces the error title
				// and no series.
				_Reports = ReportServices.ReportUserGame(AppSettings.App_CampaignCtx, userGameId);
				_UserGame = UserGameServices.Read(userGameId);
			}
			catch (Exception _e)
			{
				this.clearCharts("An error has ocurred:  " + _e.Message);
				return;
			}

			if (_Reports.Items.Count == 0)
			{
				this.clearCharts(AppSettings.Message_No_Data);
				return;
			}

			Series series1 = new Series();
			series1.ChartArea = "ChartArea_Line";
			series1.Name = "Bank Roll";
			series1.ChartType = SeriesChartType.Line;
			series1.BorderColor = this.bg_Color_WinLoss_Border_HIGHLIGHT3D;
			series1.BorderWidth = 2;
			series1.Color = this.bg_Color_WinLoss_HIGHLIGHT3D;
			series1.MarkerSize = 8;
			series1.MarkerStyle = MarkerStyle.Circle;
			series1.MarkerColor = this.bg_Color_WinLoss_MarkerFill;
			series1.MarkerBorderColor = this.bg_Color_WinLoss_MarkerBorder;
			series1.ShadowColor = Color.Gray;
			series1.ShadowOffset = 2;
			series1.YValueType = ChartValueType.Double;
			series1.XValueType = ChartValueType.Date;

			double totalWinLoss = 0;
			// count ends equal to the number of rows, at least 1 here because empty results
			// returned above; it feeds the average below.
			int count = 0;

			foreach (Report _Report in _Reports.Items)
			{
				count++;
				totalWinLoss = totalWinLoss + _Report.TotalWinLoss;

				// The Y value is the row's own TotalWinLoss; totalWinLoss is summed only to
				// compute the average.
				series1.Points.AddXY(_Report.DateEnquiry.ToOADate(), _Report.TotalWinLoss);
			}

			string _Window_Title_Text = "Player Cumulative Win / Loss for " + _UserGame.Name + " Tournament";
			this.Chart_2.Titles.Add(_Window_Title_Text);
			// clearCharts() in Form_Display(Int32) emptied Titles, so index 0 is this title.
			this.Chart_2.Titles[0].Font = new Font(AppSettings.Default_Font_Name, 12, FontStyle.Bold);

			this.Chart_2.ChartAreas["ChartArea_Line"].AxisX.IsLabelAutoFit = true;
			this.Chart_2.ChartAreas["ChartArea_Line"].AxisX.LabelStyle.Font = new Font(AppSettings.Default_Font_Name, 8.25F, FontStyle.Regular);
			this.Chart_2.ChartAreas["ChartArea_Line"].AxisX.LabelStyle.Format = AppSettings.App_DateFormat_Chart;
			this.Chart_2.ChartAreas["ChartArea_Line"].AxisX.LabelStyle.Angle = -30;

			DateTime minDate = this.myMinDateEnquiry(_Reports);
			DateTime maxDate = this.myMaxDateEnquiry(_Reports);
			String sDate = minDate.ToString(AppSettings.App_DateFormat_Chart) + " / " + maxDate.ToString(AppSettings.App_DateFormat_Chart);
			this.Chart_2.ChartAreas["ChartArea_Line"].AxisX.Title = "Date From " + sDate + AppSettings.Application_NewLine;
			this.Chart_2.ChartAreas["ChartArea_Line"].AxisX.TitleFont = new Font(AppSettings.Default_Font_Name, 8.25F, FontStyle.Bold);
			this.Chart_2.ChartAreas["ChartArea_Line"].AxisY.IsLabelAutoFit = true;
			this.Chart_2.ChartAreas["ChartArea_Line"].AxisY.LabelStyle.Font = new Font(AppSettings.Default_Font_Name, 8.25F, FontStyle.Regular);
			this.Chart_2.ChartAreas["ChartArea_Line"].AxisY.LabelStyle.Format = AppSettings.Default_DoubleString;

			// Add legends 
			Legend _Legend = new Legend();
			_Legend.IsTextAutoFit = false;
			_Legend.BackColor = Color.Transparent;
			_Legend.Font = new Font(AppSettings.Default_Font_Name, 8.25F, FontStyle.Regular);
			_Legend.TitleFont = new Font(AppSettings.Default_Font_Name, 10, FontStyle.Regular);
			_Legend.Name = "ChartArea_Line";
			_Legend.Docking = Docking.Bottom;
			// Docked at the bottom here, while the bar reports dock theirs to the right.
			_Legend.LegendStyle = LegendStyle.Table;
			_Legend.Alignment = StringAlignment.Center;
			this.Chart_2.Legends.Add(_Legend);

			//Add the series to the chart
			this.Chart_2.Series.Add(series1);

			// Passes the sum of all rows and the row count to CalculateAverage; rows of 10, -4 and
			// 6 pass a sum of 12 and a count of 3.
			Double _WinLoss_Average = MitaVios.CalculateAverage(totalWinLoss, Convert.ToDouble(count));

			//Create an average StripLine
			StripLine _Ave_StripLine;
			// Each strip line sits in its own try with an empty catch, so a failure there leaves
			// that strip off the chart without affecting the series or the other strip.
			try
			{
				_Ave_StripLine = new StripLine();
				_Ave_StripLine.BackColor = this.bg_Color_Expense_Border;
				_Ave_StripLine.BorderColor = this.bg_Color_Expense_Fill;
				_Ave_StripLine.BorderWidth = 2;
				_Ave_StripLine.Font = new System.Drawing.Font(AppSettings.Default_Font_Name, 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
				_Ave_StripLine.Text = "Win/Loss Ave. " + StringFunctions.GetDoubleString(_WinLoss_Average);
				_Ave_StripLine.TextAlignment = StringAlignment.Near;
				_Ave_StripLine.TextLineAlignment = StringAlignment.Far;
				// With the default zero Interval and StripWidth, the strip is drawn once at
				// IntervalOffset, so its 2-pixel border shows as a horizontal line at the average.
				_Ave_StripLine.IntervalOffset = _WinLoss_Average;

				//Add the strip lines to the first chart area
				this.Chart_2.ChartAreas["ChartArea_Line"].AxisY.StripLines.Add(_Ave_StripLine);
			}
			catch {
			}

			//Create a standard deviation StripLine
			try
			{
				// The statistics run on the series named "Bank Roll" inside Chart_2, which is why
				// series1 is added to the chart before this block; passing true asks for the
				// sample variance.
				double _Variance = this.Chart_2.DataManipulator.Statistics.Variance("Bank Roll", true);
				double _sDev = Math.Sqrt(_Variance);
				double _Median = this.Chart_2.DataManipulator.Statistics.Median("Bank Roll");
				StripLine sDevStripLine = new StripLine();
				sDevStripLine.BackColor = this.bg_Color_Pie_Color;
				sDevStripLine.Font = new Font(AppSettings.Default_Font_Name, 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
				// The band starts one deviation below the average and is two deviations wide: with
				// average 50 and deviation 20 it covers 30 to 70.
				sDevStripLine.IntervalOffset = _WinLoss_Average - _sDev;
				sDevStripLine.StripWidth = 2 * _sDev;
				sDevStripLine.Text = "Std. Dev. " + StringFunctions.GetDoubleString(_sDev);
				sDevStripLine.TextLineAlignment = StringAlignment.Far;
				sDevStripLine.BackGradientStyle = GradientStyle.HorizontalCenter;

				//Add the strip lines to the first chart area
				this.Chart_2.ChartAreas["ChartArea_Line"].AxisY.StripLines.Add(sDevStripLine);
			}
			catch {
			}

			this.Chart_2.Refresh();
		}
		#endregion

		#region Report -> ReportGameType
		/// <summary>
		/// Builds the view for one game type: one line series per game in the line area, plus a
		/// Win/Loss and a Cash In column per game in the bar area, with strip lines from
		/// precomputed Statistics rather than from the plotted points. It clears the chart itself,
		/// so Form_Display calls it without clearing first.
		/// </summary>
		private void ReportGameType(GameType gameType)
		{
			// Start inverted so the first real date found replaces each; if every game's report
			// list is empty they stay at MaxValue and MinValue and the axis title shows those
			// extremes.
			DateTime dateTime_Min = DateTime.MaxValue;
			DateTime dateTime_Max = DateTime.MinValue;
			string _String = string.Empty;

			// Index into the per-game style tables; it advances once per game and wraps at
			// bg_Colors_Max.
			Int32 index = 0;

			Reports _Reports = null;
			UserGames _UserGames = null;
			Statistics _Statistics = null;

			this.clearCharts();

			try
			{
				// The game list always uses the search dates and venue, while the statistics below
				// use them only when App_Search_Enabled is set; otherwise the statistics are read
				// by type alone.
				_UserGames = UserGameServices.ReadAll2(gameType, AppSettings.App_Search_DateFrom, AppSettings.App_Search_DateTo, AppSettings.App_Search_VenueId);
				// Each branch pairs a GameType with its StatisticsType and a title from
				// AppSettings; a type matched by no branch leaves _Statistics null and ends in the
				// no-data message below.
				if (gameType == GameType.Ring)
				{
					if (AppSettings.App_Search_Enabled)
					{
						_Statistics = StatisticsServices.Read(
							GameType.Ring,
							AppSettings.App_Search_DateFrom,
							AppSettings.App_Search_DateTo,
							AppSettings.App_Search_VenueId);
					}
					else
					{
						_Statistics = StatisticsServices.Read(
							StatisticsType.Ring);
					}
					_String = AppSettings.Default_GameType_WSOP_Description;
				}
				else if (gameType == GameType.Table)
				{
					if (AppSettings.App_Search_Enabled)
					{
						_Statistics = StatisticsServices.Read(
							GameType.Table,
							AppSettings.App_Search_DateFrom,
							AppSettings.App_Search_DateTo,
							AppSettings.App_Search_VenueId);
					}
					else
					{
						_Statistics = StatisticsServices.Read(
							StatisticsType.Table);
					}
					_String = AppSettings.Default_GameType_CASINO_Description;
				}
				else if (gameType == GameType.Tournament)
				{
					if (AppSettings.App_Search_Enabled)
					{
						_Statistics = StatisticsServices.Read(
							GameType.Tournament,
							AppSettings.App_Search_DateFrom,
							AppSettings.App_Search_DateTo,
							AppSettings.App_Search_VenueId);
					}
					else
					{
						_Statistics = StatisticsServices.Read(
							StatisticsType.Tournament);
					}
					_String = AppSettings.Default_GameType_TOURNAMENT_Description;
				}
				else if (gameType == GameType.SitAndGo)
				{
					if (AppSettings.App_Search_Enabled)
					{
						_Statistics = StatisticsServices.Read(
							GameType.SitAndGo,
							AppSettings.App_Search_DateFrom,
							AppSettings.App_Search_DateTo,
							AppSettings.App_Search_VenueId);
					}
					else
					{
						_Statistics = StatisticsServices.Read(
								StatisticsType.SitAndGo);
					}
					_String = AppSettings.Default_GameType_SATELLITE_Description;
				}
			}
			catch (Exception _e)
			{
				this.clearCharts("An error has ocurred:  " + _e.Message);
				return;
			}

			// Three separate guards lead to the same no-data title: no games, no statistics, or
			// statistics reporting zero times played.
			if (_UserGames.Items.Count == 0)
			{
				this.clearCharts(AppSettings.Message_No_Data);
				return;
			}

			if (_Statistics == null)
			{
				this.clearCharts(AppSettings.Message_No_Data);
				return;
			}

			if (_Statistics.Total_TimesPlayed == 0)
			{
				this.clearCharts(AppSettings.Message_No_Data);
				return;
			}

			Series series_1 = new Series();
			series_1.ChartArea = "ChartArea_Bar";
			series_1.Name = "Win/Loss";
			series_1.ChartType = SeriesChartType.Column;
			series_1.CustomProperties = "";
			series_1.BorderWidth = 1;
			series_1.Color = this.bg_Color_WinLoss;
			series_1.BorderColor = this.bg_Color_WinLoss_Border;
			series_1.ShadowColor = Color.Gray;
			series_1.ShadowOffset = 2;
			series_1.BackGradientStyle = GradientStyle.TopBottom;
			series_1.YValueType = ChartValueType.Double;
			series_1.XValueType = ChartValueType.String;

			Series series_2 = new Series();
			series_2.ChartArea = "ChartArea_Bar";
			series_2.Name = "Cash In";
			series_2.ChartType = SeriesChartType.Column;
			series_2.CustomProperties = "";
			series_2.BorderWidth = 1;
			series_2.Color = this.bg_Color_CashIn_HIGHLIGHT3D;
			series_2.BorderColor = this.bg_Color_CashIn_Border;
			series_2.ShadowColor = Color.Gray;
			series_2.ShadowOffset = 2;
			series_2.BackGradientStyle = GradientStyle.TopBottom;
			series_2.YValueType = ChartValueType.Double;
			series_2.XValueType = ChartValueType.String;

			try
			{
				double totalWinLoss = 0;
				double totalCashin = 0;
				Int32 PointIndex = 1;
				// Games are drawn in the order returned, and the n-th game takes style slot n - 1
				// until the index wraps.
				foreach (UserGame myUserGame in _UserGames.Items)
				{
					//To display auditing for each and every game
					_Reports = ReportServices.ReportUserGame(AppSettings.App_CampaignCtx, myUserGame.Id);
					// Each game costs one ReportUserGame call inside this loop; a failure anywhere
					// in the loop shows the error title while keeping the line series already
					// added.
					DateTime _DateFrom = myMinDateEnquiry(_Reports);
					if (_DateFrom < dateTime_Min)
					{
						dateTime_Min = _DateFrom;
					}
					DateTime _DateTo = myMaxDateEnquiry(_Reports);
					if (_DateTo > dateTime_Max)
					{
						dateTime_Max = _DateTo;
					}

					Series series_line = new Series();
					series_line.ChartArea = "ChartArea_Line";
					series_line.Name = myUserGame.Name;
					series_line.ChartType = SeriesChartType.Line;
					series_line.BorderColor = Color.DarkGray;
					series_line.BorderWidth = 2;
					// All four style values come from the same slot, so a game's line colour,
					// marker fill, marker border and marker shape always belong together.
					series_line.Color = this.bg_GameColor[index];
					series_line.MarkerSize = 8;
					series_line.MarkerStyle = this.bg_MarkerStyles[index];
					series_line.MarkerColor = this.bg_GameColor_Marker_HIGHLIGHT3D[index];
					series_line.MarkerBorderColor = this.bg_GameColor_Marker_Border[index];

					series_line.ShadowColor = Color.Gray;
					series_line.ShadowOffset = 2;
					series_line.YValueType = ChartValueType.Double;
					series_line.XValueType = ChartValueType.Date;

					// Totals reset per game so each column pair shows that game's own sums.
					// Example: rows with win/loss 30 and -10 and cash in 50 and 50 give a Win/Loss
					// column of 20 and a Cash In column of 100.
					totalWinLoss = 0;
					totalCashin = 0;
					foreach (Report _Report in _Reports.Items)
					{
						totalWinLoss = totalWinLoss + _Report.TotalWinLoss;
						totalCashin = totalCashin + _Report.TotalCashIn;

						// As in the single-game report, each line point is the row's own
						// TotalWinLoss, not the running total.
						series_line.Points.AddXY(_Report.DateEnquiry.ToOADate(), _Report.TotalWinLoss);
					}
					//Add the series to the chart
					this.Chart_2.Series.Add(series_line);

					index = index + 1;
					// Example: after the game in slot 29 the index returns to 0, so with
					// bg_Colors_Max of 30 the 31st game reuses the first game's style.
					if (index >= this.bg_Colors_Max)
					{
						index = 0;
					}

					// dp1 and dp2 share PointIndex so the game's two columns group under one
					// category; only dp1 carries the game name as axis label.
					DataPoint dp1 = new DataPoint(PointIndex, totalWinLoss);
					dp1.CustomProperties = "PieLabelStyle=Inside";
					dp1.AxisLabel = myUserGame.Name;
					DataPoint dp2 = new DataPoint(PointIndex, totalCashin);
					dp2.CustomProperties = "PieLabelStyle=Inside";
					dp2.AxisLabel = string.Empty;

					series_1.Points.Add(dp1);
					series_2.Points.Add(dp2);

					PointIndex = PointIndex + 1;
				}
			}
			catch (Exception _e)
			{
				this.clearCharts("An error has ocurred:  " + _e.Message);
				return;
			}

			// clearCharts() at the top of this method emptied Titles and every failure path has
			// returned, so Titles[0] below is this title.
			this.Chart_2.Titles.Add(_String);
			this.Chart_2.Titles[0].Font = new Font(AppSettings.Default_Font_Name, 12, FontStyle.Bold);

			this.Chart_2.ChartAreas["ChartArea_Line"].AxisX.IsLabelAutoFit = true;
			this.Chart_2.ChartAreas["ChartArea_Line"].AxisX.LabelStyle.Font = new Font(AppSettings.Default_Font_Name, 8.25F, FontStyle.Regular);
			this.Chart_2.ChartAreas["ChartArea_Line"].AxisX.LabelStyle.Format = AppSettings.App_DateFormat_Chart;
			this.Chart_2.ChartAreas["ChartArea_Line"].AxisX.LabelStyle.Angle = -30;

			this.Chart_2.ChartAreas["ChartArea_Line"].AxisY.IsLabelAutoFit = true;
			this.Chart_2.ChartAreas["ChartArea_Line"].AxisY.LabelStyle.Font = new Font(AppSettings.Default_Font_Name, 8.25F, FontStyle.Regular);
			this.Chart_2.ChartAreas["ChartArea_Line"].AxisY.LabelStyle.Format = AppSettings.Default_DoubleString;

			// Uses the min and max folded across all games rather than a single report list.
			String sDate = dateTime_Min.ToString(AppSettings.App_DateFormat_Chart) + " / " + dateTime_Max.ToString(AppSettings.App_DateFormat_Chart);
			this.Chart_2.ChartAreas["ChartArea_Line"].AxisX.Title = "Date From " + sDate + AppSettings.Application_NewLine;
			this.Chart_2.ChartAreas["ChartArea_Line"].AxisX.TitleFont = new Font(AppSettings.Default_Font_Name, 8.25F, FontStyle.Bold);

			//Create an average StripLine
			System.Windows.Forms.DataVisualization.Charting.StripLine _Ave_StripLine;
			try
			{
				_Ave_StripLine = new System.Windows.Forms.DataVisualization.Charting.StripLine();
				_Ave_StripLine.BackColor = this.bg_Color_Expense_Border;
				_Ave_StripLine.BorderColor = this.bg_Color_Expense_Fill;
				_Ave_StripLine.BorderWidth = 2;
				_Ave_StripLine.Font = new System.Drawing.Font(AppSettings.Default_Font_Name, 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
				// The average comes from _Statistics.WinLoss_Ave, so the strip shows the
				// statistics service's figure for the game type, not an average over the plotted
				// points.
				_Ave_StripLine.Text = "Win/Loss Ave. " + StringFunctions.GetDoubleString(_Statistics.WinLoss_Ave);
				_Ave_StripLine.TextAlignment = StringAlignment.Near;
				_Ave_StripLine.TextLineAlignment = StringAlignment.Far;
				_Ave_StripLine.IntervalOffset = _Statistics.WinLoss_Ave;

				//Add the strip lines to the first chart area
				this.Chart_2.ChartAreas["ChartArea_Line"].AxisY.StripLines.Add(_Ave_StripLine);
			}
			catch {
			}

			//Create a standard deviation StripLine
			System.Windows.Forms.DataVisualization.Charting.StripLine _sDevStripLine;
			try
			{
				// A zero deviation adds no band at all.
				if (_Statistics.WinLoss_StdDev != 0)
				{
					_sDevStripLine = new System.Windows.Forms.DataVisualization.Charting.StripLine();
					_sDevStripLine.BackColor = this.bg_Color_Pie_Color;
					_sDevStripLine.Font = new Font(AppSettings.Default_Font_Name, 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
					// With WinLoss_Ave 40 and WinLoss_StdDev 15 the band spans 25 to 55.
					_sDevStripLine.IntervalOffset = _Statistics.WinLoss_Ave - _Statistics.WinLoss_StdDev;
					_sDevStripLine.StripWidth = 2 * _Statistics.WinLoss_StdDev;
					_sDevStripLine.Text = "Std. Dev. " + StringFunctions.GetDoubleString(_Statistics.WinLoss_StdDev);
					_sDevStripLine.TextLineAlignment = StringAlignment.Far;
					_sDevStripLine.BackGradientStyle = GradientStyle.HorizontalCenter;

					//Add the strip lines to the first chart area
					this.Chart_2.ChartAreas["ChartArea_Line"].AxisY.StripLines.Add(_sDevStripLine);
				}
			}
			catch {
			}

			//Series
			this.Chart_2.ChartAreas["ChartArea_Bar"].AxisX.IsLabelAutoFit = true;
			// Bar axis labels use the regular 8.25-point font at a -30 degree angle, with "Games"
			// as the axis title.
			this.Chart_2.ChartAreas["ChartArea_Bar"].AxisX.LabelStyle.Font = new Font(AppSettings.Default_Font_Name, 8.25F, FontStyle.Regular);
			this.Chart_2.ChartAreas["ChartArea_Bar"].AxisX.LabelStyle.Angle = -30;

			this.Chart_2.ChartAreas["ChartArea_Bar"].AxisX.IsLabelAutoFit = true;
			this.Chart_2.ChartAreas["ChartArea_Bar"].AxisX.LabelStyle.Font = new Font(AppSettings.Default_Font_Name, 8.25F, FontStyle.Regular);
			this.Chart_2.ChartAreas["ChartArea_Bar"].AxisX.LabelStyle.Angle = -30;
			this.Chart_2.ChartAreas["ChartArea_Bar"].AxisX.Title = "Games";
			this.Chart_2.ChartAreas["ChartArea_Bar"].AxisX.TitleFont = new Font(AppSettings.Default_Font_Name, 8.25F, FontStyle.Bold);

			// Add legends 
			Legend _Legend = new Legend();
			_Legend.IsTextAutoFit = false;
			_Legend.BackColor = Color.Transparent;
			_Legend.Font = new Font(AppSettings.Default_Font_Name, 8.25F, FontStyle.Regular);
			_Legend.TitleFont = new Font(AppSettings.Default_Font_Name, 10, FontStyle.Regular);
			_Legend.Name = "ChartArea_Line";
			_Legend.Docking = Docking.Right;
			_Legend.LegendStyle = LegendStyle.Table;
			_Legend.Alignment = StringAlignment.Center;
			this.Chart_2.Legends.Add(_Legend);

			// Cash In is added before Win/Loss, matching ReportBankRoll_Bar_Games.
			this.Chart_2.Series.Add(series_2);
			this.Chart_2.Series.Add(series_1);

			this.Chart_2.Refresh();
		}
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Disposes the designer container when disposing is true and it exists, then lets the base
		/// class release the rest, including child controls such as Chart_2.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates Chart_2 with its two areas, named "ChartArea_Line" and "ChartArea_Bar" as the
		/// Report methods expect, docks the chart to fill the control and hooks OnResize. BeginInit
		/// and EndInit bracket the setup so the chart applies its properties as one batch; the area
		/// backgrounds set here are replaced by clearCharts() on the first draw.
		/// </summary>
		private void InitializeComponent()
		{
			this.ChartArea_Line = new ChartArea();
			this.ChartArea_Bar = new ChartArea();
			this.Chart_2 = new Chart();
			((ISupportInitialize)(this.Chart_2)).BeginInit();
			this.SuspendLayout();
			// 
			// Chart_2
			// 
			this.Chart_2.BackColor = Color.White;
			this.Chart_2.BorderColor = Color.White;
			this.Chart_2.BorderlineWidth = 0;
			this.ChartArea_Line.Area3DStyle.Inclination = 15;
			this.ChartArea_Line.Area3DStyle.IsClustered = true;
			this.ChartArea_Line.Area3DStyle.IsRightAngleAxes = false;
			this.ChartArea_Line.Area3DStyle.Perspective = 10;
			this.ChartArea_Line.Area3DStyle.Rotation = 10;
			this.ChartArea_Line.Area3DStyle.WallWidth = 0;
			this.ChartArea_Line.BackColor = Color.FromArgb(64, 165, 191, 228);
			this.ChartArea_Line.BackGradientStyle = GradientStyle.TopBottom;
			this.ChartArea_Line.BackSecondaryColor = Color.White;
			this.ChartArea_Line.BorderColor = Color.FromArgb(64, 64, 64, 64);
			this.ChartArea_Line.Name = "ChartArea_Line";
			this.ChartArea_Line.ShadowColor = Color.Transparent;
			this.ChartArea_Bar.Area3DStyle.Inclination = 15;
			this.ChartArea_Bar.Area3DStyle.IsClustered = true;
			this.ChartArea_Bar.Area3DStyle.IsRightAngleAxes = false;
			this.ChartArea_Bar.Area3DStyle.Perspective = 10;
			this.ChartArea_Bar.Area3DStyle.Rotation = 10;
			this.ChartArea_Bar.Area3DStyle.WallWidth = 0;
			this.ChartArea_Bar.BackColor = Color.FromArgb(64, 165, 191, 228);
			this.ChartArea_Bar.BackGradientStyle = GradientStyle.TopBottom;
			this.ChartArea_Bar.BackSecondaryColor = Color.White;
			this.ChartArea_Bar.BorderColor = Color.FromArgb(64, 64, 64, 64);
			this.ChartArea_Bar.Name = "ChartArea_Bar";
			this.ChartArea_Bar.ShadowColor = Color.Transparent;
			this.Chart_2.ChartAreas.Add(this.ChartArea_Line);
			this.Chart_2.ChartAreas.Add(this.ChartArea_Bar);
			this.Chart_2.Dock = DockStyle.Fill;
			this.Chart_2.Location = new Point(0, 0);
			this.Chart_2.Name = "Chart_2";
			this.Chart_2.Size = new Size(200, 200);
			this.Chart_2.TabIndex = 0;
			// 
			// ctlChart
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.Chart_2);
			this.Name = "ctlChart";
			this.Size = new Size(200, 200);
			this.Resize += new EventHandler(this.OnResize);
			((ISupportInitialize)(this.Chart_2)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
