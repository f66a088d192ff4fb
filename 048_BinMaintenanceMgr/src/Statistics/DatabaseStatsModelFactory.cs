using System;
using System.Collections.Generic;
using System.Data.SqlClient;

using Galdalin.CommonLibrary;
using Galdalin.Engagement.Data;

namespace BinMaintenanceMgr.Statistics
{
    /// <summary>
    /// BR:WOK3kwfggkijNPZKlLllZg
    /// 
    /// Purpose:        Creates DatabaseStatsModel object from relevant database(s) for statistics update.
    ///                 This acting as Factory Pattern in OO analysis.
    ///                 
    /// </summary>
    class DatabaseStatsModelFactory
    {
        #region registry keys

        /// <summary>
        /// Registry key value name used for reading TimeOut for statistics operation
        /// </summary>
        private const string _regKeyValueStatsTimeOut = "StatisticsUpdateTimeOut"; // in seconds

        /// <summary>
        /// registry key value name used for readinf Timeout for reindex operation
        /// </summary>
        private const string _regKeyValueKCReindexTimeOut = "KCReindexTimeOut"; // in seconds

        #endregion

        #region  Class paramters



        /// <summary>
        /// String to be used while constructing a connection object to 
        /// connect to database server to fetch the list of bin database within a 
        /// central admin database
        /// </summary>
        private readonly string ServerName;


        /// <summary>
        /// Command timeout in seconds for statistics operation
        /// </summary>
        private Int32 StatsCommandTimeOut { get; set; }

        /// <summary>
        /// Command timeout in seconds for index rebuild operation
        /// </summary>
        private Int32 ReindexCommandTimeOut { get; set; }
        #endregion



        #region Constructors

        /// <summary>
        /// Constructor for the DatabaseStatsModelFactory;
        ///     Reads the command timeouts for the statistics and reindex operations.
        /// </summary>
        /// <param name="serverName">Name of the database server the databases reside on.</param>
        public DatabaseStatsModelFactory
            (string serverName)
        {
            ServerName = serverName;

            // Both timeouts are read on every construction, even when no rebuild will be added. A
            // missing registry value falls back to the defaults in GetCommandTimeOut.
            StatsCommandTimeOut = GetCommandTimeOut(OperationType.StatsUpdate);
            ReindexCommandTimeOut = GetCommandTimeOut(OperationType.IndexRebuild);
        }

        #endregion

        #region Public  function

        /// <summary>
        /// Public 'getter':
        /// Assemble Model of type DatabaseStatsModel containing the Admin database stats plus all bin database stats that are to be processed by using the template within the model.
        /// <see cref="DatabaseStatsModel"/>
        /// </summary>
        /// <returns>A Model DatabaseStatsModel counting the Admin database stats and all bin database stats.</returns>
        /// <exception cref="SqlException">Thrown if failed to get data from remote database.</exception>
        public DatabaseStatsModel GetDatabaseStatsModel(DatabaseType databaseType, DatabaseLocation location)
        {
            DatabaseStatsModel dbStatsModel = new DatabaseStatsModel(databaseType, location);

            // There is no default branch, so an unlisted type returns a model with no admin name,
            // no operations and no bins.
            switch(databaseType)
            {
                case DatabaseType.WM:
                    PopulateWMDatabaseStatsModel(dbStatsModel);
                    break;
                case DatabaseType.TB:
                    PopulateTBDatabaseStatsModel(dbStatsModel);
                    break;
                case DatabaseType.KC:
                    PopulateKCDatabaseStatsModel(dbStatsModel);
                    break;
            }

            return dbStatsModel;
        }

        #endregion 
     
        #region private functions to create database stats model
        /// <summary>
        /// Given the context of WM create a model with database stats within it which is to processed
        /// </summary>
        /// <param name="dbStatsModel">Database stats </param>
        /// <exception cref="SqlException">Throws if failed to get the stats database list from remote database </exception>
        private void PopulateWMDatabaseStatsModel(DatabaseStatsModel dbStatsModel)
        {
            // The admin name decides which database GetBinDatabases connects to, so it must be set
            // before BuildBinDatabaseStatsList runs.
            dbStatsModel.Admin.DatabaseName = dbStatsModel.DatabaseLocation == DatabaseLocation.Central 
                ? "CentralAdmin"
                : "LocalAdmin";

            dbStatsModel.Admin.SqlOperations.Add(new SqlOperation("USPU_Admin_UpdateStatistics", StatsCommandTimeOut));

            // for Bin databases

            DatabaseStats dbStats = dbStatsModel.BinDatabasesStatsTemplate;  // model template for bin database stats
            // Each clone's name is replaced by the listed bin name, so this value only stays on
            // the template.
            dbStats.DatabaseName = string.Empty;
            // Operations on the template must be added before BuildBinDatabaseStatsList, which
            // copies them into every bin through Clone; operations added later reach no bin.
            dbStats.SqlOperations.Add(new SqlOperation("USPU_Bin_UpdateStatistics", StatsCommandTimeOut));

            BuildBinDatabaseStatsList(dbStatsModel);
        }

        private void PopulateTBDatabaseStatsModel(DatabaseStatsModel dbStatsModel)
        {
            dbStatsModel.Admin.DatabaseName = dbStatsModel.DatabaseLocation == DatabaseLocation.Central
                                       ? "TB_CentralAdmin"
                                       : "TB_LocalAdmin";
            dbStatsModel.Admin.SqlOperations.Add(new SqlOperation("USPU_TB_Admin_UpdateStatistics", StatsCommandTimeOut));

            // for Bin databases

            DatabaseStats dbStats = dbStatsModel.BinDatabasesStatsTemplate;  // model template for bin database stats
            dbStats.DatabaseName = "TB_CentralBin";
            dbStats.SqlOperations.Add(new SqlOperation("USPU_TB_Bin_UpdateStatistics", StatsCommandTimeOut));

            BuildBinDatabaseStatsList(dbStatsModel);
        }

        private void PopulateKCDatabaseStatsModel(DatabaseStatsModel dbStatsModel)
        {
            dbStatsModel.Admin.DatabaseName = dbStatsModel.DatabaseLocation == DatabaseLocation.Central
                                       ? "KC_CentralAdmin"
                                       : "KC_LocalAdmin";
            dbStatsModel.Admin.SqlOperations.Add(new SqlOperation("USPU_KC_Admin_UpdateStatistics", StatsCommandTimeOut));

            // for Bin databases

            DatabaseStats dbStats = dbStatsModel.BinDatabasesStatsTemplate;  // model template for bin database stats
            dbStats.DatabaseName = "TB_CentralBin";
            dbStats.SqlOperations.Add(new SqlOperation("USPU_KC_Bin_UpdateStatistics", StatsCommandTimeOut));

            BuildBinDatabaseStatsList(dbStatsModel);

            // This must run after the bin list is built, because it adds to the cloned bins, not
            // the template. Since it is added after the stats operation, each bin rebuilds after
            // its statistics update. The admin database never gets a rebuild.
            AddKCReindexStoredProc(dbStatsModel);
        }
        #endregion

        #region Add Reindex Stored Procedure
        private void AddKCReindexStoredProc(DatabaseStatsModel databaseStatsModel)
        {
            if(databaseStatsModel == null) return;

            // central reindexing can be disabled in the registry
            if(databaseStatsModel.DatabaseLocation == DatabaseLocation.Central)
            {
                // Only Central reads this flag; a Local model always gets the rebuild. The value
                // defaults to false, which leaves the rebuild enabled.
                bool skipIndexRebuild = RegistryHelper.GetBoolSafely
                    (@"HKEY_LOCAL_MACHINE\Software\SelvarenEngagement30\Admin", "KCReindexDisabled", false);

                if(skipIndexRebuild)
                {
                    return;
                }
            }

            // Only KC models get the rebuild, whatever the caller.
            if (databaseStatsModel.DatabaseType != DatabaseType.KC)
                return;
            
            databaseStatsModel.Bins.ForEach(db =>
            {
                // Central rebuilds only the bins the KC query marked active; Local rebuilds every
                // bin.
                if (db.IsActiveBin || databaseStatsModel.DatabaseLocation == DatabaseLocation.Local)
                {
                    db.SqlOperations.Add(new SqlOperation("USP_KC_Bin_RebuildIndexes", ReindexCommandTimeOut));
                }
            });
        }
        #endregion

        #region private helper function


        /// <summary>
        /// Retrieves the command TimeOut value (in seconds) for SqlCommand
        /// </summary>
        /// <param name="operationType">Operation Type StatsUpdate or IndexRebuild</param>
        /// <returns></returns>
        private Int32 GetCommandTimeOut(OperationType operationType)
        {

            // Both timeout value names are read directly under this key.
            string regKeyPath = @"HKEY_LOCAL_MACHINE\Software\SelvarenEngagement30\";

            string regKeyValueName = (operationType == OperationType.StatsUpdate ? _regKeyValueStatsTimeOut
                                                                                 : _regKeyValueKCReindexTimeOut);
            // Example: with no registry values, statistics commands get 120 seconds and KC
            // rebuilds get 180.
            Int32 defaultTimeOut = (operationType == OperationType.StatsUpdate ? 120
                                                                               : 180); // 2 and 3 minutes

            Int32 commandTimeOut = RegistryHelper.GetIntSafely(regKeyPath, regKeyValueName, 
                                                               defaultTimeOut); 
            return commandTimeOut;
        }

        /// <summary>
        /// This function is initially classified as 'helper function' at OO analysis.
        /// Additioanlly, in effect it functions as a 'Factory method.'
        /// 
        /// Given an initialised DatabaseStatsModel object, 
        /// takes its bin database stats template and uses a clone of it for each bin database.
        /// 
        /// Populate the given DatabaseStatsModel object data members with database information.
        /// </summary>
        /// <param name="dbStatsModel">Model whose Admin database name is used to fetch the bin database names</param>
        private void BuildBinDatabaseStatsList(DatabaseStatsModel dbStatsModel)
        {
            // Bins keep the order the query returns, which has no ORDER BY, so bin execution order
            // is not fixed.
            GetBinDatabases(dbStatsModel.Admin, dbStatsModel.DatabaseType)
                .ForEach(database =>
                {
                    DatabaseStats dbStats = dbStatsModel.BinDatabasesStatsTemplate.Clone();
                    dbStats.DatabaseName = database.DatabaseName;
                    dbStats.IsActiveBin = database.IsActiveBin;
                    dbStatsModel.Bins.Add(dbStats);
                });

            // AllDatabases holds the admin first, then the bins. The updater reports failures only
            // from this list.
            dbStatsModel.AllDatabases.Add(dbStatsModel.Admin);
            dbStatsModel.AllDatabases.AddRange(dbStatsModel.Bins);
        }

        private List<DatabaseStats> GetBinDatabases(DatabaseStats adminDatabaseStats,
                                                    DatabaseType  databaseType)
        {
            var databases = new List<DatabaseStats>();

            // Connects to the admin database, which holds the Bin table.
            var connectionString = ConnectionStringFactory.GetConnectionString( ServerName, 
                                                   adminDatabaseStats.DatabaseName, 0, short.MaxValue);
            using(var connection = new SqlConnection(connectionString))
            {
                connection.Open();
                using(var sqlCommand =  connection.CreateCommand())
                {
                    switch(databaseType)
                    {
                        case DatabaseType.WM:
                            // The columns must be named DatabaseName and IsActive, the names the
                            // reader below uses. WM and TB bins are never marked active.
                            sqlCommand.CommandText = "SELECT BinDBName AS [DatabaseName], 0 AS [IsActive] FROM Bin WITH (NOLOCK)";
                            break;

                        case DatabaseType.TB:
                            sqlCommand.CommandText = "SELECT DatabaseName, 0 AS [IsActive] FROM Bin WITH (NOLOCK)";
                            break;

                        case DatabaseType.KC:
                            // The LEFT JOIN keeps every bin. IsActive is 1 only where BinIntId
                            // matches a BinConfiguration ActiveBinIntID, and 0 otherwise.
                            sqlCommand.CommandText = @"
                        SELECT DatabaseName,
                               CASE WHEN c.ActiveBinIntID IS NULL
                                        THEN    0
                                    ELSE        1
                                END                             AS [IsActive]
                          FROM Bin WITH (NOLOCK)
                          LEFT OUTER JOIN BinConfiguration c
                            ON ( c.ActiveBinIntID = Bin.BinIntId )";
                            break;
                    }

                    sqlCommand.CommandType = System.Data.CommandType.Text;
                    sqlCommand.Parameters.Clear();

                    using (var sqlDataReader = sqlCommand.ExecuteReader())
                    {
                        while (sqlDataReader.Read())
                        {
                            // Convert.ToBoolean turns 0 into false and any nonzero integer into
                            // true.
                            DatabaseStats dbStats = new DatabaseStats
                            {
                                DatabaseName = sqlDataReader["DatabaseName"].ToString(),
                                IsActiveBin = Convert.ToBoolean(sqlDataReader["IsActive"])
                            };

                            databases.Add(dbStats);
                        }
                    }
                }
            }
            return databases;
        }
        #endregion

    }   // end of class DatabaseStatsModelFactory
}
