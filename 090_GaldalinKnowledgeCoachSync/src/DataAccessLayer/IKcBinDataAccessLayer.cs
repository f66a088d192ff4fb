using Galdalin.CommonLibrary.Infrastructure.Sync.DataAccessLayer;
using System;
using System.Collections.Generic;

namespace Galdalin.KnowledgeCoach.Sync.DataAccessLayer
{
    public interface IKcBinDataAccessLayer : IDataAccessLayer, IDisposable
    {
        /// <summary>
        /// Checks if the current version of DAL is the minimum version required by the manager across all installed B-ins and CC's.
        /// </summary>
        /// <returns>True, if everything is in sync mode; otherwise false, returns the major version and first version along with CC/title names and versions
        /// in parameter for execption message creation.</returns>
        /// <remarks>This functionality will ensure that only the compatible versions of the B-ins, CC's and manager are in sync.</remarks>
        bool CheckMinimumVersionsForSync(out string errorMessage);
        int GetSyncVersion(Guid binder, Guid workpaper);

        // Returns true if no rows are affected indicating that force push has occurred, so that prefetch can be skipped.
        // The actual skip flag will be set by calling GetSyncVersion on each tool.
        bool UpdateSyncVersion(Guid binder, Guid workpaper);
        Guid GetPrimaryTitleVersionId(Guid binder);
        void SetPrimaryTitleVersionId(Guid binder, Guid primaryTitleVersionId);
        List<Guid> GetBinderTitles(Guid binder);
        /// <summary>
        /// All four values come back together as out parameters so a matching instance can be
        /// looked up with DoesWorkpaperInstanceExist.
        /// </summary>
        void GetWorkpaperInstanceInformation(Guid binder, Guid workpaper, out Guid titleVersionId, out string workpaperDefinitionId, out string associationId, out string majorContainerList);

        /// <summary>
        /// Takes the content layer as an argument, so title lookups run against the content store
        /// while the instance match runs against this bin store.
        /// </summary>
        bool DoesWorkpaperInstanceExist(IKcContentDataAccessLayer contentDal, Guid binder, Guid titleVersionId,
            string workpaperDefinitionId, string associationId, string majorContainerList,
            out Guid workpaper);

        Guid GetWorkpaperTitleVersionId(Guid binder, Guid workpaper);
        /// <summary>
        /// The binder is created with its primary title version already set;
        /// SetPrimaryTitleVersionId changes it later.
        /// </summary>
        void CreateBinder(Guid binder, Guid primaryTitleVersionId);
        void DeleteBinder(Guid binder);
        /// <summary>
        /// lastWorkpaperDeleted reports whether this deletion left the binder with no workpapers,
        /// so the caller can decide whether to delete the binder too.
        /// </summary>
        void DeleteWorkpaper(Guid binder, Guid workpaper, out bool lastWorkpaperDeleted);
    }
}
