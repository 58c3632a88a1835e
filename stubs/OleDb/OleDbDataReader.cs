// Stand-in for System.Data.OleDb.OleDbDataReader: reads the SQLite rows of the OleDb stand-in's
// command. GetDataTypeName gives the OLE DB type name of the column's type (DBTYPE_I4, ...), as
// the Jet provider names them.
using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	public sealed class OleDbDataReader : DbDataReader
	{
		private readonly SqliteDataReader m_Reader;

		internal OleDbDataReader(SqliteDataReader reader)
		{
			m_Reader = reader;
		}

		/// <summary>
		/// Every integer width, long and short included, gives DBTYPE_I4, and any type not listed
		/// (a Guid, a float, a string) gives DBTYPE_WVARCHAR, where the real reader names each
		/// provider type apart; a SQLite column read as long thus reports DBTYPE_I4, not DBTYPE_I8.
		/// </summary>
		public override string GetDataTypeName(int ordinal)
		{
			Type type = m_Reader.GetFieldType(ordinal);
			if (type == typeof(long) || type == typeof(int) || type == typeof(short))
				return "DBTYPE_I4";
			if (type == typeof(bool))
				return "DBTYPE_BOOL";
			if (type == typeof(DateTime))
				return "DBTYPE_DATE";
			if (type == typeof(byte[]))
				return "DBTYPE_LONGVARBINARY";
			if (type == typeof(decimal))
				return "DBTYPE_NUMERIC";
			if (type == typeof(double))
				return "DBTYPE_R8";
			return "DBTYPE_WVARCHAR";
		}

		public override int Depth { get { return m_Reader.Depth; } }
		public override int FieldCount { get { return m_Reader.FieldCount; } }
		public override bool HasRows { get { return m_Reader.HasRows; } }
		public override bool IsClosed { get { return m_Reader.IsClosed; } }
		public override int RecordsAffected { get { return m_Reader.RecordsAffected; } }
		public override object this[int ordinal] { get { return m_Reader[ordinal]; } }
		public override object this[string name] { get { return m_Reader[name]; } }

		public override void Close() { m_Reader.Close(); }
		public override bool GetBoolean(int ordinal) { return m_Reader.GetBoolean(ordinal); }
		public override byte GetByte(int ordinal) { return m_Reader.GetByte(ordinal); }
		public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) { return m_Reader.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length); }
		public override char GetChar(int ordinal) { return m_Reader.GetChar(ordinal); }
		public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) { return m_Reader.GetChars(ordinal, dataOffset, buffer, bufferOffset, length); }
		public override DateTime GetDateTime(int ordinal) { return m_Reader.GetDateTime(ordinal); }
		public override decimal GetDecimal(int ordinal) { return m_Reader.GetDecimal(ordinal); }
		public override double GetDouble(int ordinal) { return m_Reader.GetDouble(ordinal); }
		public override IEnumerator GetEnumerator() { return m_Reader.GetEnumerator(); }
		public override Type GetFieldType(int ordinal) { return m_Reader.GetFieldType(ordinal); }
		public override float GetFloat(int ordinal) { return m_Reader.GetFloat(ordinal); }
		public override Guid GetGuid(int ordinal) { return m_Reader.GetGuid(ordinal); }
		public override short GetInt16(int ordinal) { return m_Reader.GetInt16(ordinal); }
		public override int GetInt32(int ordinal) { return m_Reader.GetInt32(ordinal); }
		public override long GetInt64(int ordinal) { return m_Reader.GetInt64(ordinal); }
		public override string GetName(int ordinal) { return m_Reader.GetName(ordinal); }
		public override int GetOrdinal(string name) { return m_Reader.GetOrdinal(name); }
		public override DataTable GetSchemaTable() { return m_Reader.GetSchemaTable(); }
		public override string GetString(int ordinal) { return m_Reader.GetString(ordinal); }
		public override object GetValue(int ordinal) { return m_Reader.GetValue(ordinal); }
		public override int GetValues(object[] values) { return m_Reader.GetValues(values); }
		public override bool IsDBNull(int ordinal) { return m_Reader.IsDBNull(ordinal); }
		public override bool NextResult() { return m_Reader.NextResult(); }
		public override bool Read() { return m_Reader.Read(); }
	}
}
