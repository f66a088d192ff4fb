using System;
using System.Linq;
using MELRILIX.Galdalin.TPI.SDK.Client;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi
{
    /// <summary>
    /// Provides common methods for TpiServiceContract
    /// </summary>
    public interface ITpiServiceContract
    {
        #region Client Import/Export
        /// <summary>
        /// Adds the clients by using specified template.
        /// </summary>
        /// <param name="sourceProcessorId">The source processor id.</param>
        /// <param name="targetProcessorId">The target processor id.</param>
        /// <param name="templateFilePath">The template file path.</param>
        /// <param name="sessionGuid">The session GUID.</param>
        /// <returns></returns>
        String AddClientsWithTemplate(int sourceProcessorId, int targetProcessorId, string templateFilePath, string sessionGuid);

        /// <summary>
        /// Adds the clients with specified data.
        /// </summary>
        /// <param name="sourceProcessorId">The source processor id.</param>
        /// <param name="targetProcessorId">The target processor id.</param>
        /// <param name="dataType">Type of the data.</param>
        /// <param name="data">The data.</param>
        /// <param name="clientType">Type of the client.</param>
        /// <param name="templatePath">The template path.</param>
        /// <param name="silentMode">if set to <c>true</c> [silent mode].</param>
        /// <param name="sessionGuid">The session GUID.</param>
        /// <returns></returns>
        string AddClientsWithData(int sourceProcessorId, int targetProcessorId, Int32 dataType, string data, ClientType clientType, string templatePath, bool silentMode, string sessionGuid);

        /// <summary>
        /// Creates the Session specific Template.
        /// </summary>
        /// <param name="sourceProcessorId">The source processor id.</param>
        /// <param name="targetProcessorId">The target processor id.</param>
        /// <param name="dataType">Type of the data.</param>
        /// <param name="data">The data.</param>
        /// <param name="clientType">Type of the client.</param>
        /// <param name="templatePath">The template path.</param>
        /// <param name="sessionGuid">The session GUID.</param>
        void CreateTemplate(int sourceProcessorId, int targetProcessorId, Int32 dataType, string data, ClientType clientType, string templatePath, string sessionGuid);

        /// <summary>
        /// Updates the clients with the specified template.
        /// </summary>
        /// <param name="sourceProcessorId">The source processor id.</param>
        /// <param name="targetProcessorId">The target processor id.</param>
        /// <param name="templateFilePath">The template file path.</param>
        /// <param name="sessionGuid">The session GUID.</param>
        /// <returns></returns>
        String UpdateClientsWithTemplate(int sourceProcessorId, int targetProcessorId, string templateFilePath, string sessionGuid);

        /// <summary>
        /// Updates the clients with the specified data.
        /// </summary>
        /// <param name="sourceProcessorId">The source processor id.</param>
        /// <param name="targetProcessorId">The target processor id.</param>
        /// <param name="dataType">Type of the data.</param>
        /// <param name="data">The data.</param>
        /// <param name="clientType">Type of the client.</param>
        /// <param name="templatePath">The template path.</param>
        /// <param name="silentMode">if set to <c>true</c> [silent mode].</param>
        /// <param name="sessionGuid">The session GUID.</param>
        /// <returns></returns>
        string UpdateClientsWithData(int sourceProcessorId, int targetProcessorId, Int32 dataType, string data, ClientType clientType, string templatePath, bool silentMode, string sessionGuid);

        /// <summary>
        /// Exports the clients.
        /// </summary>
        /// <param name="sourceProcessorId">The source processor id.</param>
        /// <param name="targetProcessorId">The target processor id.</param>
        /// <param name="exportType">Type of the export.</param>
        /// <param name="data">The data.</param>
        /// <param name="silentMode">if set to <c>true</c> [silent mode].</param>
        /// <param name="sessionGuid">The session GUID.</param>
        /// <returns></returns>
        String ExportClients(int sourceProcessorId, int targetProcessorId, Int32 exportType, string data, bool silentMode, string sessionGuid);
        /// <summary>
        /// Session GUID comes third here but last in the other overloads; check the argument order
        /// when you call it.
        /// </summary>
        String ExportClients(Int32 sourceProcessorId, Int32 targetProcessorId, string sessionGuid, ClientType clientType, ExportType exportType, string templateFilePath, string outputFilePath, bool silentMode);

        /// <summary>
        /// Gets the firm common attributes.
        /// </summary>
        /// <param name="sourceProcessorId">The source processor id.</param>
        /// <param name="targetProcessorId">The target processor id.</param>
        /// <param name="attributeType">Type of the attribute.</param>
        /// <param name="filterCriteria">The filter criteria.</param>
        /// <param name="silentMode">if set to <c>true</c> [silent mode].</param>
        /// <returns></returns>
        string GetFirmCommonAttributes(Int32 sourceProcessorId, Int32 targetProcessorId, Int32 attributeType, string filterCriteria, bool silentMode);

        #endregion
        #region Staff Import/Export
        /// <summary>
        /// Creates Staff template with data contract along with source and target PSI ProcessorId
        /// </summary>
        /// <param name="sourceProcessorId">sourceProcessorId</param>
        /// <param name="targetProcessorId">targetProcessorId</param>
        /// <param name="dataType">One of the value from ServiceDataType</param>
        /// <param name="createTemplateRequest">createTemplateRequest</param>
        /// <param name="sessionGuid">sessionGuid</param>
        /// <returns></returns>
        void CreateStaffTemplate(int sourceProcessorId, int targetProcessorId, Int32 dataType, string createTemplateRequest, string sessionGuid);

        /// <summary>
        /// Import staff information using template
        /// </summary>
        /// <param name="sourceProcessorId">sourceProcessorId</param>
        /// <param name="targetProcessorId">targetProcessorId</param>
        /// <param name="templateFilePath">templateFilePath</param>
        /// <param name="sessionGuid">sessionGuid</param>
        /// <returns>Message information that contains failed staff summary and report path</returns>
        String AddStaffWithTemplate(int sourceProcessorId, int targetProcessorId, string templateFilePath, string sessionGuid);

        /// <summary>
        /// Add staff members from external source.
        /// </summary>
        /// <param name="sourceProcessorId">sourceProcessorId</param>
        /// <param name="targetProcessorId">targetProcessorId</param>
        /// <param name="dataType">dataType</param>
        /// <param name="data">data</param>
        /// <param name="templatePath">templateFilePath</param>
        /// <param name="silentMode">silentMode</param>
        /// <param name="sessionGuid">sessionGuid</param>
        /// <returns>Import result message</returns>
        string AddStaffWithData(int sourceProcessorId, int targetProcessorId, Int32 dataType, string data, string templatePath, bool silentMode, string sessionGuid);


        /// <summary>
        /// Update staff members with specified template
        /// </summary>
        /// <param name="sourceProcessorId">sourceProcessorId</param>
        /// <param name="targetProcessorId">targetProcessorId</param>
        /// <param name="templateFilePath">templateFilePath</param>
        /// <param name="sessionGuid">sessionGuid</param>
        /// <returns></returns>
        String UpdateStaffWithTemplate(int sourceProcessorId, int targetProcessorId, string templateFilePath, string sessionGuid);

        /// <summary>
        /// Update staff with specified data
        /// </summary>
        /// <param name="sourceProcessorId">sourceProcessorId</param>
        /// <param name="targetProcessorId">targetProcessorId</param>
        /// <param name="dataType">dataType</param>
        /// <param name="data">data</param>
        /// <param name="templatePath">templatePath</param>
        /// <param name="silentMode">silentMode</param>
        /// <param name="sessionGuid">sessionGuid</param>
        /// <returns></returns>
        string UpdateStaffWithData(int sourceProcessorId, int targetProcessorId, Int32 dataType, string data, string templatePath, bool silentMode, string sessionGuid);


        /// <summary>
        /// Export staff
        /// </summary>
        /// <param name="sourceProcessorId">sourceProcessorId</param>
        /// <param name="targetProcessorId">targetProcessorId</param>
        /// <param name="exportType">exportType</param>
        /// <param name="data">data</param>
        /// <param name="sessionGuid">sessionGuid</param>
        /// <returns></returns>
        String ExportStaff(int sourceProcessorId, int targetProcessorId, Int32 exportType, string data, string sessionGuid);
        #endregion

        /// <summary>
        /// Creates the Session specific Template.
        /// </summary>
        /// <param name="sourceProcessorId">The source processor id.</param>
        /// <param name="targetProcessorId">The target processor id.</param>
        /// <param name="dataType">Type of the data.</param>
        /// <param name="createTemplateRequest">The create template request.</param>
        /// <param name="sessionGuid">The session GUID.</param>
        void CreateTemplate(int sourceProcessorId, int targetProcessorId, Int32 dataType, string createTemplateRequest, string sessionGuid);
        /// <summary>
        /// Request-based variants; processor ids select source and target, and the request string
        /// carries the payload.
        /// </summary>
        string AddClients(Int32 sourceProcessorId, Int32 targetProcessorId, Int32 dataType, string importRequest, string sessionGuid);
        string UpdateClients(Int32 sourceProcessorId, Int32 targetProcessorId, Int32 dataType, string importRequest, string sessionGuid);
        /// <summary>
        /// Export code is a raw Int32, in the same way as dataType in AddClients and UpdateClients.
        /// </summary>
        String ExportClients(Int32 sourceProcessorId, Int32 targetProcessorId, Int32 exportType, string exportRequest, string sessionGuid);
    }
}
