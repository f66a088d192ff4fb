// LegacyClassifiedSubgroupReport.ProcessTB: the driver that CreateLSDetailbyGroups calls (ProcessTB(4, 4, iType,
// bLSProperty, grpCollection)); its body is not in the tree. Written from the class's own steps: like RefreshWB it
// builds sheet 1 from the lead groups (SetSheet1, which returns the recordset that fills the subgroup rows) and stores
// its dimensions, then ProcessTBSheet, which nothing else calls, fills each report sheet from the first to the last
// given with that recordset.
using System.Collections.Specialized;
using UpgradeHelpers.VB6.DB.ADO;

namespace Galdalin.TrialBalance.LegacyReports
{
    public partial class LegacyClassifiedSubgroupReport
    {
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
