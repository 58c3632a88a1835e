// Stand-in for System.Data.SqlServerCe.SqlCeConnection (SQL Server Compact is not available on Linux):
// opens the database file named by "Data Source" as an SQLite database through Mono.Data.Sqlite.
using System.Data.Common;
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
	public sealed class SqlCeConnection : DbConnection
	{
		private string m_ConnectionString = "";
		private SqliteConnection m_Sqlite;

		public SqlCeConnection(string connectionString)
		{
			ConnectionString = connectionString;
		}

		public override string ConnectionString
		{
			get { return m_ConnectionString; }
			set { m_ConnectionString = value ?? ""; }
		}

		// The database file, with the Windows separators of the callers turned into this system's.
		public override string DataSource
		{
			get { return FilePath(m_ConnectionString); }
		}

		public override string Database { get { return DataSource; } }

		/// <summary>
		/// Reports the SQLite library's version, not a SQL Server Compact version.
		/// </summary>
		public override string ServerVersion { get { return "SQLite " + SqliteConnection.SQLiteVersion; } }

		public override ConnectionState State
		{
			get { return m_Sqlite == null ? ConnectionState.Closed : m_Sqlite.State; }
		}

		internal SqliteConnection Sqlite
		{
			get
			{
				if (State != ConnectionState.Open)
					throw new InvalidOperationException("The connection is not open.");
				return m_Sqlite;
			}
		}

		internal static string FilePath(string connectionString)
		{
			DbConnectionStringBuilder csb = new DbConnectionStringBuilder();
			csb.ConnectionString = connectionString;
			object o;
			string path = csb.TryGetValue("Data Source", out o) ? o.ToString() : "";
			if (Path.DirectorySeparatorChar == '/')
				path = path.Replace('\\', '/');
			return path;
		}

		// Like SQL Server Compact, a missing database file is an error; SqlCeEngine.CreateDatabase makes one.
		public override void Open()
		{
			if (State == ConnectionState.Open)
				throw new InvalidOperationException("The connection is already open.");
			string path = DataSource;
			if (!File.Exists(path))
				throw new SqlCeException(SqlCeException.DatabaseFileNotFound,
					"The database file cannot be found. Check the path to the database. [ Data Source = " + path + " ]");
			m_Sqlite = new SqliteConnection("Data Source=" + path);
			try
			{
				m_Sqlite.Open();
			}
			catch (SqliteException ex)
			{
				m_Sqlite = null;
				throw SqlCeException.From(ex);
			}
		}

		public override void Close()
		{
			if (m_Sqlite != null)
			{
				m_Sqlite.Close();
				m_Sqlite = null;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				Close();
			base.Dispose(disposing);
		}

		public new SqlCeCommand CreateCommand()
		{
			return new SqlCeCommand("", this);
		}

		protected override DbCommand CreateDbCommand()
		{
			return CreateCommand();
		}

		protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
		{
			// Gives the SQLite connection's own transaction, not a SqlCeTransaction as the real
			// connection does, and throws if the connection is not open.
			return Sqlite.BeginTransaction(isolationLevel);
		}

		public override void ChangeDatabase(string databaseName)
		{
			throw new NotSupportedException("SQL Server Compact has one database per file.");
		}
	}
}
