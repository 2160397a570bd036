// Replaces System.Data.OleDb.OleDbConnection (Mono declares it but does not implement it, and the Jet engine is not here).
// The Access database is a SQLite file, reached through Mono.Data.Sqlite. A database file that does not exist yet is
// created from the schema script beside the program: the database's file name with the extension .sql.
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	public sealed class OleDbConnection : IDisposable
	{
		static OleDbConnection()
		{
			SqliteFunction.RegisterFunction(typeof(DateValue));
		}

		private string _connectionString = string.Empty;
		private SqliteConnection _connection;

		public OleDbConnection()
		{
		}

		public string ConnectionString
		{
			get { return _connectionString; }
			set { _connectionString = value; }
		}

		public ConnectionState State
		{
			get { return _connection == null ? ConnectionState.Closed : _connection.State; }
		}

		internal SqliteConnection Connection
		{
			get { return _connection; }
		}

		public void Open()
		{
			string fileName = DataSource(_connectionString);
			if (!File.Exists(fileName))
			{
				CreateDatabase(fileName);
			}
			// Calling Open a second time replaces the open SQLite connection without closing it,
			// where the public class throws InvalidOperationException.
			_connection = new SqliteConnection("Data Source=" + fileName + ";Version=3;DateTimeFormat=ISO8601");
			_connection.Open();
		}

		public void Close()
		{
			if (_connection != null)
			{
				_connection.Close();
			}
		}

		public void Dispose()
		{
			if (_connection != null)
			{
				_connection.Dispose();
				_connection = null;
			}
		}

		public OleDbCommand CreateCommand()
		{
			return new OleDbCommand(this);
		}

		// "Provider=...;Data Source=<file>" -> <file>
		private static string DataSource(string connectionString)
		{
			// Only Data Source is read here, and Provider and the other keywords are ignored,
			// whereas the public class needs a Provider.
			foreach (string part in connectionString.Split(';'))
			{
				int equals = part.IndexOf('=');
				if (equals > 0 && part.Substring(0, equals).Trim().Equals("Data Source", StringComparison.OrdinalIgnoreCase))
				{
					return part.Substring(equals + 1).Trim();
				}
			}
			throw new InvalidOperationException("The connection string names no Data Source: " + connectionString);
		}

		private static void CreateDatabase(string fileName)
		{
			string script = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Path.GetFileNameWithoutExtension(fileName) + ".sql");
			if (!File.Exists(script))
			{
				throw new FileNotFoundException("Could not find file '" + fileName + "' nor the script to create it, '" + script + "'.");
			}

			try
			{
				using (SqliteConnection connection = new SqliteConnection("Data Source=" + fileName + ";Version=3"))
				{
					connection.Open();
					using (SqliteCommand command = connection.CreateCommand())
					{
						command.CommandText = "PRAGMA journal_mode=WAL";
						command.ExecuteNonQuery();
						using (SqliteTransaction transaction = connection.BeginTransaction())
						{
							command.Transaction = transaction;
							command.CommandText = File.ReadAllText(script);
							command.ExecuteNonQuery();
							transaction.Commit();
						}
					}
				}
			}
			catch
			{
				SqliteConnection.ClearAllPools();
				File.Delete(fileName);
				throw;
			}
		}
	}

	// Jet's DateValue(date): the date without its time
	[SqliteFunction(Name = "DateValue", Arguments = 1, FuncType = FunctionType.Scalar)]
	internal sealed class DateValue : SqliteFunction
	{
		public override object Invoke(object[] args)
		{
			if (args[0] == null || args[0] == DBNull.Value)
			{
				return DBNull.Value;
			}
			return Convert.ToString(args[0], System.Globalization.CultureInfo.InvariantCulture).Substring(0, 10) + " 00:00:00";
		}
	}
}
