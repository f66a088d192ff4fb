/*
 * Sets which columns of the Excel sheet held in LegacyReportsGlobalVariables.oxlAPP are visible
 * for a trial balance view. HideTBColumns first searches ColumnLinks by primary key for the view
 * and sets a flag from the result. It then walks the columns from 1 rightward, reading an
 * identifier from each row-10 cell. Each identifier drives a second ColumnLinks search and a show
 * or hide choice that also depends on the fields mIsConsolidateTB, mBeginColHidden and
 * mIsWriteUpTB. Errors are traced and shown to the user instead of being thrown, and column 7 is
 * hidden at the end.
 */
using System;
using System.Globalization;
using System.Reflection;

using Microsoft.VisualBasic;
using Microsoft.Office.Interop.Excel;

using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.DAL;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.LegacyReports
{
    public partial class LegacyClassifiedDetailReport : LegacyReport
    {
        private void HideTBColumns(int iViewID)
        {
            // Holds the column ID taken from the header. It is not reset per column, so a header
            // that matches no parse branch keeps the previous column's ID.
            string strColID = String.Empty;
            // Set to true when the view's ColumnLinks search returns no result. It later becomes
            // the Hidden value for the balance columns 1 and 2.
            bool bolRowCount = false;

            try
            {
                TBSearchResult GlobalTBSearchResult = g_GlobalTBSearch.Search(
                                                ref g_oColumnLinksRS,
                                                "ColumnLinks",
                                                "PrimaryKey",
                                                iViewID,
                                                "1",
                                                LegacyReportsGlobalVariables.gTrialBalanceIntID2,
                                                LegacyReportsGlobalVariables.gConnectionObject2);

                if (GlobalTBSearchResult == null)
                {
                    // With no ColumnLinks result, balance columns that reach the bolRowCount
                    // assignments are hidden.
                    bolRowCount = true;
                }

                int i = 1;

                // The loop ends only when a row-10 cell reads "-1", so the sheet needs that marker
                // after its last report column.
                while (true)
                {
                    // Row 10 holds the column identifiers: plain numbers, or text carrying "UQ-"
                    // or "ID-" markers.
                    string strColHeaderID = Convert.ToString((LegacyReportsGlobalVariables.oxlAPP.Cells[10, i]).Value);

                    try
                    {
                        if (strColHeaderID == "-1")
                        {
                            break;
                        }
                        else
                        {
                            double dcolValue;

                            try
                            {
                                // NumberStyles.Any with the current culture also accepts forms
                                // such as "1,000" where a comma groups digits. A null cell value
                                // fails to parse and falls through to the text checks.
                                if (Double.TryParse(strColHeaderID, NumberStyles.Any,
                                    CultureInfo.CurrentCulture.NumberFormat, out dcolValue))
                                {
                                    strColID = strColHeaderID;
                                }
                                else if (!String.IsNullOrEmpty(strColHeaderID) && strColHeaderID.IndexOf("UQ") >= 0)
                                {
                                    strColID = GlobalFunctions.FindAfter(strColHeaderID, "UQ-");
                                }
                                else if (!String.IsNullOrEmpty(strColHeaderID) && strColHeaderID.IndexOf("ID") >= 0)
                                {
                                    // A header carrying "ID" marks a column that is always hidden
                                    // at this step.
                                    strColID = GlobalFunctions.FindAfter(strColHeaderID, "ID-");
                                    (LegacyReportsGlobalVariables.oxlAPP.Columns[i, Missing.Value]).Hidden = true;
                                }
                            }
                            catch (Exception ex)
                            {
                                // Errors in one column's parsing are logged and shown, and the
                                // loop goes on to the next column.
                                GaldalinTrace.WriteException(ex);                                    
                                AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
                            }

                            try
                            {
                                // An empty ID means no header has matched any branch so far, so
                                // the NoView lookup is skipped.
                                if (strColID.Length > 0)
                                {
                                    try
                                    {
                                        GlobalTBSearchResult = g_GlobalTBSearch.Search(
                                                     ref g_oColumnLinks_ViewRS,
                                                     "ColumnLinks",
                                                     "NoView",
                                                     GaldalinConvert.ToInt32(strColID),
                                                     LegacyReportsGlobalVariables.gTrialBalanceIntID2,
                                                     LegacyReportsGlobalVariables.gConnectionObject2);
                                    }
                                    catch (Exception ex)
                                    {
                                        GaldalinTrace.WriteException(ex);
                                        AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
                                    }

                                    // Columns with ID 72 or 73 are made visible, even if the "ID"
                                    // branch has just hidden them.
                                    if (strColID == "72" || strColID == "73")
                                    {
                                        (LegacyReportsGlobalVariables.oxlAPP.Columns[i, Missing.Value]).Hidden = false;
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                GaldalinTrace.WriteException(ex);
                                AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
                            }

                            // Only headers that are plain numbers reach the balance-column rules
                            // below.
                            if (Double.TryParse(strColHeaderID, NumberStyles.Any,
                            CultureInfo.CurrentCulture.NumberFormat, out dcolValue))
                            {
                                // For example, a header "2" on a trial balance that is not
                                // consolidated enters here. Consolidated trial balances leave
                                // columns 1 and 2 as they are.
                                if ((strColID == "1" || strColID == "2") && !mIsConsolidateTB)
                                {
                                    // When the begin column is not flagged hidden, a balance
                                    // column that is already hidden stays hidden. Otherwise the
                                    // view's bolRowCount decides.
                                    if (!mBeginColHidden)
                                    {
                                        if (strColHeaderID.IndexOf("ID") >= 0)
                                        {
                                            (LegacyReportsGlobalVariables.oxlAPP.Columns[i, Missing.Value]).Hidden = true;
                                        }
                                        //hide these nasty balance columns
                                        else if (strColID == "2" && Convert.ToBoolean((LegacyReportsGlobalVariables.oxlAPP.Columns[i, Missing.Value]).Hidden))
                                        {
                                            (LegacyReportsGlobalVariables.oxlAPP.Columns[i, Missing.Value]).Hidden = true;
                                        }
                                        else
                                        {
                                            (LegacyReportsGlobalVariables.oxlAPP.Columns[i, Missing.Value]).Hidden = bolRowCount;
                                        }
                                    }
                                    else
                                    {
                                        // On a write-up trial balance, a view that has ColumnLinks
                                        // rows shows both this column and the one to its left.
                                        if (mIsWriteUpTB)
                                        {
                                            if (!bolRowCount)
                                            {
                                                (LegacyReportsGlobalVariables.oxlAPP.Columns[i, Missing.Value]).Hidden = false;
                                                (LegacyReportsGlobalVariables.oxlAPP.Columns[i - 1, Missing.Value]).Hidden = false;
                                            }
                                            else
                                            {
                                                (LegacyReportsGlobalVariables.oxlAPP.Columns[i, Missing.Value]).Hidden = true;
                                            }
                                        }
                                        else
                                        {
                                            (LegacyReportsGlobalVariables.oxlAPP.Columns[i, Missing.Value]).Hidden = true;

                                            if (Convert.ToInt32(Strings.Len((LegacyReportsGlobalVariables.oxlAPP.Cells[10, i - 1]).Text.ToString())) == 0)
                                            {
                                                (LegacyReportsGlobalVariables.oxlAPP.Columns[i - 1, Missing.Value]).Hidden = true;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                        AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
                    }
                    // The column index moves on even after a caught error, so one bad column does
                    // not stall the walk.
                    i++;
                }

                // this part hides the MapDescription column
                // ========================================================================================

                (LegacyReportsGlobalVariables.oxlAPP.Columns[7, Missing.Value]).Hidden = true;
            }
            catch (Exception ex)
            {
                // Errors from the first search or from hiding column 7 end the method here, after
                // being traced and shown.
                GaldalinTrace.WriteException(ex);
                AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
            }
        }
    }
}
