/*
 * Adds special rows to a worksheet and sets up the report's initial state. InsertBlankRow and
 * InsertNI2Row follow the same pattern: each first asks InsertOldRow to reuse rows for a code. If
 * none are reused, it inserts one new row, writes the code in column 1 and a marker in column 3,
 * and applies fixed formatting. Each then moves the by-reference RowB past the rows it added.
 * setTbValues reads the trial balance type once and derives the begin-column and
 * consolidation/write-up flags from it. The constructor resets every field and sets the date
 * format, application path and search controller.
 */
using Microsoft.Office.Interop.Excel;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Office;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.DAL;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Identifiers;
using Galdalin.TrialBalance.Infrastructure.Interfaces;
using Scripting;
using System;
using UpgradeHelpers.VB6.DB.ADO;
using VB = Microsoft.VisualBasic;

namespace Galdalin.TrialBalance.LegacyReports
{
    public partial class LegacyUnclassifiedSummaryReport : LegacyReport
    {
        // Sheet4
        private object InsertBlankRow(string sRowCodePrefix, Worksheet Sheet4, ref int RowB, bool bAppendCode = true, int nUnderline = 0, bool bHideRow = false)
        {
            // Stays false when rows were reused, so the fill routine can tell a freshly built row
            // from a restored one.
            bool bNormalAcct = false;
            string szCode = string.Empty;
            // With bAppendCode true, prefix "X" becomes code "X_B"; otherwise the prefix itself is
            // the row code.
            if (bAppendCode)
                szCode = sRowCodePrefix + "_B";
            else
                szCode = sRowCodePrefix;
            // A positive result is the number of existing rows InsertOldRow placed at RowB for
            // this code.
            int iNumberOfRowsInserted = InsertOldRow(Sheet4, ref RowB, szCode);
            // A count of zero or less means nothing was reused, so exactly one new row is built
            // here.
            if (iNumberOfRowsInserted <= 0)
            {
                Sheet4.Rows[RowB].Insert();
                // Removes formatting the inserted row would otherwise take from the adjacent row.
                Sheet4.Rows[RowB].ClearFormats();
                Sheet4.Cells[RowB, 1].Value2 = szCode;
                Sheet4.Cells[RowB, 3].Value2 = "G6";
                ((Range)Sheet4.Cells[RowB, 5]).Interior.SetColorIndexSafely(Constants.xlNone);
                ((Range)Sheet4.Cells[RowB, 6]).Interior.SetColorIndexSafely(Constants.xlNone);
                bNormalAcct = true;
                iNumberOfRowsInserted = 1;
            }

            FillInRowFormat(Sheet4, RowB, bNormalAcct, nUnderline);
            Sheet4.Rows[RowB].Hidden = bHideRow;

            // RowB ends on the first row after the added ones, e.g. RowB 10 with 3 reused rows
            // becomes 13.
            RowB = RowB + iNumberOfRowsInserted;
            // The result is always null; callers get the outcome only through RowB.
            return null;
        }

        private string InsertNI2Row(Worksheet Sheet4, ref int RowB)
        {
            // Remains empty if any step throws, so an empty string signals failure to the caller.
            string functionReturnValue = String.Empty;
            try
            {
                string szOutputCodeAssigned = string.Empty;
                bool bNormalAcct = false;

                string szCode = "NI2";
                int iNumberOfRowsInserted = InsertOldRow(Sheet4, ref RowB, szCode);
                if (iNumberOfRowsInserted <= 0)
                {
                    Sheet4.Rows[RowB].Insert();
                    Sheet4.Rows[RowB].ClearFormats();
                    ((Range)Sheet4.Rows[RowB]).Font.SetBoldSafely(true);
                    Sheet4.Cells[RowB, 1].Value2 = szCode;
                    Sheet4.Cells[RowB, 3].Value2 = "G10";
                    Sheet4.Cells[RowB, 5].HorizontalAlignment = Constants.xlLeft;
                    Sheet4.Cells[RowB, 6].HorizontalAlignment = Constants.xlLeft;
                    ((Range)Sheet4.Cells[RowB, 5]).Interior.SetColorIndexSafely(37);
                    ((Range)Sheet4.Cells[RowB, 6]).Interior.SetColorIndexSafely(37);
                    bNormalAcct = true;
                    iNumberOfRowsInserted = 1;
                }
                // Runs for both reused and new rows; the label below is written afterwards, so it
                // is set in either case.
                FillInNIRow(Sheet4, RowB, bNormalAcct, 0);
                
                Sheet4.Cells[RowB, 6].Value2 = "Net (Income) Loss";

                bool isNetIncome = false;
                string cd1 = "bIncludeNetIncome";
                // When the workbook lacks this property, the default false applies and the row is
                // hidden.
                isNetIncome = LegacyReportsStaticFunctions.GetCDPropertyWithDefault(Sheet4.Application.ActiveWorkbook, cd1, false);
                
                Sheet4.Rows[RowB].Hidden = !isNetIncome;

                // If an exception is thrown before this point, RowB is not advanced here, though
                // InsertOldRow may already have moved it.
                RowB = RowB + iNumberOfRowsInserted;

                szOutputCodeAssigned = szCode;
                functionReturnValue = szOutputCodeAssigned;
            }
            catch (Exception ex)
            {
                // The exception is logged and shown, not rethrown.
                GaldalinTrace.WriteException(ex);
                AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
            }
            return functionReturnValue;
        }

        private object setTbValues()
        {
            // An empty mTbType means the type has not been loaded yet; once it is set, later calls
            // skip the query entirely.
            if ((mTbType == string.Empty))
            {
                ADORecordSetHelper rsInfo = null;

                rsInfo = LegacyReportsGlobalVariables.gConnectionObject.GetTbType(LegacyReportsGlobalVariables.gTrialBalanceIntID);
                mTbType = System.Convert.ToString(rsInfo["type"]);

                // Val reads leading numeric text, so a non-numeric type yields 0 and falls to the
                // final branch, hiding the begin column.
                if (VB.Conversion.Val(mTbType) == 1)
                {
                    mBeginColHidden = false;
                    mIsConsolidateTB = true;
                    mIsWriteUpTB = false;
                }
                else if (VB.Conversion.Val(mTbType) == 2)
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

        public LegacyUnclassifiedSummaryReport(Func<IProgressBar> progressBarFactory) : base(progressBarFactory)
        {
            GroupingID = 0;
            iWPType = 0;
            iColumnViewID = 0;
            mApppath = string.Empty;
            Sheet1Left = 0;
            Sheet1Right = 0;
            Sheet1Top = 0;
            Sheet1Bottom = 0;
            iNumberOfColumns = 0;
            bShowJEDetail = false;
            bHideEmptyAccounts = false;
            bPropertyOrCreate = false;
            bRefresh = false;
            bIncludeAll = false;
            bHideEmptyGroup = false;
            bZeroAccounts = false;
            bPrintBlackWhite = false;
            bShowWPRef = false;
            g_szCPBDateByBinderGuid = string.Empty;
            g_szCPEDateByBinderGuid = string.Empty;
            g_oColumnsRS = null;
            g_oGroupingRS = null;
            g_oWPRefRS = null;
            g_oColumnLinksRS = null;
            g_oColumnLinks_ViewRS = null;
            g_GlobalTBSearch = null;
            mTbType = string.Empty;
            mBeginColHidden = false;
            mIsConsolidateTB = false;
            mIsWriteUpTB = false;
            g_lPivotWidth = 0;
            g_lPivotHeight = 0;
            g_lSheet1CurrentRow = 0;
            g_Sheet4CurrentRow = 0;
            g_oMatrixSheet1Dictionary = null;
            g_oMatrixSheet4Dictionary = null;

            m_sDateFormat = string.Empty;

            g_sFirstLevelIndexList = string.Empty;

            // Replaces the empty default just assigned with the localized short date format.
            m_sDateFormat = Localizer.DateFormatShort;

            bRefresh = false;
            mApppath = GlobalPaths.AppPath;

            g_GlobalTBSearch = new TBSearchController();
        }
    }
}
