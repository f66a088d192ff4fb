namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi
{
    /// <summary>
    /// Provides common methods for SummaryView
    /// </summary>
    public interface ISummaryReportView : IView
    {
        /// <summary>
        /// Gets the Summary Report Data Grid
        /// </summary>
        IBaseDataGrid SummaryReport { get; }

        /// <summary>
        /// Gets the Detailed Report Data Grid
        /// </summary>
        IBaseDataGrid DetailedReport { get; }


    }
}
