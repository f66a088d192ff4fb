using System.Diagnostics.CodeAnalysis;
using _Application = Microsoft.Office.Interop.Excel._Application;

namespace Galdalin.TrialBalance.LegacyReports.Reports.LegacyWriteupCreate
{
    /// <summary>
    /// This interface is used for creating Q101 writeup.
    /// </summary>
    public interface ILegacyReportWriteupCreateExcel
    {
        /// <summary>
        /// This method is used to create writeup (Q101) on the active workbook.
        /// </summary>
        /// <param name="reportParameters">All neded patametars to create legacy writeup report Q101</param>
        Galdalin.TrialBalance.BL.LegacyReportWriteupCreate.CreateReportResultModel CreateReports(CreateReportsParams reportParameters);

        /// <summary>
        /// This method is used to check if excel is in place.
        /// </summary>
        /// <param name="excel">Excel instance</param>
        bool ExcelIsInPlace(_Application excel);
        /// <summary>
        /// The result is only a bool, so callers learn nothing about why no template was found.
        /// </summary>
        bool AotickTemplateExists();
    }
}
