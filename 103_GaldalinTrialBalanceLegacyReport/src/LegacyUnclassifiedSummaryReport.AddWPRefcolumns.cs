/*
 * Walks the header row (row 10) of the sheet in the shared Excel application from column 5
 * rightward, and for each numeric header asks the shared trial-balance search object twice for a
 * Wpref_Columns match, once with "2" and once with "1" as the key argument. Each match whose UID
 * is not yet a row-10 header gets a new column: "2" matches go to the right with a "< " label, "1"
 * matches go to the left with a " >" label. The recordset g_oWPRefRS is passed by ref to every
 * search, and the sheet must end its headers with "-1".
 */
using System;
using System.Collections.Specialized;
using System.Data;
using System.Globalization;
using Microsoft.Office.Interop.Excel;
using Galdalin.CommonLibrary.Office;
using Galdalin.TrialBalance.DAL;
using Convert = System.Convert;

namespace Galdalin.TrialBalance.LegacyReports
{
    public partial class LegacyUnclassifiedSummaryReport : LegacyReport
    {
        /// <summary>
        /// Changes the sheet in place and returns null, so callers get no dictionary back.
        /// </summary>
        private OrderedDictionary AddWPRefcolumns()
        {
            var sFindStr = string.Empty;
            TBSearchResult foundRowManual = null;
            // Counts the columns inserted for the current header, so the scan can step past them.
            var I = 0;
            // Scanning starts at column 5.
            var j = 5;
            while (true)
            {
                // Row 10 holds one header per column; the text value decides what happens to the
                // column.
                sFindStr = Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Cells[10, j].Value).ToString();
                LegacyReportsGlobalVariables.oxlAPP.Columns[j].Select();
                // "-1" in row 10 marks the end of the header columns and is the only exit from the
                // loop.
                if (sFindStr == "-1")
                {
                    break;
                }
                if (sFindStr == "Account" || sFindStr == "Description")
                {
                    //do nothing
                }
                else
                {
                    double dTemp = 0;
                    // Only headers that parse as numbers in the current culture are looked up;
                    // other text columns are passed over.
                    if (double.TryParse(sFindStr, NumberStyles.Any,
                                        CultureInfo.CurrentCulture.NumberFormat, out dTemp))
                    {
                        I = 0;
                        // Search whole table
                        foundRowManual = g_GlobalTBSearch.Search(ref g_oWPRefRS, "Wpref_Columns",
                                                                 "PrimaryKey", "2", sFindStr,
                                                                 LegacyReportsGlobalVariables.gTrialBalanceIntID2,
                                                                 LegacyReportsGlobalVariables.gConnectionObject2);

                        if (foundRowManual != null)
                        {
                            // A UID already present in row 10 is not added again, which keeps
                            // reruns from duplicating columns.
                            if (LegacyReportsStaticFunctions.FindColumnInRow10(foundRowManual.UID.ToString()) <= 0)
                            {
                                LegacyReportsGlobalVariables.oxlAPP.Columns[j].Select();
                                //COLUMN FOR COPYING
                                LegacyReportsGlobalVariables.oxlAPP.Columns[j + 1].Insert(Shift: XlDirection.xlToRight);
                                // The new column's UID goes in row 10, so later FindColumnInRow10
                                // calls and later passes of this loop see it as a header.
                                LegacyReportsGlobalVariables.oxlAPP.Cells[10, j + 1].Value2 = foundRowManual.UID;
                                LegacyReportsGlobalVariables.oxlAPP.Cells[11, j + 1].Value2 = "< " + foundRowManual.Abbrev; //'Name
                                LegacyReportsGlobalVariables.oxlAPP.Cells[11, j + 1].HorizontalAlignment = Constants.xlCenter;
                                ((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[11, j + 1]).Font.SetBoldSafely(true);
                                LegacyReportsGlobalVariables.oxlAPP.Columns[j + 1].EntireColumn.AutoFit();
                                // An insert at j+1 leaves the current header in column j.
                                I = I + 1;
                            }
                        }

                        // Search whole table
                        foundRowManual = g_GlobalTBSearch.Search(ref g_oWPRefRS, "Wpref_Columns",
                                                                 "PrimaryKey", "1", sFindStr,
                                                                 LegacyReportsGlobalVariables.gTrialBalanceIntID2,
                                                                 LegacyReportsGlobalVariables.gConnectionObject2);

                        if (foundRowManual != null)
                        {
                            if (LegacyReportsStaticFunctions.FindColumnInRow10(foundRowManual.UID.ToString()) <= 0)
                            {
                                // If the column to the left is a "UQ" header, the "1" column is
                                // inserted at j-2, in front of that pair. Otherwise it goes
                                // directly before the current header.
                                if (Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Cells[10, j - 1].Value).IndexOf("UQ") >= 0)
                                {
                                    LegacyReportsGlobalVariables.oxlAPP.Columns[j - 2].Select();
                                    //COLUMN FOR COPYING
                                    LegacyReportsGlobalVariables.oxlAPP.Columns[j - 2].Insert(Shift: XlDirection.xlToRight);
                                    LegacyReportsGlobalVariables.oxlAPP.Cells[10, j - 2].Value2 = foundRowManual.UID;
                                    LegacyReportsGlobalVariables.oxlAPP.Cells[11, j - 2].Value2 = foundRowManual.Abbrev + " >"; //'Name
                                    LegacyReportsGlobalVariables.oxlAPP.Cells[11, j - 2].HorizontalAlignment = Constants.xlCenter;
                                    ((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[11, j - 2]).Font.SetBoldSafely(true);
                                    LegacyReportsGlobalVariables.oxlAPP.Columns[j - 2].EntireColumn.AutoFit();
                                }
                                else
                                {
                                    // Inserting at j moves the current header to j+1.
                                    LegacyReportsGlobalVariables.oxlAPP.Columns[j].Select();
                                    //COLUMN FOR COPYING
                                    LegacyReportsGlobalVariables.oxlAPP.Columns[j].Insert(Shift: XlDirection.xlToRight);
                                    LegacyReportsGlobalVariables.oxlAPP.Cells[10, j].Value2 = foundRowManual.UID;
                                    LegacyReportsGlobalVariables.oxlAPP.Cells[11, j].Value2 = foundRowManual.Abbrev + " >"; //'Name
                                    ((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[11, j]).Font.SetBoldSafely(true);
                                    LegacyReportsGlobalVariables.oxlAPP.Cells[11, j].HorizontalAlignment = Constants.xlCenter;
                                    LegacyReportsGlobalVariables.oxlAPP.Columns[j].EntireColumn.AutoFit();
                                }

                                // Either branch of the "1" insert moves the current header one
                                // column right, so this adds to the step.
                                I = I + 1;
                            }
                        }
                        // Example: both inserts give I=2. The header moves from j to j+1, and the
                        // "2" column sits at j+2. So j becomes j+2, and the +1 below lands on j+3,
                        // the next original header.
                        j = j + I;
                    }
                }
                // Moves to the next column, including after non-numeric headers.
                j = j + 1;
            }
            foundRowManual = null;
            return null;
        }
    }
}
