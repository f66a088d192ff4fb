using System;
using System.Security.Principal;
using Microsoft.Practices.CompositeUI;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi
{
    /// <summary>
    /// Provides common methods for TPIFirmConsumerMessageHandler
    /// </summary>
    public interface ITPIFirmConsumerMessageHandler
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
        /// Gets the firm common attributes.
        /// </summary>
        /// <param name="sourceProcessorId">The source processor id.</param>
        /// <param name="targetProcessorId">The target processor id.</param>
        /// <param name="sessionGuid">The session GUID.</param>
        /// <param name="attributeType">Type of the attribute.</param>
        /// <param name="filterCriteria">The filter criteria.</param>
        /// <param name="silentMode">if set to <c>true</c> [silent mode].</param>
        /// <returns>Serialized Contract of FirmConfiguredLookUp.</returns>
        string GetFirmCommonAttributes(Int32 sourceProcessorId, Int32 targetProcessorId, string sessionGuid, Int32 attributeType, string filterCriteria, bool silentMode);

        /// <summary>
        /// Validates the session GUID.
        /// </summary>
        /// <param name="SessionGuid">The session GUID.</param>
        bool ValidateSessionGuid(String SessionGuid);
    }
}
