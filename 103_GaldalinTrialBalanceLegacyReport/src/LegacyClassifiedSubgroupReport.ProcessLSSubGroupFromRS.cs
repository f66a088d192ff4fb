/*
 * Writes the classified subgroup section of a trial balance report from a pivot recordset into the
 * fourth worksheet of the running Excel application, one account type at a time.
 * ProcessLSSubGroupFromRS drives the pass. It calls ProcessLSSubGroupFromRSEachAT for A, L and E,
 * inserts a combined L and E row, then handles R and X, an NI2 row and a grand total row, and
 * finally deletes non-user rows. All per-type calls share the recordset cursor: each consumes
 * records until the account type changes and leaves the cursor on the first record of the next
 * type. Totals are built as strings of cell references such as "C14+" and handed to the Insert
 * helpers, which advance iCurRow by ref.
 */
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.DAL;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Interfaces;
using System;
using System.Data;
using UpgradeHelpers.VB6.DB.ADO;

namespace Galdalin.TrialBalance.LegacyReports
{
    public partial class LegacyClassifiedSubgroupReport : LegacyReport
    {
        /// <summary>
        /// Emits the rows for one account type, starting at the recordset's current record, and
        /// returns the next free row. In the loop the closing steps for the previous group, class
        /// and type run before a new header opens, so totals always land below the block they sum.
        /// The ref strings carry totals across calls: sRowTotAG gathers group total rows, sRowTotLE
        /// gathers the L and E type rows, and sRowLEDesc gathers text for the combined L and E row.
        /// </summary>
        private int ProcessLSSubGroupFromRSEachAT(Worksheet oSheet, int iStartRow, ADORecordSetHelper rsPivot, string sCurAccType, ref string sRowTotAG, ref string sRowTotLE, ref string sRowLEDesc)
        {
            ReportSubGrp oPrevGrp = ReportSubGrp.CreateInstance();
            string sGroupRange = string.Empty;
            string sClassTotals = string.Empty;
            string sTypeTotals = string.Empty;
            string sRowType = string.Empty;
            int iCurRow = iStartRow;
            try
            {
                // Nothing is written when the set is empty or exhausted, or when the current
                // record has another account type. The cursor is not moved, so a later call for
                // that type can start there. Rows.Count is tested first, so the column is never
                // read from an empty set.
                if (rsPivot.Tables[0].Rows.Count == 0 || rsPivot.EOF || sCurAccType != Convert.ToString(rsPivot["SubGroupingAccoutType"]))
                {
                    return iCurRow;
                }

                bool bGroupEmpty = true;
                bool bSubGroupEmpty = false;
                string sHideRange = string.Empty;
                // The previous group is seeded from the first record, so its class and type match
                // and no class or type closing fires. Its IDs are blanked so the first record
                // opens a group header, unless its own group ID is empty. The group-closing step
                // stays skipped while sGrpUID is empty.
                ReadReportSubGrpInfo(rsPivot, ref oPrevGrp);
                oPrevGrp.sGrpUID = string.Empty;
                oPrevGrp.sUID = string.Empty;
                oPrevGrp.sRootID1 = string.Empty;
                // The DataTable rows only bound the number of passes. Values come through the
                // recordset cursor, which may start partway through the table, so the EOF test is
                // what ends the loop.
                foreach (DataRow oRow in rsPivot.Tables[0].Rows)
                {
                    if (rsPivot.EOF)
                    {
                        break;
                    }
                    _progressBar.Increment();
                    ReportSubGrp oCurGrp = ReportSubGrp.CreateInstance();
                    ReadReportSubGrpInfo(rsPivot, ref oCurGrp);

                    // The group total reference is taken at iCurRow before InsertGroupRowTotal
                    // writes there. It goes into both the class totals and the overall group
                    // totals.
                    if (oPrevGrp.sGrpUID != oCurGrp.sGrpUID || oPrevGrp.sAccClassUID != oCurGrp.sAccClassUID)
                    {
                        if (oPrevGrp.sGrpUID != string.Empty)
                        {
                            // Example: if the header left iCurRow at 11, sGroupRange is "C11:".
                            // With subgroups in rows 11 to 13, iCurRow is 14, the range closes at
                            // 13, "C14+" is appended, and the total goes in row 14.
                            sGroupRange = EncodeTotRowRange(sGroupRange, iCurRow - 1);
                            sClassTotals = string.Concat(sClassTotals, "C", iCurRow.ToString(), "+");
                            sRowTotAG = string.Concat(sRowTotAG, "C", iCurRow.ToString(), "+");
                            sRowType = InsertGroupRowTotal(oPrevGrp, oSheet, ref iCurRow, sGroupRange);
                            InsertBlankRow(sRowType, oSheet, ref iCurRow, true);
                            // Conversion.Str puts a leading space before positive numbers, hence
                            // the Trim. The hide range runs from the group header to the blank row
                            // just inserted, for example "10:15" if the header was row 10 and the
                            // total and blank rows took 14 and 15.
                            sHideRange += Conversion.Str(iCurRow - 1).Trim();
                            HideGroupIfNeeded(oSheet, ref sHideRange, bGroupEmpty);
                        }
                    }

                    // The class row's reference enters the type totals before the row is inserted.
                    // For type E the class row uses option 0 with no blank row after it; other
                    // types use option 1 plus a blank row.
                    if (oPrevGrp.sAccClassUID != oCurGrp.sAccClassUID)
                    {
                        sTypeTotals = string.Concat(sTypeTotals, "C", iCurRow.ToString(), "+");
                        sClassTotals = EncodeTotRowMultValue(sClassTotals);
                        if (oPrevGrp.sAccTypeName == "E")
                        {
                            sRowType = InsertAccClassRow(oPrevGrp, oSheet, ref iCurRow, sClassTotals, 0);
                        }
                        else
                        {
                            sRowType = InsertAccClassRow(oPrevGrp, oSheet, ref iCurRow, sClassTotals, 1);
                            InsertBlankRow(sRowType, oSheet, ref iCurRow, true);
                        }
                        // Cleared so the next class sums only its own groups.
                        sClassTotals = string.Empty;
                    }

                    // A type change closes the type and returns without MoveNext, so the first
                    // record of the next type stays current for the caller's next call. For E, the
                    // NI1 row joins the type totals. The L and E type rows also go into sRowTotLE.
                    // L appends its description plus " AND ", so with the caller's "TOTAL " prefix
                    // and descriptions such as Liabilities and Equity, the result is "TOTAL
                    // LIABILITIES AND EQUITY". A uses option 2; other types use option 1.
                    if (oPrevGrp.sAccTypeName != oCurGrp.sAccTypeName)
                    {
                        if (oPrevGrp.sAccTypeName == "E")
                        {
                            sTypeTotals = string.Concat(sTypeTotals, "C", iCurRow.ToString(), "+");
                            sRowType = InsertNI1Row(oPrevGrp, oSheet, ref iCurRow, 1);
                            InsertBlankRow(sRowType, oSheet, ref iCurRow, true);
                            sRowTotLE = string.Concat(sRowTotLE, "C", iCurRow.ToString(), "+");
                            sTypeTotals = EncodeTotRowMultValue(sTypeTotals);
                            sRowType = InsertAccTypeRow(oPrevGrp, oSheet, ref iCurRow, sTypeTotals, 1);
                            InsertBlankRow(sRowType, oSheet, ref iCurRow, true);
                            sRowLEDesc = string.Concat(sRowLEDesc, oPrevGrp.sAccTypeDesc.ToUpper());
                        }
                        else if (oPrevGrp.sAccTypeName == "L")
                        {
                            sRowTotLE = string.Concat(sRowTotLE, "C", iCurRow.ToString(), "+");
                            sTypeTotals = EncodeTotRowMultValue(sTypeTotals);
                            sRowType = InsertAccTypeRow(oPrevGrp, oSheet, ref iCurRow, sTypeTotals, 1);
                            InsertBlankRow(sRowType, oSheet, ref iCurRow, true);
                            sRowLEDesc = string.Concat(sRowLEDesc, oPrevGrp.sAccTypeDesc.ToUpper(), " AND ");
                        }
                        else if (oPrevGrp.sAccTypeName == "A")
                        {
                            sTypeTotals = EncodeTotRowMultValue(sTypeTotals);
                            sRowType = InsertAccTypeRow(oPrevGrp, oSheet, ref iCurRow, sTypeTotals, 2);
                            InsertBlankRow(sRowType, oSheet, ref iCurRow, true);
                        }
                        else
                        {
                            sTypeTotals = EncodeTotRowMultValue(sTypeTotals);
                            sRowType = InsertAccTypeRow(oPrevGrp, oSheet, ref iCurRow, sTypeTotals, 1);
                            InsertBlankRow(sRowType, oSheet, ref iCurRow, true);
                        }
                        return iCurRow;
                    }

                    // sHideRange starts at the header row and sGroupRange at the row after it,
                    // where the first subgroup goes. bGroupEmpty is reset, so a group is treated
                    // as empty only if none of its subgroups has content.
                    if (oPrevGrp.sGrpUID != oCurGrp.sGrpUID || oPrevGrp.sAccClassUID != oCurGrp.sAccClassUID)
                    {
                        bGroupEmpty = true;
                        sHideRange = string.Concat(iCurRow.ToString().Trim(), ":");
                        sRowType = InsertGroupRow(rsPivot, oCurGrp, oSheet, ref iCurRow, 0);
                        sGroupRange = string.Concat("C", iCurRow.ToString().Trim(), ":");
                    }

                    // bSubGroupEmpty comes back by ref; a single non-empty subgroup keeps the
                    // whole group marked non-empty.
                    sRowType = InsertSubGroupRow(rsPivot, ref oCurGrp, oSheet, ref iCurRow, 0, ref bSubGroupEmpty);
                    if (!bSubGroupEmpty)
                    {
                        bGroupEmpty = false;
                    }
                    // The current record becomes the baseline for change detection before the
                    // cursor moves.
                    oPrevGrp = oCurGrp;
                    rsPivot.MoveNext();
                }

                // At EOF the last group, class and type never saw a change, so the same closing
                // sequence runs here; without it the final block would get no totals.
                if (rsPivot.EOF)
                {
                    sGroupRange = EncodeTotRowRange(sGroupRange, iCurRow - 1);
                    sClassTotals = string.Concat(sClassTotals, "C", iCurRow.ToString(), "+");
                    sRowTotAG = string.Concat(sRowTotAG, "C", iCurRow.ToString(), "+");
                    sRowType = InsertGroupRowTotal(oPrevGrp, oSheet, ref iCurRow, sGroupRange);
                    InsertBlankRow(sRowType, oSheet, ref iCurRow, true);
                    sHideRange += Conversion.Str(iCurRow - 1).Trim();
                    HideGroupIfNeeded(oSheet, ref sHideRange, bGroupEmpty);

                    sTypeTotals = string.Concat(sTypeTotals, "C", iCurRow.ToString(), "+");
                    sClassTotals = EncodeTotRowMultValue(sClassTotals);
                    if (oPrevGrp.sAccTypeName == "E")
                    {
                        sRowType = InsertAccClassRow(oPrevGrp, oSheet, ref iCurRow, sClassTotals, 0);
                    }
                    else
                    {
                        sRowType = InsertAccClassRow(oPrevGrp, oSheet, ref iCurRow, sClassTotals, 1);
                        InsertBlankRow(sRowType, oSheet, ref iCurRow, true);
                    }
                    sClassTotals = string.Empty;

                    if (oPrevGrp.sAccTypeName == "E")
                    {
                        sTypeTotals = string.Concat(sTypeTotals, "C", iCurRow.ToString(), "+");
                        sRowType = InsertNI1Row(oPrevGrp, oSheet, ref iCurRow, 1);
                        InsertBlankRow(sRowType, oSheet, ref iCurRow, true);
                        sRowTotLE = string.Concat(sRowTotLE, "C", iCurRow.ToString(), "+");
                        sTypeTotals = EncodeTotRowMultValue(sTypeTotals);
                        sRowType = InsertAccTypeRow(oPrevGrp, oSheet, ref iCurRow, sTypeTotals, 1);
                        InsertBlankRow(sRowType, oSheet, ref iCurRow, true);
                        sRowLEDesc = string.Concat(sRowLEDesc, oPrevGrp.sAccTypeDesc.ToUpper());
                    }
                    else if (oPrevGrp.sAccTypeName == "L")
                    {
                        sRowTotLE = string.Concat(sRowTotLE, "C", iCurRow.ToString(), "+");
                        sTypeTotals = EncodeTotRowMultValue(sTypeTotals);
                        sRowType = InsertAccTypeRow(oPrevGrp, oSheet, ref iCurRow, sTypeTotals, 1);
                        InsertBlankRow(sRowType, oSheet, ref iCurRow, true);
                        sRowLEDesc = string.Concat(sRowLEDesc, oPrevGrp.sAccTypeDesc.ToUpper(), " AND ");
                    }
                    else if (oPrevGrp.sAccTypeName == "A")
                    {
                        sTypeTotals = EncodeTotRowMultValue(sTypeTotals);
                        sRowType = InsertAccTypeRow(oPrevGrp, oSheet, ref iCurRow, sTypeTotals, 2);
                        InsertBlankRow(sRowType, oSheet, ref iCurRow, true);
                    }
                    else
                    {
                        sTypeTotals = EncodeTotRowMultValue(sTypeTotals);
                        sRowType = InsertAccTypeRow(oPrevGrp, oSheet, ref iCurRow, sTypeTotals, 1);
                        InsertBlankRow(sRowType, oSheet, ref iCurRow, true);
                    }
                }
            }
            catch (Exception excep)
            {
                // The exception is traced, then rethrown with its original stack.
                GaldalinTrace.WriteException(excep);
                throw;
            }
            return iCurRow;
        }

        /// <summary>
        /// Each ref string the caller omits becomes a local that starts empty, and whatever the
        /// core method appends to it is discarded.
        /// </summary>
        private int ProcessLSSubGroupFromRSEachAT(Worksheet oSheet, int iStartRow, ADORecordSetHelper rsPivot, string sCurAccType, ref string sRowTotAG, ref string sRowTotLE)
        {
            string sRowLEDesc = string.Empty;
            return ProcessLSSubGroupFromRSEachAT(oSheet, iStartRow, rsPivot, sCurAccType, ref sRowTotAG, ref sRowTotLE, ref sRowLEDesc);
        }

        /// <summary>
        /// Used for A, R and X, which feed only the group totals.
        /// </summary>
        private int ProcessLSSubGroupFromRSEachAT(Worksheet oSheet, int iStartRow, ADORecordSetHelper rsPivot, string sCurAccType, ref string sRowTotAG)
        {
            string sRowTotLE = string.Empty;
            string sRowLEDesc = string.Empty;
            return ProcessLSSubGroupFromRSEachAT(oSheet, iStartRow, rsPivot, sCurAccType, ref sRowTotAG, ref sRowTotLE, ref sRowLEDesc);
        }

        private int ProcessLSSubGroupFromRSEachAT(Worksheet oSheet, int iStartRow, ADORecordSetHelper rsPivot, string sCurAccType)
        {
            string sRowTotAG = string.Empty;
            string sRowTotLE = string.Empty;
            string sRowLEDesc = string.Empty;
            return ProcessLSSubGroupFromRSEachAT(oSheet, iStartRow, rsPivot, sCurAccType, ref sRowTotAG, ref sRowTotLE, ref sRowLEDesc);
        }

        /// <summary>
        /// Builds the whole section and returns 0 in every path, not the final row. A null
        /// recordset returns before any sheet is touched.
        /// </summary>
        private int ProcessLSSubGroupFromRS(int iStartRow, ADORecordSetHelper rsPivot)
        {
            if (rsPivot == null)
            {
                return 0;
            }

            Worksheet oSheet = (Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[4];
            oSheet.Select();
            CreateProBarIfNotExist();
            _progressBar.ResetRange(1);
            BuildDictionary(oSheet, iStartRow);
            string sRowType = string.Empty;
            int iCurRow = iStartRow;
            string sRowTotAG = string.Empty;
            string sRowTotLE = string.Empty;
            string sRowLEDesc = string.Empty;

            // An empty recordset still gets the closing blank row and the same non-user row
            // cleanup as the populated case.
            if (rsPivot.Tables[0].Rows.Count == 0)
            {
                InsertBlankRow("-4", oSheet, ref iCurRow, false);
                // DeleteAllNonUserRows takes the last row by ref as a double and may change it, so
                // the value is converted back.
                double dLastRow = iCurRow;
                DeleteAllNonUserRows(oSheet, ref dLastRow);
                iCurRow = Convert.ToInt32(dLastRow);
                UnMarkNewlyInsertedColumn(oSheet);
            }
            else
            {
                // Rewound because each per-type call reads from the current position and consumes
                // records in sequence.
                rsPivot.MoveFirst();
                // The range equals the record count, matching one Increment per record.
                _progressBar.ResetRange(rsPivot.Tables[0].Rows.Count);
                // The workbook's bHideEmptyGroups property is read into g_bHideEmptySubGroups
                // before any rows are written.
                g_bHideEmptySubGroups = Convert.ToBoolean(((DocumentProperties)LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.CustomDocumentProperties)["bHideEmptyGroups"].Value);

                // Seeds the combined description; the L and E calls append to it.
                sRowLEDesc = "TOTAL ";
                // Types run in a fixed sequence. Each call starts only when the current record's
                // type matches, so records are consumed only if the recordset lists the types in
                // this same order.
                iCurRow = ProcessLSSubGroupFromRSEachAT(oSheet, iCurRow, rsPivot, "A", ref sRowTotAG);
                iCurRow = ProcessLSSubGroupFromRSEachAT(oSheet, iCurRow, rsPivot, "L", ref sRowTotAG, ref sRowTotLE, ref sRowLEDesc);
                iCurRow = ProcessLSSubGroupFromRSEachAT(oSheet, iCurRow, rsPivot, "E", ref sRowTotAG, ref sRowTotLE, ref sRowLEDesc);
                // After E, the collected L and E type rows are summed into one row labelled with
                // the accumulated description.
                sRowTotLE = EncodeTotRowMultValue(sRowTotLE);
                sRowType = InsertLandERow(oSheet, ref iCurRow, sRowTotLE, sRowLEDesc);
                InsertBlankRow(sRowType, oSheet, ref iCurRow, true);
                iCurRow = ProcessLSSubGroupFromRSEachAT(oSheet, iCurRow, rsPivot, "R", ref sRowTotAG);
                iCurRow = ProcessLSSubGroupFromRSEachAT(oSheet, iCurRow, rsPivot, "X", ref sRowTotAG);
                // The NI2 row is followed by the grand total. sRowTotAG holds every group total
                // reference gathered by all five calls.
                sRowType = InsertNI2Row(oSheet, ref iCurRow);
                InsertBlankRow(sRowType, oSheet, ref iCurRow, true);
                sRowTotAG = EncodeTotRowMultValue(sRowTotAG);
                sRowType = InsertTotalGroupRowValue(oSheet, ref iCurRow, sRowTotAG);
                InsertBlankRow("-4", oSheet, ref iCurRow, false);
                double dLastRow = iCurRow;
                DeleteAllNonUserRows(oSheet, ref dLastRow);
                iCurRow = Convert.ToInt32(dLastRow);
                UnMarkNewlyInsertedColumn(oSheet);
            }
            return 0;
        }

        /// <summary>
        /// Loads the trial balance type once, only while mTbType is empty, sets the column and mode
        /// flags from it, and always returns null. A DBNull type converts to an empty string, which
        /// leaves mTbType empty, so the lookup runs again on the next call.
        /// </summary>
        private object setTbValues()
        {
            ADORecordSetHelper rsTbType = null;
            if (mTbType == string.Empty)
            {
                rsTbType = LegacyReportsGlobalVariables.gConnectionObject.GetTbType(LegacyReportsGlobalVariables.gTrialBalanceIntID);
                mTbType = Convert.ToString(rsTbType["type"]);
                // Conversion.Val reads the leading number, so non-numeric text gives 0 and falls
                // to the last branch. Type 1 shows the beginning column and sets consolidated
                // mode, type 2 shows it and sets write-up mode, and any other value hides it with
                // both modes off.
                if (Conversion.Val(mTbType) == 1d)
                {
                    mBeginColHidden = false;
                    mIsConsolidateTB = true;
                    mIsWriteUpTB = false;
                }
                else if (Conversion.Val(mTbType) == 2d)
                {
                    mBeginColHidden = false;
                    mIsConsolidateTB = false;
                    mIsWriteUpTB = true;
                }
                else
                {
                    mBeginColHidden = true;
                    mIsConsolidateTB = false;
                    mIsWriteUpTB = false;
                }
            }
            return null;
        }

        /// <summary>
        /// Passes the progress bar factory to the base class, then sets the short date format, the
        /// application path and a new search controller.
        /// </summary>
        public LegacyClassifiedSubgroupReport(Func<IProgressBar> progressBarFactory) : base(progressBarFactory)
        {
            m_sDateFormat = Localizer.DateFormatShort;
            bRefresh = false;
            mApppath = GlobalPaths.AppPath;
            g_GlobalTBSearch = new TBSearchController();
        }

        /// <summary>
        /// Holds the group, subgroup, class and type fields of one pivot record. The per-type pass
        /// compares a previous and a current instance to find where group, class and type
        /// boundaries fall.
        /// </summary>
        private class ReportSubGrp
        {
            public string sGrpUID;
            public string sGrpAccTypeName;
            public string sGrpAC;
            public string sUID;
            public string sGrpName;
            public string sSGrpName;
            public string sAccTypeName;
            public string sAccTypeDesc;
            public string sAccClassName;
            public string sAccClassUID;
            public string sRootID1;
            public string sRootID2;
            public short iGrpLevel;

            // field initializers
            public static ReportSubGrp CreateInstance()
            {
                // Every string starts empty rather than null, so comparisons with string.Empty and
                // concatenations work before any record is read. iGrpLevel keeps its default of 0.
                var oPivotGrp = new ReportSubGrp();
                oPivotGrp.sGrpUID = string.Empty;
                oPivotGrp.sGrpAccTypeName = string.Empty;
                oPivotGrp.sGrpAC = string.Empty;
                oPivotGrp.sUID = string.Empty;
                oPivotGrp.sGrpName = string.Empty;
                oPivotGrp.sSGrpName = string.Empty;
                oPivotGrp.sAccTypeName = string.Empty;
                oPivotGrp.sAccTypeDesc = string.Empty;
                oPivotGrp.sAccClassName = string.Empty;
                oPivotGrp.sAccClassUID = string.Empty;
                oPivotGrp.sRootID1 = string.Empty;
                oPivotGrp.sRootID2 = string.Empty;
                return oPivotGrp;
            }

            public ReportSubGrp()
            {
            }
        }
    }
}
