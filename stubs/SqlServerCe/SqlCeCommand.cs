// Stand-in for System.Data.SqlServerCe.SqlCeCommand (SQL Server Compact is not available on Linux):
// runs its SQL on the connection's SQLite database; ExecuteResultSet gives a SqlCeResultSet.
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
	[Flags]
	public enum ResultSetOptions
	{
		None = 0,
		Updatable = 1,
		Scrollable = 2,
		Sensitive = 4,
		Insensitive = 8
	}

	public sealed class SqlCeCommand : DbCommand
	{
		private SqlCeConnection m_Connection;
		private readonly SqlCeParameterCollection m_Parameters = new SqlCeParameterCollection();

		public SqlCeCommand(string commandText, SqlCeConnection connection)
		{
			CommandText = commandText ?? "";
			m_Connection = connection;
		}

		public override string CommandText { get; set; }
		public override int CommandTimeout { get; set; }
		public override CommandType CommandType { get; set; } = CommandType.Text;
		public override bool DesignTimeVisible { get; set; }
		public override UpdateRowSource UpdatedRowSource { get; set; } = UpdateRowSource.None;

		public new SqlCeConnection Connection
		{
			get { return m_Connection; }
			set { m_Connection = value; }
		}

		protected override DbConnection DbConnection
		{
			get { return m_Connection; }
			set { m_Connection = (SqlCeConnection)value; }
		}

		public new SqlCeParameterCollection Parameters
		{
			get { return m_Parameters; }
		}

		protected override DbParameterCollection DbParameterCollection
		{
			get { return m_Parameters; }
		}

		// Transactions are not used by the callers; the SQLite connection runs each statement on its own.
		protected override DbTransaction DbTransaction { get; set; }

		public new SqlCeParameter CreateParameter()
		{
			return new SqlCeParameter();
		}

		protected override DbParameter CreateDbParameter()
		{
			return CreateParameter();
		}

		public override void Cancel() { }

		/// <summary>
		/// Does nothing, where the real command prepares the statement.
		/// </summary>
		public override void Prepare() { }

		internal SqliteCommand ToSqlite()
		{
			if (m_Connection == null)
				throw new InvalidOperationException("ExecuteReader: Connection property has not been initialized.");
			SqliteCommand cmd = new SqliteCommand(CommandText, m_Connection.Sqlite);
			foreach (SqlCeParameter p in m_Parameters)
				cmd.Parameters.Add(p.ToSqlite());
			return cmd;
		}

		public override int ExecuteNonQuery()
		{
			try
			{
				using (SqliteCommand cmd = ToSqlite())
					return cmd.ExecuteNonQuery();
			}
			catch (SqliteException ex)
			{
				throw SqlCeException.From(ex);
			}
		}

		public override object ExecuteScalar()
		{
			try
			{
				using (SqliteCommand cmd = ToSqlite())
					return cmd.ExecuteScalar();
			}
			catch (SqliteException ex)
			{
				throw SqlCeException.From(ex);
			}
		}

		protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
		{
			try
			{
				// Gives the SQLite reader itself, not a SqlCeDataReader as the real command does,
				// so a caller's cast to SqlCeDataReader fails.
				return ToSqlite().ExecuteReader(behavior);
			}
			catch (SqliteException ex)
			{
				throw SqlCeException.From(ex);
			}
		}

		public SqlCeResultSet ExecuteResultSet(ResultSetOptions options)
		{
			try
			{
				return new SqlCeResultSet(this, options);
			}
			catch (SqliteException ex)
			{
				throw SqlCeException.From(ex);
			}
		}
	}
}
