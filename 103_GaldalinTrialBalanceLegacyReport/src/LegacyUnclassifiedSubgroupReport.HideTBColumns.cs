/*
 * Sets the Hidden state of the report's worksheet columns from the report type and the view's
 * column links. It reads the marker in row 10 of each column, starting at column 1 and stopping at
 * a cell reading "-1". It turns that marker into a column number and looks the number up in the
 * ColumnLinks table through g_GlobalTBSearch, whose record set fields are shared with the rest of
 * the class. A first pass decides visibility from the lookup result and the report type. A second
 * pass then overrides that decision for numeric columns 1 and 2, using the beginning-column,
 * write-up and consolidation flags.
 */
#region +using directives+
using System;
using System.Globalization;
using System.Linq;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using PostSharp.ImplementationDetails_c1efbdb9;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.DAL;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.Data;

#endregion
#pragma warning disable 414, 108
namespace Galdalin.TrialBalance.LegacyReports
{
    public partial class LegacyUnclassifiedSubgroupReport : Galdalin.TrialBalance.LegacyReports.LegacyReport
    {
        /// <summary>
        /// iType picks the branch: types 5 to 7 use the view-less NoView lookup and only force
        /// columns 72 and 73 visible, types 1 to 4 show or hide columns by link and
        /// beginning-column state, and types 4 and 6 also hide column 7 at the end. iViewID keys
        /// the PrimaryKey lookups. Nothing is returned; the only effect is on the Excel columns
        /// reached through LegacyReportsGlobalVariables.oxlAPP.
        /// </summary>
        private void HideTBColumns(int iType, int iViewID)
        {
            try
            {
                int i = 0;
                string s = string.Empty;
                TBSearchResult oSearchResult = null;
                string sColNbr = string.Empty;
                // Records whether the view has a link row for column "1". It is set once before
                // the loop and read only in the write-up branch of the second pass.
                bool bNotFound = false;
                try
                {
                    // -- used for TB4 only, beginning col is not a dollar, shows up as title
                    bool bBegDisp = mBeginColHidden;
                    // -- if it's write-up TB then handle effective and write-up colum differently
                    bool bIsWUpTB = mIsWriteUpTB;
                    // The flags are copied once, so every column in the loop is judged by the same
                    // settings.
                    bool bIsConsol = mIsConsolidateTB;

                    string sTableName;
                    sTableName = "ColumnLinks";
                    try
                    {
                        // Looks up the ColumnLinks row for this view and column key "1". The
                        // record set is passed by ref, so the search can replace the shared field.
                        // If the search throws, the error is reported, oSearchResult stays null,
                        // and that counts as not found.
                        oSearchResult = g_GlobalTBSearch.Search(ref g_oColumnLinksRS,
                                                                sTableName,
                                                                "PrimaryKey",
                                                                iViewID,
                                                                "1",
                                                                LegacyReportsGlobalVariables.gTrialBalanceIntID2,
                                                                LegacyReportsGlobalVariables.gConnectionObject2);
                    }
                    catch (Exception ex)
                    {

                        GaldalinTrace.WriteException(ex);
                        AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
                    }

                    if (oSearchResult == null)
                    {
                        bNotFound = true;
                    }

                    // There is no upper bound: the loop ends only at a row-10 cell reading "-1",
                    // so the sheet must carry that end marker after its last report column.
                    for (i = 1; ; i++)
                    {
                        try
                        {
                            s = Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Cells[10, i].Value);
                            if (s == "-1")
                            {
                                break;
                            }
                            double d = 0;

                            try
                            {
                                // Numeric markers such as "12" are used as they are. Otherwise the
                                // marker is passed to GlobalFunctions.FindAfter with "UQ-" if it
                                // contains UQ, or with "ID-" if it contains ID. A UQ check comes
                                // first, so a marker holding both takes the UQ route.
                                if (double.TryParse(s, NumberStyles.Any, CultureInfo.CurrentCulture.NumberFormat, out d))
                                    sColNbr = s;
                                else if (s != null && s.IndexOf("UQ") >= 0)
                                    sColNbr = GlobalFunctions.FindAfter(s, "UQ-");
                                else if (s != null && s.IndexOf("ID") >= 0)
                                    sColNbr = GlobalFunctions.FindAfter(s, "ID-");
                            }
                            catch (Exception ex)
                            {

                                GaldalinTrace.WriteException(ex);
                                AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
                            }

                            try
                            {
                                if (sColNbr.Length > 0)
                                {
                                    try
                                    {
                                        // Types 5 to 7 look up the column number alone under the
                                        // NoView key, while other types pair it with iViewID under
                                        // PrimaryKey. Either result replaces oSearchResult, so the
                                        // null test below concerns this column.
                                        if (iType == 5 | iType == 6 || iType == 7)
                                            oSearchResult = g_GlobalTBSearch.Search(ref g_oColumnLinks_ViewRS,
                                                                   "ColumnLinks",
                                                                   "NoView",
                                                                   sColNbr,
                                                                   LegacyReportsGlobalVariables.gTrialBalanceIntID2,
                                                                   LegacyReportsGlobalVariables.gConnectionObject2);

                                        else
                                            // -- No attribute4 if we are at the Non-classified Subgroup report.
                                            oSearchResult = g_GlobalTBSearch.Search(ref g_oColumnLinksRS,
                                                                                    "ColumnLinks",
                                                                                    "PrimaryKey",
                                                                                    iViewID,
                                                                                    sColNbr,
                                                                                    LegacyReportsGlobalVariables.gTrialBalanceIntID2,
                                                                                    LegacyReportsGlobalVariables.gConnectionObject2);
                                    }
                                    catch (Exception ex)
                                    {

                                        GaldalinTrace.WriteException(ex);
                                        AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
                                    }

                                    try
                                    {
                                        // For types 5 to 7, only columns marked 72 and 73 are
                                        // touched, being forced visible. Every other column keeps
                                        // whatever Hidden state it already had.
                                        if (iType == 5 || iType == 6 || iType == 7)
                                        {
                                            if (sColNbr == "72" || sColNbr == "73")
                                                // -- Always show Current YTD so transactions can be clicked on in detailed report
                                                LegacyReportsGlobalVariables.oxlAPP.Columns[i, System.Type.Missing].Hidden = false;
                                        }
                                        else if (oSearchResult == null)
                                        {
                                            // -- No unclassified Columns in this section
                                            LegacyReportsGlobalVariables.oxlAPP.Columns[i, System.Type.Missing].Hidden = true;
                                        }
                                        else
                                        {
                                            // -- turn off Beg. YTD hide column for write-up TB, it's data for Eff. date and it's been moved to Current YTD
                                            if (s.IndexOf("ID") >= 0)
                                                LegacyReportsGlobalVariables.oxlAPP.Columns[i, System.Type.Missing].Hidden = true;
                                            else
                                            {
                                                // Types outside 1 to 4 that reach here with a link
                                                // row and no ID marker are left unchanged. When
                                                // bBegDisp is set, markers "1", "2" and "UQ-2" are
                                                // hidden and all other linked columns are shown; for
                                                // example, "UQ-2" in column 5 hides column 5.
                                                if (iType >= 1 && iType <= 4)
                                                {
                                                    if (bBegDisp)
                                                    {
                                                        // -- if beginning column is hidden then we make the beginning effective and write-up columns visible and hide real
                                                        // -- TBs don't have a view so we need to make them visible them for TB report and hide tb write-up and effective date columns
                                                        if (s == "1" | s == "UQ-2" || s == "2")
                                                            LegacyReportsGlobalVariables.oxlAPP.Columns[i, System.Type.Missing].Hidden = true;
                                                        else
                                                            LegacyReportsGlobalVariables.oxlAPP.Columns[i, System.Type.Missing].Hidden = false;
                                                    }
                                                    else
                                                        LegacyReportsGlobalVariables.oxlAPP.Columns[i, System.Type.Missing].Hidden = false;
                                                }
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {

                                        GaldalinTrace.WriteException(ex);
                                        AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
                                    }
                                }
                            }
                            catch (Exception ex)
                            {

                                GaldalinTrace.WriteException(ex);
                                AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
                            }

                            var dTest = 0d;
                            // This second pass runs only for numeric markers 1 and 2, and it comes
                            // after the first pass, so it overrides it. Example: type 2 on a
                            // write-up TB with bBegDisp set and a view link for "1" found. The
                            // first pass hides the column marked "1", then this pass shows it
                            // again together with the column to its left.
                            if (double.TryParse(s, NumberStyles.Any, CultureInfo.CurrentCulture.NumberFormat, out dTest))
                            {
                                // -- check for columns being hidden if TB is being shown
                                if (sColNbr == "1" | sColNbr == "2")
                                {
                                    // Consolidated TBs skip the second pass and keep the
                                    // first-pass result.
                                    if (!bIsConsol)
                                    {
                                        if (!bBegDisp)
                                        {
                                            if (s.IndexOf("ID") >= 0)
                                                LegacyReportsGlobalVariables.oxlAPP.Columns[i, System.Type.Missing].Hidden = true;
                                            else
                                            {
                                                // A column 2 that is already hidden stays hidden.
                                                // Otherwise the column is shown, because bBegDisp is
                                                // always false in this branch.
                                                if (sColNbr == "2" && Convert.ToBoolean(LegacyReportsGlobalVariables.oxlAPP.Columns[i, System.Type.Missing].Hidden))
                                                    LegacyReportsGlobalVariables.oxlAPP.Columns[i, System.Type.Missing].Hidden = true;
                                                else
                                                    LegacyReportsGlobalVariables.oxlAPP.Columns[i, System.Type.Missing].Hidden = bBegDisp;
                                            }
                                        }
                                        else
                                        {
                                            // -- it is a TB with beginning column turned on
                                            if (bIsWUpTB)
                                            {
                                                // -- TB4 view
                                                if (!(bNotFound))
                                                {
                                                    // -- turn off dollars in view, but turn on title dates for effective date and write-up TB
                                                    LegacyReportsGlobalVariables.oxlAPP.Columns[i, System.Type.Missing].Hidden = false;
                                                    // The column to the left is taken as the paired
                                                    // title column and is shown together with this one.
                                                    LegacyReportsGlobalVariables.oxlAPP.Columns[i - 1, System.Type.Missing].Hidden = false;
                                                }
                                                else
                                                {
                                                    // -- Hide beginning ytd column (it's blank for write-up TB)
                                                    LegacyReportsGlobalVariables.oxlAPP.Columns[i, System.Type.Missing].Hidden = true;
                                                }
                                            }
                                            else
                                            {
                                                // On a TB that is not write-up, with bBegDisp set,
                                                // columns 1 and 2 are hidden. The column to their
                                                // left is hidden as well, but only when its row-10
                                                // marker text is empty.
                                                LegacyReportsGlobalVariables.oxlAPP.Columns[i, System.Type.Missing].Hidden = true;

                                                if (LegacyReportsGlobalVariables.oxlAPP.Cells[10, i - 1].Text.ToString().Length == 0)
                                                // -- real trial balances are show, hide Effective Date column (it's blank for real tb)
                                                { LegacyReportsGlobalVariables.oxlAPP.Columns[i - 1, System.Type.Missing].Hidden = true; }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {

                            // An error on one column is logged and shown, and the loop then moves
                            // on to the next column instead of stopping.
                            GaldalinTrace.WriteException(ex);
                            AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
                        }
                    }
                    // -- Hide page number column for detailed unclassified report
                    if (iType == 4 | 6 == iType)
                        LegacyReportsGlobalVariables.oxlAPP.Columns[7, System.Type.Missing].Hidden = true;
                }
                catch (Exception ex)
                {

                    // Errors from setup, or from the column-7 step after the loop, are reported
                    // here, and the method returns normally.
                    GaldalinTrace.WriteException(ex);
                    AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
                }
            }
            catch (Exception ex)
            {
                // Only an exception that escapes the inner handlers reaches this point, such as
                // one thrown while reporting an earlier error. It is handed to the shared
                // exception aspect handler and then rethrown by the bare throw, which keeps its
                // original stack trace.
                var args = new PostSharp.Aspects.MethodExecutionArgs(null, null) { Exception = ex };
                AspectSupport.ExceptionAspect.OnException(args);
                throw;
            }
        }
    }
}
