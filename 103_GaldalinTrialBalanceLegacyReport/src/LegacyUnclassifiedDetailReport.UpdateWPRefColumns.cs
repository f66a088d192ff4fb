/*
 * Walks the worksheet's columns in the shared Excel application from column 5 to the right and
 * deletes each work-paper reference column for which the view search returns no data. Each column
 * is described by three header cells: rows 9 and 10 hold from/to values and row 11 holds the
 * framework marker. A row-10 value of "-1" ends the walk. Deleting a column shifts the later ones
 * left, so the counter steps back to read the shifted column at the same index. The method returns
 * null on every path, including after an error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Reflection;
using System.Collections.Specialized;

using Galdalin.Common.UpgradeHelpers.WinAPI;
using Microsoft.Office.Interop.Excel;
using Excel = Microsoft.Office.Interop.Excel;

using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary.Office;
using Galdalin.TrialBalance.Data;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.DAL;
using Galdalin.TrialBalance.BL.Office;

namespace Galdalin.TrialBalance.LegacyReports
{
	public partial class LegacyUnclassifiedDetailReport:LegacyReport

	{
        /// <summary>
        /// Changes the sheet in place rather than building the dictionary its signature promises.
        /// </summary>
        private OrderedDictionary UpdateWPRefColumns()

		{

			// Declared outside the try so the delete check below can read it after either search
			// branch.
			TBSearchResult oRS = default(TBSearchResult);

            try
            {

                string sTestValStr = string.Empty;
                int intColCounter = 0;
                string strColFromVal = string.Empty;
                string strColToVal = string.Empty;
                string strColFramework = string.Empty;

                // Data columns start at 5, which is also the first column the loop reads.
                intColCounter = 5;
                sTestValStr = Convert.ToString(((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[intColCounter, 5]).Value);

                // The only exit is the "-1" sentinel in row 10.
                while (true)
                {
                    strColFromVal = Convert.ToString(((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[9, intColCounter]).Value);
                    strColToVal = Convert.ToString(((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[10, intColCounter]).Value);
                    strColFramework = Convert.ToString(((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[11, intColCounter]).Value);

                    // "-1" in row 10 marks the end of the report columns, so no column after it is
                    // read.
                    if (strColToVal == "-1")
                    {
                        break;
                    }
                    // Label columns are kept untouched even if their framework cell looks like a
                    // work-paper marker.
                    if (strColToVal != "Account" && strColToVal != "Description")
                    {

                        // A row-10 value that does not parse as a number in the current culture,
                        // such as blank or text, leaves the column alone.
                        if (double.TryParse(strColToVal, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.CurrentCulture.NumberFormat, out double result))
                        {
                            // Only the two work-paper reference markers lead to a search, and any
                            // other framework keeps the column.
                            if (strColFramework == "WPRef >" || strColFramework == "< WPRef")
                            {
                                if (strColFramework == "WPRef >")
                                {
                                    string sqlQuery = "Wpref_Columns";

                                    // "WPRef >" columns (side 1 in AddWPRefcolumns) search with
                                    // direction "1"; the row-10 value is passed as the column key.
                                    oRS = g_GlobalTBSearch.Search(
                                        ref this.g_oWPRef_ViewRS,
                                         sqlQuery,
                                          "IncludeView",
                                           0,
                                            "1",
                                             strColToVal,
                                              LegacyReportsGlobalVariables.gTrialBalanceIntID2,
                                               LegacyReportsGlobalVariables.gConnectionObject2);

                                }
                                else if (strColFramework == "< WPRef")
                                {

                                    string sqlQuery = "Wpref_Columns";

                                    // "< WPRef" columns (side 2) search with direction "2".
                                    oRS = g_GlobalTBSearch.Search(
                                        ref this.g_oWPRef_ViewRS,
                                         sqlQuery,
                                          "IncludeView",
                                           0,
                                            "2",
                                             strColToVal,
                                              LegacyReportsGlobalVariables.gTrialBalanceIntID2,
                                               LegacyReportsGlobalVariables.gConnectionObject2);
                                }

                                // A null result means the view holds no data for this column, so
                                // it is removed.
                                if (oRS == null)
                                {
                                    ((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Columns[intColCounter, System.Type.Missing]).Delete(System.Type.Missing);

                                    // Example: after column 7 is deleted, the counter drops to 6
                                    // and the increment below brings it back to 7, which now holds
                                    // the former column 8.
                                    intColCounter -= 1;
                                }
                                // Cleared so the next column's null check depends only on its own
                                // search.
                                oRS = null;
                            }
                        }
                    }
                    intColCounter += 1;
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and shown to the user instead of being rethrown, so the caller
                // still receives null.
                GaldalinTrace.WriteException(ex);
                AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
            }
            return null;
 
		}

    }
}
