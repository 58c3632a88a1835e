// Stand-in for System.Data.SqlServerCe.SqlCeResultSet and SqlCeUpdatableRecord (SQL Server Compact is not
// available on Linux): the rows of the query are read from SQLite when the command runs, so the result
// set can be read and bound to a grid after its connection closes; an updatable one writes its changed
// and inserted rows to the query's table.
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Common;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
	public class SqlCeResultSet : DbDataReader, IListSource
	{
		private readonly SqlCeConnection m_Connection;
		private readonly ResultSetOptions m_Options;
		private readonly string m_Table;
		private readonly string[] m_Names;
		private readonly Type[] m_Types;
		private readonly List<object[]> m_Rows = new List<object[]>();
		private object[] m_Original;
		private int m_Position = -1;
		private bool m_Closed;

		internal SqlCeResultSet(SqlCeCommand command, ResultSetOptions options)
		{
			m_Connection = command.Connection;
			m_Options = options;
			Match from = Regex.Match(command.CommandText, @"\bFROM\s+\[?(\w+)", RegexOptions.IgnoreCase);
			m_Table = from.Success ? from.Groups[1].Value : "Table";
			using (SqliteCommand cmd = command.ToSqlite())
			using (SqliteDataReader reader = cmd.ExecuteReader())
			{
				m_Names = new string[reader.FieldCount];
				m_Types = new Type[reader.FieldCount];
				for (int i = 0; i < m_Names.Length; i++)
				{
					m_Names[i] = reader.GetName(i);
					m_Types[i] = reader.GetFieldType(i);
				}
				while (reader.Read())
				{
					object[] row = new object[m_Names.Length];
					reader.GetValues(row);
					m_Rows.Add(row);
				}
			}
		}

		private object[] Current
		{
			get
			{
				if (m_Position < 0 || m_Position >= m_Rows.Count)
					throw new InvalidOperationException("No data exists for the row/column.");
				return m_Rows[m_Position];
			}
		}

		public override bool Read()
		{
			if (m_Position < m_Rows.Count)
				m_Position++;
			return m_Position < m_Rows.Count;
		}

		public bool ReadFirst()
		{
			m_Position = 0;
			return m_Rows.Count > 0;
		}

		/// <summary>
		/// Close only marks the set closed and reading its rows still works afterwards, unlike SQL
		/// Server Compact, whose result set throws on a read after Close.
		/// </summary>
		public override void Close() { m_Closed = true; }
		public override bool IsClosed { get { return m_Closed; } }
		public override int Depth { get { return 0; } }
		public override bool HasRows { get { return m_Rows.Count > 0; } }
		public override bool NextResult() { return false; }
		public override int FieldCount { get { return m_Names.Length; } }

		// A result set comes of a select, which affects no records: -1, as SQL Server Compact gives.
		public override int RecordsAffected { get { return -1; } }

		public override string GetName(int ordinal) { return m_Names[ordinal]; }
		public override Type GetFieldType(int ordinal) { return m_Types[ordinal]; }
		public override string GetDataTypeName(int ordinal) { return m_Types[ordinal].Name; }

		public override int GetOrdinal(string name)
		{
			int i = Array.FindIndex(m_Names, n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase));
			if (i < 0)
				throw new IndexOutOfRangeException(name);
			return i;
		}

		public override object GetValue(int ordinal) { return Current[ordinal]; }
		public override object this[int ordinal] { get { return GetValue(ordinal); } }
		public override object this[string name] { get { return GetValue(GetOrdinal(name)); } }

		public override int GetValues(object[] values)
		{
			int n = Math.Min(values.Length, FieldCount);
			Array.Copy(Current, values, n);
			return n;
		}

		public override bool IsDBNull(int ordinal) { return Current[ordinal] == DBNull.Value; }

		public override bool GetBoolean(int ordinal) { return Convert.ToBoolean(GetValue(ordinal)); }
		public override byte GetByte(int ordinal) { return Convert.ToByte(GetValue(ordinal)); }
		public override char GetChar(int ordinal) { return Convert.ToChar(GetValue(ordinal)); }
		public override DateTime GetDateTime(int ordinal) { return Convert.ToDateTime(GetValue(ordinal)); }
		public override decimal GetDecimal(int ordinal) { return Convert.ToDecimal(GetValue(ordinal)); }
		public override double GetDouble(int ordinal) { return Convert.ToDouble(GetValue(ordinal)); }
		public override float GetFloat(int ordinal) { return Convert.ToSingle(GetValue(ordinal)); }
		public override Guid GetGuid(int ordinal) { return (Guid)GetValue(ordinal); }
		public override short GetInt16(int ordinal) { return Convert.ToInt16(GetValue(ordinal)); }
		public override int GetInt32(int ordinal) { return Convert.ToInt32(GetValue(ordinal)); }
		public override long GetInt64(int ordinal) { return Convert.ToInt64(GetValue(ordinal)); }
		public override string GetString(int ordinal) { return (string)GetValue(ordinal); }

		public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length)
		{
			byte[] data = (byte[])GetValue(ordinal);
			if (buffer == null)
				return data.Length;
			int n = (int)Math.Max(0, Math.Min(length, data.Length - dataOffset));
			Array.Copy(data, dataOffset, buffer, bufferOffset, n);
			return n;
		}

		public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length)
		{
			string data = GetString(ordinal);
			if (buffer == null)
				return data.Length;
			int n = (int)Math.Max(0, Math.Min(length, data.Length - dataOffset));
			data.CopyTo((int)dataOffset, buffer, bufferOffset, n);
			return n;
		}

		public override IEnumerator GetEnumerator() { return new DbEnumerator(this); }

		// ----- Updating

		private void CheckUpdatable()
		{
			if ((m_Options & ResultSetOptions.Updatable) == 0)
				throw new InvalidOperationException("The result set is not updatable.");
		}

		public void SetValue(int ordinal, object value)
		{
			CheckUpdatable();
			object[] row = Current;
			if (m_Original == null)
				m_Original = (object[])row.Clone();
			row[ordinal] = value ?? DBNull.Value;
		}

		// Writes the changes of the current row to the first table row that held its earlier values.
		public void Update()
		{
			CheckUpdatable();
			if (m_Original == null)
				return;
			object[] row = Current;
			StringBuilder set = new StringBuilder();
			StringBuilder where = new StringBuilder();
			List<SqliteParameter> pars = new List<SqliteParameter>();
			for (int i = 0; i < FieldCount; i++)
			{
				if (!Equals(row[i], m_Original[i]))
				{
					set.Append(set.Length > 0 ? ", " : "").Append("[").Append(m_Names[i]).Append("] = @v").Append(i);
					pars.Add(new SqliteParameter("@v" + i, ColumnValue(i, row[i])));
				}
				where.Append(i > 0 ? " AND " : "").Append("[").Append(m_Names[i]).Append("] IS @o").Append(i);
				pars.Add(new SqliteParameter("@o" + i, m_Original[i]));
			}
			m_Original = null;
			if (set.Length > 0)
				Execute("UPDATE [" + m_Table + "] SET " + set + " WHERE rowid = (SELECT rowid FROM [" + m_Table + "] WHERE " + where + " LIMIT 1)", pars);
		}

		public SqlCeUpdatableRecord CreateRecord()
		{
			CheckUpdatable();
			return new SqlCeUpdatableRecord(m_Names);
		}

		// Inserts the fields set in the record; the others take the table's defaults.
		public void Insert(SqlCeUpdatableRecord record)
		{
			CheckUpdatable();
			StringBuilder cols = new StringBuilder();
			StringBuilder vals = new StringBuilder();
			List<SqliteParameter> pars = new List<SqliteParameter>();
			for (int i = 0; i < FieldCount; i++)
			{
				if (!record.IsSet(i))
					continue;
				cols.Append(cols.Length > 0 ? ", " : "").Append("[").Append(m_Names[i]).Append("]");
				vals.Append(vals.Length > 0 ? ", " : "").Append("@v").Append(i);
				pars.Add(new SqliteParameter("@v" + i, ColumnValue(i, record.GetValue(i))));
			}
			Execute("INSERT INTO [" + m_Table + "] (" + cols + ") VALUES (" + vals + ")", pars);
		}

		// A value in the column's type (an enum as its number).
		private object ColumnValue(int ordinal, object value)
		{
			if (value == null || value == DBNull.Value)
				return DBNull.Value;
			if (value.GetType() != m_Types[ordinal] && value is IConvertible && m_Types[ordinal] != typeof(object))
				return Convert.ChangeType(value, m_Types[ordinal], CultureInfo.InvariantCulture);
			return value;
		}

		private void Execute(string sql, List<SqliteParameter> pars)
		{
			try
			{
				using (SqliteCommand cmd = new SqliteCommand(sql, m_Connection.Sqlite))
				{
					foreach (SqliteParameter p in pars)
						cmd.Parameters.Add(p);
					cmd.ExecuteNonQuery();
				}
			}
			catch (SqliteException ex)
			{
				throw SqlCeException.From(ex);
			}
		}

		// ----- Binding to a grid: a table named after the query's table, holding the rows.

		bool IListSource.ContainsListCollection { get { return false; } }

		IList IListSource.GetList()
		{
			DataTable table = new DataTable(m_Table);
			for (int i = 0; i < FieldCount; i++)
				table.Columns.Add(m_Names[i], m_Types[i]);
			foreach (object[] row in m_Rows)
				table.Rows.Add(row);
			table.AcceptChanges();
			// The grid gets a view of a copied table, so edits made in the grid stay in that copy
			// and never reach the database. SQL Server Compact's own view of an updatable result
			// set writes such edits back.
			return table.DefaultView;
		}
	}

	public sealed class SqlCeUpdatableRecord
	{
		private readonly string[] m_Names;
		private readonly object[] m_Values;
		private readonly bool[] m_Set;

		internal SqlCeUpdatableRecord(string[] names)
		{
			m_Names = names;
			m_Values = new object[names.Length];
			m_Set = new bool[names.Length];
			for (int i = 0; i < names.Length; i++)
				m_Values[i] = DBNull.Value;
		}

		internal bool IsSet(int ordinal) { return m_Set[ordinal]; }

		private int GetOrdinal(string name)
		{
			int i = Array.FindIndex(m_Names, n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase));
			if (i < 0)
				throw new IndexOutOfRangeException(name);
			return i;
		}

		internal object GetValue(int ordinal) { return m_Values[ordinal]; }

		public void SetValue(int ordinal, object value)
		{
			m_Values[ordinal] = value ?? DBNull.Value;
			m_Set[ordinal] = true;
		}

		public object this[string name]
		{
			get { return GetValue(GetOrdinal(name)); }
			set { SetValue(GetOrdinal(name), value); }
		}
	}
}
