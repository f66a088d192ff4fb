using System;
using System.Linq;
using MELRILIX.Galdalin.PSI.Infrastructure.Constants.Tpi;
using MELRILIX.Galdalin.TPI.SDK.Staff;
using MELRILIX.Galdalin.TPI.SDK.Staff.Interfaces;
using MELRILIX.Galdalin.TPI.SDK.Client;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi
{
    /// <summary>
    /// Provides common methods for StaffLookUp
    /// </summary>
    public interface IStaffDataImportAdapter : IDataImportCommon
    {
        /// <summary>
        /// Add Staff from Excel File or Xml Data Contract. 
        /// </summary>
        /// <param name="validationResult">Validation Result</param>
        /// <param name="callBack">Evenet Handler</param>
        /// <returns>Import Status</returns>
        IImportResult AddStaff(IValidationResult validationResult, ImportEventHandler callBack);

        /// <summary>
        /// Update Staff from Excel File or Xml Data Contract
        /// </summary>
        /// <param name="validationResult">Validation Result</param>
        /// <param name="callBack">Evenet Handler</param>
        /// <returns>Import Status</returns>
        IImportResult UpdateStaff(IValidationResult validationResult, ImportEventHandler callBack);

        /// <summary>
        /// Create template and import objects.
        /// </summary>
        /// <param name="serializedClientsData">Create objects</param>
        void ImportData(string serializedClientsData);

        /// <summary>
        /// Export staff based on criteria as minimal data. 
        /// </summary>
        /// <param name="exportCallBack">Export Callback</param>
        /// <param name="exportCriteria">Filter criteria</param>
        /// <returns>Export result</returns>
        BasicStaffDataExportResult ExportStaffMinimalData(ExportEventHandler exportCallBack, IExportCriteria exportCriteria);

        /// <summary>
        /// Export staff based on criteria. 
        /// </summary>
        /// <param name="exportCallBack">Export Callback</param>
        /// <param name="pageIndex">Current page index</param>
        /// <param name="pageSize">Page Size</param>
        /// <param name="hasToBeReinitialized">Has to be reinitialized</param>
        /// <returns>Export result</returns>
        IStaffExportResult ExportStaffData(ExportEventHandler exportCallBack, int pageIndex, int pageSize, bool hasToBeReinitialized);


        /// <summary>
        /// Exports the staff to file
        /// </summary>
        /// <param name="exportType">The export type.</param>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="totalRecordCount">The total number of staff members.</param>
        /// <param name="pageSize">Size of the page.</param>
        /// <param name="exportCallBack">The export call back.</param>
        /// <returns>
        /// True if successful; otherwise false.
        /// </returns>
        bool ExportStaffToFile(ExportType exportType, string fileName, Int32 totalRecordCount, Int32 pageSize, ExportEventHandler exportCallBack);

        /// <summary>
        /// Update Staff data from create template
        /// </summary>
        /// <param name="serializedClientsData"> Data Object </param>
        void UpdateData(string serializedClientsData);


        /// <summary>
        /// Gets Current Staff using Export Callback and Export Criteria
        /// </summary>
        /// <param name="exportCallBack">Export Callback</param>
        /// <param name="exportCriteria">Export Criteria</param>
        /// <returns>Export Result</returns>
        IStaffExportResult ExportStaff(ExportEventHandler exportCallBack, IExportCriteria exportCriteria);        
    }
}
