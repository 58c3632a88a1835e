// Stand-in for System.Data.SqlServerCe.SqlCeEngine (SQL Server Compact is not available on Linux):
// CreateDatabase makes an empty SQLite database file at the connection string's Data Source.
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
	public sealed class SqlCeEngine
	{
		private readonly string m_ConnectionString;

		public SqlCeEngine(string connectionString)
		{
			m_ConnectionString = connectionString;
		}

		public void CreateDatabase()
		{
			string path = SqlCeConnection.FilePath(m_ConnectionString);
			if (File.Exists(path))
				throw new SqlCeException(25114, "File already exists. Try using a different database name. [ File name = " + path + " ]");
			SqliteConnection.CreateFile(path);
		}
	}
}
