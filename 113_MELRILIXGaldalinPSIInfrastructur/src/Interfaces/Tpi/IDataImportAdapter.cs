/*
 * Client import adapter built on IDataImportCommon. It adds or updates clients from a validation
 * result, imports or updates serialized client data for a client type, office and business unit,
 * and fetches, filters or exports clients.
 */
using System;
using System.Data;

using MELRILIX.Galdalin.PSI.Infrastructure.Constants.Tpi;
using MELRILIX.Galdalin.TPI.SDK.Client;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi
{
    public interface IDataImportAdapter : IDataImportCommon
    {
        IImportResult AddClients(IValidationResult validationResult, ImportEventHandler callBack);

        IImportResult UpdateClients(IValidationResult validationResult, ImportEventHandler callBack, bool updateConflicts);

        void ImportData(String serializedClientsData, ClientType clientType, Guid officeGuid, Guid businessGuid);

        void UpdateData(String serializedClientsData, ClientType clientType, Guid officeGuid, Guid businessGuid);

        /// <summary>
        /// totalRecordCount is an out int. Its value has the type ExportClientsToFile takes as
        /// totalRecordCount, alongside the page size.
        /// </summary>
        ClientExportResult GetClientsForExport(ImportEventHandler importCallBack, int pageIndex, int pageSize, bool hasToBeReinitialized, out int totalRecordCount);

        DataTable GetClientsByFilter(string filter);

        bool ExportClientsToFile(ExportType exportType, string fileName, int totalRecordCount, int pageSize, ExportEventHandler exportCallBack);
    }
}
