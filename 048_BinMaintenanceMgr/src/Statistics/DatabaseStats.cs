// The statistics model of one database (its name, whether it is the active KC bin, the stored procedures to run
// on it and how they went), named by DatabaseStatsModel, DatabaseStatsModelFactory and StatisticsUpdator; its
// source is not in the tree.
using System.Collections.Generic;

namespace BinMaintenanceMgr.Statistics
{
    internal class DatabaseStats
    {
        public DatabaseStats()
        {
            DatabaseName = string.Empty;
            ErrorMessage = string.Empty;
            SqlOperations = new List<SqlOperation>();
        }

        public string DatabaseName { get; set; }
        public bool IsActiveBin { get; set; }
        public List<SqlOperation> SqlOperations { get; set; }
        public bool Succeeded { get; set; }
        public string ErrorMessage { get; set; }

        /// <summary>A copy with its own list of the same operations, so operations added to the template later
        /// reach no copy.</summary>
        public DatabaseStats Clone()
        {
            return new DatabaseStats
            {
                DatabaseName = DatabaseName,
                IsActiveBin = IsActiveBin,
                SqlOperations = new List<SqlOperation>(SqlOperations),
                Succeeded = Succeeded,
                ErrorMessage = ErrorMessage
            };
        }
    }
}
