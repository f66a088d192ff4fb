/*
 * Fills column A of the active worksheet with formulas that take a current-period column's value
 * and, when a matching prior-year column is found, subtract it. CopyCPDataIntoCol1 looks up the
 * requested column key in the Columns table and fetches the prior-year column identifier. It then
 * calls FindColumnInSheet1 to turn both identifiers into positions by scanning header row 11 of
 * the first sheet. One formula is written at row _sheet1Top and autofilled down to _sheet1Bottom,
 * so the shared Excel application object and the report's row and column bounds must be set before
 * the call.
 */
using System;
using System.Globalization;
using Microsoft.Win32;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using VB = Microsoft.VisualBasic;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.CommonLibrary;
using Galdalin.TrialBalance.DAL;
using Galdalin.TrialBalance.Infrastructure;
using Range = Microsoft.Office.Interop.Excel.Range;
namespace Galdalin.TrialBalance.LegacyReports;

public partial class LegacyUnclassifiedDetailReport : LegacyReport
{
    /// <summary>
    /// sColumn is a column primary key held as text; anything that is not numeric or is negative
    /// leaves the sheet untouched.
    /// </summary>
    private void CopyCPDataIntoCol1(string sColumn)
    {
        try
        {
            string sPYColUID = string.Empty;
            string sCPColumn = string.Empty;
            string sPYColumn = string.Empty;
            double dVal = default;

            // Both checks must pass: the text has to parse under the current culture, and its
            // Visual Basic Val has to be zero or more.
            if (double.TryParse(sColumn, NumberStyles.Any, CultureInfo.CurrentCulture.NumberFormat, out dVal))
            {
                if (VB.Conversion.Val(sColumn) >= 0)
                {
                    string tableName = "Columns";

                    // The key is converted to an integer for the search, and the result's Type,
                    // CurrentColID and Sequence decide what happens next.
                    var pTBSearchResult = g_GlobalTBSearch.Search(ref g_oColumnsRS, tableName, "PrimaryKey", GaldalinConvert.ToInt32(sColumn), LegacyReportsGlobalVariables.gTrialBalanceIntID2, LegacyReportsGlobalVariables.gConnectionObject2);
                    // Only search results of type 2 or 6 get a column A formula; other types fall
                    // through without writing anything.
                    if (pTBSearchResult.Type == 2 || pTBSearchResult.Type == 6)
                    {
                        // The found row's Sequence is passed only when CurrentColID is positive;
                        // otherwise -1 is passed in its place.
                        if (pTBSearchResult.CurrentColID > 0)
                            sPYColUID = AoDB.GetPriorYearColUID(LegacyReportsGlobalVariables.binderGuid, LegacyReportsGlobalVariables.TrialBalanceGuid, GaldalinConvert.ToInt32(sColumn), pTBSearchResult.Sequence, ref LegacyReportsGlobalVariables.gConnectionObject, ref LegacyReportsGlobalVariables.gTrialBalanceIntID).ToString();
                        else
                            sPYColUID = AoDB.GetPriorYearColUID(LegacyReportsGlobalVariables.binderGuid, LegacyReportsGlobalVariables.TrialBalanceGuid, GaldalinConvert.ToInt32(sColumn), -1, ref LegacyReportsGlobalVariables.gConnectionObject, ref LegacyReportsGlobalVariables.gTrialBalanceIntID).ToString();

                        // A result of 0 means the identifier was not found in header row 11, and
                        // the current-period side then falls back to writing a literal 0.
                        int iCPCol = FindColumnInSheet1(1, sColumn);
                        int iPYCol = FindColumnInSheet1(1, sPYColUID);
                        if (iCPCol > 0)
                        {
                            sCPColumn = LegacyReportsStaticFunctions.NumToXlLetter(iCPCol);
                            sPYColumn = LegacyReportsStaticFunctions.NumToXlLetter(iPYCol);
                            if (sPYColumn.Length > 0)
                                ((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[_sheet1Top, 1]).Value2 = "=" + sCPColumn + VB.Conversion.Str(_sheet1Top).Trim() + "-" + sPYColumn + VB.Conversion.Str(_sheet1Top).Trim();
                            else
                                ((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[_sheet1Top, 1]).Value2 = "=" + sCPColumn + VB.Conversion.Str(_sheet1Top).Trim();
                        }
                        else
                        {
                            ((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[_sheet1Top, 1]).Value2 = 0;
                        }

                        ((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[_sheet1Top, 1]).Select();
                        // Clears any pending cut or copy before the autofill runs.
                        LegacyReportsGlobalVariables.oxlAPP.CutCopyMode = default(XlCutCopyMode);
                        // A one-row range (top equal to bottom) needs no fill, so AutoFill is
                        // skipped and only the single cell keeps its formula.
                        if (_sheet1Top < _sheet1Bottom)
                            ((Range)LegacyReportsGlobalVariables.oxlAPP.Selection).AutoFill(LegacyReportsGlobalVariables.oxlAPP.Range[$"A{_sheet1Top}:A{_sheet1Bottom}"], XlAutoFillType.xlFillDefault);
                        // Switching to automatic and straight back to manual makes Excel
                        // recalculate the new formulas, while the workbook still ends up in manual
                        // mode.
                        LegacyReportsGlobalVariables.oxlAPP.Calculation = XlCalculation.xlCalculationAutomatic;
                        LegacyReportsGlobalVariables.oxlAPP.Calculation = XlCalculation.xlCalculationManual;
                    }
                }
            }
        }
        catch (Exception ex)
        {
            throw;
        }
    }

    /// <summary>
    /// Returns the 1-based worksheet column whose header matches sColumnUID, or 0 when the
    /// identifier is empty or not found.
    /// </summary>
    private int FindColumnInSheet1(int iSheet, string sColumnUID)
    {
        int result;
        try
        {
            int iReturn = default;
            // An empty identifier, such as a missing prior-year UID, short-circuits to 0.
            if (sColumnUID.Length > 0)
            {
                int iIdxLo = default;
                int iIdxHi = default;
                int iRow = default;
                if (iSheet == 1)
                {
                    iRow = 11;
                    // If D11 holds "RootID1", the scan starts at column 4; otherwise it starts at
                    // column 5. It always ends at _sheet1Right.
                    if (Convert.ToString(((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[iSheet]).Cells[iRow, 4].Value) ==
                        "RootID1")
                        iIdxLo = 4;
                    else
                        iIdxLo = 5;
                    iIdxHi = _sheet1Right;
                    // "Account" always maps to column 4, and "Description" maps to 0, meaning not
                    // found.
                    if ((sColumnUID ?? "") == "Account")
                        iReturn = 4;
                    else if ((sColumnUID ?? "") == "Description")
                        iReturn = 0;
                    else
                    {
                        // Headers are compared as numbers: a cell of "15" matches an identifier of
                        // "15.0", and the first match from the left wins.
                        for (int c = iIdxLo, loopTo = iIdxHi; c <= loopTo; c++)
                        {
                            string sVal = Convert.ToString(((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[iSheet]).Cells[iRow, c].Value);
                            double dVal = 0d;
                            if (double.TryParse(sVal, NumberStyles.Any, CultureInfo.CurrentCulture.NumberFormat, out dVal))
                            {
                                if (dVal == VB.Conversion.Val(sColumnUID))
                                {
                                    iReturn = c;
                                    break;
                                }
                            }
                        }
                    }
                }
                else
                {
                    // For other sheets, HeaderCollection is searched instead, starting at its
                    // third entry (index 2) and matching trimmed names exactly; the entry's Column
                    // is returned.
                    iIdxLo = 3;
                    iRow = 10;
                    iIdxHi = HeaderCollection.Count;
                    for (int c = iIdxLo, loopTo1 = iIdxHi; c <= loopTo1; c++)
                    {
                        if (((CellInfo)HeaderCollection[c - 1]).Name.Trim() == sColumnUID)
                        {
                            iReturn = ((CellInfo)HeaderCollection[c - 1]).Column;
                            break;
                        }
                    }
                }
            }
            else
            {
                iReturn = 0;
            }

            result = iReturn;
        }
        catch (Exception ex)
        {
            throw;
        }

        return result;
    }
}
