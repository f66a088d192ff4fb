using System;
using System.Linq;
using System.Security.Principal;
using Microsoft.Practices.CompositeUI;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi
{
    /// <summary>
    /// Provides common methods for TPIConsumerMessageHandler
    /// </summary>
    public interface ITPIConsumerMessageHandler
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
        /// Adds the specified clients from create template and returns failed import records report
        /// </summary>
        /// <param name="sourceProcessorId">The source processor id.</param>
        /// <param name="targetProcessorId">The target processor id.</param>
        /// <param name="SessionGuid">The session GUID.</param>
        /// <param name="templateFilePath">The template file path.</param>
        /// <returns>Failed import records report</returns>
        string AddClientsWithTemplate(Int32 sourceProcessorId, Int32 targetProcessorId, string SessionGuid, string templateFilePath);

        /// <summary>
        /// Adds the specified clients data and returns failed import records report
        /// </summary>
        /// <param name="sourceProcessorId">The source processor id.</param>
        /// <param name="targetProcessorId">The target processor id.</param>
        /// <param name="SessionGuid">The session GUID.</param>
        /// <param name="dataType">Type of the data.</param>
        /// <param name="data">The data.</param>
        /// <param name="clientType">Type of the client.</param>
        /// <param name="templatePath">The template path.</param>
        /// <param name="silentMode">if set to <c>true</c> [silent mode].</param>
        /// <returns>Failed import records report</returns>
        string AddClientsWithData(Int32 sourceProcessorId, Int32 targetProcessorId, string SessionGuid, Int32 dataType, string data, string clientType, string templatePath, bool silentMode);

        /// <summary>
        /// Creates the template.
        /// </summary>
        /// <param name="sourceProcessorId">The source processor id.</param>
        /// <param name="targetProcessorId">The target processor id.</param>
        /// <param name="SessionGuid">The session GUID.</param>
        /// <param name="dataType">Type of the data.</param>
        /// <param name="data">The data.</param>
        /// <param name="clientType">Type of the client.</param>
        /// <param name="templatePath">The template path.</param>
        void CreateTemplate(Int32 sourceProcessorId, Int32 targetProcessorId, string SessionGuid, Int32 dataType, string data, string clientType, string templatePath);

        /// <summary>
        /// Updates the specified clients from create template and returns failed import records report
        /// </summary>
        /// <param name="sourceProcessorId">The source processor id.</param>
        /// <param name="targetProcessorId">The target processor id.</param>
        /// <param name="SessionGuid">The session GUID</param>
        /// <param name="templateFilePath">The template file path.</param>
        /// <returns>Failed import records report</returns>
        string UpdateClientsWithTemplate(Int32 sourceProcessorId, Int32 targetProcessorId, string SessionGuid, string templateFilePath);

        /// <summary>
        /// Updates the specified clients from data and returns failed import records report.
        /// </summary>
        /// <param name="sourceProcessorId">The source processor id.</param>
        /// <param name="targetProcessorId">The target processor id.</param>
        /// <param name="SessionGuid">The session GUID.</param>
        /// <param name="dataType">Type of the data.</param>
        /// <param name="data">The data.</param>
        /// <param name="clientType">Type of the client.</param>
        /// <param name="templatePath">The template path.</param>
        /// <param name="silentMode">if set to <c>true</c> [silent mode].</param>
        /// <returns>
        /// Failed import records report
        /// </returns>
        string UpdateClientsWithData(Int32 sourceProcessorId, Int32 targetProcessorId, string SessionGuid, Int32 dataType, string data, string clientType, string templatePath, bool silentMode);

        /// <summary>
        /// Exports the clients.
        /// </summary>
        /// <param name="sourceProcessorId">The source processor id.</param>
        /// <param name="targetProcessorId">The target processor id.</param>
        /// <param name="SessionGuid">The session GUID.</param>
        /// <param name="exportType">Type of the export.</param>
        /// <param name="data">The data.</param>
        /// <param name="silentMode">if set to <c>true</c> [silent mode].</param>
        /// <returns>Failed records report on export error.</returns>
        string ExportClients(Int32 sourceProcessorId, Int32 targetProcessorId, string SessionGuid, Int32 exportType, string data,  bool silentMode);
        /// <summary>
        /// File-based overload: exports to outputFilePath using a template rather than returning
        /// data built from a request string.
        /// </summary>
        string ExportClients(Int32 sourceProcessorId, Int32 targetProcessorId, string sessionGuid, string clientType, Int32 exportType, string templateFilePath, string outputFilePath, bool silentMode);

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
