using System.Collections.Generic;
using System.Linq;
using MELRILIX.CommonUIFramework.Infrastructure.Interface.Services;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi.BatchClientLink
{
    /// <summary>
    /// Provides common methods for BatchClientLinkSetupPresenter
    /// </summary>
    public interface IBatchClientLinkSetupPresenter : IPresenter
    {
        /// <summary>
        /// Gets the Page Title
        /// </summary>
        string SetupPageTitle { get; }

        /// <summary>
        /// Gets or Sets the Source Applicaton's SystemId
        /// </summary>
        ISourceApplication SelectedSourceApp { get; set; }

        /// <summary>
        /// Gets or Sets the Selected Excel or CSV File Path 
        /// </summary>
        string SelectedExcelCSVFilePath { get; set; }

        /// <summary>
        /// Initializes the  BatchClientLinkSetupPage.
        /// </summary>
        IBatchClientResult Initialize();

        /// <summary>
        /// Saves the parameters for the BatchClientLink tool when repeatedly running the BatchClientLink command line & the session specific Template directory
        /// </summary>
        IBatchClientResult Save();

        /// <summary>
        /// Import a file (Excel or CSV).
        /// </summary>
        /// <returns>File Path either Excel or CSV</returns>
        string ImportFile();

        /// <summary>
        /// Reads the Excel or CSV File.
        /// </summary>
        /// <param name="fileName">File Name of Either Excel or CSV File</param>
        /// <returns>Result of the file read.</returns>
        IBatchClientResult ReadFile(string fileName);

        /// <summary>
        /// Validates the schema.
        /// </summary>
        /// <param name="bUseAllFileData">use all data from input file</param>
        /// <returns>validationResult</returns>
        IBatchClientValidationResult ValidateSchema(bool bUseAllFileData);

        /// <summary>
        /// Run Diagnostics of Candidate client records
        /// </summary>
        /// <param name="validationResult">Validation Result</param>
        /// <param name="importCallBack">Import Callback Event Handler</param>
        /// <returns>Diagnostics Report. ErrorLevel for the Report can be Success/Error. 
        /// If all records succeeded then only one report will be available in the DataSet, i.e, DetailedDiagnosticsReport</returns>
        IBatchClientLinkResult RunDiagnostics(IBatchClientValidationResult validationResult, ImportEventHandler importCallBack);

        /// <summary>
        /// Links the Clients
        /// </summary>
        /// <param name="diagnosticsResult">Diagnostics Report on which the Linking can be Performed if practice <see cref="ILinkEntity"/> has no error in Candidate records</param>
        /// <param name="clientLinks">Client Links</param>
        /// <param name="callBack">Call back method during batch linking</param>
        /// <returns>Linking Report. ErrorLevel for the Report can be Success/Error doesn't have SummaryReport i,e , contains only DetailedMergeReport</returns>
        IBatchClientLinkResult LinkClients(IBatchClientLinkResult diagnosticsResult, List<BatchClientSearchArg> clientLinks, ImportEventHandler callBack);

        /// <summary>
        /// Do a Unique Check by the Name of the application. If there is already an entry, 
        /// then return No_Change as the ErrorLevel and Existing application source's System Id as the Status Code. 
        /// Else add the Application, save application data and return AddedSuccessfully as the ErrorLevel and Application Source's SystemId as the Status Code.
        /// </summary>
        /// <param name="srcAppName">Source Application Name</param>
        /// <returns>Status Result</returns>
        IBatchClientResult AddUniqueSourceAppName(string srcAppName);

        /// <summary>
        /// Gets the Source Applications from Cache if not available Reads from BD
        /// </summary>
        /// <param name="readFromDB">If true Reads from DB</param>
        /// <returns>List of Source Applications</returns>
        List<ISourceApplication> GetSourceApplications(bool readFromDB);

        /// <summary>
        /// Displays the batch client help.
        /// </summary>
        void DisplayBatchClientHelp();

        /// <summary>
        /// Lets setup check whether it is running in an on-premise setup.
        /// </summary>
        bool CheckIfOnPremise();

        /// <summary>
        /// Gets the BatchClientSearchArgs according to search results
        /// </summary>
        /// <param name="diagnosticsResult">Diagnostics Result</param>       
        /// <returns>List of BatchClientSearchArgs</returns>
        List<BatchClientSearchArg> GetClientList(IBatchClientLinkResult diagnosticsResult);
    }
}
