using System.Collections.Generic;
using MELRILIX.Galdalin.PSI.Infrastructure.Constants.Tpi.BatchClientLink;
using MELRILIX.Galdalin.TPI.SDK.Client;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi.BatchClientLink
{
    /// <summary>
    /// Provides information about the Schema Validation.
    /// </summary>
    public interface IBatchClientValidationResult
    {
        /// <summary>
        /// Gets or sets the Validation Result.
        /// </summary>
        ErrorLevel Result { get; set; }

        /// <summary>
        /// Gets or sets the SourceColumns.
        /// </summary>
        /// <value>The source columns.</value>
        List<IColumn> SourceColumns { get; set;}

        /// <summary>
        /// Gets or sets the ValidationMessage.
        /// </summary>
        /// <value>The validation message</value>
        string ValidationMessage { get; set; }

        /// <summary>
        /// Total number of records to process
        /// </summary>
        int TotalNoOfRows { get; set; }
    }
}
