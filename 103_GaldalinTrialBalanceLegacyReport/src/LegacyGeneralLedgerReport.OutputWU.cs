/*
 * Writes a per-period transaction section and a closing total for one account into the worksheet
 * held by the shared Excel application object. OutputWU walks every period from 0 through
 * iPeriods. For each one, OutputWUWithPeriod runs a stored procedure over that period's date
 * window and, when rows come back, writes a header row and hands the recordset to OutputWUDetail.
 * The running balance is threaded through by reference. Each step returns the next free row, so
 * callers must feed that value into the next write. OutputWUEnding then adds a row whose formulas
 * net the debits against the credits over the whole block.
 */
using Microsoft.CSharp;
using Microsoft.Office.Interop.Excel;
using Galdalin.CommonLibrary.Office;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.Infrastructure;
using PostSharp.Aspects;
using PostSharp.Serialization;
using System;
using System.Linq;
using System.Reflection;
using Excel = Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic;
using UpgradeHelpers.VB6.DB.ADO;
using UpgradeHelpers.VB6.DB;
using Microsoft.VisualBasic.CompilerServices;
using Galdalin.CommonLibrary;

namespace Galdalin.TrialBalance.LegacyReports {
    public partial class LegacyGeneralLedgerReport {

        /// <summary>
        /// Returns the row after the ending row. With iAccountAction 2, every row written is first
        /// inserted, which pushes existing content down instead of overwriting it. The sum range
        /// passed to OutputWUEnding starts one row above the incoming iRow. For example, with iRow
        /// 10 the range starts at row 9 and output begins at row 11.
        /// </summary>
        int OutputWU(double iBalance, int sAccUID, int iRow, int iAccountAction = 0) {
            //0 = no action
            //2 = insert row
            int i = iRow - 1;
            iRow = iRow + 1;
            if (iAccountAction == 2) {
                ((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Rows[iRow, Type.Missing]).Insert();
            }
            // The loop bound is inclusive, so iPeriods + 1 periods are processed. Each call
            // returns the row where the next period starts.
            for (int s = 0, loopTo = iPeriods; s <= loopTo; s++) {
                iRow = OutputWUWithPeriod(s, ref iBalance, sAccUID, iRow, iAccountAction);
            }
            // The ending row goes on the first row after the last period's output. Its formulas
            // cover rows i through iRow - 1.
            OutputWUEnding(i, iRow, iAccountAction);
            iRow = iRow + 1;
            int y = iRow;

            return y;
        }
        /// <summary>
        /// Returns iRow unchanged when the query yields no rows, so empty periods leave no header
        /// in the sheet.
        /// </summary>
        int OutputWUWithPeriod(int iPeriod, ref double iBalance, int sAccUID, int iRow, int iAccountAction = 0) {
            string oscmd = string.Empty;
            ADORecordSetHelper rs = new ADORecordSetHelper(string.Empty);
            string SQLSel = string.Empty;
            // A non-empty column list selects the "Combined" procedure variants, which receive
            // both this list and the current date.
            SQLSel = GetSelectJE();
            string sCYBDateExtra = string.Empty;
            using (var db = Context.Instance) {
                var binder = db.GetBinder((BinderGuid)LegacyReportsGlobalVariables.binderGuid);
                // When there is no binder or no CpbDate, the start date falls back to the OLE
                // Automation zero date (1899-12-30), which in effect leaves the range open at the
                // start.
                sCYBDateExtra = (binder == null || binder.CpbDate == null ? DateTime.FromOADate(0) : binder.CpbDate.Value).ToString("yyyy-MM-dd");
            }
            if (iReportType == 1) {
                // For report type 1, every period runs from the binder date to the day after the
                // period date. The windows are cumulative and the upper bound is the next day's
                // date. For example, a period date of 2020-03-31 gives @i_dToDate '2020-04-01'.
                oscmd = "EXEC [dbo].[USP_TB_Bin_GetOutputWUPeriodsTypeOne] @i_iTrialBalanceIntID = " + LegacyReportsGlobalVariables.gTrialBalanceIntID.ToString() + " " + ",@i_iAccountIntID  = " + sAccUID.ToString() + " " + ",@i_dFromDate = '" + sCYBDateExtra + "' " + ",@i_dToDate = '" + DateTime.Parse(oDateArr[iPeriod]).AddDays(1).ToString("yyyy-MM-dd") + "' ";
                if (SQLSel != string.Empty) {
                    oscmd = "EXEC [dbo].[USP_TB_Bin_GetOutputWUPeriodsTypeOneCombined] @i_iTrialBalanceIntID = " + LegacyReportsGlobalVariables.gTrialBalanceIntID.ToString() + " " + ",@i_iAccountIntID  = " + sAccUID.ToString() + " " + ",@i_dFromDate = '" + sCYBDateExtra + "' " + ",@i_dToDate = '" + DateTime.Parse(oDateArr[iPeriod]).AddDays(1).ToString("yyyy-MM-dd") + "' " + ",@i_dCurrentDate = '" + EscapeSqlLiteral(sCurDate) + "' " + ",@i_sSQLColumns = '" + EscapeSqlLiteral(SQLSel) + "' ";
                }
            } else {
                if (iPeriod == 0) {
                    // Period 0 starts at the CYB date returned for the current binder.
                    oscmd = "EXEC [dbo].[USP_TB_Bin_GetOutputWUPeriodsTypeNotOne] @i_iTrialBalanceIntID = " + LegacyReportsGlobalVariables.gTrialBalanceIntID.ToString() + " " + ",@i_iAccountIntID  = " + sAccUID.ToString() + " " + ",@i_dFromDate = '" + DateTime.Parse(AutoAppProxy.CYBDATE((BinderGuid)_binderGuid)).ToString("yyyy-MM-dd") + "' " + ",@i_dToDate = '" + DateTime.Parse(oDateArr[iPeriod]).AddDays(1).ToString("yyyy-MM-dd") + "' ";
                } else {
                    // Later periods start the day after the previous period date, so the windows
                    // do not overlap.
                    oscmd = "EXEC [dbo].[USP_TB_Bin_GetOutputWUPeriodsTypeNotZero] @i_iTrialBalanceIntID = " + LegacyReportsGlobalVariables.gTrialBalanceIntID.ToString() + " " + ",@i_iAccountIntID  = " + sAccUID.ToString() + " " + ",@i_dFromDate = '" + DateTime.Parse(oDateArr[iPeriod - 1]).AddDays(1).ToString("yyyy-MM-dd") + "' " + ",@i_dToDate = '" + DateTime.Parse(oDateArr[iPeriod]).AddDays(1).ToString("yyyy-MM-dd") + "' ";
                    // The combined variant is used only when this period's start, formatted as
                    // MM/dd/yyyy, exactly matches the text in sCPBDate. Both values must use the
                    // same format for the match to succeed.
                    if (SQLSel != string.Empty && DateTime.Parse(oDateArr[iPeriod - 1]).AddDays(1).ToString("MM/dd/yyyy") == sCPBDate) {
                        oscmd = "EXEC [dbo].[USP_TB_Bin_GetOutputWUPeriodsTypeNotZeroCombined] @i_iTrialBalanceIntID = " + LegacyReportsGlobalVariables.gTrialBalanceIntID.ToString() + " " + ",@i_iAccountIntID  = " + sAccUID.ToString() + " " + ",@i_dFromDate = '" + DateTime.Parse(oDateArr[iPeriod - 1]).AddDays(1).ToString("yyyy-MM-dd") + "' " + ",@i_dToDate = '" + DateTime.Parse(oDateArr[iPeriod]).AddDays(1).ToString("yyyy-MM-dd") + "' " + ",@i_dCurrentDate = '" + EscapeSqlLiteral(sCurDate) + "' " + ",@i_sSQLColumns = '" + EscapeSqlLiteral(SQLSel) + "'";
                    }
                }
            }
            rs = new ADORecordSetHelper(string.Empty);
            // The cursor is client-side and read-only, so the recordset can be read through
            // without any server-side locking.
            rs.CursorLocation = CursorLocationEnum.adUseClient;
            rs.Open(oscmd, connection, LockTypeEnum.adLockReadOnly);

            if (!rs.EOF) {
                if (iAccountAction == 2) {
                    ((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Rows[iRow, Type.Missing]).Insert();
                }


                ((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 1]).Value2 = "B" + iPeriod.ToString();

                // Only the last period is labelled "Current Period", and every earlier period is
                // labelled "Period Ending".
                if (iPeriod == iPeriods) {
                    Excel.Range xlRange = (Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, ColJENum];
                    xlRange.Value2 = DateTime.Parse(oDateArr[iPeriod]).ToString(m_sDateFormat) + ":Current Period";
                } else {
                    Excel.Range xlRange = (Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, ColJENum];
                    xlRange.Value2 = DateTime.Parse(oDateArr[iPeriod]).ToString(m_sDateFormat) + ":Period Ending";
                }
                ((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, ColJENum]).HorizontalAlignment = Excel.XlHAlign.xlHAlignGeneral;
                ExtensionFunctions_ExcelFont.SetBoldSafely(((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, ColJENum]).Font, true);
                iRow = iRow + 1;
                ((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Rows[iRow, Type.Missing]).Select();

                // OutputWUDetail writes the transaction rows, updates iBalance through ref, and
                // returns the next free row.
                iRow = OutputWUDetail(ref iBalance, rs, iRow, iAccountAction);

            }

            int wb = iRow;

            return wb;
        }
        /// <summary>
        /// Always returns null, and OutputWU ignores the return value.
        /// </summary>
        object OutputWUEnding(double iRowStart, int iRowEnd, int iAccountAction = 0) {
            object OutputWUEndingRet = default(object);
            if (iAccountAction == 2) {
                ((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Rows[iRowEnd, Type.Missing]).Insert();
            }

            ((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iRowEnd, 1]).Value2 = -1;
            ((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iRowEnd, ColBegEnd]).Value2 = "Ending";

            //********************************************************************
            //get the balance for debit credit
            string sFormulaD = "SUM(" + LegacyReportsStaticFunctions.NumToXlLetter(ColDebitCol) + Conversion.Str(iRowStart).Trim() + ":" + LegacyReportsStaticFunctions.NumToXlLetter(ColDebitCol) + Conversion.Str(iRowEnd - 1).Trim() + ")" + "-SUM(" + LegacyReportsStaticFunctions.NumToXlLetter(ColCreditCol) + Conversion.Str(iRowStart).Trim() + ":" + LegacyReportsStaticFunctions.NumToXlLetter(ColCreditCol) + Conversion.Str(iRowEnd - 1).Trim() + ")";
            // The credit formula is the debit formula with its sign reversed, so at most one of
            // the two comes out positive.
            string sFormulaC = "SUM(" + LegacyReportsStaticFunctions.NumToXlLetter(ColCreditCol) + Conversion.Str(iRowStart).Trim() + ":" + LegacyReportsStaticFunctions.NumToXlLetter(ColCreditCol) + Conversion.Str(iRowEnd - 1).Trim() + ")" + "-SUM(" + LegacyReportsStaticFunctions.NumToXlLetter(ColDebitCol) + Conversion.Str(iRowStart).Trim() + ":" + LegacyReportsStaticFunctions.NumToXlLetter(ColDebitCol) + Conversion.Str(iRowEnd - 1).Trim() + ")";
            //********************************************************************

            if (Localizer.IsFrenchCanada) {
                ((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iRowEnd, ColDebitCol]).NumberFormat = "_(* #,##0.00_);[Red]_(* (#,##0.00);_(0.00_);@";
                ((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iRowEnd, ColCreditCol]).NumberFormat = "_(* #,##0.00_);[Red]_(* (#,##0.00);_(0.00_);@";
            } else {
                ((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iRowEnd, ColDebitCol]).NumberFormat = "#,##0.00_);[Red](#,##0.00)";
                ((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iRowEnd, ColCreditCol]).NumberFormat = "#,##0.00_);[Red](#,##0.00)";
            }
            ((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iRowEnd, ColDebitCol]).Formula = "=IF(" + sFormulaD + ">0," + sFormulaD + ",IF(" + sFormulaD + "=0, 0, \"\"))";
            ((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iRowEnd, ColCreditCol]).Formula = "=IF(" + sFormulaC + ">0," + sFormulaC + ",IF(" + sFormulaC + "=0, 0, \"\"))";

            ((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iRowEnd, ColDebitCol]).Borders[Excel.XlBordersIndex.xlEdgeTop].LineStyle = Excel.XlLineStyle.xlContinuous;
            ((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iRowEnd, ColDebitCol]).Borders[Excel.XlBordersIndex.xlEdgeBottom].LineStyle = Excel.XlLineStyle.xlDouble;

            ((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iRowEnd, ColCreditCol]).Borders[Excel.XlBordersIndex.xlEdgeTop].LineStyle = Excel.XlLineStyle.xlContinuous;
            ((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iRowEnd, ColCreditCol]).Borders[Excel.XlBordersIndex.xlEdgeBottom].LineStyle = Excel.XlLineStyle.xlDouble;

            return OutputWUEndingRet;
        }

        /// <summary>
        /// A null value becomes an empty string. Doubling each single quote keeps the value inside
        /// the quoted literal it is concatenated into, so "O'Neil" becomes "O''Neil".
        /// </summary>
        private static string EscapeSqlLiteral(string value) {
            return (value ?? string.Empty).Replace("'", "''");
        }
    }
}
