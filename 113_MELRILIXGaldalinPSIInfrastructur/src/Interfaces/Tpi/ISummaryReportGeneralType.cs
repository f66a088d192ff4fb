namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi
{
    /// <summary>
    /// Provides methods to load and populate the summary report types
    /// </summary>
    public interface ISummaryReportGeneralType
    {
        /// <summary>
        /// Receives both the view and the presenter, so a report type can set up the display and
        /// read the presenter's data set.
        /// </summary>
        void InitReport(ISummaryReportGeneralView view, ISummaryReportGeneralPresenter presenter);
    }
}
