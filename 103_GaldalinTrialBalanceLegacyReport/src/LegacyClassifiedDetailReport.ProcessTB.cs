// LegacyClassifiedDetailReport.ProcessTB: the driver that CreateLSDetailbyGroups calls (ProcessTB(4, 4, iType,
// grpCollection)); its body is not in the tree. Written from the class's own steps: like RefreshWB it builds sheet 1
// from the lead groups (SetSheet1, which returns the pivot recordset) and stores its dimensions, then ProcessTBSheet,
// which nothing else calls, fills each report sheet from the first to the last given with that recordset.
using System.Collections.Specialized;
using UpgradeHelpers.VB6.DB.ADO;

namespace Galdalin.TrialBalance.LegacyReports
{
    public partial class LegacyClassifiedDetailReport
    {
        private void ProcessTB(int iFirstSheet, int iLastSheet, int iType, OrderedDictionary grpCollection)
        {
            ADORecordSetHelper rsPivot = SetSheet1(grpCollection);
            StoreSheetDimension();
            for (int iTHSheet = iFirstSheet; iTHSheet <= iLastSheet; iTHSheet++)
            {
                ProcessTBSheet(iTHSheet, iType, rsPivot);
            }
        }
    }
}
