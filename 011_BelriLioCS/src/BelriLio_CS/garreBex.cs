/*
 * Declares the data model and lookup helpers for tracking bankrolls, campaigns, games, venues,
 * expenses and transactions. Each plural wrapper class holds a List of its singular record type,
 * and that list stays null until a caller assigns it, except where a constructor below creates it.
 * The static converters map display strings or integers onto enums and fall back to the enum's
 * Null member for anything they do not recognise. Records embed fresh child objects when
 * constructed: a BankRoll gets an empty campaign list, a Campaign gets its own BankRoll and an
 * empty transaction list, and UserGame, Statistics and Transaction each build a new Campaign. The
 * only shared state is the public static fields on RegistryInfo and LicenceKey.
 */
using System;
using System.Collections.Generic;
namespace garreBex
{
	#region Generic Type
	[Serializable()]
	public class GenericType
	{
	}
	/// <summary>
	/// Base class for every collection and most records in this namespace. The constructor assigns
	/// nothing, so Items is null until a caller sets it.
	/// </summary>
	[Serializable()]
	public class GenericTypes
	{
		private List<GenericType> _items;

		public GenericTypes()
		{
		}

		public List<GenericType> Items
		{
			get { return (_items); }
			set { _items = value; }
		}
	}
	#endregion

	#region Application Specific Enumerations
	/// <summary>
	/// Every enum here puts Null first, so an enum's default value 0 is its Null member, and the "=
	/// X.Null" field initializers below match a zero-initialised field.
	/// </summary>
	public enum OutlookTabState
	{
		Null,
		Details,
		Chart,
	}
	public enum ConfigurationType
	{
		Null,
		Venue,
		Expense,
		Game
	}

	/// <summary>
	/// Declaration order matters because GetTreeViewCtx maps the integers 0 to 11 onto these
	/// members by position; BankRoll_Group (12) and BankRoll_Group_Datagrid_Memory_Limits (13)
	/// cannot be produced by that method.
	/// </summary>
	public enum TreeView_ViewState
	{
		Null,
		Transaction_All,
		Transaction_Game,
		Transaction_Expense,
		Transaction_Withdraw,
		Transaction_Deposit,
		UserGame_All,
		UserGame_Ring,
		UserGame_SitNGo,
		UserGame_Table,
		UserGame_Tournament,
		Search_Results,
		BankRoll_Group,
		BankRoll_Group_Datagrid_Memory_Limits
	}

	public enum OutlookViewState
	{
		Null,
		BankRoll,
		Report
	}

	/// <summary>
	/// ObjectType.GetEnum can yield only Null and eight of these members; BankRoll and Euro never
	/// come out of a string lookup.
	/// </summary>
	public enum ObjectTypes
	{
		Null,
		Game,
		Venue,
		Expense,
		UserGame,
		TransWithdraw,
		TransDeposit,
		TransGameSession,
		TransExpense,
		BankRoll,
		Euro
	}

	public enum StatisticsType
	{
		Null,
		AllTypes,
		Ring,
		Tournament,
		Table,
		SitAndGo
	}

	public enum TransactionType
	{
		Null,
		Deposit,
		Withdraw,
		Expense,
		Game
	}

	public enum ReportType
	{
		Null,
		BankRoll,
		Expense,
		Withdraw,
		Deposit,
		Game,
		Campaign
	}
	#endregion

	#region Services
	public static class ObjectType
	{
		/// <summary>
		/// Uses exact, case-sensitive string equality, so "User Game" gives UserGame but "user
		/// game" gives Null. A null argument fails every comparison and returns Null without
		/// throwing. The strings are the spaced display forms such as "Game Session" and "Deposit
		/// Trans", not the enum member names.
		/// </summary>
		public static ObjectTypes GetEnum (String objectTypeString)
		{
			ObjectTypes ot = ObjectTypes.Null;

			if (objectTypeString == "Expense")
				ot = ObjectTypes.Expense;
			else if (objectTypeString == "Venue")
				ot = ObjectTypes.Venue;
			else if (objectTypeString == "Game")
				ot = ObjectTypes.Game;
			else if (objectTypeString == "User Game")
				ot = ObjectTypes.UserGame;
			else if (objectTypeString == "Expense Trans")
				ot = ObjectTypes.TransExpense;
			else if (objectTypeString == "Game Session")
				ot = ObjectTypes.TransGameSession;
			else if (objectTypeString == "Deposit Trans")
				ot = ObjectTypes.TransDeposit;
			else if (objectTypeString == "Withdraw Trans")
				ot = ObjectTypes.TransWithdraw;

			return ot;
		}
	}

	public static class ViewState
	{
		/// <summary>
		/// The integer is the member's position in TreeView_ViewState: 7 gives UserGame_Ring and 11
		/// gives Search_Results. Any value outside 0 to 11 hits default and returns Null, including
		/// 12, even though BankRoll_Group has underlying value 12.
		/// </summary>
		public static TreeView_ViewState GetTreeViewCtx (int viewState)
		{
			TreeView_ViewState returnCtx = TreeView_ViewState.Null;
			switch (viewState)
			{
				case 0:							returnCtx = TreeView_ViewState.Null;					break;
				case 1:							returnCtx = TreeView_ViewState.Transaction_All;			break;
				case 2:							returnCtx = TreeView_ViewState.Transaction_Game;		break;
				case 3:							returnCtx = TreeView_ViewState.Transaction_Expense;		break;
				case 4:							returnCtx = TreeView_ViewState.Transaction_Withdraw;	break;
				case 5:							returnCtx = TreeView_ViewState.Transaction_Deposit;		break;
				case 6:							returnCtx = TreeView_ViewState.UserGame_All;			break;
				case 7:							returnCtx = TreeView_ViewState.UserGame_Ring;			break;
				case 8:							returnCtx = TreeView_ViewState.UserGame_SitNGo;			break;
				case 9:							returnCtx = TreeView_ViewState.UserGame_Table;			break;
				case 10:						returnCtx = TreeView_ViewState.UserGame_Tournament;		break;
				case 11:						returnCtx = TreeView_ViewState.Search_Results;			break;
				default:						returnCtx = TreeView_ViewState.Null;					break;
			}

			return returnCtx;
		}

		/// <summary>
		/// Only 1 (BankRoll) and 2 (Report) give a non-Null result; 0, negatives and anything above
		/// 2 return Null.
		/// </summary>
		public static OutlookViewState GetOutlookCtx (int viewState)
		{
			OutlookViewState returnCtx = OutlookViewState.Null;
			switch (viewState)
			{
				case 0:							returnCtx = OutlookViewState.Null;			break;
				case 1:							returnCtx = OutlookViewState.BankRoll;		break;
				case 2:							returnCtx = OutlookViewState.Report;		break;
				default:						returnCtx = OutlookViewState.Null;			break;
			}

			return returnCtx;
		}
	}
	#endregion

  #region Icon Ids
	/// <summary>
	/// Shares member names with StatisticsType but not values: Ring is 1 here and 2 in
	/// StatisticsType, because AllTypes takes slot 1 there. Casting between the two enums therefore
	/// shifts the meaning; convert through the string helpers instead.
	/// </summary>
	public enum GameType
	{
		Null,
		Ring,
		Tournament,
		Table,
		SitAndGo
	}
	#endregion

	#region Reports
	[Serializable()]
	public class Reports : GenericTypes
	{
		private List<Report> _items;

		public Reports()
		{
		}

		/// <summary>
		/// This Items hides GenericTypes.Items, so each instance carries two separate lists. Code
		/// holding the object through a GenericTypes reference reads the base list, which stays
		/// null unless it is set separately. The same hiding repeats in every plural collection
		/// class below.
		/// </summary>
		public List<Report> Items
		{
			get { return (_items); }
			set { _items = value; }
		}
	}

	/// <summary>
	/// Plain totals holder with no logic of its own. Every amount starts at zero and DateEnquiry at
	/// DateTime.MinValue until a caller fills them.
	/// </summary>
	public class Report
	{
		public Double TotalDeposit = 0.0d;
		public Double TotalWithdrawl = 0.0d;
		public Double TotalBalance = 0.0d;
		public Double TotalExpense = 0.0d;
		public Double TotalWinLoss = 0.0d;
		public Double TotalWinLossROI = 0.0d;
		public Double TotalCashIn = 0.0d;
		public Double BankRoll = 0.0d;
		public String ObjectCode = String.Empty;
		public String ObjectName = String.Empty;
		public DateTime DateEnquiry = DateTime.MinValue;

		public Report()
		{
		}
	}
	#endregion

	#region RptTransactions
	[Serializable()]
	public class RptTransactions : GenericTypes
	{
		private List<RptTransaction> _items;

		public RptTransactions()
		{
		}

		public List<RptTransaction> Items
		{
			get { return (_items); }
			set { _items = value; }
		}
	}

	/// <summary>
	/// Per-enquiry transaction summary. TotalTransCount is an int count, while the amounts are
	/// doubles.
	/// </summary>
	public class RptTransaction
	{
		public double TotalDeposit = 0.0d;
		public double TotalWithdrawl = 0.0d;
		public double TotalBalance = 0.0d;
		public int TotalTransCount = 0;
		public DateTime DateEnquiry = DateTime.MinValue;

		public RptTransaction()
		{
		}
	}
	#endregion

	#region Search
	[Serializable()]
	public class SearchResults : GenericTypes
	{
		private List<SearchResult> _items;

		public SearchResults()
		{
		}

		public List<SearchResult> Items
		{
			get { return (_items); }
			set { _items = value; }
		}
	}

	/// <summary>
	/// ObjectType and ObjectTypeString are independent fields, and nothing here keeps them in step.
	/// ObjectType.GetEnum can derive the enum from strings in the "Deposit Trans" form.
	/// </summary>
	[Serializable()]
	public class SearchResult : GenericTypes
	{
		public int Id = 0;
		public ObjectTypes ObjectType = ObjectTypes.Null;
		public String ObjectTypeString = String.Empty;
		public String Name = String.Empty;
		public String Notes = String.Empty;
		public DateTime Date = DateTime.MinValue;

		public SearchResult()
		{
		}
	}
	#endregion

	#region IdControls
	[Serializable()]
	public class IdControl : GenericTypes
	{
		public int NextId;
		public String TableName = string.Empty;
	}
	#endregion

	#region BankRoll
	[Serializable()]
	public class BankRolls : GenericTypes
	{
		private List<BankRoll> _items;

		public BankRolls()
		{
		}

		public List<BankRoll> Items
		{
			get { return (_items); }
			set { _items = value; }
		}
	}

	/// <summary>
	/// A new BankRoll always has a non-null, empty campaign list because the constructor creates
	/// it. The running totals and WinLoss figures are stored values; nothing here recomputes them.
	/// </summary>
	[Serializable()]
	public class BankRoll : GenericTypes
	{
		public int Id = 0;
		public bool ActiveFlag = false;
		public double Start_Balance = 0.0d;
		public double Total_Deposit = 0.0d;
		public double Total_Withdraw = 0.0d;
		public double Total_Expense = 0.0d;
		public int Trans_Count = 0;
		public double Total_WinLoss = 0.0d;
		public double Total_CashIn = 0.0d;
		public double Total_CashOut = 0.0d;
		public double Total_Commission = 0.0d;
		public int Total_TimesPlayed = 0;
		public int Total_MinutesPlayed = 0;
		public int Total_TimesPlayedWon = 0;
		public double WinLoss_StdDev = 0.0d;
		public double WinLoss_Ave = 0.0d;
		public double WinLoss_Ratio = 0.0d;
		public double WinLoss_ROI = 0.0d;
		public double WinLoss_HourRate = 0.0d;
		public double WinLoss_HourStdDev = 0.0d;

		public String Code = String.Empty;
		public String Name = String.Empty;
		public DateTime StartDate = DateTime.MinValue;
		public DateTime EndDate = DateTime.MinValue;
		public String Notes = String.Empty;

		/// <summary>
		/// Field initializers run before the constructor body, so this wrapper already exists when
		/// the constructor assigns its Items list.
		/// </summary>
		public Campaigns _Campaigns = new Campaigns ();
	
		public BankRoll() 
		{
			_Campaigns.Items = new List<Campaign> ();
		}
	}
	#endregion

	#region Campaign
	[Serializable()]
	public class Campaigns : GenericTypes
	{
		private List<Campaign> _items;

		public Campaigns()
		{
		}

		public List<Campaign> Items
		{
			get { return (_items); }
			set { _items = value; }
		}
	}

	/// <summary>
	/// Constructing a Campaign builds its own BankRoll, which in turn builds only an empty campaign
	/// list and no Campaign, so construction ends after one level. Nothing links this BankRoll to
	/// any BankRoll whose _Campaigns list holds the campaign; callers must keep both sides
	/// consistent.
	/// </summary>
	[Serializable()]
	public class Campaign : GenericTypes
	{
		public int Id = 0;
		public bool ActiveFlag = false;
		public double Start_Balance = 0.0d;
		public double Total_Deposit = 0.0d;
		public double Total_Withdraw = 0.0d;
		public double Total_Expense = 0.0d;
		public int Trans_Count = 0;
		public double Total_WinLoss = 0.0d;
		public double Total_CashIn = 0.0d;
		public double Total_CashOut = 0.0d;
		public double Total_Commission = 0.0d;
		public int Total_TimesPlayed = 0;
		public int Total_MinutesPlayed = 0;
		public int Total_TimesPlayedWon = 0;
		public double WinLoss_StdDev = 0.0d;
		public double WinLoss_Ave = 0.0d;
		public double WinLoss_Ratio = 0.0d;
		public double WinLoss_ROI = 0.0d;
		public double WinLoss_HourRate = 0.0d;
		public double WinLoss_HourStdDev = 0.0d;

		public String Code = String.Empty;
		public String Name = String.Empty;
		public DateTime StartDate = DateTime.MinValue;
		public DateTime EndDate = DateTime.MinValue;
		public String Notes = String.Empty;

		public BankRoll BankRoll = new BankRoll ();
		public Transactions _Transactions = new Transactions ();
	
		public Campaign() 
		{
			// Gives every new Campaign a non-null, empty transaction list, so callers can Add
			// without checking for null.
			_Transactions.Items = new List<Transaction> ();
		}
	}
	#endregion

	#region Expense
	[Serializable()]
	public class Expenses : GenericTypes
	{
		private List<Expense> _items;

		public Expenses()
		{
		}

		public List<Expense> Items
		{
			get { return (_items); }
			set { _items = value; }
		}
	}

	/// <summary>
	/// Expense category record. Total_Trans and Total_Expense are stored totals that are not
	/// computed here.
	/// </summary>
	[Serializable()]
	public class Expense : GenericTypes
	{
		public int Id = 0;
		public bool ActiveFlag = false;
		public int Total_Trans = 0;
		public Double Total_Expense = 0.0d;

		public String Code = string.Empty;
		public String Name = string.Empty;
		public DateTime CreatedDate = System.DateTime.MinValue;
		public String Notes = string.Empty;

		public Expense()
		{
		}
	}
	#endregion

	#region Venues
	[Serializable()]
	public class Venues : GenericTypes
	{
		private List<Venue> _items;

		public Venues()
		{
		}

		public List<Venue> Items
		{
			get { return (_items); }
			set { _items = value; }
		}
	}

	/// <summary>
	/// Venue record whose CashIn, CashOut and WinLoss totals are plain stored values.
	/// </summary>
	[Serializable()]
	public class Venue : GenericTypes
	{
		public int Id = 0;
		public bool ActiveFlag = false;
		public double Total_CashIn = 0.0d;
		public double Total_CashOut = 0.0d;
		public double Total_WinLoss = 0.0d;
		public int Total_Trans = 0;

		public String Code = string.Empty;
		public String Name = string.Empty;
		public DateTime CreatedDate = System.DateTime.MinValue;
		public String Notes = string.Empty;

		public Venue()
		{
		}
	}
	#endregion

	#region Games
	[Serializable()]
	public class Games : GenericTypes
	{
		private List<Game> _items;

		public Games()
		{
		}

		public List<Game> Items
		{
			get { return (_items); }
			set { _items = value; }
		}
	}

	/// <summary>
	/// Game definition. Type uses GameType, and the static helpers below convert that enum to and
	/// from text.
	/// </summary>
	[Serializable()]
	public class Game : GenericTypes
	{
		public int Id = 0;
		public GameType Type = GameType.Null;
		public bool ActiveFlag = false;
		public bool ReadOnlyFlag = false;
		public int IconId = 0;
		public Double Total_CashIn = 0.0d;
		public Double Total_CashOut = 0.0d;
		public Double Total_WinLoss = 0.0d;
		public int Total_Trans = 0;

		public String Code = string.Empty;
		public String Name = string.Empty;
		public String Variety = string.Empty;
		public String Abbreviation = string.Empty;
		public String ShortName = string.Empty;
		public DateTime CreatedDate = System.DateTime.MinValue;
		public String Notes = string.Empty;

		public Game()
		{
		}

		/// <summary>
		/// Upper-cases the input, so matching ignores case: "Sit and Go" becomes "SIT AND GO" and
		/// yields SitAndGo. Unrecognised text yields Null. A null argument throws
		/// NullReferenceException at ToUpper, unlike ObjectType.GetEnum. ToUpper follows the
		/// current culture.
		/// </summary>
		public static GameType GetTypeEnum (String type)
		{
			GameType gt = GameType.Null;

			switch (type.ToUpper())
			{
				case "RING":					gt = GameType.Ring;				break;
				case "TOURNAMENT":		gt = GameType.Tournament;	break;
				case "TABLE":					gt = GameType.Table;			break;
				case "SIT AND GO":		gt = GameType.SitAndGo;		break;
			}

			return gt;
		}

		/// <summary>
		/// Produces exactly the labels GetTypeEnum accepts, so GetTypeEnum(GetTypeString(t))
		/// returns t for the four real types. Null maps to an empty string, which parses back to
		/// Null.
		/// </summary>
		public static String GetTypeString (GameType type)
		{
			String returnStr = string.Empty;

			switch (type)
			{
				case GameType.Ring:					returnStr = "Ring";				break;
				case GameType.Tournament:		returnStr = "Tournament";	break;
				case GameType.Table:				returnStr = "Table";			break;
				case GameType.SitAndGo:			returnStr = "Sit And Go";	break;
			}

			return returnStr;
		}

		/// <summary>
		/// These longer labels do not parse back: GetTypeEnum("Ring Game") returns Null, so use
		/// GetTypeString for any text that must round-trip.
		/// </summary>
		public static String GetTypeNameString (GameType type)
		{
			String returnStr = string.Empty;

			switch (type)
			{
				case GameType.Ring:					returnStr = "Ring Game";						break;
				case GameType.Tournament:		returnStr = "Tournament Game";			break;
				case GameType.Table:				returnStr = "Table Stakes Game";		break;
				case GameType.SitAndGo:			returnStr = "Sit and Go Tournament";break;
			}

			return returnStr;
		}
	}
	#endregion

	#region UserGames
	[Serializable()]
	public class UserGames : GenericTypes
	{
		private List<UserGame> _items;

		public UserGames()
		{
		}

		public List<UserGame> Items
		{
			get { return (_items); }
			set { _items = value; }
		}
	}

	/// <summary>
	/// Each new UserGame allocates a Game, a Venue and a Campaign, and that Campaign allocates a
	/// BankRoll, so none of these references is null on a fresh instance. The Ring_, Table_ and
	/// Torn_ fields all exist side by side whatever Type holds.
	/// </summary>
	[Serializable()]
	public class UserGame : GenericTypes
	{
		public int Id = 0;
		public GameType Type = GameType.Null;
		public int IconId = 0;
		public bool ActiveFlag = false;
		public Double Ring_Ante = 0.0d;
		public Double Ring_MinBuyIn = 0.0d;
		public Double Ring_MaxBuyIn = 0.0d;
		public Double Ring_SmallBlind = 0.0d;
		public Double Ring_BigBlind = 0.0d;
		public int Ring_RakePercentage = 0;
		public Double Ring_RakeMax = 0.0d;
		public Double Table_MinBet = 0.0d;
		public Double Table_MaxBet = 0.0d;
		public Double Torn_BuyIn = 0.0d;
		public Double Torn_BuyInCommission = 0.0d;
		public Double Torn_RebuyAmount = 0.0d;
		public Double Total_CashIn = 0.0d;
		public Double Total_CashOut = 0.0d;
		public Double Total_Commission = 0.0d;
		public int Total_TimesPlayed = 0;
		public int Total_MinutesPlayed = 0;
		public int Total_TimesPlayedWon = 0;
		public Double Total_WinLoss = 0.0d;
		public Double WinLoss_StdDev = 0.0d;
		public Double WinLoss_Ave = 0.0d;
		public Double WinLoss_Ratio = 0.0d;
		public Double WinLoss_ROI = 0.0d;
		public Double WinLoss_HourRate = 0.0d;
		public Double WinLoss_HourStdDev = 0.0d;
    
		public String Code = string.Empty;
		public String Name = string.Empty;
		public DateTime CreatedDate = System.DateTime.MinValue;
		public DateTime UpdatedDate = System.DateTime.MinValue;
		public DateTime LastPlayedDate = System.DateTime.MinValue;
		public String Notes = string.Empty;

		public Game Game = new Game();
		public Venue Venue = new Venue();
		public Campaign Campaign = new Campaign();

		public UserGame()
		{
		}
	}
	#endregion

	#region Transactions
	[Serializable()]
	public class Transactions : GenericTypes
	{
		private List<Transaction> _items;

		public Transactions()
		{
		}

		public List<Transaction> Items
		{
			get { return (_items); }
			set { _items = value; }
		}
	}

	/// <summary>
	/// Campaign is created eagerly, but UserGame, Game, Venue and Expense start as null and must be
	/// assigned or checked before use. DepositAmount, WithdrawAmount and ExpenseAmount are separate
	/// fields, and nothing here ties them to Type.
	/// </summary>
	[Serializable()]
	public class Transaction : GenericTypes
	{
		public int Id = 0;
		public TransactionType Type = TransactionType.Null;
		public double CashIn = 0.0d;
		public double CashOut = 0.0d;
		public double WinLoss = 0.0d;
		public double WinLoss_Ratio = 0.0d;
		public double WinLoss_ROI = 0.0d;
		public double WinLoss_HourRate = 0.0d;
		public int Torn_RebuyCount = 0;
		public double Torn_RebuyAmount = 0.0d;
		public int Torn_FinalPlace = 0;
		public int Torn_NumberOfPlayers = 0;
		public double Torn_Commission = 0.0d;
		public int MinutesPlayed = 0;
		public double DepositAmount = 0.0d;
		public double WithdrawAmount = 0.0d;
		public double ExpenseAmount = 0.0d;

		public Campaign Campaign = new Campaign ();
		public DateTime CreatedDate = DateTime.MinValue;
		public DateTime UpdatedDate = DateTime.MinValue;
		public DateTime DateEnquiry = DateTime.MinValue;
		public String Notes = String.Empty;
    
		public UserGame UserGame;
		public Game Game;
		public Venue Venue;
		public Expense Expense;

		public Transaction()
		{
		}

		/// <summary>
		/// Case-insensitive through ToUpper: "withdraw" gives Withdraw, and unknown text gives
		/// Null. A null argument throws NullReferenceException.
		/// </summary>
		public static TransactionType GetTypeEnum (String type)
		{
			TransactionType gt = TransactionType.Null;

			switch (type.ToUpper())
			{
				case "DEPOSIT":				gt = TransactionType.Deposit;	break;
				case "WITHDRAW":			gt = TransactionType.Withdraw;	break;
				case "EXPENSE":				gt = TransactionType.Expense;	break;
				case "GAME":					gt = TransactionType.Game;		break;
			}

			return gt;
		}

		/// <summary>
		/// Returns the labels that GetTypeEnum accepts, so the two round-trip; Null gives an empty
		/// string.
		/// </summary>
		public static String GetTypeString (TransactionType type)
		{
			String returnStr = string.Empty;

			switch (type)
			{
				case TransactionType.Deposit:		returnStr = "Deposit";	break;
				case TransactionType.Withdraw:	returnStr = "Withdraw";	break;
				case TransactionType.Expense:		returnStr = "Expense";	break;
				case TransactionType.Game:			returnStr = "Game";			break;
			}

			return returnStr;
		}

		/// <summary>
		/// Display labels only; passing "Deposit Transaction" to GetTypeEnum returns Null.
		/// </summary>
		public static String GetTypeNameString (TransactionType type)
		{
			String returnStr = string.Empty;

			switch (type)
			{
				case TransactionType.Deposit:		returnStr = "Deposit Transaction";	break;
				case TransactionType.Withdraw:	returnStr = "Withdraw Transaction";	break;
				case TransactionType.Expense:		returnStr = "Expense Transaction";	break;
				case TransactionType.Game:			returnStr = "Game Transaction";			break;
			}

			return returnStr;
		}
	}
	#endregion

	#region Statistics
	/// <summary>
	/// Statistics Type 
	/// </summary>
	[Serializable()]
	public class Statistics: GenericTypes
	{
		/// <summary>
		/// Holds aggregate figures for one StatisticsType. The embedded Game, Campaign and BankRoll
		/// are fresh objects created per instance, and the Campaign builds yet another BankRoll.
		/// </summary>
		public StatisticsType Statistics_Type = StatisticsType.Null;
		public double Total_WinLoss = 0.0d;
		public double Total_CashIn = 0.0d;
		public double Total_CashOut = 0.0d;
		public double Total_Commission = 0.0d;
		public int Total_TimesPlayed = 0;
		public int Total_MinutesPlayed = 0;
		public int Total_TimesPlayedWon = 0;
		public double WinLoss_StdDev = 0.0d;
		public double WinLoss_Ave = 0.0d;
		public double WinLoss_Ratio = 0.0d;
		public double WinLoss_ROI = 0.0d;
		public double WinLoss_HourRate = 0.0d;
		public double WinLoss_HourStdDev = 0.0d;

		public Game Game = new Game();
		public Campaign Campaign = new Campaign();
		public BankRoll BankRoll = new BankRoll();

		public Statistics()
		{
		}

		/// <summary>
		/// Case-insensitive through ToUpper, and a null argument throws. "All Types" gives
		/// AllTypes. GameType labels such as "Ring" also parse here, but to StatisticsType.Ring
		/// (2), not GameType.Ring (1).
		/// </summary>
		public static StatisticsType GetTypeEnum (String statisticsType)
		{
			StatisticsType sType = StatisticsType.Null;

			switch (statisticsType.ToUpper())
			{
				case "ALL TYPES":		sType = StatisticsType.AllTypes;			break;
				case "RING":				sType = StatisticsType.Ring;					break;
				case "TOURNAMENT":	sType = StatisticsType.Tournament;		break;
				case "TABLE":				sType = StatisticsType.Table;					break;
				case "SIT AND GO":	sType = StatisticsType.SitAndGo;			break;
			}

			return sType;
		}

		/// <summary>
		/// Mirrors GetTypeEnum, so the output round-trips; Null gives an empty string.
		/// </summary>
		public static String GetTypeString (StatisticsType type)
		{
			String returnStr = string.Empty;

			switch (type)
			{
				case StatisticsType.AllTypes:				returnStr = "All Types";			break;
				case StatisticsType.Ring:						returnStr = "Ring";						break;
				case StatisticsType.Tournament:			returnStr = "Tournament";			break;
				case StatisticsType.Table:					returnStr = "Table";					break;
				case StatisticsType.SitAndGo:				returnStr = "Sit And Go";			break;
			}

			return returnStr;
		}
	}
	#endregion
  
	#region Options
	[Serializable()]
	public class Options : GenericTypes
	{
		private List<Option> _items;

		public Options()
		{
		}

		public List<Option> Items
		{
			get { return (_items); }
			set { _items = value; }
		}
	}

	/// <summary>
	/// There is no parameterless constructor, so every Option is created with both values. Null
	/// arguments are stored as given and replace the String.Empty defaults.
	/// </summary>
	[Serializable()]
	public class Option : GenericTypes
	{
		public String OptionName = string.Empty;
		public String OptionValue = string.Empty;

		public Option(string optionName, string optionValue)
		{
			OptionName = optionName;
			OptionValue = optionValue;
		}
	}
	#endregion

  #region RegistryInfo
	/// <summary>
	/// AuthFailed starts as true, so a freshly created instance reads as failed until a caller sets
	/// it to false.
	/// </summary>
	[Serializable()]
	public class RegistryInfo
	{
		public String HostName = string.Empty;		
		public DateTime InstalledDate = System.DateTime.MinValue;
		public DateTime AuthDate = System.DateTime.MinValue;
		public bool AuthFailed = true;
		public String EncryptedKey = string.Empty;
		public String LicenceKey = string.Empty;
		public String ProcessKey = string.Empty;

    /// <summary>
    /// 24-hour clock with zero padding, so formatted values are always 19 characters long. The
    /// field is static and not readonly, so assigning it changes the format for every user of
    /// RegistryInfo.
    /// </summary>
    public static String DATETIME_FORMAT = "yyyy-MM-dd HH:mm:ss";

		public RegistryInfo()
		{
		}
	}
	#endregion

	#region HelpPopup
	public class HelpPopup
	{
		public int FORM_ID = 0;
		public int POPUP_ID = 0;
		public string HELP_TITLE = string.Empty;
		public string HELP_CATEGORY = string.Empty;
		public string HELP_TEXT = string.Empty;
		public string FORM_NAME = string.Empty;

		public HelpPopup()
		{
		}
	}
	#endregion

	#region LicenceKey
	[Serializable()]
	public class LicenceKey
	{
		// Licence Application Ids
		public static String LICAPP_WINDOWS_STANDARD_ID = "1";
		/// <summary>
		/// These ID and name constants are public static fields, not const, so they can be
		/// reassigned at run time, and any change is seen everywhere.
		/// </summary>
		public static String LICAPP_WINDOWS_STANDARD_NAME = "Windows Standard";
		public static String LICAPP_WINDOWS_PRO_ID = "2";
		public static String LICAPP_WINDOWS_PRO_NAME = "Windows Professional";

		// Licence Types
		public static String LICTYPE_DEMO_ID = "1";
		public static String LICTYPE_DEMO_NAME = "Demo";
		public static String LICTYPE_REGISTERED_ID = "2";
		public static String LICTYPE_REGISTERED_NAME = "Registered";
		public static String LICTYPE_EXPIRED_ID = "3";
		public static String LICTYPE_EXPIRED_NAME = "Expired";
		public static String LICTYPE_INVALID_HOSTNAME = "4";

		// Licence key format
		public static String DATETIME_FORMAT = "yyyy-MM-dd HH:mm:ss";

		#region Enumerated Types
		/// <summary>
		/// Declaration order gives Demo 1, Registered 2, Expired 3 and InvalidHostName 4, which
		/// equal the LICTYPE_ id strings above when parsed as integers. Reordering the members
		/// would break that correspondence.
		/// </summary>
		public enum LicenceTypes
		{
			Null,
			Demo,
			Registered,
			Expired,
			InvalidHostName
		}
		#endregion

		#region Declarations
		public int CheckDigit = 0;
		public String ApplicationId = string.Empty;
		public String ApplicationName = string.Empty;
		/// <summary>
		/// Declared as a string, not as LicenceTypes, so it holds text such as a LICTYPE_ id or
		/// name; nothing here checks which form it holds.
		/// </summary>
		public String LicenceType = string.Empty;
		public DateTime CreatedDate = System.DateTime.MinValue;
		public String LicenceId = string.Empty;
		public String EncryptedKey = string.Empty;
		#endregion

		public LicenceKey()
		{
		}
	}
	#endregion
}
