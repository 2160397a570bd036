// Replaces System.Data.OleDb.OleDbDataReader (declared but not implemented by Mono): reads the rows SQLite returns and
// gives each value in the type asked for, as Jet's typed columns would.
using System.Globalization;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	public sealed class OleDbDataReader : IDisposable
	{
		private readonly SqliteDataReader _reader;
		private readonly OleDbConnection _closeWith;

		internal OleDbDataReader(SqliteDataReader reader, OleDbConnection closeWith)
		{
			_reader = reader;
			_closeWith = closeWith;
		}

		public bool IsClosed
		{
			get { return _reader.IsClosed; }
		}

		public bool Read()
		{
			return _reader.Read();
		}

		public void Close()
		{
			_reader.Close();
			if (_closeWith != null)
			{
				_closeWith.Close();
			}
		}

		public void Dispose()
		{
			Close();
		}

		public int GetOrdinal(string name)
		{
			return _reader.GetOrdinal(name);
		}

		public bool IsDBNull(int i)
		{
			return _reader.IsDBNull(i);
		}

		public string GetString(int i)
		{
			// These getters convert whatever SQLite returns, where the public typed getters do no
			// conversion and throw InvalidCastException on another column type.
			return Convert.ToString(_reader.GetValue(i), CultureInfo.InvariantCulture);
		}

		public int GetInt32(int i)
		{
			return Convert.ToInt32(_reader.GetValue(i), CultureInfo.InvariantCulture);
		}

		public double GetDouble(int i)
		{
			return Convert.ToDouble(_reader.GetValue(i), CultureInfo.InvariantCulture);
		}

		public decimal GetDecimal(int i)
		{
			return Convert.ToDecimal(_reader.GetValue(i), CultureInfo.InvariantCulture);
		}

		public bool GetBoolean(int i)
		{
			return Convert.ToBoolean(_reader.GetValue(i), CultureInfo.InvariantCulture);
		}

		public char GetChar(int i)
		{
			return GetString(i)[0];
		}

		public DateTime GetDateTime(int i)
		{
			object value = _reader.GetValue(i);
			if (value is DateTime)
			{
				return (DateTime)value;
			}
			return DateTime.Parse(Convert.ToString(value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
		}
	}
}
