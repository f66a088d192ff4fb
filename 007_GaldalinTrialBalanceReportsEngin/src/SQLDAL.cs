/*
 * Manages one SQL Server connection for derived classes. The protected constructor resolves the
 * server machine name. GetConnectionString combines that name with a database name, and the caller
 * must assign the result to ConnectionString before Connect opens the connection held in
 * m_Connection. dbClose releases the connection while keeping the object usable, and Dispose
 * disposes it. QueryReturn is a separate holder that pairs query text and parameters with a
 * dataset key.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Linq;

namespace Galdalin.TrialBalance.Reports.Engine.Data
{
    public class SQLDAL : IDisposable
    {
        #region protected Variables

        /// <summary>
        /// Null until Connect runs, and null again after dbClose; Connect, dbClose and Dispose all
        /// work on this one field.
        /// </summary>
        protected SqlConnection m_Connection;
        private String m_strConnStr;
        private String m_strComputerName;


        #endregion

        #region public Variables

        /// <summary>
        /// Plain storage: changing it does not affect a connection that is already open until
        /// Connect is called again.
        /// </summary>
        public String ConnectionString
        {
            get
            {
                try
                {
                    return m_strConnStr;
                }
                catch (Exception ex)
                {

                    throw;
                }
            }
            set
            {
                try
                {
                    m_strConnStr = value;
                }
                catch (Exception ex)
                {

                    throw;
                }
            }
        }

        public String ComputerName
        {
            get
            {
                try
                {
                    return m_strComputerName;
                }
                catch (Exception ex)
                {

                    throw;
                }
            }
            set
            {
                try
                {
                    m_strComputerName = value;
                }
                catch (Exception ex)
                {

                    throw;
                }
            }
        }

        #endregion

        /// <summary>
        /// Calls the virtual GetLocalDBServerPath, so an override in a derived class runs before
        /// that class's own constructor body.
        /// </summary>
        protected SQLDAL()
        {
            try
            {
                m_strConnStr = String.Empty;
                m_Connection = null;
                m_strComputerName = this.GetLocalDBServerPath();
            }
            catch (Exception ex)
            {

                throw;
            }
        }

        public void Connect()
        {
            try
            {
                // Connect needs a non-empty string here; building one with GetConnectionString
                // does not store it in this field.
                if (m_strConnStr == String.Empty || m_strConnStr.Length == 0)
                {
                    throw new Exception("Invalid connection string to SQL database.");
                }

                // Any earlier open connection is closed first, so after repeated calls only the
                // newly opened one is held.
                if (null != m_Connection)
                {
                    if (m_Connection.State == System.Data.ConnectionState.Open)
                    {
                        m_Connection.Close();
                    }
                    m_Connection = null;
                }
                m_Connection = new SqlConnection(m_strConnStr);
                m_Connection.Open();
            }
            catch (Exception ex)
            {

                throw;
            }
        }

        public void dbClose()
        {
            try
            {


                // Does nothing when no connection is held, so it may be called repeatedly; Connect
                // can open a new connection afterwards.
                if (null != m_Connection)
                {
                    if (m_Connection.State == System.Data.ConnectionState.Open)
                    {
                        m_Connection.Close();
                    }
                    m_Connection = null;
                }

            }
            catch (Exception ex)
            {

                throw;
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
            try
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }
            catch (Exception ex)
            {

                throw;
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        private bool disposed = false;
        /// <summary>
        /// Disposes the connection only when disposing is true and no earlier call has run. The
        /// flag is set on every call, so only the first call can act, and the field itself is not
        /// cleared.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            try
            {
                if (!this.disposed)
                {
                    if (disposing)
                    {
                        if (m_Connection != null)
                            m_Connection.Dispose();
                    }
                }
                this.disposed = true;

            }
            catch (Exception ex)
            {

                throw;
            }
        }

        /// <summary>
        /// gets the connection string based on the database name
        /// </summary>
        /// <param name="databasename">name of database</param>
        /// <returns>a connection string accessible to the database</returns>
        public virtual String GetConnectionString(String databasename)
        {
            try
            {
                // Example: machine "(local)" and database "Sales" give Data Source=(local)
                // followed by the named instance, Initial Catalog=Sales, a 120 second connection
                // timeout and a SQL login whose password is looked up by machine name.
                return @"Data Source=" + m_strComputerName + @"\PROFXENGAGEMENT;Initial Catalog=" + databasename + ";connection timeout=120" + ";User ID=se;Password=" + Galdalin.CommonLibrary.DBPasswordManager.GetPassword(m_strComputerName);
            }
            catch (Exception ex)
            {

                throw;
            }
        }

        /// <summary>
        /// Gets the local db server path
        /// </summary>
        /// <returns></returns>
        public virtual String GetLocalDBServerPath()
        {
            try
            {
                // Use the centralized method to determine the log on computer name
                string logOnComputerName = Engagement.WMManager.GetLogOnComputerName();
                // The registry is read only when the centralized lookup returns null or empty.
                if (string.IsNullOrEmpty(logOnComputerName))
                {
                    // This default stays in effect if the registry key is missing or its value is
                    // blank.
                    logOnComputerName = "(local)";
                    // Keep the old fallback mechanism to read from the registry
                    using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(Galdalin.CommonLibrary.RegKeys.WM, false))
                    {
                        if (key != null)
                        {
                            object localDBServer = key.GetValue("LocalDBServer", "(local)");
                            // A whitespace-only value is rejected, but an accepted value is used
                            // untrimmed.
                            if (localDBServer != null && localDBServer.ToString().Trim().Length > 0)
                            {
                                logOnComputerName = localDBServer.ToString();
                            }
                        }
                    }
                }
                return logOnComputerName;
            }
            catch (Exception ex)
            {

                throw;
            }
        }
        #endregion
    }

    /// <summary>
    /// Bundles query text with a dataset key and an optional SqlParameter array; it only holds data
    /// and runs nothing.
    /// </summary>
    class QueryReturn
    {
        public String QueryString;
        public String DataSetKey;
        public SqlParameter[] Parameters;

        public QueryReturn(String querystring, String datasetkey)
        {
            // The empty defaults are overwritten straight away, so null arguments leave null
            // fields; this constructor also leaves Parameters null.
            QueryString = String.Empty;
            DataSetKey = String.Empty;
            try
            {
                this.QueryString = querystring;
                this.DataSetKey = datasetkey;
            }
            catch (Exception ex)
            {

                throw;
            }
        }

        public QueryReturn(String querystring, String datasetkey, SqlParameter[] arrParams)
        {
            QueryString = String.Empty;
            DataSetKey = String.Empty;
            try
            {
                this.QueryString = querystring;
                this.DataSetKey = datasetkey;
                this.Parameters = arrParams;
            }
            catch (Exception ex)
            {

                throw;
            }
        }
    }
}
