// Replaces System.Data.OleDb.OleDbParameter, OleDbParameterCollection and OleDbType (declared but not implemented by Mono):
// the members the data layer calls. As with Jet, parameters are bound by their position, not by their name.
using System.Collections.Generic;

namespace System.Data.OleDb
{
	public enum OleDbType
	{
		BigInt = 20,
		Date = 7,
		DBDate = 133,
		Double = 5,
		LongVarChar = 201,
		VarChar = 200
	}

	public sealed class OleDbParameter
	{
		public OleDbParameter()
		{
			Direction = ParameterDirection.Input;
		}

		public string ParameterName { get; set; }
		public ParameterDirection Direction { get; set; }
		public bool SourceColumnNullMapping { get; set; }
		public object Value { get; set; }
		public OleDbType OleDbType { get; set; }
	}

	public sealed class OleDbParameterCollection
	{
		private readonly List<OleDbParameter> _items = new List<OleDbParameter>();

		public int Count
		{
			get { return _items.Count; }
		}

		public OleDbParameter this[int index]
		{
			get { return _items[index]; }
		}

		public OleDbParameter Add(OleDbParameter parameter)
		{
			_items.Add(parameter);
			return parameter;
		}

		public void Clear()
		{
			_items.Clear();
		}
	}
}
