// Stand-in for System.Data.SqlServerCe.SqlCeParameter and SqlCeParameterCollection (SQL Server Compact is
// not available on Linux): parameters are handed on to SQLite, their values converted to the parameter's type.
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
	public sealed class SqlCeParameter : DbParameter
	{
		private string m_Name = "";
		private object m_Value;
		private DbType m_DbType = DbType.String;
		private bool m_DbTypeSet;

		public SqlCeParameter() { }

		public SqlCeParameter(string parameterName, object value)
		{
			m_Name = parameterName;
			m_Value = value;
		}

		public override DbType DbType
		{
			// Gives String until a type is set, even when the value is an int, where the real
			// parameter infers its type from the value; ToSqlite binds a parameter with no type
			// set without converting its value.
			get { return m_DbType; }
			set { m_DbType = value; m_DbTypeSet = true; }
		}

		public override void ResetDbType()
		{
			m_DbType = DbType.String;
			m_DbTypeSet = false;
		}

		public override ParameterDirection Direction { get; set; } = ParameterDirection.Input;
		public override bool IsNullable { get; set; }
		public override string ParameterName { get { return m_Name; } set { m_Name = value ?? ""; } }
		public override int Size { get; set; }
		public override string SourceColumn { get; set; } = "";
		public override bool SourceColumnNullMapping { get; set; }
		public override DataRowVersion SourceVersion { get; set; } = DataRowVersion.Current;
		public override object Value { get { return m_Value; } set { m_Value = value; } }

		public override string ToString()
		{
			return m_Name;
		}

		// The SQLite parameter, with the value in the type the parameter was given (an imported date
		// arrives as text, an enum as its number).
		internal SqliteParameter ToSqlite()
		{
			object value = m_Value ?? DBNull.Value;
			SqliteParameter p = new SqliteParameter(m_Name, value);
			if (m_DbTypeSet && value != DBNull.Value)
			{
				if (m_DbType == DbType.DateTime && value is string)
					value = DateTime.Parse((string)value, CultureInfo.CurrentCulture);
				else if ((m_DbType == DbType.Int32 || m_DbType == DbType.Boolean) && value is IConvertible)
					value = Convert.ChangeType(value, m_DbType == DbType.Int32 ? typeof(int) : typeof(bool), CultureInfo.InvariantCulture);
				p.DbType = m_DbType;
				p.Value = value;
			}
			return p;
		}
	}

	public sealed class SqlCeParameterCollection : DbParameterCollection
	{
		private readonly List<SqlCeParameter> m_List = new List<SqlCeParameter>();

		public SqlCeParameter Add(SqlCeParameter value)
		{
			m_List.Add(value);
			return value;
		}

		public SqlCeParameter AddWithValue(string parameterName, object value)
		{
			return Add(new SqlCeParameter(parameterName, value));
		}

		public new SqlCeParameter this[int index]
		{
			get { return m_List[index]; }
			set { m_List[index] = value; }
		}

		public override int Add(object value)
		{
			m_List.Add((SqlCeParameter)value);
			return m_List.Count - 1;
		}

		public override void AddRange(Array values)
		{
			foreach (object value in values)
				Add(value);
		}

		public override void Clear() { m_List.Clear(); }
		public override bool Contains(object value) { return m_List.Contains(value as SqlCeParameter); }
		public override bool Contains(string value) { return IndexOf(value) >= 0; }
		public override void CopyTo(Array array, int index) { ((ICollection)m_List).CopyTo(array, index); }
		public override int Count { get { return m_List.Count; } }
		public override IEnumerator GetEnumerator() { return m_List.GetEnumerator(); }
		public override int IndexOf(object value) { return m_List.IndexOf(value as SqlCeParameter); }

		public override int IndexOf(string parameterName)
		{
			return m_List.FindIndex(p => string.Equals(p.ParameterName, parameterName, StringComparison.OrdinalIgnoreCase));
		}

		public override void Insert(int index, object value) { m_List.Insert(index, (SqlCeParameter)value); }
		public override void Remove(object value) { m_List.Remove(value as SqlCeParameter); }
		public override void RemoveAt(int index) { m_List.RemoveAt(index); }
		public override void RemoveAt(string parameterName) { m_List.RemoveAt(IndexOf(parameterName)); }
		public override object SyncRoot { get { return ((ICollection)m_List).SyncRoot; } }

		protected override DbParameter GetParameter(int index) { return m_List[index]; }
		protected override DbParameter GetParameter(string parameterName) { return m_List[IndexOf(parameterName)]; }
		protected override void SetParameter(int index, DbParameter value) { m_List[index] = (SqlCeParameter)value; }
		protected override void SetParameter(string parameterName, DbParameter value) { m_List[IndexOf(parameterName)] = (SqlCeParameter)value; }
	}
}
