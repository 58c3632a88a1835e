// Stand-in for System.Data.SqlServerCe.SqlCeException (SQL Server Compact is not available on Linux):
// carries SQL Server Compact's native error numbers for the SQLite errors that match them.
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
	[Serializable]
	public class SqlCeException : DbException
	{
		// SQL Server Compact's native error numbers.
		internal const int DuplicateKey = 25016;
		internal const int DatabaseFileNotFound = 25046;
		internal const int SqlError = 25501;

		private readonly int m_NativeError;

		internal SqlCeException(int nativeError, string message, Exception inner = null)
			: base(message, inner)
		{
			m_NativeError = nativeError;
		}

		public int NativeError
		{
			get { return m_NativeError; }
		}

		internal static SqlCeException From(SqliteException ex)
		{
			int native = ex.ErrorCode == SQLiteErrorCode.Constraint ? DuplicateKey : SqlError;
			return new SqlCeException(native, ex.Message, ex);
		}
	}
}
