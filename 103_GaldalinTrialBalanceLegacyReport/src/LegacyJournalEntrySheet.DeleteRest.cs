/*
 * Tidies rows on the sheet behind the shared Excel application object, working from a given row
 * down to a "-4" text in column A, which is hidden rather than deleted. It first handles the row
 * just above the start row, then scans downward using a fixed row index while deleted rows shift
 * up into it. Every read and delete goes through LegacyReportsGlobalVariables.oxlAPP, and rows are
 * deleted with Select followed by Selection.Delete, so the sheet affected is whichever one that
 * application has active.
 */
namespace Galdalin.TrialBalance.LegacyReports
{
    using System;
    using System.Data;
    using System.Linq;
    using System.Windows.Forms;
    using Microsoft.Office.Interop.Excel;
    using Microsoft.VisualBasic;
    using Microsoft.VisualBasic.CompilerServices;
    using Galdalin.Common.UpgradeHelpers.VB6;
    using Galdalin.TrialBalance.LegacyReports;

    public partial class LegacyJournalEntrySheet : Object, ILegacyJournalEntrySheet
    {
        // Methods
        private static void Delete_Rest(Int32 myRow)
        {
            Object isEndMarkerAbove;
            Object isBlank;
            // An empty row above the start is removed, and myRow is decremented so it still points
            // at the same content after the shift; for example, with myRow 50 and row 49 empty,
            // the old row 50 becomes row 49 and myRow becomes 49.
            if (((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[myRow - 1, 1]).Value == null)
            {
                ((Range)LegacyReportsGlobalVariables.oxlAPP.Rows[myRow - 1]).Select();
                ((Range)LegacyReportsGlobalVariables.oxlAPP.Selection).Delete(XlDirection.xlUp);
                myRow--;
            }
            else
            {
                // If the row above holds "-4" as text, it is hidden and the method returns without
                // scanning anything below it.
                isEndMarkerAbove = Convert.ToString(((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[myRow - 1, 1]).Value) == "-4";
                if (!((!Conversions.ToBoolean(isEndMarkerAbove))))
                {
                    ((Range)LegacyReportsGlobalVariables.oxlAPP.Rows[myRow - 1]).Hidden = true;
                    return;
                }
            }
            // Rows are checked only while the original position of the checked row is below 2000.
            Int32 scanRow = myRow;
            // scanRow only counts passes and is never used as a row index; starting from myRow 10,
            // the loop runs at most 1990 times, for scanRow values 10 through 1999.
            while ((scanRow < 2000))
            {
                scanRow++;
                // The row index stays fixed while rows are deleted, because each delete with xlUp
                // moves the next row into myRow, so every pass reads a new row.
                isBlank = ((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[myRow, 1]).Value == null;
                if (!((!Conversions.ToBoolean(isBlank))))
                {
                    ((Range)LegacyReportsGlobalVariables.oxlAPP.Rows[myRow]).Select();
                    ((Range)LegacyReportsGlobalVariables.oxlAPP.Selection).Delete(XlDirection.xlUp);
                }
                else
                {
                    Object isJERow;
                    isJERow = Convert.ToString(((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[myRow, 1]).Value) == JE_ROW;
                    if (!((!Conversions.ToBoolean(isJERow))))
                    {
                        ((Range)LegacyReportsGlobalVariables.oxlAPP.Rows[myRow]).Select();
                        ((Range)LegacyReportsGlobalVariables.oxlAPP.Selection).Delete(XlDirection.xlUp);
                    }
                    else
                    {
                        Object isEndMarker;
                        // Reaching a "-4" row ends the scan: that row is kept but hidden, and the
                        // loop exits.
                        isEndMarker = Convert.ToString(((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[myRow, 1]).Value) == "-4";
                        if (!((!Conversions.ToBoolean(isEndMarker))))
                        {
                            ((Range)LegacyReportsGlobalVariables.oxlAPP.Rows[myRow]).Hidden = true;
                            break;
                        }
                        Object isSubtotalRow;
                        // The comparison uses the text of the cell, so a numeric value is matched
                        // through its string form.
                        isSubtotalRow = Convert.ToString(((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[myRow, 1]).Value) == SUBTOTAL_ROW;
                        if (!((!Conversions.ToBoolean(isSubtotalRow))))
                        {
                            ((Range)LegacyReportsGlobalVariables.oxlAPP.Rows[myRow]).Select();
                            ((Range)LegacyReportsGlobalVariables.oxlAPP.Selection).Delete(XlDirection.xlUp);
                        }
                        else
                        {
                            Object hasValue;
                            hasValue = ((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[myRow, 1]).Value != null;
                            if (!((!Conversions.ToBoolean(hasValue))))
                            {
                                ((Range)LegacyReportsGlobalVariables.oxlAPP.Rows[myRow]).Select();
                                ((Range)LegacyReportsGlobalVariables.oxlAPP.Selection).Delete(XlDirection.xlUp);
                            }
                            else
                            {
                                myRow++;
                            }
                        }
                    }
                }
            }
        }
    }
}
