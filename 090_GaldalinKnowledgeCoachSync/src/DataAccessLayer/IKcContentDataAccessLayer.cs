using Galdalin.CommonLibrary.Infrastructure.Sync.DataAccessLayer;
using System;

namespace Galdalin.KnowledgeCoach.Sync.DataAccessLayer
{
    /// <summary>
    /// Content data access for title versions, covering their existence, validity, base title and
    /// lineage.
    /// </summary>
    public interface IKcContentDataAccessLayer : IDataAccessLayer, IDisposable
    {
        /// <summary>
        /// Checks if the current version of DAL is the minimum version required by the manager across all installed CC's.
        /// </summary>
        /// <returns>True, if everything is in sync mode; otherwise false, returns the major version and first version along with CC names and versions
        /// in parameter for execption message creation.</returns>
        /// <remarks>This functionality will ensure that only the compatible versions of the CC's and manager are in sync.</remarks>
        bool CheckMinimumVersionsForSync(out string errorMessage);
        void DeleteTitle(Guid titleVersionId);
        /// <summary>
        /// Returns the base title for a title version, for use alongside the ancestor check.
        /// </summary>
        Guid GetBaseTitle(Guid titleVersionId);
        void GetTitleInformation(Guid titleVersionId, out string titleName, out string titleVersion);

        /// <summary>
        /// Verifies whether the specified title version is the ancestor of the specified descendent title version.
        /// </summary>
        /// <param name="titleVersionDescendent">Id of the title version that is determined as the descendent.</param>
        /// <param name="titleVersionAncestor">Id of the title version that is determined as the ancestor.</param>
        /// <returns>True indicates that the specified version is a true ancestor.  False otherwise.</returns>
        bool IsTitleVersionAncestorOfTitleVersion(Guid titleVersionDescendent, Guid titleVersionAncestor);
        /// <summary>
        /// Existence and validity are separate checks, so a title version can exist and still fail
        /// IsTitleVersionValid.
        /// </summary>
        bool IsTitleVersionExists(Guid titleVersionId);
        bool IsTitleVersionValid(Guid titleVersionId);
    }
}
