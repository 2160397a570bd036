using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using cbpApplication;
using garreBex;
using mitaVio;
using ralbeMex;
using Xunit;

namespace cbpClient.Tests
{
	/// <summary>
	/// The program's start and its main window (MainForm3). The start runs up to the licence check; the main window is
	/// built as Startup leaves it once the check has passed (Startup_Continue), and driven through its own controls.
	/// </summary>
	public class MainWindowTests
	{
		/// <summary>
		/// Private and static members too, so Call and Get reach the form's handlers and controls.
		/// </summary>
		const BindingFlags Members = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

		/// <summary>
		/// An overloaded name makes GetMethod throw AmbiguousMatchException, and a missing one
		/// leaves null for Invoke.
		/// </summary>
		internal static object Call(object target, string method, params object[] args)
		{
			return target.GetType().GetMethod(method, Members).Invoke(target, args);
		}

		/// <summary>
		/// Only the runtime type is searched: a private field declared in a base class is not found
		/// (ModalDriver.Get walks the bases).
		/// </summary>
		internal static T Get<T>(object target, string field)
		{
			return (T)target.GetType().GetField(field, Members).GetValue(target);
		}

		/// <summary>Closes each window that opens while a test drives the main window, and notes what it was.</summary>
		sealed class WindowWatcher : IDisposable
		{
			/// <summary>
			/// A Windows Forms timer ticks on the UI thread, so it only fires while a message loop
			/// runs: a modal window or DoEvents.
			/// </summary>
			readonly Timer _timer = new Timer();
			readonly Form _main;
			public readonly List<string> Seen = new List<string>();
			public bool SawSplash;

			public WindowWatcher(Form main)
			{
				_main = main;
				_timer.Interval = 100;
				_timer.Tick += delegate
				{
					// Copied first, because closing a form changes Application.OpenForms while it
					// is being walked.
					foreach (Form form in new List<Form>(EachOpenForm()))
					{
						SawSplash |= form is SplashForm && form.Visible;
						// The splash is noted but left to the program; only other visible windows
						// are closed.
						if (form == _main || form is SplashForm || !form.Visible)
							continue;
						// Message boxes are recorded by their text, any other window by its type
						// name.
						FieldInfo text = form.GetType().GetField("msgbox_text", Members);
						Seen.Add(text != null ? (string)text.GetValue(form) : form.GetType().Name);
						form.Close();
					}
				};
				_timer.Start();
			}

			public void Dispose()
			{
				_timer.Dispose();
			}
		}

		// The test's files, with the copied config naming the test's own database (AppSettings.Load reads it from there).
		static TestFiles NewFiles()
		{
			TestFiles files = new TestFiles();
			string config = System.IO.File.ReadAllText(AppSettings.Config_FileName);
			// The replace matches only the literal value="cbpClient.db". If it does not match, the
			// program opens that file instead of the test's database.
			System.IO.File.WriteAllText(AppSettings.Config_FileName, config.Replace("value=\"cbpClient.db\"", "value=\"" + AppSettings.Database_FileName + "\""));
			return files;
		}

		static IEnumerable<Form> EachOpenForm()
		{
			foreach (Form form in Application.OpenForms)
				yield return form;
		}

		internal static MainForm3 OpenBehindTheCheck()
		{
			AppSettings.Load();
			AppSettings.App_Version = typeof(MainForm3).Assembly.GetName().Version.ToString();
			TestServices.GetCount();
			AppDatabaseOptions.Options_Load();

			// a new process: nothing selected, no filter
			AppSettings.OutlookBar_TreeView_BankRollCtx = TreeView_ViewState.Null;
			AppSettings.App_UserGameCtx = 0;
			AppSettings.App_Search_VenueId = 0;
			AppSettings.App_Search_DateFrom = DateTime.MinValue;
			AppSettings.App_Search_DateTo = DateTime.MinValue;

			// MainForm3_Load without the check: what Startup does once it has passed, then the refresh
			MainForm3 form = new MainForm3();
			// A delegate made from the same target and method equals the designer's one, so -=
			// removes MainForm3_Load and the licence check never runs.
			form.Load -= (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), form, "MainForm3_Load");
			form.Load += delegate
			{
				Call(form, "Startup_Continue");
				Call(form, "ctlOutlookBar_Refresh_All");
			};
			form.Show();
			// Lets Load, and with it Startup_Continue and the refresh, run before the test reads
			// any control.
			Application.DoEvents();
			return form;
		}

		/// <summary>
		/// Kept for the tests and helpers that add sessions to the same user game and venue.
		/// </summary>
		static int _venueId, _userGameId;

		static void EnterData()
		{
			Venue venue = new Venue();
			venue.Code = "CRN";
			venue.Name = "Crown";
			_venueId = VenueServices.Create(venue);
			// The same Venue object is reused for a second venue. Only Crown's id is kept; Star
			// gets no sessions and serves the filter tests.
			venue.Code = "STR";
			venue.Name = "Star";
			VenueServices.Create(venue);

			Game game = new Game();
			game.Code = "NLH";
			game.Name = "No Limit Holdem";
			game.Type = GameType.Ring;
			int gameId = GameServices.Create(game);

			UserGame userGame = new UserGame();
			userGame.Code = "NL1";
			userGame.Name = "Crown NL 1/2";
			userGame.Type = GameType.Ring;
			userGame.CreatedDate = new DateTime(2009, 3, 1);
			userGame.Campaign.Id = 1;
			userGame.Campaign.BankRoll.Id = 1;
			userGame.Venue.Id = _venueId;
			userGame.Game.Id = gameId;
			_userGameId = UserGameServices.Create(userGame);

			// 100 in, 150 out: a win of 50 in 60 minutes. With the deposit and the withdrawal,
			// Transaction_All shows 3 rows.
			Transaction session = NewTransaction(TransactionType.Game, new DateTime(2009, 3, 2, 20, 0, 0));
			session.UserGame = UserGameServices.Read(_userGameId);
			session.Venue = new Venue();
			session.Venue.Id = _venueId;
			session.Game = new Game();
			session.Game.Id = gameId;
			session.CashIn = 100;
			session.CashOut = 150;
			session.WinLoss = 50;
			session.MinutesPlayed = 60;
			TransactionServices.Create(session);

			Transaction deposit = NewTransaction(TransactionType.Deposit, new DateTime(2009, 3, 1));
			deposit.DepositAmount = 500;
			TransactionServices.Create(deposit);
			Transaction withdrawal = NewTransaction(TransactionType.Withdraw, new DateTime(2009, 3, 9));
			withdrawal.WithdrawAmount = 200;
			TransactionServices.Create(withdrawal);
		}

		/// <summary>
		/// Every transaction goes to campaign 1 and bank roll 1, the same as the user game entered
		/// above.
		/// </summary>
		static Transaction NewTransaction(TransactionType type, DateTime date)
		{
			Transaction transaction = new Transaction();
			transaction.Type = type;
			transaction.CreatedDate = date;
			transaction.UpdatedDate = date;
			transaction.Campaign.Id = 1;
			transaction.Campaign.BankRoll.Id = 1;
			return transaction;
		}

		/// <summary>
		/// Of the three grids only the one for the current view is visible; null when none is.
		/// </summary>
		internal static Xceed.Grid.GridControl VisibleGrid(MainForm3 form)
		{
			norteTec.ctlDataGrid grid = Get<norteTec.ctlDataGrid>(form, "ctlDataGrid");
			foreach (string name in new[] { "gridUserGames", "gridTransactions", "gridSearch" })
			{
				Xceed.Grid.GridControl control = Get<Xceed.Grid.GridControl>(grid, name);
				if (control.Visible)
					return control;
			}
			return null;
		}

		static List<string> Tabs(MainForm3 form)
		{
			List<string> texts = new List<string>();
			foreach (Control tab in Get<Panel>(Get<tellaNo.ctlOutlookTab>(form, "ctlOutlookTab"), "Panel1").Controls)
				texts.Add(tab.Text);
			return texts;
		}

		/// <summary>
		/// The view states are the Tags of the second-level nodes; if several match, the last one
		/// wins. DoEvents lets the bar's selection handlers finish.
		/// </summary>
		internal static void SelectNode(MainForm3 form, TreeView_ViewState state)
		{
			TreeView tree = Get<TreeView>(Get<lorviLin.ctlOutlookBar>(form, "ctlOutlookBar"), "OutlookBar_TreeView");
			foreach (TreeNode group in tree.Nodes)
				foreach (TreeNode node in group.Nodes)
					if ((TreeView_ViewState)node.Tag == state)
						tree.SelectedNode = node;
			Application.DoEvents();
		}

		[Fact]
		public void Start_OnANewDatabase_StopsAtTheLicenceCheck()
		{
			using (NewFiles())
			{
				MainForm3 form = new MainForm3();
				using (WindowWatcher watcher = new WindowWatcher(form))
				{
					// Startup is called directly, and the watcher closes the licence error box it
					// shows.
					Call(form, "Startup");
					Assert.Single(watcher.Seen);
					Assert.StartsWith("Error validating options ... ", watcher.Seen[0]);
					Assert.Contains("Invalid Licence Key", watcher.Seen[0]);
					Assert.True(watcher.SawSplash);
				}
				Assert.True(form.IsDisposed || !form.Visible);
				Assert.DoesNotContain(typeof(SplashForm), new List<Form>(EachOpenForm()).ConvertAll(f => f.GetType()));
				Assert.True(form.KeyPreview);
				Assert.True(System.IO.File.Exists(AppSettings.Database_FileName));
			}
		}

		[Fact]
		public void OutlookBar_SwitchesTheGridBetweenTheViews_AndItsMenuStartsNew()
		{
			using (NewFiles())
			{
				EnterData();
				MainForm3 form = OpenBehindTheCheck();
				try
				{
					// The reset to Null above leaves Transaction_All as the view a new process
					// starts on.
					Assert.Equal(TreeView_ViewState.Transaction_All, AppSettings.OutlookBar_TreeView_BankRollCtx);
					Assert.Equal("gridTransactions", VisibleGrid(form).Name);
					Assert.Equal(3, VisibleGrid(form).DataRows.Count);

					SelectNode(form, TreeView_ViewState.Transaction_Deposit);
					Assert.Equal(new[] { "Deposits", "Chart" }, Tabs(form).ToArray());
					Assert.Equal(1, VisibleGrid(form).DataRows.Count);
					Assert.StartsWith("Deposits.", Get<Xceed.SmartUI.Controls.StatusBar.SpringPanel>(form, "ctlLabel3").Text);

					SelectNode(form, TreeView_ViewState.Transaction_Withdraw);
					Assert.Equal("Withdrawals", Tabs(form)[0]);
					Assert.Equal(1, VisibleGrid(form).DataRows.Count);

					SelectNode(form, TreeView_ViewState.Transaction_Game);
					Assert.Equal(1, VisibleGrid(form).DataRows.Count);

					SelectNode(form, TreeView_ViewState.Transaction_Expense);
					// No expense was entered, so the Expense view is empty.
					Assert.Equal(0, VisibleGrid(form).DataRows.Count);

					SelectNode(form, TreeView_ViewState.UserGame_All);
					Assert.Equal("gridUserGames", VisibleGrid(form).Name);
					Assert.Equal(new[] { "Allocations" }, Tabs(form).ToArray());

					SelectNode(form, TreeView_ViewState.UserGame_Ring);
					Assert.Equal(Game.GetTypeNameString(GameType.Ring) + " Games", Tabs(form)[0]);
					Assert.Equal(1, VisibleGrid(form).DataRows.Count);
					SelectNode(form, TreeView_ViewState.UserGame_Tournament);
					Assert.Equal(0, VisibleGrid(form).DataRows.Count);

					// the "New ..." of the tree's context menu opens the editor of the node's kind
					using (WindowWatcher watcher = new WindowWatcher(form))
					{
						// With no user game in context, New Session refuses and says so.
						AppSettings.App_UserGameCtx = 0;
						SelectNode(form, TreeView_ViewState.Transaction_Game);
						Call(Get<lorviLin.ctlOutlookBar>(form, "ctlOutlookBar"), "_onTreeView_Menu_NewSession_Click", null, EventArgs.Empty);
						Assert.Equal(new[] { "Please select a game first." }, watcher.Seen.ToArray());
					}
				}
				finally
				{
					form.Dispose();
				}
			}
		}

		[Fact]
		public void TabStrip_SwitchesBetweenGridAndChart()
		{
			using (NewFiles())
			{
				EnterData();
				MainForm3 form = OpenBehindTheCheck();
				try
				{
					SelectNode(form, TreeView_ViewState.Transaction_Deposit);
					Panel tabs = Get<Panel>(Get<tellaNo.ctlOutlookTab>(form, "ctlOutlookTab"), "Panel1");
					norteVex.ctlChart chart = Get<norteVex.ctlChart>(form, "ctlChart");
					norteTec.ctlDataGrid grid = Get<norteTec.ctlDataGrid>(form, "ctlDataGrid");

					((Button)tabs.Controls[1]).PerformClick();
					Assert.Equal(OutlookTabState.Chart, AppSettings.OutlookTab_ViewState);
					Assert.True(chart.Visible);
					Assert.False(grid.Visible);

					((Button)tabs.Controls[0]).PerformClick();
					Assert.Equal(OutlookTabState.Details, AppSettings.OutlookTab_ViewState);
					Assert.True(grid.Visible);
					Assert.False(chart.Visible);
				}
				finally
				{
					form.Dispose();
				}
			}
		}

		// Clicks a tool bar button where the user sees it: its middle lies in the window at the shipped size, and the control
		// under that point is the button itself.
		static void ClickWhereDrawn(MainForm3 form, string name)
		{
			Button button = Get<Button>(form, name);
			Point middle = new Point(button.Left + button.Width / 2, button.Top + button.Height / 2);
			// The middle is in the parent's coordinates: it goes to the screen, then to the form's
			// client area.
			Assert.True(form.ClientRectangle.Contains(form.PointToClient(button.Parent.PointToScreen(middle))), name + " lies outside the window");
			// The control at the point must be the button itself, so nothing drawn over it hides
			// it.
			Assert.Same(button, button.Parent.GetChildAtPoint(middle));
			button.PerformClick();
		}

		// A user game's sessions open under its row, with a total row whose hourly rate is that of the whole game
		[Fact]
		public void UserGamesGrid_SessionsTotalRow_HasTheGamesHourlyRate()
		{
			using (NewFiles())
			{
				EnterData();
				// 200 in, 120 out: -80 over 120 minutes. With the 50 over 60 minutes, the game
				// totals -30 over 3 hours, -10 an hour.
				Transaction session = NewTransaction(TransactionType.Game, new DateTime(2009, 3, 5, 20, 0, 0));
				session.UserGame = UserGameServices.Read(_userGameId);
				session.Venue = new Venue();
				session.Venue.Id = _venueId;
				session.Game = session.UserGame.Game;
				session.CashIn = 200;
				session.CashOut = 120;
				session.WinLoss = -80;
				session.WinLoss_HourRate = -40;
				session.MinutesPlayed = 120;
				TransactionServices.Create(session);
				MainForm3 form = OpenBehindTheCheck();
				try
				{
					SelectNode(form, TreeView_ViewState.UserGame_All);
					Xceed.Grid.DataRow row = VisibleGrid(form).DataRows[0];
					Xceed.Grid.DetailGrid sessions = Get<List<Xceed.Grid.DetailGrid>>(row, "Details")[0];
					// Two sessions plus the total row.
					Assert.Equal(3, sessions.DataRows.Count);
					Xceed.Grid.CellRow total = sessions.DataRows[2];
					Assert.Equal(StringFunctions.GetDoubleString(-30), total.Cells["FWinLoss"].Value);
					Assert.Equal(StringFunctions.GetDoubleString(-10), total.Cells["FWinLoss_HourRate"].Value);
				}
				finally
				{
					form.Dispose();
				}
			}
		}

		[Fact]
		public void StatisticsBar_ShowsTheTotals_AndTheFilterRequeriesThem()
		{
			using (NewFiles())
			{
				EnterData();
				MainForm3 form = OpenBehindTheCheck();
				try
				{
					Label stats = Get<Label>(form, "lblStatus");
					Assert.Contains("Cash In: " + StringFunctions.GetDoubleString(100), stats.Text);
					Assert.Contains("Win/Loss: " + StringFunctions.GetDoubleString(50), stats.Text);
					Assert.Contains("Times Played: 1", stats.Text);

					// a venue with no sessions: the bar and the grid follow the filter
					ComboBox venues = Get<ComboBox>(form, "ctlComboBoxSelectVenue");
					// Star has no sessions, so the filtered bar counts 0.
					venues.SelectedValue = VenueServices.ReadAll().Items.Find(v => v.Name == "Star").Id;
					ClickWhereDrawn(form, "btnFilter");
					Assert.True(AppSettings.App_Search_Enabled);
					Assert.Contains("Times Played: 0", stats.Text);

					ClickWhereDrawn(form, "btnFilterClear");
					// Clearing the filter also resets the venue to 0, and the totals return to the
					// unfiltered ones.
					Assert.False(AppSettings.App_Search_Enabled);
					Assert.Equal(0, AppSettings.App_Search_VenueId);
					Assert.Contains("Times Played: 1", stats.Text);
				}
				finally
				{
					form.Dispose();
				}
			}
		}

		[Fact]
		public void MenuAndToolbar_OpenTheirWindows()
		{
			using (NewFiles())
			{
				EnterData();
				MainForm3 form = OpenBehindTheCheck();
				try
				{
					using (WindowWatcher watcher = new WindowWatcher(form))
					{
						Click(form, "mnuHelpManual_ContactUs");
						Assert.Equal(new[] { "StartupWizardForm" }, watcher.Seen.ToArray());
					}
					using (WindowWatcher watcher = new WindowWatcher(form))
					{
						AppSettings.App_UserGameCtx = 0;
						Get<Button>(form, "btnGame").PerformClick();
						Assert.Equal(new[] { "Please select a game first." }, watcher.Seen.ToArray());
					}

					// Print > Print previews the view on show: here the chart
					SelectNode(form, TreeView_ViewState.Transaction_Deposit);
					((Button)Get<Panel>(Get<tellaNo.ctlOutlookTab>(form, "ctlOutlookTab"), "Panel1").Controls[1]).PerformClick();
					using (WindowWatcher watcher = new WindowWatcher(form))
					{
						Click(form, "mnuPrint_Print");
						Assert.Equal(new[] { "PrintPreviewDialog" }, watcher.Seen.ToArray());
					}

					Click(form, "mnuExit_Exit");
					Assert.True(form.IsDisposed || !form.Visible);
				}
				finally
				{
					form.Dispose();
				}
			}
		}

		static void Click(MainForm3 form, string menuItem)
		{
			object item = Get<object>(form, menuItem);
			((ToolStripItem)typeof(Xceed.SmartUI.SmartItem).GetProperty("ToolStripItem", Members).GetValue(item, null)).PerformClick();
			Application.DoEvents();
		}

		[Fact]
		public void Closing_SavesTheWindowLayout_AndTheNextStartRestoresIt()
		{
			using (NewFiles())
			{
				MainForm3 form = OpenBehindTheCheck();
				form.SetBounds(40, 30, 900, 640);
				Get<Panel>(form, "ctlPanel3").Width = 240;
				SelectNode(form, TreeView_ViewState.UserGame_All);
				Xceed.Grid.GridControl userGames = VisibleGrid(form);
				userGames.Columns[2].Width = 123;
				form.Close();

				// Zeroed so a width left in memory by the closed window cannot make the check
				// pass; Load in OpenBehindTheCheck must read the saved layout.
				AppSettings.Form_Main_Width = 0;
				MainForm3 next = OpenBehindTheCheck();
				try
				{
					Assert.Equal(new Rectangle(40, 30, 900, 640), next.Bounds);
					// The splitter sits at the edge of the 240-wide panel.
					Assert.Equal(240, Get<Splitter>(next, "ctlSplitterVertical").Left);
					SelectNode(next, TreeView_ViewState.UserGame_All);
					Assert.Equal(123, VisibleGrid(next).Columns[2].Width);
				}
				finally
				{
					next.Dispose();
				}
			}
		}
	}
}
