using Galdalin.CommonLibrary.Infrastructure.Sync.DataAccessLayer;
using System;

namespace Galdalin.KnowledgeCoach.Sync.DataAccessLayer
{
    /// <summary>
    /// Admin-level data access for binder records; also resolves which bin database holds a binder
    /// and hands back a data access layer for it.
    /// </summary>
    interface IKcAdminDataAccessLayer : IDataAccessLayer, IDisposable
    {
        /// <summary>
        /// Checks if the current version of DAL is the minimum version required by the manager across all installed B-ins.
        /// </summary>
        /// <returns>True, if everything is in sync mode; otherwise false, returns the major version and first version along with CC/title names and versions
        /// in parameter for execption message creation.</returns>
        /// <remarks>This functionality will ensure that only the compatible versions of the B-ins, CC's and manager are in sync.</remarks>
        bool CheckMinimumVersionsForSync(out string errorMessage);
        void CreateBinderAdminRecord(Guid binder);

        void DeleteBinderAdminRecord(Guid binder);

        /// <summary>
        /// Paired with GetBinDalByDatabaseName to reach the bin store that owns a given binder.
        /// </summary>
        string GetBinDatabaseNameForBinder(Guid binder);

        /// <summary>
        /// The returned layer is IDisposable, so the caller disposes it.
        /// </summary>
        IKcBinDataAccessLayer GetBinDalByDatabaseName(string databaseName);
    }
}
