/*
 * Fills column A of the first worksheet with a formula that pulls one report column's values,
 * minus its prior-year counterpart where one exists. CopyCPDataIntoCol1 looks the column key up in
 * the Columns table and asks AoDB for the prior-year column UID. It uses FindColumnInSheet1 to
 * turn both keys into sheet positions, writes the formula in row Sheet1Top and autofills it down
 * to Sheet1Bottom. It works through the shared Excel application and global connection objects,
 * and needs Sheet1Top, Sheet1Bottom, Sheet1Right and HeaderCollection set before it is called.
 */
using Microsoft.VisualBasic;
using System;
using System.Data;
using System.Data.OleDb;
using System.Globalization;
using System.Linq;
using ADODB;
using Microsoft.Office.Interop.Excel;
using Galdalin.Common.UpgradeHelpers.VB6;
using Galdalin.Common.UpgradeHelpers.VB6.DB;
using Galdalin.Common.UpgradeHelpers.WinAPI;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Office;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.DAL;

namespace Galdalin.TrialBalance.LegacyReports
{
	public partial class LegacyUnclassifiedSubgroupReport : LegacyReport
	{
        /// <summary>
        /// Either throws or returns null; its work is the side effect on the worksheet, so callers
        /// get nothing from the return value.
        /// </summary>
        private object CopyCPDataIntoCol1(string sColumn)
        {
            try
            {
                TBSearchResult iX = null;
                string sColUID = String.Empty;
                int iCol1LookupResultCol = 0;
                string sCol1LookupResultColNo = String.Empty;
                int iCol1LookupH1HCol = 0;
                string sCol1LookupH1HColNo = String.Empty;
                double dColumnValue = 0;

                // A key that does not parse as a number under the current culture skips all work.
                if (double.TryParse(sColumn, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.CurrentCulture.NumberFormat, out dColumnValue) == true)
                {
                    // Only keys that are zero or positive lead to sheet writes; a negative key
                    // only sets sColUID.
                    if( Conversion.Val(sColumn) >= 0)
                    {
                        String strTableName = "Columns";
                        iX = g_GlobalTBSearch.Search(ref g_oColumnsRS, strTableName, "PrimaryKey", sColumn,
                            LegacyReportsGlobalVariables.gTrialBalanceIntID2, LegacyReportsGlobalVariables.gConnectionObject2);

                        // Any other search result type leaves the sheet unchanged.
                        if (iX.Type == 2 || iX.Type == 6) // generic column or trial balance column
                        {
                            // With a current column ID the search's sequence is passed on;
                            // otherwise -1 is passed as the sequence.
                            if (iX.CurrentColID > 0)
                            {
                                sColUID = AoDB.GetPriorYearColUID(LegacyReportsGlobalVariables.binderGuid, LegacyReportsGlobalVariables.TrialBalanceGuid, GaldalinConvert.ToInt32(sColumn), iX.Sequence,
                                    ref LegacyReportsGlobalVariables.gConnectionObject, ref LegacyReportsGlobalVariables.gTrialBalanceIntID).ToString();
                            }
                            else
                            {
                                // The CP is calculated or constant
                                sColUID = AoDB.GetPriorYearColUID(LegacyReportsGlobalVariables.binderGuid, LegacyReportsGlobalVariables.TrialBalanceGuid, GaldalinConvert.ToInt32(sColumn), -1,
                                    ref LegacyReportsGlobalVariables.gConnectionObject, ref LegacyReportsGlobalVariables.gTrialBalanceIntID).ToString();
                            }

                            // Both lookups return 0 when the key is empty or no header matches.
                            iCol1LookupResultCol = FindColumnInSheet1(1, sColumn);
                            iCol1LookupH1HCol = FindColumnInSheet1(1, sColUID);

                            if (iCol1LookupResultCol > 0)
                            {
                                sCol1LookupResultColNo = LegacyReportsStaticFunctions.NumToXlLetter(iCol1LookupResultCol);
                                sCol1LookupH1HColNo = LegacyReportsStaticFunctions.NumToXlLetter(iCol1LookupH1HCol);

                                // The subtraction is only built when the prior-year column letter
                                // is non-empty; otherwise the cell just references the result
                                // column.
                                if(sCol1LookupH1HColNo.Length > 0)
                                {
                                    // Conversion.Str puts a leading space before positive numbers,
                                    // hence Trim. For example, with letters F and H and Sheet1Top
                                    // 12 this writes "=F12-H12".
                                    LegacyReportsGlobalVariables.oxlAPP.Cells[Sheet1Top, 1].Value2 = "=" + sCol1LookupResultColNo + Conversion.Str((object)Sheet1Top).Trim() + "-" + sCol1LookupH1HColNo + Conversion.Str((object)Sheet1Top).Trim();
                                }
                                else
                                {
                                    LegacyReportsGlobalVariables.oxlAPP.Cells[Sheet1Top, 1].Value2 = "=" + sCol1LookupResultColNo + Conversion.Str((object)Sheet1Top).Trim();
                                }
                            }
                            else
                            {
                                // With no result column in the sheet, the first row gets a literal
                                // 0, which the autofill then copies down.
                                LegacyReportsGlobalVariables.oxlAPP.Cells[Sheet1Top, 1].Value2 = 0;
                            }

                            LegacyReportsGlobalVariables.oxlAPP.Cells[Sheet1Top, 1].Select();
                            // Clears any pending copy selection before the autofill uses the
                            // current selection.
                            LegacyReportsGlobalVariables.oxlAPP.CutCopyMode = 0;

                            if (Sheet1Top < Sheet1Bottom)
                            {
                                // Autofill shifts the relative row numbers, so each row's formula
                                // refers to its own row; a single-row range needs no fill.
                                LegacyReportsGlobalVariables.oxlAPP.Selection.AutoFill(LegacyReportsGlobalVariables.oxlAPP.Range["A" + Conversion.Str((object)Sheet1Top).Trim() + ":A" + Conversion.Str((object)Sheet1Bottom).Trim()], XlAutoFillType.xlFillDefault);
                            }
                            // Switching to automatic makes Excel recalculate the new formulas, and
                            // switching back to manual keeps later cell writes from triggering
                            // recalculation.
                            LegacyReportsGlobalVariables.oxlAPP.Calculation = XlCalculation.xlCalculationAutomatic;
                            LegacyReportsGlobalVariables.oxlAPP.Calculation = XlCalculation.xlCalculationManual;
                        }
                    }
                    else
                    {
                        sColUID = sColumn;
                    }
                }

                return null;
            }
            catch (Exception ex)
            {                 
                // A bare throw rethrows with the original stack trace.
                throw;
            }
        }

        /// <summary>
        /// Returns the column index of the given key in the worksheet, or 0 when it is not found.
        /// Sheet 1 is searched by its header row; any other sheet number is resolved through
        /// HeaderCollection instead of the sheet.
        /// </summary>
        private int FindColumnInSheet1(int iSheet, string sColumnUID)
        {
            int i = 0;
            int lc = 0;
            int lh1h = 0;
            int iH1CheckarrayNo = 0;

            if (sColumnUID.Length > 0)
            {
                if (iSheet == 1) // Sheet 1
                {
                    iH1CheckarrayNo = 11;

                    // If row 11, column 4 holds "RootID1" or "FirstLevelIndex", the header scan
                    // starts at column 4, otherwise at column 5.
                    if (Convert.ToString(((Worksheet)((dynamic)LegacyReportsGlobalVariables.oxlAPP.Sheets)[(dynamic)iSheet]).Cells[iH1CheckarrayNo, 4].get_Value(System.Reflection.Missing.Value)) == "RootID1" || Convert.ToString(((Worksheet)((dynamic)LegacyReportsGlobalVariables.oxlAPP.Sheets)[(dynamic)iSheet]).Cells[iH1CheckarrayNo, 4].get_Value(System.Reflection.Missing.Value)) == "FirstLevelIndex")
                    {
                        lh1h = 4;
                    }
                    else
                    {
                        lh1h = 5;
                    }



                    lc = Sheet1Right;

                    // "Account" is fixed to column 4, and "Description" yields 0, which callers
                    // treat as not found.
                    if (sColumnUID == "Account")
                    {
                        i = 4;
                    }
                    else if (sColumnUID == "Description")
                    {
                        i = 0;
                    }
                    else
                    {
                        for (var lIndex = lh1h; lIndex <= lc; lIndex++)
                        {
                            string sFirstLVL = Convert.ToString(((Worksheet)((dynamic)LegacyReportsGlobalVariables.oxlAPP.Sheets)[(dynamic)iSheet]).Cells[iH1CheckarrayNo, lIndex].get_Value(System.Reflection.Missing.Value));
                            double dFirstLvl = 0;

                            // The comparison is numeric, so header text such as "7.0" matches key
                            // "7". Non-numeric headers are skipped, and the first match from the
                            // left wins.
                            if (double.TryParse(sFirstLVL, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.CurrentCulture.NumberFormat, out dFirstLvl) == true && dFirstLvl == Conversion.Val(sColumnUID))
                            {
                                i = lIndex;
                                break;
                            }
                        }
                    }
                }
                else // CP Sheet
                {
                    lh1h = 3;
                    iH1CheckarrayNo = 10;
                    lc = HeaderCollection.Count;

                    // Entries are read at lIndex - 1 starting from lIndex 3, so the first two
                    // collection entries are never compared. A match needs the trimmed name to
                    // equal the key exactly, and the entry's stored Column is returned.
                    for (var lIndex = lh1h; lIndex <= lc; lIndex++) // HeaderCollection first element starts at 1
                    {
                        if (((CellInfo)HeaderCollection[lIndex - 1]).Name.Trim() == sColumnUID)
                        {
                            i = ((CellInfo)HeaderCollection[lIndex - 1]).Column;
                            break;
                        }
                    }
                }
            }
            else
            {
                i = 0;
            }

            return i;
        }
    }
}
