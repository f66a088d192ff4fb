/*
 * Maps a DataProviderType value to ADO.NET objects for either SQL Server (SqlClient) or OLE DB, so
 * data-access code can get a factory, connection, command or data adapter without naming the
 * concrete provider. Each method switches on the enum on its own. Only GetDataProvider keeps
 * state, in a static field shared by every caller. Connections and commands come back
 * unconfigured, so callers must set connection strings and command text themselves.
 */
using Aspect;
using General.AppLogAspect;
using System;
using System.Data.Common;

namespace Galdalin.TrialBalance.DAL.ADO
{
    internal class DBFactory
    {
        /// <summary>
        /// Holds the factory last chosen by GetDataProvider. It starts as null and is shared by all
        /// calls.
        /// </summary>
        static DbProviderFactory objFactory;

        /// <summary>
        /// Gets the data provider.
        /// </summary>
        /// <param name="provider">Type of the provider.</param>
        /// <returns></returns>
        public static DbProviderFactory GetDataProvider(DataProviderType provider)
        {
            try
            {
                switch (provider)
                {
                    case DataProviderType.SqlServer:
                        objFactory = System.Data.SqlClient.SqlClientFactory.Instance;
                        break;
                    case DataProviderType.OleDb:
                        objFactory = System.Data.OleDb.OleDbFactory.Instance;
                        break;
                }
                // A provider value with no matching case leaves the field unchanged, so this
                // returns the factory from an earlier call, or null if none was ever chosen.
                return objFactory;
            }
            catch (Exception sqlExp)
            {
                // A bare throw rethrows the original exception with its stack trace intact.
                throw;
            }
        }

        /// <summary>
        /// Gets the connection.
        /// </summary>
        /// <param name="providerType">Type of the provider.</param>
        /// <returns></returns>
        public static DbConnection GetConnection(DataProviderType providerType)
        {
            try
            {
                switch (providerType)
                {
                    case DataProviderType.SqlServer:
                       // A new, closed connection with an empty connection string; the caller owns
                       // it and must set the string, open it and dispose it.
                       return new System.Data.SqlClient.SqlConnection();                       
                    case DataProviderType.OleDb:                        
                        return  new System.Data.OleDb.OleDbConnection();                       
                    // Any other enum value, such as an integer cast outside the defined members,
                    // yields null rather than an exception, so using the result directly raises a
                    // NullReferenceException.
                    default:
                        return null;
                           
                }
            }
            catch (Exception sqlExp)
            {
                throw;
            }
        }

        /// <summary>
        /// Gets the command.
        /// </summary>
        /// <param name="providerType">Type of the provider.</param>
        /// <returns></returns>
        public static DbCommand GetCommand(DataProviderType providerType)
        {
            try
            {
                switch (providerType)
                {
                    case DataProviderType.SqlServer:
                        // The command has no text or connection attached; the caller assigns both
                        // before executing it.
                        return new System.Data.SqlClient.SqlCommand();
                    case DataProviderType.OleDb:
                        return new System.Data.OleDb.OleDbCommand();
                    default:
                        return null;

                }
            }
            catch (Exception sqlExp)
            {
                throw;
            }
        }        

        /// <summary>
        /// Gets the data adapter.
        /// </summary>
        /// <param name="providerType">Type of the provider.</param>
        /// <returns></returns>
        public static DbDataAdapter GetDataAdapter(DataProviderType providerType)
        {
            try
            {
                switch (providerType)
                {
                    case DataProviderType.SqlServer:
                        return new System.Data.SqlClient.SqlDataAdapter();
                    case DataProviderType.OleDb:
                        return new System.Data.OleDb.OleDbDataAdapter();
                    default:
                        // As in the other methods, an unknown provider gives null instead of an
                        // adapter.
                        return null;
                }
            }
            catch (Exception sqlExp)
            {
                throw;
            }
        }       
    }
}
