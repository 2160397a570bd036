/*
 * Enters a fixed set of ledger data, opens the main window behind the licence check, and clicks
 * Print menu items by reflection, as a user would. Because each report opens a modal window,
 * WhileOpen starts a timer before the window is shown; the timer's tick runs inside the window's
 * own message loop and hands the window to a callback. That callback reads the report's grid rows
 * as text, or clicks further buttons, and nests WhileOpen for the dialogs those buttons open.
 * Printing is checked through CUPS: the newest job number is taken before printing, then lpstat is
 * polled for a completed job with a higher number.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using cbpApplication;
using garbeVio;
using garreBex;
using ralbeMex;
using Xceed.Grid;
using Xunit;
using D = cbpClient.Tests.ModalDriver;

namespace cbpClient.Tests
{
	/// <summary>
	/// The reports (norteTec.GridReports) of the data entered, in the print preview (garbeVio), the printer dialogs and the chart's
	/// print preview, opened from the main window's Print menu once the licence check has passed. Mono previews and prints
	/// through CUPS: .ci/run sets up a printer, without which the preview only says "No printers are installed."
	/// </summary>
	public class PrintReportTests : LedgerTests
	{
		// The entry windows keep the date entered in UpdatedDate too; the reports show it.
		static void Enter(Transaction transaction)
		{
			transaction.UpdatedDate = transaction.CreatedDate;
			TransactionServices.Create(transaction);
		}

		void EnterTransactions()
		{
			// Expected balance is 500 deposit − 100 withdrawal − 30 expense + (50 − 80) from the
			// two sessions = 340.
			Transaction deposit = NewTransaction(TransactionType.Deposit, new DateTime(2009, 3, 1, 10, 0, 0));
			deposit.DepositAmount = 500;
			deposit.Venue = new Venue();
			deposit.Venue.Id = _otherVenueId;
			Enter(deposit);
			// The session arguments give cash in 100, cash out 150 over 60 minutes, so win/loss is
			// 50 and 50 per hour; the next one is 200 in, 120 out over 120 minutes, so −80 and −40
			// per hour.
			Enter(NewSession(new DateTime(2009, 3, 2, 20, 0, 0), 100, 150, 60));
			Enter(NewSession(new DateTime(2009, 3, 5, 21, 0, 0), 200, 120, 120));
			Transaction expense = NewTransaction(TransactionType.Expense, new DateTime(2009, 3, 4));
			expense.Expense = ExpenseServices.Read(_expenseId);
			expense.ExpenseAmount = 30;
			Enter(expense);
			Transaction withdrawal = NewTransaction(TransactionType.Withdraw, new DateTime(2009, 3, 6));
			withdrawal.WithdrawAmount = 100;
			Enter(withdrawal);
			UserGame userGame = UserGameServices.Read(_userGameId);
			// The user game ring report shows this date in its one row, so the expected rows use
			// Date(1).
			userGame.UpdatedDate = new DateTime(2009, 3, 1);
			UserGameServices.UpdateDetails(userGame);
		}

		static string Date(int day)
		{
			// Formatted with the grid's own date format so that expected rows compare equal to the
			// cell text.
			return new DateTime(2009, 3, day).ToString(AppSettings.App_DateFormat_Grid);
		}

		// The report's rows as text: the non-empty cells of each data row, joined by '|'.
		static List<string> Rows(GridControl grid)
		{
			List<string> rows = new List<string>();
			foreach (Xceed.Grid.DataRow dr in grid.DataRows)
			{
				List<string> cells = new List<string>();
				foreach (Column column in grid.Columns)
				{
					object value = dr.Cells[column.FieldName].Value;
					// Empty cells are dropped rather than kept as blanks, so a row without a
					// location reads "date|Withdraw Transaction|100.00" and fields shift left.
					if (value != null && value.ToString().Length > 0)
					{
						cells.Add(value.ToString());
					}
				}
				// Rows without any text, such as spacer rows, leave no entry, so section titles
				// and totals sit right after the rows above them.
				if (cells.Count > 0)
				{
					rows.Add(string.Join("|", cells));
				}
			}
			return rows;
		}

		static MainForm3 Open()
		{
			// Checked first so the test fails with a plain message instead of waiting on a preview
			// that cannot draw.
			Assert.True(PrinterSettings.InstalledPrinters.Count > 0, "no printer installed (.ci/run sets one up)");
			return MainWindowTests.OpenBehindTheCheck();
		}

		// Clicks a menu item of the main window as the user does.
		static void Menu(MainForm3 form, string menuItem)
		{
			// The menu fields hold Xceed SmartItems; the click goes through their ToolStripItem
			// property, read by reflection because it may not be public.
			object item = D.Get<object>(form, menuItem);
			((ToolStripItem)typeof(Xceed.SmartUI.SmartItem).GetProperty("ToolStripItem", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).GetValue(item, null)).PerformClick();
		}

		// The filter bar: venue and dates, then the filter button.
		static void Filter(MainForm3 form, DateTime from, DateTime to, int venueId)
		{
			D.Get<ComboBox>(form, "ctlComboBoxSelectVenue").SelectedValue = venueId;
			DateTimePicker pickerFrom = D.Get<DateTimePicker>(form, "ctlDateTimePickerFrom");
			DateTimePicker pickerTo = D.Get<DateTimePicker>(form, "ctlDateTimePickerTo");
			pickerFrom.Value = from;
			// Checked is set after Value so that each picker counts as holding a date and the
			// filter uses it.
			pickerFrom.Checked = true;
			pickerTo.Value = to;
			pickerTo.Checked = true;
			D.Get<Button>(form, "btnFilter").PerformClick();
		}

		static MyGridPrintDocument Document(Form preview)
		{
			// The preview keeps its PrintPreviewControl in a private field; its document is the
			// grid print document whose Grid holds the report rows.
			return (MyGridPrintDocument)D.Get<PrintPreviewControl>(preview, "PrintPreviewControl").Document;
		}

		// Runs show, which opens a modal window, and hands the first visible window that match finds to drive; then closes it.
		// (Mono's preview also opens a "Printing" status window of its own while it draws the pages.)
		static void WhileOpen(Func<Form, bool> match, Action show, Action<Form> drive)
		{
			Timer timer = new Timer();
			timer.Interval = 100;
			Exception failure = null;
			Form found = null;
			// This handler runs inside the modal loop that show() starts, because show() only
			// returns once the window is closed.
			timer.Tick += delegate
			{
				foreach (Form open in Application.OpenForms)
				{
					// Only the first match is kept; later visible matches in the same pass, such
					// as Mono's "Printing" status window, are ignored.
					if (found == null && open.Visible && match(open))
					{
						found = open;
					}
				}
				if (found == null)
				{
					return;
				}
				// The timer stops before drive runs, so a drive that opens another modal window
				// (and pumps messages) does not get this tick again.
				timer.Stop();
				try
				{
					drive(found);
				}
				catch (Exception ex)
				{
					// An exception here would be raised inside the message loop; it is kept and
					// thrown again once show() has returned.
					failure = ex;
				}
				// Closing the window ends show()'s modal loop; a drive that already closed or hid
				// it (btnClose, cmdCancel) is not closed twice.
				if (!found.IsDisposed && found.Visible)
				{
					found.Close();
				}
			};
			timer.Start();
			Application.DoEvents();	// a quit left posted by Application.Exit would end the window's loop at once
			show();
			timer.Dispose();
			Assert.True(found != null, "the window did not open");
			if (failure != null)
			{
				throw new Exception(failure.Message, failure);
			}
		}

		static bool IsPreview(Form form)
		{
			return form is fPrintPreview;
		}

		// The rows of the report that a Print menu item shows in the print preview.
		static List<string> Preview(MainForm3 form, string menuItem)
		{
			List<string> rows = null;
			// The rows are stored by the callback while the preview is up and read only after
			// WhileOpen returns.
			WhileOpen(IsPreview, () => Menu(form, menuItem), preview => rows = Rows(Document(preview).Grid));
			return rows;
		}

		// The number of the newest job that CUPS has taken for the printer .ci/run sets up, done or not (0: none yet).
		static int LastJob()
		{
			int last = 0;
			foreach (System.Text.RegularExpressions.Match job in Jobs("all"))
			{
				// Group 1 is the number after "cbpPrinter-"; the largest one is the newest job.
				last = Math.Max(last, int.Parse(job.Groups[1].Value));
			}
			return last;
		}

		// The size in bytes of the printer's job newer than job `before`, once CUPS is done with it (0: its document was refused, or
		// no such job came within ten seconds).
		static long Printed(int before)
		{
			// 100 polls with a 100 ms sleep between them give the ten seconds named above.
			for (int i = 0; i < 100; i++)
			{
				foreach (System.Text.RegularExpressions.Match job in Jobs("completed"))
				{
					// The first completed job numbered above `before` is taken as the one just
					// sent; group 2 is its size in bytes.
					if (int.Parse(job.Groups[1].Value) > before)
					{
						return long.Parse(job.Groups[2].Value);
					}
				}
				System.Threading.Thread.Sleep(100);
			}
			return 0;
		}

		// The printer's jobs that `lpstat -W which` lists: number and size.
		static System.Text.RegularExpressions.MatchCollection Jobs(string which)
		{
			// -W selects which jobs lpstat lists (all or completed) and -o limits the list to the
			// cbpPrinter queue.
			ProcessStartInfo info = new ProcessStartInfo("lpstat", "-W " + which + " -o cbpPrinter");
			info.UseShellExecute = false;
			info.RedirectStandardOutput = true;
			using (Process lpstat = Process.Start(info))
			{
				// The output is read to the end before WaitForExit, so a full output pipe cannot
				// stall lpstat while it waits to exit.
				string output = lpstat.StandardOutput.ReadToEnd();
				lpstat.WaitForExit();
				// Multiline lets ^ match at each line; a line such as "cbpPrinter-7 user 2048
				// date" yields job 7 and size 2048.
				return System.Text.RegularExpressions.Regex.Matches(output, @"^cbpPrinter-(\d+)\s+\S+\s+(\d+)", System.Text.RegularExpressions.RegexOptions.Multiline);
			}
		}

		// OK in the printer dialog: the document goes to the printer.
		static void PrintOK(Form dialog)
		{
			// The dialog's accept button is the one Enter would press, so the document goes to the
			// printer without naming the button.
			dialog.AcceptButton.PerformClick();
		}

		static void Settle()
		{
			// 20 rounds of 25 ms give the preview about half a second of pumped messages to finish
			// drawing its pages.
			for (int i = 0; i < 20; i++)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(25);
			}
		}

		[Fact]
		public void SummaryReport_ShowsTheEnteredData_ForTheVenueAndDates()
		{
			using (new TestFiles())
			{
				Setup();
				EnterTransactions();
				MainForm3 form = Open();
				try
				{
					// Sessions total 300 in and 270 out, so win/loss is −30, ROI is −30/300 =
					// −10%, and per hour is −30 over 3 h = −10; Balance is 340.
					Assert.Equal(new[] {
						"Deposits", "Date|Location|Category|Amount", Date(1) + "|Star|Deposit Transaction|500.00", "Total|500.00",
						"Withdrawals", "Date|Location|Category|Amount", Date(6) + "|Withdraw Transaction|100.00", "Total|100.00",
						"Expenses", "Date|Location|Category|Amount", Date(4) + "|Travel|30.00", "Total|30.00",
						"Sessions", "Date|Location|Game|Cash In|Cash Out|Win/Loss|ROI %|Win/Loss per Hour",
						Date(2) + "|Crown|Crown NL 1/2|100.00|150.00|50.00|50.00%|50.00",
						Date(5) + "|Crown|Crown NL 1/2|200.00|120.00|-80.00|-40.00%|-40.00",
						"Total|300.00|270.00|-30.00|-10.00%|-10.00",
						"Balance|340.00" }, Preview(form, "mnuPrint_PrintPreview"));

					// From the 2nd to the 4th at the Crown venue, only the session of the 2nd is
					// expected, so every total and the balance come to 50.
					Filter(form, new DateTime(2009, 3, 2), new DateTime(2009, 3, 4), _venueId);
					Assert.Equal(new[] {
						"Sessions", "Date|Location|Game|Cash In|Cash Out|Win/Loss|ROI %|Win/Loss per Hour",
						Date(2) + "|Crown|Crown NL 1/2|100.00|150.00|50.00|50.00%|50.00",
						"Total|100.00|150.00|50.00|50.00%|50.00",
						"Balance|50.00" }, Preview(form, "mnuPrint_PrintPreview"));
				}
				finally
				{
					form.Dispose();
				}
			}
		}

		[Fact]
		public void ReportViewReports_ShowTheEnteredData_ForTheVenueAndDates()
		{
			using (new TestFiles())
			{
				Setup();
				EnterTransactions();
				MainForm3 form = Open();
				try
				{
					// The tree node chooses the view; mnuPrint_Print then previews the report of
					// that view.
					MainWindowTests.SelectNode(form, TreeView_ViewState.Transaction_All);
					// Total Win/Loss runs through the rows in date order: 500, 550, 520, 440, 340.
					Assert.Equal(new[] {
						"Date|Location|Category|Cash In|Cash Out|Win/Loss|Total Win/Loss|ROI %|Win/Loss per Hour",
						Date(1) + "|Star|Deposit Transaction|0.00|0.00|500.00|500.00|hr|0.00",
						Date(2) + "|Crown|Crown NL 1/2|100.00|150.00|50.00|550.00|50.00%|50.00",
						Date(4) + "|Travel|0.00|0.00|-30.00|520.00|hr|0.00",
						Date(5) + "|Crown|Crown NL 1/2|200.00|120.00|-80.00|440.00|-40.00%|-40.00",
						Date(6) + "|Withdraw Transaction|0.00|0.00|-100.00|340.00|hr|0.00",
						"300.00|270.00|340.00|340.00|-10.00%|-10.00" }, Preview(form, "mnuPrint_Print"));
					MainWindowTests.SelectNode(form, TreeView_ViewState.Transaction_Deposit);
					// Index 1 skips the header row; in a single-type view, Total Win/Loss equals
					// the row's own win/loss.
					Assert.Equal(Date(1) + "|Star|Deposit Transaction|0.00|0.00|500.00|500.00|hr|0.00", Preview(form, "mnuPrint_Print")[1]);
					MainWindowTests.SelectNode(form, TreeView_ViewState.Transaction_Withdraw);
					Assert.Equal(Date(6) + "|Withdraw Transaction|0.00|0.00|-100.00|-100.00|hr|0.00", Preview(form, "mnuPrint_Print")[1]);
					MainWindowTests.SelectNode(form, TreeView_ViewState.Transaction_Expense);
					Assert.Equal(Date(4) + "|Travel|0.00|0.00|-30.00|-30.00|hr|0.00", Preview(form, "mnuPrint_Print")[1]);
					MainWindowTests.SelectNode(form, TreeView_ViewState.Transaction_Game);
					// Index 3 is the totals row, after the header and the two sessions.
					Assert.Equal("300.00|270.00|-30.00|-30.00|-10.00%|-10.00", Preview(form, "mnuPrint_Print")[3]);
					MainWindowTests.SelectNode(form, TreeView_ViewState.UserGame_Ring);
					// One row for the user game: 60 + 120 minutes give 3.00h, and the standard
					// deviation of 50 and −80 is sqrt(2 × 65² / 1) ≈ 91.92.
					Assert.Equal(new[] {
						"Date|Location|Game|Cash In|Cash Out|Win/Loss|Time|ROI %|Win/Loss per Hour|Std Deviation",
						Date(1) + "|Crown|Crown NL 1/2|300.00|270.00|-30.00|3.00h|-10.00%|-10.00|91.92",
						"300.00|270.00|-30.00|3.00h|-10.00%|-10.00|91.92" }, Preview(form, "mnuPrint_Print"));

					// The filter stays in force for the views selected after it, so each view
					// shows only the session of the 2nd.
					Filter(form, new DateTime(2009, 3, 2), new DateTime(2009, 3, 4), _venueId);
					MainWindowTests.SelectNode(form, TreeView_ViewState.Transaction_All);
					Assert.Equal(new[] {
						"Date|Location|Category|Cash In|Cash Out|Win/Loss|Total Win/Loss|ROI %|Win/Loss per Hour",
						Date(2) + "|Crown|Crown NL 1/2|100.00|150.00|50.00|50.00|50.00%|50.00",
						"100.00|150.00|50.00|50.00|50.00%|50.00" }, Preview(form, "mnuPrint_Print"));
					MainWindowTests.SelectNode(form, TreeView_ViewState.UserGame_All);
					// With a single session of one hour, the time is 1.00h and the standard
					// deviation is 0.00.
					Assert.Equal("100.00|150.00|50.00|1.00h|50.00%|50.00|0.00", Preview(form, "mnuPrint_Print")[1]);
				}
				finally
				{
					form.Dispose();
				}
			}
		}

		[Fact]
		public void PrintPreview_ShowsThePages_ZoomsAndPagesThrough()
		{
			using (new TestFiles())
			{
				Setup();
				// 28 days of three sessions give 84 sessions, so the report runs past a single
				// page.
				for (int day = 1; day <= 28; day++)
				{
					Enter(NewSession(new DateTime(2009, 2, day, 20, 0, 0), 100, 100 + day, 60));
					Enter(NewSession(new DateTime(2009, 2, day, 23, 0, 0), 100, 100 - day, 60));
					Enter(NewSession(new DateTime(2009, 2, day, 23, 30, 0), 100, 100, 30));
				}
				MainForm3 form = Open();
				try
				{
					WhileOpen(IsPreview, () => Menu(form, "mnuPrint_PrintPreview"), preview =>
					{
						Settle();
						PrintPreviewControl control = D.Get<PrintPreviewControl>(preview, "PrintPreviewControl");
						ComboBox zoom = D.Get<ComboBox>(preview, "cmbZoom");
						MyGridPrintDocument document = Document(preview);
						Assert.Equal(2, document.CurrentPageNumber);
						Assert.Equal(1.0, control.Zoom, 4);

						// Zoom in takes 1.0 to 1.2; zoom out then gives 0.96, so it scales by 0.8
						// rather than undoing the zoom in.
						D.Click(preview, "btnZoomIn");
						Assert.Equal(1.2, control.Zoom, 4);
						Assert.Equal("120%", zoom.Text);
						D.Click(preview, "btnZoomOut");
						Assert.Equal(0.96, control.Zoom, 4);
						zoom.SelectedIndex = zoom.Items.IndexOf("Auto");
						// "Auto" fits the page width to the control: control width divided by the
						// page's width.
						Assert.Equal((double)control.Width / document.PageSettings.Bounds.Width, control.Zoom, 4);

						// The page spinner counts from 1 and StartPage from 0, so page 2 gives
						// StartPage 1.
						D.Set(preview, "numPage", 2);
						Assert.Equal(1, control.StartPage);
						Settle();

						// btnClose hides the preview, so WhileOpen finds it no longer visible and
						// does not close it again.
						D.Click(preview, "btnClose");
						Assert.False(preview.Visible);
					});
				}
				finally
				{
					form.Dispose();
				}
			}
		}

		[Fact]
		public void Print_ReachesThePrinter_AndPageSetup()
		{
			using (new TestFiles())
			{
				Setup();
				EnterTransactions();
				MainForm3 form = Open();
				try
				{
					List<string> seen = new List<string>();
					WhileOpen(IsPreview, () => Menu(form, "mnuPrint_PrintPreview"), preview =>
					{
						Settle();
						// The newest job number is taken before printing, so Printed can tell the
						// new job from earlier ones.
						int before = LastJob();
						// This WhileOpen nests inside the preview's drive; its timer runs in the
						// printer dialog's own modal loop.
						WhileOpen(f => f.Text == "Print", () => D.Click(preview, "btnPrint"), dialog => { seen.Add(dialog.Text); PrintOK(dialog); });
						Assert.True(Printed(before) > 0, "the printer took the document");
						// The page setup dialog is only recorded and then closed by WhileOpen; the
						// preview must still be up afterwards.
						WhileOpen(f => f.Text == "Page Setup", () => D.Click(preview, "btnPageSetup"), dialog => seen.Add(dialog.Text));
						Assert.True(preview.Visible);
					});
					Assert.Equal(new[] { "Print", "Page Setup" }, seen.ToArray());
				}
				finally
				{
					form.Dispose();
				}
			}
		}
	

		[Fact]
		public void ChartTab_PrintPreview_ShowsTheChart_AndPrintsIt()
		{
			using (new TestFiles())
			{
				Setup();
				EnterTransactions();
				MainForm3 form = Open();
				try
				{
					// The deposit view is selected, then the second button in the outlook tab's
					// panel switches it to the chart tab.
					MainWindowTests.SelectNode(form, TreeView_ViewState.Transaction_Deposit);
					((Button)D.Get<Panel>(D.Get<tellaNo.ctlOutlookTab>(form, "ctlOutlookTab"), "Panel1").Controls[1]).PerformClick();
					Assert.Equal(OutlookTabState.Chart, AppSettings.OutlookTab_ViewState);
					int inked = 0, sampled = 0;
					// On the chart tab, mnuPrint_Print opens a standard PrintPreviewDialog instead
					// of the grid report preview.
					WhileOpen(f => f is PrintPreviewDialog, () => Menu(form, "mnuPrint_Print"), dialog =>
					{
						Settle();
						// the page the preview shows, drawn again into a bitmap: the chart is on it
						PrintDocument document = ((PrintPreviewDialog)dialog).Document;
						// PreviewPrintController draws the pages into images in memory instead of
						// sending them to a printer.
						PreviewPrintController pages = new PreviewPrintController();
						document.PrintController = pages;
						document.Print();
						PreviewPageInfo[] info = pages.GetPreviewPageInfo();
						Assert.Single(info);
						using (Bitmap page = new Bitmap(info[0].Image))
						{
							// Every fourth pixel in each direction is sampled to keep the count
							// quick.
							for (int x = 0; x < page.Width; x += 4)
							{
								for (int y = 0; y < page.Height; y += 4)
								{
									Color c = page.GetPixel(x, y);
									sampled++;
									// A pixel counts as inked when it is not transparent and its R
									// + G + B is below 600, which leaves out white (765) and
									// near-white.
									if (c.A > 0 && c.R + c.G + c.B < 600)
									{
										inked++;
									}
								}
							}
						}
						// the preview's Print button: the printer dialog, then one job on the printer
						int before = LastJob();
						// The dialog's first control is its toolbar, whose first button is Print.
						ToolBar tools = (ToolBar)dialog.Controls[0];
						// OnButtonClick is invoked by reflection with that button, as a click on
						// the toolbar would do.
						WhileOpen(f => f.Text == "Print", () => typeof(ToolBar).GetMethod("OnButtonClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(tools, new object[] { new ToolBarButtonClickEventArgs(tools.Buttons[0]) }), PrintOK);
						Assert.True(Printed(before) > 0, "the printer took the document");
					});
					// The count is checked after the dialog has closed, from the values the
					// callback stored.
					Assert.True(inked > 5000, "points drawn on the page: " + inked + " of " + sampled);
				}
				finally
				{
					form.Dispose();
				}
			}
		}
	

		[Fact]
		public void DataEntryChart_ChartsTheUserGameItIsGiven_AndPreviewsIt()
		{
			using (new TestFiles())
			{
				Setup();
				EnterTransactions();
				// A session on the 1st, with 10 in and 30 out, adds a win of 20 and is the
				// earliest point.
				Enter(NewSession(new DateTime(2009, 3, 1, 20, 0, 0), 10, 30, 30));
				AppSettings.App_UserGameCtx = 0;
				bool previewed = false;
				// The chart window is opened for the user game and driven while its modal loop
				// runs.
				WhileOpen(f => f is DataEntryChartForm, () => new DataEntryChartForm().ShowUserGame(_userGameId), form =>
				{
					Settle();
					System.Windows.Forms.DataVisualization.Charting.Chart chart = D.Get<System.Windows.Forms.DataVisualization.Charting.Chart>(D.Get<norteVex.ctlChart>(form, "mvarSubForm"), "Chart_2");
					Assert.Equal("Chart of Team 'Crown NL 1/2' as of end of period: ", D.Get<Xceed.SmartUI.Controls.StatusBar.SpringPanel>(form, "staRecords").Text);
					Assert.Equal("Player Cumulative Win / Loss for Crown NL 1/2 Tournament", chart.Titles[0].Text);
					// one point per session, in the order of their dates (the last one entered is the earliest)
					List<string> points = new List<string>();
					foreach (System.Windows.Forms.DataVisualization.Charting.DataPoint point in chart.Series[0].Points)
					{
						// Each point is written as day of month and Y value; the expected 20, 50
						// and −80 are the win/loss of the sessions on the 1st, 2nd and 5th.
						points.Add(DateTime.FromOADate(point.XValue).Day + ":" + point.YValues[0]);
					}
					Assert.Equal(new[] { "1:20", "2:50", "5:-80" }, points.ToArray());
					// The preview only has to open; WhileOpen closes it, and cmdCancel then closes
					// the chart window itself.
					WhileOpen(f => f is PrintPreviewDialog, () => D.Click(form, "cmdPreview"), dialog => previewed = true);
					D.Click(form, "cmdCancel");
				});
				Assert.True(previewed);
			}
		}
	}
}
