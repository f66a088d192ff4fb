using MELRILIX.Galdalin.PSI.Infrastructure.Constants.Tpi;
using Microsoft.Practices.CompositeUI;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi
{
    /// <summary>
    /// Provides common methods for SummaryReportGeneralView
    /// </summary>
    public interface ISummaryReportGeneralView : IView
    {
        /// <summary>
        /// Initialize report based on the workitem and report type.  Update the report properties as well
        /// </summary>
        /// <param name="workitem">Work Item</param>
        /// <param name="reportType">Report type</param>
        void InitializeReport(WorkItem workitem, ImportReportType reportType);

        /// <summary>
        /// Bind the datasource to the Data Grid
        /// </summary>
        void DisplayReport();
    }
}
