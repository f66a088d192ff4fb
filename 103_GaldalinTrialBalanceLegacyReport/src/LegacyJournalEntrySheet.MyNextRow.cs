/*
 * Walks down the sheet held in LegacyReportsGlobalVariables.oxlAPP from myRow to the next row
 * whose emptyCol cell is filled, unhiding each row it lands on.
 */
using System;

using Microsoft.Office.Interop.Excel;

namespace Galdalin.TrialBalance.LegacyReports
{
    public partial class LegacyJournalEntrySheet : ILegacyJournalEntrySheet
    {
        internal static int My_Next_Row(int myRow, int emptyCol)
        {
            {
                // With "-4" in column 1 of the starting row, myRow is returned unchanged.
                if (Convert.ToString(((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[myRow, 1]).Value) != "-4")
                {
                    myRow++;
                    ((Range)LegacyReportsGlobalVariables.oxlAPP.Rows[myRow, Type.Missing]).Hidden = false;

                    // Example: from row 5, with row 6 empty and row 7 filled in emptyCol, rows 6
                    // and 7 are unhidden and 7 returned; MaxRows caps the walk.
                    while (object.Equals(((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[myRow, emptyCol]).Value, null) && myRow < MaxRows)
                    {
                        // A reached row marked "-4" ends the walk and is itself returned.
                        if (Convert.ToString(((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[myRow, 1]).Value) != "-4")
                        {
                            myRow++;

                            if (Convert.ToBoolean(((Range)LegacyReportsGlobalVariables.oxlAPP.Rows[myRow, Type.Missing]).Hidden))
                                ((Range)LegacyReportsGlobalVariables.oxlAPP.Rows[myRow, Type.Missing]).Hidden = false;
                        }
                        else
                        {
                            break;
                        }
                    }
                }

                return myRow;
            }
        }
    }
}
