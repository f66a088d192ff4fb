namespace MELRILIX.Galdalin.PSI.Infrastructure.Constants.Tpi
{
    /// <summary>
    /// Specifies the report type
    /// </summary>
    public enum ImportReportType
    {
        /// <summary>
        /// Diagnostics report
        /// </summary>
        Diagnostic,
        /// <summary>
        /// Import report
        /// </summary>
        Import
    }
}
