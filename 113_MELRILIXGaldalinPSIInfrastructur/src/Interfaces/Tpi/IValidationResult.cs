using System.Collections.Generic;
using MELRILIX.Galdalin.TPI.SDK.Client;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi
{
    /// <summary>
    /// Provides common methods for ValidationResult
    /// </summary>
    public interface IValidationResult
    {
        /// <summary>
        /// Gets the schema validation contract
        /// </summary>
        IDataContractCommon DataContract { get; }
 
        /// <summary>
        /// Gets the Success Status of the validation
        /// </summary>
        ImportSucceededLevel ValidationSucceeded { get; }

        /// <summary>
        /// Gets the source columns
        /// </summary>
        List<IColumn> SourceColumns { get; }

        /// <summary>
        /// Gets the target columns
        /// </summary>
        List<IColumn> TargetColumns { get; }

        /// <summary>
        /// Gets the mapped column
        /// </summary>
        Dictionary<IColumn, IColumn> SourceTargetMappedColumns { get; }

        /// <summary>
        /// Gets the message
        /// </summary>
        string ValidationMessage { get; }
    }
}
