using MELRILIX.Galdalin.PSI.Infrastructure.Constants.Tpi;
using System.Data;
using MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi.BatchClientLink;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi
{
    /// <summary>
    /// The command line tool report functionality will create a csv file and write the failed records per entity with the error message.
    /// Another output section will be the description at the top of the file stating the row that it starts.I.E.
    /// DiagnosticsDetail- This sections contains all the column level errors and can be utilized to troubleshoot specific records.
    /// SummaryReport - This section doesn’t have any failed records.  This section will just list the total number of records found for that specific entity.
    /// The summary report is to be imported into an Excel spreadsheet.
    /// </summary>
    public interface ISummaryReportGeneralPresenter : IPresenter
    {
        /// <summary>
        /// Gets or Sets the report type
        /// </summary>
        ImportReportType ReportType { get; set; }

        /// <summary>
        /// Gets the ReportDataSet
        /// </summary>
        DataSet ReportDataSet { get;}

        /// <summary>
        /// Initialize Data Set based on Client and Link Results
        /// </summary>
        /// <param name="diagnosticsOrLinkResult">Diagnostcis or Link Result</param>
        void Initialize(IBatchClientLinkResult diagnosticsOrLinkResult);

        /// <summary>
        /// Gets the windows title based on IsRunDiagnosticsOnly and ReportType
        /// </summary>
        /// <returns>Title</returns>
        string GetWindowTitle();

        /// <summary>
        /// Displays the diagnostics help.
        /// </summary>
        void DisplayDiagnosticsHelp();

        /// <summary>
        /// Displays the report help.
        /// </summary>
        void DisplayReportHelp();

        /// <summary>
        /// Find
        /// </summary>
        /// <param name="dataGrid">Data Grid</param>
        void Find(IBaseDataGrid dataGrid);

        /// <summary>
        /// Bind
        /// </summary>
        /// <param name="tabControl">Tab Control</param>
        void Bind(IBaseTabControl tabControl);

        /// <summary>
        /// Export
        /// </summary>
        /// <param name="tabControl">Tab Control</param>
        void Export(IBaseTabControl tabControl);

        /// <summary>
        /// Print
        /// </summary>
        /// <param name="tabControl">Tab Control</param>
        void Print(IBaseTabControl tabControl);
    }
}
