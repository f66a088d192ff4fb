/*
 * Matches the per-period blocks of an account in the active worksheet to period data read through
 * stored procedures, adding, removing and labelling blocks as needed. It also formats two date
 * cells, saves the active workbook as a workpaper and builds a query of selected JE mapping ids.
 * SynWUPeriods calls GetSelectJE, which calls GenSQLJE, and passes the resulting query text to the
 * combined procedures as a parameter. All methods share the global Excel application `oxlAPP` and
 * `gTrialBalanceIntID`, plus instance fields such as the period dates, period count, report type,
 * connection and date format. Each method hands any exception to a tracing aspect and then
 * rethrows it.
 */
using Microsoft.CSharp.RuntimeBinder;
using Microsoft.VisualBasic;
using Galdalin.TrialBalance.Data;
using PostSharp.Aspects;
using System;
using System.Data;
using System.Data.Common;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using UpgradeHelpers.VB6.Utils;

namespace Galdalin.TrialBalance.LegacyReports
{
    public partial class LegacyGeneralLedgerReport
    {
        /// <summary>
        /// Applies `m_sDateFormat` to cells C3 and C4 of the first sheet in the given Excel
        /// application, so the dates there display in the report's date format.
        /// </summary>
        public void SetDateFormat(Microsoft.Office.Interop.Excel.Application myApp)
        {
            try
            {
                // `Cells[3, 3]` is row 3, column 3 (C3), and `Cells[4, 3]` is C4. Both use sheet
                // index 1, because Excel sheet collections are 1-based.
                Microsoft.Office.Interop.Excel.Range dateCell = (Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)myApp.Sheets[1]).Cells[3, 3];
                dateCell.NumberFormat = m_sDateFormat;
                dateCell = (Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)myApp.Sheets[1]).Cells[4, 3];
                dateCell.NumberFormat = m_sDateFormat;
            }
            catch (Exception _exception001)
            {
                // The exception is wrapped in `MethodExecutionArgs` only to pass it to the trace
                // aspect. The bare `throw` then rethrows it with its original stack, so callers
                // still see the failure.
                Exception projectError = _exception001;
                MethodExecutionArgs e = new MethodExecutionArgs(null, null);
                e.Exception = projectError;
                PostSharp.ImplementationDetails_c1efbdb9.TraceAspectSet6.ExceptionTraceAspect793.OnException(e);
                throw;
            }
        }

        /// <summary>
        /// Protects the active workbook and saves it as a workpaper under the name returned by
        /// `Insert_Workpaper`, recording the JE type on the workbook first. The active window is
        /// closed whether or not a name was returned. Returns false only when no file name comes
        /// back; any exception is traced and rethrown.
        /// </summary>
        private bool SavingWorkBook(string Name, string index, int jeTypeIntId)
        {
            bool SavingWorkBookRet = default(bool);
            try
            {
                bool result = true;
                string fileName = Galdalin.TrialBalance.Infrastructure.GlobalPaths.AppPath + "\\" + "AOTemp.xls";
                ((Microsoft.Office.Interop.Excel._Workbook)LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook).Protect("NoSystem", Type.Missing, Type.Missing);
                // `Dir` returns an empty string when no matching file exists, so the delete runs
                // only when a leftover temp file is present in the application folder.
                if (Microsoft.VisualBasic.FileSystem.Dir(fileName, Microsoft.VisualBasic.FileAttribute.Normal) != string.Empty)
                {
                    System.IO.File.Delete(fileName);
                    // Lets pending Windows messages process after the delete, before Excel is
                    // driven further.
                    Galdalin.TrialBalance.Infrastructure.GlobalFunctions.CallDoEvents();
                }
                ((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[1, 1]).Select();
                // Cell A1 is selected just before this call, so the saved workbook opens at the
                // top. An empty return means no workpaper was created, and the save is skipped.
                string excelFileName = LegacyReportsStaticFunctions.Insert_Workpaper(Name, index, string.Empty, string.Empty, 13, _binderGuid);
                if (excelFileName.Length > 0)
                {
                    // The JE type is written into the workbook before `SaveAs`, so it is stored in
                    // the saved file.
                    Helpers.JEReportHelper.SaveJEType(jeTypeIntId, LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook);
                    // `Conversion.Val` reads the leading number of the version string, so a
                    // version of "16.0" gives 16 and passes an explicit file format. A version of
                    // "11.0" gives 11 and falls to the overload that leaves the format to Excel.
                    if (Conversion.Val(LegacyReportsGlobalVariables.oxlAPP.Version) > 11)
                        ((Microsoft.Office.Interop.Excel._Workbook)LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook).SaveAs(excelFileName, 56, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Microsoft.Office.Interop.Excel.XlSaveAsAccessMode.xlNoChange, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                    else
                        ((Microsoft.Office.Interop.Excel._Workbook)LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook).SaveAs(excelFileName, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Microsoft.Office.Interop.Excel.XlSaveAsAccessMode.xlNoChange, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                }
                else
                {
                    // The window is still closed below on this path, so the unsaved workbook is
                    // discarded from view.
                    result = false;
                }
                // Closes the active window on both paths, then yields to the message loop again.
                LegacyReportsGlobalVariables.oxlAPP.ActiveWindow.Close(Type.Missing, Type.Missing, Type.Missing);
                Galdalin.TrialBalance.Infrastructure.GlobalFunctions.CallDoEvents();
                SavingWorkBookRet = result;
            }
            catch (Exception _exception022)
            {
                Exception projectError = _exception022;
                MethodExecutionArgs e = new MethodExecutionArgs(null, null);
                e.Exception = projectError;
                PostSharp.ImplementationDetails_c1efbdb9.TraceAspectSet6.ExceptionTraceAspect794.OnException(e);
                throw;
            }
            return SavingWorkBookRet;
        }

        /// <summary>
        /// Builds the query that lists the JE mapping ids for the current trial balance whose ids
        /// are in a fixed even-numbered set and are at least 2. The result is sorted ascending.
        /// </summary>
        private string GenSQLJE(int iJEs)
        {
            string GenSQLJERet = default(string);
            try
            {
                string sJEs = string.Empty;
                // Each even value up to 16 selects every even id from 2 up to itself. For example,
                // 6 gives "2, 4 , 6".
                switch (iJEs)
                {
                    case 2:
                        sJEs = "2";
                        break;
                    case 4:
                        sJEs = "2, 4";
                        break;
                    case 6:
                        sJEs = "2, 4 , 6";
                        break;
                    case 8:
                        sJEs = "2, 4 , 6 , 8";
                        break;
                    case 10:
                        sJEs = "2, 4 , 6 , 8, 10";
                        break;
                    case 12:
                        sJEs = "2, 4 , 6 , 8 , 10 , 12";
                        break;
                    case 14:
                        sJEs = "2, 4 , 6 , 8 , 10 , 12 , 14";
                        break;
                    case 16:
                        sJEs = "2, 4 , 6 , 8 , 10 , 12 , 14 , 16";
                        break;
                    // Any other value, such as an odd number, 0 or anything above 16, falls back
                    // to the full list up to 16.
                    default:
                        sJEs = "2, 4 , 6 , 8 , 10 , 12 , 14 , 16";
                        break;
                }
                string sSQLAPAJE = string.Empty;
                if (sJEs != string.Empty)
                {
                    sSQLAPAJE = "SELECT DISTINCT TOP (100) PERCENT m.BalanceTypePeriodMappingIntID AS UID";
                    sSQLAPAJE = sSQLAPAJE + " FROM luBalanceType t ";
                    sSQLAPAJE = sSQLAPAJE + "INNER JOIN BalanceTypePeriodMapping m ";
                    sSQLAPAJE = sSQLAPAJE + "   ON (m.balanceTypeIntID = t.BalanceTypeIntID) ";
                    sSQLAPAJE = sSQLAPAJE + "WHERE t.CategoryIntID = 3 ";
                    // The trial balance id comes from global state and is concatenated straight
                    // into the SQL text, so it must be set before this method runs.
                    sSQLAPAJE = sSQLAPAJE + "  AND m.TrialBalanceIntID = " + LegacyReportsGlobalVariables.gTrialBalanceIntID;
                    // Restricts the results to the ids chosen by the switch. Combined with the `>=
                    // 2` clause, the smallest id returned is 2.
                    sSQLAPAJE = sSQLAPAJE + "  AND m.BalanceTypePeriodMappingIntID IN (" + sJEs + ") ";
                    sSQLAPAJE = sSQLAPAJE + "  AND m.BalanceTypePeriodMappingIntID >= 2 ";
                    sSQLAPAJE = sSQLAPAJE + "ORDER BY m.BalanceTypePeriodMappingIntID ";
                }
                else
                {
                    sSQLAPAJE = "SELECT DISTINCT TOP (100) PERCENT m.BalanceTypePeriodMappingIntID AS UID";
                    sSQLAPAJE = sSQLAPAJE + " FROM luBalanceType t ";
                    sSQLAPAJE = sSQLAPAJE + "INNER JOIN BalanceTypePeriodMapping m ";
                    sSQLAPAJE = sSQLAPAJE + "   ON (m.balanceTypeIntID = t.BalanceTypeIntID) ";
                    sSQLAPAJE = sSQLAPAJE + "WHERE t.CategoryIntID = 3 ";
                    sSQLAPAJE = sSQLAPAJE + "  AND m.TrialBalanceIntID = " + LegacyReportsGlobalVariables.gTrialBalanceIntID;
                    sSQLAPAJE = sSQLAPAJE + "  AND m.BalanceTypePeriodMappingIntID >= 2 ";
                    sSQLAPAJE = sSQLAPAJE + "ORDER BY m.BalanceTypePeriodMappingIntID ";
                }
                GenSQLJERet = sSQLAPAJE;
            }
            catch (Exception _exception031)
            {
                Exception projectError = _exception031;
                MethodExecutionArgs e = new MethodExecutionArgs(null, null);
                e.Exception = projectError;
                PostSharp.ImplementationDetails_c1efbdb9.TraceAspectSet6.ExceptionTraceAspect795.OnException(e);
                throw;
            }
            return GenSQLJERet;
        }

        /// <summary>
        /// Returns the JE query for the selection stored in the workbook, or an empty string when
        /// nothing is selected. SynWUPeriods treats an empty string as "use the non-combined
        /// procedures".
        /// </summary>
        private string GetSelectJE()
        {
            string GetSelectJERet = default(string);
            try
            {
                string selectJE = LegacyReportsStaticFunctions.GetSelectJE(LegacyReportsGlobalVariables.oxlAPP);
                // An empty value and "0" both mean no JE selection. No query is built for either.
                if ((selectJE == string.Empty) || (selectJE == "0"))
                {
                    GetSelectJERet = string.Empty;
                }
                else
                {
                    string sSQLGetJE = string.Empty;
                    // For example, a stored selection of "4" converts to 4 and yields the query
                    // restricted to ids 2 and 4.
                    sSQLGetJE = GenSQLJE(Galdalin.CommonLibrary.GaldalinConvert.ToInt32(selectJE));
                    GetSelectJERet = sSQLGetJE;
                }
            }
            catch (Exception _exception021)
            {
                Exception projectError = _exception021;
                MethodExecutionArgs e = new MethodExecutionArgs(null, null);
                e.Exception = projectError;
                PostSharp.ImplementationDetails_c1efbdb9.TraceAspectSet6.ExceptionTraceAspect796.OnException(e);
                throw;
            }
            return GetSelectJERet;
        }

        /// <summary>
        /// Walks periods 0 through `iPeriods` for account `sAccUID`, fetches each period's rows
        /// from a stored procedure, and scans column A from `iRow` for marker cells. It labels,
        /// fills, inserts or removes period blocks so the sheet matches the data. Returns the row
        /// where processing stopped, for the caller to continue from.
        /// </summary>
        private int SynWUPeriods(int sAccUID, int iRow)
        {
            int SynWUPeriodsRet = default(int);
            try
            {
                UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper rs;
                string ColVal = string.Empty;
                string sSQLSynWU = string.Empty;
                // Running value passed by reference to every `OutputWUWithPeriod` call, so it
                // carries over from one period to the next.
                double toVal = 0d;
                double numVal;
                string ColJE = string.Empty;
                // A non-empty query switches some periods to the combined procedures, which
                // receive this query text as the `@i_sSQLColumns` parameter.
                ColJE = GetSelectJE();
                // Row just above the starting row. `OutputWUEnding` uses it as the top of the
                // account's block.
                int beginRow = iRow - 1;
                // The bound is inclusive, so there are `iPeriods + 1` passes, and `oDateArr` must
                // hold at least that many dates.
                for (int i = 0; (i <= iPeriods); i++)
                {
                    // Report type 1 queries cumulatively, from `sCPBDate` up to each period end.
                    // Other types query period slices instead.
                    if (iReportType == 1)
                    {
                        sSQLSynWU = "EXEC [dbo].[USP_TB_Bin_GetSynWUPeriodsTypeOne] @i_iTrialBalanceIntID = " + LegacyReportsGlobalVariables.gTrialBalanceIntID + " ,@i_iAccountIntID  = ";
                        sSQLSynWU = sSQLSynWU + sAccUID + " ,@i_dFromDate = '" + DateTime.Parse(sCPBDate).ToString("yyyy-MM-dd");
                        // The upper date is the day after the period end. A period ending on day E
                        // passes E plus one day.
                        sSQLSynWU = sSQLSynWU + "' ,@i_dToDate = '" + DateTime.Parse(oDateArr[i]).AddDays(1).ToString("yyyy-MM-dd");
                        sSQLSynWU = sSQLSynWU + "' ";
                        if (ColJE != string.Empty)
                        {
                            sSQLSynWU = "EXEC [dbo].[USP_TB_Bin_GetSynWUPeriodsTypeOneCombined] @i_iTrialBalanceIntID = " + LegacyReportsGlobalVariables.gTrialBalanceIntID + " ,@i_iAccountIntID  = ";
                            sSQLSynWU = sSQLSynWU + sAccUID + " ,@i_dFromDate = '" + DateTime.Parse(sCPBDate).ToString("yyyy-MM-dd");
                            sSQLSynWU = sSQLSynWU + "' ,@i_dToDate = '" + DateTime.Parse(oDateArr[i]).AddDays(1).ToString("yyyy-MM-dd");
                            // Single quotes are doubled here so the current date and the query
                            // text stay inside their SQL string literals.
                            sSQLSynWU = sSQLSynWU + "' ,@i_dCurrentDate = '" + (sCurDate ?? string.Empty).Replace("'", "''") + "' ,@i_sSQLColumns = '" + ColJE.Replace("'", "''") + "' ";
                        }
                    }
                    else
                    {
                        // Period 0 runs from `sCPBDate`. Each later period starts the day after
                        // the previous period's end, so consecutive slices join without overlap.
                        if (i == 0)
                        {
                            sSQLSynWU = "EXEC [dbo].[USP_TB_Bin_GetSynWUPeriodsTypeNotOne] @i_iTrialBalanceIntID = " + LegacyReportsGlobalVariables.gTrialBalanceIntID + " ,@i_iAccountIntID  = ";
                            sSQLSynWU = sSQLSynWU + sAccUID + " ,@i_dFromDate = '" + DateTime.Parse(sCPBDate).ToString("yyyy-MM-dd");
                            sSQLSynWU = sSQLSynWU + "' ,@i_dToDate = '" + DateTime.Parse(oDateArr[i]).AddDays(1).ToString("yyyy-MM-dd");
                            sSQLSynWU = sSQLSynWU + "' ";
                        }
                        else
                        {
                            sSQLSynWU = "EXEC [dbo].[USP_TB_Bin_GetSynWUPeriodsTypeNotZero] @i_iTrialBalanceIntID = " + LegacyReportsGlobalVariables.gTrialBalanceIntID + " ,@i_iAccountIntID  = ";
                            sSQLSynWU = sSQLSynWU + sAccUID + " ,@i_dFromDate = '" + DateTime.Parse(oDateArr[i - 1]).AddDays(1).ToString("yyyy-MM-dd");
                            sSQLSynWU = sSQLSynWU + "' ,@i_dToDate = '" + DateTime.Parse(oDateArr[i]).AddDays(1).ToString("yyyy-MM-dd");
                            sSQLSynWU = sSQLSynWU + "' ";
                            if (ColJE != string.Empty)
                            {
                                // The combined procedure is used only for the slice whose start,
                                // formatted as MM/dd/yyyy, equals `sCPBJEDate` exactly. Any other
                                // format or value keeps the plain procedure.
                                if (DateTime.Parse(oDateArr[i - 1]).AddDays(1).ToString("MM/dd/yyyy") == sCPBJEDate)
                                {
                                    sSQLSynWU = "EXEC [dbo].[USP_TB_Bin_GetSynWUPeriodsTypeNotZeroCombined] @i_iTrialBalanceIntID = " + LegacyReportsGlobalVariables.gTrialBalanceIntID + " ,@i_iAccountIntID  = ";
                                    sSQLSynWU = sSQLSynWU + sAccUID + " ,@i_dFromDate = '" + DateTime.Parse(oDateArr[i - 1]).AddDays(1).ToString("yyyy-MM-dd");
                                    sSQLSynWU = sSQLSynWU + "' ,@i_dToDate = '" + DateTime.Parse(oDateArr[i]).AddDays(1).ToString("yyyy-MM-dd");
                                    sSQLSynWU = sSQLSynWU + "' ,@i_dCurrentDate = '" + (sCurDate ?? string.Empty).Replace("'", "''") + "' ,@i_sSQLColumns = '" + ColJE.Replace("'", "''") + "'";
                                }
                            }
                        }
                    }
                    // A fresh client-side, read-only recordset is opened for each period, using
                    // the instance `connection`.
                    rs = new UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper(string.Empty);
                    rs.CursorLocation = UpgradeHelpers.VB6.DB.ADO.CursorLocationEnum.adUseClient;
                    rs.Open(sSQLSynWU, connection, UpgradeHelpers.VB6.DB.ADO.LockTypeEnum.adLockReadOnly);
                    // When the procedure returns no rows, the sheet scan is skipped, and `ColVal`
                    // keeps the last cell read, possibly from an earlier period.
                    if (!rs.EOF)
                    {
                        while (true)
                        {
                            // Reads the column A cell at the current row as text. An empty or null
                            // cell just advances the row.
                            ColVal = System.Convert.ToString(((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 1]).get_Value(Type.Missing));
                            if (!string.IsNullOrEmpty(ColVal))
                            {
                                numVal = 0d;
                                // A cell starting with "B" marks the start of a period block, and
                                // the text after "B" is its period number.
                                if (Microsoft.VisualBasic.Strings.Left(ColVal, 1) == "B")
                                {
                                    ColVal = Galdalin.TrialBalance.Infrastructure.GlobalFunctions.FindAfter(ColVal, "B");
                                    // The marker matches this period. The method labels the row
                                    // with the period end date, where the last period gets
                                    // ":Current Period" and earlier ones ":Period Ending". It then
                                    // lets `SynPeriodAccounts` write the recordset rows starting
                                    // on the next row.
                                    if (Conversion.Val(ColVal) == i)
                                    {
                                        if (i == iPeriods)
                                        {
                                            ((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, ColJENum]).Value2 = DateTime.Parse(oDateArr[i]).ToString(m_sDateFormat) + ":Current Period";
                                        }
                                        else
                                        {
                                            ((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, ColJENum]).Value2 = DateTime.Parse(oDateArr[i]).ToString(m_sDateFormat) + ":Period Ending";
                                        }
                                        ((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, ColJENum]).HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignGeneral;
                                        iRow++;
                                        iRow = SynPeriodAccounts(rs, Galdalin.CommonLibrary.GaldalinConvert.ToInt32(ColVal), iRow);
                                        // For earlier periods the scan stops here and the outer
                                        // loop moves to the next period. For the last period the
                                        // scan continues until a terminating marker.
                                        if (i < iPeriods)
                                        {
                                            break;
                                        }
                                    }
                                    else if (Conversion.Val(ColVal) < i || Conversion.Val(ColVal) > iPeriods)
                                    {
                                        // The marker's period number is below the current period
                                        // or beyond the last one, so the stale block is removed.
                                        // The row to resume from comes back from
                                        // `RemoveCurrentPeriod`.
                                        iRow = RemoveCurrentPeriod(iRow);
                                    }
                                    else if (Conversion.Val(ColVal) > i)
                                    {
                                        // The marker belongs to a later period, so this period has
                                        // no block yet. The method inserts one row per record plus
                                        // one, then writes the period in that space.
                                        InsertBlankRows(iRow, System.Convert.ToInt32(rs.RecordCount + 1));
                                        iRow = OutputWUWithPeriod(i, ref toVal, sAccUID, iRow, 0);
                                        if (i < iPeriods)
                                        {
                                            break;
                                        }
                                    }
                                }
                                else if (double.TryParse(ColVal, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.CurrentCulture.NumberFormat, out numVal))
                                {
                                    // Numeric cells act as control markers only when negative.
                                    // Zero and positive numbers are skipped row by row.
                                    if (Conversion.Val(ColVal) < 0d)
                                    {
                                        // A value of -1 closes the account block from `beginRow`
                                        // to the current row and ends the scan for this period.
                                        if (StringsHelper.ToDoubleSafe(ColVal) == -1d)
                                        {
                                            OutputWUEnding(beginRow, iRow, 0);
                                            break;
                                        }
                                        else if (StringsHelper.ToDoubleSafe(ColVal) == -2d)
                                        {
                                            // A value of -2 ends the scan and moves one row past
                                            // the marker.
                                            iRow++;
                                            break;
                                        }
                                        else if (StringsHelper.ToDoubleSafe(ColVal) == StringsHelper.ToDoubleSafe("-4"))
                                        {
                                            // A value of -4 ends the scan without moving the row,
                                            // so the next period's scan starts on this same cell.
                                            break;
                                        }
                                        else
                                        {
                                            iRow++;
                                        }
                                    }
                                    else
                                    {
                                        iRow++;
                                    }
                                }
                                else if (Microsoft.VisualBasic.Strings.Left(ColVal, 1) == "A")
                                {
                                    // A cell starting with "A" ends the scan in place. The "B"
                                    // check runs before the numeric parse, and this check runs
                                    // after it.
                                    break;
                                }
                                else
                                {
                                    iRow++;
                                }
                            }
                            else
                            {
                                iRow++;
                            }
                        }
                    }
                    // The -1 check runs again after the scan, including when the recordset was
                    // empty and `ColVal` still holds an earlier value.
                    if (Conversion.Val(ColVal) < 0d)
                    {
                        if (StringsHelper.ToDoubleSafe(ColVal) == -1d)
                        {
                            // Within the loop, `i <= iPeriods` always holds, so only `rs.EOF`
                            // decides this branch. If it is true, the method moves past the marker
                            // and stops processing any remaining periods.
                            if (rs.EOF && i <= iPeriods)
                            {
                                iRow++;
                                break;
                            }
                            else
                            {
                                // Otherwise this period's rows are inserted and written just above
                                // the -1 marker, and the ending is rewritten from `beginRow` to
                                // the new row.
                                InsertBlankRows(iRow, System.Convert.ToInt32(rs.RecordCount + 1));
                                iRow = OutputWUWithPeriod(i, ref toVal, sAccUID, iRow, 0);
                                OutputWUEnding(beginRow, iRow, 0);
                            }
                        }
                    }
                }
                // This is the first row after everything written or scanned for the account.
                SynWUPeriodsRet = iRow;
            }
            catch (Exception _exception041)
            {
                Exception projectError = _exception041;
                MethodExecutionArgs e = new MethodExecutionArgs(null, null);
                e.Exception = projectError;
                PostSharp.ImplementationDetails_c1efbdb9.TraceAspectSet6.ExceptionTraceAspect797.OnException(e);
                throw;
            }
            return SynWUPeriodsRet;
        }
    }
}
