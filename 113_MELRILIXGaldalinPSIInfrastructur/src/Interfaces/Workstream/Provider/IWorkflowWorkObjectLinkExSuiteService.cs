/*
 * Declares provider calls that link a work object to a project and open its route sheet, each
 * taking a prior-year work object id and metadata.
 */
using System;
using MELRILIX.Galdalin.PSI.Infrastructure.Constants.Workstream;
using MELRILIX.Galdalin.PSI.Infrastructure.Provider.Common;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Workstream.Provider
{
    public interface IWorkflowWorkObjectLinkExSuiteService
    {
        /// <summary>
        /// Ids are plain Guids rather than the Guid? of the consumer contracts, so each must have a
        /// value.
        /// </summary>
        void LinkToProject(Guid clientId, Guid workObjectId, int workObjectType, Guid projectTypeId, Guid projectMasterId, string returnId, string returnVersionDescription, bool isLinkToProject, Guid priorYearWorkobjectId, MetadataBaseDataContract metadata);
        void OpenRouteSheet(Guid workObjectId, Guid clientId, Guid projectId, Guid priorYearWorkobjectId, MetadataBaseDataContract metadata);
        void OpenRouteSheet(Guid workObjectId, Guid clientId, Guid projectId, WorkObjectRights workObjectRights, Guid priorYearWorkobjectId, MetadataBaseDataContract metadata);
    }
}
