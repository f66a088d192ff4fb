/*
 * Presenter for the client setup window. It counts clients in an Excel sheet or an XML contract,
 * adds or updates clients from a schema validation result through an ImportEventHandler callback,
 * and fetches clients for export page by page.
 */
using Melrilix.ProSystemFx.GaldalinExceptions;

using MELRILIX.Galdalin.PSI.Infrastructure.Constants.Tpi;
using MELRILIX.Galdalin.TPI.SDK.Client;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi
{
    public interface IClientInitialSetupMainWindowPresenter : IInitialSetupMainWindowPresenter, IPresenter
    {
        int TotalClients(string excelFileName, string workSheet);

        IImportResult AddClients(IValidationResult schemaValidationResult, ImportEventHandler callBack);

        IImportResult UpdateClients(IValidationResult schemaValidationResult, ImportEventHandler callBack, bool updateConficts);

        int TotalClients(string xmlDataContract);

        /// <summary>
        /// totalRecordCount is an out parameter, so each page request also returns the full count
        /// alongside the page picked by pageIndex and pageSize.
        /// </summary>
        ClientExportResult GetClientsForExport(ImportEventHandler importCallBack, int pageIndex, int pageSize, out int totalRecordCount);
    }
}
