-- cbpClient database: the tables, the saved queries and the rows a new database holds.
-- The OleDb stand-in (stubs/System.Data.OleDb) creates the database from this script when the file does not exist.
CREATE TABLE IdControlTable (
	TableName TEXT PRIMARY KEY,
	NextId INTEGER NOT NULL
);
CREATE TABLE OptionTable (
	OptionName TEXT PRIMARY KEY,
	OptionValue TEXT
);
CREATE TABLE SavedQueries (
	QueryName TEXT PRIMARY KEY,
	QuerySql TEXT NOT NULL
);
CREATE TABLE TestTable (
	TestId INTEGER,
	LoginDate DATETIME
);
CREATE TABLE bankroll (
	bankroll_id INTEGER PRIMARY KEY,
	br_code TEXT,
	name TEXT,
	active_flag TEXT,
	start_date DATETIME,
	end_date DATETIME,
	start_balance REAL DEFAULT 0,
	total_deposit REAL DEFAULT 0,
	total_withdraw REAL DEFAULT 0,
	total_expense REAL DEFAULT 0,
	trans_count INTEGER DEFAULT 0,
	total_winloss REAL DEFAULT 0,
	total_cashin REAL DEFAULT 0,
	total_cashout REAL DEFAULT 0,
	total_commission REAL DEFAULT 0,
	total_timesplayed INTEGER DEFAULT 0,
	total_timesplayed_won INTEGER DEFAULT 0,
	total_minutesplayed INTEGER DEFAULT 0,
	winloss_stddev REAL DEFAULT 0,
	winloss_ave REAL DEFAULT 0,
	winloss_ratio REAL DEFAULT 0,
	winloss_roi REAL DEFAULT 0,
	winloss_hourrate REAL DEFAULT 0,
	winloss_hourstddev REAL DEFAULT 0,
	notes TEXT
);
CREATE TABLE campaign (
	campaign_id INTEGER PRIMARY KEY,
	bankroll_id INTEGER,
	cam_code TEXT,
	name TEXT,
	active_flag TEXT,
	start_date DATETIME,
	end_date DATETIME,
	start_balance REAL DEFAULT 0,
	total_deposit REAL DEFAULT 0,
	total_withdraw REAL DEFAULT 0,
	total_expense REAL DEFAULT 0,
	trans_count INTEGER DEFAULT 0,
	total_winloss REAL DEFAULT 0,
	total_cashin REAL DEFAULT 0,
	total_cashout REAL DEFAULT 0,
	total_commission REAL DEFAULT 0,
	total_timesplayed INTEGER DEFAULT 0,
	total_timesplayed_won INTEGER DEFAULT 0,
	total_minutesplayed INTEGER DEFAULT 0,
	winloss_stddev REAL DEFAULT 0,
	winloss_ave REAL DEFAULT 0,
	winloss_ratio REAL DEFAULT 0,
	winloss_roi REAL DEFAULT 0,
	winloss_hourrate REAL DEFAULT 0,
	winloss_hourstddev REAL DEFAULT 0,
	notes TEXT
);
CREATE TABLE GamesTable (
	Id INTEGER PRIMARY KEY,
	Code TEXT,
	Abbreviation TEXT,
	ShortName TEXT,
	Name TEXT,
	Variety TEXT,
	[Type] TEXT,
	ActiveFlag TEXT,
	ReadOnlyFlag TEXT,
	CreatedDate DATETIME,
	IconId INTEGER,
	Total_CashIn REAL DEFAULT 0,
	Total_CashOut REAL DEFAULT 0,
	Total_WinLoss REAL DEFAULT 0,
	Total_Trans INTEGER DEFAULT 0,
	Notes TEXT
);
CREATE TABLE VenueTable (
	Id INTEGER PRIMARY KEY,
	Code TEXT,
	Name TEXT,
	ActiveFlag TEXT,
	CreatedDate DATETIME,
	Total_CashIn REAL DEFAULT 0,
	Total_CashOut REAL DEFAULT 0,
	Total_WinLoss REAL DEFAULT 0,
	Total_Trans INTEGER DEFAULT 0,
	Notes TEXT
);
CREATE TABLE tblExpense (
	expenseId INTEGER PRIMARY KEY,
	expenseCode TEXT,
	expenseName TEXT,
	expenseActiveFlag TEXT,
	expenseTotal_Expense REAL DEFAULT 0,
	expenseTotal_Trans INTEGER DEFAULT 0,
	expenseCreatedDate DATETIME,
	expenseNotes TEXT
);
CREATE TABLE userGame (
	userGameId INTEGER PRIMARY KEY,
	userGameCode TEXT,
	userGameName TEXT,
	GameType TEXT,
	ActiveFlag TEXT,
	CreatedDate DATETIME,
	UpdatedDate DATETIME,
	LastPlayedDate DATETIME,
	IconId INTEGER,
	Ring_Ante REAL,
	Ring_MinBuyIn REAL,
	Ring_MaxBuyIn REAL,
	Ring_SmallBlind REAL,
	Ring_BigBlind REAL,
	Ring_RakePercentage INTEGER,
	Ring_RakeMax REAL,
	Table_MinBet REAL,
	Table_MaxBet REAL,
	Torn_BuyIn REAL,
	Torn_BuyInCommission REAL,
	Torn_RebuyAmount REAL,
	Total_CashIn REAL,
	Total_CashOut REAL,
	Total_Commission REAL,
	Total_TimesPlayed INTEGER,
	Total_TimesPlayedWon INTEGER,
	Total_MinutesPlayed INTEGER,
	Total_WinLoss REAL,
	WinLoss_StdDev REAL,
	WinLoss_Ave REAL,
	WinLoss_Ratio REAL,
	WinLoss_ROI REAL,
	WinLoss_HourRate REAL,
	WinLoss_HourStdDev REAL,
	CampaignId INTEGER,
	BankRollId INTEGER,
	VenueId INTEGER,
	GameId INTEGER,
	Notes TEXT
);
CREATE TABLE TransactionTable (
	TransactionId INTEGER PRIMARY KEY,
	BankRollId INTEGER,
	CampaignId INTEGER,
	UserGameId INTEGER,
	VenueId INTEGER,
	GameId INTEGER,
	ExpenseId INTEGER,
	TransactionType TEXT,
	CreatedDate DATETIME,
	DateEnquiry DATETIME,
	UpdatedDate DATETIME,
	CashIn REAL,
	CashOut REAL,
	WinLoss REAL,
	WinLoss_Ratio REAL,
	WinLoss_ROI REAL,
	WinLoss_HourRate REAL,
	Torn_RebuyCount INTEGER,
	Torn_RebuyAmount REAL,
	Torn_Commission REAL,
	Torn_FinalPlace INTEGER,
	Torn_NumberOfPlayers INTEGER,
	MinutesPlayed INTEGER,
	DepositAmount REAL,
	WithdrawAmount REAL,
	ExpenseAmount REAL,
	Notes TEXT
);
CREATE TABLE StatisticsTable (
	Statistics_Type TEXT PRIMARY KEY,
	CampaignId INTEGER,
	BankRollId INTEGER,
	GameId INTEGER,
	TotalWinLoss REAL DEFAULT 0,
	TotalCashIn REAL DEFAULT 0,
	TotalCashOut REAL DEFAULT 0,
	TotalCommission REAL DEFAULT 0,
	TotalTimesPlayed INTEGER DEFAULT 0,
	TotalTimesPlayedWon INTEGER DEFAULT 0,
	TotalMinutesPlayed INTEGER DEFAULT 0,
	WinLoss_StdDev REAL DEFAULT 0,
	WinLoss_Ave REAL DEFAULT 0,
	WinLoss_Ratio REAL DEFAULT 0,
	WinLoss_ROI REAL DEFAULT 0,
	WinLoss_HourRate REAL DEFAULT 0,
	WinLoss_HourStdDev REAL DEFAULT 0
);
CREATE INDEX TransactionCampaign ON TransactionTable (CampaignId);
CREATE INDEX TransactionUserGame ON TransactionTable (UserGameId);
INSERT INTO SavedQueries (QueryName, QuerySql) VALUES ('cbpCheckBankRollName', 'SELECT COUNT(*) FROM bankroll WHERE bankroll_id<>? AND name=?');
INSERT INTO SavedQueries (QueryName, QuerySql) VALUES ('cbpCheckCampaignName', 'SELECT COUNT(*) FROM campaign WHERE campaign_id<>? AND name=?');
INSERT INTO SavedQueries (QueryName, QuerySql) VALUES ('cbpCreateBankRoll', 'INSERT INTO bankroll (bankroll_id, br_code, name, active_flag, start_date, end_date, start_balance, notes) VALUES (?,?,?,?,?,?,?,?)');
INSERT INTO SavedQueries (QueryName, QuerySql) VALUES ('cbpCreateCampaign', 'INSERT INTO campaign (campaign_id, cam_code, name, active_flag, start_date, end_date, start_balance, notes, bankroll_id) VALUES (?,?,?,?,?,?,?,?,?)');
INSERT INTO SavedQueries (QueryName, QuerySql) VALUES ('cbpReadBankRoll', 'SELECT * FROM bankroll WHERE bankroll_id=?');
INSERT INTO SavedQueries (QueryName, QuerySql) VALUES ('cbpReadCampaign', 'SELECT * FROM campaign WHERE campaign_id=?');
INSERT INTO SavedQueries (QueryName, QuerySql) VALUES ('cbpReadCampaignStatistics', 'SELECT TransactionType AS trans_type, WinLoss AS winloss, CashIn AS cashin, CashOut AS cashout, Torn_Commission AS commission, MinutesPlayed AS minutes_played, DepositAmount AS deposit, WithdrawAmount AS withdraw, ExpenseAmount AS expense FROM TransactionTable WHERE CampaignId=?');
INSERT INTO SavedQueries (QueryName, QuerySql) VALUES ('cbpReadCampaigns', 'SELECT * FROM campaign ORDER BY name');
INSERT INTO SavedQueries (QueryName, QuerySql) VALUES ('cbpUpdateBRStatistics', 'UPDATE bankroll SET total_deposit=?, total_withdraw=?, total_expense=?, trans_count=?, total_winloss=?, total_cashin=?, total_cashout=?, total_commission=?, total_timesplayed=?, total_timesplayed_won=?, total_minutesplayed=?, winloss_stddev=?, winloss_ave=?, winloss_ratio=?, winloss_roi=?, winloss_hourrate=?, winloss_hourstddev=? WHERE bankroll_id=?');
INSERT INTO SavedQueries (QueryName, QuerySql) VALUES ('cbpUpdateCampaignStatistics', 'UPDATE campaign SET active_flag=?, total_deposit=?, total_withdraw=?, total_expense=?, trans_count=?, total_winloss=?, total_cashin=?, total_cashout=?, total_commission=?, total_timesplayed=?, total_timesplayed_won=?, total_minutesplayed=?, winloss_stddev=?, winloss_ave=?, winloss_ratio=?, winloss_roi=?, winloss_hourrate=?, winloss_hourstddev=? WHERE campaign_id=?');
INSERT INTO IdControlTable (TableName, NextId) VALUES ('GamesTable', 1);
INSERT INTO IdControlTable (TableName, NextId) VALUES ('Venue', 1);
INSERT INTO IdControlTable (TableName, NextId) VALUES ('Expense', 1);
INSERT INTO IdControlTable (TableName, NextId) VALUES ('Transaction', 1);
INSERT INTO IdControlTable (TableName, NextId) VALUES ('userGame', 1);
INSERT INTO IdControlTable (TableName, NextId) VALUES ('CAMPAIGNS', 2);
INSERT INTO IdControlTable (TableName, NextId) VALUES ('BANKROLL', 2);
INSERT INTO OptionTable (OptionName, OptionValue) VALUES ('DatabaseLevel', '1');
INSERT INTO bankroll (bankroll_id, br_code, name, active_flag, start_date, start_balance, notes) VALUES (1, 'BR01', 'My Bankroll', 'Y', datetime('now', 'localtime'), 0, '');
INSERT INTO campaign (campaign_id, bankroll_id, cam_code, name, active_flag, start_date, start_balance, notes) VALUES (1, 1, 'CAM01', 'My Campaign', 'Y', datetime('now', 'localtime'), 0, '');
INSERT INTO StatisticsTable (Statistics_Type, CampaignId, BankRollId, GameId) VALUES ('All Types', 1, 1, 0);
INSERT INTO StatisticsTable (Statistics_Type, CampaignId, BankRollId, GameId) VALUES ('Ring', 1, 1, 0);
INSERT INTO StatisticsTable (Statistics_Type, CampaignId, BankRollId, GameId) VALUES ('Tournament', 1, 1, 0);
INSERT INTO StatisticsTable (Statistics_Type, CampaignId, BankRollId, GameId) VALUES ('Table', 1, 1, 0);
INSERT INTO StatisticsTable (Statistics_Type, CampaignId, BankRollId, GameId) VALUES ('Sit And Go', 1, 1, 0);
