/*
 * Sets up the detail area of the classified subgroup report in Excel and resolves which columns
 * have to be fetched. GetCollectionForFormulaValLS walks a column's formula down through its
 * parameters and adds hidden header entries, numbered from a shared running column counter.
 * PopulateDetails writes account descriptions or grouping names from row 13, column 6 down,
 * depending on the sheet. ProcessWPRefInColumn then reads column UIDs from row 10 of the same
 * sheet and sends every type 5 column to WPRefColumnToExcel, starting at that same row 13.
 */
using Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.DAL;
using System;
using System.Collections.Specialized;
using System.Globalization;
using System.Windows.Forms;
using UpgradeHelpers.VB6.DB.ADO;

namespace Galdalin.TrialBalance.LegacyReports
{
    public partial class LegacyClassifiedSubgroupReport : LegacyReport
    {
        /// <summary>
        /// Adds a hidden CellInfo for ColumnUID and, for a DIF formula, for each column the formula
        /// refers to, numbering each new entry with iColumn and advancing it by ref. Entries
        /// already found by IsColumnInCollection are not added again. It returns null when
        /// ColumnUID is not in the Columns table, and otherwise the header collection, which may be
        /// the instance SetHeaderCollectionForJE returned.
        /// </summary>
        private OrderedDictionary GetCollectionForFormulaValLS(int ColumnUID, OrderedDictionary oHeadercollection, ref int iColumn)
        {
            OrderedDictionary result = null;
            string strPara = string.Empty;
            int lngPos = 0;
            CellInfo objCellInfo = null;
            string strTableName = "Columns";
            // The lookup goes through the cached g_oColumnsRS recordset, which is passed by ref,
            // with the second trial balance ID and connection.
            TBSearchResult objFound = g_GlobalTBSearch.Search(ref g_oColumnsRS, strTableName, "PrimaryKey", ColumnUID, LegacyReportsGlobalVariables.gTrialBalanceIntID2, LegacyReportsGlobalVariables.gConnectionObject2);
            if (objFound == null)
            {
                objFound = null;
                return result;
            }
            // Columns with a formula are handled here; the else branch handles plain type 2 and
            // type 3 columns only, and any other type without a formula adds nothing.
            if (Strings.Len(objFound.Formula) > 0)
            {
                lngPos = LegacyReportsStaticFunctions.IsColumnInCollection(oHeadercollection, objFound.UID.ToString());
                // A non-DIF formula column of any type is added here. A type 6 DIF column is left
                // out here so that it is placed after its first parameter.
                if (lngPos <= 0 && !(objFound.Type == 6 && objFound.Formula.IndexOf("DIF") >= 0))
                {
                    objCellInfo = new CellInfo();
                    objCellInfo.Column = iColumn;
                    objCellInfo.Name = objFound.UID.ToString();
                    objCellInfo.ColumnType = objFound.Type;
                    objCellInfo.Abbrev = objFound.Abbrev;
                    objCellInfo.bHidden = true;
                    // The key is the column number as given by VB Str, which puts a leading space
                    // before a non-negative number, so 7 gives " 7". The UID is stored only in
                    // Name, which is what the duplicate checks look up.
                    oHeadercollection.Add(Conversion.Str(iColumn).ToLower(), objCellInfo);
                    ((CellInfo)oHeadercollection[oHeadercollection.Count - 1]).ColumnType = objFound.Type;
                    ((CellInfo)oHeadercollection[oHeadercollection.Count - 1]).Name = objFound.UID.ToString();
                    iColumn++;
                }
                // For example, with iColumn at 20 and a type 6 DIF formula whose two parameters
                // are plain type 2 columns not yet present, parameter 1 is added at 20, the
                // formula column at 21 and parameter 2 at 22, leaving iColumn at 23.
                if (objFound.Formula.IndexOf("DIF") >= 0)
                {
                    // If MaxFormulaPara gives zero or less, the loop does not run and a type 6 DIF
                    // column never gets an entry.
                    int intMaxPara = LegacyReportsStaticFunctions.MaxFormulaPara(objFound.Formula);
                    int intParaIndex = 1;
                    while (intParaIndex <= intMaxPara)
                    {
                        strPara = Galdalin.TrialBalance.BL.TBLink.FormulaHelper.GetParameterAsInt(objFound.Formula, intParaIndex).ToString();
                        // The recursion shares the same collection and counter, so a parameter
                        // that itself has a DIF formula has its own parameters numbered before
                        // anything that follows it here.
                        result = GetCollectionForFormulaValLS(GaldalinConvert.ToInt32(strPara), oHeadercollection, ref iColumn);
                        switch (objFound.Type)
                        {
                            case 6:
                                // This checks the outer ColumnUID, which the block above leaves
                                // out for a DIF formula, so the entry that carries the formula is
                                // added once, after the first parameter.
                                if (LegacyReportsStaticFunctions.IsColumnInCollection(oHeadercollection, ColumnUID.ToString()) <= 0)
                                {
                                    objCellInfo = new CellInfo();
                                    objCellInfo.Column = iColumn;
                                    objCellInfo.Name = objFound.UID.ToString();
                                    objCellInfo.ColumnType = objFound.Type;
                                    objCellInfo.Abbrev = objFound.Abbrev;
                                    objCellInfo.Formula = objFound.Formula;
                                    objCellInfo.bHidden = true;
                                    oHeadercollection.Add(Conversion.Str(iColumn).ToLower(), objCellInfo);
                                    iColumn++;
                                }
                                break;
                            case 3:
                                // For a type 3 DIF column this runs once for each parameter, each
                                // time after that parameter's recursion.
                                oHeadercollection = LegacyReportsStaticFunctions.SetHeaderCollectionForJE(oHeadercollection, ref iColumn);
                                break;
                        }
                        intParaIndex++;
                    }
                }
            }
            else
            {
                lngPos = LegacyReportsStaticFunctions.IsColumnInCollection(oHeadercollection, objFound.UID.ToString());
                if (lngPos <= 0)
                {
                    // Type 2 gets a single hidden entry. Type 3 relies on SetHeaderCollectionForJE
                    // and then relabels the last entry in the collection with this column's type
                    // and UID.
                    switch (objFound.Type)
                    {
                        case 2:
                            objCellInfo = new CellInfo();
                            objCellInfo.Column = iColumn;
                            objCellInfo.Name = objFound.UID.ToString();
                            objCellInfo.ColumnType = objFound.Type;
                            objCellInfo.Abbrev = objFound.Abbrev;
                            objCellInfo.bHidden = true;
                            oHeadercollection.Add(Conversion.Str(iColumn).ToLower(), objCellInfo);
                            ((CellInfo)oHeadercollection[oHeadercollection.Count - 1]).ColumnType = objFound.Type;
                            ((CellInfo)oHeadercollection[oHeadercollection.Count - 1]).Name = objFound.UID.ToString();
                            iColumn++;
                            break;
                        case 3:
                            oHeadercollection = LegacyReportsStaticFunctions.SetHeaderCollectionForJE(oHeadercollection, ref iColumn);
                            ((CellInfo)oHeadercollection[oHeadercollection.Count - 1]).ColumnType = objFound.Type;
                            if (objCellInfo != null)
                            {
                                objCellInfo.bHidden = true;
                            }
                            ((CellInfo)oHeadercollection[oHeadercollection.Count - 1]).Name = objFound.UID.ToString();
                            // The counter is advanced here after SetHeaderCollectionForJE has also
                            // been given iColumn by ref.
                            iColumn++;
                            break;
                    }
                }
            }
            objFound = null;
            return oHeadercollection;
        }

        /// <summary>
        /// Queries one list for sheet number 1, 2 or 3 and writes it into Excel starting at cell
        /// row 13, column 6; any other number does nothing. It always returns null, and errors are
        /// traced and shown to the user, not thrown.
        /// </summary>
        private object PopulateDetails(int iTHSheet)
        {
            ADORecordSetHelper oRs = null;
            string sqlString = string.Empty;
            try
            {
                if (iTHSheet >= 1 && iTHSheet <= 3)
                {
                    if (iTHSheet == 1)
                    {
                        // Sheet 1 is filled only when Sheet1Bottom is at least 12, so that the
                        // block beginning at row 13 exists. Account descriptions are listed in
                        // AccountCharNo order.
                        if (Sheet1Bottom >= 12)
                        {
                            sqlString = "SELECT Description FROM Account WHERE TrialBalanceIntID = " + LegacyReportsGlobalVariables.gTrialBalanceIntID.ToString() + " Order By AccountCharNo";
                            oRs = LegacyReportsGlobalVariables.gConnectionObject.GetConnDataSetCI(sqlString);
                            // Any version string containing the character '8', such as "8.0",
                            // selects the Excel 97 transfer helper. Every other version string
                            // uses the 2000 helper with the same target cell and field.
                            if (LegacyReportsGlobalVariables.oxlAPP.Version.IndexOf('8') >= 0)
                            {
                                Range rngTarget = LegacyReportsGlobalVariables.oxlAPP.Range[(Range)LegacyReportsGlobalVariables.oxlAPP.Cells[13, 6], (Range)LegacyReportsGlobalVariables.oxlAPP.Cells[13, 6]];
                                ExcelDataTransferHelper.ADOFromAccessToExcel97(oRs, "Description", ref rngTarget);
                            }
                            else
                            {
                                Range rngTarget = LegacyReportsGlobalVariables.oxlAPP.Range[(Range)LegacyReportsGlobalVariables.oxlAPP.Cells[13, 6], (Range)LegacyReportsGlobalVariables.oxlAPP.Cells[13, 6]];
                                ExcelDataTransferHelper.ADOFromAccessToExcel2000(oRs, "Description", ref rngTarget);
                            }
                            ((UpgradeHelpers.VB6.DB.RecordSetHelper)oRs).Close();
                        }
                    }
                    else if (iTHSheet == 2)
                    {
                        // Sheet 2 lists the level 1 groupings of GroupingID, and sheet 3 below
                        // lists the level 2 ones, both in Sequence then FirstLevelIndex order.
                        sqlString = "SELECT Grouping.Name FROM Grouping WHERE GroupingLevel = 1 AND Grouping.GroupingListIntID = " + Conversion.Str(GroupingID) + " AND TrialBalanceIntID = " + LegacyReportsGlobalVariables.gTrialBalanceIntID.ToString() + " ORDER BY Grouping.Sequence, Grouping.FirstLevelIndex ";
                        oRs = LegacyReportsGlobalVariables.gConnectionObject.GetConnDataSetCI(sqlString);
                        if (LegacyReportsGlobalVariables.oxlAPP.Version.IndexOf('8') >= 0)
                        {
                            Range rngTarget = LegacyReportsGlobalVariables.oxlAPP.Range[(Range)LegacyReportsGlobalVariables.oxlAPP.Cells[13, 6], (Range)LegacyReportsGlobalVariables.oxlAPP.Cells[13, 6]];
                            ExcelDataTransferHelper.ADOFromAccessToExcel97(oRs, "Name", ref rngTarget);
                        }
                        else
                        {
                            Range rngTarget = LegacyReportsGlobalVariables.oxlAPP.Range[(Range)LegacyReportsGlobalVariables.oxlAPP.Cells[13, 6], (Range)LegacyReportsGlobalVariables.oxlAPP.Cells[13, 6]];
                            ExcelDataTransferHelper.ADOFromAccessToExcel2000(oRs, "Name", ref rngTarget);
                        }
                        ((UpgradeHelpers.VB6.DB.RecordSetHelper)oRs).Close();
                    }
                    else if (iTHSheet == 3)
                    {
                        sqlString = "SELECT Grouping.Name FROM Grouping WHERE GroupingLevel = 2 AND Grouping.GroupingListIntID = " + Conversion.Str(GroupingID) + " AND TrialBalanceIntID = " + LegacyReportsGlobalVariables.gTrialBalanceIntID.ToString() + " ORDER BY Grouping.Sequence, Grouping.FirstLevelIndex";
                        oRs = LegacyReportsGlobalVariables.gConnectionObject.GetConnDataSetCI(sqlString);
                        if (LegacyReportsGlobalVariables.oxlAPP.Version.IndexOf('8') >= 0)
                        {
                            Range rngTarget = LegacyReportsGlobalVariables.oxlAPP.Range[(Range)LegacyReportsGlobalVariables.oxlAPP.Cells[13, 6], (Range)LegacyReportsGlobalVariables.oxlAPP.Cells[13, 6]];
                            ExcelDataTransferHelper.ADOFromAccessToExcel97(oRs, "Name", ref rngTarget);
                        }
                        else
                        {
                            Range rngTarget = LegacyReportsGlobalVariables.oxlAPP.Range[(Range)LegacyReportsGlobalVariables.oxlAPP.Cells[13, 6], (Range)LegacyReportsGlobalVariables.oxlAPP.Cells[13, 6]];
                            ExcelDataTransferHelper.ADOFromAccessToExcel2000(oRs, "Name", ref rngTarget);
                        }
                        ((UpgradeHelpers.VB6.DB.RecordSetHelper)oRs).Close();
                    }
                    oRs = null;
                }
            }
            catch (Exception exc)
            {
                // A failed query or transfer ends the method here. The recordset is closed only on
                // the success paths above.
                GaldalinTrace.WriteException(exc);
                AppMessageBox.ShowError(Reflector.GetFunctionName(true), exc);
            }
            return null;
        }

        /// <summary>
        /// Scans header row 10 from column 7 through TotalCol() and treats each numeric cell as a
        /// column UID to look up. It always returns null, and iTHSheet is not read.
        /// </summary>
        private object ProcessWPRefInColumn(int iTHSheet)
        {
            string strData = string.Empty;
            TBSearchResult objFound = null;
            int intEndCol = TotalCol();
            int intColIndex = 7;
            while (intColIndex <= intEndCol)
            {
                // An empty cell gives an empty string through Convert.ToString and fails the parse
                // below, so blank header cells are skipped.
                strData = Convert.ToString(((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[10, intColIndex]).get_Value(Type.Missing));
                double dblValue = 0.0;
                if (double.TryParse(strData, NumberStyles.Any, CultureInfo.CurrentCulture.NumberFormat, out dblValue))
                {
                    string strTableName = "Columns";
                    // The search receives the cell's text and not the parsed double.
                    objFound = g_GlobalTBSearch.Search(ref g_oColumnsRS, strTableName, "PrimaryKey", strData, LegacyReportsGlobalVariables.gTrialBalanceIntID2, LegacyReportsGlobalVariables.gConnectionObject2);
                    if (objFound != null && objFound.Type == 5)
                    {
                        // Data for that column is written in the same sheet column, starting at
                        // row 13, where PopulateDetails puts the first detail row.
                        WPRefColumnToExcel(GaldalinConvert.ToInt32(strData), intColIndex, 13);
                    }
                }
                intColIndex++;
            }
            objFound = null;
            return null;
        }
    }
}
