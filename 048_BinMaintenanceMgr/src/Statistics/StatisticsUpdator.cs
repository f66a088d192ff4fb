using System;
using System.Data;
using System.Data.SqlClient;

using Galdalin.Engagement.Data;

namespace BinMaintenanceMgr.Statistics
{
    /// <summary>
    /// BR:FdvoYmQk9U6l945FPUz2pQ
    /// 
    /// Purpose:        
    /// - Wrapper for executing Update Statistics
    /// - This is a IDisposable implementation holding DB connection.
    /// - This is to be created on Window Form load event(button click), and
    ///   to be used over the entire life period of the window form and to be 
    ///   disposed on Window Form Closure.
    ///  Supporting class:  
    ///  DatabaseStatsModelFactory
    ///  DatabaseStatsModel
    ///  DatabaseStats
    ///  SqlOperation
    /// </summary>
    class StatisticsUpdator : IDisposable
    {

        #region Class parameters

        /// <summary>
        /// String to be used while constructing a connection object to 
        /// connect to database server to fetch the list of bin database within a 
        /// central admin database
        /// </summary>
        private string ServerName { get; set; }

        /// <summary>
        /// Make sure the connection is created on creation of this instance
        /// if the connection fails 
        /// and if this object can't be creasted,
        /// there will not be any reason for Window Form to stay alive 
        /// </summary>
        private SqlConnection SqlConn { get; set; }

        /// <summary>
        /// used to determine if dispose has already been called.
        /// </summary>
        private bool isDisposed = false;
        #endregion

        #region Constructors

        /// <summary>
        /// Constructor to create class instance and open sql connection;
        /// </summary>
        /// <param name="serverName">Server name where the databse resides on.  </param>
        public StatisticsUpdator(string serverName)
        {
            this.isDisposed      = false;
            this.ServerName      = serverName;

            string connectionString
               = ConnectionStringFactory.GetConnectionString( serverName, "master", 0, short.MaxValue);
            SqlConn = new SqlConnection(connectionString);
            // The connection is opened once on master, and ExececuteStoredProc then switches it to
            // each database in turn, so calls on one instance must not overlap.
            SqlConn.Open(); // This to be exception handled by caller.
        }
        #endregion

        #region Public Functions

        /// <summary>
        /// Dispose to be called to dispose of sql connection object;
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Garbage collection doesn't have to call the destructor. 
            GC.SuppressFinalize(this);
        }


        /// <summary>
        /// Update statistics for databases:
        /// </summary>
        /// <param name="databaseType">Defines the database type for the statistics are about.</param>
        /// <param name="location">Defines the location of the database to pull out from the database.</param>
        /// <exception cref="StatisticssUpdateException">Throws if failed to update database statistics.</exception>
        public void Update(DatabaseType databaseType, 
                           DatabaseLocation location)
        {
            try 
            {
                var modelFactory = new DatabaseStatsModelFactory(ServerName);
                var dbStatsModel = modelFactory.GetDatabaseStatsModel(databaseType, location);

                // Every exception is rewrapped here with only its message kept. Example: Central
                // and KC give "Failed to update statistics on Central KC database(s)." followed by
                // the inner message on a new line.
                Update(dbStatsModel);
            }
            catch (Exception ex)
            {
                string message = "Failed to update statistics on {0} {1} database(s).";
                message = string.Format(message, location.ToString(), databaseType.ToString());
                message = message + Environment.NewLine + ex.Message;

                throw new StatisticssUpdateException(message);
            }

        }   // end of function Update(DatabaseType databaseType, DatabaseLocation location)
        #endregion
       
        
        #region Private functions
        /// <summary>
        /// Update database statistics
        /// </summary>
        /// <param name="dbStatsModel">Database models representing the relevant Admin and bin database statistics respectively.</param>
        private void Update(DatabaseStatsModel dbStatsModel)
        {
            // Admin database
            ExececuteStoredProc(dbStatsModel.Admin);

            // Bin databases
            dbStatsModel.Bins.ForEach(binDatabase => ExececuteStoredProc(binDatabase));
            
            // check results, if there is any fails collete all fail messages.
            string message = string.Empty;
            bool   succeeded = true;

            // One failed database does not stop the run. Every database has already been attempted
            // before this check, and all failures are joined into one exception.
            dbStatsModel.AllDatabases.ForEach(d =>
            {
                if (!d.Succeeded)
                {
                    succeeded = false;

                    string msg = "Failed to update statitcs on [{0}]"; 
                    msg = string.Format(msg, d.DatabaseName);
                    // Entries are joined with no separator between them; each ErrorMessage starts
                    // with a newline added in ExececuteStoredProc.
                    message = message + msg + d.ErrorMessage;
                }
            });

            if (!succeeded)
                throw new StatisticssUpdateException(message);

        }   // end of function private void Update( DatabaseStatsModel dbStatsModel)

        private void ExececuteStoredProc(DatabaseStats database)
        {
            try
            {
                // If switching fails, none of this database's operations run and it is marked
                // failed.
                SqlConn.ChangeDatabase(database.DatabaseName);

                // Operations run in list order, and the first failure skips the rest for this
                // database; for example, a failed KC stats update skips the index rebuild.
                database.SqlOperations.ForEach(op =>
                {
                    using (var sqlCommand = SqlConn.CreateCommand())
                    {
                        sqlCommand.CommandType = CommandType.StoredProcedure;
                        sqlCommand.CommandTimeout = op.CommandTimeOut;
                        sqlCommand.CommandText = op.StoredProcName;
                        sqlCommand.Parameters.Clear();
                        sqlCommand.ExecuteNonQuery();
                    }
                });

                database.Succeeded = true;
            }
            catch (Exception ex)
            {
                database.Succeeded = false;
                // Appends rather than overwrites, so running the same object again keeps earlier
                // messages.
                database.ErrorMessage = database.ErrorMessage + Environment.NewLine + ex.Message;
            }
        }

        /// <summary>
        /// protected Dispose for disposing sqlconnection instanciated . 
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            if (isDisposed)            
                return;             // make sure Dispose can't be called multiple times
    
            if (disposing)
            {
                // clean up the resource held in thi object as needed.
                if (SqlConn.State == ConnectionState.Open)
                    SqlConn.Close();

                SqlConn.Dispose();
            }

            isDisposed = true;      // flag dispose method has been called.
        }   // end of function Dispose(bool disposing)
        #endregion
    }   // end of class StatisticsUpdator
}
