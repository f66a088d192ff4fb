using MELRILIX.Galdalin.PSI.Infrastructure.Constants.Tpi;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi
{
    /// <summary>
    /// Provides Common methods for Tax&Practice Schema Map
    /// </summary>
    public interface ITpiSchemaMapPresenter : ISchemaMapPresenter, IPresenter
    {
        /// <summary>
        /// Saves the template
        /// </summary>
        /// <param name="templateData">Template Data to be saved</param>
        /// <param name="fileName">File name</param>
        /// <param name="filePath">File Path</param>
        /// <returns>True if saved successfullyelse False</returns>
        bool SaveTemplate(ITemplateDataCommon templateData, string fileName, string filePath);  

        /// <summary>
        /// Gets the total number of records
        /// </summary>
        /// <returns>Total Records</returns>
        int GetTotalRecords();
        /// <summary>
        /// Runs the diagnostics
        /// </summary>
        /// <param name="schemaValidationResult">Schema validation Result</param>
        /// <param name="callBack">Instance of SchemaMapStatusCallBack</param>
        /// <returns>Run diagnostics status</returns>
        IImportResult RunDiagnostics(IValidationResult schemaValidationResult, ImportEventHandler callBack);

        /// <summary>
        /// Performs the import 
        /// </summary>
        /// <param name="schemaValidationResult">Schema validation Result</param>
        /// <param name="callBack">Instance of SchemaMapStatusCallBack</param>
        /// <returns>Import Status</returns>
        IImportResult Import(IValidationResult schemaValidationResult, ImportEventHandler callBack);
    }
}
