/*
 * Reads the header rows of the Excel sheet held in LegacyReportsGlobalVariables.oxlAPP, starting
 * at column 5 and moving right until row 10 holds the text "-1". For each numeric key in row 10 it
 * looks up a column record through g_GlobalTBSearch and uses the returned Type to act on the
 * sheet. One method deletes columns whose key resolves to Type 5. Another builds HeaderCollection,
 * keyed by column number, and JeColumnCollection for Type 3 columns. SetSheet1 prepares the first
 * sheet and fills the subgroup data from the database.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic.CompilerServices;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.DAL;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.LegacyReports
{
    public partial class LegacyUnclassifiedSubgroupReport : LegacyReport
    {
        /// <summary>
        /// Deletes every column in the header row whose numeric key resolves in g_oColumnsRS to
        /// Type 5, then returns null.
        /// </summary>
        private OrderedDictionary RemoveWPRefcolumns()
        {
            try
            {
                var strHVal = string.Empty;
                TBSearchResult result = null;

                // Row 10 must contain a "-1" cell to the right of this start column, or the loop
                // has no exit.
                var i = 5; //coumns start at 5 for  Legacy

                while (true)
                {
                    strHVal = Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Cells[10, i].Value);
                    if (strHVal == "-1")
                        break;

                    // The "Account" and "Description" label columns are never looked up or
                    // deleted.
                    if (!(strHVal == "Account" || strHVal == "Description"))
                    {
                        var dHVal = 0.0;
                        // Only keys that parse as numbers are searched, so "12" is looked up but
                        // "Total" is not.
                        if (double.TryParse(strHVal, System.Globalization.NumberStyles.Any,
                            System.Globalization.CultureInfo.CurrentCulture.NumberFormat, out dHVal))
                        {
                            var sFieldName = "Columns";
                            result = g_GlobalTBSearch.Search(ref g_oColumnsRS, sFieldName, "PrimaryKey", strHVal, LegacyReportsGlobalVariables.gTrialBalanceIntID2, LegacyReportsGlobalVariables.gConnectionObject2);
                            if (!(result == null))
                            {
                                if (result.Type == 5)
                                {
                                    LegacyReportsGlobalVariables.oxlAPP.Columns[i].Delete();
                                    // Deleting shifts the later columns left, so i is stepped back
                                    // to re-read the same index. For example, if column 7 is
                                    // deleted, the old column 8 becomes column 7, and i ends this
                                    // pass at 7 again.
                                    i = i - 1;
                                }
                            }
                        }
                    }

                    i = i + 1;
                }

                result = null;

                return null;

            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Rebuilds HeaderCollection and JeColumnCollection from rows 9 to 11 of the given
        /// application's active sheet and stores that application for the other methods.
        /// </summary>
        private void SetHeaderCollectionFromSheet(Microsoft.Office.Interop.Excel._Application myApp)
        {
            try
            {
                OrderedDictionary return_LinkColumnsInfo = null;
                TBSearchResult result = null;
                CellInfo data;

                int iTempF;
                var strTemp = string.Empty;
                var s_xx = string.Empty;
                var by = string.Empty;

                LegacyReportsGlobalVariables.oxlAPP = (Microsoft.Office.Interop.Excel.Application)myApp;

              
                // Both collections are replaced on each call, so entries from an earlier sheet
                // never carry over.
                HeaderCollection = new OrderedDictionary();
                JeColumnCollection = new OrderedDictionary();

                iTempF = 5;

                // Sets column 5 to the Excel text format "@" so its entries are kept as typed
                // rather than converted to numbers or dates.
                if (Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Columns[5].NumberFormat) != "@")
                {
                    LegacyReportsGlobalVariables.oxlAPP.Columns[5].NumberFormat = "@";
                }
                // Row 9 may hold a DIF formula text, row 10 holds the column key, and row 11 holds
                // the abbreviation.
                while (true)
                {
                    by = LegacyReportsGlobalVariables.oxlAPP.Cells[9, iTempF].Text.ToString();
                    strTemp = Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Cells[10, iTempF].Value);
                    s_xx = LegacyReportsGlobalVariables.oxlAPP.Cells[11, iTempF].Text.ToString();
                    if (strTemp == "-1")
                    {
                        return_LinkColumnsInfo = HeaderCollection;
                        break;
                    }

                    // Reset for each column so a Type found for one column never applies to the
                    // next.
                    var intType = 0;
                    if (!(strTemp == "Account" || strTemp == "Description"))
                    {
                        var dHVal = 0.0;
                        if (double.TryParse(strTemp, System.Globalization.NumberStyles.Any,
                            System.Globalization.CultureInfo.CurrentCulture.NumberFormat, out dHVal))
                        {
                            var sFieldName = "Columns";
                            result = g_GlobalTBSearch.Search(ref g_oColumnLinksRS, sFieldName, "PrimaryKey", strTemp, LegacyReportsGlobalVariables.gTrialBalanceIntID2, LegacyReportsGlobalVariables.gConnectionObject2);
                            if (!(result == null))
                            {
                                intType = result.Type;
                                if (intType == 3)
                                {
                                    data = new CellInfo();
                                    data.Column = iTempF;  // *Note: This indicates the source (data) column number.
                                    data.Name = strTemp;
                                    data.Abbrev = s_xx;
                                    // A fresh GUID key is used so the same source key can be added
                                    // more than once without OrderedDictionary.Add throwing on a
                                    // duplicate key.
                                    JeColumnCollection.Add(Guid.NewGuid().ToString(), data);
                                }
                            }

                            result = null;
                        }
                    }

                    var dTemp = 0.0;
                    if (double.TryParse(strTemp, System.Globalization.NumberStyles.Any,
                        System.Globalization.CultureInfo.CurrentCulture.NumberFormat, out dTemp))
                    {
                        data = new CellInfo();
                        data.Column = iTempF;
                        data.Name = strTemp;
                        data.Abbrev = s_xx;

                        // A case-sensitive "DIF" in row 9 makes the column type 4 and keeps that
                        // text as its formula. This check runs before the Type 5 check and takes
                        // precedence over it.
                        if (by.IndexOf("DIF") >= 0)
                        {
                            data.ColumnType = 4;
                            data.Formula = by;
                        }
                        else if (intType == 5)
                        {
                            data.ColumnType = 5;
                        }
                        else
                        {
                            data.Formula = null;
                        }

                        // The key is the column number as text, for example "7". Each column is
                        // visited once, so keys never repeat.
                        HeaderCollection.Add(iTempF.ToString().Trim().ToLower(), data);
                    }

                    iTempF = iTempF + 1;
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Selects the first worksheet, removes combo boxes from sheet iTHSheet + 1 and loads the
        /// pivot subgroups, optionally limited to oLeadGroups.
        /// </summary>
        private object SetSheet1(int iTHSheet, OrderedDictionary oLeadGroups = null)
        {
            try
            {
                ((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[1]).Select();

                LegacyReportsStaticFunctions.DeleteAllComboBoxes(iTHSheet + 1);
                SetPivotReportSubGroupsFromDB(oLeadGroups);

                // Lets Excel and the UI process pending messages before returning.
                GlobalFunctions.CallDoEvents();
            }
            catch (Exception ex)
            {
                // Errors are traced and shown to the user instead of being rethrown, so callers
                // always get null.
                GaldalinTrace.WriteException(ex);
                if(ex.Source != "SetSheet1")
                {
                    AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
                }
                else
                {
                    AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
                }
            }

            return null;
        }
    }
}
