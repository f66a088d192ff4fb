using System;
using System.Linq;
using System.Security.Principal;
using Microsoft.Practices.CompositeUI;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi.BatchClientLink
{
    /// <summary>
    /// Provides common methods for TPI BatchClientLinkConsumerMessageHandler
    /// </summary>
    public interface ITPIBatchClientLinkConsumerMsgHandler
    {
        /// <summary>
        /// Initializes the specified principal.
        /// </summary>
        /// <param name="principal">The principal.</param>
        void Init(GenericPrincipal principal);

        /// <summary>
        /// Sets the root work item.
        /// </summary>
        /// <param name="rootWorkItem">The root work item.</param>
        void SetRootWorkItem(WorkItem rootWorkItem);

        /// <summary>
        /// Validates the session GUID.
        /// </summary>
        /// <param name="sessionGuid">The session GUID.</param>
        bool ValidateSessionGuid(String sessionGuid);

        /// <summary>
        /// Gets the source id by passing the source processor name.
        /// </summary>
        /// <param name="sessionGuid">The session GUID.</param>
        /// <param name="sourceProcessorName">Source Processor Name.</param>
        /// <returns>source processor system id</returns>
        int GetSourceProcessorSystemID(String sessionGuid, string sourceProcessorName);

        /// <summary>
        /// Gets the application sources from host.
        /// </summary>
        /// <param name="sessionGuid">The session GUID.</param>
        /// <returns>string</returns>
        string GetListOfSourceIDs(String sessionGuid);

        /// <summary>
        /// calls the host to link the entities
        /// </summary>
        /// <param name="sessionGuid">The session GUID.</param>
        /// <param name="sourceProcessorSystemID">Source Processor System ID.</param>
        /// <param name="entityType">Entity Type.</param>
        /// <param name="importFilePath">Import Filepath.</param>
        /// <param name="matchOption">Match Option</param>
        void LinkEntities(String sessionGuid, int sourceProcessorSystemID, Int32 entityType, string importFilePath, Int32 matchOption);

    }
}
