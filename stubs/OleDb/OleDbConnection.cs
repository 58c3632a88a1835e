// Stand-in for System.Data.OleDb.OleDbConnection (Mono's throws NotImplementedException): the
// Jet connection string's Data Source names the database file, which is an SQLite file opened
// through Mono.Data.Sqlite. A missing file is made from the schema of the same name shipped
// next to the program (TrayProgrammer.mdb from TrayProgrammer.sql); without one it is an error,
// as with Jet. Compiled into the program from source, so it wins over System.Data's (CS0436);
// the program's project references Mono.Data.Sqlite (/usr/lib/mono/4.5/Mono.Data.Sqlite.dll,
// Debian libmono-sqlite4.0-cil) and copies TrayProgrammer/Database/*.sql to its output.
using System;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	public sealed class OleDbConnection : DbConnection
	{
		private string m_ConnectionString = "";
		private SqliteConnection m_Sqlite;

		public OleDbConnection()
		{
		}

		public OleDbConnection(string connectionString)
		{
			m_ConnectionString = connectionString;
		}

		public override string ConnectionString
		{
			get { return m_ConnectionString; }
			set { m_ConnectionString = value ?? ""; }
		}

		public override string Database { get { return ""; } }

		/// <summary>The database file the Data Source names, quotes dropped, in this system's separators.</summary>
		public override string DataSource
		{
			get
			{
				string source = "";
				foreach (string part in SplitConnectionString(m_ConnectionString))
				{
					int equals = part.IndexOf('=');
					if (equals > 0 && string.Compare(part.Substring(0, equals).Trim(), "Data Source", true) == 0)
						source = part.Substring(equals + 1).Trim().Trim('"');
				}
				return source.Replace('\\', Path.DirectorySeparatorChar);
			}
		}

		public override string ServerVersion { get { return "04.00.0000"; } }

		public override ConnectionState State
		{
			get { return m_Sqlite == null ? ConnectionState.Closed : ConnectionState.Open; }
		}

		internal SqliteConnection Sqlite { get { return m_Sqlite; } }

		public override void Open()
		{
			if (m_Sqlite != null)
				throw new InvalidOperationException("The connection is already open.");
			string file = DataSource;
			try
			{
				bool create = !File.Exists(file);
				string schema = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Path.GetFileNameWithoutExtension(file) + ".sql");
				if (create && (file.Length == 0 || !File.Exists(schema)))
					throw new OleDbException("Could not find file '" + file + "'.");
				SqliteConnection connection = new SqliteConnection("Data Source=" + file);
				connection.Open();
				if (create)
				{
					using (SqliteCommand command = new SqliteCommand(File.ReadAllText(schema), connection))
						command.ExecuteNonQuery();
				}
				m_Sqlite = connection;
			}
			catch (SqliteException e)
			{
				throw new OleDbException(e.Message);
			}
			catch (IOException e)
			{
				throw new OleDbException(e.Message);
			}
			OnStateChange(new StateChangeEventArgs(ConnectionState.Closed, ConnectionState.Open));
		}

		public override void Close()
		{
			if (m_Sqlite == null)
				return;
			m_Sqlite.Close();
			m_Sqlite = null;
			OnStateChange(new StateChangeEventArgs(ConnectionState.Open, ConnectionState.Closed));
		}

		public override void ChangeDatabase(string databaseName)
		{
			throw new NotSupportedException();
		}

		protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
		{
			throw new NotSupportedException();
		}

		public new OleDbCommand CreateCommand()
		{
			return new OleDbCommand("", this);
		}

		protected override DbCommand CreateDbCommand()
		{
			return CreateCommand();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				Close();
			base.Dispose(disposing);
		}

		// key=value pairs split at ';' outside double quotes ("" inside quotes is one quote)
		private static System.Collections.Generic.List<string> SplitConnectionString(string text)
		{
			System.Collections.Generic.List<string> parts = new System.Collections.Generic.List<string>();
			System.Text.StringBuilder part = new System.Text.StringBuilder();
			bool quoted = false;
			foreach (char c in text)
			{
				if (c == '"')
					quoted = !quoted;
				if (c == ';' && !quoted)
				{
					parts.Add(part.ToString());
					part.Length = 0;
				}
				else
					part.Append(c);
			}
			parts.Add(part.ToString());
			return parts;
		}
	}
}
