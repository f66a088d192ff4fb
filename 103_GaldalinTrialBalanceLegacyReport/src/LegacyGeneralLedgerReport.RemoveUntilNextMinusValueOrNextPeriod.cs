/*
 * Deletes worksheet rows downward from a starting row until column 1 holds a negative integer or
 * text containing 'B', then returns that row number. Blank rows are stepped over rather than
 * deleted. Any exception is passed to a trace aspect and then rethrown.
 */
using Microsoft.VisualBasic;
using PostSharp.Aspects;
using Galdalin.TrialBalance.Infrastructure;
using System;
using Office = Microsoft.Office.Interop.Excel;

namespace Galdalin.TrialBalance.LegacyReports
{
    public partial class LegacyGeneralLedgerReport
    {
        private int RemoveUntilNextMinusValueOrNextPeriod(int iAtRow)
        {
            try
            {
                int iStopRow = 0;
                while (true)
                {
                    int value = 0;
                    // If the cell's value isn't an integer, TryParse leaves value at 0, so only an
                    // actual negative integer counts as negative here.
                    int.TryParse(Convert.ToString(((Office.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iAtRow, 1]).Value), out value);
                    string s = string.Empty;
                    if (!string.IsNullOrEmpty(Convert.ToString(((Office.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iAtRow, 1]).Text)))
                    {
                        // Drops the first character, so the text "X1234" gives s = "1234". If
                        // IsValidGuid accepts s, the row does not stop the loop.
                        s = Strings.Mid(((Office.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iAtRow, 1]).Text.ToString(), 2, Strings.Len(((Office.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iAtRow, 1]).Text.ToString()) - 1);
                    }
                    if ((value < 0 || ((Office.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iAtRow, 1]).Text.ToString().IndexOf('B') >= 0) && !Galdalin.TrialBalance.Infrastructure.GlobalFunctions.IsValidGuid(s))
                    {
                        iStopRow = iAtRow;
                        break;
                    }
                    // Non-blank rows are deleted without advancing iAtRow, because the rows below
                    // shift up into the same index.
                    if (Strings.Len(((Office.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iAtRow, 1]).Text.ToString()) == 0)
                    {
                        iAtRow++;
                    }
                    else
                    {
                        ((Office.Range)LegacyReportsGlobalVariables.oxlAPP.Rows[iAtRow, Type.Missing]).Delete(Type.Missing);
                    }
                }
                return iStopRow;
            }
            catch (Exception ex)
            {
                // Passes the exception to the trace aspect; the bare throw then keeps the original
                // stack trace.
                MethodExecutionArgs methodExecutionArgs = new MethodExecutionArgs(null, null);
                methodExecutionArgs.Exception = ex;
                PostSharp.ImplementationDetails_c1efbdb9.TraceAspectSet6.ExceptionTraceAspect802.OnException(methodExecutionArgs);
                throw;
            }
        }
    }
}
