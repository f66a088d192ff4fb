/*
 * Sorts a block of rows in the shared Excel application by handing row ranges to helper routines
 * in a fixed order: one sort over the whole block, then a boundary lookup, then separate sorts of
 * the rows on each side of that boundary. A last row whose first cell reads "-4" is kept out of
 * the debit-side sort ranges.
 */
using Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Galdalin.Common.ErrorHandling;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.CommonDatabaseAccess;
using Galdalin.TrialBalance.BL.Constants;
using Galdalin.TrialBalance.BL.ExportGridFunctions;
using Galdalin.TrialBalance.BL.FinancialSpreading;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.BL.UserAccess;
using Galdalin.TrialBalance.BL.UserSettings;
using Galdalin.TrialBalance.BL.WordOpenXMLProcessing;
using Galdalin.TrialBalance.DAL;
using Galdalin.TrialBalance.Data.HostedExportDataTableAdapters;
using PostSharp.Extensibility;
using System;

namespace Galdalin.TrialBalance.LegacyReports
{
    public partial class LegacyJournalEntrySheet : ILegacyJournalEntrySheet
    {
        internal static void ProcessSortByDebitCredit(int myStartingRow, int myEndingRow, int myDebitCol, int myCreditCol)
        {
            // Blocks where the end minus the start is at most 1 are left untouched, e.g. rows 5 to
            // 6.
            if (myEndingRow - myStartingRow > 1)
            {
                // When the last row's first cell holds "-4", that row is left out of the first
                // sort.
                if (Convert.ToString(((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[myEndingRow, 1]).Value) != "-4")
                {
                    FirstSortByDebitCredit(myStartingRow, myEndingRow, myDebitCol, myCreditCol);
                }
                else
                {
                    FirstSortByDebitCredit(myStartingRow, myEndingRow - 1, myDebitCol, myCreditCol);
                }

                int myBoundry = Convert.ToInt32(FindBoundryOfDebitCredit(myStartingRow, myEndingRow, myDebitCol, myCreditCol));
                // A boundary of zero or below skips both follow-up sorts.
                if (myBoundry > 0)
                {
                    // With a boundary of 20 and an ending row of 20, only rows start through 19 go
                    // to the credit-account sort.
                    if (myBoundry == myEndingRow)
                    {
                        ProcessSortByCreditAccount(myStartingRow, myBoundry - 1, myCreditCol);
                    }
                    else
                    {
                        // The boundary row falls in both this range and the range passed to the
                        // debit-account sort below.
                        ProcessSortByCreditAccount(myStartingRow, myBoundry, myCreditCol);
                        // The "-4" check runs again because the debit-account range also ends at
                        // the last row.
                        if (Convert.ToString(((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[myEndingRow, 1]).Value) != "-4")
                        {
                            ProcessSortByDebitAccount(myBoundry, myEndingRow, myDebitCol, myCreditCol);
                        }
                        else
                        {
                            ProcessSortByDebitAccount(myBoundry, myEndingRow - 1, myDebitCol, myCreditCol);
                        }
                    }
                }
            }
        }
    }
}
