/*
 * Writes work-paper reference notes into an Excel column, and shows or hides group rows on a
 * report sheet. WPRefColumnToExcel queries the notes for one balance-type period mapping in the
 * current trial balance and writes them down a column in account-number order.
 * PerformHideAccountFunction selects a sheet and stores its used extent in Sheet1Right and
 * Sheet1Bottom. It then walks the data rows, writing a search UID into column 1 and setting the
 * visibility of G1–G3 rows from HideAccounts. Both methods work through the shared Excel
 * application and connection objects in LegacyReportsGlobalVariables.
 */
using System;
using UpgradeHelpers.VB6.DB.ADO;
using Galdalin.TrialBalance.DAL;
using Galdalin.TrialBalance.DataStructures;
using Galdalin.TrialBalance.Infrastructure;
using System.Data;
using Microsoft.Office.Interop.Excel;
using Galdalin.TrialBalance.DataAccessLayer.DataStructures;
using Galdalin.TrialBalance.DataAccessLayer.Tables;
using Galdalin.TrialBalance.DataAccessLayer;
using Galdalin.TrialBalance.Shared;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary.Events;
using Galdalin.CommonLibrary.Shared;
using UpgradeHelpers.VB6.DB;

namespace Galdalin.TrialBalance.LegacyReports
{
    public partial class LegacyClassifiedSubgroupReport : LegacyReport
    {
        /// <summary>
        /// Writes one note per returned row, starting at row atY and column atX and moving down one
        /// row each time. It always returns null.
        /// </summary>
        private dynamic WPRefColumnToExcel(int idColumn, int atX, int atY)
        {
            // Open the WP recordset.
            ADORecordSetHelper oWPRefRS = new ADORecordSetHelper(string.Empty);
            // Because the WHERE clause filters on a column of W, an account with no matching note
            // yields no row, so it takes no cell in the output.
            string sWPRefSQL = "SELECT   W.Note " +
                                                         "FROM   Account AS A LEFT JOIN " +
                                                         "WorkPaperReferenceText AS W ON " +
                                                         "  (W.TrialBalanceIntID = A.TrialBalanceIntID " +
                                                         "  AND " +
                                                         "   W.AccountIntID = A.AccountIntID) " +
                                                         "WHERE   W.BalanceTypePeriodMappingIntID = " +
                                                         idColumn.ToString() +
                                                         " AND   A.TrialBalanceIntID = " +
                                                         LegacyReportsGlobalVariables.gTrialBalanceIntID.ToString() +
                                                         " " +
                                                         "ORDER BY A.AccountCharNo ";


            // Replaces the empty recordset created above with the query result.
            oWPRefRS = LegacyReportsGlobalVariables.gConnectionObject.GetConnDataSetCI(sWPRefSQL);
            while (!oWPRefRS.EOF)
            {
                // Cells is indexed [row, column], so atY is the row and atX the column.
                LegacyReportsGlobalVariables.oxlAPP.Cells[atY, atX].Value2 = oWPRefRS["Note"];
                atY += 1;
                oWPRefRS.MoveNext();
            }

            return null;
        }

        /// <summary>
        /// With bHide true, walks the rows and sets group-row visibility; with false, unhides every
        /// row. An iType of 1 to 4 selects the trial-balance header setup, and any other value
        /// selects the financial-statement setup. It always returns null.
        /// </summary>
        private dynamic PerformHideAccountFunction(bool bHide, int iSheet, int iType)
        {

            TBSearchResult oSearchRS = null;
            int idxRow;
            string sType;
            string sLevel;
            int iLevel = 0;
            string ssearch = string.Empty;

            try
            {
                LegacyReportsGlobalVariables.oxlAPP.Sheets[iSheet].Select(Type.Missing);

                // These fields belong to the class and bound the row walk below, and the column
                // range passed to HideAccounts.
                Sheet1Right = LegacyReportsStaticFunctions.EndOfCol();                  // numcols
                Sheet1Bottom = LegacyReportsStaticFunctions.EndOfRow2();                  // numrows

                if (iType >= 1 && iType <= 4)
                {
                    //Trial Balance
                    SetHeaderCollectionFromDBTB(iLevel);
                }
                else
                {
                    //Financial Statements
                    SetHeaderCollectionFromDBLS();
                }

                // Data rows begin at row 13.
                idxRow = 13;
                sType = Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Cells[idxRow, 1].get_Value(Type.Missing));

                // Sheets whose last row is 10 or less are left unchanged in both modes.
                if (Sheet1Bottom > 10)
                {
                    if (bHide)
                    {
                        // The "-4" marker is tested only at the top of each pass, so the marker
                        // row itself is still processed. For example, if row 15 holds "-4", rows
                        // 13 to 15 are handled and the loop exits with idxRow at 16.
                        while (sType != "-4")
                        {
                            sType = Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Cells[idxRow, 1].get_Value(Type.Missing));

                            if (Sheet1Bottom < idxRow)
                            {
                                break;
                            }

                            // Column 3 holds the level code, and column 5 holds the key used for
                            // the search.
                            sLevel = Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Cells[idxRow, 3].get_Value(Type.Missing));
                            ssearch = Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Cells[idxRow, 5].get_Value(Type.Missing));

                            string collectionType = "AccountDetail";
                            // g_oAccountDetailRS is passed by ref, so the search may replace the
                            // shared recordset.
                            oSearchRS = g_GlobalTBSearch.Search(ref g_oAccountDetailRS, collectionType, "PrimaryKey", ssearch, LegacyReportsGlobalVariables.gTrialBalanceIntID2,
                                                                LegacyReportsGlobalVariables.gConnectionObject2);
                            if (oSearchRS != null)
                            {
                                // Overwrites column 1, but only after sType was read from it for
                                // this pass.
                                LegacyReportsGlobalVariables.oxlAPP.Cells[idxRow, 1].Value2 = oSearchRS.UID;
                            }

                            // Only G1, G2 and G3 rows have their visibility set here; other rows
                            // keep their current state.
                            if (sLevel == "G1" || sLevel == "G2" || sLevel == "G3")
                            {
                                if (LegacyReportsStaticFunctions.HideAccounts(idxRow, Sheet1Right))
                                {
                                    LegacyReportsGlobalVariables.oxlAPP.Rows[idxRow, Type.Missing].Hidden = true;
                                }
                                else
                                {
                                    LegacyReportsGlobalVariables.oxlAPP.Rows[idxRow, Type.Missing].Hidden = false;
                                }
                            }

                            idxRow += 1;
                        }

                    }
                    else
                    {
                        // Selects every cell so that all rows on the sheet are unhidden at once.
                        LegacyReportsGlobalVariables.oxlAPP.Cells.Select();
                        LegacyReportsGlobalVariables.oxlAPP.Selection.EntireRow.Hidden = false;
                    }
                }
            }
            catch (Exception excep)
            {
                // Exceptions are logged and not rethrown, so the caller receives null either way.
                GaldalinTrace.WriteException(excep);
            }
            finally
            {
                oSearchRS = null;
            }
            return null;
        }

    }
}
