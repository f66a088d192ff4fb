/*
 * Builds the closing rows of the unclassified subgroup sheet (worksheet 4) and loads
 * per-trial-balance settings for the report. AddInfoAfterLastRow finds the last account row
 * through the base-column marker "-4", then inserts a blank row, the total group row, another
 * blank row and an NI2 row. Each of these calls advances one shared row index by reference, so the
 * rows stack in that order. setTbValues queries the trial balance type only while mTbType is
 * empty, and caches the type flags and a regional number format in fields.
 */
using Microsoft.VisualBasic;
using UpgradeHelpers.VB6.DB.ADO;
using System;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using UpgradeHelpers.Helpers;
using UpgradeHelpers.VB6;
using Galdalin.CommonLibrary.Office;
using Galdalin.TrialBalance.DAL;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Interfaces;

namespace Galdalin.TrialBalance.LegacyReports
{
	public partial class LegacyUnclassifiedSubgroupReport : LegacyReport
	{

        /// <summary>
        /// Returns the tag "TAG" and moves RowB past the total row. A row reused by InsertOldRow
        /// advances RowB by the count that call returns; a newly built row advances it by 1.
        /// </summary>
        private string InsertTotalGroupRowValue(Worksheet Sheet4, ref int RowB)
		{
            try
            {
                bool bIsMissingAccounts = false;
                int MYRETVAL = InsertOldRow(Sheet4, ref RowB, "TAG");
                string InsertTotalGroupRowValue = "TAG";
                // A zero or negative result means no existing row was reused. A fresh bold row is
                // then inserted at RowB and flagged as missing accounts for FillInTotalAllGroup.
                if (MYRETVAL <= 0)
                {
                    ((dynamic) Sheet4.Rows[RowB, Type.Missing]).Insert(Type.Missing, Type.Missing);
                    ((dynamic) Sheet4.Rows[RowB, Type.Missing]).Clear();
                    ((dynamic) Sheet4.Rows[RowB, Type.Missing]).ClearFormats();
                    ((Range) Sheet4.Rows[RowB, Type.Missing]).Font.SetBoldSafely(true); //Bold
                    Sheet4.Cells[RowB, 1].Value2 = (object) "TAG";
                    Sheet4.Cells[RowB, 3].Value2 = (object) "G11";
                    Sheet4.Cells[RowB, 5].HorizontalAlignment = (object) Microsoft.Office.Interop.Excel.Constants.xlLeft;
                    Sheet4.Cells[RowB, 6].HorizontalAlignment = (object) Microsoft.Office.Interop.Excel.Constants.xlLeft;
                    ((Range) Sheet4.Cells[RowB, 5]).Interior.SetColorIndexSafely(37);
                    ((Range) Sheet4.Cells[RowB, 6]).Interior.SetColorIndexSafely(37);
                    bIsMissingAccounts = true;
                    // Without this, a newly built row would leave RowB unmoved or moved backwards.
                    MYRETVAL = 1;
                }
                FillInTotalAllGroup(Sheet4, RowB, bIsMissingAccounts, 0);
                // Written after FillInTotalAllGroup, so column 6 ends up holding CONST_TAG_DESC.
                Sheet4.Cells[RowB, 6].Value2 = (object) CONST_TAG_DESC;
                string ConfigurationSectionKey = "bIncludeSumAG";
                // The property defaults to false, so the row stays hidden unless the workbook
                // turns bIncludeSumAG on.
                bool isVisible = LegacyReportsStaticFunctions.GetCDPropertyWithDefault(Sheet4.Application.ActiveWorkbook, ConfigurationSectionKey, false);
                ((dynamic) Sheet4.Rows[RowB, Type.Missing]).Hidden = (object) !isVisible;
                // For example, a new row inserted at 120 leaves RowB at 121.
                RowB = RowB + MYRETVAL;
                return InsertTotalGroupRowValue;
            }
            catch (System.Exception ex)
            {
                throw;
            }
		}

        private void AddInfoAfterLastRow()
        {
            try
            {
                ((dynamic) LegacyReportsGlobalVariables.oxlAPP.Columns[1, Type.Missing]).Select();
                int iLastAccountRow = LegacyReportsStaticFunctions.FindRowInBaseCol("-4");
                string sMyString = string.Empty;
                Worksheet Sheet4 = LegacyReportsGlobalVariables.oxlAPP.Sheets[4];

                // A non-positive result means the marker row was not found, so nothing is added.
                if (iLastAccountRow > 0)
                {
                    // The new rows start directly below the marker row.
                    iLastAccountRow = iLastAccountRow + 1;
                    InsertBlankRow("TAG_U", Sheet4, ref iLastAccountRow, true);
                    sMyString = InsertTotalGroupRowValue(Sheet4, ref iLastAccountRow);
                    // The blank row following the total row is keyed by the tag that
                    // InsertTotalGroupRowValue returned.
                    InsertBlankRow(sMyString, Sheet4, ref iLastAccountRow, true);
                    InsertNI2Row(Sheet4, ref iLastAccountRow);
                }
            }
            catch (System.Exception ex)
            {
                throw;
            }
        }

        private object setTbValues()
		{
            try
            {
                ADORecordSetHelper oRS = null;
                object setTbValues = null;
                // An empty mTbType means the type has not been loaded yet. Once it is set, later
                // calls skip the query and keep the cached flags.
                if (mTbType == string.Empty)
                {
                    oRS = LegacyReportsGlobalVariables.gConnectionObject.GetTbType(LegacyReportsGlobalVariables.gTrialBalanceIntID);
                    mTbType = Convert.ToString(oRS["type"]);
                    // Val parses leading numeric text. Any value other than 1 or 2, including
                    // non-numeric text that gives 0, falls through to the regular case, which
                    // hides the begin column.
                    if (Conversion.Val(mTbType) == 1)
                    { //Consolidated TB						
                        mBeginColHidden = false;
                        mIsConsolidateTB = true;
                        mIsWriteUpTB = false;
                    }
                    else if (Conversion.Val(mTbType) == 2)
                    { //Write Up TB						
                        mBeginColHidden = false;
                        mIsConsolidateTB = false;
                        mIsWriteUpTB = true;
                    }
                    else
                    { //Regular TB 
                        mBeginColHidden = true;
                        mIsConsolidateTB = false;
                        mIsWriteUpTB = false;
                    }

                    // Both formats show negatives in red with two decimals. The French-Canada
                    // format adds a zero section and a text section.
                    if (Localizer.IsFrenchCanada)
                        mCON_RegionalNumberFormat = "_(* #,##0.00_);[Red]_(* (#,##0.00);_(0.00_);@";
                    else
                        mCON_RegionalNumberFormat = "#,##0.00_);[Red](#,##0.00)";
                }
                return setTbValues;
            }
            catch (System.Exception ex)
            {
                throw;
            }
		}
        /// <summary>
        /// Passes the progress bar factory to the base class. It also sets the short date format,
        /// clears the refresh flag, records the application path and creates a new search
        /// controller.
        /// </summary>
        public LegacyUnclassifiedSubgroupReport( Func<IProgressBar> progressBarFactory )
            : base( progressBarFactory )
        {
            try
            {
                m_sDateFormat = Localizer.DateFormatShort;

                bRefresh = false;
                mApppath = GlobalPaths.AppPath;
                g_GlobalTBSearch = new TBSearchController();
            }

            catch (System.Exception ex)
            {
                throw;
            }
        }


    }
}
