// Stand-in for System.Data.OleDb.OleDbType (the OLE DB type codes), the members the program
// names, for the OleDb stand-in on SQLite.
namespace System.Data.OleDb
{
	public enum OleDbType
	{
		Integer = 3,
		Double = 5,
		Date = 7,
		Boolean = 11,
		Decimal = 14,
		Numeric = 131,
		DBDate = 133,
		VarChar = 200,
		LongVarChar = 201,
		VarWChar = 202,
		LongVarWChar = 203,
		VarBinary = 204,
		LongVarBinary = 205,
	}
}
