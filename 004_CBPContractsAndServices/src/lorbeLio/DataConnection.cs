/*
 * Provides a base class for data-access services that run SQL against an OLE DB database. Each
 * Execute method opens its own connection through GetConnection, attaches any caller-built
 * parameters, runs the statement and closes the connection through CloseConnection. ExecuteReader
 * is the exception: it hands the open reader to the caller, and closing that reader also closes
 * the connection. The Read*ByName helpers turn database nulls into caller-supplied defaults. The
 * quoting and ReplaceParameter helpers build SQL text directly for queries that splice values into
 * the string instead of using OleDbParameter objects.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.OleDb;
using ralbeMex;
using mitaVio;


namespace lorbeLio
{
  /// <summary>
  /// Holds no fields, so each call creates and releases its own connection and nothing is shared
  /// between calls or between derived instances.
  /// </summary>
  public class DataConnection
  {
    public DataConnection() { }
    #region Commands

    /// <summary>
    /// Truncates to at most maxLength characters, so "abcdef" with a maxLength of 4 gives "abcd".
    /// Shorter strings come back unchanged.
    /// </summary>
    protected string CheckLength(string sql, int maxLength)
    {
      if (sql.Length > maxLength) { return sql.Substring(0, maxLength); }
      else { return sql; }
    }
    
    /// <summary>
    /// Returns a connection that is already open. Any failure to create or open it is rethrown as a
    /// plain Exception whose message holds the configured connection string and the inner message.
    /// </summary>
    protected OleDbConnection GetConnection()
		{

			OleDbConnection conn = null;
			try
			{
				conn = new OleDbConnection();
				conn.ConnectionString = AppSettings.DatabaseConnectionString;
				conn.Open();
			}
			catch (Exception ex)
			{
			  throw new Exception("Database Login Settings are wrong: " + AppSettings.DatabaseConnectionString + " Error:" + ex.Message.ToString());
			}
			return conn;
		}

    /// <summary>
    /// Accepts null. It closes and disposes only a connection whose state is not Closed, so calling
    /// it a second time, as the catch and finally blocks below do, does nothing.
    /// </summary>
    protected void CloseConnection(ref OleDbConnection dbConn)
		{
			if (dbConn != null)
			{
				if (dbConn.State != System.Data.ConnectionState.Closed)
				{
					dbConn.Close();
					dbConn.Dispose();
				}
			}
		}

    /// <summary>
    /// The command is used only as a factory. The returned parameter is not added to the command's
    /// Parameters collection, so the caller must still add it.
    /// </summary>
    protected OleDbParameter CreateParameter(OleDbCommand command,string parameterName, OleDbType parameterType, object parameterValue)
    {
      OleDbParameter parameter = null;
      parameter = command.CreateParameter();
      
      parameter.ParameterName = parameterName;
      parameter.Direction = System.Data.ParameterDirection.Input;
      parameter.SourceColumnNullMapping = true;
      parameter.Value = parameterValue;
      // OleDbType is set after Value, so this explicit type replaces any type the provider
      // inferred from the value.
      parameter.OleDbType = parameterType;
      
      return parameter;

    }
    /// <summary>
    /// Builds the same input parameter as the overload above, but without needing a command. The
    /// Execute methods take lists of these.
    /// </summary>
    protected OleDbParameter CreateParameter(string parameterName, OleDbType parameterType, object parameterValue)
    {
      OleDbParameter parameter = new OleDbParameter();
      parameter.ParameterName = parameterName;
      parameter.Direction = System.Data.ParameterDirection.Input;
      parameter.SourceColumnNullMapping = true;
      parameter.Value = parameterValue;
      parameter.OleDbType = parameterType;

      return parameter;
    }
    
    /// <summary>
    /// GetOrdinal throws when the column is not in the result set. The typed getter throws when the
    /// column's provider type does not match, so each ReadXByName must match the column's actual
    /// type. Only DBNull falls back to defaultValue.
    /// </summary>
    protected string ReadStringByName(OleDbDataReader reader, string columnName, string defaultValue)
		{
			int columnIndex = reader.GetOrdinal(columnName);			
			if (!reader.IsDBNull(columnIndex)) { return reader.GetString(columnIndex); }
			return defaultValue;
		}

    protected int ReadInt32ByName(OleDbDataReader reader, string columnName, int defaultValue)
    {
      int columnIndex = reader.GetOrdinal(columnName);
      if (!reader.IsDBNull(columnIndex)) { return reader.GetInt32(columnIndex); }
      return defaultValue;
    }

    protected double ReadDoubleByName(OleDbDataReader reader, string columnName, double defaultValue)
    {
      int columnIndex = reader.GetOrdinal(columnName);
      if (!reader.IsDBNull(columnIndex)) { return reader.GetDouble(columnIndex); }
      return defaultValue;
    }
    protected decimal ReadDecimalByName(OleDbDataReader reader, string columnName, decimal defaultValue)
    {
      int columnIndex = reader.GetOrdinal(columnName);
      if (!reader.IsDBNull(columnIndex)) { return reader.GetDecimal(columnIndex); }
      return defaultValue;
    }

    protected bool ReadBoolByName(OleDbDataReader reader, string columnName, bool defaultValue)
    {
      int columnIndex = reader.GetOrdinal(columnName);
      if (!reader.IsDBNull(columnIndex)) { return reader.GetBoolean(columnIndex); }
      return defaultValue;
      
    }
    
    protected DateTime ReadDateTimeByName(OleDbDataReader reader, string columnName, DateTime defaultValue)
		{
			int columnIndex = reader.GetOrdinal(columnName);
			if (!reader.IsDBNull(columnIndex)) { return reader.GetDateTime(columnIndex); }
			return defaultValue;
		}

    /// <summary>
    /// The defaults used by these short overloads are string.Empty, 0, 0 and DateTime.MinValue.
    /// MinValue is the value that FormatDateForWhere and ReplaceParameter turn back into SQL null.
    /// </summary>
    protected string ReadStringByName(OleDbDataReader reader, string columnName)
    {
      return ReadStringByName(reader, columnName, string.Empty);
    }

    protected int ReadInt32ByName(OleDbDataReader reader, string columnName)
    {
      return ReadInt32ByName(reader, columnName, 0);
    }

    protected double ReadDoubleByName(OleDbDataReader reader, string columnName)
    {
      return ReadDoubleByName(reader, columnName, 0);
    }

    protected DateTime ReadDateTimeByName(OleDbDataReader reader, string columnName)
    {
      return ReadDateTimeByName(reader, columnName, DateTime.MinValue);
    }

    protected char ReadCharByName(OleDbDataReader reader, string columnName, char defaultValue)
    {
      int columnIndex = reader.GetOrdinal(columnName);
      if (!reader.IsDBNull(columnIndex)) { return reader.GetChar(columnIndex); }
      return defaultValue;
    }
    /// <summary>
    /// On success, ownership of the open connection passes to the returned reader, and the caller
    /// must close the reader to release it. Parameters are added in list order, and OLE DB binds
    /// them by position, not by name.
    /// </summary>
    protected OleDbDataReader ExecuteReader(string sql, List<OleDbParameter> paramList)
    {
      OleDbCommand dbCommand = null;
      OleDbConnection conn = null;
      OleDbDataReader reader = null;
      OleDbDataReader returnValue = null;

      try
      {
				conn = GetConnection();
				dbCommand = conn.CreateCommand();
        dbCommand.CommandText = sql;

        foreach (OleDbParameter p in paramList)
        {
          dbCommand.Parameters.Add(p);
        }

        // With CommandBehavior.CloseConnection, closing the reader also closes the connection. The
        // connection is not closed here because the reader still needs it.
        reader = dbCommand.ExecuteReader(System.Data.CommandBehavior.CloseConnection);
        
        // Detaches the OleDbParameter objects from this command. A parameter can belong to only
        // one parameter collection at a time, so this lets the caller reuse them.
        dbCommand.Parameters.Clear();
        returnValue = reader;

      }
      catch (Exception ex)
      {

        // Only the failure path closes the connection here. On success the reader owns it.
        this.CloseConnection(ref conn);

        throw new Exception("Error executing sql:" + ex.Message.ToString());
      }
      return returnValue;

    }

		protected OleDbDataReader ExecuteReader(string sql)
        {
			OleDbCommand dbCommand = null;
			OleDbConnection conn = null;
			OleDbDataReader reader = null;
			try
			{
				
				conn = GetConnection();
				dbCommand = conn.CreateCommand();
				dbCommand.CommandText = sql;
				
				reader = dbCommand.ExecuteReader(System.Data.CommandBehavior.CloseConnection);
                dbCommand.Parameters.Clear();
                return reader;
			}
			catch (Exception ex)
			{

				this.CloseConnection(ref conn);

				throw new Exception("Error executing sql:" + ex.Message.ToString());
			}
        }

    /// <summary>
    /// Returns the provider's count of affected rows. The finally block closes the connection on
    /// both paths, after the catch has already tried to close it.
    /// </summary>
    protected int ExecuteNonQuery(string sql, List<OleDbParameter> paramList)
    {
      OleDbCommand dbCommand = null;
      OleDbConnection conn = null;
      int rows = 0;
      try
      {
				conn = GetConnection();
				dbCommand = conn.CreateCommand();
				dbCommand.CommandText = sql;
        
        foreach(OleDbParameter p in paramList)  
        {
          dbCommand.Parameters.Add(p);
        }
        rows = dbCommand.ExecuteNonQuery();
        
      }
      catch (Exception ex)
      {

        this.CloseConnection(ref conn);

        throw new Exception("Error executing sql:" + ex.Message.ToString());
      }
      finally { this.CloseConnection(ref conn); }
      return rows;
    }

    /// <summary>
    /// Same as the overload above. When debugFlag is true it first appends the SQL text and each
    /// parameter's name, value and type to the debug file.
    /// </summary>
    protected int ExecuteNonQuery(string sql, List<OleDbParameter> paramList, bool debugFlag)
    {
      OleDbCommand dbCommand = null;
      OleDbConnection conn = null;
      int rows = 0;

      try
      {
        conn = GetConnection();
        dbCommand = conn.CreateCommand();
        dbCommand.CommandText = sql;

        if (debugFlag == true)
        {
          FileFunctions.WriteText(AppSettings.Application_DebugFileName, "Add Parameters ");
          FileFunctions.WriteText(AppSettings.Application_DebugFileName, "Sql: " + sql);
          foreach (OleDbParameter p in paramList)
          {
            // A parameter whose Value is null makes ToString throw here. That surfaces as the
            // wrapped "Error executing sql" exception, and the statement is never run.
            FileFunctions.WriteText(AppSettings.Application_DebugFileName, "   " + p.ParameterName + " - " + p.Value.ToString() + " - " + p.OleDbType);
          }
        }

        foreach (OleDbParameter p in paramList)
        {
          dbCommand.Parameters.Add(p);
        }
        rows = dbCommand.ExecuteNonQuery();

      }
      catch (Exception ex)
      {

        this.CloseConnection(ref conn);

        throw new Exception("Error executing sql:" + ex.Message.ToString());
      }
      finally { this.CloseConnection(ref conn); }
      return rows;
    }

    protected int ExecuteNonQuery(string sql)
    {

      OleDbCommand dbCommand = null;
      OleDbConnection conn = null;
      int rows = 0;
      try
      {
        conn = GetConnection();
        dbCommand = conn.CreateCommand();
        dbCommand.CommandText = sql;

        rows = dbCommand.ExecuteNonQuery();

      }
      catch (Exception ex)
      {

        this.CloseConnection(ref conn);

        throw new Exception("Error executing sql:" + ex.Message.ToString());
      }
      finally { this.CloseConnection(ref conn); }
      return rows;
    }

    /// <summary>
    /// Reads the first column of the first row as an int. Convert.ToInt32 gives 0 when the command
    /// returns no rows (null) and throws when the value is DBNull. A count query, for example,
    /// returning 3 gives 3.
    /// </summary>
    protected int ExecuteScalar(string sql, List<OleDbParameter> paramList)
    {
      OleDbCommand dbCommand = null;
      OleDbConnection conn = null;
      int count = 0;

      try
      {
        conn = GetConnection();
        dbCommand = conn.CreateCommand();
        dbCommand.CommandText = sql;

        foreach (OleDbParameter p in paramList)
        {
          dbCommand.Parameters.Add(p);
        }

        count = Convert.ToInt32(dbCommand.ExecuteScalar());

      }
      catch (Exception ex)
      {

        this.CloseConnection(ref conn);

        throw new Exception("Error executing sql:" + ex.Message.ToString());
      }
      finally { this.CloseConnection(ref conn); }
      return count;

    }

    protected int ExecuteScalar(string sql)
    {
      OleDbCommand dbCommand = null;
      OleDbConnection conn = null;
      int count = 0;

      try
      {
        conn = GetConnection();
        dbCommand = conn.CreateCommand();
        dbCommand.CommandText = sql;
        count = Convert.ToInt32(dbCommand.ExecuteScalar());

      }
      catch (Exception ex)
      {

        this.CloseConnection(ref conn);

        throw new Exception("Error executing sql:" + ex.Message.ToString());
      }
      finally { this.CloseConnection(ref conn); }
      return count;

    }
  
    #endregion

    #region SQL See
    /// <summary>
    /// Doubles embedded single quotes, so O'Brien becomes 'O''Brien'.
    /// </summary>
    protected string Quote(string text)
    {
      return "'" + text.Replace("'", "''") + "'";
    }
    /// <summary>
    /// Adds a trailing % inside the quotes for a starts-with match, so "Ab" becomes 'Ab%'. Any % or
    /// _ already in the text is left in place, so it still acts as a wildcard.
    /// </summary>
    protected string QuoteLike(string text)
    {
      return "'" + text.Replace("'", "''") + "%'";
    }
    /// <summary>
    /// An empty string becomes the unquoted word null. A null argument throws, because Length is
    /// read first.
    /// </summary>
    protected string QuoteNull(string text)
    {
      if (text.Length == 0) { return "null"; }
      return Quote(text);
    }

    /// <summary>
    /// DateTime.MinValue means "no date" and becomes unquoted null. Any other value keeps only its
    /// date part, formatted as month/day/year with the invariant culture.
    /// </summary>
    protected string FormatDateForWhere(DateTime datetime)
    {
      if (datetime == DateTime.MinValue) { return "null"; }
      return "'" + datetime.ToString("MM/dd/yyyy", System.Globalization.CultureInfo.InvariantCulture) + "'";
    }

    /// <summary>
    /// Same as FormatDateForWhere, but keeps the time to the second in 24-hour form.
    /// </summary>
    protected string FormatDateTimeForWhere(DateTime datetime)
    {
      if (datetime == DateTime.MinValue) { return "null"; }
      return "'" + datetime.ToString("MM/dd/yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture) + "'";
    }
    #endregion

    ///Different attempts to get around parameters for sql execution

    #region ParameterStatement

    protected string ReplaceParameter(string query, string parameter, DateTime value)
    {
      // Replaces every occurrence of the token made of a single quote, an ampersand and the
      // parameter name. The query text must contain exactly that token. MinValue becomes Null; any
      // other value becomes a quoted month/day/year 24-hour timestamp.
      string text = string.Empty;
      string find = "'&" + parameter;

      if (value == DateTime.MinValue) { text = query.Replace(find, "Null"); }
      else { text = query.Replace(find, "'" + value.ToString("MM/dd/yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture) + "'"); }

      return text;
    }
    protected string ReplaceParameter(string query, string parameter,  string value)
    {
      // Same token as the DateTime overload. An empty value becomes Null. Otherwise quotes are
      // doubled and the value is wrapped in quotes, so the token for expenseActiveFlag with "Y"
      // becomes 'Y'.
      string text = string.Empty;
      string find = "'&" + parameter;

      if (value.Length == 0) { text = query.Replace(find, "Null"); }
      else { text = query.Replace(find, "'" + value.Replace("'", "''") + "'"); }

      return text;
    }
    protected string ReplaceParameter(string query, string parameter, int value)
    {
      // Unlike the other overloads, this one searches for an ampersand and the name with no
      // leading quote, and inserts the number unquoted. For example, &campaignId with 7 becomes 7.
      // A longer name that starts with the same text would also be matched.
      string text = query.Replace("&" + parameter, value.ToString());
      return text;
    }

    #endregion

    ///Methods to ease back and forth between objects and database fields
    #region Formatting Functions

    protected string GetBooleanFlag(bool value)
    {
      // Stores booleans as the single-character flags "Y" and "N".
      if (value == true) { return "Y"; }
      return "N";

    }
    protected bool GetBooleanFlag(string value)
    {
      // Only "y" or "Y" gives true. An empty string or any other text gives false, and null
      // throws.
      if (value.ToUpper() == "Y") { return true; }
      return false;

    }


    #endregion
  }
}
