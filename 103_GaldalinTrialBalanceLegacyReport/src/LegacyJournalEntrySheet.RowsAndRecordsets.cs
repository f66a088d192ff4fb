/*
 * Reads and edits the journal-entry worksheet through the shared Excel application in
 * LegacyReportsGlobalVariables.oxlAPP, and loads journal-entry detail rows from the database
 * through gConnectionObject for the trial balance in gTrialBalanceIntID. Row deletion and
 * insertion go with a matching DecreaseTail or IncrementTail on _jeRow, so that tracker moves in
 * step with the sheet. ResetContent formats whatever is currently selected, so InsertRow selects
 * the new row before calling it. The three query builders return detail rows joined to their
 * header and mapping, either for a whole entry type or for one entry GUID.
 */
using System;
using System.Data;
using System.Linq;
using UpgradeHelpers.VB6.DB.ADO;
using Galdalin.Common.VB6.Database;
using Galdalin.Common.BL.Threading;
using Microsoft.Office.Interop.Excel;
using Excel = Microsoft.Office.Interop.Excel;
using Galdalin.CommonLibrary.Office;
using Galdalin.TrialBalance.Data;
using Galdalin.TrialBalance.DAL.TrialBalance.Account;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.PostsharpAspects;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary.Office;
using Galdalin.CommonLibrary.Drawing;
using Galdalin.CommonLibrary.Searching;
using IDataReader = System.Data.IDataReader;

namespace Galdalin.TrialBalance.LegacyReports
{
    public partial class LegacyJournalEntrySheet : ILegacyJournalEntrySheet
    {
        /// <summary>
        /// Deletes the row if it is partially empty with the add row. Do not delete the row if the jeAccount column is empty
        /// </summary>
        /// <param name="myRow"></param>
        /// <param name="myCol"></param>
        /// <returns></returns>
        private static int DeleteRowBefore(int myRow, int myCol, string sUntilValue)
        {
            // iRowStart keeps the first row because myRow is reused as the moving cursor, and
            // every path that finds nothing or fails returns this start row.
            var iRowStart = myRow;
            int iReturn = 0;

            try
            {
                iReturn = iRowStart;
                // The loop only advances past empty cells, so the 1000-row bound counts empty rows
                // passed, not rows deleted; after a Delete the rows below shift up into myRow,
                // which is why the cursor stays put.
                for (myRow = iRowStart; (myRow < iRowStart + 1000);)
                {
                    object value = LegacyReportsGlobalVariables.oxlAPP.Cells[myRow, myCol].Value2;
                    var sValue = value == null ? string.Empty : value.ToString();

                    // Returns the row holding the stop value. For example, starting at row 20 with
                    // "abc" in row 20, an empty cell below it and then the stop value: row 20 is
                    // deleted, the empty cell moves up to row 20 and the cursor steps to 21, and
                    // the stop value is found at row 21.
                    if (sValue == sUntilValue)
                    {
                        return myRow;
                    }
                    else
                    {
                        if (int.TryParse(sValue, out int iVal))
                        {
                            // A negative whole number in the column ends the scan at the start
                            // row; rows already deleted before it stay deleted.
                            if (iVal < 0)
                            {
                                return iRowStart;
                            }
                        }

                        // Any other non-empty cell causes its whole row to be removed.
                        if (!string.IsNullOrEmpty(sValue))
                        {
                            ((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Rows[myRow]).Delete();
                            // The tail on _jeRow is decreased for each removed row so it keeps
                            // matching the sheet.
                            _jeRow.DecreaseTail();
                        }
                        else
                        {
                            // Empty cells are kept and stepped over.
                            myRow++;
                        }
                    }
                }

                // Running through 1000 empty rows without a match falls back to the start row.
                if ((myRow >= iRowStart + 1000))
                {
                    iReturn = iRowStart;
                }
            }
            catch (Exception ex)
            {
                // Excel interop errors are logged and swallowed, and the caller gets the start row
                // as if nothing had matched.
                GaldalinTrace.WriteException(ex);
                iReturn = iRowStart;
            }

            return iReturn;
        }


        /// <summary>
        /// Clear contents
        /// </summary>
        private static void ResetContent()
        {
            // set all lines from row to tail to nothing
            ((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Selection).Interior.SetColorIndexSafely(Constants.xlNone);
            ((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Selection).Borders[XlBordersIndex.xlDiagonalDown].LineStyle = -4142;
            ((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Selection).Borders[XlBordersIndex.xlDiagonalUp].LineStyle = -4142;
            ((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Selection).Borders[XlBordersIndex.xlEdgeLeft].LineStyle = -4142;
            ((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Selection).Borders[XlBordersIndex.xlEdgeTop].LineStyle = -4142;
            ((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Selection).Borders[XlBordersIndex.xlEdgeBottom].LineStyle = -4142;
            ((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Selection).Borders[XlBordersIndex.xlEdgeRight].LineStyle = -4142;
            ((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Selection).Borders[XlBordersIndex.xlInsideVertical].LineStyle = -4142;
            ((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Selection).Borders[XlBordersIndex.xlInsideHorizontal].LineStyle = -4142;
            ((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Selection).Font.SetColorIndexSafely(1);
            ((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Selection).Font.SetBoldSafely(false);
        }

        /// <summary>
        /// Create Empty row
        /// </summary>
        /// <param name="myRow"></param>
        /// <param name="rs"></param>
        /// <returns></returns>
        internal static int InsertRow(int myRow, ADORecordSetHelper rs)
        {
            // Inserts a new row at myRow, pushing the existing row and everything below it down,
            // and fills it from the current record of rs.
            int iReturn;
            ((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[myRow, 1]).Select();
            ((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Selection).EntireRow.Insert(); // Insert at this point
            ((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Selection).EntireRow.Select();
            // ResetContent acts on the current selection, which the previous line set to the whole
            // inserted row. It clears fill and borders and sets plain, non-bold font before
            // SetupRow writes the values.
            ResetContent();
            // The tail on _jeRow grows by one to account for the inserted row, mirroring
            // DecreaseTail in DeleteRowBefore.
            _jeRow.IncrementTail();
            SetupRow(rs, myRow);
            int lCursorRow;
            // The returned row is whatever My_Next_Row reports when starting from the inserted row
            // in column 1.
            lCursorRow = My_Next_Row(myRow, 1);

            iReturn = lCursorRow;
            return iReturn;
        }

        internal static ADORecordSetHelper GetRsByJETYPE(int jeType, ref string jeId)
        {
            // Stays null when a GUID is given but fails validation, so callers of this overload
            // must handle a null result.
            ADORecordSetHelper adoRecordSetHelper = null;
            // An empty jeId selects every detail row of the entry type in the current trial
            // balance.
            if (jeId == string.Empty)
            {
                // Account is joined to the detail rows through a nested join, so only details with
                // an Account row in the same trial balance appear. The LEFT OUTER JOIN to
                // BalanceTypePeriodMapping keeps entries with no mapping, leaving the m columns
                // null. Conversion.Str puts a leading space before non-negative numbers, so 5
                // becomes " 5", which SQL accepts.
                var sql = "SELECT  " +
                          "a.AccountCharNo AS Account, jd.JournalEntryDetailIntID AS UID, " +
                          "jd.JournalEntryGuid AS jeId, " +
                          "jd.JournalEntryDetailIntID, jd.AccountIntID AS AccountID, jd.Debit, jd.Credit, jd.iM3Type, " +
                          "jh.JournalEntryGuid AS Expr2, jh.PeriodTypeIntID, jh.PeriodIntNo, " +
                          "jh.JournalEntryTypeIntID, jh.JournalEntryNo AS JE_Num, jh.Description, jh.WorkpaperReference AS WP_Ref, " +
                          "jh.RecurringOnRollforwardFlg, jh.ReversingOnRollforwardFlg, jh.EmptyRecurringOnRollForwardFlg, " +
                          "jh.Note, jh.LastUpdatedDtTm AS Expr3, jh.JournalEntryTypeIntID AS Type, " +
                          "m.BalanceTypePeriodMappingIntID, m.ReferencedMappingIntID, m.BalanceTypeIntID, m.PriorPeriodNo, " +
                          "m.Description AS Name, m.Abbreviation, m.Formula," +
                          "a.TrialBalanceIntID " +
                          "FROM  Account AS a " +
                          "INNER JOIN JournalEntryHeader AS jh " +
                          "LEFT OUTER JOIN BalanceTypePeriodMapping AS m ON  " +
                          "(jh.JournalEntryTypeIntID = m.BalanceTypePeriodMappingIntID AND  " +
                          "jh.TrialBalanceIntID = m.TrialBalanceIntID) " +
                          "INNER JOIN JournalEntryDetail AS jd ON  " +
                          "(jh.JournalEntryGuid = jd.JournalEntryGuid AND  " +
                          "jh.TrialBalanceIntID = jd.TrialBalanceIntID) ON  " +
                          "(a.AccountIntID = jd.AccountIntID AND  " +
                          "a.TrialBalanceIntID = jd.TrialBalanceIntID) " +
                          "WHERE  jh.JournalEntryTypeIntID = " + Microsoft.VisualBasic.Conversion.Str(jeType) + " AND  a.TrialBalanceIntID = " +
                          LegacyReportsGlobalVariables.gTrialBalanceIntID + " " +
                          "ORDER BY jh.JournalEntryNo, jd.JournalEntryDetailIntID, jd.JournalEntryGuid, jd.AccountIntID";
                // Rows come ordered by entry number, then detail ID, GUID and account ID.
                adoRecordSetHelper = LegacyReportsGlobalVariables.gConnectionObject.GetConnDataSetCI(sql);
            }
            else
            {
                // Same query as the empty-ID branch, with one extra filter: it narrows to one
                // entry, comparing the GUID after RemoveBracketsFromGuid strips its braces.
                var sql = "SELECT  " +
                          "a.AccountCharNo AS Account, jd.JournalEntryDetailIntID AS UID, " +
                          "jd.JournalEntryGuid AS jeId, " +
                          "jd.JournalEntryDetailIntID, jd.AccountIntID AS AccountID, jd.Debit, jd.Credit, jd.iM3Type, " +
                          "jh.JournalEntryGuid AS Expr2, jh.PeriodTypeIntID, jh.PeriodIntNo, " +
                          "jh.JournalEntryTypeIntID, jh.JournalEntryNo AS JE_Num, jh.Description, jh.WorkpaperReference AS WP_Ref, " +
                          "jh.RecurringOnRollforwardFlg, jh.ReversingOnRollforwardFlg, jh.EmptyRecurringOnRollForwardFlg, " +
                          "jh.Note, jh.LastUpdatedDtTm AS Expr3, jh.JournalEntryTypeIntID AS Type, " +
                          "m.BalanceTypePeriodMappingIntID, m.ReferencedMappingIntID, m.BalanceTypeIntID, m.PriorPeriodNo, " +
                          "m.Description AS Name, m.Abbreviation, m.Formula," +
                          "a.TrialBalanceIntID " +
                          "FROM  Account AS a " +
                          "INNER JOIN JournalEntryHeader AS jh " +
                          "LEFT OUTER JOIN BalanceTypePeriodMapping AS m ON  " +
                          "(jh.JournalEntryTypeIntID = m.BalanceTypePeriodMappingIntID AND  " +
                          "jh.TrialBalanceIntID = m.TrialBalanceIntID) " +
                          "INNER JOIN JournalEntryDetail AS jd ON  " +
                          "(jh.JournalEntryGuid = jd.JournalEntryGuid AND  " +
                          "jh.TrialBalanceIntID = jd.TrialBalanceIntID) ON  " +
                          "(a.AccountIntID = jd.AccountIntID AND  " +
                          "a.TrialBalanceIntID = jd.TrialBalanceIntID) " +
                          "WHERE  jh.JournalEntryTypeIntID = " + Microsoft.VisualBasic.Conversion.Str(jeType) + " AND  a.TrialBalanceIntID = " +
                          LegacyReportsGlobalVariables.gTrialBalanceIntID + " AND  jd.JournalEntryGuid = '" +
                          GlobalFunctions.RemoveBracketsFromGuid(jeId) + "' ORDER BY jh.JournalEntryNo, jd.JournalEntryDetailIntID, jd.JournalEntryGuid, jd.AccountIntID";

                // A braced copy of the ID is built only for validation; the query text above uses
                // the unbraced form.
                string modifiedGuid = jeId;
                if (!modifiedGuid.StartsWith("{"))
                {
                    // Adds missing braces on either side, so "abc" becomes "{abc}", "{abc" becomes
                    // "{abc}", and "{abc}" is left unchanged.
                    modifiedGuid = "{" + modifiedGuid;
                }
                if (!modifiedGuid.EndsWith("}"))
                {
                    modifiedGuid += "}";
                }

                // The query runs only when the braced, upper-cased ID passes IsValidGuid;
                // otherwise the method returns null without touching the database.
                if (GlobalFunctions.IsValidGuid(modifiedGuid.ToUpper()))
                {
                    adoRecordSetHelper = LegacyReportsGlobalVariables.gConnectionObject.GetConnDataSetCI(sql);
                }
            }

            return adoRecordSetHelper;
        }

        internal static ADORecordSetHelper GetRsByJETYPE(int jeType)
        {
            // An empty ID sends the call down the branch that returns all entries of the type.
            var jeId = string.Empty;
            return GetRsByJETYPE(jeType, ref jeId);
        }

        internal static ADORecordSetHelper GetRsBy999(string jeId = "")
        {
            ADORecordSetHelper adoRecordSetHelper = new ADORecordSetHelper(string.Empty);
            // Unlike the other two queries, this one does not join Account, so it has no Account
            // or Account TrialBalanceIntID column and it filters on the header's trial balance
            // instead. Single quotes in the ID are doubled, and a null result from
            // RemoveBracketsFromGuid becomes an empty string.
            var sql = "SELECT     " +
                      "jd.JournalEntryDetailIntID AS UID, " +
                      "jd.JournalEntryGuid AS jeId, " +
                      "jd.JournalEntryDetailIntID, jd.AccountIntID AS AccountID, jd.Debit, jd.Credit, jd.iM3Type, " +
                      "jh.JournalEntryGuid, jh.PeriodTypeIntID, jh.PeriodIntNo, " +
                      "jh.JournalEntryTypeIntID, jh.JournalEntryNo AS JE_Num, jh.Description, jh.WorkpaperReference AS WP_Ref, " +
                      "jh.RecurringOnRollforwardFlg, jh.ReversingOnRollforwardFlg, jh.EmptyRecurringOnRollForwardFlg, " +
                      "jh.Note, jh.JournalEntryTypeIntID AS Type, " +
                      "m.BalanceTypePeriodMappingIntID, m.ReferencedMappingIntID, m.BalanceTypeIntID, m.PriorPeriodNo , " +
                      "m.Description AS Name, m.Abbreviation, m.Formula " +
                      "FROM     JournalEntryHeader AS jh LEFT OUTER JOIN BalanceTypePeriodMapping AS m ON     " +
                      "jh.JournalEntryTypeIntID = m.BalanceTypePeriodMappingIntID AND     " +
                      "jh.TrialBalanceIntID = m.TrialBalanceIntID " +
                      "INNER JOIN JournalEntryDetail AS jd ON     " +
                      "jh.JournalEntryGuid = jd.JournalEntryGuid AND     " +
                      "jh.TrialBalanceIntID = jd.TrialBalanceIntID " +
                      "WHERE     " +
                      "jd.JournalEntryGuid = '" + (GlobalFunctions.RemoveBracketsFromGuid(jeId) ?? string.Empty).Replace("'", "''") + "'" +
                      "AND     " +
                      "jh.TrialBalanceIntID = " + LegacyReportsGlobalVariables.gTrialBalanceIntID +
                      " ORDER BY jh.JournalEntryGuid, jd.AccountIntID, jd.Debit, jd.Credit ";
            // Rows come ordered by entry GUID, then account ID, debit and credit.
            adoRecordSetHelper = LegacyReportsGlobalVariables.gConnectionObject.GetConnDataSetCI(sql);
            ADORecordSetHelper result = adoRecordSetHelper;
            return result;
        }

        internal static ADORecordSetHelper GetRsBy(string jeId = "")
        {
            // For one entry, this uses an INNER JOIN to BalanceTypePeriodMapping, unlike
            // GetRsByJETYPE, so entries whose type has no mapping row return no rows here. Single
            // quotes in the ID are doubled, as in GetRsBy999.
            var sql = "SELECT  " +
                      "a.AccountCharNo AS Account, jd.JournalEntryDetailIntID AS UID, " +
                      "jd.JournalEntryGuid AS jeId, " +
                      "jd.JournalEntryDetailIntID, jd.AccountIntID AS AccountID, jd.Debit, jd.Credit, jd.iM3Type, " +
                      "jh.JournalEntryGuid AS Expr2, jh.PeriodTypeIntID, jh.PeriodIntNo, " +
                      "jh.JournalEntryTypeIntID, jh.JournalEntryNo AS JE_Num, jh.Description, jh.WorkpaperReference AS WP_Ref, " +
                      "jh.RecurringOnRollforwardFlg, jh.ReversingOnRollforwardFlg, jh.EmptyRecurringOnRollForwardFlg, " +
                      "jh.Note, jh.LastUpdatedDtTm AS Expr3, jh.JournalEntryTypeIntID AS Type, " +
                      "m.BalanceTypePeriodMappingIntID, m.ReferencedMappingIntID, m.BalanceTypeIntID, m.PriorPeriodNo, " +
                      "m.Description AS Name, m.Abbreviation, m.Formula," +
                      "a.TrialBalanceIntID " +
                      "FROM  Account AS a " +
                      "INNER JOIN JournalEntryHeader AS jh " +
                      "INNER JOIN BalanceTypePeriodMapping AS m ON  " +
                      "(jh.JournalEntryTypeIntID = m.BalanceTypePeriodMappingIntID AND  " +
                      "jh.TrialBalanceIntID = m.TrialBalanceIntID) " +
                      "INNER JOIN JournalEntryDetail AS jd ON  " +
                      "(jh.JournalEntryGuid = jd.JournalEntryGuid AND  " +
                      "jh.TrialBalanceIntID = jd.TrialBalanceIntID) ON  " +
                      "(a.AccountIntID = jd.AccountIntID AND  " +
                      "a.TrialBalanceIntID = jd.TrialBalanceIntID) " +
                      "WHERE  " +
                      "jd.JournalEntryGuid = '" + (GlobalFunctions.RemoveBracketsFromGuid(jeId) ?? string.Empty).Replace("'", "''") + "' " +
                      "AND  " +
                      "a.TrialBalanceIntID = " + LegacyReportsGlobalVariables.gTrialBalanceIntID +
                      " ORDER BY Account, jh.JournalEntryNo, jeId, jd.AccountIntID, jd.Debit, jd.Credit ";
            // Rows are sorted by account number first, then entry number, GUID, account ID, debit
            // and credit.
            return LegacyReportsGlobalVariables.gConnectionObject.GetConnDataSetCI(sql);
        }
 
        /// <summary>
        /// Hide Rows and columns
        /// </summary>
        private static void HideRow6To10()
        {
            // hide rows
            for (int i = 6; i <= 10; i++)
            {
                ((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Rows[i]).Select();
                ((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Selection).EntireRow.Hidden = true;
            }
        }
    }
}
