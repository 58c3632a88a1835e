// Stand-in for System.Data.OleDb.OleDbParameter and OleDbParameterCollection, for the OleDb
// stand-in on SQLite. Parameters bind by position to the '?' marks, as in OLE DB; the value is
// taken as the parameter's OleDbType before it is bound (a date given as text binds as a date).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace System.Data.OleDb
{
	public sealed class OleDbParameter : DbParameter
	{
		private string m_Name = "";
		private OleDbType m_Type = OleDbType.VarWChar;
		private ParameterDirection m_Direction = ParameterDirection.Input;
		private bool m_IsNullable;
		private int m_Size;
		private string m_SourceColumn = "";
		private bool m_SourceColumnNullMapping;
		private DataRowVersion m_SourceVersion = DataRowVersion.Current;
		private object m_Value;

		public OleDbParameter()
		{
		}

		/// <summary>The type follows the value's.</summary>
		public OleDbParameter(string name, object value)
		{
			m_Name = name;
			m_Value = value;
			// Only these six value types set the type; a long, a float, a Guid or any other value
			// keeps VarWChar, where the real parameter infers BigInt, Single, Guid and so on. So
			// new OleDbParameter("@n", 5L) is later bound by BoundValue as the text "5".
			if (value is int)
				m_Type = OleDbType.Integer;
			else if (value is bool)
				m_Type = OleDbType.Boolean;
			else if (value is DateTime)
				m_Type = OleDbType.Date;
			else if (value is decimal)
				m_Type = OleDbType.Decimal;
			else if (value is double)
				m_Type = OleDbType.Double;
			else if (value is byte[])
				m_Type = OleDbType.VarBinary;
		}

		public OleDbParameter(string name, OleDbType dataType, int size, string srcColumn)
		{
			m_Name = name;
			m_Type = dataType;
			m_Size = size;
			m_SourceColumn = srcColumn;
		}

		/// <summary>
		/// Precision and scale are taken but never stored, unlike in the real parameter.
		/// </summary>
		public OleDbParameter(string parameterName, OleDbType dbType, int size, ParameterDirection direction, bool isNullable,
			byte precision, byte scale, string srcColumn, DataRowVersion srcVersion, object value)
			: this(parameterName, dbType, size, srcColumn)
		{
			m_Direction = direction;
			m_IsNullable = isNullable;
			m_SourceVersion = srcVersion;
			m_Value = value;
		}

		public OleDbType OleDbType { get { return m_Type; } set { m_Type = value; } }

		public override DbType DbType
		{
			get
			{
				switch (m_Type)
				{
					case OleDbType.Integer: return DbType.Int32;
					case OleDbType.Double: return DbType.Double;
					case OleDbType.Boolean: return DbType.Boolean;
					case OleDbType.Decimal:
					case OleDbType.Numeric: return DbType.Decimal;
					case OleDbType.Date:
					case OleDbType.DBDate: return DbType.DateTime;
					case OleDbType.VarBinary:
					case OleDbType.LongVarBinary: return DbType.Binary;
					default: return DbType.String;
				}
			}
			// Throws here, where the real parameter maps the given DbType onto an OleDbType.
			set { throw new NotSupportedException(); }
		}

		public override ParameterDirection Direction { get { return m_Direction; } set { m_Direction = value; } }
		public override bool IsNullable { get { return m_IsNullable; } set { m_IsNullable = value; } }
		public override string ParameterName { get { return m_Name; } set { m_Name = value; } }
		public override int Size { get { return m_Size; } set { m_Size = value; } }
		public override string SourceColumn { get { return m_SourceColumn; } set { m_SourceColumn = value; } }
		public override bool SourceColumnNullMapping { get { return m_SourceColumnNullMapping; } set { m_SourceColumnNullMapping = value; } }
		public override DataRowVersion SourceVersion { get { return m_SourceVersion; } set { m_SourceVersion = value; } }
		public override object Value { get { return m_Value; } set { m_Value = value; } }

		public override void ResetDbType()
		{
			m_Type = OleDbType.VarWChar;
		}

		public override string ToString()
		{
			return m_Name;
		}

		/// <summary>The value as the OleDbType takes it, null for none.</summary>
		internal object BoundValue()
		{
			if (m_Value == null || m_Value is DBNull)
				return null;
			switch (DbType)
			{
				case DbType.Int32: return Convert.ToInt32(m_Value);
				case DbType.Double: return Convert.ToDouble(m_Value);
				case DbType.Boolean: return Convert.ToBoolean(m_Value);
				case DbType.Decimal: return Convert.ToDecimal(m_Value);
				case DbType.DateTime: return Convert.ToDateTime(m_Value);
				case DbType.String: return Convert.ToString(m_Value);
				default: return m_Value;
			}
		}
	}

	public sealed class OleDbParameterCollection : DbParameterCollection
	{
		private readonly List<OleDbParameter> m_List = new List<OleDbParameter>();

		public new OleDbParameter this[int index]
		{
			get { return m_List[index]; }
			set { m_List[index] = value; }
		}

		public new OleDbParameter this[string parameterName]
		{
			get { return m_List[IndexOf(parameterName)]; }
			set { m_List[IndexOf(parameterName)] = value; }
		}

		public OleDbParameter Add(OleDbParameter value)
		{
			// Adds without the real collection's checks, which reject a null parameter and one
			// already held by a collection.
			m_List.Add(value);
			return value;
		}

		public void AddRange(OleDbParameter[] values)
		{
			m_List.AddRange(values);
		}

		public override int Add(object value)
		{
			m_List.Add((OleDbParameter)value);
			return m_List.Count - 1;
		}

		public override void AddRange(Array values)
		{
			foreach (object value in values)
				Add(value);
		}

		public override int Count { get { return m_List.Count; } }
		public override object SyncRoot { get { return ((ICollection)m_List).SyncRoot; } }

		public override void Clear() { m_List.Clear(); }
		public override bool Contains(object value) { return m_List.Contains((OleDbParameter)value); }
		public override bool Contains(string value) { return IndexOf(value) >= 0; }
		public override void CopyTo(Array array, int index) { ((ICollection)m_List).CopyTo(array, index); }
		public override IEnumerator GetEnumerator() { return m_List.GetEnumerator(); }
		public override int IndexOf(object value) { return m_List.IndexOf((OleDbParameter)value); }

		public override int IndexOf(string parameterName)
		{
			return m_List.FindIndex(delegate(OleDbParameter p) { return string.Compare(p.ParameterName, parameterName, true) == 0; });
		}

		public override void Insert(int index, object value) { m_List.Insert(index, (OleDbParameter)value); }
		public override void Remove(object value) { m_List.Remove((OleDbParameter)value); }
		public override void RemoveAt(int index) { m_List.RemoveAt(index); }
		public override void RemoveAt(string parameterName) { m_List.RemoveAt(IndexOf(parameterName)); }

		protected override DbParameter GetParameter(int index) { return m_List[index]; }
		protected override DbParameter GetParameter(string parameterName) { return this[parameterName]; }
		protected override void SetParameter(int index, DbParameter value) { m_List[index] = (OleDbParameter)value; }
		protected override void SetParameter(string parameterName, DbParameter value) { this[parameterName] = (OleDbParameter)value; }
	}
}
