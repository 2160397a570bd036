/*
 * Drives the configuration, settings, search and licence windows through their modal loops and
 * checks what reaches the grids, the status bars, the message boxes, AppSettings and the database.
 * The constructor points the copied config at the test's own database, loads the settings and
 * options, then sets a demo licence with five days left. Dispose puts the licence type back to
 * Null and disposes the files. Each test builds a window, runs its Show method under a driver with
 * one lambda per window, in the order the windows are expected to come up, then asserts on the
 * driver's gathered Messages and on the saved state. Grid, Status and Fill find controls by name
 * so the steps stay short.
 */
using System;
using System.Windows.Forms;
using cbpApplication;
using garreBex;
using ralbeMex;
using Xunit;
using D = cbpClient.Tests.ModalDriver;

namespace cbpClient.Tests
{
	// The configuration, settings, search and licence windows, opened as MainForm3 opens them once the
	// licence check has passed (a demo licence with days left), on a new database.
	public sealed class ConfigurationWindowsTests : IDisposable
	{
		/// <summary>
		/// xUnit builds a new instance for each test, so each test gets its own TestFiles, released
		/// in Dispose.
		/// </summary>
		readonly TestFiles _files = new TestFiles();

		public ConfigurationWindowsTests()
		{
			// the copied config names the test's own database (AppSettings.Load reads it from there)
			string config = System.IO.File.ReadAllText(AppSettings.Config_FileName);
			// The replacement needs the exact attribute text; if it is not found, the file is
			// written back unchanged and AppSettings.Load reads whatever database the config
			// already names.
			System.IO.File.WriteAllText(AppSettings.Config_FileName, config.Replace("value=\"cbpClient.db\"", "value=\"" + AppSettings.Database_FileName + "\""));
			// Order matters: Load must follow the rewrite to pick up the test database, and
			// Options_Load then reads the options from that database.
			AppSettings.Load();
			AppDatabaseOptions.Options_Load();
			// These fields are set after Options_Load so the loaded values cannot overwrite them.
			// The licence tests read the "5 days" text back as "Version 5 days" and "Demo, 5
			// days", and the settings title is built from this application name.
			AppDatabaseOptions.LicenceKey.ApplicationName = LicenceKey.LICAPP_WINDOWS_STANDARD_NAME;
			AppDatabaseOptions.LicenceType = LicenceKey.LicenceTypes.Demo;
			AppDatabaseOptions.DaysRemaining = 5;
			AppDatabaseOptions.DaysRemainingText = "5 days";
		}

		public void Dispose()
		{
			// AppDatabaseOptions is static, so the Demo licence would otherwise outlive this test.
			AppDatabaseOptions.LicenceType = LicenceKey.LicenceTypes.Null;
			_files.Dispose();
		}

		/// <summary>
		/// The configuration window's list of items, whose DataRows count is how the tests see adds
		/// and deletes.
		/// </summary>
		static Xceed.Grid.GridControl Grid(Form f)
		{
			return D.Get<Xceed.Grid.GridControl>(f, "grdItems");
		}

		/// <summary>
		/// The configuration window reports created, updated and deleted items, and "No Venue
		/// Selected", in this status panel.
		/// </summary>
		static string Status(Form f)
		{
			return D.Get<Xceed.SmartUI.Controls.StatusBar.SpringPanel>(f, "springPanel1").Text;
		}

		// the editor's name and code fields, per configuration type
		static void Fill(Form editor, string name, string code)
		{
			// For the game editor the same name also goes into txtLanguageName, so one call fills
			// every field these tests need before Save.
			bool game = editor is GameEditForm;
			D.Get<TextBox>(editor, game ? "txtGuildName" : "txtName").Text = name;
			D.Get<TextBox>(editor, game ? "txtGuildCode" : "txtCode").Text = code;
			if (game)
				D.Get<TextBox>(editor, "txtLanguageName").Text = name;
		}

		/// <summary>
		/// Trace for each type: the first Riverside gives 1 row. A second Riverside with another
		/// code is refused with a message, and the editor stays open. Renaming it to Harbour gives
		/// 2 rows. Details opens Harbour, which is renamed Harbour Club. Delete asks first, the
		/// answer is Yes, and 1 row is left.
		/// </summary>
		[Theory]
		[InlineData(ConfigurationType.Game)]
		[InlineData(ConfigurationType.Venue)]
		[InlineData(ConfigurationType.Expense)]
		public void Items_AreAddedEditedAndDeleted_AndADuplicateNameIsRefused(ConfigurationType type)
		{
			ConfigurationForm form = new ConfigurationForm();
			D driver = new D();
			// The delete confirmation is answered Yes so the item is removed; the question itself
			// still lands in driver.Messages (checked below).
			driver.Answer = DialogResult.Yes;
			driver.Run(() => form.ShowConfiguration(type),
				f => D.Click(f, "btnNew"),
				editor => { Fill(editor, "Riverside", "RIV"); D.Click(editor, "btnSave"); },
				f => { Assert.Contains("created: Riverside.", Status(f)); Assert.Equal(1, Grid(f).DataRows.Count); D.Click(f, "btnNew"); },
				editor => { Fill(editor, "Riverside", "RV2"); D.Click(editor, "btnSave"); },
				editor => { Assert.True(editor.Visible); Fill(editor, "Harbour", "HAR"); D.Click(editor, "btnSave"); },
				f => { Assert.Equal(2, Grid(f).DataRows.Count); D.Click(f, "btnDetails"); },
				editor => { Assert.Equal("Harbour", D.Get<TextBox>(editor, editor is GameEditForm ? "txtGuildName" : "txtName").Text); Fill(editor, "Harbour Club", "HAR"); D.Click(editor, "btnSave"); },
				f => { Assert.Contains("updated: Harbour Club.", Status(f)); D.Click(f, "btnDelete"); },
				f => { Assert.Contains("Harbour Club] deleted!", Status(f)); Assert.Equal(1, Grid(f).DataRows.Count); f.Close(); });
			// The messages are joined with "|" so that one substring check covers all of them.
			// Expense has its own full wording, while Game and Venue are checked only for the
			// shared ending.
			Assert.Contains(type == ConfigurationType.Expense ? "An expense with the name [Riverside] already exists!" : "with the name [Riverside] already exists!", string.Join("|", driver.Messages.ToArray()));
			Assert.Contains("Are you sure you want to delete Harbour Club?", driver.Messages);
			Assert.False(form.IsClosing());
		}

		// Keys: Ctrl+N adds, Del with nothing chosen says so. A column width the user sets is kept; the grid's set-up keeps the saved one.
		[Fact]
		public void Keys_AddAndDelete_AndTheUsersColumnWidth_IsKept()
		{
			// This is set before the form is built so the grid's set-up meets a saved width; the
			// first step checks that the set-up left it at 77.
			AppSettings.DataGrid_Config_Venue_ColWidth1 = 77;
			ConfigurationForm form = new ConfigurationForm();
			new D().Run(() => form.ShowConfiguration(ConfigurationType.Venue),
				f =>
				{
					Assert.Equal(77, AppSettings.DataGrid_Config_Venue_ColWidth1);
					// Delete with no row chosen only writes to the status bar; no message box is
					// expected, and none is answered.
					MainWindowTests.Call(f, "grid_KeyDown", Grid(f), new KeyEventArgs(Keys.Delete));
					Assert.Equal("No Venue Selected", Status(f));
					// Resizing the column writes straight through to the setting, as the next
					// assertion shows.
					Grid(f).Columns[1].Width = 150;
					Assert.Equal(150, AppSettings.DataGrid_Config_Venue_ColWidth1);
					// Ctrl+N opens a VenueEditForm, which the next step cancels.
					MainWindowTests.Call(f, "grid_KeyDown", Grid(f), new KeyEventArgs(Keys.Control | Keys.N));
				},
				editor => { Assert.IsType<VenueEditForm>(editor); D.Click(editor, "btnCancel"); },
				f => f.Close());
			// Cancelling the new-venue editor stores nothing, so the count stays 0.
			Assert.Equal(0, VenueServices.GetCount());
		}

		/// <summary>
		/// One item is created through its service and made the current context, so the window
		/// opens with it selected. For Game, readOnly false gives an active, non-read-only item.
		/// readOnly true gives an inactive, read-only item, which is refused with the default-item
		/// message instead.
		/// </summary>
		[Theory]
		[InlineData(ConfigurationType.Game, false, "This Game has been marked as active. Unable to delete.")]
		[InlineData(ConfigurationType.Game, true, "This is a default item and cannot be removed. Uncheck the Read Only flag to delete.")]
		[InlineData(ConfigurationType.Venue, false, "This Venue has been marked as active. Unable to delete.")]
		[InlineData(ConfigurationType.Expense, false, "This Expense has been marked as active. Unable to delete.")]
		public void Delete_IsRefused_ForAnActiveOrReadOnlyItem(ConfigurationType type, bool readOnly, string message)
		{
			int id;
			if (type == ConfigurationType.Game)
			{
				Game game = new Game();
				game.Name = game.ShortName = game.Code = "Holdem";
				game.Type = GameType.Ring;
				game.ActiveFlag = !readOnly;
				game.ReadOnlyFlag = readOnly;
				id = GameServices.Create(game);
				AppSettings.App_GameCtx = id;
			}
			else if (type == ConfigurationType.Venue)
			{
				Venue venue = new Venue();
				venue.Name = venue.Code = "Casino";
				venue.ActiveFlag = true;
				id = VenueServices.Create(venue);
				AppSettings.App_VenueCtx = id;
			}
			else
			{
				Expense expense = new Expense();
				expense.Name = expense.Code = "Travel";
				expense.ActiveFlag = true;
				id = ExpenseServices.Create(expense);
				AppSettings.App_ExpenseCtx = id;
			}
			ConfigurationForm form = new ConfigurationForm();
			D driver = new D();
			driver.Answer = DialogResult.Yes;
			// Although Answer is Yes, the refusal comes before any question. The grid still holds
			// its 1 row.
			driver.Run(() => form.ShowConfiguration(type), f => D.Click(f, "btnDelete"), f => { Assert.Equal(1, Grid(f).DataRows.Count); f.Close(); });
			// The only message is the refusal; no confirmation question was asked.
			Assert.Equal(new string[] { message }, driver.Messages.ToArray());
		}

		/// <summary>
		/// The values are set and saved with OK. Save writes them, the in-memory settings are then
		/// overwritten, and Load reads them back, so the assertions prove they came from the file.
		/// </summary>
		[Fact]
		public void Settings_AreSavedAndKeptAfterARestart()
		{
			SettingsForm form = new SettingsForm();
			new D().Run(form.ShowSettings, f =>
			{
				// The title comes from the licence application name set in the constructor.
				Assert.Equal("Windows Standard - Program Settings", f.Text);
				D.Set(f, "cbpNumericUpDownGridFont", 11);
				D.Set(f, "cbpNumericUpDownDollarIncrement", 25);
				D.Get<ComboBox>(f, "cbpComboBoxGridDates").SelectedIndex = 2;
				D.Get<CheckBox>(f, "cbpCheckBoxMyStats").Checked = false;
				D.Get<CheckBox>(f, "cbpCheckBoxWinLoss_ROI").Checked = true;
				D.Click(f, "cbpOkay");
			});
			// OK leaves the form not cancelled and gives this fixed result text.
			Assert.False(form.IsCancelled());
			Assert.Equal("Program settings were saved.", form.GetResultMessage());

			AppSettings.Save();
			AppSettings.App_Grid_FontSize = 8;
			AppSettings.App_DateFormat_Grid = string.Empty;
			AppSettings.App_MyStats_Enabled = true;
			AppSettings.Load();
			Assert.Equal(11, AppSettings.App_Grid_FontSize);
			Assert.Equal(25, AppSettings.App_Spin_Dollar_Increment);
			Assert.False(AppSettings.App_MyStats_Enabled);
			Assert.True(AppSettings.App_MyStats_WinLoss_ROI);
			// the saved date format is a pattern the grids, reports and charts format their dates with
			Assert.Equal("25/12/2026", new DateTime(2026, 12, 25).ToString(AppSettings.App_DateFormat_Grid, System.Globalization.CultureInfo.InvariantCulture));
		}

		[Fact]
		public void Settings_ChangedThenCancelled_AreNotSaved()
		{
			SettingsForm form = new SettingsForm();
			D driver = new D();
			driver.Run(form.ShowSettings, f =>
			{
				NumericUpDown font = D.Get<NumericUpDown>(f, "cbpNumericUpDownGridFont");
				font.Value = 12;
				// Mouse-up is raised on the spinner, as a real click would, so that the form
				// counts the new value as a change and asks before closing.
				typeof(Control).GetMethod("OnMouseUp", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
					.Invoke(font, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0) });
				D.Click(f, "cbpCancel");
			});
			Assert.True(form.IsCancelled());
			// Exactly one question is shown, and with the driver's default answer the font size of
			// 12 is not stored.
			Assert.Equal(new string[] { "Changes were made to options !" + Environment.NewLine + Environment.NewLine + "Save changes before closing ?" }, driver.Messages.ToArray());
			Assert.NotEqual(12, AppSettings.App_Grid_FontSize);
		}

		/// <summary>
		/// The first OK with an empty box is refused with a message and the dialog stays visible.
		/// The second OK carries "  Riverside ", which reaches both the setting and the caller
		/// trimmed to "Riverside".
		/// </summary>
		[Fact]
		public void SearchText_ReachesTheSettingAndTheCaller()
		{
			SearchDialog form = new SearchDialog();
			D driver = new D();
			driver.Run(form.ShowSearchDialog,
				f => D.Click(f, "cmdOk"),
				f => { Assert.True(f.Visible); D.Get<TextBox>(f, "mskDataItemValue").Text = "  Riverside "; D.Click(f, "cmdOk"); });
			Assert.Equal(new string[] { "Please specify data item using keyboard" }, driver.Messages.ToArray());
			Assert.False(form.IsCancelled());
			Assert.Equal("Riverside", AppSettings.App_Search_Text);
			Assert.Equal("Riverside", form.GetSearchText());

			form = new SearchDialog();
			// A new dialog starts filled from App_Search_Text, and Cancel marks it cancelled.
			new D().Run(form.ShowSearchDialog, f => { Assert.Equal("Riverside", D.Get<TextBox>(f, "mskDataItemValue").Text); D.Click(f, "cmdCancel"); });
			Assert.True(form.IsCancelled());
		}

		[Fact]
		public void LicenceWindows_ShowTheLicence_AndRefuseAWrongKey()
		{
			LicenceInfoForm info = new LicenceInfoForm();
			// The info form shows the licence set in the constructor. Logon opens a LicenceDialog,
			// where a malformed key shows the error label and keeps OK disabled without any button
			// being pressed. After both are cancelled the licence type is still Demo.
			new D().Run(info.ShowLicenceDialog,
				f =>
				{
					Assert.Equal("Login - Windows Standard", f.Text);
					Assert.Equal("Version 5 days", D.Get<Label>(f, "lblUserid").Text);
					Assert.True(D.Get<Control>(f, "cmdClose").Enabled);
					D.Click(f, "cmdLogon");
				},
				dialog =>
				{
					Assert.IsType<LicenceDialog>(dialog);
					Assert.Equal("Demo, 5 days", D.Get<Label>(dialog, "lblLicenceTypeName").Text);
					D.Get<TextBox>(dialog, "txtLicenceKey").Text = "AAAA-BBBB-CCCC";
					Label error = D.Get<Label>(dialog, "lblErrMsg");
					Assert.True(error.Visible);
					Assert.Equal("Invalid Licence Key", error.Text);
					Assert.False(D.Get<Control>(dialog, "btnOk").Enabled);
					D.Click(dialog, "btnCancel");
				},
				f => D.Click(f, "cmdCancel"));
			Assert.True(info.IsCancelled());
			Assert.Equal(LicenceKey.LicenceTypes.Demo, AppDatabaseOptions.LicenceType);
		}

		[Fact]
		public void LicenceInfo_OfATrialWithNoDaysLeft_CannotContinue()
		{
			// With no days left, Close is disabled, so Cancel is the only way out.
			AppDatabaseOptions.DaysRemaining = 0;
			LicenceInfoForm info = new LicenceInfoForm();
			new D().Run(info.ShowLicenceDialog, f => { Assert.False(D.Get<Control>(f, "cmdClose").Enabled); D.Click(f, "cmdCancel"); });
			Assert.True(info.IsCancelled());
		}

		// A registration key that passed the form's own check still goes to the licence server, which refuses it.
		[Fact]
		public void Registration_RefusedByTheServer_IsNotRecorded()
		{
			LicenceKey typed = new LicenceKey();
			typed.LicenceType = LicenceKey.LICTYPE_REGISTERED_ID;
			typed.EncryptedKey = "typed key";
			LicenceDialog dialog = new LicenceDialog();
			D driver = new D();
			driver.Run(dialog.ShowLicenceDialog, f =>
			{
				// The key is placed straight into the dialog's private licenceKey field and OK is
				// enabled by hand. This skips the typed-key check so that OK goes on to the server
				// step.
				typeof(LicenceDialog).GetField("licenceKey", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(f, typed);
				D.Get<Control>(f, "btnOk").Enabled = true;
				D.Click(f, "btnOk");
			}, f => { Assert.True(f.Visible); D.Click(f, "btnCancel"); });
			// The server's refusal is the only message, the dialog stays open until cancelled, and
			// neither the licence type nor the stored key changes.
			Assert.Equal(new string[] { cbpToolWebService.AppWebService.ERROR_KEY_VALIDATION }, driver.Messages.ToArray());
			Assert.False(dialog.IsRegistered());
			Assert.Equal(LicenceKey.LicenceTypes.Demo, AppDatabaseOptions.LicenceType);
			Assert.Equal(string.Empty, AppSettings.App_LicenceKey);
		}

		// From the main window: its menu's Settings, Search and Games windows, and what it shows after them.
		[Fact]
		public void MainWindow_FollowsTheSettings_ShowsTheSearchResults_AndConfiguresGames()
		{
			// One deposit whose notes contain "Riverside", so the later search finds exactly 1
			// row.
			Transaction deposit = new Transaction();
			deposit.Type = TransactionType.Deposit;
			deposit.CreatedDate = deposit.UpdatedDate = new DateTime(2009, 3, 1);
			deposit.Campaign.Id = 1;
			deposit.Campaign.BankRoll.Id = 1;
			deposit.DepositAmount = 500;
			deposit.Notes = "Riverside trip";
			TransactionServices.Create(deposit);
			// MyStats is saved as enabled, so unchecking it in the settings window is a real
			// change that the main window must follow.
			AppSettings.App_MyStats_Enabled = true;
			AppSettings.Save();

			MainForm3 main = MainWindowTests.OpenBehindTheCheck();
			try
			{
				new D().Run(() => MainWindowTests.Call(main, "ctlShow_Settings"), f =>
				{
					D.Get<CheckBox>(f, "cbpCheckBoxMyStats").Checked = false;
					D.Set(f, "cbpNumericUpDownGridFont", 11);
					D.Click(f, "cbpOkay");
				});
				// After OK the main window hides the MyStats panel and applies font size 11 to its
				// visible grid.
				Assert.False(MainWindowTests.Get<Panel>(main, "ctlPanelMyStats").Visible);
				Assert.Equal(11f, MainWindowTests.VisibleGrid(main).Font.Size);

				new D().Run(() => MainWindowTests.Call(main, "ctlShow_Search"), f =>
				{
					D.Get<TextBox>(f, "mskDataItemValue").Text = "Riverside";
					D.Click(f, "cmdOk");
				});
				// A search switches the tree view state to Search_Results and shows gridSearch,
				// with the search text in ctlLabel3.
				Assert.Equal(TreeView_ViewState.Search_Results, AppSettings.OutlookBar_TreeView_BankRollCtx);
				Xceed.Grid.GridControl results = MainWindowTests.VisibleGrid(main);
				Assert.Equal("gridSearch", results.Name);
				Assert.Equal(1, results.DataRows.Count);
				Assert.Equal("Riverside", MainWindowTests.Get<Xceed.SmartUI.Controls.StatusBar.SpringPanel>(main, "ctlLabel3").Text);

				// the result opens in the deposit's own window
				results.CurrentRow = results.DataRows[0];
				results.DataRows[0].IsSelected = true;
				new D().Run(() => MainWindowTests.Call(MainWindowTests.Get<norteTec.ctlDataGrid>(main, "ctlDataGrid"), "searchOpenEntry_Click", null, EventArgs.Empty), f =>
				{
					Assert.IsType<TransactionForm>(f);
					Assert.Equal(500m, D.Get<NumericUpDown>(f, "nudAmount").Value);
					// The deposit opens in a TransactionForm with its 500 amount and the tab at
					// index 1 chosen.
					Assert.Equal(1, D.Get<TabControl>(f, "tbcTransaction").SelectedIndex);
					D.Click(f, "btnCancel");
				});

				new D().Run(() => MainWindowTests.Call(main, "ctlShowConfiguration_Games"),
					f => D.Click(f, "btnNew"),
					editor => { Fill(editor, "Omaha", "OMA"); D.Click(editor, "btnSave"); },
					f => f.Close());
				Assert.Equal("Omaha", GameServices.ReadAll().Items[0].Name);
			}
			finally
			{
				// The main window is disposed even when an assertion fails.
				main.Dispose();
			}
		}
	}
}
