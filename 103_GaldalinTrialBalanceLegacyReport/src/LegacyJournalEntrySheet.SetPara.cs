/*
 * Reads a journal-entry heading from the shared Excel worksheet and returns the row to continue
 * from, or -1 after an error message. A negative marker in column 1 that equals JE_ROW sets the
 * heading position on _jeRow. The entry number then comes from column 2, and the guid from the
 * subheading row.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Galdalin.Common.UpgradeHelpers.VB6.DB;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.DAL;
using Galdalin.TrialBalance.Data;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.LegacyReports
{
    public partial class LegacyJournalEntrySheet : ILegacyJournalEntrySheet
    {
        /// <summary>
        /// Returns -1 for a rejected row, 0 (with a message) when no row remains, otherwise a row
        /// index. jeNum and jeGuid are written only on the heading path, and bTmp only for a
        /// non-marker cell.
        /// </summary>
        private static double SetPara(int rowIndex, ref int jeNum, ref string jeGuid, ref bool bTmp)
        {
            double function = 0d;
            // An empty cell or "-4" skips all parsing, so the incoming rowIndex is returned
            // unchanged unless it is 0.
            if (LegacyReportsGlobalVariables.oxlAPP.Cells[rowIndex, 1].Value2 != null &&
                    LegacyReportsGlobalVariables.oxlAPP.Cells[rowIndex, 1].Value2.ToString() != "-4")
            {
                int lRow;
                // Only a negative integer can be a heading marker; text and non-negative numbers
                // go to the else branch.
                if ((int.TryParse(LegacyReportsGlobalVariables.oxlAPP.Cells[rowIndex, 1].Value2.ToString(), out lRow)) && lRow < 0)
                {
                    //note jeGuid can be empty
                    if (LegacyReportsGlobalVariables.oxlAPP.Cells[rowIndex, 1].Value2.ToString() == JE_ROW)
                    {
                        //heading time
                        if (_jeRow.SetHeadingPos(rowIndex) == false)
                        {
                            lRow = -1;
                            ErrorHandler.DisplayMessageBox(MessageId.GeneralJournalEntryReportError, MsgBoxStyle.OkCancel);
                            return lRow;
                        }
                        object test222 = LegacyReportsGlobalVariables.oxlAPP.Cells[rowIndex, 2].Value2;
                        if (test222 != null && test222.ToString().Contains("JE # "))
                        {
                            // If FindAfter returns "17" for "JE # 17", jeNum becomes 17; a
                            // non-numeric remainder makes Convert.ToInt32 throw.
                            jeNum = Convert.ToInt32(GlobalFunctions.FindAfter(test222.ToString(), "JE # "));
                        }
                        else
                        {
                            ErrorHandler.DisplayMessageBox(MessageId.GeneralJournalEntryReportError, MsgBoxStyle.OkCancel);
                            return -1;
                        }
                        // rowIndex becomes the subheading row, so a SubHead of 0 leaves jeGuid
                        // unchanged and ends in the zero check below.
                        rowIndex = _jeRow.SubHead;
                        if (rowIndex != 0)
                        {
                            //note when we don;t find JE subheading, we skip this
                            dynamic data = LegacyReportsGlobalVariables.oxlAPP.Cells[rowIndex, 1].Value2;
                            jeGuid = data == null ? string.Empty : data.ToString();
                        }
                    }
                    else
                    {
                        ErrorHandler.DisplayMessageBox(MessageId.GeneralJournalEntryReportError, MsgBoxStyle.OkCancel);
                        return -1;
                    }
                }
                else
                {
                    // This is the only path that sets bTmp true, which sets it apart from the
                    // other -1 returns.
                    lRow = -1;
                    ErrorHandler.DisplayMessageBox(MessageId.GeneralJournalEntryReportError, MsgBoxStyle.OkCancel);
                    bTmp = true;

                    return lRow;
                }
            }

            // A zero row is reported and returned as 0, not -1.
            if (rowIndex == 0)
                ErrorHandler.DisplayMessageBox(MessageId.GeneralJournalEntryReportError, MsgBoxStyle.OkCancel);
            else
                function = rowIndex;

            return function;
        }
    }
}
