using Microsoft.Office.Interop.Excel;

namespace Galdalin.TrialBalance.Reports.Engine.Excel.COM.Data
{
    /// <summary>
    /// Interface for an Excel Report engine presentation that is an Excel Worksheet.
    /// </summary>
    public interface IExcelReportPresentation : IReportPresentation
    {
        /// <summary>
        /// The worksheet COM object, for work on the sheet beyond the tag searches.
        /// </summary>
        _Worksheet Sheet { get; }
    }
}
