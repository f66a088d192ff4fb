/*
 * Copies a column of values from the first worksheet of the shared Excel application into another
 * worksheet, either pasting them as they are or subtracting them from the values already there.
 * The work runs inside a timing scope labelled with every argument, and any exception goes to the
 * shared exception hook before being rethrown.
 */
#pragma warning disable CS0219 // Variable is assigned but its value is never used
namespace Galdalin.TrialBalance.LegacyReports
{
    using Microsoft.Office.Interop.Excel;
    using PostSharp.Aspects;
    using PostSharp.Extensibility;
    using Galdalin.Common.UpgradeHelpers.VB6;
    using System;
    using System.Runtime.CompilerServices;
    using Galdalin.CommonLibrary.Tracing;
    using PostSharp;

    
    public static partial class LegacyReportsStaticFunctions
    {
        internal static object CopyFormColumn(int iTHSheet, int iSourceX, int iDestX, int iSourceY, int iDestY, bool bMinus, int lSheet1Bottom)
        {
            object functionReturnValue = null;
            try
            {
                using (new FunctionTimer(string.Format("{0},{1},{2},{3},{4},{5},{6}", iTHSheet, iSourceX, iDestX, iSourceY, iDestY, bMinus, lSheet1Bottom), null))
                {
                    // Copies the form column above where you are and pastes it in the nominated column
                    if (iSourceX > 0)
                    {
                        // Copy only when both the top cell (row iSourceY) and the bottom cell (row
                        // lSheet1Bottom) of the source column show text; if either end is empty,
                        // the column is skipped.
                        if (!string.IsNullOrEmpty(((Range)LegacyReportsGlobalVariables.oxlAPP.Worksheets[1].Cells[iSourceY, iSourceX]).Text.ToString()) && !string.IsNullOrEmpty(((Range)LegacyReportsGlobalVariables.oxlAPP.Worksheets[1].Cells[lSheet1Bottom, iSourceX]).Text.ToString()))
                        {
                            // The row test reduces to iSourceY equal to lSheet1Bottom, a one-row
                            // block; that block is skipped when column 5 of the next row shows
                            // "(blank)", e.g. rows 10 to 10 with E11 reading "(blank)".
                            if (!((lSheet1Bottom + 1 == iSourceY + 1) && Convert.ToString(((Range)((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Worksheets[1]).Cells[iSourceY + 1, 5]).Text) == "(blank)"))
                            {
                                LegacyReportsGlobalVariables.oxlAPP.Range[(Range)LegacyReportsGlobalVariables.oxlAPP.Worksheets[1].Cells[iSourceY, iSourceX], (Range)LegacyReportsGlobalVariables.oxlAPP.Worksheets[1].Cells[lSheet1Bottom, iSourceX]].Copy(System.Type.Missing);
                                // In subtract mode each pasted value is taken from what the
                                // destination cell already holds, so 100 there minus a copied 30
                                // leaves 70.
                                if (bMinus)
                                {
                                    ((Range)LegacyReportsGlobalVariables.oxlAPP.Worksheets[iTHSheet].Cells[iDestY, iDestX]).PasteSpecial(XlPasteType.xlPasteValues, XlPasteSpecialOperation.xlPasteSpecialOperationSubtract, false, false);
                                }
                                else
                                {
                                    ((Range)LegacyReportsGlobalVariables.oxlAPP.Worksheets[iTHSheet].Cells[iDestY, iDestX]).PasteSpecial(XlPasteType.xlPasteValues, XlPasteSpecialOperation.xlPasteSpecialOperationNone, false, false);
                                }

                                ((_Worksheet)LegacyReportsGlobalVariables.oxlAPP.Worksheets[1]).Activate();
                            }
                        }
                    }
                    // The result is null whether or not anything was copied.
                    functionReturnValue = null;
                }
            }
            catch (Exception e)
            {
                MethodExecutionArgs locargs = new MethodExecutionArgs(null, null);
                locargs.Exception = e;
                ExceptionHooks.ExceptionAspect.OnException(locargs);
                // The bare throw keeps the original stack trace after the hook has seen the
                // exception.
                throw;
            }

            return functionReturnValue;
        }
    }
}
