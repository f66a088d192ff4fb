using System;
using System.Collections.Generic;
using System.Linq;
using MELRILIX.CommonUIFramework.Infrastructure.Interface.Services;
using MELRILIX.Galdalin.PSI.Infrastructure.Constants.Tpi.BatchClientLink;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi.BatchClientLink
{
    /// <summary>
    /// Data contract for BatchClientLink
    /// </summary>
    public interface IBatchClientData
    {
        /// <summary>
        /// Gets or sets the SourceApplicationSystemID.
        /// </summary>
        ISourceApplication SourceApplication
        {
            // Source system that the batch records come from.
            get;
            set;
        }

	    /// <summary>
	    /// Gets or sets the InputType
	    /// </summary>
	    InputType InputType
	    {
		    // Type of input the batch data is read from.
		    get;
		    set;
	    }
    }

    /// <summary>
    /// Provides information about the import data.
    /// </summary>    
    public interface IBatchClientLinkDataImport
    {
        /// <summary>
        /// Client Import Data Contract
        /// </summary>
        IBatchClientData BatchData
        {
            get;
        }

        /// <summary>
        /// Gets the input data reader.
        /// </summary>
        ITpiDataReader InputDataReader
        {
            get;
        }

        /// <summary>
        /// Initialize and Load the Import Data
        /// </summary>
        /// <param name="dataContract">Data Contract</param>
        void Initialize(IBatchClientData dataContract);

        /// <summary>
        /// Validate BatchClient Schema
        /// </summary>
        /// <param name="bUseAllFileData">use all data from input file</param>
        /// <returns>Schema validation result</returns>
        IBatchClientValidationResult ValidateSchema(bool bUseAllFileData);

        /// <summary>
        /// Reads the specified File Name and returns the Column Data
        /// </summary>
        /// <param name="fullyQualifiedfileName">Fully Qualified File Name</param>
        /// <returns>Read File Result</returns>
        IBatchClientResult Read(string fullyQualifiedfileName);

        /// <summary>
        /// Runs the diagnositics.
        /// </summary>
        /// <param name="validationResult">Validation Result</param>
        /// <param name="importCallBack">Import Callback Event Handler</param>
        /// <returns>Diagnostics Report. ErrorLevel for the Report can be Success/Error. 
        /// If all records succeeded then only one report will be available in the DataSet, i.e, DetailedDiagnosticsReport</returns>
        IBatchClientLinkResult RunDiagnostics(IBatchClientValidationResult validationResult, ImportEventHandler importCallBack);

        /// <summary>
        /// Gets the Application Sources
        /// </summary>
        /// <returns>List of Application Sources</returns>
        List<ISourceApplication> GetApplicationSources();

        /// <summary>
        /// Gets a comma seperated string of Application Sources' SystemIds
        /// </summary>
        /// <returns> comma seperated string of Application Sources' SystemIds</returns>
        string GetListOfSourceIDs();
        
        /// <summary>
        /// Add Application Source
        /// </summary>
        /// <param name="sourceApplication">Source Application</param>
        /// <returns>Status Result</returns>
        IBatchClientResult AddApplicationSource(ISourceApplication sourceApplication);

        /// <summary>
        /// Gets a list of BatchClientSearchArgs according to search results
        /// </summary>
        /// <param name="diagnosticsResult">Diagnostics Result</param>        
        /// <returns>List of BatchClientSearchArgs</returns>
        List<BatchClientSearchArg> GetClientList(IBatchClientLinkResult diagnosticsResult);

        /// <summary>
        /// Links the client records with the specified user list.
        /// </summary>
        /// <param name="diagnosticsResult">Diagnostics Result</param>
        /// <param name="linkedClients">Linked Clients</param>
        /// <param name="importCallBack">Call back method during batch linking</param>
        /// <returns>Merge processing status</returns>
        IBatchClientLinkResult LinkClients(IBatchClientLinkResult diagnosticsResult, 
            List<BatchClientSearchArg> linkedClients, ImportEventHandler importCallBack);

        /// <summary>
        /// Gets the source processor system id for the specified source processor name.
        /// </summary>
        /// <param name="sourceProcessorName">Source Processor Name</param>
        /// <returns>Source processor system id</returns>
        int GetSourceProcessorSystemID(string sourceProcessorName);

        /// <summary>
        /// Validates the parameters for linking entities.
        /// </summary>
        /// <param name="sourceProcessorSystemID">Source Processor System ID</param>
        /// <param name="entityType">Entity Type</param>
        /// <param name="importFilePath">Import File Path</param>
        /// <param name="matchOption">Match Option</param>
        void ValidatelinkEntities(int sourceProcessorSystemID, int entityType, string importFilePath, int matchOption);

        /// <summary>
        /// Gets the number of valid clients.
        /// </summary>
        /// <returns>Number of valid clients</returns>
        int GetNoOfValidClients();

    }
}
