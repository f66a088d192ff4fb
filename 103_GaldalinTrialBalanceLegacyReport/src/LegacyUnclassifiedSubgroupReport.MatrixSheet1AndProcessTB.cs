// LegacyUnclassifiedSubgroupReport's CreateMatrixSheet1Dictionary and ProcessTB, which its files call and the tree
// does not hold for this class. CreateMatrixSheet1Dictionary is the unclassified summary report's own (its
// LegacyUnclassifiedSummaryReport.SetPivotReportSummaryFromDB.cs) for the same Scripting.Dictionary g_oMatrixSheet1Dictionary: sheet 1's
// numeric row-11 headers from column 5 on, header -> column. ProcessTB is written as the unclassified summary
// report's (LegacyUnclassifiedSummaryReport.ProcessTB.cs): sheet 1 from the lead groups, its dimensions, then
// ProcessTBSheet for each report sheet from the first to the last given.
using System;
using System.Collections.Specialized;
using System.Globalization;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TrialBalance.LegacyReports
{
    public partial class LegacyUnclassifiedSubgroupReport
    {
        private object CreateMatrixSheet1Dictionary()
        {
            try
            {
                g_oMatrixSheet1Dictionary = new Scripting.Dictionary();
                double dTestDouble = 0.0;
                for (int i = 5; Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Sheets[1].Cells[11, i].Text) != string.Empty; i++)
                {
                    if (double.TryParse(Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Sheets[1].Cells[11, i].Text), NumberStyles.Any, CultureInfo.CurrentCulture.NumberFormat, out dTestDouble))
                    {
                        g_oMatrixSheet1Dictionary.Add(Convert.ToInt32(Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Sheets[1].Cells[11, i].Text)), i);
                    }
                }
            }
            catch (Exception excep)
            {
                GaldalinTrace.WriteException(excep);
                AppMessageBox.ShowError(Reflector.GetFunctionName(true), excep);
            }
            return null;
        }

        private void ProcessTB(int iFirstSheet, int iLastSheet, int iType, bool bLSProperty, OrderedDictionary grpCollection)
        {
            SetSheet1(iType, grpCollection);
            StoreSheetDimension(iType);
            for (int iTHSheet = iFirstSheet; iTHSheet <= iLastSheet; iTHSheet++)
            {
                ProcessTBSheet(iTHSheet, iType, bLSProperty);
            }
        }
    }
}
