/*
 * Reads and writes rows of GamesTable through the DataConnection helpers it inherits, turning each
 * row into a Game and back. The Read and ReadAll variants copy reader columns into Game
 * properties, with a default value passed per column, while GetCount and the CheckUnique methods
 * return single counts. Create first takes a new id from IdControlServices and then inserts every
 * column. Update, UpdateTotals and UpdateActiveFlag each write a different subset of columns.
 * RequeryTotals only recomputes totals on the Game object from TransactionTable, so UpdateTotals
 * has to follow it to store them. Each database method rethrows a failure as a plain Exception
 * whose message starts with a method label.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using garreBex;

namespace lorbeLio
{
    /// <summary>
    /// Holds no state of its own: each call builds its command text, fills in values or parameters,
    /// and passes both to the inherited execute helpers.
    /// </summary>
    public class GameServices : DataConnection
    {
        public GameServices()
        {
        }
        /// <summary>
        /// Counts every row in GamesTable, whatever its ActiveFlag or Type.
        /// </summary>
        public int GetCount()
        {
            int count = 0;
            string cmdText = @"Select COUNT(*) As count From GamesTable";
            try
            {
                count = this.ExecuteScalar(cmdText);
            }
            catch (Exception ex)
            {
                // Only the caught message is kept, so the original exception type and stack trace
                // do not reach the caller.
                throw (new Exception("GameServices.GetCount() - " + ex.Message));
            }
            return count;
        }
        /// <summary>
        /// Returns how many other games already use shortName. The row with the given id is left
        /// out, so saving a game whose short name is unchanged yields 0. A result above 0, for
        /// example 1 when one other row matches, means the short name is taken.
        /// </summary>
        public int CheckUniqueShortName(int id, string shortName)
        {
            int row = 0;
            string cmdText = @"Select COUNT(*) As count2 FROM GamesTable Where id<>@id And ShortName=@shortName";
            try
            {
                // The OleDb provider binds parameters by position, not by name, so they are added
                // in the order @id and @shortName appear in the text.
                List<OleDbParameter> paramList = new List<OleDbParameter>();
                paramList.Add(this.CreateParameter("@id", System.Data.OleDb.OleDbType.BigInt, id));
                paramList.Add(this.CreateParameter("@shortName", System.Data.OleDb.OleDbType.VarChar, shortName));
                row = this.ExecuteScalar(cmdText, paramList);
            }
            catch (Exception ex)
            {
                throw (new Exception("GameServices.CheckUniqueShortName() - " + ex.Message));
            }
            return row;
        }
        /// <summary>
        /// Same check as CheckUniqueShortName, applied to the Name column: 0 means no row other
        /// than id uses the name.
        /// </summary>
        public int CheckUniqueName(int id, string name)
        {
            int row = 0;
            string cmdText = @"Select COUNT(*) As count2 FROM GamesTable Where id<>@id And Name=@name";
            try
            {
                List<OleDbParameter> paramList = new List<OleDbParameter>();
                paramList.Add(this.CreateParameter("@id", System.Data.OleDb.OleDbType.BigInt, id));
                paramList.Add(this.CreateParameter("@name", System.Data.OleDb.OleDbType.VarChar, name));
                row = this.ExecuteScalar(cmdText, paramList);
            }
            catch (Exception ex)
            {
                throw (new Exception("GameServices.CheckUniqueName() - " + ex.Message));
            }
            return row;
        }
        public int CheckUniqueCode(int id, string code)
        {
            int row = 0;
            string cmdText = @"Select COUNT(*) As count2 FROM GamesTable Where id<>@id And Code=@code";
            try
            {
                List<OleDbParameter> paramList = new List<OleDbParameter>();
                paramList.Add(this.CreateParameter("@id", System.Data.OleDb.OleDbType.BigInt, id));
                paramList.Add(this.CreateParameter("@code", System.Data.OleDb.OleDbType.VarChar, code));
                row = this.ExecuteScalar(cmdText, paramList);
            }
            catch (Exception ex)
            {
                throw (new Exception("GameServices.CheckUniqueCode() - " + ex.Message));
            }
            return row;
        }
        /// <summary>
        /// Returns 0 when no game has that id, because iconId keeps its initial value when
        /// dr.Read() finds no row.
        /// </summary>
        public int ReadIconId(int gameId)
        {
            int iconId = 0;
            OleDbDataReader dr = null;
            string cmdText = @"SELECT IconId FROM GamesTable WHERE Id = &id";
            // The id goes into the text through ReplaceParameter at the &id token rather than into
            // an OleDbParameter list.
            cmdText = this.ReplaceParameter(cmdText, "id", gameId);
            try
            {
                dr = this.ExecuteReader(cmdText);
                if (dr.Read())
                {
                    iconId = this.ReadInt32ByName(dr, "IconId", 0);
                }
                // On the normal path the reader is closed here, so the check in finally then finds
                // it closed and does nothing.
                if (!dr.IsClosed)
                {
                    dr.Close();
                }
            }
            catch (Exception ex)
            {
                throw (new Exception("Database.ReadIconId() - " + ex.Message));
            }
            finally
            {
                // dr is still null if ExecuteReader threw, hence the null check. This block only
                // closes a reader left open when an exception occurred after it was opened.
                if ((dr != null) && (!dr.IsClosed))
                {
                    dr.Close();
                }
            }
            return iconId;
        }
        /// <summary>
        /// Returns a Game even when no row matches. In that case its properties keep whatever the
        /// Game constructor sets, so callers cannot rely on null to detect a missing id.
        /// </summary>
        public Game Read(int gameId)
        {
            Game game = null;
            OleDbDataReader dr = null;
            string cmdText = @"Select * FROM GamesTable WHERE Id = &id";
            cmdText = this.ReplaceParameter(cmdText, "id", gameId);
            try
            {
                game = new Game();
                dr = this.ExecuteReader(cmdText);
                if (dr.Read())
                {
                    game.Id = this.ReadInt32ByName(dr, "Id", 0);
                    game.Code = this.ReadStringByName(dr, "Code", String.Empty);
                    game.Abbreviation = this.ReadStringByName(dr, "Abbreviation", String.Empty);
                    game.ShortName = this.ReadStringByName(dr, "ShortName", String.Empty);
                    game.Name = this.ReadStringByName(dr, "Name", String.Empty);
                    game.Variety = this.ReadStringByName(dr, "Variety", String.Empty);
                    // Type and the two flags are stored as text. Game.GetTypeEnum and
                    // GetBooleanFlag turn them into the enum and bools, and Create converts them
                    // back with GetTypeString and the bool overload of GetBooleanFlag.
                    game.Type = Game.GetTypeEnum(this.ReadStringByName(dr, "Type", String.Empty));
                    game.ActiveFlag = GetBooleanFlag(this.ReadStringByName(dr, "ActiveFlag", String.Empty));
                    game.ReadOnlyFlag = GetBooleanFlag(this.ReadStringByName(dr, "ReadOnlyFlag", String.Empty));
                    // DateTime.MinValue is the default passed for CreatedDate.
                    game.CreatedDate = this.ReadDateTimeByName(dr, "CreatedDate", DateTime.MinValue);
                    game.IconId = this.ReadInt32ByName(dr, "IconId", 0);
                    game.Total_CashIn = this.ReadDoubleByName(dr, "Total_CashIn", 0);
                    game.Total_CashOut = this.ReadDoubleByName(dr, "Total_CashOut", 0);
                    game.Total_WinLoss = this.ReadDoubleByName(dr, "Total_WinLoss", 0);
                    game.Total_Trans = this.ReadInt32ByName(dr, "Total_Trans", 0);
                    game.Notes = this.ReadStringByName(dr, "Notes", String.Empty);
                }
                if (!dr.IsClosed)
                {
                    dr.Close();
                }
            }
            catch (Exception ex)
            {
                throw (new Exception("Database.Read() - " + ex.Message));
            }
            finally
            {
                if ((dr != null) && (!dr.IsClosed))
                {
                    dr.Close();
                }
            }
            return game;
        }
        /// <summary>
        /// Loads every game sorted by Name. An empty table gives a Games whose Items is an empty
        /// list, not null.
        /// </summary>
        public Games ReadAll()
        {
            OleDbDataReader dr = null;
            Games games = new Games();
            games.Items = new List<Game>();
            string cmdText = @"Select * FROM GamesTable Order By Name";
            try
            {
                dr = this.ExecuteReader(cmdText);
                // The column-to-property mapping below repeats Read exactly, so a new column must
                // be added in Read and in both full ReadAll overloads.
                while (dr.Read())
                {
                    Game game = new Game();
                    game.Id = this.ReadInt32ByName(dr, "Id", 0);
                    game.Code = this.ReadStringByName(dr, "Code", String.Empty);
                    game.Abbreviation = this.ReadStringByName(dr, "Abbreviation", String.Empty);
                    game.ShortName = this.ReadStringByName(dr, "ShortName", String.Empty);
                    game.Name = this.ReadStringByName(dr, "Name", String.Empty);
                    game.Variety = this.ReadStringByName(dr, "Variety", String.Empty);
                    game.Type = Game.GetTypeEnum(this.ReadStringByName(dr, "Type", String.Empty));
                    game.ActiveFlag = GetBooleanFlag(this.ReadStringByName(dr, "ActiveFlag", String.Empty));
                    game.ReadOnlyFlag = GetBooleanFlag(this.ReadStringByName(dr, "ReadOnlyFlag", String.Empty));
                    game.CreatedDate = this.ReadDateTimeByName(dr, "CreatedDate", DateTime.MinValue);
                    game.IconId = this.ReadInt32ByName(dr, "IconId", 0);
                    game.Total_CashIn = this.ReadDoubleByName(dr, "Total_CashIn", 0);
                    game.Total_CashOut = this.ReadDoubleByName(dr, "Total_CashOut", 0);
                    game.Total_WinLoss = this.ReadDoubleByName(dr, "Total_WinLoss", 0);
                    game.Total_Trans = this.ReadInt32ByName(dr, "Total_Trans", 0);
                    game.Notes = this.ReadStringByName(dr, "Notes", String.Empty);
                    games.Items.Add(game);
                }
                if (!dr.IsClosed)
                {
                    dr.Close();
                }
            }
            catch (Exception ex)
            {
                throw (new Exception("Database.ReadAll() - " + ex.Message));
            }
            finally
            {
                if ((dr != null) && (!dr.IsClosed))
                {
                    dr.Close();
                }
            }
            return games;
        }
        /// <summary>
        /// Loads only games whose ActiveFlag text equals the stored form of activeFlag, sorted by
        /// Name, with the same full mapping as ReadAll().
        /// </summary>
        public Games ReadAll(bool activeFlag)
        {
            OleDbDataReader dr = null;
            Games games = new Games();
            games.Items = new List<Game>();
            // This is the bool-to-string overload of GetBooleanFlag, the reverse of the one used
            // when reading the ActiveFlag column.
            string flag = GetBooleanFlag(activeFlag);
            string cmdText = @"Select * FROM GamesTable Where ActiveFlag = '&activeFlag Order By Name";
            cmdText = this.ReplaceParameter(cmdText, "activeFlag", flag);
            try
            {
                dr = this.ExecuteReader(cmdText);
                while (dr.Read())
                {
                    Game game = new Game();
                    game.Id = this.ReadInt32ByName(dr, "Id", 0);
                    game.Code = this.ReadStringByName(dr, "Code", String.Empty);
                    game.Abbreviation = this.ReadStringByName(dr, "Abbreviation", String.Empty);
                    game.ShortName = this.ReadStringByName(dr, "ShortName", String.Empty);
                    game.Name = this.ReadStringByName(dr, "Name", String.Empty);
                    game.Variety = this.ReadStringByName(dr, "Variety", String.Empty);
                    game.Type = Game.GetTypeEnum(this.ReadStringByName(dr, "Type", String.Empty));
                    game.ActiveFlag = GetBooleanFlag(this.ReadStringByName(dr, "ActiveFlag", String.Empty));
                    game.ReadOnlyFlag = GetBooleanFlag(this.ReadStringByName(dr, "ReadOnlyFlag", String.Empty));
                    game.CreatedDate = this.ReadDateTimeByName(dr, "CreatedDate", DateTime.MinValue);
                    game.IconId = this.ReadInt32ByName(dr, "IconId", 0);
                    game.Total_CashIn = this.ReadDoubleByName(dr, "Total_CashIn", 0);
                    game.Total_CashOut = this.ReadDoubleByName(dr, "Total_CashOut", 0);
                    game.Total_WinLoss = this.ReadDoubleByName(dr, "Total_WinLoss", 0);
                    game.Total_Trans = this.ReadInt32ByName(dr, "Total_Trans", 0);
                    game.Notes = this.ReadStringByName(dr, "Notes", String.Empty);
                    games.Items.Add(game);
                }
                if (!dr.IsClosed)
                {
                    dr.Close();
                }
            }
            catch (Exception ex)
            {
                throw (new Exception("Database.ReadAll() - " + ex.Message));
            }
            finally
            {
                if ((dr != null) && (!dr.IsClosed))
                {
                    dr.Close();
                }
            }
            return games;
        }
        /// <summary>
        /// Filters on the Type column and selects only Id, Code, Abbreviation, ShortName and Name.
        /// Every other property of each Game keeps its constructor value, so these objects are not
        /// fit to pass to Update or UpdateTotals.
        /// </summary>
        public Games ReadAll(GameType gameType)
        {
            OleDbDataReader dr = null;
            Games games = new Games();
            games.Items = new List<Game>();
            // GetTypeString gives the same text that Create and Update store in the Type column,
            // so the comparison matches those rows.
            string typeStr = Game.GetTypeString(gameType);
            string cmdText = @"Select Id, Code, Abbreviation, ShortName, Name FROM GamesTable Where Type = '&type Order By Name";
            cmdText = this.ReplaceParameter(cmdText, "type", typeStr);
            try
            {
                dr = this.ExecuteReader(cmdText);
                while (dr.Read())
                {
                    Game game = new Game();
                    game.Id = this.ReadInt32ByName(dr, "Id", 0);
                    game.Code = this.ReadStringByName(dr, "Code", String.Empty);
                    game.Abbreviation = this.ReadStringByName(dr, "Abbreviation", String.Empty);
                    game.ShortName = this.ReadStringByName(dr, "ShortName", String.Empty);
                    game.Name = this.ReadStringByName(dr, "Name", String.Empty);
                    games.Items.Add(game);
                }
                if (!dr.IsClosed)
                {
                    dr.Close();
                }
            }
            catch (Exception ex)
            {
                throw (new Exception("Database.ReadAll() - " + ex.Message));
            }
            finally
            {
                if ((dr != null) && (!dr.IsClosed))
                {
                    dr.Close();
                }
            }
            return games;
        }
        /// <summary>
        /// Inserts the game with a newly assigned id and returns that id. The passed Game is also
        /// changed, because its Id is overwritten.
        /// </summary>
        public int Create(Game game)
        {
            string cmdText = @"INSERT INTO GamesTable (Id, Code, Abbreviation, ShortName, Name, Variety, [Type], ActiveFlag, ReadOnlyFlag, CreatedDate, IconId, Total_CashIn, Total_CashOut, Total_WinLoss, Total_Trans, Notes) VALUES (@id, @code, @abbreviation, @shortName, @name, @variety, @type, @activeFlag, @readOnlyFlag, @createdDate, @iconId, @total_CashIn, @total_CashOut, @total_WinLoss, @total_trans, @notes)";
            try
            {
                // GetNextId advances the counter in IdControlTable before the insert runs, so an
                // id taken by an insert that then fails is not handed out again.
                IdControlServices svc = new IdControlServices();
                game.Id = svc.GetNextId("GamesTable");
            }
            catch (Exception ex)
            {
                throw (new Exception("GameServices.Create() - " + ex.Message));
            }
            try
            {
                List<OleDbParameter> paramList = new List<OleDbParameter>();
                // Parameters follow the order of the VALUES list exactly, since the OleDb provider
                // binds by position.
                paramList.Add(this.CreateParameter("@id", System.Data.OleDb.OleDbType.BigInt, game.Id));
                // Each text value passes through CheckLength with a per-column limit: 50 for Code,
                // 10 for Abbreviation, 20 for ShortName, and 255 for Name and Variety.
                paramList.Add(this.CreateParameter("@code", System.Data.OleDb.OleDbType.VarChar, this.CheckLength(game.Code, 50)));
                paramList.Add(this.CreateParameter("@abbreviation", System.Data.OleDb.OleDbType.VarChar, this.CheckLength(game.Abbreviation, 10)));
                paramList.Add(this.CreateParameter("@shortName", System.Data.OleDb.OleDbType.VarChar, this.CheckLength(game.ShortName, 20)));
                paramList.Add(this.CreateParameter("@name", System.Data.OleDb.OleDbType.VarChar, this.CheckLength(game.Name, 255)));
                paramList.Add(this.CreateParameter("@variety", System.Data.OleDb.OleDbType.VarChar, this.CheckLength(game.Variety, 255)));
                paramList.Add(this.CreateParameter("@type", System.Data.OleDb.OleDbType.VarChar, Game.GetTypeString(game.Type)));
                paramList.Add(this.CreateParameter("@activeFlag", System.Data.OleDb.OleDbType.VarChar, GetBooleanFlag(game.ActiveFlag)));
                paramList.Add(this.CreateParameter("@readOnlyFlag", System.Data.OleDb.OleDbType.VarChar, GetBooleanFlag(game.ReadOnlyFlag)));
                // CreatedDate is stored as the caller set it; it is not filled in here.
                paramList.Add(this.CreateParameter("@createdDate", System.Data.OleDb.OleDbType.Date, game.CreatedDate));
                paramList.Add(this.CreateParameter("@iconId", System.Data.OleDb.OleDbType.BigInt, game.IconId));
                paramList.Add(this.CreateParameter("@total_CashIn", System.Data.OleDb.OleDbType.Double, game.Total_CashIn));
                paramList.Add(this.CreateParameter("@total_CashOut", System.Data.OleDb.OleDbType.Double, game.Total_CashOut));
                paramList.Add(this.CreateParameter("@total_WinLoss", System.Data.OleDb.OleDbType.Double, game.Total_WinLoss));
                paramList.Add(this.CreateParameter("@total_trans", System.Data.OleDb.OleDbType.BigInt, game.Total_Trans));
                paramList.Add(this.CreateParameter("@notes", System.Data.OleDb.OleDbType.LongVarChar, game.Notes));
                this.ExecuteNonQuery(cmdText, paramList);
            }
            catch (Exception ex)
            {
                throw (new Exception("GameServices.Create() - " + ex.Message));
            }
            return game.Id;
        }
        /// <summary>
        /// Writes only the eight descriptive columns and returns the number of rows affected, 0
        /// when no row has game.Id. ActiveFlag and the totals change only through UpdateTotals or
        /// UpdateActiveFlag. In this class, ReadOnlyFlag and CreatedDate are set only by Create.
        /// </summary>
        public int Update(Game game)
        {
            int row = 0;
            string cmdText = @"Update GamesTable Set Code=@code, Abbreviation=@abbreviation, ShortName=@shortName, Name=@name, Variety=@variety, [Type]=@type, IconId=@iconId, Notes=@notes WHERE Id=&id";
            // Putting Id into the text rather than the list keeps paramList matching the eight @
            // placeholders one for one, in order.
            cmdText = this.ReplaceParameter(cmdText, "id", game.Id);
            try
            {
                List<OleDbParameter> paramList = new List<OleDbParameter>();
                paramList.Add(this.CreateParameter("@code", System.Data.OleDb.OleDbType.VarChar, this.CheckLength(game.Code, 50)));
                paramList.Add(this.CreateParameter("@abbreviation", System.Data.OleDb.OleDbType.VarChar, this.CheckLength(game.Abbreviation, 10)));
                paramList.Add(this.CreateParameter("@shortName", System.Data.OleDb.OleDbType.VarChar, this.CheckLength(game.ShortName, 20)));
                paramList.Add(this.CreateParameter("@name", System.Data.OleDb.OleDbType.VarChar, this.CheckLength(game.Name, 255)));
                paramList.Add(this.CreateParameter("@variety", System.Data.OleDb.OleDbType.VarChar, this.CheckLength(game.Variety, 255)));
                paramList.Add(this.CreateParameter("@type", System.Data.OleDb.OleDbType.VarChar, Game.GetTypeString(game.Type)));
                paramList.Add(this.CreateParameter("@iconId", System.Data.OleDb.OleDbType.BigInt, game.IconId));
                paramList.Add(this.CreateParameter("@notes", System.Data.OleDb.OleDbType.LongVarChar, game.Notes));
                row = this.ExecuteNonQuery(cmdText, paramList);
            }
            catch (Exception ex)
            {
                throw (new Exception("GameServices.Update() - " + ex.Message));
            }
            return row;
        }
        /// <summary>
        /// Stores ActiveFlag and the four totals from the Game object, for instance after
        /// RequeryTotals has recomputed them. Returns the number of rows affected.
        /// </summary>
        public int UpdateTotals(Game game)
        {
            int row = 0;
            string cmdText = @"Update GamesTable Set ActiveFlag=@activeFlag, Total_CashIn=@total_CashIn, Total_CashOut=@total_CashOut, Total_WinLoss=@total_WinLoss, Total_Trans=@total_Trans WHERE Id=&id";
            cmdText = this.ReplaceParameter(cmdText, "id", game.Id);
            try
            {
                List<OleDbParameter> paramList = new List<OleDbParameter>();
                paramList.Add(this.CreateParameter("@activeFlag", System.Data.OleDb.OleDbType.VarChar, GetBooleanFlag(game.ActiveFlag)));
                paramList.Add(this.CreateParameter("@total_CashIn", System.Data.OleDb.OleDbType.Double, game.Total_CashIn));
                paramList.Add(this.CreateParameter("@total_CashOut", System.Data.OleDb.OleDbType.Double, game.Total_CashOut));
                paramList.Add(this.CreateParameter("@total_WinLoss", System.Data.OleDb.OleDbType.Double, game.Total_WinLoss));
                // The name differs in case from @total_Trans in the text. Binding is by position,
                // so only the order of the five parameters counts.
                paramList.Add(this.CreateParameter("@total_trans", System.Data.OleDb.OleDbType.BigInt, game.Total_Trans));
                row = this.ExecuteNonQuery(cmdText, paramList);
            }
            catch (Exception ex)
            {
                throw (new Exception("GameServices.UpdateTotals() - " + ex.Message));
            }
            return row;
        }
        /// <summary>
        /// Recomputes the totals from TransactionTable rows that have this GameId and
        /// TransactionType 'Game', and changes only the Game object in memory. For example, two
        /// matching rows with CashIn 10 and 5 give Total_CashIn 15 and Total_Trans 2.
        /// </summary>
        public void RequeryTotals(Game game)
        {
            OleDbDataReader dr = null;
            string cmdText = @"Select SUM(CashIn) As Total_CashIn, SUM(CashOut) As Total_CashOut, SUM(WinLoss) As Total_WinLoss, COUNT(*) As Total_Trans FROM TransactionTable WHERE GameId = &id And TransactionType = 'Game'";
            cmdText = this.ReplaceParameter(cmdText, "id", game.Id);
            try
            {
                dr = this.ExecuteReader(cmdText);
                // An aggregate query without GROUP BY returns one row even when no transaction
                // matches. In that case the SUM columns are NULL and COUNT is 0.
                if (dr.Read())
                {
                    game.Total_CashIn = this.ReadDoubleByName(dr, "Total_CashIn", 0);
                    game.Total_CashOut = this.ReadDoubleByName(dr, "Total_CashOut", 0);
                    game.Total_WinLoss = this.ReadDoubleByName(dr, "Total_WinLoss", 0);
                    game.Total_Trans = this.ReadInt32ByName(dr, "Total_Trans", 0);
                }
                if (!dr.IsClosed)
                {
                    dr.Close();
                }
            }
            catch (Exception ex)
            {
                throw (new Exception("GameServices.PopulateTotals() - " + ex.Message));
            }
            finally
            {
                if ((dr != null) && (!dr.IsClosed))
                {
                    dr.Close();
                }
            }
        }
        /// <summary>
        /// Writes only ActiveFlag and leaves the totals untouched. Returns 0 when no row has
        /// game.Id.
        /// </summary>
        public int UpdateActiveFlag(Game game)
        {
            int row = 0;
            string cmdText = @"Update GamesTable Set ActiveFlag=@activeFlag WHERE Id=&id";
            cmdText = this.ReplaceParameter(cmdText, "id", game.Id);
            try
            {
                List<OleDbParameter> paramList = new List<OleDbParameter>();
                paramList.Add(this.CreateParameter("@activeFlag", System.Data.OleDb.OleDbType.VarChar, GetBooleanFlag(game.ActiveFlag)));
                row = this.ExecuteNonQuery(cmdText, paramList);
            }
            catch (Exception ex)
            {
                throw (new Exception("GameServices.UpdateActiveFlag() - " + ex.Message));
            }
            return row;
        }
        /// <summary>
        /// Removes only the GamesTable row. This statement leaves TransactionTable rows with that
        /// GameId in place. Returns the number of rows deleted.
        /// </summary>
        public int Delete(Game game)
        {
            int row = 0;
            string cmdText = @"DELETE FROM GamesTable WHERE Id = &id";
            cmdText = this.ReplaceParameter(cmdText, "id", game.Id);
            try
            {
                row = this.ExecuteNonQuery(cmdText);
            }
            catch (Exception ex)
            {
                throw (new Exception("Database.Delete() - " + ex.Message));
            }
            return row;
        }
    }
}
