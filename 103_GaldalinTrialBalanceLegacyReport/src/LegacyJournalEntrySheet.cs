/*
 * Loads journal entry headers from the database for one entry type and the current trial balance,
 * and finds where journal entry rows begin in the Excel sheet held by oxlAPP. The three interface
 * methods pass straight to class members and rethrow any exception unchanged. Layout values such
 * as _baseRow are static fields, so they are shared by every instance of the sheet. SearchFirst9
 * only reads cells and does not change the sheet.
 */
using Microsoft.VisualBasic;
using Microsoft.CSharp;
using Galdalin.TrialBalance.Infrastructure;
using PostSharp;

namespace Galdalin.TrialBalance.LegacyReports
{

    public partial class LegacyJournalEntrySheet
        : ILegacyJournalEntrySheet
    {
        /// <summary>
        /// Sets the upper bound of the scan in SearchFirst9, which checks rows 1 to 2999.
        /// </summary>
        private const int MaxRows = 3000;
        private const int AccountColumn = 2;
        private const int CreditColumn = 5;
        private const int con_DEBITROW = 6;
        //Constants used to determine PJE or RJE rows
        private const string JE_ROW = "-9";
        private const int con_TERMINAL = -4;
        //only applies to JE Reports
        private const string SUBTOTAL_ROW = "-3";

        private const string con_Type = "Type";
        private const string UidColumn = "UID";
        private const string con_Name = "Name";

        private const int con_MAX_XL_Cols = 255;
        private const string con_JE_Num_str = "JE_Num";
        private const bool con_bNewJEReport = true;
        private const bool con_bRefreshJEReport = false;
        //=== globals =========
        private static LegacyJournalEntryRow _jeRow;
        /// <summary>
        /// Static, so one value serves every instance; in this code it is set only through
        /// SetBaseRow.
        /// </summary>
        private static int _baseRow;
        private static int _baseRow1;
        private static int _lastColumn;
        private static int _debitColumn;
        private static int _creditColumn;
        private static int _wpReferenceColumn;
        private static int _glbJeid;

        void ILegacyJournalEntrySheet.ColorMyTitle(string startRange, string endRage)
        {
            try
            {
                // The catch uses a bare throw, which keeps the original stack trace for callers.
                ColorMyTitle(startRange, endRage);
            }
            catch (System.Exception excep)
            {
                throw;
            }
        }


        void ILegacyJournalEntrySheet.SetBaseRow(int baseRow)
        {
            try
            {
                SetBaseRow(baseRow);
            }
            catch (System.Exception excep)
            {
                throw;
            }
        }
        void ILegacyJournalEntrySheet.HideSheet()
        {
            try
            {
                HideSheet();
            }
            catch (System.Exception excep)
            {
                throw;
            }
        }

        /// <summary>
        /// Writes to the shared static field, so the new base row applies to all instances at once.
        /// </summary>
        public static void SetBaseRow(int baseRow)
        {
            try
            {
                _baseRow = baseRow;

            }
            catch (System.Exception excep)
            {
                throw;
            }
        }
        /// <summary>
        /// Returns the headers for one entry type within gTrialBalanceIntID. They are sorted by
        /// JournalEntryNo and then by JournalEntryGuid, so entries with the same number always
        /// appear in the same order.
        /// </summary>
        private static UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper GetSummary(int journalEntryTypeIntId)
        {
            UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper rsncreturn = default(UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper);

            try
            {
                // The aliases UID, JE_Num and Type have the same text as the UidColumn,
                // con_JE_Num_str and con_Type constants.
                string sql = "SELECT  JournalEntryGuid AS UID, JournalEntryNo AS JE_Num, JournalEntryTypeIntID AS Type, " + "PeriodTypeIntID, PeriodIntNo, TranDate, Description, WorkpaperReference AS WP_Ref, " + "RecurringOnRollforwardFlg, ReversingOnRollforwardFlg, EmptyRecurringOnRollForwardFlg, " + "Note, TrialBalanceIntID FROM JournalEntryHeader "
                    + "WHERE JournalEntryTypeIntID = " + Conversion.Str(journalEntryTypeIntId) + " AND " + "TrialBalanceIntID = " +
                    LegacyReportsGlobalVariables.gTrialBalanceIntID.ToString()
                 + " ORDER BY JournalEntryNo, JournalEntryGuid";
                rsncreturn = LegacyReportsGlobalVariables.gConnectionObject.GetConnDataSetCI(sql);
                return rsncreturn;
            }
            catch (System.Exception excep)
            {
                throw;
            }
        }


        /// <summary>
        /// Returns the sheet row where journal entry rows start in column 1, or 0 if no such row is
        /// found.
        /// </summary>
        internal static int SearchFirst9()
        {
            try
            {
                Microsoft.Office.Interop.Excel.Range tmp = (Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[13, 1];
                string firstValue = tmp.Value == null ? string.Empty : tmp.Value.ToString();
                // Row 13 is checked first, and a GUID or "-9" there returns 13 without scanning.
                // The loop below only looks for "-9" and never for GUIDs.
                if (GlobalFunctions.IsValidGuid(firstValue) || firstValue == JE_ROW)
                {
                    return 13;
                }
                else
                {
                    //Navigate each row checking the first field to find '-9' 
                    for (int i = 1; i < MaxRows; i++)
                    {
                        // Empty cells are skipped. A "-4" found before any "-9" ends the search
                        // with 0, so "-4" in row 40 and "-9" in row 50 gives 0.
                        Microsoft.Office.Interop.Excel.Range tmp0 = (Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[i, 1];
                        if (tmp0.Value != null)
                        {
                            if (tmp0.Value.ToString() == "-4")
                            {
                                return 0;
                            }
                            if (tmp0.Value.ToString() == JE_ROW)
                            {
                                return i;
                            }
                        }
                    } // i
                    // Reached when no cell up to row 2999 holds "-4" or "-9".
                    return 0;
                }
            }
            catch (System.Exception excep)
            {
                throw;
            }
        }

    } // LegacyJournalEntrySheet
}
