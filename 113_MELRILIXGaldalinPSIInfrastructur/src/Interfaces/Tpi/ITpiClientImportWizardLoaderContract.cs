using System;
using System.Linq;
using MELRILIX.Galdalin.TPI.SDK.Client;
using System.Xml;
using MELRILIX.Galdalin.PSI.Infrastructure.Constants.Tpi;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi
{
    /// <summary>
    /// Provides common to load TpiClientImportWizardLoaderContract
    /// </summary>
    public interface ITpiClientImportWizardLoaderContract
    {
        /// <summary>
        /// Adds the clients with template.
        /// </summary>
        /// <param name="templateFilePath">The template file path.</param>
        /// <param name="sessionGuid">The session GUID.</param>
        /// <returns></returns>
        string AddClientsWithTemplate(string templateFilePath, string sessionGuid);

        /// <summary>
        /// Adds the clients with excel.
        /// </summary>
        /// <param name="excelFilePath">The excel file path.</param>
        /// <param name="clientType">Type of the client.</param>
        /// <param name="templateFilePath">The template file path.</param>
        /// <param name="silentMode">if set to <c>true</c> [silent mode].</param>
        /// <param name="sessionGuid">The session GUID.</param>
        /// <returns></returns>
        string AddClientsWithExcel(string excelFilePath, ClientType clientType, string templateFilePath, bool silentMode, string sessionGuid);
        

        /// <summary>
        /// Adds the clients with XML.
        /// </summary>
        /// <param name="xmlClientList">The XML client list.</param>
        /// <param name="clientType">Type of the client.</param>
        /// <param name="templateFilePath">The template file path.</param>
        /// <param name="silentMode">if set to <c>true</c> [silent mode].</param>
        /// <param name="sessionGuid">The session GUID.</param>
        /// <returns></returns>
        String AddClientsWithXml(XmlDocument xmlClientList, ClientType clientType, string templateFilePath, bool silentMode, string sessionGuid);

        /// <summary>
        /// Adds the clients with data contract.
        /// </summary>
        /// <param name="serializedDataContract">The serialized data contract.</param>
        /// <param name="clientType">Type of the client.</param>
        /// <param name="sessionGuid">The session GUID.</param>
        /// <returns></returns>
        string AddClientsWithDataContract(string serializedDataContract, ClientType clientType, string sessionGuid);


        /// <summary>
        /// Creates the template with excel.
        /// </summary>
        /// <param name="excelFilePath">The excel file path.</param>
        /// <param name="clientType">Type of the client.</param>
        /// <param name="templateFilePath">The template file path.</param>
        /// <param name="sessionGuid">The session GUID.</param>
        void CreateTemplateWithExcel(string excelFilePath, ClientType clientType, string templateFilePath, string sessionGuid);

        /// <summary>
        /// Creates the template with XML.
        /// </summary>
        /// <param name="xmlClientList">The XML client list.</param>
        /// <param name="clientType">Type of the client.</param>
        /// <param name="templateFilePath">The template file path.</param>
        /// <param name="sessionGuid">The session GUID.</param>
        void CreateTemplateWithXml(XmlDocument xmlClientList, ClientType clientType, string templateFilePath, string sessionGuid);

        /// <summary>
        /// Updates the clients with template file.
        /// </summary>
        /// <param name="templateFilePath">The template file path.</param>
        /// <param name="sessionGuid">The session GUID.</param>
        /// <returns></returns>
        string UpdateClientsWithTemplate(string templateFilePath, string sessionGuid);

        /// <summary>
        /// Updates the clients with excel.
        /// </summary>
        /// <param name="excelFilePath">The excel file path.</param>
        /// <param name="clientType">Type of the client.</param>
        /// <param name="templateFilePath">The template file path.</param>
        /// <param name="silentMode">if set to <c>true</c> [silent mode].</param>
        /// <param name="sessionGuid">The session GUID.</param>
        /// <returns></returns>
        string UpdateClientsWithExcel(string excelFilePath, ClientType clientType, string templateFilePath, bool silentMode, string sessionGuid);

        /// <summary>
        /// Updates the clients with XML.
        /// </summary>
        /// <param name="xmlClientList">The XML client list.</param>
        /// <param name="clientType">Type of the client.</param>
        /// <param name="templateFilePath">The template file path.</param>
        /// <param name="silentMode">if set to <c>true</c> [silent mode].</param>
        /// <param name="sessionGuid">The session GUID.</param>
        /// <returns></returns>
        String UpdateClientsWithXml(XmlDocument xmlClientList, ClientType clientType, string templateFilePath, bool silentMode, string sessionGuid);

        /// <summary>
        /// Updates the clients with data contrac.
        /// </summary>
        /// <param name="serializedDataContract">The serialized data contract.</param>
        /// <param name="clientType">Type of the client.</param>
        /// <returns></returns>
        string UpdateClientsWithDataContract(string serializedDataContract, ClientType clientType);

        /// <summary>
        /// Exports the clients from data contract
        /// </summary>
        /// <param name="data">Export data contract</param>
        /// <param name="silentMode">if set to <c>true</c> [silent mode].</param>
        /// <param name="sessionGuid">The session GUID.</param>
        /// <returns>Serialized export data</returns>
        string ExportClients(string data, bool silentMode, string sessionGuid);
        /// <summary>
        /// File-based export that takes typed enums; the Int32 overloads below take the raw numeric
        /// codes from outside callers.
        /// </summary>
        string ExportClients(ClientType clientType, ExportType exportType, string templateFilePath, string outputFilePath, bool silentMode, string sessionGuid);

        /// <summary>
        /// Request-based entry points: the data type or export type arrives as Int32, and the
        /// request body is a serialized string.
        /// </summary>
        void CreateTemplate(Int32 dataType, string createTemplateRequest, string sessionGuid);
        /// <summary>
        /// Returns a string report in the same way as the other add methods.
        /// </summary>
        string AddClients(Int32 dataType, string importRequest, string sessionGuid);
        string UpdateClients(Int32 dataType, string importRequest, string sessionGuid);
        /// <summary>
        /// The export code is passed as Int32 here and as ExportType in the file overload above.
        /// </summary>
        String ExportClients(Int32 exportType, string exportRequest, string sessionGuid);

    }
}
