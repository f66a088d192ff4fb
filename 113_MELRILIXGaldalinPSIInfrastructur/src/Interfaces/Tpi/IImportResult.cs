/*
 * Result of an import or diagnostics run: its validation result, success level, messages, record
 * counts, error report, link-page flag and initiator.
 */
using MELRILIX.Galdalin.TPI.SDK.Client;

using MELRILIX.Galdalin.PSI.Infrastructure.Constants.Tpi;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi
{
    public interface IImportResult
    {
        /// <summary>
        /// ValidationResult and ErrorReport are get-only; every other member can be set.
        /// </summary>
        IValidationResult ValidationResult { get; }
        ImportSucceededLevel SucceededLevel { get; set; }
        string Message { get; set; }
        string DetailedErrorMessage { get; set; }
        int SucceededRecordCount { get; set; }
        int FailedRecordCount { get; set; }
        IReportDetails ErrorReport { get; }
        bool ShowLinkPage { get; set; }
        string InitiatedBy { get; set; }
        int TotalRecordCount { get; set; }
    }
}
