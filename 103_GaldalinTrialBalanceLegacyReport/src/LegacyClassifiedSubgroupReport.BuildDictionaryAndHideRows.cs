/*
 * Rebuilds a report worksheet from rows stored in the sheet itself. BuildDictionary scans column 1
 * and maps each non-empty code to the block of rows it heads. InsertOldRow later cuts such a block
 * and reinserts it at the current write row. InsertLandERow reuses the stored block for its fixed
 * code or creates a formatted row, then passes it to FillInSumRow. The hide helpers act only when
 * g_bHideEmptySubGroups is set, and CreateProBarIfNotExist must run before BuildDictionary, which
 * must run before any code lookup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.Office.Interop.Excel;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Office.Interop.Excel;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.Common.UpgradeHelpers.VB6;
using Galdalin.Common.UpgradeHelpers.VB6.DB;
using Galdalin.Common.UpgradeHelpers.WinAPI;
using Galdalin.TrialBalance.DAL;
using Galdalin.TrialBalance.DAL.Interface;
using Galdalin.TrialBalance.Data.Model;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.Data;
using Galdalin.TrialBalance.Common;
using Galdalin.CommonLibrary.Office;
using Galdalin.TrialBalance.Infrastructure.Interfaces;
using Galdalin.TrialBalance.Infrastructure.Logging;
using PostSharp.Aspects;
using Constants = Microsoft.Office.Interop.Excel.Constants;
namespace Galdalin.TrialBalance.LegacyReports
{
    public partial class LegacyClassifiedSubgroupReport : LegacyReport
    {
        /// <summary>
        /// Writes the row for the fixed code at RowB, returns that code and advances RowB past the
        /// rows used. Example: a stored 3-row block is moved to RowB and RowB grows by 3; with
        /// nothing stored, one new row is made and RowB grows by 1.
        /// </summary>
        private string InsertLandERow(Worksheet Sheet4, ref int RowB, string sRowTotLE, string sRowLEDesc)
        {
            bool bTotalLEAdded = false;
            string sRowLSCode = "AT_E_L";
            int iRowCount = InsertOldRow(Sheet4, ref RowB, sRowLSCode);
            // Zero means no stored row exists for the code, so a fresh row is inserted and
            // formatted here instead.
            if (iRowCount <= 0)
            {
                Sheet4.Rows[RowB].Insert();
                Sheet4.Rows[RowB].ClearFormats();
                ((Range)Sheet4.Rows[RowB]).Font.SetBoldSafely(true);
                Sheet4.Cells[RowB, 1].Value2 = sRowLSCode;
                Sheet4.Cells[RowB, 3].Value2 = "G12";

                // Passed to FillInSumRow to mark that the row was created here rather than moved
                // from storage.
                bTotalLEAdded = true;
                iRowCount = 1;

                Range rInternalCell;
                rInternalCell = Sheet4.Range[(Range)Sheet4.Cells[RowB, 5], (Range)Sheet4.Cells[RowB, 6]];
                rInternalCell.HorizontalAlignment = Constants.xlLeft;
                rInternalCell.Font.SetColorIndexSafely(5);		// Blue text color
            }
            // Written whether the row was reused or created, so it overwrites column 6 of a reused
            // row.
            Sheet4.Cells[RowB, 6].Value2 = sRowLEDesc.ToUpper();
            FillInSumRow(Sheet4, RowB, sRowTotLE, bTotalLEAdded);
            RowB += iRowCount;
            return sRowLSCode;
        }

        /// <summary>
        /// BuildDictionary calls ResetRange and Increment on _progressBar without a null check, so
        /// this must run first.
        /// </summary>
        private void CreateProBarIfNotExist()
        {
            if ((_progressBar == null))
            {
                _progressBar = ProgressBarFactory();
            }
        }

        /// <summary>
        /// Example: codes in rows 10 and 13, with rows 11 and 12 blank in column 1, map the first
        /// code to rows 10:12. Scanning stops at the "-4" row, which is stored alone.
        /// </summary>
        private void BuildDictionary(Worksheet Sheet4, int RowB)
        {
            try
            {
                // Replaced on every call, so blocks from an earlier scan are discarded.
                g_oDicSheet4 = new Scripting.Dictionary();

                int iEndRowNo = 0;
                string sFromRowB = string.Empty;
                string sToRowEnd = string.Empty;
                iEndRowNo = (Sheet4.UsedRange.Rows.Count);
                // Sized to the number of rows the outer loop visits, one Increment each.
                _progressBar.ResetRange(iEndRowNo - RowB);
                string sRowKeyChar = string.Empty;
                dynamic rRange = null;

                while (RowB <= iEndRowNo)
                {
                    _progressBar.Increment();
                    // The key is the cell's displayed Text, not its raw value.
                    sRowKeyChar = (Sheet4.Cells[RowB, 1].Text).ToString();

                    if ((sRowKeyChar == "-4"))
                    {
                        if (!g_oDicSheet4.Exists(sRowKeyChar))
                        {
                            g_oDicSheet4.Add(sRowKeyChar, Sheet4.Rows[RowB, Type.Missing]);
                        }
                        break;

                    }
                    else if ((sRowKeyChar != string.Empty))
                    {
                        sFromRowB = RowB.ToString();

                        // Each following row with an empty raw value in column 1 joins the current
                        // block.
                        while (string.IsNullOrEmpty(Convert.ToString(((Range)Sheet4.Cells[RowB + 1, 1]).get_Value(Type.Missing))))
                        {
                            RowB++;

                        }

                        // The block ends on its last blank row; the RowB++ below then moves to the
                        // next code row.
                        sToRowEnd = RowB.ToString();
                        rRange = Sheet4.Rows[sFromRowB + ":" + sToRowEnd, Type.Missing];

                        // If a code occurs twice, only its first block is kept.
                        if (!g_oDicSheet4.Exists(sRowKeyChar))
                        {
                            dynamic vRowRange = rRange;
                            g_oDicSheet4.Add(sRowKeyChar, vRowRange);
                        }

                    }

                    RowB++;

                }

            }
            catch (Exception ex)
            {
                // Errors are traced and shown rather than thrown, leaving whatever entries were
                // added before the failure.
                GaldalinTrace.WriteException(ex);
                AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);

            }

        }

        /// <summary>
        /// Returns true only when the option is on and the subgroup has no accounts, hiding the
        /// row. With accounts the row is unhidden; with the option off the row is untouched and
        /// false is returned.
        /// </summary>
        private bool HideSubGroupRowIfNeeded(ref ReportSubGrp tGrp, Worksheet Sheet4, ref int RowB)
        {
            bool bReturnValue = false;
            string sLSSubGroup = string.Empty;
            if (g_bHideEmptySubGroups)
            {
                // The "(blank)" label is looked up as an empty subgroup.
                sLSSubGroup = ((tGrp.sRootID2) == "(blank)" ? string.Empty : tGrp.sRootID2);
                int iAccountCnt = AoDB.GetNumberAccountInSubGroup(LegacyReportsGlobalVariables.gConnectionObject, GroupingID, tGrp.sRootID1, sLSSubGroup, LegacyReportsGlobalVariables.gTrialBalanceIntID);
                if ((iAccountCnt <= 0))
                {
                    Sheet4.Rows[RowB, Type.Missing].Hidden = true;
                    bReturnValue = true;
                }
                else
                {
                    Sheet4.Rows[RowB, Type.Missing].Hidden = false;
                }
            }

            return bReturnValue;
        }

        /// <summary>
        /// Hides every row in sRowsToHide only when the option is on and the caller reports all
        /// subgroups of the group hidden.
        /// </summary>
        private void HideGroupIfNeeded(Worksheet Sheet4, ref string sRowsToHide, bool bIsAllSubInGroupHidden)
        {
            if (g_bHideEmptySubGroups)
            {
                if (bIsAllSubInGroupHidden)
                {
                    Sheet4.Rows[sRowsToHide, Type.Missing].Hidden = true;
                }
            }
        }

        /// <summary>
        /// Inserts the built-in Excel row that corresponds to the specified identifier into the specified worksheet.
        /// </summary>
        /// <param name="Sheet4">The sheet that acts as the storage for this particular report.</param>
        /// <param name="rowB">The location in the sheet where the built-in rows are stored.</param>
        /// <param name="sRowCode">Built-in row identifier.</param>
        /// <returns>
        ///   <para>Number of rows that have been added.</para>
        /// </returns>
        private int InsertOldRow(Worksheet Sheet4, ref int RowB, string sRowCode)
        {
            int iReturnValue = 0;
            try
            {
                try
                {
                    // A code not in the dictionary yields 0; if this check throws, the error is
                    // traced and execution continues to the indexer below.
                    if (!g_oDicSheet4.Exists(sRowCode))
                    {
                        return iReturnValue;
                    }
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);

                }

                Range rRange = (Range)g_oDicSheet4[sRowCode];
                // A single stored row already at RowB stays in place and counts as one row.
                if (rRange.Row == RowB && rRange.Rows.Count == 1)
                {
                    return 1;
                }
                try
                {
                    // Cutting and then inserting at RowB moves the block there, shifting the rows
                    // below down.
                    rRange.Cut();
                    Sheet4.Rows[RowB, Type.Missing].Insert(XlInsertShiftDirection.xlShiftDown);

                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }
                // The count is the block's row count even when the move threw and was only traced.
                iReturnValue = rRange.Rows.Count;
                // Ends Excel's cut mode so the pending cut does not carry into later operations.
                Sheet4.Application.CutCopyMode = 0;

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);

            }
            return iReturnValue;
        }
    }
}
