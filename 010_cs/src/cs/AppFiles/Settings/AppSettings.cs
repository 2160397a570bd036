/*
 * Holds the program's settings as public static fields, each starting from the value written here.
 * Load copies every config entry whose key names a field into that field, converting the text to
 * the field's type. It then roots the two file paths and recomputes the search flag. Save writes
 * the fields back the same way. Other code reads and changes the fields directly between those
 * calls, so a change lasts only if Save runs and the config file already holds that key.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Reflection;
using garreBex;

namespace ralbeMex
{
	/// <summary>
	/// The application settings. Load() and Save() keep them in the program's XML config file
	/// (cbpClient.exe.config, <appSettings><add key= value=/>) through AppConfig: a setting is kept there
	/// when the file holds a key of the same name (AppConfig updates only existing keys).
	/// </summary>
	public class AppSettings
	{
		public AppSettings()
		{
		}

		#region "members"

		/// <summary>
		/// Being const, this and the next value are skipped by Load and Save, so the config file
		/// cannot change them.
		/// </summary>
		public const int CONST_GRID_ICON_WIDTH = 24;
		public const int CONST_MAX_ICON_ID = 24;

		// files
		public static string Application_BaseDirectory = AppDomain.CurrentDomain.BaseDirectory;
		/// <summary>
		/// Static fields are set in the order written, so Application_BaseDirectory must stay above
		/// this line. The name is the running assembly's file name plus .config; for example,
		/// cbpClient.exe gives cbpClient.exe.config in the base directory.
		/// </summary>
		public static string Config_FileName = Path.Combine(Application_BaseDirectory, Path.GetFileName(new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath) + ".config");
		/// <summary>
		/// Starts rooted in the base directory. A config value may replace it with a relative name,
		/// which Load then roots again.
		/// </summary>
		public static string Database_FileName = Path.Combine(Application_BaseDirectory, "cbpClient.db");

		// context of the current selection
		public static int App_BankRollCtx = 1;
		public static int App_CampaignCtx = 1;
		public static int App_UserGameCtx = 0;
		public static int App_TransactionCtx = 0;
		public static int App_VenueCtx = 0;
		public static int App_GameCtx = 0;
		public static int App_ExpenseCtx = 0;
		public static int App_ReportCtx = 0;
		public static int App_SearchResultCtx = 0;
		/// <summary>
		/// Enum fields are read with Enum.Parse on the stored name, which is case-sensitive and
		/// throws on a name the enum does not have, stopping Load.
		/// </summary>
		public static TransactionType App_TransactionTypeCtx = TransactionType.Null;
		public static ObjectTypes App_SearchResult_ObjectTypeCtx = ObjectTypes.Null;
		public static TreeView_ViewState OutlookBar_TreeView_BankRollCtx = TreeView_ViewState.Null;
		public static OutlookViewState OutlookBar_ViewState = OutlookViewState.BankRoll;
		public static OutlookTabState OutlookTab_ViewState = OutlookTabState.Details;

		// search filter
		public static DateTime App_Search_DateFrom = DateTime.MinValue;
		/// <summary>
		/// DateTime.MinValue stands for no date, here and for App_Search_DateFrom, and
		/// Check_Search_Enabled reads it that way.
		/// </summary>
		public static DateTime App_Search_DateTo = DateTime.MinValue;
		public static int App_Search_VenueId = 0;
		/// <summary>
		/// Recomputed by Check_Search_Enabled at the end of Load, so a value stored in the config
		/// file is overwritten by what the filter fields imply.
		/// </summary>
		public static bool App_Search_Enabled = false;
		public static string App_Search_Text = string.Empty;

		// application
		public static string App_Version = string.Empty;
		public static string App_LicenceKey = string.Empty;
		public static string Application_Name = "Casino Bankroll Pro";
		public static string Application_NewLine = "\r\n";
		public static bool Application_ShowSplashScreen = true;
		public static bool Application_DebugMode = false;
		/// <summary>
		/// Like Database_FileName, Load roots this in the base directory again when the config
		/// gives a relative name, and Save never writes it back.
		/// </summary>
		public static string Application_DebugFileName = Path.Combine(Application_BaseDirectory, "cbpClient.log");
		public static bool App_StartupWizard_Display = false;
		public static string App_Help_File_StandardEdition = "cbpClient.pdf";
		public static string App_Help_Web_CasinoBankrollPro_Site = "http://www.casinobankrollpro.com";
		public static string App_Help_Web_BradaVikSoftware_Site = "http://www.bradaviksoftware.com";
		public static string App_Help_Web_BradaVikSoftware_Forum = "http://www.bradaviksoftware.com/forum";
		public static string Xceed_Grid_Licence = string.Empty;
		public static string Xceed_Editors_Licence = string.Empty;
		public static string Xceed_SmartUI_Licence = string.Empty;

		// display
		public static string App_DateFormat_Chart = "dd MMM yyyy";
		public static string App_DateFormat_Form = "dd MMM yyyy";
		public static string App_DateFormat_Grid = "dd MMM yyyy";
		public static string App_Grid_FontName = "Tahoma";
		public static int App_Grid_FontSize = 8;
		public static string Default_Font_Name = "Tahoma";
		/// <summary>
		/// A numeric format with thousands separators and two decimals; for example, 1234.5 shows
		/// as 1,234.50 under a culture that uses comma and point.
		/// </summary>
		public static string Default_DoubleString = "#,##0.00";
		public static string Message_No_Data = "No data to display";
		public static string Default_GameType_WSOP_Description = "WSOP";
		public static string Default_GameType_CASINO_Description = "Casino";
		public static string Default_GameType_TOURNAMENT_Description = "Tournament";
		public static string Default_GameType_SATELLITE_Description = "Satellite";
		public static int App_Spin_Dollar_Increment = 5;
		public static int App_Spin_Minutes_Increment = 15;
		public static bool App_MyStats_Enabled = true;
		public static bool App_MyStats_Total_WinLoss = true;
		public static bool App_MyStats_Total_CashIn = true;
		public static bool App_MyStats_Total_CashOut = true;
		public static bool App_MyStats_Total_TimesPlayed = true;
		public static bool App_MyStats_Total_MinutesPlayed = true;
		public static bool App_MyStats_WinLoss_Ave = true;
		public static bool App_MyStats_WinLoss_StdDev = true;
		public static bool App_MyStats_WinLoss_HourStdDev = true;
		public static bool App_MyStats_WinLoss_HourRate = true;
		public static bool App_MyStats_WinLoss_Ratio = true;
		public static bool App_MyStats_WinLoss_ROI = true;

		// last values entered
		public static GameType Last_GameType = GameType.Ring;
		public static int Last_Trans_GameId = 0;
		public static int Last_Trans_VenueId = 0;
		public static int Last_Trans_ExpenseId = 0;
		public static int Last_DataEntry_Tournament_UserGameId = 0;
		public static double Last_Tournament_BuyIn_Amount = 0;
		public static double Last_Tournament_Commission_Amount = 0;
		public static double Last_Tournament_ReBuy_Amount = 0;
		public static double Last_SitNGo_BuyIn_Amount = 0;
		public static double Last_SitNGo_Commission_Amount = 0;
		public static double Last_SitNGo_ReBuy_Amount = 0;

		// window positions
		public static int Form_Main_Xpos = 0;
		public static int Form_Main_Ypos = 0;
		public static int Form_Main_Height = 600;
		public static int Form_Main_Width = 800;
		/// <summary>
		/// The window states are kept as text, written and read back unchanged, not as an enum.
		/// </summary>
		public static string Form_Main_WindowState = "Normal";
		public static int Form_Config_Height = 480;
		public static int Form_Config_Width = 640;
		public static string Form_Config_WindowState = "Normal";
		public static int Form_DataEntry_Height = 560;
		public static int Form_DataEntry_Width = 760;
		public static string Form_DataEntry_WindowState = "Normal";
		public static int Form_DataEntryChart_Height = 480;
		public static int Form_DataEntryChart_Width = 640;
		public static int Form_SplitterVertical = 200;

		// grid column widths
		public static int DataGrid_Config_Expense_ColWidth1 = 40;
		public static int DataGrid_Config_Expense_ColWidth2 = 80;
		public static int DataGrid_Config_Expense_ColWidth3 = 200;
		public static int DataGrid_Config_Expense_ColWidth4 = 80;
		public static int DataGrid_Config_Expense_ColWidth5 = 200;
		public static int DataGrid_Config_Game_ColWidth1 = 40;
		public static int DataGrid_Config_Game_ColWidth2 = 80;
		public static int DataGrid_Config_Game_ColWidth3 = 80;
		public static int DataGrid_Config_Game_ColWidth4 = 100;
		public static int DataGrid_Config_Game_ColWidth5 = 200;
		public static int DataGrid_Config_Game_ColWidth6 = 100;
		public static int DataGrid_Config_Game_ColWidth7 = 80;
		public static int DataGrid_Config_Game_ColWidth8 = 200;
		public static int DataGrid_Config_Venue_ColWidth1 = 40;
		public static int DataGrid_Config_Venue_ColWidth2 = 80;
		public static int DataGrid_Config_Venue_ColWidth3 = 200;
		public static int DataGrid_Config_Venue_ColWidth4 = 80;
		public static int DataGrid_Config_Venue_ColWidth5 = 80;
		public static int DataGrid_Config_Venue_ColWidth6 = 80;
		public static int DataGrid_Config_Venue_ColWidth7 = 200;
		public static int DataGrid_DataEntry_Game_ColWidth1 = 80;
		public static int DataGrid_DataEntry_Game_ColWidth2 = 80;
		public static int DataGrid_DataEntry_Game_ColWidth3 = 80;
		public static int DataGrid_DataEntry_Game_ColWidth4 = 80;
		public static int DataGrid_DataEntry_Game_ColWidth5 = 80;
		public static int DataGrid_DataEntry_Game_ColWidth6 = 80;
		public static int DataGrid_DataEntry_Game_ColWidth7 = 80;
		public static int DataGrid_DataEntry_Game_ColWidth8 = 80;
		public static int DataGrid_DataEntry_Game_ColWidth9 = 80;
		public static int DataGrid_DataEntry_Game_ColWidth10 = 80;
		public static int DataGrid_DataEntry_Game_ColWidth11 = 80;
		public static int DataGrid_DataEntry_Game_ColWidth12 = 80;
		public static int DataGrid_DataEntry_Game_ColWidth13 = 80;
		public static int DataGrid_DataEntry_Game_ColWidth14 = 80;
		public static int DataGrid_DataEntry_Game_ColWidth15 = 80;
		public static int DataGrid_DataEntry_Game_ColWidth16 = 80;
		public static int DataGrid_DataEntry_Trans_ColWidth1 = 80;
		public static int DataGrid_DataEntry_Trans_ColWidth2 = 80;
		public static int DataGrid_DataEntry_Trans_ColWidth3 = 80;
		public static int DataGrid_DataEntry_Trans_ColWidth4 = 80;
		public static int DataGrid_DataEntry_Trans_ColWidth5 = 80;
		public static int DataGrid_DataEntry_Trans_ColWidth6 = 80;
		public static int DataGrid_DataEntry_Trans_ColWidth7 = 80;
		public static int DataGrid_DataEntry_Trans_ColWidth8 = 80;
		public static int DataGrid_DataEntry_Trans_ColWidth9 = 80;
		public static int DataGrid_DataEntry_Trans_ColWidth10 = 80;
		public static int DataGrid_DataEntry_Trans_ColWidth11 = 80;
		public static int DataGrid_DataEntry_Trans_ColWidth12 = 80;
		public static int DataGrid_DataEntry_Trans_ColWidth13 = 80;
		public static int DataGrid_Main_AllTransactions_ColWidth1 = 80;
		public static int DataGrid_Main_AllTransactions_ColWidth2 = 80;
		public static int DataGrid_Main_AllTransactions_ColWidth3 = 80;
		public static int DataGrid_Main_AllTransactions_ColWidth4 = 80;
		public static int DataGrid_Main_AllTransactions_ColWidth5 = 80;
		public static int DataGrid_Main_AllTransactions_ColWidth6 = 80;
		public static int DataGrid_Main_AllTransactions_ColWidth7 = 80;
		public static int DataGrid_Main_AllTransactions_ColWidth8 = 80;
		public static int DataGrid_Main_AllTransactions_ColWidth9 = 80;
		public static int DataGrid_Main_AllTransactions_ColWidth10 = 80;
		public static int DataGrid_Main_AllTransactions_ColWidth11 = 80;
		public static int DataGrid_Main_Game_ColWidth1 = 80;
		public static int DataGrid_Main_Game_ColWidth2 = 80;
		public static int DataGrid_Main_Game_ColWidth3 = 80;
		public static int DataGrid_Main_Game_ColWidth4 = 80;
		public static int DataGrid_Main_Game_ColWidth5 = 80;
		public static int DataGrid_Main_Game_ColWidth6 = 80;
		public static int DataGrid_Main_Game_ColWidth7 = 80;
		public static int DataGrid_Main_Game_ColWidth8 = 80;
		public static int DataGrid_Main_Game_ColWidth9 = 80;
		public static int DataGrid_Main_Game_ColWidth10 = 80;
		public static int DataGrid_Main_Game_ColWidth11 = 80;
		public static int DataGrid_Main_Game_ColWidth12 = 80;
		public static int DataGrid_Main_Game_ColWidth13 = 80;
		public static int DataGrid_Main_Game_ColWidth14 = 80;
		public static int DataGrid_Main_Game_ColWidth15 = 80;
		public static int DataGrid_Main_Game_ColWidth16 = 80;
		public static int DataGrid_Main_Search_ColWidth1 = 100;
		public static int DataGrid_Main_Search_ColWidth2 = 250;
		public static int DataGrid_Main_Search_ColWidth3 = 300;

		/// <summary>
		/// the database is the file Database_FileName
		/// </summary>
		public static string DatabaseConnectionString
		{
			// A property, not a field, so Load and Save never touch it. It is rebuilt on each read
			// from Database_FileName, so it follows a path that Load has changed.
			get { return "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Database_FileName; }
		}

		#endregion

		#region "methods"

		public static void Load()
		{
			// A missing config file makes Load throw, leaving every field at its initial value.
			AppConfig appConfig = new AppConfig();
			appConfig.LoadFile(Config_FileName);
			if (!appConfig.Loaded)
			{
				throw new Exception("AppSettings.Load() - config file not found: " + Config_FileName);
			}

			// Each entry's key is looked up as a public static field of this class. Keys without
			// such a field, and const fields, are skipped, so extra or misspelt keys are passed
			// over without error.
			foreach (DictionaryEntry entry in appConfig.GetXMLAsCollection())
			{
				FieldInfo field = typeof(AppSettings).GetField((string)entry.Key, BindingFlags.Public | BindingFlags.Static);
				if (field == null || field.IsLiteral)
				{
					continue;
				}

				string value = (string)entry.Value;
				if (field.FieldType.IsEnum)
				{
					field.SetValue(null, Enum.Parse(field.FieldType, value));
				}
				else
				{
					// Other types go through Convert.ChangeType with the invariant culture, so a
					// value of '9' becomes the int 9 and 'True' becomes true. Text that does not
					// convert throws, leaving the fields handled before it already changed.
					field.SetValue(null, Convert.ChangeType(value, field.FieldType, CultureInfo.InvariantCulture));
				}
			}

			// A relative value from the config file, such as cbp.db, becomes a path under
			// Application_BaseDirectory; a rooted path is kept as it is.
			if (!Path.IsPathRooted(Database_FileName))
			{
				Database_FileName = Path.Combine(Application_BaseDirectory, Database_FileName);
			}
			if (!Path.IsPathRooted(Application_DebugFileName))
			{
				Application_DebugFileName = Path.Combine(Application_BaseDirectory, Application_DebugFileName);
			}
			// Runs after all fields are loaded, so the flag matches the loaded dates and venue.
			Check_Search_Enabled();
		}

		public static void Save()
		{
			// The file is read afresh, so only keys it holds at this moment are written; a field
			// whose key is missing from the file is not kept.
			AppConfig appConfig = new AppConfig();
			appConfig.LoadFile(Config_FileName);
			if (!appConfig.Loaded)
			{
				throw new Exception("AppSettings.Save() - config file not found: " + Config_FileName);
			}

			foreach (DictionaryEntry entry in appConfig.GetXMLAsCollection())
			{
				FieldInfo field = typeof(AppSettings).GetField((string)entry.Key, BindingFlags.Public | BindingFlags.Static);
				// The two file paths are skipped because Load made them rooted; writing them back
				// would replace a relative name in the file with the full path.
				if (field == null || field.IsLiteral || field.Name == "Database_FileName" || field.Name == "Application_DebugFileName")
				{
					continue;
				}
				// Values are written with the invariant culture, the same culture Load parses
				// with, so a double such as 2.5 is stored as '2.5' under any user culture and
				// reads back equal.
				appConfig.SetValue(field.Name, Convert.ToString(field.GetValue(null), CultureInfo.InvariantCulture));
			}
			appConfig.SaveFile();
		}

		/// <summary>
		/// the search filter is on when a date or a venue is chosen
		/// </summary>
		public static void Check_Search_Enabled()
		{
			// For example, no dates and venue 3 give true; no dates and venue 0 give false.
			App_Search_Enabled = (App_Search_DateFrom != DateTime.MinValue || App_Search_DateTo != DateTime.MinValue || App_Search_VenueId > 0);
		}

		/// <summary>
		/// keep the licence key of this copy in the registry
		/// </summary>
		public static void Setup_RegistryKey_CBP()
		{
			// The machine name serves as both the host name and the process key. The licence key
			// is App_LicenceKey as it stands when this runs.
			RegistryInfo registryInfo = new RegistryInfo();
			registryInfo.HostName = Environment.MachineName;
			registryInfo.LicenceKey = App_LicenceKey;
			registryInfo.ProcessKey = Environment.MachineName;
			AppRegistryEdit.SetupRegistry(registryInfo);
		}

		/// <summary>
		/// make sure the program's registry key exists
		/// </summary>
		public static void Setup_RegistryKey_SandBoxMode()
		{
			// The key is created only when it is missing, so repeated calls leave an existing key
			// as it is.
			if (!AppRegistryEdit.CheckSubKeyExists("Software\\_cbpAssist"))
			{
				AppRegistryEdit.CreateSubKey("Software\\_cbpAssist");
			}
		}

		#endregion
	}
}
