// Stand-in for System.Data.SqlServerCe.SqlCeDataAdapter, SqlCeCommandBuilder and the row-update events
// (SQL Server Compact is not available on Linux): System.Data's DbDataAdapter and DbCommandBuilder do the
// filling and the update commands over SqlCeCommand, which runs them on SQLite.
using System.Data.Common;

namespace System.Data.SqlServerCe
{
	public delegate void SqlCeRowUpdatingEventHandler(object sender, SqlCeRowUpdatingEventArgs e);
	public delegate void SqlCeRowUpdatedEventHandler(object sender, SqlCeRowUpdatedEventArgs e);

	public sealed class SqlCeRowUpdatingEventArgs : RowUpdatingEventArgs
	{
		public SqlCeRowUpdatingEventArgs(DataRow dataRow, IDbCommand command, StatementType statementType, DataTableMapping tableMapping)
			: base(dataRow, command, statementType, tableMapping) { }
	}

	public sealed class SqlCeRowUpdatedEventArgs : RowUpdatedEventArgs
	{
		public SqlCeRowUpdatedEventArgs(DataRow dataRow, IDbCommand command, StatementType statementType, DataTableMapping tableMapping)
			: base(dataRow, command, statementType, tableMapping) { }
	}

	public sealed class SqlCeDataAdapter : DbDataAdapter, IDbDataAdapter
	{
		// DbDataAdapter reaches its commands through IDbDataAdapter, which these fields answer.
		private SqlCeCommand m_Select, m_Insert, m_Update, m_Delete;

		public event SqlCeRowUpdatingEventHandler RowUpdating;
		public event SqlCeRowUpdatedEventHandler RowUpdated;

		public SqlCeDataAdapter(string selectCommandText, SqlCeConnection selectConnection)
		{
			SelectCommand = new SqlCeCommand(selectCommandText, selectConnection);
		}

		public SqlCeDataAdapter(SqlCeCommand selectCommand)
		{
			SelectCommand = selectCommand;
		}

		public new SqlCeCommand SelectCommand
		{
			get { return m_Select; }
			set { m_Select = value; }
		}

		public new SqlCeCommand InsertCommand
		{
			get { return m_Insert; }
			set { m_Insert = value; }
		}

		public new SqlCeCommand UpdateCommand
		{
			get { return m_Update; }
			set { m_Update = value; }
		}

		public new SqlCeCommand DeleteCommand
		{
			get { return m_Delete; }
			set { m_Delete = value; }
		}

		IDbCommand IDbDataAdapter.SelectCommand { get { return SelectCommand; } set { SelectCommand = (SqlCeCommand)value; } }
		IDbCommand IDbDataAdapter.InsertCommand { get { return InsertCommand; } set { InsertCommand = (SqlCeCommand)value; } }
		IDbCommand IDbDataAdapter.UpdateCommand { get { return UpdateCommand; } set { UpdateCommand = (SqlCeCommand)value; } }
		IDbCommand IDbDataAdapter.DeleteCommand { get { return DeleteCommand; } set { DeleteCommand = (SqlCeCommand)value; } }

		protected override RowUpdatingEventArgs CreateRowUpdatingEvent(DataRow dataRow, IDbCommand command, StatementType statementType, DataTableMapping tableMapping)
		{
			return new SqlCeRowUpdatingEventArgs(dataRow, command, statementType, tableMapping);
		}

		protected override RowUpdatedEventArgs CreateRowUpdatedEvent(DataRow dataRow, IDbCommand command, StatementType statementType, DataTableMapping tableMapping)
		{
			return new SqlCeRowUpdatedEventArgs(dataRow, command, statementType, tableMapping);
		}

		protected override void OnRowUpdating(RowUpdatingEventArgs value)
		{
			if (RowUpdating != null)
				RowUpdating(this, (SqlCeRowUpdatingEventArgs)value);
		}

		protected override void OnRowUpdated(RowUpdatedEventArgs value)
		{
			if (RowUpdated != null)
				RowUpdated(this, (SqlCeRowUpdatedEventArgs)value);
		}
	}

	public sealed class SqlCeCommandBuilder : DbCommandBuilder
	{
		public SqlCeCommandBuilder(SqlCeDataAdapter adapter)
		{
			QuotePrefix = "[";
			QuoteSuffix = "]";
			DataAdapter = adapter;
		}

		public new SqlCeCommand GetInsertCommand() { return (SqlCeCommand)base.GetInsertCommand(); }

		// The parameter's type follows the column's, as SQL Server Compact gives it.
		protected override void ApplyParameterInfo(DbParameter parameter, DataRow row, StatementType statementType, bool whereClause)
		{
			// Only these CLR types are matched, unlike the real builder, which takes the column's
			// provider type; a decimal, Guid or short column falls to DbType.String.
			Type type = row[SchemaTableColumn.DataType] as Type;
			if (type == typeof(int))
				parameter.DbType = DbType.Int32;
			else if (type == typeof(long))
				parameter.DbType = DbType.Int64;
			else if (type == typeof(bool))
				parameter.DbType = DbType.Boolean;
			else if (type == typeof(DateTime))
				parameter.DbType = DbType.DateTime;
			else if (type == typeof(byte[]))
				parameter.DbType = DbType.Binary;
			else if (type == typeof(double))
				parameter.DbType = DbType.Double;
			else
				parameter.DbType = DbType.String;
		}

		protected override string GetParameterName(int parameterOrdinal) { return "@p" + parameterOrdinal.ToString(); }
		protected override string GetParameterName(string parameterName) { return "@" + parameterName; }
		protected override string GetParameterPlaceholder(int parameterOrdinal) { return GetParameterName(parameterOrdinal); }

		private void RowUpdatingHandler(object sender, SqlCeRowUpdatingEventArgs e)
		{
			base.RowUpdatingHandler(e);
		}

		protected override void SetRowUpdatingHandler(DbDataAdapter adapter)
		{
			SqlCeDataAdapter a = (SqlCeDataAdapter)adapter;
			if (a == base.DataAdapter)
				a.RowUpdating -= RowUpdatingHandler;
			else
				a.RowUpdating += RowUpdatingHandler;
		}
	}
}
