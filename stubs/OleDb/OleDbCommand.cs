// Stand-in for System.Data.OleDb.OleDbCommand: runs the command text on the connection's SQLite
// database, the parameters bound in order to its '?' marks. The SQL the program gives needs no
// translation; SQLite's errors come back as OleDbException.
using System;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	public sealed class OleDbCommand : DbCommand, ICloneable
	{
		private string m_CommandText = "";
		private OleDbConnection m_Connection;
		private readonly OleDbParameterCollection m_Parameters = new OleDbParameterCollection();
		private UpdateRowSource m_UpdatedRowSource = UpdateRowSource.None;

		public OleDbCommand()
		{
		}

		public OleDbCommand(string cmdText, OleDbConnection connection)
		{
			m_CommandText = cmdText;
			m_Connection = connection;
		}

		public override string CommandText { get { return m_CommandText; } set { m_CommandText = value ?? ""; } }
		/// <summary>
		/// Defaults to 0 here, where the real command starts at 30 seconds, and the value is never
		/// handed on to the SQLite command.
		/// </summary>
		public override int CommandTimeout { get; set; }
		public override CommandType CommandType { get; set; }
		public override bool DesignTimeVisible { get; set; }
		public override UpdateRowSource UpdatedRowSource { get { return m_UpdatedRowSource; } set { m_UpdatedRowSource = value; } }

		public new OleDbConnection Connection { get { return m_Connection; } set { m_Connection = value; } }
		protected override DbConnection DbConnection { get { return m_Connection; } set { m_Connection = (OleDbConnection)value; } }

		public new OleDbParameterCollection Parameters { get { return m_Parameters; } }
		protected override DbParameterCollection DbParameterCollection { get { return m_Parameters; } }

		/// <summary>
		/// Always reads as null and drops whatever is set, where the real command keeps the
		/// transaction it is given.
		/// </summary>
		protected override DbTransaction DbTransaction { get { return null; } set { } }

		public override void Cancel()
		{
		}

		public override void Prepare()
		{
		}

		protected override DbParameter CreateDbParameter()
		{
			return new OleDbParameter();
		}

		public new OleDbDataReader ExecuteReader()
		{
			return ExecuteReader(CommandBehavior.Default);
		}

		public new OleDbDataReader ExecuteReader(CommandBehavior behavior)
		{
			try
			{
				return new OleDbDataReader(Sqlite().ExecuteReader(behavior));
			}
			catch (SqliteException e)
			{
				throw new OleDbException(e.Message);
			}
		}

		protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
		{
			return ExecuteReader(behavior);
		}

		public override int ExecuteNonQuery()
		{
			try
			{
				using (SqliteCommand command = Sqlite())
					return command.ExecuteNonQuery();
			}
			catch (SqliteException e)
			{
				throw new OleDbException(e.Message);
			}
		}

		public override object ExecuteScalar()
		{
			try
			{
				using (SqliteCommand command = Sqlite())
					return command.ExecuteScalar();
			}
			catch (SqliteException e)
			{
				throw new OleDbException(e.Message);
			}
		}

		public object Clone()
		{
			OleDbCommand clone = new OleDbCommand(m_CommandText, m_Connection);
			foreach (OleDbParameter p in m_Parameters)
				clone.Parameters.Add(new OleDbParameter(p.ParameterName, p.OleDbType, p.Size, p.Direction, p.IsNullable,
					0, 0, p.SourceColumn, p.SourceVersion, p.Value));
			return clone;
		}

		// The SQLite command with this command's text and parameter values (unnamed, so they bind in order)
		private SqliteCommand Sqlite()
		{
			if (m_Connection == null || m_Connection.Sqlite == null)
				throw new InvalidOperationException("ExecuteReader requires an open and available Connection.");
			SqliteCommand command = new SqliteCommand(m_CommandText, m_Connection.Sqlite);
			foreach (OleDbParameter p in m_Parameters)
			{
				SqliteParameter bound = new SqliteParameter();
				try
				{
					bound.Value = p.BoundValue();
				}
				catch (FormatException)
				{
					throw new SqliteException("Data type mismatch in criteria expression.");
				}
				command.Parameters.Add(bound);
			}
			return command;
		}
	}
}
