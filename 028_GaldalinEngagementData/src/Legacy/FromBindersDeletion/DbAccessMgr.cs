/*
 * Wraps one SQL Server connection to a named database on a given machine. It runs queries into
 * DataSets and commands with an optional transaction. Callers open the connection with ConnectToDb
 * before ExecuteGenericSql or BeginTransaction. A transaction runs as BeginTransaction, then
 * ExecuteNonQuery calls that reuse its connection, then CommitTransaction or RollbackTransaction.
 * Close ends the connection and drops any transaction reference.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using Galdalin.CommonLibrary.Tracing;



namespace Galdalin.Engagement.Data.Legacy.FromBindersDeletion
{
    public class DbAccessMgr
    {
        public string ComputerName { get; private set; }
        public string DatabaseName { get; private set; }
        public string ConnectionString { get; private set; }
        public int TimeOutSecond { get; set; }
        public bool DisplayErrorMsg { get; set; }
        public SqlTransaction Transaction;
        
        protected SqlConnection Connection;

		public DbAccessMgr( string computerName, string databaseName )
		{
			ComputerName = computerName;
			DatabaseName = databaseName;

			// A registry value replaces the machine only in the connection string and the password
			// lookup. ComputerName keeps the name passed in, which the timer labels show.
			string sqlCxnName = Galdalin.Engagement.Common.AdminRegistryLocalMachine.SqlCxnName;
			if ( !string.IsNullOrEmpty( sqlCxnName ) )
			{
				computerName = sqlCxnName;
			}

			ConnectionString = @"Data Source=" + computerName;
			// Connection timeout is in seconds.
			ConnectionString = ConnectionString + @"\PROFXENGAGEMENT;Initial Catalog=" + DatabaseName + ";connection timeout=120";
			ConnectionString += ";User ID=se;Password=";
			ConnectionString += Galdalin.CommonLibrary.DBPasswordManager.GetPassword( computerName );
		}

        public void ConnectToDb()
        {
            // The Transaction field is not cleared here, so calling this while a transaction is
            // pending leaves it bound to the discarded connection.
            if (Connection != null)
            {
                if (Connection.State == ConnectionState.Open)
                    Connection.Close();
                Connection = null;
            }

            Connection = new SqlConnection(ConnectionString);
            Connection.Open();
        }

		public enum AdminDbType
		{
			LocalAdmin,
			CentralAdmin
		}//AdminDbType

        /// <summary>
        /// Does not open a connection itself, so ConnectToDb must run first. Any failure is traced
        /// and returns null, which every caller must check before reading Tables.
        /// </summary>
        public DataSet ExecuteGenericSql(string strSql)
        {
			using ( new FunctionTimer( ComputerName + " " + DatabaseName + " : " + strSql ) )
			{
                var ds = new DataSet();    
	            try
	            {
	                // No transaction is attached to this command, so queries belong outside a
	                // BeginTransaction/Commit pair.
	                var command = new SqlCommand(strSql, Connection);
	                var adapter = new SqlDataAdapter(command);
	                adapter.Fill(ds);

	                return ds;
	            }
	            catch (Exception ex)
	            {
	                GaldalinTrace.WriteException(ex);
	                return null;
	            }
			}
        }

        public bool ExecuteNonQuery(string strSql)
        {
			using ( new FunctionTimer( ComputerName + " " + DatabaseName + " : " + strSql ) )
			{
            	// Opens a new connection before every command run outside a transaction. Exceptions
            	// propagate, so true is the only value ever returned.
            	if (Transaction == null)
            		ConnectToDb();
                var command = new SqlCommand(strSql, Connection);
				// Outside a transaction this is null and the command runs alone on the fresh
				// connection. Inside one, it ties the command to the pending work.
				command.Transaction = Transaction;
				command.ExecuteNonQuery();
                return true;
			}
        }

        public void BeginTransaction()
        {
			using ( new FunctionTimer() )
			{
            	// Needs an open Connection. Because Transaction is now non-null, ExecuteNonQuery
            	// stops reconnecting and every command shares this connection.
            	Transaction = Connection.BeginTransaction();
			}
        }

        public void CommitTransaction()
        {
			using ( new FunctionTimer() )
			{
            	Transaction.Commit();
            	// Clearing the field makes the next ExecuteNonQuery open a new connection again.
            	Transaction = null;
			}
        }

        public void RollbackTransaction()
        {
			using ( new FunctionTimer() )
			{
            	Transaction.Rollback();
            	Transaction = null;
			}
        }

        public void Close()
        {
            // Connection stays non-null after closing, so a later ConnectToDb replaces it cleanly.
            Connection.Close();
            Transaction = null;
        }

    }//DbAccessMgr
}
