/*
 * Holds the statistics for one database type at one location: a single admin entry, a list of bin
 * entries, a list of all databases, and a template entry for the bins.
 */
using System.Collections.Generic;

using Galdalin.Engagement.BL.Entities.Extensions;

namespace BinMaintenanceMgr.Statistics
{
    #region Model

    /// <summary>
    /// Internal container that stores database statistics
    /// </summary>
    internal class DatabaseStatsModel
    {
        #region Constructors
        /// <summary>
        /// Every list and entry starts out empty rather than null, so callers can add items or set
        /// fields right after construction without null checks.
        /// </summary>
        public DatabaseStatsModel(DatabaseType databaseType, DatabaseLocation databaseLocation)
        {
            this.DatabaseType = databaseType;
            this.Admin = new DatabaseStats();
            this.Bins = new List<DatabaseStats>();
            this.AllDatabases = new List<DatabaseStats>();
            this.BinDatabasesStatsTemplate = new DatabaseStats();
            this.DatabaseLocation = databaseLocation;
        }
        #endregion

        #region Properties
        public DatabaseType DatabaseType { get; set; }
        public DatabaseLocation DatabaseLocation { get; set; }
        public DatabaseStats Admin { get; set; }
        public List<DatabaseStats> Bins { get; set; }
        public List<DatabaseStats> AllDatabases { get; set; }
        public DatabaseStats BinDatabasesStatsTemplate { get; set; }
        #endregion
    }
    #endregion
}
