/*
 * Refreshes a journal entry report on the first sheet of an Excel workbook through COM interop,
 * working on the application held in LegacyReportsGlobalVariables.oxlAPP. UpdateJESheet stores
 * that application and the entry id in static state, then locates the report's layout markers. It
 * finds a base row with SearchBase, a "-1" marker column in the row above it, and a "-4" marker
 * row in column A, writing either marker when it is missing. It then runs ProcessUpdate with
 * events off and manual calculation, restores the user's selection and Excel settings, and
 * re-protects the workbook. The two finder helpers read only oxlAPP, so it must be set before they
 * are called.
 */
using System;
using System.Data;
using Microsoft.CSharp.RuntimeBinder;
using System.Linq;
using Microsoft.Office.Interop.Excel;

using PostSharp.Aspects;
using PostSharp.Extensibility;

using Galdalin.CommonLibrary.Office;
using XLS = Microsoft.Office.Interop.Excel;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Interfaces;

namespace Galdalin.TrialBalance.LegacyReports
{
    public partial class LegacyJournalEntrySheet : ILegacyJournalEntrySheet
    {
        /// <summary>
        /// Find "-4' column
        /// </summary>
        /// <param name="starting">Starting row</param>
        internal static int Find_Minus_4_Col(int starting = 0)
        {
            // Returns the row holding "-4" in column A, or -1 when none is found before MaxRows;
            // in both cases the sheet ends up with a marker, which is hidden only when it was
            // found.
            int r;

            // Find first empty row
            var lastRow = 0;
            if (starting == 0)
            {
                r = 1;
            }
            else
            {
                r = starting;
            }
            while (true)
            {
                // Concatenating with "" turns an empty cell into "" and a numeric -4 into "-4", so
                // sTemp is never null and numeric and text markers match alike.
                string sTemp = "" + LegacyReportsGlobalVariables.oxlAPP.Cells[r, 1].Value;
                if (sTemp != null)
                {
                    if (sTemp.Length > 0)
                    {
                        // lastRow tracks the last non-empty row seen, so a missing marker goes
                        // just below the data; for example, text in rows 1 to 7 puts "-4" in row
                        // 8.
                        lastRow = r;
                    }
                }

                if (r >= MaxRows)
                {
                    // The caller gets -1 even though a marker has just been written.
                    r = -1;
                    LegacyReportsGlobalVariables.oxlAPP.Cells[lastRow + 1, 1].Value2 = "-4";
                    break;
                }

                if (sTemp == "-4")
                {
                    LegacyReportsGlobalVariables.oxlAPP.Rows[r].Select();
                    ((XLS.Range)LegacyReportsGlobalVariables.oxlAPP.Selection).EntireRow.Hidden = true;
                    break;
                }

                r++;
            }
            return r;
        }



        /// <summary>
        /// Find -1 column
        /// </summary>
        /// <param name="myBaseRow">Base row</param>
        /// <param name="myKey">-1 String</param>
        internal static int Find_In_Minus_1_Col(int myBaseRow, string myKey)
        {
            // Scans the row above myBaseRow from column 1, comparing each cell's Text to myKey
            // case-insensitively; it returns the matching column, or writes "-1" in the column
            // after the last non-empty cell and returns that column.
            int c;
            var c1 = 0;
            var t = 1;

            while (true)
            {
                string s = LegacyReportsGlobalVariables.oxlAPP.Cells[myBaseRow - 1, t].Text;

                if (t >= con_MAX_XL_Cols)
                {
                    c = -1;
                    break;
                }
                if (string.Compare(s, myKey, true) == 0)
                {
                    LegacyReportsGlobalVariables.oxlAPP.Columns[t].Select();
                    c = t;
                    break;
                }
                if (s.Length > 0)
                {
                    // c1 ends one past the rightmost non-empty cell, ignoring gaps; text in
                    // columns 1, 2 and 5 with no match gives c1 = 6.
                    c1 = t + 1;
                }
                t++;
            }
            if (c < 0)
            {
                c = c1;
                // The marker written is always "-1", whatever myKey was.
                LegacyReportsGlobalVariables.oxlAPP.Cells[myBaseRow - 1, c].Value2 = "-1";
            }
            return c;
        }


        /// <summary>
        /// Update report cells
        /// </summary>
        /// <param name="oApp">Excel application</param>
        /// <param name="sFullDbPath">Full database path</param>
        /// <param name="muid">Posted muid</param>
        /// <param name="progressBarFactory">Progress bar factory</param>
        internal static object UpdateJESheet(XLS._Application oApp, string sFullDbPath, int muid, Func<IProgressBar> progressBarFactory)
        {
            // Always returns null; on failure it either shows a message and stops, or traces the
            // exception and rethrows it.
            IProgressBar oThermo = null;
            try
            {
                // The refresh runs only when the first sheet of oApp is active.
                if (oApp.ActiveSheet.Index != 1)
                {
                    // Returning here happens before the progress bar exists, so the finally block
                    // has nothing to unload.
                    return null;
                }
                oThermo = progressBarFactory();
                oThermo.ShowBar();


                // These are static fields, so each call overwrites the values left by the previous
                // call.
                _glbJeid = muid;
                LegacyReportsGlobalVariables.oxlAPP = (XLS.Application)oApp;



                // When the selection is not a range, A1 is selected so that Row and Column can be
                // read below.
                var slct = LegacyReportsGlobalVariables.oxlAPP.Selection as XLS.Range;
                if (slct == null)
                {
                    LegacyReportsGlobalVariables.oxlAPP.Cells[1, 1].Select();
                }

                // The selected cell is remembered here and reselected after ProcessUpdate has
                // moved the selection.
                int nRow = Convert.ToInt32(((dynamic)LegacyReportsGlobalVariables.oxlAPP.Selection).Row);
                int theCol = Convert.ToInt32(((dynamic)LegacyReportsGlobalVariables.oxlAPP.Selection).Column);



                //Set Journal Entry class.
                _jeRow = new LegacyJournalEntryRow();
                try
                {
                    // A failure to unprotect is traced and the refresh carries on.
                    LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.Unprotect("NoSystem");
                }
                catch (Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                }


                //Build the report.
                oThermo.UpdateBar(5);
                HideJEReportSheets();


                //Find JE base row.
                if (SearchBase() == 0)
                {
                    // A SearchBase result of 0 means no base row was found; the user is told and
                    // the refresh stops.
                    ErrorHandler.DisplayMessageBox(MessageId.QUeryJournalError);
                    oThermo.UpdateBar(95);
                    oThermo.UnloadBar();
                    return null;
                }

                oThermo.UpdateBar(10);

                //Find -1 column
                _lastColumn = Find_In_Minus_1_Col(_baseRow, "-1");
                
                // Hides the marker column, whether it was found or just written.
                LegacyReportsGlobalVariables.oxlAPP.Columns[_lastColumn].Hidden = true;

                if (_lastColumn <= 0)
                {
                    ErrorHandler.DisplayMessageBox(MessageId.QUeryJournalError);
                    oThermo.UpdateBar(95);
                    oThermo.UnloadBar();
                    return null;
                }

                oThermo.UpdateBar(15);

                if (sFullDbPath == string.Empty)
                {
                    ErrorHandler.DisplayMessageBox(MessageId.QUeryJournalError);
                    oThermo.UpdateBar(95);
                    oThermo.UnloadBar();
                    return null;
                }

                oThermo.UpdateBar(20);

                // A result of 0 later selects ProcessUpdate(true, ...), and any other value
                // selects ProcessUpdate(false, ...).
                int lastSCol = SearchFirst9();

                // Next, the -4 marker row is located or created; its row number is not kept.
                oThermo.UpdateBar(25);

                //Find -4 column
                Find_Minus_4_Col();

                oThermo.UpdateBar(30);

                //Set xlApp setting.
                var oEvents = LegacyReportsGlobalVariables.oxlAPP.EnableEvents;
                // The original EnableEvents and Calculation are saved so the finally block
                // restores them even if ProcessUpdate throws; disabling events and recalculation
                // stops them from running on every cell write.
                var oCalc = LegacyReportsGlobalVariables.oxlAPP.Calculation;
                try
                {
                    LegacyReportsGlobalVariables.oxlAPP.EnableEvents = false;
                    LegacyReportsGlobalVariables.oxlAPP.Calculation = XLS.XlCalculation.xlCalculationManual;
                    oThermo.UpdateBar(35);

                    //Check Row Type
                    if (lastSCol == 0)
                    {
                        ProcessUpdate(true, oThermo);
                    }
                    else
                    {
                        ProcessUpdate(false, oThermo);
                    }
                    oThermo.UpdateBar(85);
                    ((dynamic)LegacyReportsGlobalVariables.oxlAPP.Cells[nRow, theCol]).Select();
                    // The finally block then sets Calculation back to the saved value, so the
                    // user's original mode is what remains.
                    LegacyReportsGlobalVariables.oxlAPP.Calculation = XLS.XlCalculation.xlCalculationAutomatic;

                    oThermo.UpdateBar(90);
                }
                finally
                {
                    LegacyReportsGlobalVariables.oxlAPP.Calculation = oCalc;
                    LegacyReportsGlobalVariables.oxlAPP.EnableEvents = oEvents;
                }

                try
                {
                    // A failure to re-protect is only traced, and the workbook can then remain
                    // unprotected.
                    LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.Protect("NoSystem");
                }
                catch (Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                }
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
                // Rethrows after tracing so the caller still sees the original exception.
                throw;
            }
            finally
            {
                if (oThermo != null)
                {
                    // Runs on every path once the bar exists, including the early error returns.
                    oThermo.UpdateBar(100);
                    oThermo.UnloadBar();
                }
            }
            return null;
        }
    }
}
