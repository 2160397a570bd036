using System;
using System.Windows.Forms;
using cbpApplication;
using garreBex;
using ralbeMex;
using Xunit;
using D = cbpClient.Tests.ModalDriver;

namespace cbpClient.Tests
{
	// The windows that record user games, sessions, deposits, withdrawals, expenses and bankrolls,
	// opened as MainForm3 opens them after the licence check, on a new database.
	public sealed class EntryFormsTests : IDisposable
	{
		/// <summary>
		/// xUnit builds a new instance for every test, so each test gets its own files and
		/// database. Dispose removes them.
		/// </summary>
		readonly TestFiles _files = new TestFiles();
		readonly int _venueId;
		readonly int _expenseId;

		public EntryFormsTests()
		{
			Venue venue = new Venue();
			venue.Code = "CAS";
			venue.Name = "Casino";
			_venueId = VenueServices.Create(venue);
			// One game of every type, so each editor has a game to pick. The codes are the first
			// three letters upper-cased: "RIN", "TOU", "TAB", "SIT".
			foreach (GameType type in new GameType[] { GameType.Ring, GameType.Tournament, GameType.Table, GameType.SitAndGo })
			{
				Game game = new Game();
				game.Type = type;
				game.Code = type.ToString().Substring(0, 3).ToUpper();
				game.Name = game.ShortName = game.Abbreviation = "Holdem " + type;
				game.IconId = 3;
				GameServices.Create(game);
			}
			// New user games take this venue, as the Venue.Id check below relies on.
			AppSettings.Last_Trans_VenueId = _venueId;
			Expense category = new Expense();
			category.Code = "TRV";
			category.Name = "Travel";
			_expenseId = ExpenseServices.Create(category);
		}

		public void Dispose()
		{
			_files.Dispose();
		}

		// the user-game editor MainForm3 opens for each type, with its buy-in, commission and OK names
		static object[] Editor(GameType type)
		{
			// Slot 0 is the form, slot 1 the buy-in control, slot 2 the commission control and
			// slot 3 the save button. The tournament editor uses numeric up-downs and btnSave.
			switch (type)
			{
				case GameType.Ring: return new object[] { new CashGameRecord(), "BuyIn_Textbox", "Commission_Textbox", "btnOK" };
				case GameType.Tournament: return new object[] { new UserGameForm2(), "nudValue1", "nudValue2", "btnSave" };
				case GameType.Table: return new object[] { new GameEditorForm(), "BuyIn_Textbox", "Commission_Textbox", "btnOK" };
				default: return new object[] { new UserGameForm(), "BuyIn_Textbox", "Commission_Textbox", "btnOK" };
			}
		}

		static void ShowEditor(object form, int id)
		{
			// The method is called by name so one helper drives all four editor types. A form
			// without a public ShowEditor would make GetMethod return null.
			form.GetType().GetMethod("ShowEditor").Invoke(form, new object[] { id });
		}

		static int NewUserGame(GameType type)
		{
			object[] e = Editor(type);
			D driver = new D();
			// Id 0 opens the editor for a new record. Saving stores the new id in App_UserGameCtx,
			// which is what gets returned.
			driver.Run(() => ShowEditor(e[0], 0), f => { D.Set(f, (string)e[1], 50); D.Set(f, (string)e[2], 5); D.Click(f, (string)e[3]); });
			Assert.Equal(type, UserGameServices.Read(AppSettings.App_UserGameCtx).Type);
			return AppSettings.App_UserGameCtx;
		}

		[Theory]
		[InlineData(GameType.Ring)]
		[InlineData(GameType.Tournament)]
		[InlineData(GameType.Table)]
		[InlineData(GameType.SitAndGo)]
		public void UserGame_OfEachType_IsCreatedEditedAndDeleted(GameType type)
		{
			int id = NewUserGame(type);
			UserGame created = UserGameServices.Read(id);
			Assert.Equal(type, created.Type);
			Assert.Equal(50.0, created.Torn_BuyIn);
			Assert.Equal(_venueId, created.Venue.Id);

			object[] e = Editor(type);
			// The same form instance is reopened on the saved id. Its result message then reports
			// an update.
			new D().Run(() => ShowEditor(e[0], id), f => { D.Set(f, (string)e[1], 80); D.Click(f, (string)e[3]); });
			Assert.Equal(80.0, UserGameServices.Read(id).Torn_BuyIn);
			Assert.Contains("updated", (string)e[0].GetType().GetMethod("GetResultMessage").Invoke(e[0], null));

			UserGameServices.Delete(UserGameServices.Read(id));
			Assert.Equal(0, UserGameServices.GetCount(AppSettings.App_CampaignCtx, type));
		}

		static UserGameTransactionForm SessionEditor(GameType type)
		{
			switch (type)
			{
				case GameType.Ring: return new TypeOneGameEditor();
				case GameType.Tournament: return new TypeFourGameEditor();
				case GameType.Table: return new TypeThreeGameEditor();
				default: return new UserGameTransactionForm();
			}
		}

		[Theory]
		[InlineData(GameType.Ring)]
		[InlineData(GameType.Tournament)]
		[InlineData(GameType.Table)]
		[InlineData(GameType.SitAndGo)]
		public void Session_OfEachType_IsRecordedEditedAndDeleted_AndTheStatisticsFollow(GameType type)
		{
			int gameId = NewUserGame(type);
			// Only tournament and sit-and-go sessions show the seventh amount.
			bool tournament = (type == GameType.Tournament || type == GameType.SitAndGo);
			UserGameTransactionForm form = SessionEditor(type);
			new D().Run(() => form.ShowEditor(gameId, 0), f =>
			{
				Assert.Equal(tournament, D.Get<NumericUpDown>(f, "nudAmount7").Visible);
				// 100 in and 250 out give a win/loss of 150, and 90 is the minutes played.
				// nudAmount4 is set to 0 explicitly.
				D.Set(f, "nudAmount1", 100); D.Set(f, "nudAmount2", 250); D.Set(f, "nudAmount3", 90);
				D.Set(f, "nudAmount4", 0);
				D.Click(f, "btnSave");
			});
			Assert.False(form.IsCancelled());
			int sessionId = AppSettings.App_TransactionCtx;
			Transaction session = TransactionServices.Read(sessionId);
			Assert.Equal(TransactionType.Game, session.Type);
			Assert.Equal(90, session.MinutesPlayed);
			UserGame stats = UserGameServices.Read(gameId);
			Assert.Equal(1, stats.Total_TimesPlayed);
			Assert.Equal(150.0, stats.Total_WinLoss);

			form = SessionEditor(type);
			new D().Run(() => form.ShowEditor(gameId, sessionId), f => { D.Set(f, "nudAmount2", 40); D.Click(f, "btnSave"); });
			// Changing the cash-out to 40 gives 40 - 100 = -60.
			Assert.Equal(-60.0, UserGameServices.Read(gameId).Total_WinLoss);

			TransactionServices.Delete(TransactionServices.Read(AppSettings.App_TransactionCtx));
			// Deleting the session takes it back out of the game's statistics.
			Assert.Equal(0, UserGameServices.Read(gameId).Total_TimesPlayed);
		}

		// Through the main window: a session recorded with its New game button shows in the sessions grid and
		// the statistics bar; deleting it takes it out of both.
		[Fact]
		public void Session_FromTheMainWindow_ChangesItsGridAndStatistics()
		{
			// The main window takes its database name from the config file. Only the exact
			// value="cbpClient.db" text is replaced, to point it at this test's database.
			string config = System.IO.File.ReadAllText(AppSettings.Config_FileName);
			System.IO.File.WriteAllText(AppSettings.Config_FileName, config.Replace("value=\"cbpClient.db\"", "value=\"" + AppSettings.Database_FileName + "\""));
			int gameId = NewUserGame(GameType.Ring);
			MainForm3 main = MainWindowTests.OpenBehindTheCheck();
			try
			{
				Label stats = MainWindowTests.Get<Label>(main, "lblStatus");
				MainWindowTests.SelectNode(main, TreeView_ViewState.Transaction_Game);
				Assert.Equal(0, MainWindowTests.VisibleGrid(main).DataRows.Count);

				// The New game command records its session against the game in App_UserGameCtx.
				AppSettings.App_UserGameCtx = gameId;
				new D().Run(() => MainWindowTests.Call(main, "ctlSmartMenuBar_Event_Edit_GameTransaction_Method_New"),
					f => { D.Set(f, "nudAmount1", 100); D.Set(f, "nudAmount2", 160); D.Set(f, "nudAmount3", 60); D.Click(f, "btnSave"); });
				Assert.Equal(1, MainWindowTests.VisibleGrid(main).DataRows.Count);
				// 160 - 100 = 60, formatted as the status bar formats it.
				Assert.Contains("Win/Loss: " + mitaVio.StringFunctions.GetDoubleString(60), stats.Text);

				D driver = new D();
				// Answers the delete confirmation with Yes.
				driver.Answer = DialogResult.Yes;
				driver.Run(() => MainWindowTests.Call(main, "ctlSmartMenuBar_Event_Edit_GameTransaction_Method_Delete"));
				Assert.Equal(0, MainWindowTests.VisibleGrid(main).DataRows.Count);
				Assert.Contains("Times Played: 0", stats.Text);
			}
			finally
			{
				main.Dispose();
			}
		}

		[Fact]
		public void Deposit_And_Withdrawal_AreCreatedAndEdited()
		{
			TransactionForm deposit = new TransactionForm();
			new D().Run(deposit.ShowNew, f => { D.Set(f, "nudAmount", 500); D.Click(f, "btnSave"); });
			int depositId = AppSettings.App_TransactionCtx;
			Assert.Equal(500.0, TransactionServices.Read(depositId).DepositAmount);

			WithdrawalDialog withdrawal = new WithdrawalDialog();
			new D().Run(withdrawal.ShowNew, f => { D.Set(f, "nudAmount", 120); D.Click(f, "btnSave"); });
			Assert.True(withdrawal.WasConfirmed());
			Transaction saved = TransactionServices.Read(AppSettings.App_TransactionCtx);
			Assert.Equal(TransactionType.Withdraw, saved.Type);
			Assert.Equal(120.0, saved.WithdrawAmount);

			deposit = new TransactionForm();
			new D().Run(() => deposit.ShowEdit(depositId), f => { D.Set(f, "nudAmount", 450); D.Click(f, "btnSave"); });
			Assert.Equal(450.0, TransactionServices.Read(AppSettings.App_TransactionCtx).DepositAmount);
			withdrawal = new WithdrawalDialog();
			new D().Run(() => withdrawal.ShowEdit(saved.Id), f => { D.Set(f, "nudAmount", 100); D.Click(f, "btnSave"); });
			Assert.Equal(100.0, TransactionServices.Read(AppSettings.App_TransactionCtx).WithdrawAmount);
		}

		[Fact]
		public void Expense_IsCreatedAndEdited()
		{
			ExpenseEntryForm form = new ExpenseEntryForm();
			new D().Run(form.ShowForNewExpense, f => { D.Set(f, "txtExpense", 35); D.Click(f, "btnOK"); });
			Transaction expense = TransactionServices.Read(AppSettings.App_TransactionCtx);
			Assert.Equal(35.0, expense.ExpenseAmount);
			Assert.Equal(_expenseId, expense.Expense.Id);

			form = new ExpenseEntryForm();
			new D().Run(() => form.ShowForEditExpense(expense.Id), f => { D.Set(f, "txtExpense", 42); D.Click(f, "btnOK"); });
			Assert.False(form.IsCancelled());
			Assert.Equal(42.0, TransactionServices.Read(AppSettings.App_TransactionCtx).ExpenseAmount);
		}

		[Fact]
		public void BankRoll_IsEntered()
		{
			BankRollEntryForm form = new BankRollEntryForm();
			new D().Run(form.EditEntry, f =>
			{
				D.Get<TextBox>(f, "TBFirstName").Text = "Summer roll";
				D.Get<TextBox>(f, "TBAmount").Text = "1500";
				D.Click(f, "BTNOK");
			});
			Assert.True(form.IsSaved());
			BankRoll saved = BankRollServices.Read(form.GetId());
			Assert.Equal("Summer roll", saved.Name);
			Assert.Equal(1500.0, saved.Start_Balance);
		}

		// Save with the required field left empty: the window says so in its own words, saves
		// nothing and stays open; Cancel then closes it.
		[Theory]
		[InlineData("usergame", "Buy in amount needs to be entered!")]
		[InlineData("session", "Cash in amount needs to be entered!")]
		[InlineData("deposit", "Please enter the amount of the deposit!")]
		[InlineData("expense", "Please enter the amount of the expense!")]
		[InlineData("bankroll", "Please enter a bank roll name.")]
		[InlineData("tournament", "Game needs to be selected!")]	// no tournament game to choose
		[InlineData("sitandgo", "Game needs to be selected!")]		// no sit-and-go game to choose
		public void RequiredFieldLeftEmpty_IsRefusedWithTheFormsMessage(string window, string message)
		{
			// Only the session window needs an existing user game. The others pass id 0.
			int gameId = (window == "session") ? NewUserGame(GameType.Ring) : 0;
			int before = TransactionServices.GetCount(AppSettings.App_CampaignCtx);
			Form form = null;
			Action show = null;
			string ok = "btnSave", cancel = "btnCancel";
			switch (window)
			{
				case "usergame": UserGameForm u = new UserGameForm(); form = u; show = () => u.ShowEditor(0); ok = "btnOK"; break;
				case "session": TypeOneGameEditor s = new TypeOneGameEditor(); form = s; show = () => s.ShowEditor(gameId, 0); break;
				case "deposit": TransactionForm d = new TransactionForm(); form = d; show = d.ShowNew; break;
				// Deleting the only game of this type leaves the picker empty, so the missing game
				// is the error.
				case "tournament": GameServices.Delete((Game)GameServices.ReadAll(GameType.Tournament).Items[0]); UserGameForm2 t = new UserGameForm2(); form = t; show = () => t.ShowEditor(0); break;
				case "sitandgo": GameServices.Delete((Game)GameServices.ReadAll(GameType.SitAndGo).Items[0]); UserGameForm g = new UserGameForm(); form = g; show = () => g.ShowEditor(0); ok = "btnOK"; break;
				case "expense": ExpenseEntryForm x = new ExpenseEntryForm(); form = x; show = x.ShowForNewExpense; ok = "btnOK"; break;
				default: BankRollEntryForm b = new BankRollEntryForm(); form = b; show = b.EditEntry; ok = "BTNOK"; cancel = "BTNCancel"; break;
			}
			D driver = new D();
			// The tournament editor gets its amounts so the game is the only field missing. The
			// second handler checks the window is still open, then cancels.
			driver.Run(show, f => { if (window == "usergame") D.Set(f, "BuyIn_Textbox", 0); if (window == "tournament") { D.Set(f, "nudValue1", 50); D.Set(f, "nudValue2", 5); } D.Click(f, ok); }, f => { Assert.True(f.Visible); D.Click(f, cancel); });
			Assert.Contains(message, driver.Messages);
			Assert.Equal(before, TransactionServices.GetCount(AppSettings.App_CampaignCtx));
			// Only the session case made a user game, through NewUserGame.
			Assert.Equal(window == "usergame" ? 0 : (window == "session" ? 1 : 0), UserGameServices.GetCount(AppSettings.App_CampaignCtx));
		}

		[Fact]
		public void Cancel_SavesNothing()
		{
			TransactionForm deposit = new TransactionForm();
			D driver = new D();
			driver.Run(deposit.ShowNew, f => { D.Set(f, "nudAmount", 75); D.Click(f, "btnCancel"); });
			Assert.True(deposit.IsCancelled());
			Assert.Single(driver.Messages);		// "save the changes?" answered No
			Assert.Equal(0, TransactionServices.GetCount(AppSettings.App_CampaignCtx));

			UserGameForm2 editor = new UserGameForm2();
			new D().Run(() => editor.ShowEditor(0), f => { D.Set(f, "nudValue1", 60); D.Click(f, "btnCancel"); });
			Assert.True(editor.IsCancelled());
			Assert.Equal(0, UserGameServices.GetCount(AppSettings.App_CampaignCtx));
		}

		[Fact]
		public void IconPickersChoice_ShowsOnTheUserGame()
		{
			UserGameForm editor = new UserGameForm();
			new D().Run(() => editor.ShowEditor(0),
				f => D.Click(f, "Icon_Button"),
				picker => { Assert.IsType<IconPickerForm>(picker); D.ClickControl(D.Get<PictureBox>(picker, "pibIcon7")); },
				f =>
				{
					// The private detail object is read by name. Picking pibIcon7 sets IconId 7.
					Assert.Equal(7, D.Get<UserGame>(f, "_UserGameDetails").IconId);
					Assert.NotNull(D.Get<PictureBox>(f, "GameIcon").BackgroundImage);
					D.Set(f, "BuyIn_Textbox", 20); D.Set(f, "Commission_Textbox", 2); D.Click(f, "btnOK");
				});
			Assert.Equal(7, UserGameServices.Read(AppSettings.App_UserGameCtx).IconId);
		}
	}
}
