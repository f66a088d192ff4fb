/*
 * Maps a DataProviderType2 value to the matching ADO.NET provider objects, SQL Server client or
 * OLE DB, and returns them as the common Db* base types, so callers such as DBManager3 can work
 * without knowing which provider is in use.
 */
using System.Data.Common;
using System.Data.OleDb;
using System.Data.SqlClient;

#nullable disable
namespace Galdalin.TrialBalance.DAL.ADO
{
    internal class DBFactory
    {
        /// <summary>
        /// Holds the factory picked by the most recent GetDataProvider call and is shared by every
        /// caller.
        /// </summary>
        private static DbProviderFactory objFactory;

        /// <summary>
        /// Sets objFactory only for the two known providers, so for any other value it returns
        /// whatever an earlier call stored, or null if no call has stored one yet.
        /// </summary>
        public static DbProviderFactory GetDataProvider(DataProviderType2 provider)
        {
            switch (provider)
            {
                case DataProviderType2.SqlServer:
                    DBFactory.objFactory = (DbProviderFactory)SqlClientFactory.Instance;
                    break;
                case DataProviderType2.OleDb:
                    DBFactory.objFactory = (DbProviderFactory)OleDbFactory.Instance;
                    break;
            }
            return DBFactory.objFactory;
        }

        public static DbConnection GetConnection(DataProviderType2 providerType)
        {
            switch (providerType)
            {
                case DataProviderType2.SqlServer:
                    return (DbConnection)new SqlConnection();
                case DataProviderType2.OleDb:
                    return (DbConnection)new OleDbConnection();
                // Any value other than the two known providers yields null here, as it does in
                // GetCommand and GetDataAdapter, so callers get no object to configure.
                default:
                    return (DbConnection)null;
            }
        }

        public static DbCommand GetCommand(DataProviderType2 providerType)
        {
            switch (providerType)
            {
                case DataProviderType2.SqlServer:
                    return (DbCommand)new SqlCommand();
                case DataProviderType2.OleDb:
                    return (DbCommand)new OleDbCommand();
                default:
                    return (DbCommand)null;
            }
        }

        public static DbDataAdapter GetDataAdapter(DataProviderType2 providerType)
        {
            switch (providerType)
            {
                case DataProviderType2.SqlServer:
                    return (DbDataAdapter)new SqlDataAdapter();
                case DataProviderType2.OleDb:
                    return (DbDataAdapter)new OleDbDataAdapter();
                default:
                    return (DbDataAdapter)null;
            }
        }
    }
}
