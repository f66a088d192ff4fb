/*
 * Builds the column layout for a classified subgroup lead-sheet report and renders one worksheet
 * of it in Excel. SetHeaderCollectionFromDBLS replaces the HeaderCollection field with an ordered
 * map of CellInfo entries. The entries are built from the trial balance's lead-sheet format rows
 * in sequence order, and a second pass adds columns referenced by "DIF" formulas. ProcessTBSheet
 * activates and optionally clears a sheet, sets up its columns and headers, then branches on the
 * sheet index to fill, format, filter and total it. Both methods return null and rethrow any
 * failure unchanged.
 */
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Office;
using Galdalin.TrialBalance.BL.TBLink;
using Galdalin.TrialBalance.DAL;
using Galdalin.TrialBalance.Data;
using Galdalin.TrialBalance.Infrastructure;
using UpgradeHelpers.VB6;
using System;
using Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic;
using UpgradeHelpers.VB6.DB.ADO;

namespace Galdalin.TrialBalance.LegacyReports
{
public partial class LegacyClassifiedSubgroupReport : LegacyReport
{
    /// <summary>
    /// The result is always null because the finally block resets it; callers read HeaderCollection
    /// instead.
    /// </summary>
    private object SetHeaderCollectionFromDBLS()
    {
        object result = null;
        try
        {
            var sFormula = string.Empty;
            var sTemp = string.Empty;
            bool bHideBeginningBalance = LegacyReportsGlobalVariables.gConnectionObject.IsBegColumnHidden(LegacyReportsGlobalVariables.gTrialBalanceIntID);
            HeaderCollection = new System.Collections.Specialized.OrderedDictionary();
            // x is the worksheet column cursor: Account goes in column 5 and Description in column
            // 6.
            int x = 5;
            var sSQL = "SELECT     RptLeadSheetFormat.BalanceTypePeriodMappingIntID AS UID, RptLeadSheetFormat.ReferencedMappingIntID, RptLeadSheetFormat.Description AS Name, RptLeadSheetFormat.Abbreviation AS Abbrev, RptLeadSheetFormat.Formula, luBalanceType.CategoryIntID as Type From RptLeadSheetFormat INNER JOIN luBalanceType ON RptLeadSheetFormat.BalanceTypeIntID = luBalanceType.BalanceTypeIntID Where TrialBalanceIntID = '" + LegacyReportsGlobalVariables.gTrialBalanceIntID + "' Order By RptLeadSheetFormat.Sequence";
            ADORecordSetHelper rsTB = LegacyReportsGlobalVariables.gConnectionObject.GetConnDataSetCI(sSQL);
            var Info = new CellInfo();
            Info.Column = x;
            Info.Name = "Account";
            Info.Abbrev = "Account";
            // The fixed entries use fresh GUID keys, so they cannot collide with the column-number
            // keys added later.
            HeaderCollection.Add(Guid.NewGuid().ToString(), Info);
            x = x + 1;
            Info = new CellInfo();
            Info.Column = x;
            Info.Name = "Description";
            Info.Abbrev = "Account";
            HeaderCollection.Add(Guid.NewGuid().ToString(), Info);
            // The cursor jumps by 2, so the first format row lands in column 8 and column 7 gets
            // no entry.
            x = x + 2;
            while (!(rsTB).EOF)
            {
                // When the beginning-balance column is hidden, rows with UID 1 or 2 add nothing
                // and leave x unchanged, so later columns shift left.
                if (bHideBeginningBalance && Convert.ToDouble(rsTB["UID"]) == 1) { }
                else if (bHideBeginningBalance && Convert.ToDouble(rsTB["UID"]) == 2) { }
                else
                {
                    // Type is the balance type's category: 2 adds an entry without a formula, 3
                    // inserts a journal-entry block, and anything else also stores the row's
                    // formula.
                    if (Convert.ToDouble(rsTB["Type"]) == 2)
                    {
                        Info = new CellInfo();
                        Info.Column = x;
                        Info.Name = Conversion.Str(rsTB["UID"]);
                        Info.ColumnType = Convert.ToInt32(rsTB["Type"]);
                        Info.Abbrev = Convert.ToString(rsTB["Abbrev"]);
                        // Conversion.Str gives a leading space for positive numbers, so x = 8 is
                        // stored under the key " 8".
                        HeaderCollection.Add(Conversion.Str(x).ToLower(), Info);
                    }
                    else if (Convert.ToDouble(rsTB["Type"]) == 3)
                    {
                        // The helper returns the collection and advances x by reference across the
                        // columns it adds.
                        HeaderCollection = LegacyReportsStaticFunctions.SetHeaderCollectionForJE(HeaderCollection, ref x);
                    }
                    else
                    {
                        Info = new CellInfo();
                        Info.Column = x;
                        Info.Name = Conversion.Str(rsTB["UID"]);
                        Info.ColumnType = Convert.ToInt32(rsTB["Type"]);
                        Info.Abbrev = Convert.ToString(rsTB["Abbrev"]);
                        Info.Formula = Convert.ToString(rsTB["Formula"]);
                        HeaderCollection.Add(Conversion.Str(x).ToLower(), Info);
                    }
                    ((CellInfo)HeaderCollection[HeaderCollection.Count - 1]).ColumnType = Convert.ToInt32(rsTB["Type"]);
                    ((CellInfo)HeaderCollection[HeaderCollection.Count - 1]).Name = Conversion.Str(rsTB["UID"]);
                    // The two statements above overwrite the type and UID on the last-added entry,
                    // which after a type-3 row is the last column of the JE block. Each kept row
                    // then uses one more column.
                    x = x + 1;
                }
                rsTB.MoveNext();
            }
            // This second pass runs only if the recordset returned any rows; it rewinds to the
            // first row before scanning the formulas.
            if (rsTB.RecordCount > 0)
            {
                rsTB.MoveFirst();
                while (!rsTB.EOF)
                {
                    sFormula = Convert.ToString(rsTB["Formula"]);
                    // Rows skipped in the first pass are still scanned here. Each positive
                    // parameter of a DIF formula, from 1 up to MaxFormulaPara, may add referenced
                    // columns at x, and a null return keeps the current collection.
                    if (sFormula.IndexOf("DIF") >= 0)/*PURPOSE: Check for Formula Collection*/
                    {
                        var iMax = LegacyReportsStaticFunctions.MaxFormulaPara(sFormula);
                        for (var iLoop = 1; iLoop <= iMax; iLoop++)
                        {
                            sTemp = FormulaHelper.GetParameterAsInt(sFormula, iLoop).ToString();
                            if (Conversion.Val(sTemp) > 0)
                            {
                                HeaderCollection = GetCollectionForFormulaValLS(GaldalinConvert.ToInt32(sTemp), HeaderCollection, ref x) ?? HeaderCollection;
                            }
                        }
                    }
                    rsTB.MoveNext();
                }
            }
            // The recordset is closed only on the success path; an exception leaves it open.
            rsTB.Close();
        }
        catch (Exception)
        {
            // A bare throw keeps the original stack trace.
            throw;
        }
        finally
        {
            result = null;
        }
        return result;
    }

    /// <summary>
    /// iTHSheet is the 1-based sheet index, and sheet 4 is treated as the pivot-driven subgroup
    /// lead sheet.
    /// </summary>
    private object ProcessTBSheet(int iTHSheet, int iType, bool bLSProperty, ADORecordSetHelper rsPivot)
    {
        object result = null;
        try
        {
            // For types 1 to 4 the following sheet is activated. Because of this, the Unprotect
            // below covers both sheets, and Cells.Clear empties that following sheet.
            if (iType >= 1 && iType <= 4)
            {
                ((_Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[iTHSheet + 1]).Activate();
            }
            else
            {
                ((_Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[iTHSheet]).Activate();
            }

            // Types 5 and above keep the sheet's existing contents and protection.
            if (iType < 5)
            {
                ((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[iTHSheet]).Unprotect("NoSystem");
                ((Worksheet)LegacyReportsGlobalVariables.oxlAPP.ActiveSheet).Unprotect("NoSystem");
                LegacyReportsGlobalVariables.oxlAPP.Cells.Clear();
            }

            // Calculation is switched to manual so bulk writes do not trigger recalculation, and
            // this method does not restore it.
            LegacyReportsGlobalVariables.oxlAPP.Calculation = XlCalculation.xlCalculationManual;
            SetColumn(iType, false, false);
            // Headers are read back from the sheet after SetColumn has laid it out.
            SetHeaderCollectionFromSheet(LegacyReportsGlobalVariables.oxlAPP);

            ((_Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[1]).Activate();
            ((_Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[iTHSheet]).Activate();
            // The workpaper info is written while sheet iTHSheet is active.
            LegacyReportsStaticFunctions.DisplayWorkpaperInfo(5);

            ((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[4, 1]).Select();

            // The pivot sheet is filled from rsPivot further down instead of from detail rows, and
            // it gets no SumTotal.
            if (iTHSheet != 4)
            {
                PopulateDetails(iTHSheet);
            }

            if (iTHSheet == 1)
            {
                // Only sheet 1 also gets work-paper references, journal entries and WU values.
                ProcessColumnFormula(iTHSheet);
                ProcessWPRefInColumn(iTHSheet);
                ProcessJEinTB(false);
                ProcessWUinTB();
                // The formatted range runs from Sheet1Left through iNumberOfColumns + 1 columns
                // beyond it.
                FormatColumn(Sheet1Left, Sheet1Left + iNumberOfColumns + 1, iType);
                HideTBColumns(iType, iColumnViewID);
            }
            else if (iTHSheet == 4)
            {
                //ADD PROPERTY FOR COLUMN DETAIL IN LEADSHEET
                LegacyReportsStaticFunctions.Add_LSDocProperties("DACLS", bIncludeAll, bHideEmptyGroup ? -1 : 0, bZeroAccounts ? -1 : 0, bPrintBlackWhite ? -1 : 0, bShowWPRef ? -1 : 0, "", 0, 0);
                ProcessLSSubGroupFromRS(14, rsPivot);
                FormatColumn(Sheet1Left, Sheet1Left + iNumberOfColumns + 1, iType);
            }
            else
            {
                ProcessColumnFormula(iTHSheet);
                FormatColumn(Sheet1Left, Sheet1Left + iNumberOfColumns + 1, iType);
                HideTBColumns(iType, iColumnViewID);
            }

            LegacyReportsStaticFunctions.HideSheets(iType);
            SetFilter();
            if (iTHSheet != 4)
            {
                SumTotal(iTHSheet);
            }
            ((_Worksheet)LegacyReportsGlobalVariables.oxlAPP.Worksheets[1]).Activate();
        }
        catch (Exception)
        {
            // A bare throw keeps the original stack trace.
            throw;
        }
        return result;
    }
}
}
