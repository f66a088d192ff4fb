/*
 * Lays out a classified detail section on the fourth worksheet of the Excel application from a
 * pivot recordset. It writes heading, account and total rows, and each total row references the
 * rows above it. ProcessLSDetailFromRS prepares the sheet, then calls ProcessLSDetailFromRSEachAT
 * once for each account type in the order A, L, E, R, X. Each call consumes the contiguous run of
 * recordset rows for its type and leaves the cursor on the first row of the next type. Inside a
 * run, changes of subgroup, group, account class and account type close the previous level with a
 * total row and open the next one. Cell references such as "C15+" or "C12:" are gathered as text
 * in accumulators passed by ref, so the liabilities-and-equity row and the grand total can point
 * at type totals written earlier.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using UpgradeHelpers.VB6.DB.ADO;
using UpgradeHelpers.VB6;
using Microsoft.VisualBasic;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.LegacyReports
{
    public partial class LegacyClassifiedDetailReport : LegacyReport
    {
        #region Nested Classes
        /// <summary>
        /// Holds the values read from one recordset row; ProcessLSDetailFromRSEachAT compares two
        /// of these to detect level changes.
        /// </summary>
        private class ReportInfo
        {
            public string sGrpUID;
            public string sGrpName;
            public string sGrpAccTypeName;
            public string sGrpAccClassID;
            public string sSGrpUID;
            public string sSGrpName;
            public string sSGrpAccClassID;
            public string sAccTypeName;
            public string sAccTypeDesc;
            public string sAccClassName;
            public string sAccClassUID;

            public string sRootID1;
            public string sRootID2;
            public string sAccount;
            public string sAccountDesc;
            /// <summary>
            /// Starts every field as an empty string rather than null.
            /// </summary>
            public static ReportInfo CreateInstance()
            {
                ReportInfo info = new ReportInfo();
                info.sGrpUID = string.Empty;
                info.sGrpName = string.Empty;
                info.sGrpAccTypeName = string.Empty;
                info.sGrpAccClassID = string.Empty;
                info.sSGrpUID = string.Empty;
                info.sSGrpName = string.Empty;
                info.sSGrpAccClassID = string.Empty;
                info.sAccTypeName = string.Empty;
                info.sAccTypeDesc = string.Empty;
                info.sAccClassName = string.Empty;
                info.sAccClassUID = string.Empty;
                info.sRootID1 = string.Empty;
                info.sRootID2 = string.Empty;
                info.sAccount = string.Empty;
                info.sAccountDesc = string.Empty;

                return info;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Moves the row block recorded in g_oDicSheet4 under sRowCode so it starts at RowB, and
        /// returns how many rows the block spans. It returns 0 when no block is recorded or a
        /// lookup fails. It returns 1 without moving anything when the block is already a single
        /// row at RowB. RowB itself is not changed here.
        /// </summary>
        private int InsertOldRow(Worksheet Sheet4, ref int RowB, string sRowCode)
        {
            int lOldRow = 0;

            try
            {
                try
                {
                    // If the existence check throws, the error is only logged and the lookup below
                    // is still tried; a failure there reaches the outer catch, which returns 0.
                    if (!g_oDicSheet4.Exists(sRowCode))
                        return lOldRow;
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }

                var r = (Range)g_oDicSheet4[sRowCode];

                try
                {
                    if (r.Row == RowB && r.Rows.Count == 1)
                        return 1;

                    // Cutting and then inserting at RowB pastes the cut cells there and shifts the
                    // rows below down. If this fails, the error is logged and the row count is
                    // still returned.
                    r.Cut(Type.Missing);
                    Sheet4.Rows[RowB, Type.Missing].Insert(XlInsertShiftDirection.xlShiftDown);
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }
                
                return r.Rows.Count;
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                return 0;
            }
        }

        /// <summary>
        /// Writes the rows for one account type starting at iStartRow and returns the next free
        /// row. sRowTotAG, sRowTotLE and sRowLEDesc are shared across calls. They gain references
        /// to group totals, to the liabilities and expense type totals, and to their descriptions.
        /// On an exception the error is logged and the row reached so far is returned.
        /// </summary>
        private int ProcessLSDetailFromRSEachAT(
            Worksheet oSheet,
            int iStartRow,
            ADORecordSetHelper rsPivot,
            string sCurAccType,
            ref string sRowTotAG,
            ref string sRowTotLE,
            ref string sRowLEDesc)
        {
            using (new FunctionTimer(sCurAccType))
            {
                // Values of the previously processed row; each block below compares it with the
                // current row.
                ReportInfo tPrev = ReportInfo.CreateInstance();
                string sRowTotSG = string.Empty;
                string sRowTotGR = string.Empty;
                string sRowTotAC = string.Empty;
                string sRowTotAT = string.Empty;
                // The next row to write; every Insert helper advances it by ref.
                int iEndRow = iStartRow;

                try
                {
                    // An empty or fully read recordset, or one whose current row already belongs
                    // to another type, writes nothing and returns the start row unchanged.
                    if (rsPivot.Tables[0].Rows.Count == 0 || rsPivot.EOF || sCurAccType != Convert.ToString(rsPivot["SubGroupingAccoutType"]))
                    {
                        return iEndRow;
                    }

                    //BEGIN INITIALIZE
                    ReadReportInfoInfo(rsPivot, ref tPrev);
                    // Clearing these makes the first row look like a new group, subgroup and
                    // account, so their heading and account rows get written. Class and type stay
                    // equal, so no class or type total closes before anything has been opened.
                    // string.Compare orders null below every string, including an empty one, so
                    // the change is seen even for an empty UID.
                    tPrev.sGrpUID = null;
                    tPrev.sSGrpUID = null;
                    tPrev.sRootID1 = null;
                    tPrev.sAccount = null;

                    //BEGIN PROCESS
                    int i = 0;
                    // The counter only caps the number of passes. A later call starts with the
                    // cursor mid-recordset, so EOF is what normally ends the loop.
                    for (; i < rsPivot.Tables[0].Rows.Count; i++)
                    {
                        if (rsPivot.EOF)
                        {
                            break;
                        }
                        ReportInfo aRow = ReportInfo.CreateInstance();

                        _progressBar.Increment();
                        ReadReportInfoInfo(rsPivot, ref aRow);

                        // A subgroup closes when either its group or its subgroup changes. The
                        // previous subgroup is skipped when empty, as on the first row.
                        if (string.Compare(tPrev.sGrpUID, aRow.sGrpUID) != 0 ||
                            string.Compare(tPrev.sSGrpUID, aRow.sSGrpUID) != 0)
                        {
                            using (new ScopeTimer("Reacting to change in tGrp.sGrpUID or tGrp.sSGrpUID"))
                            {
                                if (!string.IsNullOrEmpty(tPrev.sSGrpUID))
                                {
                                    // Closes the subgroup range at the last row written. For
                                    // example, "C12:" with iEndRow 15 ends at row 14, and row 15,
                                    // where the subgroup total is about to go, is added to the
                                    // group list.
                                    sRowTotSG = EncodeTotRowRange(sRowTotSG, iEndRow - 1);

                                    sRowTotGR += "C" + iEndRow + "+";

                                    string sOldRowSubGroupInsertedAfter = InsertSubGroupRowTotal(tPrev, oSheet, ref iEndRow, sRowTotSG);

                                    // A blank separator is added only when the next subgroup stays
                                    // in the same group and class; otherwise the group total below
                                    // adds its own blank row.
                                    if (string.Compare(tPrev.sGrpUID, aRow.sGrpUID) == 0 &&
                                        string.Compare(tPrev.sAccClassUID, aRow.sAccClassUID) == 0)
                                    {
                                        InsertBlankRow(sOldRowSubGroupInsertedAfter, oSheet, ref iEndRow);
                                    }
                                }
                            }
                        }

                        // Reference rows are recorded before InsertGroupRowTotal runs, so they
                        // point at the group total row in both the class list and sRowTotAG.
                        if (string.Compare(tPrev.sGrpUID, aRow.sGrpUID) != 0 || 
                            string.Compare(tPrev.sAccClassUID, aRow.sAccClassUID) != 0)
                        {
                            using (new ScopeTimer("Reacting to change in tGrp.sGrpUID or tGrp.sAccClassUID"))
                            {
                                if (!string.IsNullOrEmpty(tPrev.sGrpUID))
                                {
                                    sRowTotGR = EncodeTotRowMultValue(sRowTotGR);

                                    sRowTotAC += "C" + iEndRow + "+";
                                    sRowTotAG += "C" + iEndRow + "+";

                                    string sOldRowGroupInsertedAfter = InsertGroupRowTotal(tPrev, oSheet, ref iEndRow, sRowTotGR);

                                    InsertBlankRow(sOldRowGroupInsertedAfter, oSheet, ref iEndRow);
                                }
                            }
                        }

                        // The class total row is recorded in the type list before it is inserted.
                        // Expense classes pass 0 and get no blank row after them.
                        if (string.Compare(tPrev.sAccClassUID, aRow.sAccClassUID) != 0)
                        {
                            using (new ScopeTimer("Reacting to change in tGrp.sAccClassUID"))
                            {
                                sRowTotAT += "C" + iEndRow + "+";

                                sRowTotAC = EncodeTotRowMultValue(sRowTotAC);

                                if (string.Compare(tPrev.sAccTypeName, "E") == 0)
                                {
                                    InsertAccClassRow(tPrev, oSheet, ref iEndRow, sRowTotAC, 0); // No blank row for Expense Classification
                                }
                                else
                                {
                                    string s = InsertAccClassRow(tPrev, oSheet, ref iEndRow, sRowTotAC);
                                    InsertBlankRow(s, oSheet, ref iEndRow);
                                }

                                // The reset works because C# concatenation treats null as empty,
                                // so the next += starts a fresh list; sRowTotGR below relies on
                                // the same rule.
                                sRowTotAC = null;
                            }
                        }

                        // A type change closes the previous type and returns at once. The current
                        // row is neither written nor advanced past, so the next call starts on it.
                        if (string.Compare(tPrev.sAccTypeName, aRow.sAccTypeName) != 0) //New Account Type (Asset,Liab,Equity)
                        {
                            using (new ScopeTimer("Reacting to change in tGrp.sAccTypeName"))
                            {
                                // For expenses the net income row is also part of the type total.
                                // The expense type total row, which is written after the net
                                // income row and its blank, is recorded in sRowTotLE.
                                if (string.Compare(tPrev.sAccTypeName, "E") == 0)
                                {
                                    //Adding NET INCOME ROW
                                    sRowTotAT += "C" + iEndRow + "+";

                                    string sOldRowNetIncomeInsertedAfter = InsertNI1Row(tPrev, oSheet, ref iEndRow);
                                    InsertBlankRow(sOldRowNetIncomeInsertedAfter, oSheet, ref iEndRow);
                                    
                                    sRowTotLE += "C" + iEndRow + "+";

                                    sRowTotAT = EncodeTotRowMultValue(sRowTotAT);

                                    string sOldRowExpenseInsertedAfter = InsertAccTypeRow(tPrev, oSheet, ref iEndRow, sRowTotAT);
                                    InsertBlankRow(sOldRowExpenseInsertedAfter, oSheet, ref iEndRow);

                                    // Together with the liabilities branch this builds the
                                    // combined label: localized total text, then the liabilities
                                    // description, " AND ", then the expense description, all
                                    // uppercased.
                                    sRowLEDesc += tPrev.sAccTypeDesc.ToUpper();
                                }
                                else if (tPrev.sAccTypeName == "L")
                                {
                                    sRowTotLE += "C" + iEndRow + "+";

                                    sRowTotAT = EncodeTotRowMultValue(sRowTotAT);

                                    string sOldRowLiabilitiesInsertedAfter = InsertAccTypeRow(tPrev, oSheet, ref iEndRow, sRowTotAT);

                                    InsertBlankRow(sOldRowLiabilitiesInsertedAfter, oSheet, ref iEndRow);

                                    sRowLEDesc += tPrev.sAccTypeDesc.ToUpper() + " AND ";
                                }
                                else if (tPrev.sAccTypeName == "A")
                                {
                                    // Asset totals are not added to sRowTotLE, and this branch
                                    // passes 2 as the extra argument.
                                    sRowTotAT = EncodeTotRowMultValue(sRowTotAT);

                                    string sOldRowAssetInsertedAfter = InsertAccTypeRow(tPrev, oSheet, ref iEndRow, sRowTotAT, 2);

                                    InsertBlankRow(sOldRowAssetInsertedAfter, oSheet, ref iEndRow);
                                }
                                else
                                {
                                    sRowTotAT = EncodeTotRowMultValue(sRowTotAT);

                                    string sOldRowOtherAccountInsertedAfter = InsertAccTypeRow(tPrev, oSheet, ref iEndRow, sRowTotAT);
                                    
                                    InsertBlankRow(sOldRowOtherAccountInsertedAfter, oSheet, ref iEndRow);
                                }

                                return iEndRow;
                            }
                        }
                        else if (string.Compare(tPrev.sGrpUID, aRow.sGrpUID) != 0 || string.Compare(tPrev.sAccClassUID, aRow.sAccClassUID) != 0)
                        {
                            using (new ScopeTimer("Reacting to change in tGrp.sGrpUID or tGrp.sAccClassUID"))
                            {
                                InsertGroupRow(rsPivot, aRow, oSheet, ref iEndRow);
                                sRowTotGR = null;
                            }
                        }

                        if (string.Compare(tPrev.sSGrpUID, aRow.sSGrpUID) != 0)
                        {
                            using (new ScopeTimer("Reacting to change in tGrp.sGrpUID"))
                            {
                                InsertSubGroupRow(rsPivot, aRow, oSheet, ref iEndRow);
                                // Starts the subgroup range at the first account row. When the
                                // account is blank, no account row follows, so the range starts
                                // one row back.
                                sRowTotSG = (aRow.sAccount == TEXT_BLANK) ? "C" + (iEndRow - 1).ToString().Trim() + ":" : "C" + iEndRow.ToString().Trim() + ":";
                            }
                        }

                        // Consecutive rows with the same account produce one account row. Blank
                        // accounts produce none.
                        if (string.Compare(aRow.sAccount, TEXT_BLANK) != 0 && aRow.sAccount != tPrev.sAccount)
                        {
                            InsertAccountRow(rsPivot, aRow, oSheet, ref iEndRow);
                        }

                        tPrev = aRow;

                        rsPivot.MoveNext();

                        // Stops after the last index so the loop cannot run past the table even if
                        // EOF is not yet reported.
                        if (i == rsPivot.Tables[0].Rows.Count - 1)
                            break;
                    }
                    // Runs only when this call used up the recordset, meaning this is the last
                    // type present. It closes the subgroup if one is open, then the group, class
                    // and type unconditionally, in the same order as the blocks in the loop.
                    if (rsPivot.EOF)
                    {
                        if (tPrev.sSGrpUID.Length > 0)
                        {
                            sRowTotSG = EncodeTotRowRange(sRowTotSG, iEndRow - 1);

                            sRowTotGR += "C" + iEndRow + "+";

                            InsertSubGroupRowTotal(tPrev, oSheet, ref iEndRow, sRowTotSG);
                        }

                        sRowTotGR = EncodeTotRowMultValue(sRowTotGR);

                        sRowTotAC += "C" + iEndRow + "+";
                        sRowTotAG += "C" + iEndRow + "+";

                        string sOldRowGroupInsertedAfter = InsertGroupRowTotal(tPrev, oSheet, ref iEndRow, sRowTotGR);

                        InsertBlankRow(sOldRowGroupInsertedAfter, oSheet, ref iEndRow);

                        sRowTotAT += "C" + iEndRow + "+";

                        sRowTotAC = EncodeTotRowMultValue(sRowTotAC);

                        if (string.Compare(tPrev.sAccTypeName, "E") == 0)
                        {
                            InsertAccClassRow(tPrev, oSheet, ref iEndRow, sRowTotAC, 0); // No blank row for Expense Classification
                        }
                        else
                        {
                            string sOldRowAccountClassInsertedAfter = InsertAccClassRow(tPrev, oSheet, ref iEndRow, sRowTotAC);
                            InsertBlankRow(sOldRowAccountClassInsertedAfter, oSheet, ref iEndRow);
                        }
                        
                        //Adding NET INCOME ROW
                        if (string.Compare(tPrev.sAccTypeName, "E") == 0)
                        {
                            sRowTotAT += "C" + iEndRow + "+";

                            string sOldRowNetIncomeInsertedAfter = InsertNI1Row(tPrev, oSheet, ref iEndRow, 0);
                            InsertBlankRow(sOldRowNetIncomeInsertedAfter, oSheet, ref iEndRow);
                            
                            sRowTotLE += "C" + iEndRow + "+";

                            sRowTotAT = EncodeTotRowMultValue(sRowTotAT);

                            string sOldRowExpenseInsertedAfter = InsertAccTypeRow(tPrev, oSheet, ref iEndRow, sRowTotAT);
                            InsertBlankRow(sOldRowExpenseInsertedAfter, oSheet, ref iEndRow);

                            sRowLEDesc += tPrev.sAccTypeDesc.ToUpper();
                        }
                        else if (string.Compare(tPrev.sAccTypeName, "L") == 0)
                        {
                            sRowTotLE += "C" + iEndRow + "+";

                            sRowTotAT = EncodeTotRowMultValue(sRowTotAT);

                            string sOldRowLiabilitiesInsertedAfter = InsertAccTypeRow(tPrev, oSheet, ref iEndRow, sRowTotAT);
                            InsertBlankRow(sOldRowLiabilitiesInsertedAfter, oSheet, ref iEndRow);

                            sRowLEDesc += tPrev.sAccTypeDesc.ToUpper() + " AND ";
                        }
                        else if (string.Compare(tPrev.sAccTypeName, "A") == 0)
                        {
                            sRowTotAT = EncodeTotRowMultValue(sRowTotAT);

                            string sOldRowAssetInsertedAfter = InsertAccTypeRow(tPrev, oSheet, ref iEndRow, sRowTotAT, 2);
                            InsertBlankRow(sOldRowAssetInsertedAfter, oSheet, ref iEndRow);
                        }
                        else
                        {
                            sRowTotAT = EncodeTotRowMultValue(sRowTotAT);

                            string sOldRowOtherAccountInsertedAfter = InsertAccTypeRow(tPrev, oSheet, ref iEndRow, sRowTotAT);
                            InsertBlankRow(sOldRowOtherAccountInsertedAfter, oSheet, ref iEndRow);
                        }
                    }
                    return iEndRow;
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }
                return iEndRow;
            }
        }

        /// <summary>
        /// For types that do not feed the liabilities-and-equity row; their sRowTotLE and
        /// sRowLEDesc updates go to throwaway locals.
        /// </summary>
        private int ProcessLSDetailFromRSEachAT(
            Worksheet oSheet,
            int iStartRow,
            ADORecordSetHelper rsPivot,
            string sCurAccType,
            ref string sRowTotAG)
        {
            string sRowTotLE = string.Empty;
            string sRowLEDesc = string.Empty;

            return ProcessLSDetailFromRSEachAT(oSheet, iStartRow, rsPivot, sCurAccType, ref sRowTotAG, ref sRowTotLE, ref sRowLEDesc);
        }

        /// <summary>
        /// Rebuilds the detail section of sheet 4 from iStartRow and stores the final end row in
        /// Sheet1Bottom. Nothing past preparation runs when rsPivot is null, and Sheet1Bottom is
        /// then left unchanged. Errors are logged, not rethrown.
        /// </summary>
        private void ProcessLSDetailFromRS(
            int iStartRow,
            ADORecordSetHelper rsPivot,
            bool bWriteToIndex = false)
        {
            using (new FunctionTimer((iStartRow).ToString()))
            {
                #region Initialise
                Worksheet oSheet = LegacyReportsGlobalVariables.oxlAPP.Sheets[4];
                g_bWriteToIndex = bWriteToIndex;
                CreateProBarIfNotExist();
                #endregion

                #region Process
                try
                {
                    #region Prepare
                    // The progress bar is only driven when not writing to the index.
                    if (!g_bWriteToIndex)
                    {
                        _progressBar.ResetRange(1);
                    }
                    
                    // Order matters: journal entry detail is removed and the sheet sorted before
                    // the row dictionary is built, so the dictionary reflects the final layout.
                    DeleteAllJEDetail(oSheet, iStartRow); 

                    SortSheetByDictionary(oSheet, iStartRow);

                    if (!g_bWriteToIndex)
                    {
                        _progressBar.ResetRange(1);
                    }

                    BuildDictionary(oSheet, iStartRow);
                    #endregion

                    #region
                    int iEndRow = iStartRow;
                    string sRowTotAG = string.Empty;
                    string sOldRowInserted;
                    string sRowTotLE = string.Empty;
                    string sRowLEDesc = Localizer.GetMessage(MessageId.Total);

                    if (!(rsPivot is null))
                    {
                        // An empty recordset still gets the net income, grand total and trailing
                        // rows and the cleanup, but returns before Sheet1Bottom is set.
                        if (rsPivot.Tables[0].Rows.Count == 0)
                        {
                            sOldRowInserted = InsertNI2Row(oSheet, ref iEndRow);
                            InsertBlankRow(sOldRowInserted, oSheet, ref iEndRow);
                            InsertTotalGroupRowValue(oSheet, ref iEndRow);
                            InsertBlankRow("-4", oSheet, ref iEndRow, false);

                            double dEndRow = iEndRow;
                            DeleteAllNonUserRows(oSheet, ref dEndRow);
                            UnMarkNewlyInsertedColumn(oSheet);
                            return;
                        }
                        // Rewinds so the first type call sees the first row.
                        rsPivot.MoveFirst();

                        if (!g_bWriteToIndex)
                        {
                            _progressBar.ResetRange(rsPivot.Tables[0].Rows.Count);
                        }

                        // Each call consumes only a leading run of its own type and returns at
                        // once otherwise. Rows must therefore be grouped in the order A, L, E, R,
                        // X; a type appearing out of that order is never written.
                        iEndRow = ProcessLSDetailFromRSEachAT(oSheet, iEndRow, rsPivot, "A", ref sRowTotAG);

                        iEndRow = ProcessLSDetailFromRSEachAT(oSheet, iEndRow, rsPivot, "L", ref sRowTotAG, ref sRowTotLE, ref sRowLEDesc);
                        iEndRow = ProcessLSDetailFromRSEachAT(oSheet, iEndRow, rsPivot, "E", ref sRowTotAG, ref sRowTotLE, ref sRowLEDesc);

                        // By now sRowTotLE holds the liabilities and expense type total rows, and
                        // sRowLEDesc holds the label built by those two calls.
                        sRowTotLE = EncodeTotRowMultValue(sRowTotLE);

                        sOldRowInserted = InsertLandERow(oSheet, ref iEndRow, sRowTotLE, sRowLEDesc);
                        InsertBlankRow(sOldRowInserted, oSheet, ref iEndRow);

                        // R and X come after the liabilities-and-equity row and only add group
                        // totals to sRowTotAG.
                        iEndRow = ProcessLSDetailFromRSEachAT(oSheet, iEndRow, rsPivot, "R", ref sRowTotAG);
                        iEndRow = ProcessLSDetailFromRSEachAT(oSheet, iEndRow, rsPivot, "X", ref sRowTotAG);

                        sOldRowInserted = InsertNI2Row(oSheet, ref iEndRow);
                        InsertBlankRow(sOldRowInserted, oSheet, ref iEndRow);

                        EncodeTotRowMultValue(sRowTotAG);
                        InsertTotalGroupRowValue(oSheet, ref iEndRow);

                        InsertBlankRow("-4", oSheet, ref iEndRow, false);
                        double dEndRow1 = iEndRow;
                        DeleteAllNonUserRows(oSheet, ref dEndRow1);
                        // DeleteAllNonUserRows works with a double by ref, so the adjusted end row
                        // is converted back.
                        iEndRow = Convert.ToInt32(dEndRow1);
                        UnMarkNewlyInsertedColumn(oSheet);

                        Sheet1Bottom = iEndRow;
                    }
                    #endregion
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }
                #endregion
            }
        }

        /// <summary>
        /// Returns true with the stored sequence when sRowCode is already indexed. Otherwise it
        /// takes the next sequence without storing it and returns false. For example, with the max
        /// at 7 and an unknown code, lSeq becomes 8 and the max stays at 8.
        /// </summary>
        private bool GetWriteToIndexSeq(ref string sRowCode, ref int lSeq)
        {
            if (g_oWriteToIndexDic == null)
            {
                g_lWriteToIndexSeqMax += 1;

                lSeq = g_lWriteToIndexSeqMax;

                return false;
            }
            else if (!g_oWriteToIndexDic.ContainsKey(sRowCode))
            {
                g_lWriteToIndexSeqMax += 1;

                lSeq = g_lWriteToIndexSeqMax;

                return false;
            }
            else
            {
                lSeq = g_oWriteToIndexDic[sRowCode];

                return true;
            }
        }

        /// <summary>
        /// Returns false when not writing to the index, and true otherwise. A null or empty code is
        /// accepted without being recorded.
        /// </summary>
        private bool ProcessWriteToIndex(string sRowCode)
        {
            if (g_bWriteToIndex)
            {
                if (string.IsNullOrEmpty(sRowCode))
                {
                    return true;
                }
                else
                {
                    if (g_oWriteToIndexDic == null)
                    {
                        g_oWriteToIndexDic = new Dictionary<string, int>();
                    }

                    // The max grows on every call, even for a code already present. For example,
                    // with the max at 3, a new "X" stores 4; repeating "X" moves the max to 5
                    // while "X" keeps 4.
                    g_lWriteToIndexSeqMax += 1;

                    if (!g_oWriteToIndexDic.ContainsKey(sRowCode))
                    {
                        g_oWriteToIndexDic.Add(sRowCode, g_lWriteToIndexSeqMax);
                    }

                    return true;
                }
            }
            else
                return false;
        }

        /// <summary>
        /// Loads the trial balance type once and sets the begin-column and consolidate or write-up
        /// flags from it.
        /// </summary>
        private void setTbValues()
        {
            using (new FunctionTimer(5))
            {
                // The cached type is reused. If the query returns an empty type, the lookup
                // repeats on the next call.
                if (mTbType == string.Empty)
                {
                    ADORecordSetHelper oRSType = LegacyReportsGlobalVariables.gConnectionObject.GetTbType(LegacyReportsGlobalVariables.gTrialBalanceIntID);

                    mTbType = Convert.ToString(oRSType["type"]);

                    // Conversion.Val reads the leading number of the text, so non-numeric types
                    // give 0 and fall to the last branch.
                    if (Conversion.Val(mTbType) == 1)
                    {
                        mBeginColHidden = false;
                        mIsConsolidateTB = true;
                        mIsWriteUpTB = false;
                    }
                    else if (Conversion.Val(mTbType) == 2)
                    {
                        mBeginColHidden = false;
                        mIsConsolidateTB = false;
                        mIsWriteUpTB = true;
                    }
                    else
                    {
                        // Any type other than 1 or 2 hides the begin column and clears both flags.
                        mBeginColHidden = true;
                        mIsConsolidateTB = false;
                        mIsWriteUpTB = false;
                    }
                }
            }
        }
        #endregion
    }
}
