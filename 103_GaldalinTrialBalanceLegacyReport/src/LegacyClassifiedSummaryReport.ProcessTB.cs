// LegacyClassifiedSummaryReport's ProcessTB and its COLUMNSTYPE_* constants, which its files name and the tree does
// not hold. ProcessTB (called by CreateLSDetailbyGroups as ProcessTB(4, 4, iType, bLSProperty, grpCollection)) is
// written from the class's own steps: like RefreshWB it builds sheet 1 from the lead groups (SetSheet1, which returns
// the pivot recordset) and stores its dimensions, then ProcessTBSheet, which nothing else calls, fills each report
// sheet from the first to the last given. The column types (Columns.Type) are numbered as the sibling
// LegacyUnclassifiedSummaryReport compares them in the same steps of its header collection: 2 and 3 for the plain
// and journal entry columns, "Type == 2 || Type == 4" and "Type == 2 || Type == 5 || Type == 6" for DOLLAR/BEFORE
// and DOLLAR/ACCTCOUNT/HARDCODED, and 6 for the column whose SUM/DIF formula is not expanded.
using System.Collections.Specialized;
using UpgradeHelpers.VB6.DB.ADO;

namespace Galdalin.TrialBalance.LegacyReports
{
    public partial class LegacyClassifiedSummaryReport
    {
        private const int COLUMNSTYPE_DOLLAR = 2;
        private const int COLUMNSTYPE_JE = 3;
        private const int COLUMNSTYPE_BEFORE = 4;
        private const int COLUMNSTYPE_ACCTCOUNT = 5;
        private const int COLUMNSTYPE_HARDCODED = 6;

        private void ProcessTB(int iFirstSheet, int iLastSheet, int iType, bool bLSProperty, OrderedDictionary grpCollection)
        {
            ADORecordSetHelper rsPivot = SetSheet1(iType, grpCollection);
            StoreSheetDimension(iType);
            for (int iTHSheet = iFirstSheet; iTHSheet <= iLastSheet; iTHSheet++)
            {
                ProcessTBSheet(iTHSheet, iType, bLSProperty, rsPivot);
            }
        }
    }
}
