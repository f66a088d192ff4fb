/*
 * Data access for the tickmark database: reading, writing, id allocation and existence checks,
 * plus schema checks.
 */
using System.Collections.Generic;

namespace Galdalin.TrialBalance.BL.Tickmarks
{
    public interface ITickmarkData
    {
        string TickmarkDatabaseDirectory { get; }

        string TickmarkMdbPath { get; }

        List<TickmarkDataModel> AllTickmarks();

        /// <summary>
        /// Insert, update and delete each return an int rather than the record.
        /// </summary>
        int InsertNewTickmark(int tickmarkId, string name, string description, string filename);

        int UpdateTickmark(int tickmarkId, string name, string description, string filename);

        int DeleteTickmark(int tickmarkId);

        int NewTickmarkId();

        bool TickmarkExists(int tickmarkId);

        /// <summary>
        /// The nullable id names a tickmark to leave out of the name check.
        /// </summary>
        bool TickmarkNameIsUsed(int? excludeTickmarkId, string name);

        bool SchemaIsValid(string tickmarkMdbPath);

        /// <summary>
        /// Used together, ShowIndexColumnExists and AddShowIndexColumn let a caller add the
        /// ShowIndex column only when it is absent.
        /// </summary>
        bool ShowIndexColumnExists();

        void AddShowIndexColumn();
    }
}
