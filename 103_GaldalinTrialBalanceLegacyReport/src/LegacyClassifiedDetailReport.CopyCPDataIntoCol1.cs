/*
 * Builds the header map and the column-A formulas for the classified detail report's first sheet.
 * SetHeaderCollectionFromDBLS rebuilds HeaderCollection from the current trial balance's lead
 * sheet format rows and gives each balance column a sheet column number. CopyCPDataIntoCol1 looks
 * up a balance column and resolves its prior-year partner. It finds both columns through
 * FindColumnInSheet1, writes a difference formula into column A of the active worksheet, and fills
 * it down from Sheet1Top to Sheet1Bottom. FindColumnInSheet1 searches either the worksheet's
 * header row or HeaderCollection, so the collection must be built before lookups that use it. The
 * two Get…SumValue methods read integer arguments out of a formula string.
 */
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Office.Excel;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary.Utilities;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Office.Excel;
using Galdalin.TrialBalance.BL.TBLink;
using Galdalin.TrialBalance.DAL;
using Galdalin.TrialBalance.Infrastructure;
using Microsoft.VisualBasic;
using System;
using System.Collections.Specialized;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using GlobalFunctions = Galdalin.TrialBalance.Infrastructure.GlobalFunctions ;

namespace Galdalin.TrialBalance.LegacyReports
{
    public partial class LegacyClassifiedDetailReport : LegacyReport
    {
        /// <summary>
        /// Acts only when sColumn is a non-negative number naming a client defined or client
        /// calculated balance column; any other input returns without touching the sheet.
        /// Exceptions are traced and then rethrown to the caller.
        /// </summary>
        private void CopyCPDataIntoCol1(string sColumn)
        {
            using (new FunctionTimer(sColumn))
            {
                try
                {
                    // TryParse with NumberStyles.Any under the current culture guards the later
                    // ToInt32 calls, so a text id such as Account skips all the work.
                    if (double.TryParse(sColumn, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.CurrentCulture.NumberFormat, out _ ))
                    {
                        if (Conversion.Val(sColumn) >= 0)
                        {
                            string g_StrSQL = "Columns";
                            // Looks up the Columns table by primary key on the secondary trial
                            // balance connection; the result's Type, CurrentColID and Sequence
                            // drive every later step.
                            TBSearchResult g_SQLResult = g_GlobalTBSearch.Search(ref g_oColumnsRS, g_StrSQL, "PrimaryKey", sColumn.ToInt32(), LegacyReportsGlobalVariables.gTrialBalanceIntID2, LegacyReportsGlobalVariables.gConnectionObject2);
                            if (g_SQLResult.Type == (int)TrialBalance.TrialBalanceEntity.RecordColumnType.ClientDefinedBalances || g_SQLResult.Type == (int)TrialBalance.TrialBalanceEntity.RecordColumnType.ClientCalculatedBalances)
                            {
                                string sucID;
                                // A positive CurrentColID passes the column's Sequence to the
                                // prior-year lookup; otherwise -1 is passed in its place.
                                if (g_SQLResult.CurrentColID > 0)
                                {
                                    sucID = AoDB.GetPriorYearColUID(LegacyReportsGlobalVariables.binderGuid, LegacyReportsGlobalVariables.TrialBalanceGuid, sColumn.ToInt32(), g_SQLResult.Sequence, ref LegacyReportsGlobalVariables.gConnectionObject, ref LegacyReportsGlobalVariables.gTrialBalanceIntID).ToString();
                                }
                                else
                                {
                                    sucID = AoDB.GetPriorYearColUID(LegacyReportsGlobalVariables.binderGuid, LegacyReportsGlobalVariables.TrialBalanceGuid, sColumn.ToInt32(), -1, ref LegacyReportsGlobalVariables.gConnectionObject, ref LegacyReportsGlobalVariables.gTrialBalanceIntID).ToString();
                                }
                                // Both lookups pass the ContentCells section value as
                                // FindColumnInSheet1's iSheet argument, which decides whether the
                                // header row of sheet 1 or HeaderCollection is searched; a result
                                // of 0 means not found.
                                int CurrentCol = FindColumnInSheet1((int)LegacyClassifiedDetailSheetSectionsEnum.ContentCells, sColumn);
                                int PrioryearCol = FindColumnInSheet1((int)LegacyClassifiedDetailSheetSectionsEnum.ContentCells, sucID);
                                if (CurrentCol > 0)
                                {
                                    // Conversion.Str pads positive numbers with a leading space,
                                    // hence the Trim calls. With current column F, prior-year
                                    // column H and Sheet1Top 10, the cell gets =F10-H10.
                                    string CurrentColLetter = LegacyReportsStaticFunctions.NumToXlLetter(CurrentCol);
                                    string PriorYearColLetter = LegacyReportsStaticFunctions.NumToXlLetter(PrioryearCol);

                                    if (PriorYearColLetter.Length > 0)
                                    {
                                        LegacyReportsGlobalVariables.oxlAPP.Cells[Sheet1Top, 1].Value2 = "=" + CurrentColLetter + Conversion.Str(Sheet1Top).Trim() + "-" + PriorYearColLetter + Conversion.Str(Sheet1Top).Trim();
                                    }
                                    else
                                    {
                                        // Without a prior-year letter the cell only mirrors the
                                        // current column, for example =F10.
                                        LegacyReportsGlobalVariables.oxlAPP.Cells[Sheet1Top, 1].Value2 = "=" + CurrentColLetter + Conversion.Str(Sheet1Top).Trim();
                                    }
                                }
                                else
                                {
                                    // When the current column is not on the sheet, a constant 0 is
                                    // written and filled down instead of a formula.
                                    LegacyReportsGlobalVariables.oxlAPP.Cells[Sheet1Top, 1].Value2 = (object)0;
                                }
                                // The selected cell becomes the source range for the AutoFill
                                // below; setting CutCopyMode to 0 drops any pending copy marquee
                                // first.
                                LegacyReportsGlobalVariables.oxlAPP.Cells[Sheet1Top, 1].Select();
                                LegacyReportsGlobalVariables.oxlAPP.CutCopyMode = 0;
                                // AutoFill needs a target larger than its source cell, so a
                                // single-row block is skipped. Relative references shift per row,
                                // so row 11 receives =F11-H11.
                                if (Sheet1Top < Sheet1Bottom)
                                {
                                    var selectionRange = LegacyReportsGlobalVariables.oxlAPP.Selection as Microsoft.Office.Interop.Excel.Range;

                                    selectionRange.AutoFill(LegacyReportsGlobalVariables.oxlAPP.get_Range("A" + Conversion.Str(Sheet1Top).Trim() + ":A" + Conversion.Str(Sheet1Bottom).Trim()), Microsoft.Office.Interop.Excel.XlAutoFillType.xlFillDefault);
                                }
                                // Switching to automatic makes Excel recalculate the new formulas,
                                // then calculation is set back to manual for the rest of the
                                // build.
                                LegacyReportsGlobalVariables.oxlAPP.Calculation = Microsoft.Office.Interop.Excel.XlCalculation.xlCalculationAutomatic;
                                LegacyReportsGlobalVariables.oxlAPP.Calculation = Microsoft.Office.Interop.Excel.XlCalculation.xlCalculationManual;
                            }
                        }
                    }

                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                    throw;
                }
            }
        }
        /// <summary>
        /// Returns the 1-based sheet column for a column id, or 0 when the id is empty or not
        /// found. When iSheet is 1 it reads header cells from the live worksheet; any other value
        /// searches HeaderCollection, which SetHeaderCollectionFromDBLS must already have built.
        /// </summary>
        private int FindColumnInSheet1(int iSheet, string sColumnUID)
        {
                    int i = 0;
                    if (sColumnUID.Length > 0)
                    {
                        if (iSheet == 1)
                        {
                            int StartColumn;
                            // The header cell at the BalanceColumDataLowebound position decides
                            // where the scan begins: the text RootID1 means column 4, anything
                            // else means column 5.
                            if (Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Sheets[iSheet].Cells[((int)LegacyClassifiedDetailSheetAllEnum.Row_1_ColumnsHeader), ((int)LegacyClassifiedDetailSheetSectionsEnum.BalanceColumDataLowebound)].get_Value(Type.Missing)) == "RootID1")
                            {
                                StartColumn = 4;
                            }
                            else
                            {
                                StartColumn = 5;
                            }
                            int EndColumn = Sheet1Right;
                            // Fixed ids bypass the scan: Account maps to column 4, and Description
                            // maps to 0, the same value as not found.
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
                                // Header text is compared with
                                // Conversion.Val(sColumnUID).ToString(), so ids match in
                                // normalized numeric form: both " 12" and "12abc" become 12, and a
                                // non-numeric id becomes 0. The first matching column wins.
                                for(int currentColumn=StartColumn; currentColumn<=EndColumn; currentColumn++)
                                {
                                    if (Convert.ToString(
                                        LegacyReportsGlobalVariables.oxlAPP
                                            .Sheets[iSheet]
                                            .Cells[((int)LegacyClassifiedDetailSheetAllEnum.Row_1_ColumnsHeader), currentColumn]
                                            .get_Value(Type.Missing)) == Conversion.Val(sColumnUID).ToString())
                                    {
                                        i = currentColumn;
                                        break;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // When SetHeaderCollectionFromDBLS built the collection, positions 1
                            // and 2 hold Account and Description, so the search starts at the
                            // third entry (index 2). It returns that entry's stored Column, not
                            // its position in the collection.
                            int StartColumn = 3;
                            int EndColumn = HeaderCollection.Count;
                            for (int currentColumn = StartColumn; currentColumn <= EndColumn; currentColumn++ )
                            {
                                // Names are stored through Conversion.Str with a leading space, so
                                // Trim lets " 12" match "12"; otherwise the comparison is exact
                                // and case-sensitive.
                                if (((CellInfo)HeaderCollection[currentColumn-1]).Name.Trim() == sColumnUID)
                                {
                                    i = ((CellInfo)HeaderCollection[currentColumn - 1]).Column;
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        i = 0;                    }
                    return i;
        }

        /// <summary>
        /// Reads the first integer argument of a formula: the text FindAfter returns for "(" is
        /// passed to Find_Before with "," and converted. A blank formula gives 0. Parse failures,
        /// and a null formula, are traced and shown in a message box and also give 0; the outer
        /// catch only rethrows.
        /// </summary>
        private int GetCurrentFirstSumValue(string sFormula)
        {
            try
            {
                int iLastColumn = 0;
                try
                {
                    if (sFormula.Trim().Length != 0)
                    {
                        string sTempFormula = GlobalFunctions.FindAfter(sFormula, "(");
                        int iValue = GlobalFunctions.Find_Before(sTempFormula, ",").ToInt32();
                        iLastColumn = iValue;
                    }
                    else
                    {
                        iLastColumn = 0;
                    }
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                    AppMessageBox.ShowError(Reflector.GetFunctionName(true), e);
                }
                return iLastColumn;
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Reads the second integer argument: the text after "(", then after ",", is cut before
        /// ")". An empty piece leaves the result at 0 without parsing; other failures are traced,
        /// shown in a message box and also yield 0.
        /// </summary>
        private int GetCurrentSecondSumValue(string sFormula)
        {
            try
            {
                int iFirstColumn = 0;
                try
                {
                    if (sFormula.Trim().Length != 0)
                    {
                        string sTempFormula = GlobalFunctions.FindAfter(sFormula, "(");
                        sTempFormula = GlobalFunctions.FindAfter(sTempFormula, ",");
                        string sResult = GlobalFunctions.Find_Before(sTempFormula, ")");
                        if (sResult.Length > 0)
                        {
                            iFirstColumn = sResult.ToInt32();
                        }
                    }
                    else
                    {
                        iFirstColumn = 0;
                    }
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                    AppMessageBox.ShowError(Reflector.GetFunctionName(true), e);
                }
                return iFirstColumn;
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Rebuilds HeaderCollection from scratch, discarding any earlier entries, and maps each
        /// lead sheet format row of the current trial balance to a sheet column in Sequence order.
        /// </summary>
        private void SetHeaderCollectionFromDBLS()
        {
                    using (new FunctionTimer())
                    {
                        bool FoundTotal = false;
                        HeaderCollection = new OrderedDictionary();
                        // Columns 5 and 6 go to Account and Description. The += 2 below skips
                        // column 7, so the first database row lands in column 8.
                        int column = 5;

                        // The trial balance id is concatenated into the query as a quoted literal.
                        // UID is the mapping id, and Type is the balance category that picks a
                        // branch in the loop below.
                        string sql = "SELECT     RptLeadSheetFormat.BalanceTypePeriodMappingIntID AS UID, " +
                            "RptLeadSheetFormat.ReferencedMappingIntID, " +
                            "RptLeadSheetFormat.Description AS Name, " +
                            "RptLeadSheetFormat.Abbreviation AS Abbrev, " +
                            "RptLeadSheetFormat.Formula, " +
                            "luBalanceType.CategoryIntID as Type " +
                            "From RptLeadSheetFormat INNER JOIN " +
                            "luBalanceType ON RptLeadSheetFormat.BalanceTypeIntID = luBalanceType.BalanceTypeIntID " +
                            "Where TrialBalanceIntID = '" + (LegacyReportsGlobalVariables.gTrialBalanceIntID.ToString()) + "' " +
                            "Order By RptLeadSheetFormat.Sequence";

                        UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper g_DBIdsRS = LegacyReportsGlobalVariables.gConnectionObject.GetConnDataSetCI(sql);
                        CellInfo cell = new CellInfo { Column = column, Name = "Account", Abbrev = "Account" };
                        // Account and Description are keyed by fresh GUIDs, while database columns
                        // are keyed by the lower-cased Conversion.Str of their column number, for
                        // example " 8".
                        HeaderCollection.Add(Guid.NewGuid().ToString(), cell);
                        column += 1;
                        cell = new CellInfo { Column = column, Name = "Description", Abbrev = "Account" };
                        HeaderCollection.Add(Guid.NewGuid().ToString(), cell);
                        column += 2;
                        // Captured before the loop consumes the recordset, so the second pass
                        // rewinds only a recordset that had rows.
                        bool hasRecords = !g_DBIdsRS.EOF;
                        while (!g_DBIdsRS.EOF)
                        {
                            if ((FoundTotal && Convert.ToDouble(g_DBIdsRS["UID"]) == 1) || (FoundTotal && Convert.ToDouble(g_DBIdsRS["UID"]) == 2))
                            {
                                g_DBIdsRS.MoveNext();
                                continue;
                            }
                            // Client defined balance columns are stored without a formula; every
                            // other non-difference type also keeps its Formula text.
                            if (Convert.ToDouble(g_DBIdsRS["Type"]) == (int)TrialBalance.TrialBalanceEntity.RecordColumnType.ClientDefinedBalances)
                            {
                                cell = new CellInfo
                                {
                                    Column = column, 
                                    Name = Conversion.Str(g_DBIdsRS["UID"]), 
                                    ColumnType = Convert.ToInt32( g_DBIdsRS["Type"]), 
                                    Abbrev = Convert.ToString(g_DBIdsRS["Abbrev"])
                                };
                                HeaderCollection.Add(Conversion.Str(column).ToLower(), cell);
                            }
                            else if (Convert.ToDouble(g_DBIdsRS["Type"]) == (int)TrialBalance.TrialBalanceEntity.RecordColumnType.UnicornDifferenceColumn)
                            {
                                // Difference columns are expanded by SetHeaderCollectionForJE,
                                // which receives column by reference and can advance it.
                                HeaderCollection = LegacyReportsStaticFunctions.SetHeaderCollectionForJE(HeaderCollection, ref column);
                            }
                            else
                            {
                                cell = new CellInfo
                                {
                                    Column = column, 
                                    Name = Conversion.Str(g_DBIdsRS["UID"]), 
                                    ColumnType = Convert.ToInt32(g_DBIdsRS["Type"]), 
                                    Abbrev = Convert.ToString(g_DBIdsRS["Abbrev"]), 
                                    Formula = Convert.ToString(g_DBIdsRS["Formula"])
                                };
                                HeaderCollection.Add(Conversion.Str(column).ToLower(), cell);
                            }
                            // The last entry in the collection is stamped with this row's Type and
                            // UID. In the difference branch that is whichever entry the helper
                            // left last; in the other branches it repeats values already set.
                            var headerCollections = (CellInfo)HeaderCollection[HeaderCollection.Count - 1];
                            headerCollections.ColumnType = Convert.ToInt32(g_DBIdsRS["Type"]);
                            headerCollections.Name = Conversion.Str(g_DBIdsRS["UID"]);
                            // Each processed row advances the column by one, so with no difference
                            // rows the nth database row sits in column 7 + n.
                            column += 1;
                            g_DBIdsRS.MoveNext();
                        }
                        if (hasRecords)
                        {
                            // The second pass handles formulas containing DIF. Each positive
                            // parameter from 1 to MaxFormulaPara goes to
                            // GetCollectionForFormulaValLS together with the shared column
                            // counter; a null return keeps the current collection.
                            g_DBIdsRS.MoveFirst();
                            while (!g_DBIdsRS.EOF)
                            {
                                string sFormula = Convert.ToString(g_DBIdsRS["Formula"]);

                                if (sFormula.IndexOf("DIF") >= 0)
                                {
                                    int MaxColNum = LegacyReportsStaticFunctions.MaxFormulaPara(sFormula);
                                    for (int n = 1; n <= MaxColNum; n++)
                                    {
                                        string sTempUID = FormulaHelper.GetParameterAsInt(sFormula, n).ToString();

                                        if (Conversion.Val(sTempUID) > 0)
                                        {
                                            HeaderCollection = GetCollectionForFormulaValLS(sTempUID.ToInt32(), HeaderCollection, ref column) ?? HeaderCollection;
                                        }
                                    }
                                }
                                g_DBIdsRS.MoveNext();
                            }
                        }

                        // Closed once both passes have read the recordset.
                        g_DBIdsRS.Close();


                    }
        }
    }
}
