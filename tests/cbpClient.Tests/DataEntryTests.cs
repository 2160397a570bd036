/*
 * Seeds each test's database with two venues, a ring game and a tournament game, three user games
 * and three sessions, then drives the data entry window through its modal loop. Open shows the
 * window with the given steps and expects it hidden afterwards. _driver, shared by Open and the
 * test bodies, answers the window's own confirmation boxes and gathers their messages. Edit runs
 * an editor under a separate driver answering Yes. Column, Select and Key read grid cells, choose
 * rows and send keys, so each step can check what Grid1 (user games) and Grid2 (sessions) show
 * after an action.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using cbpApplication;
using garreBex;
using ralbeMex;
using Xceed.Grid;
using Xunit;
using D = cbpClient.Tests.ModalDriver;

namespace cbpClient.Tests
{
	// The data entry window (MainForm, "frmDataEntry") as the main window's Data entry button opens it after the
	// licence check: user games of the chosen type, the selected game's sessions and chart, New/Edit/Delete, filter, keys.
	public sealed class DataEntryTests : IDisposable
	{
		readonly TestFiles _files = new TestFiles();
		/// <summary>
		/// The ids are kept to choose rows and set filters. The tournament game's id is only needed
		/// while seeding.
		/// </summary>
		readonly int _crownId, _starId, _ringGameId;
		readonly int _crownGameId, _starGameId;

		public DataEntryTests()
		{
			// Settings are loaded before seeding so that the values set at the end of the
			// constructor are not overwritten by Load.
			AppSettings.Load();
			_crownId = NewVenue("CRN", "Crown");
			_starId = NewVenue("STR", "Star");
			// One Game object is created twice with changed fields; the test relies on each Create
			// inserting a new row with a new id.
			Game game = new Game();
			game.Code = "NLH";
			game.Name = game.ShortName = game.Abbreviation = "No Limit Holdem";
			game.Type = GameType.Ring;
			_ringGameId = GameServices.Create(game);
			game.Code = "MTT";
			game.Name = game.ShortName = game.Abbreviation = "Holdem MTT";
			game.Type = GameType.Tournament;
			int tournamentId = GameServices.Create(game);

			_crownGameId = NewUserGame("Crown NL 1/2", GameType.Ring, _crownId, _ringGameId);
			_starGameId = NewUserGame("Star NL 2/5", GameType.Ring, _starId, _ringGameId);
			NewUserGame("Crown Sunday MTT", GameType.Tournament, _crownId, tournamentId);
			// Crown NL 1/2 gets a win of 50 and a loss of 60, and Star NL 2/5 a win of 60, through
			// WinLoss = cashOut - cashIn.
			NewSession(_crownGameId, _crownId, new DateTime(2009, 3, 2), 100, 150);
			NewSession(_crownGameId, _crownId, new DateTime(2009, 3, 20), 100, 40);
			NewSession(_starGameId, _starId, new DateTime(2009, 3, 5), 200, 260);
			// Ring makes Grid1 open on the two ring games, the zeroed contexts leave nothing
			// preselected, and the cleared search fields keep the filter off.
			AppSettings.Last_GameType = GameType.Ring;
			AppSettings.Last_Trans_VenueId = _crownId;
			AppSettings.App_UserGameCtx = 0;
			AppSettings.App_TransactionCtx = 0;
			AppSettings.App_Search_VenueId = 0;
			AppSettings.App_Search_DateFrom = AppSettings.App_Search_DateTo = DateTime.MinValue;
		}

		public void Dispose()
		{
			_files.Dispose();
		}

		static int NewVenue(string code, string name)
		{
			Venue venue = new Venue();
			venue.Code = code;
			venue.Name = name;
			return VenueServices.Create(venue);
		}

		static int NewUserGame(string name, GameType type, int venueId, int gameId)
		{
			UserGame userGame = new UserGame();
			// The code is the first three characters of the name, so every name passed must be at
			// least three characters long.
			userGame.Code = name.Substring(0, 3);
			userGame.Name = name;
			userGame.Type = type;
			userGame.CreatedDate = new DateTime(2009, 3, 1);
			userGame.Campaign.Id = 1;
			userGame.Campaign.BankRoll.Id = 1;
			userGame.Venue.Id = venueId;
			userGame.Game.Id = gameId;
			return UserGameServices.Create(userGame);
		}

		static void NewSession(int userGameId, int venueId, DateTime date, double cashIn, double cashOut)
		{
			// The user game is read back so that the session carries it whole, along with its game
			// id.
			UserGame userGame = UserGameServices.Read(userGameId);
			Transaction session = new Transaction();
			session.Type = TransactionType.Game;
			session.CreatedDate = session.UpdatedDate = date;
			session.Campaign.Id = 1;
			session.Campaign.BankRoll.Id = 1;
			session.UserGame = userGame;
			session.Venue = new Venue();
			session.Venue.Id = venueId;
			session.Game = new Game();
			session.Game.Id = userGame.Game.Id;
			session.CashIn = cashIn;
			session.CashOut = cashOut;
			session.WinLoss = cashOut - cashIn;
			session.MinutesPlayed = 60;
			TransactionServices.Create(session);
		}

		static object Call(object form, string method)
		{
			return form.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(form, null);
		}

		// the values of one column of a grid's data rows, the totals row left out
		static List<string> Column(Form form, string grid, string column)
		{
			List<string> values = new List<string>();
			foreach (DataRow row in D.Get<GridControl>(form, grid).DataRows)
			{
				object value = row.Cells[column].Value;
				// Null or empty cells are dropped, so a count of the Id column counts real records
				// only.
				if (value != null && value.ToString().Length > 0)
					values.Add(value.ToString());
			}
			return values;
		}

		static void Select(Form form, string grid, string column, int id)
		{
			GridControl control = D.Get<GridControl>(form, grid);
			// Ids are compared as strings. With no match, CurrentRow stays as it was, and with
			// several matches the last one wins.
			foreach (DataRow row in control.DataRows)
				if (row.Cells[column].Value != null && row.Cells[column].Value.ToString() == id.ToString())
					control.CurrentRow = row;
			// DoEvents lets the selection handlers run before the caller asserts; the first test
			// depends on this to see App_UserGameCtx and Grid2 updated.
			Application.DoEvents();
		}

		static string Status(Form form)
		{
			return D.Get<Xceed.SmartUI.Controls.StatusBar.SpringPanel>(form, "SmartStatusBarItem_StatusBarText1").Text;
		}

		// a key pressed in the window (the form sees it first: KeyPreview)
		static void Key(Control control, Keys key)
		{
			// Calls the protected OnKeyDown directly, so no real key message is involved.
			typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { new KeyEventArgs(key) });
		}

		readonly D _driver = new D();

		void Open(params Action<Form>[] steps)
		{
			MainForm form = new MainForm();
			_driver.Run(form.ShowEntryForm, steps);
			// The steps end by closing the window, so it must be hidden once the loop returns.
			Assert.False(form.Visible);
		}

		// a button of the data entry window that opens an editor, and what is done in the editor
		static void Edit(Form form, string button, Action<Form> editor)
		{
			// A driver of its own keeps the editor's Answer and messages apart from _driver, so
			// the test's message counts hold only the data entry window's questions.
			D driver = new D();
			driver.Answer = DialogResult.Yes;
			driver.Run(() => D.Click(form, button), editor);
		}

		/// <summary>
		/// The window is opened from the main window's button. Grid1 lists the two ring user games,
		/// and choosing Crown shows its 2 sessions. Switching the type to Tournament lists only the
		/// MTT. The Chart tab hides the grids, Esc cancels and closes, and the chosen type is saved
		/// as Last_GameType.
		/// </summary>
		[Fact]
		public void OpenedFromTheMainWindow_ListsTheUserGamesOfTheType_TheSelectedGamesSessionsAndChart_AndEscCloses()
		{
			MainForm3 main = MainWindowTests.OpenBehindTheCheck();
			try
			{
				MainForm entry = null;
				_driver.Run(D.Get<Button>(main, "btnDataEntry").PerformClick, f =>
				{
					entry = (MainForm)f;
					Assert.Equal(new[] { "Crown NL 1/2", "Star NL 2/5" }, Column(f, "Grid1", "Name").ToArray());
					Select(f, "Grid1", "UserGameId", _crownGameId);
					Assert.Equal(_crownGameId, AppSettings.App_UserGameCtx);
					Assert.Equal(2, Column(f, "Grid2", "Id").Count);

					// the type combo lists the other type's games
					D.Get<ComboBox>(f, "ComboBox2").SelectedValue = GameType.Tournament;
					Assert.Equal(new[] { "Crown Sunday MTT" }, Column(f, "Grid1", "Name").ToArray());
					Assert.Equal(GameType.Tournament, entry.GetGameType());

					// the second tab shows the selected game's chart
					Panel tabs = D.Get<Panel>(D.Get<tellaNo.ctlOutlookTab>(f, "OutlookTab1"), "Panel1");
					Assert.Equal("Chart", tabs.Controls[1].Text);
					((Button)tabs.Controls[1]).PerformClick();
					Assert.True(D.Get<Panel>(f, "PanelChart").Visible);
					Assert.False(D.Get<Panel>(f, "PanelGrids").Visible);

					Key(f, Keys.Escape);
				});
				Assert.NotNull(entry);
				Assert.True(entry.IsCancelled());
				Assert.False(entry.Visible);
				Assert.Equal(GameType.Tournament, AppSettings.Last_GameType);
			}
			finally
			{
				main.Dispose();
			}
		}

		[Fact]
		public void UserGames_NewEditAndDelete_OpenTheEditors_AndTheGridShowsTheChange()
		{
			Open(f =>
			{
				// New opens a CashGameRecord; saving makes the new user game the context and adds
				// a third row.
				Edit(f, "Button_GameNew", ed =>
				{
					Assert.IsType<CashGameRecord>(ed);
					D.Set(ed, "BuyIn_Textbox", 50);
					D.Set(ed, "Commission_Textbox", 5);
					D.Click(ed, "btnOK");
				});
				int newId = AppSettings.App_UserGameCtx;
				Assert.Contains(newId.ToString(), Column(f, "Grid1", "UserGameId"));
				Assert.Equal(3, Column(f, "Grid1", "Name").Count);

				Select(f, "Grid1", "UserGameId", _starGameId);
				Edit(f, "Button_GameEdit", ed =>
				{
					// Only buy-in and commission change, yet the stored name is expected to
					// differ, so the test checks only that the old name is gone and the new one is
					// listed.
					D.Set(ed, "BuyIn_Textbox", 20);
					D.Set(ed, "Commission_Textbox", 2);
					D.Click(ed, "btnOK");
				});
				string renamed = UserGameServices.Read(_starGameId).Name;
				Assert.NotEqual("Star NL 2/5", renamed);
				Assert.Contains(renamed, Column(f, "Grid1", "Name"));
				Assert.DoesNotContain("Star NL 2/5", Column(f, "Grid1", "Name"));

				// Delete asks first: No keeps the game, Yes deletes it
				Select(f, "Grid1", "UserGameId", newId);
				// No keeps the row and Yes deletes it, so _driver ends with the 2 delete questions
				// counted below.
				_driver.Answer = DialogResult.No;
				D.Click(f, "Button_GameDelete");
				Assert.Equal(3, Column(f, "Grid1", "Name").Count);
				_driver.Answer = DialogResult.Yes;
				D.Click(f, "Button_GameDelete");
				Assert.DoesNotContain(newId.ToString(), Column(f, "Grid1", "UserGameId"));
				Assert.Equal(2, Column(f, "Grid1", "Name").Count);
				f.Close();
			});
			Assert.Equal(2, _driver.Messages.Count);
		}

		[Fact]
		public void Sessions_NewEditAndDelete_OpenTheEditors_AndTheGridShowsTheChange()
		{
			Open(f =>
			{
				Select(f, "Grid1", "UserGameId", _crownGameId);
				Edit(f, "Button_TransNew", ed =>
				{
					// A new session for the selected Crown game opens a TypeOneGameEditor, and its
					// save adds a third row with 300 as CashOut.
					Assert.IsType<TypeOneGameEditor>(ed);
					D.Set(ed, "nudAmount1", 100);
					D.Set(ed, "nudAmount2", 300);
					D.Set(ed, "nudAmount3", 60);
					D.Click(ed, "btnSave");
				});
				Assert.Equal(3, Column(f, "Grid2", "Id").Count);
				Assert.Contains("300", Column(f, "Grid2", "CashOut"));

				// The first listed session is edited, so its CashOut becomes 10 and the row count
				// stays 3.
				Select(f, "Grid2", "Id", int.Parse(Column(f, "Grid2", "Id")[0]));
				Edit(f, "Button_TransEdit", ed =>
				{
					D.Set(ed, "nudAmount2", 10);
					D.Click(ed, "btnSave");
				});
				Assert.Equal(3, Column(f, "Grid2", "Id").Count);
				Assert.Contains("10", Column(f, "Grid2", "CashOut"));
				int sessionId = int.Parse(Column(f, "Grid2", "Id")[0]);

				// the third item of the sessions' context menu deletes the selected session, once confirmed
				ToolStripItem delete = D.Get<GridControl>(f, "Grid2").ContextMenuStrip.Items[4];
				Assert.Equal("Add Transactions..Delete", delete.Text);
				Select(f, "Grid2", "Id", sessionId);
				// No leaves 3 sessions and Yes removes the chosen one, leaving 2.
				_driver.Answer = DialogResult.No;
				delete.PerformClick();
				Assert.Equal(3, Column(f, "Grid2", "Id").Count);
				_driver.Answer = DialogResult.Yes;
				delete.PerformClick();
				Assert.Equal(2, Column(f, "Grid2", "Id").Count);
				Assert.DoesNotContain(sessionId.ToString(), Column(f, "Grid2", "Id"));
				f.Close();
			});
		}

		[Fact]
		public void Keys_OnTheGrids_OpenTheEditorsAndAskBeforeDeleting()
		{
			Open(f =>
			{
				Select(f, "Grid1", "UserGameId", _crownGameId);
				string opened = null;
				// Ctrl+N on Grid1 opens the user-game editor, and Ctrl+O on Grid2 opens the
				// session editor; both are cancelled.
				new D().Run(() => Key(D.Get<GridControl>(f, "Grid1"), Keys.Control | Keys.N), ed => { opened = ed.GetType().Name; D.Click(ed, "btnCancel"); });
				Assert.Equal("CashGameRecord", opened);
				new D().Run(() => Key(D.Get<GridControl>(f, "Grid2"), Keys.Control | Keys.O), ed => { opened = ed.GetType().Name; D.Click(ed, "btnCancel"); });
				Assert.Equal("TypeOneGameEditor", opened);

				// Delete on Grid2 only asks, and with _driver's default answer both Crown sessions
				// remain.
				Key(D.Get<GridControl>(f, "Grid2"), Keys.Delete);
				Assert.Equal(new[] { "Do you wish to delete selected User Transaction ?" }, _driver.Messages.ToArray());
				Assert.Equal(2, Column(f, "Grid2", "Id").Count);
				f.Close();
			});
		}

		[Fact]
		public void Filter_NarrowsBothGrids_AndClearShowsAllAgain()
		{
			Open(f =>
			{
				// Button12 applies the filter and turns App_Search_Enabled on; Button13 clears it
				// and lists both ring games again.
				D.Get<ComboBox>(f, "ComboBox1").SelectedValue = _starId;
				D.Click(f, "Button12");
				Assert.True(AppSettings.App_Search_Enabled);
				Assert.Equal(new[] { "Star NL 2/5" }, Column(f, "Grid1", "Name").ToArray());

				D.Click(f, "Button13");
				Assert.False(AppSettings.App_Search_Enabled);
				Assert.Equal(2, Column(f, "Grid1", "Name").Count);

				// from the 10th of March: the Crown game, with its one session of the 20th
				Umbrae.Windows.Forms.DateTimeSlicker from = D.Get<Umbrae.Windows.Forms.DateTimeSlicker>(f, "DateTimePicker2");
				// The from date falls between Star's only session and Crown's later one, so only
				// Crown stays listed, with one session.
				from.Value = new DateTime(2009, 3, 10);
				from.Checked = true;
				D.Click(f, "Button12");
				Assert.Equal(new[] { "Crown NL 1/2" }, Column(f, "Grid1", "Name").ToArray());
				Select(f, "Grid1", "UserGameId", _crownGameId);
				Assert.Single(Column(f, "Grid2", "Id"));
				// The filter is cleared before closing, since App_Search_Enabled lives in the
				// static AppSettings.
				D.Click(f, "Button13");
				f.Close();
			});
		}
	}
}
