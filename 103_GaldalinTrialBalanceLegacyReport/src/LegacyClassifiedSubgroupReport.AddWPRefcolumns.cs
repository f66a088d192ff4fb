/*
 * Adds working-paper reference columns beside each numbered column header in the active Excel
 * sheet. It walks row 10 from column 5 until it reaches a "-1" cell. Each number is looked up
 * twice: a "2"-key match becomes a column to its right marked "< abbrev", and a "1"-key match
 * becomes a column to its left marked "abbrev >". New columns are counted so the scan skips past
 * them, and the method returns null.
 */
using System;
using System.Collections.Specialized;
using System.Globalization;
using Galdalin.TrialBalance.DAL;
using System.Data;
using System.Collections.Generic;
using Microsoft.Office.Interop.Excel;
using Galdalin.CommonLibrary.Office;

namespace Galdalin.TrialBalance.LegacyReports
{
    public partial class LegacyClassifiedSubgroupReport
    {
        #region localSubroutines

        private OrderedDictionary AddWPRefcolumns()
        {
            OrderedDictionary groupTotaricescolumns = null;
            string sTemp = String.Empty;
            TBSearchResult oRow = null;
            int j = 0;
            // Scanning begins at column 5; a row 10 header of "-1" is the only exit from the loop.
            int nColumn = 5;

            while (true)
            {
                sTemp = Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Cells[10, nColumn].Value).ToString();

                LegacyReportsGlobalVariables.oxlAPP.Columns[nColumn].Select();

                // An empty or non-numeric header is not caught here; it fails the parse below and
                // the scan moves on with no change.
                if (sTemp == "-1")
                {
                    break;
                }
                else if (sTemp == "Account" || sTemp == "Description")
                {
                }
                else
                {
                    // Only headers that parse as numbers in the current culture get reference
                    // columns; "Account" and "Description" are skipped above.
                    if (double.TryParse(sTemp, NumberStyles.Any, CultureInfo.CurrentCulture.NumberFormat, out double resultNumeric))
                    {
                    {
                        j = 0;
                        // Matches on key "2" go to the right of the current column.
                        oRow = g_GlobalTBSearch.Search(ref g_oWPRefRS, "Wpref_Columns", "PrimaryKey", "2",
                           sTemp, LegacyReportsGlobalVariables.gTrialBalanceIntID2, LegacyReportsGlobalVariables.gConnectionObject2);


                        if (!(oRow is null))
                        {
                            // The column is inserted only when FindColumnInRow10 returns zero or
                            // less for the UID.
                            if (LegacyReportsStaticFunctions.FindColumnInRow10(oRow.UID.ToString()) <= 0)
                            {
                                LegacyReportsGlobalVariables.oxlAPP.Columns[nColumn].Select();
                                // Inserting at nColumn + 1 leaves the scanned column in place,
                                // with the new column right after it.
                                LegacyReportsGlobalVariables.oxlAPP.Columns[nColumn + 1].Insert(XlInsertShiftDirection.xlShiftToRight);
                                LegacyReportsGlobalVariables.oxlAPP.Cells[10, nColumn + 1].Value2 = oRow.UID;
                                LegacyReportsGlobalVariables.oxlAPP.Cells[11, nColumn + 1].Value2 = "< " + oRow.Abbrev;
                                LegacyReportsGlobalVariables.oxlAPP.Cells[11, nColumn + 1].HorizontalAlignment = Constants.xlCenter;
                                ((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[11, nColumn + 1]).Font.SetBoldSafely(true);
                                LegacyReportsGlobalVariables.oxlAPP.Columns[nColumn + 1].EntireColumn.AutoFit();
                                // j counts the columns inserted for this header, so the scan can
                                // step over them.
                                j++;
                            }
                        }
                    }

                    {
                        // Matches on key "1" go to the left of the current column.
                        oRow = g_GlobalTBSearch.Search(ref g_oWPRefRS, "Wpref_Columns", "PrimaryKey", "1",
                           sTemp, LegacyReportsGlobalVariables.gTrialBalanceIntID2, LegacyReportsGlobalVariables.gConnectionObject2);


                        if (!(oRow is null))
                        {
                            if (LegacyReportsStaticFunctions.FindColumnInRow10(oRow.UID.ToString()) <= 0)
                            {
                                // If the column to the left has a row 10 header containing "UQ",
                                // the new column goes before that column, so the two stay next to
                                // each other.
                                if (Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Cells[10, nColumn - 1].get_Value()) != null && Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Cells[10, nColumn - 1].get_Value()).IndexOf("UQ") >= 0)
                                {
                                    LegacyReportsGlobalVariables.oxlAPP.Columns[nColumn - 2].Select();
                                    LegacyReportsGlobalVariables.oxlAPP.Columns[nColumn - 2].Insert(XlInsertShiftDirection.xlShiftToRight);
                                    LegacyReportsGlobalVariables.oxlAPP.Cells[10, nColumn - 2].Value2 = oRow.UID;
                                    LegacyReportsGlobalVariables.oxlAPP.Cells[11, nColumn - 2].Value2 = oRow.Abbrev + " >";
                                    LegacyReportsGlobalVariables.oxlAPP.Cells[11, nColumn - 2].HorizontalAlignment = Constants.xlCenter;
                                    ((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[11, nColumn - 2]).Font.SetBoldSafely(true);
                                    LegacyReportsGlobalVariables.oxlAPP.Columns[nColumn - 2].EntireColumn.AutoFit();
                                }
                                else
                                {
                                    LegacyReportsGlobalVariables.oxlAPP.Columns[nColumn].Select();
                                    // Inserting at nColumn shifts the scanned column, and any
                                    // column just added to its right, one place right.
                                    LegacyReportsGlobalVariables.oxlAPP.Columns[nColumn].Insert(XlInsertShiftDirection.xlShiftToRight);
                                    LegacyReportsGlobalVariables.oxlAPP.Cells[10, nColumn].Value2 = oRow.UID;
                                    LegacyReportsGlobalVariables.oxlAPP.Cells[11, nColumn].Value2 = oRow.Abbrev + " >";
                                    ((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[11, nColumn]).Font.SetBoldSafely(true);
                                    LegacyReportsGlobalVariables.oxlAPP.Cells[11, nColumn].HorizontalAlignment = Constants.xlCenter;
                                    LegacyReportsGlobalVariables.oxlAPP.Columns[nColumn].EntireColumn.AutoFit();
                                }
                                j++;
                            }
                        }
                    }
                    // Example: header at column 7 with both matches gives j = 2. The original ends
                    // at 8 and the right-hand column at 9, so nColumn becomes 9 and the step below
                    // lands on 10. The "UQ" branch gives the same shift.
                    nColumn = nColumn + j;
                    }
                }
                nColumn++;
            }

            oRow = null;
            groupTotaricescolumns = null;

            // Callers always receive null.
            return groupTotaricescolumns;
        }

        #endregion 
    }
}
