// Stand-in for System.Data.OleDb.OleDbException: the error the OleDb stand-in (on SQLite)
// raises. ErrorCode is E_FAIL (0x80004005), the code Jet gives for a failed statement such as
// a duplicate key.
using System;
using System.Data.Common;

namespace System.Data.OleDb
{
	[Serializable]
	public sealed class OleDbException : DbException
	{
		internal OleDbException(string message) : base(message, unchecked((int)0x80004005))
		{
		}
	}
}
