/*
 * Builds SQL Server connection strings from a computer name, an SQL instance name and a database
 * name, in either a SqlClient-style or an MSOLEDBSQL OLE DB format. The Wm and Tb helpers take the
 * server and instance names from a data context singleton. Both formats log in as user "se", with
 * the password looked up per computer through DBPasswordManager.
 */
using System.Text;
using PostSharp.Aspects;
using Galdalin.CommonLibrary;

namespace Galdalin.TrialBalance.Data
{
	public static class ConnectionStringFactory
	{
		public static string GetWmConnectionString( string databaseName )
		{
			// The using block disposes the context once the names have been read and the string is
			// built.
			using( var dataContext = WMDataContext.Instance ) {
				return GetConnectionString( dataContext.SqlComputerName, dataContext.SqlInstanceName, databaseName );
			}
		}

		public static string GetTbConnectionString( string databaseName )
		{
			using( var dataContext = TBDataContext.Instance ) {
				return GetConnectionString( dataContext.SqlComputerName, dataContext.SqlInstanceName, databaseName );
			}
		}

		public static string GetConnectionString( string computerName, string sqlInstanceName, string databaseName, int timeout = 0, short packetSize = 32767 )
		{
			var builder = new StringBuilder();
			builder.AppendFormat( "Data Source={0}\\{1};", computerName, sqlInstanceName );
			builder.AppendFormat( "Initial Catalog={0};", databaseName );
			builder.AppendFormat( "User Id=se;" );
			builder.AppendFormat( "Password={0};", DBPasswordManager.GetPassword( computerName ) );
			// A timeout of zero or less leaves out the key, so the provider's default applies.
			// With "PC1", "SQLEXPRESS", "TB" and 30 the result is "Data
			// Source=PC1\SQLEXPRESS;Initial Catalog=TB;User Id=se;Password=…;Connection
			// Timeout=30;Packet Size=32767;".
			if ( timeout > 0 ) {
				builder.AppendFormat( "Connection Timeout={0};", timeout );
			}
			builder.AppendFormat( "Packet Size={0};", packetSize );
			return builder.ToString();
		}

		public static string GetTbSqlOleDbConnectionString( string databaseName )
		{
			using( var dataContext = TBDataContext.Instance ) {
				return GetSqlOleDbConnectionString( dataContext, databaseName );
			}
		}

		public static string GetSqlOleDbConnectionString( ISQLDataContext dataContext, string databaseName )
		{
			return GetSqlOleDbConnectionString( dataContext.SqlComputerName, dataContext.SqlInstanceName, databaseName );
		}

		public static string GetSqlOleDbConnectionString( string computerName, string sqlInstanceName, string databaseName )
		{
			var builder = new StringBuilder();
			// This format has no timeout or packet size keys, and it uses the Server, Database,
			// Uid and Pwd key names.
			builder.AppendFormat( "Provider=MSOLEDBSQL;" );
			builder.AppendFormat( "Server={0}\\{1};", computerName, sqlInstanceName );
			builder.AppendFormat( "Database={0};", databaseName );
			builder.AppendFormat( "Uid=se;" );
			builder.AppendFormat( "Pwd={0};", DBPasswordManager.GetPassword( computerName ) );

			return builder.ToString();
		}
	}
}
