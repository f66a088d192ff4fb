/*
 * Base class that holds one SQL Server connection and an optional transaction for derived
 * data-access classes. A caller builds a connection string with GetConnectionString from
 * ComputerName and DatabaseName and assigns it to ConnectionString. Connect then replaces any
 * earlier connection, opens a new one and applies fixed session options. BeginTransaction stores
 * its transaction in a protected field that Commit, Rollback and subclasses share. dbClose drops
 * the connection, and Dispose releases both the transaction and the connection once.
 */
#pragma warning disable 1591

using System;
using System.Data;
using System.Data.SqlClient;

using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TrialBalance.ServicesDAL
{
    public class SQLDAL : IDisposable
    {
        private bool disposed = false;

        protected SqlConnection m_Connection;
        protected SqlTransaction m_pTransaction;

        private string m_strConnectionString;
        private string m_strDatabase;
        private string m_strComputerName;

        /// <summary>
        /// Subclasses start pointed at the master database on the local machine until they change
        /// these properties.
        /// </summary>
        protected SQLDAL()
        {
            ConnectionString = string.Empty;
            m_Connection = null;
            m_pTransaction = null;

            ComputerName = "(local)";
            DatabaseName = "Master";
        }

        public string ConnectionString
        {
            get { return m_strConnectionString; }
            set { m_strConnectionString = value; }
        }

        public string DatabaseName
        {
            get { return m_strDatabase; }
            set { m_strDatabase = value; }
        }

        public string ComputerName
        {
            get { return m_strComputerName; }
            set { m_strComputerName = value; }
        }

        public void Connect()
        {
            try
            {
                // An empty string is rejected before any network work; a null string fails on
                // Length instead, and both reach the trace-and-rethrow handler.
                if (ConnectionString == string.Empty || ConnectionString.Length == 0)
                {
                    throw new Exception("Invalid connection string to SQL database.");
                }

                // The password is masked so it does not reach the trace output.
                GaldalinTrace.WriteLine(5, string.Format("Connect call: {0}", MaskPassword(this.ConnectionString)));

                // Closing and dropping any earlier connection keeps a single live connection per
                // instance.
                if (m_Connection != null)
                {
                    if (m_Connection.State == System.Data.ConnectionState.Open)
                    {
                        m_Connection.Close();
                    }

                    m_Connection = null;
                }

                m_Connection = new SqlConnection(ConnectionString);
                m_Connection.Open();

                // SET options last only for the session, so each new connection must run them
                // again.
                ExecuteDefaultTBSQLCommand();
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                throw;
            }
        }

        public void BeginTransaction()
        {
            // Connect must have run first; the transaction stays in the field for commands and for
            // Commit or Rollback.
            m_pTransaction = m_Connection.BeginTransaction();
        }

        public void CommitTransaction()
        {
            // With no transaction begun, commit and rollback do nothing.
            if (m_pTransaction != null)
            {
                m_pTransaction.Commit();
            }
        }

        public void RollbackTransaction()
        {
            if (m_pTransaction != null)
            {
                m_pTransaction.Rollback();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // The flag makes repeated Dispose calls no-ops.
            if (!this.disposed)
            {
                // Managed objects are touched only on the Dispose() path, not during finalization.
                if (disposing)
                {
                    if (m_pTransaction != null)
                    {
                        m_pTransaction.Dispose();
                    }

                    if (m_Connection != null)
                    {
                        m_Connection.Dispose();
                    }
                }

                this.disposed = true;
            }
        }

        private void ExecuteDefaultTBSQLCommand()
        {
            try
            {
                SqlCommand sqlCmd = m_Connection.CreateCommand();
                // SQL Server requires this combination of settings when it works with indexed
                // views or with indexes on computed columns.
                sqlCmd.CommandText = "SET NUMERIC_ROUNDABORT OFF; " +
                    "SET ANSI_PADDING, ANSI_WARNINGS, CONCAT_NULL_YIELDS_NULL, ARITHABORT, " +
                    "QUOTED_IDENTIFIER, ANSI_NULLS ON;";

                sqlCmd.ExecuteNonQuery();
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                throw;
            }
        }

        public string GetConnectionString()
        {
            using ((new FunctionTimer(5)))
            {
                // With the defaults, this yields a Data Source of "(local)" plus a fixed named
                // instance, Initial Catalog=Master, and a 120-second timeout.
                string strConnectionString = "Data Source=";
                strConnectionString += ComputerName;
                strConnectionString += "\\PROFXENGAGEMENT" +
                     ";Initial Catalog=" + DatabaseName +
                     ";connection timeout=120";

                // The password is looked up per computer and appended last.
                strConnectionString += ";User ID=se;Password=" + DBPasswordManager.GetPassword(ComputerName);

                GaldalinTrace.WriteLine(5, MaskPassword(strConnectionString));

                return strConnectionString;
            }
        }

        public void dbClose()
        {
            // The transaction field is left untouched, so Connect can open a fresh connection
            // later.
            if (m_Connection != null)
            {
                if (m_Connection.State == System.Data.ConnectionState.Open)
                {
                    m_Connection.Close();
                }

                m_Connection = null;
            }
        }

        private static string MaskPassword(string connectionString)
        {
            try
            {
                // A null input is parsed as empty, and any string the builder cannot parse yields
                // an empty string, so the raw text is never returned.
                SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(connectionString ?? string.Empty);
                if (!string.IsNullOrEmpty(builder.Password))
                {
                    builder.Password = "*****";
                }

                return builder.ConnectionString;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
    }
}

#pragma warning restore 1591
