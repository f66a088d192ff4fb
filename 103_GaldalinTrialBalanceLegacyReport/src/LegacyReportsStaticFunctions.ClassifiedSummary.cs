// LegacyReportsStaticFunctions.Reports, ClassifiedFields and TBOutsideColumnType: named by LegacyClassifiedSummaryReport's
// ProcessTBSheet and declared nowhere in the tree. Numbered as the sibling reports pass the same values in the same
// steps: DisplayWorkpaperInfo(5) for the report sheet (LegacyClassifiedSubgroupReport, LegacyClassifiedDetailReport),
// ProcessLSGroup(14, ...) for the lead sheet's first row, and Type 5 for the work-paper reference column that
// WPRefColumnToExcel fills.
namespace Galdalin.TrialBalance.LegacyReports
{
    public static partial class LegacyReportsStaticFunctions
    {
        public enum Reports
        {
            ClassifiedSummaryReport = 5
        }

        public enum ClassifiedFields
        {
            DA = 14
        }

        public enum TBOutsideColumnType
        {
            WPRef = 5
        }
    }
}
