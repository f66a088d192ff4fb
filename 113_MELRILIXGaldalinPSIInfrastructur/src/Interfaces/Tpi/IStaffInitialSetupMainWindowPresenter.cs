using MELRILIX.Galdalin.TPI.SDK.Staff;
using MELRILIX.Galdalin.TPI.SDK.Staff.Interfaces;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi
{
    /// <summary>
    /// Provides common methods for the staff initial setup main window presenter
    /// </summary>
    public interface IStaffInitialSetupMainWindowPresenter : IInitialSetupMainWindowPresenter, IPresenter
    {
        /// <summary>
        /// Gets the total number of staff in the specified excel sheet
        /// </summary>
        /// <param name="excelFileName">Excel File Name</param>
        /// <param name="workSheet">Work Sheet Name</param>
        /// <returns>Total staff</returns>
        int TotalStaff(string excelFileName, string workSheet);

        /// <summary>
        /// Adds staff
        /// </summary>
        /// <param name="schemaValidationResult">Schema validation Result</param>
        /// <param name="callBack">Import Callback</param>
        /// <returns>Import Status</returns>
        IImportResult AddStaff(IValidationResult schemaValidationResult, ImportEventHandler callBack);

        /// <summary>
        /// Updates staff
        /// </summary>
        /// <param name="schemaValidationResult">Schema validation Result</param>
        /// <param name="importCallBack">Import Callback</param>
        /// <returns>Import Status</returns>
        IImportResult UpdateStaff(IValidationResult schemaValidationResult, ImportEventHandler importCallBack);

        /// <summary>
        /// Export staff based on criteria as minimal data.
        /// </summary>
        /// <param name="exportCallBack">Export Callback</param>
        /// <param name="exportCriteria">Filter criteria</param>
        /// <returns>Export result</returns>
        BasicStaffDataExportResult ExportStaffMinimalData(ExportEventHandler exportCallBack, IExportCriteria exportCriteria);

        /// <summary>
        /// Gets the total number of staff in the specified xml data contract
        /// </summary>
        /// <param name="xmlDataContract">Xml Data Contract</param>
        /// <returns>Total staff</returns>
        int TotalStaff(string xmlDataContract);

        /// <summary>
        /// Export staff based on criteria.
        /// </summary>
        /// <param name="exportCallBack">Export Callback</param>
        /// <param name="exportCriteria">Export Criteria</param>
        /// <returns>Export result</returns>
        IStaffExportResult ExportStaff(ExportEventHandler exportCallBack, IExportCriteria exportCriteria);
    }
}
