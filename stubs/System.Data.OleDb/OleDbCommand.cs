// Replaces System.Data.OleDb.OleDbCommand (declared but not implemented by Mono). It hands the Access SQL of the
// data layer on to SQLite, translating only what that SQL uses:
//  - "{CALL name (?,...)}" runs the Access saved query of that name, whose SQL is kept in the table SavedQueries;
//  - "?" and "@name" placeholders are bound by position, as Jet does;
//  - dates written as text 'MM/dd/yyyy' or 'MM/dd/yyyy HH:mm:ss' become the ISO text the database keeps dates in.
// Brackets around names ([Type]) are understood by SQLite itself.
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	public sealed class OleDbCommand : IDisposable
	{
		internal const string DateFormat = "yyyy-MM-dd HH:mm:ss";

		private static readonly Regex CallEscape = new Regex(@"^\s*\{\s*CALL\s+(\w+)\s*(\(.*\))?\s*\}\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
		private static readonly Regex TextDate = new Regex(@"^(\d{2})/(\d{2})/(\d{4})(?: (\d{2}):(\d{2}):(\d{2}))?$");

		private readonly OleDbConnection _connection;
		private readonly OleDbParameterCollection _parameters = new OleDbParameterCollection();

		/// <summary>
		/// Only OleDbConnection.CreateCommand reaches this constructor here, whereas the public
		/// class also has public constructors and a settable Connection.
		/// </summary>
		internal OleDbCommand(OleDbConnection connection)
		{
			_connection = connection;
			CommandText = string.Empty;
		}

		public string CommandText { get; set; }

		public OleDbParameterCollection Parameters
		{
			get { return _parameters; }
		}

		public OleDbParameter CreateParameter()
		{
			return new OleDbParameter();
		}

		public int ExecuteNonQuery()
		{
			using (SqliteCommand command = Translate())
			{
				return command.ExecuteNonQuery();
			}
		}

		public object ExecuteScalar()
		{
			using (SqliteCommand command = Translate())
			{
				return command.ExecuteScalar();
			}
		}

		public OleDbDataReader ExecuteReader()
		{
			return ExecuteReader(CommandBehavior.Default);
		}

		public OleDbDataReader ExecuteReader(CommandBehavior behavior)
		{
			using (SqliteCommand command = Translate())
			{
				return new OleDbDataReader(command.ExecuteReader(), (behavior & CommandBehavior.CloseConnection) != 0 ? _connection : null);
			}
		}

		/// <summary>
		/// Empty here, unlike the public class, whose Dispose releases its provider resources; each
		/// Execute call here disposes the SQLite command it builds.
		/// </summary>
		public void Dispose()
		{
		}

		private SqliteCommand Translate()
		{
			string sql = CommandText;
			Match call = CallEscape.Match(sql);
			if (call.Success)
			{
				sql = SavedQuery(call.Groups[1].Value);
			}

			// Without an opened connection, Connection is null, so this line (or SavedQuery before
			// it) throws NullReferenceException, where the public class throws
			// InvalidOperationException for a connection that is not open.
			SqliteCommand command = _connection.Connection.CreateCommand();
			StringBuilder text = new StringBuilder(sql.Length);
			int position = 0;
			for (int i = 0; i < sql.Length; i++)
			{
				char c = sql[i];
				if (c == '\'')
				{
					int end = i + 1;
					while (end < sql.Length && !(sql[end] == '\'' && (end + 1 == sql.Length || sql[end + 1] != '\'')))
					{
						end += sql[end] == '\'' ? 2 : 1;
					}
					end = Math.Min(end, sql.Length - 1);
					text.Append(Literal(sql.Substring(i, end - i + 1)));
					i = end;
				}
				else if (c == '?' || (c == '@' && i + 1 < sql.Length && (char.IsLetter(sql[i + 1]) || sql[i + 1] == '_')))
				{
					if (c == '@')
					{
						while (i + 1 < sql.Length && (char.IsLetterOrDigit(sql[i + 1]) || sql[i + 1] == '_'))
						{
							i++;
						}
					}
					if (position >= _parameters.Count)
					{
						throw new InvalidOperationException("No value given for one or more required parameters.");
					}
					string name = "@p" + position.ToString(CultureInfo.InvariantCulture);
					text.Append(name);
					command.Parameters.Add(new SqliteParameter(name, Value(_parameters[position])));
					position++;
				}
				else
				{
					text.Append(c);
				}
			}
			command.CommandText = text.ToString();
			return command;
		}

		private string SavedQuery(string name)
		{
			using (SqliteCommand command = _connection.Connection.CreateCommand())
			{
				command.CommandText = "SELECT QuerySql FROM SavedQueries WHERE QueryName = @name";
				command.Parameters.Add(new SqliteParameter("@name", name));
				object sql = command.ExecuteScalar();
				if (sql == null || sql == DBNull.Value)
				{
					throw new InvalidOperationException("The Microsoft Jet database engine cannot find the input table or query '" + name + "'.");
				}
				return (string)sql;
			}
		}

		// 'MM/dd/yyyy[ HH:mm:ss]' -> 'yyyy-MM-dd HH:mm:ss'; other literals stay as they are
		private static string Literal(string literal)
		{
			Match date = TextDate.Match(literal.Trim('\''));
			if (!date.Success)
			{
				return literal;
			}
			DateTime value = new DateTime(int.Parse(date.Groups[3].Value), int.Parse(date.Groups[1].Value), int.Parse(date.Groups[2].Value));
			if (date.Groups[4].Success)
			{
				value = value.AddHours(int.Parse(date.Groups[4].Value)).AddMinutes(int.Parse(date.Groups[5].Value)).AddSeconds(int.Parse(date.Groups[6].Value));
			}
			return "'" + value.ToString(DateFormat, CultureInfo.InvariantCulture) + "'";
		}

		private static object Value(OleDbParameter parameter)
		{
			object value = parameter.Value;
			if (value == null)
			{
				return DBNull.Value;
			}
			if (value is DateTime)
			{
				DateTime date = (DateTime)value;
				if (parameter.OleDbType == OleDbType.DBDate)
				{
					date = date.Date;
				}
				return date.ToString(DateFormat, CultureInfo.InvariantCulture);
			}
			return value;
		}
	}
}
