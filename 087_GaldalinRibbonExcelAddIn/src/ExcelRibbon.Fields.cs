// The fields and constants of ExcelRibbon that its code reads and sets but that are declared nowhere in the tree.
// Sheet names are those the report engine gives its summary and trash sheets (018, 140); the report kinds are
// 079's WorkpaperTypeInFund numbers.
using Excel = Microsoft.Office.Interop.Excel;

namespace Galdalin.Ribbon.ExcelAddIn
{
    public partial class ExcelRibbon
    {
        private const string ACCOUNTGROUPSUMMARYSHEET = "Account Group Summary";
        private const string ACCOUNTSUBGROUPSUMMARYSHEET = "Account Sub-Group Summary";
        private const string FUNDGROUPSUMMARYSHEET = "Fund Group Summary";
        private const string FUNDSUBGROUPSUMMARYSHEET = "Fund Sub-Group Summary";
        private const string REFRESHTRASH = "RefreshTrash";

        private const int TB_REPORT = 10;
        private const int JE_REPORT = 11;
        private const int CONSOLIDATED_REPORT = 14;

        private object m_MissingValue;
        private Excel.Application m_ExcelApplication;
        private bool m_IsFensatiaLoaded;
        private bool m_IsEngagementWorkBook;
        private bool m_IsTBWorkBook;
        private bool m_IsKTWorkBook;
        private bool m_IsKTStandAloneWorkBook;
        private bool m_IsKCWorkBook;
    }
}
