/*
 * Sorts a block of worksheet rows through Excel interop and lays out one journal entry posting
 * block on the sheet. ProcessInsert picks a recordset by the summary row's type, opens blank rows
 * for it, records the heading, subheading, first-content and tail positions in _jeRow, and writes
 * the subheader, headings and account rows. It returns the row after the block, so a caller
 * looping over summary rows can pass it into the next call. Both methods work on the shared Excel
 * application held in LegacyReportsGlobalVariables.oxlAPP.
 */
using System;
using UpgradeHelpers.Interfaces;
using UpgradeHelpers.Exceptions;
using UpgradeHelpers.Helpers;
using UpgradeHelpers.Events;
using UpgradeHelpers.WinAPI;
using UpgradeHelpers.VB6.DB;
using UpgradeHelpers.VB6.DB.ADO;

namespace Galdalin.TrialBalance.LegacyReports
{
	public partial class LegacyJournalEntrySheet : ILegacyJournalEntrySheet
	{

        /// <summary>
        /// Does nothing when myStartingRow is 0 or less. Each range string and the Select are built
        /// inside their own try, so a failure there is traced and the method carries on. The Sort
        /// has no inner try, so its failure goes to the outer catch.
        /// </summary>
        internal static void ProcessSortByDebitAccount(int myStartingRow, int myEndingRow, int myDebitCol, int myCreditCol)
        {
            try
            {
                string strRange = String.Empty;
                string strRange2 = String.Empty;
                string strRange3 = String.Empty;

                //  Select my range
                if (myStartingRow > 0)
                {
                    //  Columns A:B
                    try
                    {
                        strRange = NumToRange(1, myStartingRow, myCreditCol, myEndingRow - myStartingRow);
                    }
                    catch (Exception exc)
                    {
                        Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(exc);
                    }
                    try
                    {
                        strRange3 = NumToRange(2, myStartingRow, 0, 0);
                    }
                    catch (Exception exc)
                    {
                        Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(exc);
                    }
                    try
                    {
                        strRange2 = NumToRange(myDebitCol, myStartingRow, 0, 0);
                    }
                    catch (Exception exc)
                    {
                        Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(exc);
                    }
                    try
                    {
                        LegacyReportsGlobalVariables.oxlAPP.Range[strRange].Select();
                    }
                    catch (Exception exc)
                    {
                        Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(exc);
                    }
                    // Sorts the selected range ascending, first by the cell at myDebitCol on the
                    // starting row and then by the cell in column 2. Excel guesses whether the
                    // block has a header row, and the sort runs down the columns, so whole rows
                    // move together.
                    LegacyReportsGlobalVariables.oxlAPP.Selection.Sort(LegacyReportsGlobalVariables.oxlAPP.Range[strRange2], Microsoft.Office.Interop.Excel.XlSortOrder.xlAscending, LegacyReportsGlobalVariables.oxlAPP.Range[strRange3], Type.Missing, Microsoft.Office.Interop.Excel.XlSortOrder.xlAscending, Type.Missing, Microsoft.Office.Interop.Excel.XlSortOrder.xlAscending, Microsoft.Office.Interop.Excel.XlYesNoGuess.xlGuess, 1, false, Microsoft.Office.Interop.Excel.XlSortOrientation.xlSortColumns, Microsoft.Office.Interop.Excel.XlSortMethod.xlPinYin, Microsoft.Office.Interop.Excel.XlSortDataOption.xlSortNormal, Microsoft.Office.Interop.Excel.XlSortDataOption.xlSortNormal, Microsoft.Office.Interop.Excel.XlSortDataOption.xlSortNormal);
                }
            }
            catch (Exception exc)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(exc);
            }
        }


        /// <summary>
        /// Gets the block's rows from the summary row, prepares the space for them and fills it in.
        /// Returns the row the next call should start from.
        /// </summary>
        private static int ProcessInsert(int myRow, ADORecordSetHelper rsSummary, bool bRefreshTmp)
        {
            ADORecordSetHelper RS;
            int CumulativeRow = 0;
            bool bInc = false;
            int lShift;

            // Summary types 9998 and 9999 load their rows by type plus uid. Any other type loads
            // by uid alone.
            if (Convert.ToInt32(rsSummary[LegacyJournalEntrySheet.con_Type]) == 9998)
            {
                string strUID = Convert.ToString(rsSummary[LegacyJournalEntrySheet.UidColumn]);
                RS = GetRsByJETYPE(9998, ref strUID);

            }
            else if (Convert.ToInt32(rsSummary[LegacyJournalEntrySheet.con_Type]) == 9999)
            {
                string strUID = Convert.ToString(rsSummary[LegacyJournalEntrySheet.UidColumn]);
                RS = GetRsByJETYPE(9999, ref strUID);
            }

            else

            {
                RS = GetRsBy(Convert.ToString(rsSummary[LegacyJournalEntrySheet.UidColumn]));
            }


            if (!bRefreshTmp)
            {
                //  create the space
                //  also send back pertinent row information
                InsertBlanks(myRow, Convert.ToInt32(RS.RecordCount + 4));
                // On a first build the block takes RecordCount + 4 blank rows. For example, 5
                // records give 9 rows, and the heading starts at myRow.
                _jeRow.SetlHeadingPos(myRow);
            }
            else
            {

                //  If Not first row..add two spaces at the bottom
                if (Convert.ToString((object)LegacyReportsGlobalVariables.oxlAPP.Cells[myRow, 1].Value) == "-4")
                {

                    // In refresh mode, blanks are inserted only when column 1 of myRow reads "-4".
                    // Otherwise no rows are added and no subheading position is set.
                    bInc = false;

                    // Three spare rows are the base. When column 2 of the row above has a value, a
                    // fourth is added and myRow moves down one, which leaves a gap above the
                    // subheading. For example, 5 records give 9 blank rows instead of 8.
                    lShift = 3;

                    //  If this is not the first header, add a space between debits and credits
                    if (LegacyReportsGlobalVariables.oxlAPP.Cells[myRow - 1, 2].Value != null)
                    {
                        lShift++;
                        bInc = true;
                    }
                    //  Create our space for next posting

                    InsertBlanks(myRow, Convert.ToInt32(RS.RecordCount + lShift));



                    if (bInc)
                    {
                        myRow++;
                    }
                    _jeRow.SetlSubHeadingPos(myRow);

                }

            }

            //  Send information along to the subheader
            OutSubHeader(ref myRow, RS, Convert.ToString(rsSummary[LegacyJournalEntrySheet.con_Type]), bRefreshTmp);

            // OutSubHeader may move myRow by ref. CumulativeRow keeps the heading row it returns,
            // so the totals formatting below reaches that same row after myRow has advanced.
            CumulativeRow = myRow;

            //  format the column headings
            Set_JERowFormat(myRow, -1);

            //  Go down two rows, past the headings towards the posting area
            myRow += 2;
            // Content begins two rows below the heading row.
            _jeRow.SetlFirstContentPos(myRow);

            //  Populate the account fields
            PapulateLeftUid(myRow, RS);

            //  my starting row  (myrow)  , move to the right and place the children in order
            PopulateRange(RS, ref myRow, Galdalin.CommonLibrary.GaldalinConvert.ToInt32(rsSummary[LegacyJournalEntrySheet.con_JE_Num_str]), true);

            // excel formate size
            FormatSheet();

            //  Last data row..bottom totals
            _jeRow.SetlTailPos(myRow);

            //  Format bottom line (Totals)
            Set_JERowFormat(CumulativeRow, -1);

            //  Need an additional space between the subheaders
            if (bRefreshTmp)
            {
                // Refresh mode leaves one extra row between subheaders before handing the row to
                // the next call.
                myRow++;
            }

            //   Capture our cumulative row count for next Icommand in the loop
            return myRow;
        }


    }
}
