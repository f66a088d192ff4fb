/*
 * Places group, account-class and account-type summary rows on a worksheet at a running row
 * cursor, RowB. When g_oDicSheet4 already maps a row's code to a range, that range is moved to
 * RowB and reused. Otherwise a fresh formatted row is inserted, with the code in column 1 and a
 * kind marker in column 3. Each insert method fills the row and then advances RowB by the number
 * of rows placed. Group rows are also recorded in rowAdded, so a group code is placed only once.
 */
using System;

using UpgradeHelpers.VB6.DB.ADO;
using UpgradeHelpers.VB6;

using Microsoft.Office.Interop.Excel;
using Galdalin.CommonLibrary.Office;
using Galdalin.CommonLibrary.Tracing;


namespace Galdalin.TrialBalance.LegacyReports
{
    public partial class LegacyClassifiedSummaryReport : LegacyReport
    {
        /// <summary>
        /// Returns 0 when the code is unknown or an outer error occurs. Returns 1 when the range is
        /// already a single row at RowB. Otherwise it cuts the range, inserts the cut cells at
        /// RowB, and returns the range's row count. Example: a two-row range at row 10 with RowB 7
        /// is moved to row 7 and 2 is returned. RowB itself is not changed here.
        /// </summary>
        private int InsertOldRow(Worksheet Sheet4, ref int RowB, string sRowCode)
        {
            int InsertOldRowRet = default;
            try
            {
                InsertOldRowRet = 0;

                Range r;

                if (!g_oDicSheet4.Exists(sRowCode))
                {
                    return InsertOldRowRet;
                }

                r = (Microsoft.Office.Interop.Excel.Range)g_oDicSheet4[sRowCode];
                try
                {
                    // A multi-row range that already starts at RowB is still cut and reinserted;
                    // only a one-row range is left alone.
                    if (r.Row == RowB && r.Rows.Count == 1) //Move if needed
                    {
                        InsertOldRowRet = 1;
                        return InsertOldRowRet;
                    }
                    else
                    {
                        // Remove from old place
                        r.Cut(Type.Missing);
                        // Insert new one
                        Sheet4.Rows[RowB].Insert(XlDirection.xlDown);
                    }
                }
                catch (Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                }
                // Reached even when the move threw, so the caller still advances by the range's
                // row count.
                InsertOldRowRet = r.Rows.Count;

                return InsertOldRowRet;
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
            }

            return 0;
        }

        private string InsertGroupRow(ADORecordSetHelper rsPivot, ref ReportSummary tGrp, Worksheet Sheet4, 
                ref int RowB, int nUnderline, ref bool bIsRowHidden)
        {
            string sRowCode = string.Empty;
            bool bIsNew = false;

            // When the group's class matches the account class, the code uses the group UID alone.
            // Otherwise the class UID is appended, so one group under different classes gets
            // separate rows.
            if (tGrp.sGrpAcClassID == tGrp.sAccClassUID)
            {
                sRowCode = GetRowCode("G_", tGrp.sGrpUID);
            }
            else
            {
                sRowCode = GetRowCode("G_", tGrp.sGrpUID + "_" + tGrp.sAccClassUID);
            }

            // A repeated code leaves the sheet, RowB and bIsRowHidden untouched and just returns
            // the code.
            if (!rowAdded.Contains(sRowCode))
            {
                int nStep = InsertOldRow(Sheet4, ref RowB, sRowCode);
                // Zero means no existing row was placed, so a plain-font row tagged "G1" is
                // created and counts as one row.
                if (nStep <= 0)
                {
                    Sheet4.Rows[RowB].Insert();
                    Sheet4.Rows[RowB].ClearFormats();
                    ((Range)Sheet4.Rows[RowB]).Font.SetBoldSafely(false);
                    Sheet4.Cells[RowB, 1].Value2 = sRowCode;
                    Sheet4.Cells[RowB, 3].Value2 = "G1";
                    Sheet4.Cells[RowB, 5].HorizontalAlignment = Constants.xlLeft;
                    Sheet4.Cells[RowB, 6].HorizontalAlignment = Constants.xlLeft;

                    bIsNew = true;
                    nStep = 1;
                }
                // Columns 5 and 6 are rewritten for both reused and new rows, so existing rows
                // pick up current names.
                Sheet4.Cells[RowB, 5].Value2 = tGrp.sRootID1;
                Sheet4.Cells[RowB, 6].Value2 = tGrp.sGrpName;
                FillInGroupRow(rsPivot, Sheet4, RowB, bIsNew, nUnderline);

                // Runs before the advance, so hiding acts on the row just filled.
                bIsRowHidden = HideGroupRowIfNeeded(ref tGrp, Sheet4, ref RowB);
                // Example: a reused three-row range at RowB 12 leaves RowB at 15.
                RowB += nStep;
                rowAdded.Add(sRowCode, true);
            }
            return sRowCode;
        }

        private string InsertGroupRow(ADORecordSetHelper rsPivot, ref ReportSummary tGrp, Worksheet Sheet4,
                ref int RowB, int nUnderline)
        {
            bool bIsRowHidden = false;
            string InsertGroupRowRet = default;
            // Forwards to the full overload and discards the hidden flag.
            string sRowCode = InsertGroupRow(rsPivot, ref tGrp, Sheet4, ref RowB, nUnderline, ref bIsRowHidden);
            InsertGroupRowRet = sRowCode;

            return InsertGroupRowRet;
        }

        private string InsertGroupRow(ADORecordSetHelper rsPivot, ref ReportSummary tGrp, Worksheet Sheet4, ref int RowB)
        {
            bool bIsRowHidden = false;
            string InsertGroupRowRet = default;
            // Same as the overload above, with underline 0.
            string sRowCode = InsertGroupRow(rsPivot, ref tGrp, Sheet4, ref RowB, 0, ref bIsRowHidden);
            InsertGroupRowRet = sRowCode;

            return InsertGroupRowRet;
        }

        /// <summary>
        /// No rowAdded check is made here, so every call places and refills the class row.
        /// </summary>
        private string InsertAccClassRow(ReportSummary tGrp, Worksheet Sheet4, ref int RowB, string sRowSumAC, int nUnderline = 1)
        {
            string InsertAccClassRowRet = default;

            string sRowCode = GetRowCode("AC_", tGrp.sAccClassUID);
            int nStep;
            bool bIsNew = false;
            Range rgn = null;

            // New class rows are bold, tagged "G7", and get left alignment and font colour index 5
            // in columns 5 and 6.
            if ((nStep = InsertOldRow(Sheet4, ref RowB, sRowCode)) <= 0)
            {
                Sheet4.Rows[RowB].Insert();
                Sheet4.Rows[RowB].ClearFormats();
                ((Range)Sheet4.Rows[RowB]).Font.SetBoldSafely(true);
                Sheet4.Cells[RowB, 1].Value2 = sRowCode;
                Sheet4.Cells[RowB, 3].Value2 = "G7"; //Account class

                bIsNew = true;
                nStep = 1;

                rgn = Sheet4.Range[Sheet4.Cells[RowB, 5], Sheet4.Cells[RowB, 6]];
                rgn.HorizontalAlignment = Constants.xlLeft;
                rgn.Font.SetColorIndexSafely(5);
            }
            // The sum row code and the new-row flag are passed to FillInSumRow for both new and
            // reused rows.
            FillInSumRow(Sheet4, RowB, sRowSumAC, bIsNew, nUnderline);

            Sheet4.Cells[RowB, 6].Value2 = tGrp.sAccClassName;
            RowB += nStep;
            InsertAccClassRowRet = sRowCode;

            return InsertAccClassRowRet;
        }

        private string InsertAccTypeRow(ReportSummary tGrp, Worksheet Sheet4, ref int RowB, string sRowSumAT, int nUnderline = 1)
        {
            string InsertAccTypeRowRet = default;

            // The code is keyed on the type name rather than a UID, so types sharing a name share
            // one row.
            string sRowCode = GetRowCode("AT_", tGrp.sAccTypeName);
            int nStep;
            bool bIsNew = false;
            Range rgn = null;

            if ((nStep = InsertOldRow(Sheet4, ref RowB, sRowCode)) <= 0)
            {
                Sheet4.Rows[RowB].Insert();
                Sheet4.Rows[RowB].ClearFormats();
                ((Range)Sheet4.Rows[RowB]).Font.SetBoldSafely(true);
                Sheet4.Cells[RowB, 1].Value2 = sRowCode;
                Sheet4.Cells[RowB, 3].Value2 = "G8"; //Account type

                bIsNew = true;
                nStep = 1;

                rgn = Sheet4.Range[Sheet4.Cells[RowB, 5], Sheet4.Cells[RowB, 6]];
                rgn.HorizontalAlignment = Constants.xlLeft;
                rgn.Font.SetColorIndexSafely(5);
            }
            FillInSumRow(Sheet4, RowB, sRowSumAT, bIsNew, nUnderline);

            // Example: a description "Assets" gives the label "TOTAL ASSETS".
            Sheet4.Cells[RowB, 6].Value2 = "TOTAL " + tGrp.sAccTypeDesc.ToUpper();
            RowB += nStep;
            InsertAccTypeRowRet = sRowCode;
            return InsertAccTypeRowRet;
        }
    }
}
