using System.Linq;
using System.Data.Common;
using PostSharp.Patterns.Diagnostics;
using System.Runtime.InteropServices;

namespace Galdalin.CommonLibrary
{
	[Log]
	public static class ExtensionMethods
	{
		public static short GetLowerWordOfErrorCode(this COMException comEx)
		{
			// The cast keeps only the low 16 bits of the HRESULT.
			return (short)comEx.ErrorCode;
		}

		/// <summary>
		/// Returns true only when a provider-specific duplicate-key signal is found. Any other
		/// DbException, including other providers, returns false.
		/// </summary>
		public static bool IsDuplicateIndex(this DbException dbException)
		{
			//If it is a sql server exception, look for the number 2601.
			var sqlEx = dbException as System.Data.SqlClient.SqlException;
			if (sqlEx != null && sqlEx.Errors != null)
			{
				// SQL Server error number 2601 signals a duplicate key row in a unique index.
				if (sqlEx.Errors.Cast<System.Data.SqlClient.SqlError>().
					Any(c => c.Number == 2601))
				{
					return true;
				}
			}

			//If it is an OLEDB exception, look for a specific ErrorCode (-2147217873)
			//where "Cannot insert the duplicate key row in object 'XXX' 
			//with unique index 'YYY'.XXXXXXXXXXX" in the exception description.
			//Since that is a string based error step, we will not do it here for 
			//performance reason.
			var oleDbEx = dbException as System.Data.OleDb.OleDbException;
			{
				if (oleDbEx != null && oleDbEx.ErrorCode == -2147217873)
				{
					return true;
				}
			}

			//If it is an ODBC exception, look for the number 2601.
			var odbcEx = dbException as System.Data.Odbc.OdbcException;
			if (odbcEx != null && odbcEx.Errors != null)
			{
				if (odbcEx.Errors.Cast<System.Data.Odbc.OdbcError>().
					Any(c => c.NativeError == 2601))
				{
					return true;
				}
			}

			return false;
		}
	}
}
