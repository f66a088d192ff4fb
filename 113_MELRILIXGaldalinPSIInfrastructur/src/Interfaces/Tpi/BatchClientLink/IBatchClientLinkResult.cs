using System;
using MELRILIX.Galdalin.PSI.Infrastructure.Constants.Tpi.BatchClientLink;
using MELRILIX.Galdalin.TPI.SDK.Client;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi.BatchClientLink
{
    /// <summary>
    /// Provides Common methods for BatchClientLinkResult
    /// </summary>
    public interface IBatchClientLinkResult
    {
        /// <summary>
        /// Gets or Sets the Validation Result. This file information is used in subsequent calls in case of Merge after Diagnostics scenario
        /// </summary>
        IBatchClientValidationResult ValidationResult { get; set; }

        /// <summary>
        /// Gets or Sets the SucceededLevel on whether Diagnostics/Merge is completely successful/failure error/error
        /// </summary>
        ErrorLevel SucceededLevel { get; set; }

        /// <summary>
        /// Gets or Sets the Message. This can be a simple message in case that the file could not be opened or in the case that
        /// records have failed. 
        /// DiagnosticReport or MergeResult will have detailed messages about each record
        /// </summary>
        string Message { get; set; }

        /// <summary>
        /// Gets or Sets the Detailed Error Message. This can be exception error or just technical improper file format. This property is
        /// set when the ErrorLevel will be Error during file parsing.
        /// </summary>
        string DetailedErrorMessage { get; set; }

        /// <summary>
        /// Gets or sets the SucceededRecordCount.
        /// </summary>
        /// <value>The SucceededRecordCount</value>
        int SucceededRecordCount { get; set; }

        /// <summary>
        /// Gets or sets the FailedRecordCount.
        /// </summary>
        /// <value>The FailedRecordCount</value>
        int FailedRecordCount { get; set; }

        /// <summary>
        /// Gets or Sets Export Error Report
        /// </summary>
        IReportDetails ErrorReport
        {
            // Error report kept with the result so it can be shown or exported after the run.
            get;
            set;
        }
        
        /// <summary>
        /// Gets or sets the InitiatedBy.
        /// </summary>
        /// <value>The InitiatedBy</value>
        string InitiatedBy { get; set; }

        /// <summary>
        /// Gets or sets the TotalRecordCount.
        /// </summary>
        /// <value>The TotalRecordCount.</value>
        Int32 TotalRecordCount { get; set; }    
    }
}
