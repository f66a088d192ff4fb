/*
 * Deletes the current-period rows of a general-ledger sheet in the shared Excel application,
 * starting at a given row, and returns the row where the next section starts. It reads each row's
 * column-1 cell text and deletes rows until it finds a marker row. Errors go to a trace handler
 * and are then rethrown.
 */
using System;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using PostSharp.Aspects;

using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;


namespace Galdalin.TrialBalance.LegacyReports
{
    public partial class LegacyGeneralLedgerReport
    {

        private int RemoveCurrentPeriod(int iAtRow)
        {
            int RemoveCurrentPeriodRet = default;
            try
            {

                int i = 0;
                // A negative column-1 value marks a section start, so nothing is deleted and the
                // same row is returned.
                if (Conversion.Val(((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iAtRow, 1]).Text.ToString()) < 0)
                {
                    RemoveCurrentPeriodRet = iAtRow;
                    return RemoveCurrentPeriodRet;
                }

                else
                {
                    ((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Rows[iAtRow, Type.Missing]).Delete(Type.Missing);
                    while (true)
                    {
                        // The loop stops on a negative value or text containing 'B'. Example: rows
                        // 10–13 hold "5", "", "7", "-1". Row 10 is deleted, the blank row is
                        // skipped, "7" is deleted, and 11 is returned.
                        if (Conversion.Val(((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iAtRow, 1]).Text.ToString()) < 0 || ((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iAtRow, 1]).Text.ToString().IndexOf('B') >= 0)
                        {
                            i = iAtRow;
                            break;
                        }
                        // Blank rows are kept and stepped over. Deleting a row shifts the rows
                        // below it up, so the index stays put after a delete.
                        if (Strings.Len(((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iAtRow, 1]).Text.ToString()) == 0)
                        {
                            iAtRow = iAtRow + 1;
                        }
                        else
                        {
                            ((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Rows[iAtRow, Type.Missing]).Delete(Type.Missing);
                        }
                    }
                    RemoveCurrentPeriodRet = i;

                }

                return RemoveCurrentPeriodRet;
            }

            catch (Exception e)
            {
                {
                    MethodExecutionArgs postSharpAttributesAspectArgs;
                    postSharpAttributesAspectArgs = new MethodExecutionArgs(null, null);
                    postSharpAttributesAspectArgs.Exception = e;
                    // The exception is passed to the trace aspect's handler, and then the original
                    // exception is rethrown.
                    PostSharp.ImplementationDetails_c1efbdb9.TraceAspectSet6.ExceptionTraceAspect798.OnException(postSharpAttributesAspectArgs);
                    throw;
                }
            }
        }
    }
}
