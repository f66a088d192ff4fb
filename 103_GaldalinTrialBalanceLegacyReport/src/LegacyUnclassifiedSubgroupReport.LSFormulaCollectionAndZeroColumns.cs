/*
 * Builds and fills the hidden helper columns of a trial-balance worksheet in Excel.
 * GetCollectionForFormulaValLS looks up a column by its key in the Columns table and appends
 * hidden CellInfo entries to an ordered header collection. For formulas containing "DIF" it
 * recurses into the operand columns, and a shared iColumn counter passed by reference hands out
 * the next sheet column. SetZeroToColumns walks the column keys in row 10 of the active sheet from
 * column C and seeds type 2 and type 6 columns with a zero filled down over a row band chosen by
 * iType. Both methods pass any exception to a PostSharp aspect handler and then rethrow it.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using PostSharp.Aspects;
using Microsoft.Office.Interop.Excel;
using Galdalin.TrialBalance.DAL;
using System;
using System.Collections.Specialized;
using System.Globalization;
using System.Runtime.CompilerServices;

namespace Galdalin.TrialBalance.LegacyReports {
    public partial class LegacyUnclassifiedSubgroupReport : LegacyReport {

        /// <summary>
        /// Adds to oHeadercollection the hidden entries needed for column ColumnUID, and for DIF
        /// formulas those of its operand columns, advancing iColumn as entries are placed. Returns
        /// the same collection, or null when ColumnUID is not found in the Columns table.
        /// </summary>
        private OrderedDictionary GetCollectionForFormulaValLS(int ColumnUID, OrderedDictionary oHeadercollection, ref int iColumn) {
            OrderedDictionary result;
            try {
                OrderedDictionary oParamCollection = null;
                string strPara = string.Empty;
                int lngPos = 0;
                CellInfo cellInfo = null;
                string strTableName = "Columns";
                TBSearchResult tBSearchResult = g_GlobalTBSearch.Search(ref g_oColumnsRS, strTableName, "PrimaryKey", ColumnUID, LegacyReportsGlobalVariables.gTrialBalanceIntID2, LegacyReportsGlobalVariables.gConnectionObject2);
                // A missing column returns oParamCollection, which is still null at this point, so
                // the caller gets null rather than the header collection.
                if (tBSearchResult == null) {
                    tBSearchResult = null;
                    result = oParamCollection;
                } else {
                    // CompareString against the empty string is greater than zero only for a
                    // non-empty formula, so blank formulas take the else branch below.
                    if (Operators.CompareString(tBSearchResult.Formula, string.Empty, false) > 0) {
                        // A position greater than zero means the key is already present; this
                        // guard keeps a column referenced by several formulas from getting a
                        // second hidden entry.
                        lngPos = LegacyReportsStaticFunctions.IsColumnInCollection(oHeadercollection, Conversions.ToString(tBSearchResult.UID));
                        // Type 6 columns with a DIF formula are skipped here because the loop
                        // below adds them itself, with their formula, after their first operand is
                        // processed.
                        if (lngPos <= 0 && !(tBSearchResult.Type == 6 && tBSearchResult.Formula.IndexOf("DIF") >= 0)) {
                            cellInfo = new CellInfo();
                            cellInfo.Column = iColumn;
                            cellInfo.Name = Conversions.ToString(tBSearchResult.UID);
                            cellInfo.ColumnType = tBSearchResult.Type;
                            cellInfo.Abbrev = tBSearchResult.Abbrev;
                            cellInfo.bHidden = true;
                            // The key is the column number made by Str, which puts a leading space
                            // before non-negative numbers, so column 20 is keyed " 20"; the column
                            // UID is kept in CellInfo.Name.
                            oHeadercollection.Add(RuntimeHelpers.GetObjectValue(Conversions.ToString(Conversion.Str(iColumn)).ToLower()), RuntimeHelpers.GetObjectValue(cellInfo));
                            ((CellInfo)RuntimeHelpers.GetObjectValue(oHeadercollection[oHeadercollection.Count - 1])).ColumnType = tBSearchResult.Type;
                            ((CellInfo)RuntimeHelpers.GetObjectValue(oHeadercollection[oHeadercollection.Count - 1])).Name = Conversions.ToString(tBSearchResult.UID);
                            // iColumn is shared with the caller through ref, so the next entry,
                            // here or in a recursive call, takes the following sheet column.
                            iColumn++;
                        }
                        // Example: a type 6 DIF column with two absent operands A and B, both type
                        // 2 without formulas, starting at iColumn 20, yields A at 20, the DIF
                        // column at 21 and B at 22, leaving iColumn at 23.
                        if (tBSearchResult.Formula.IndexOf("DIF") >= 0) {
                            int intMaxPara = LegacyReportsStaticFunctions.MaxFormulaPara(tBSearchResult.Formula);
                            // lngPos is reused here as the parameter index, running
                            // 1..MaxFormulaPara. If the formula has no parameters, the loop body
                            // never runs.
                            lngPos = 1;
                            while (lngPos <= intMaxPara) {
                                // Each parameter is read as an integer column key, turned into a
                                // string, and converted back to an integer for the recursive call.
                                strPara = Conversions.ToString(Galdalin.TrialBalance.BL.TBLink.FormulaHelper.GetParameterAsInt(tBSearchResult.Formula, lngPos));
                                // The recursive call can add entries and advance iColumn, so an
                                // operand's columns are placed before anything added later in this
                                // same iteration.
                                oParamCollection = GetCollectionForFormulaValLS(Galdalin.CommonLibrary.GaldalinConvert.ToInt32(strPara), oHeadercollection, ref iColumn);
                                if (tBSearchResult.Type == 6) {
                                    // This check uses ColumnUID rather than the looked-up UID;
                                    // once the first iteration adds the column, later iterations
                                    // find it and add nothing.
                                    if (LegacyReportsStaticFunctions.IsColumnInCollection(oHeadercollection, Conversions.ToString(ColumnUID)) <= 0) {
                                        cellInfo = new CellInfo();
                                        cellInfo.Column = iColumn;
                                        cellInfo.Name = Conversions.ToString(tBSearchResult.UID);
                                        cellInfo.ColumnType = tBSearchResult.Type;
                                        cellInfo.Abbrev = tBSearchResult.Abbrev;
                                        cellInfo.Formula = tBSearchResult.Formula;
                                        cellInfo.bHidden = true;
                                        oHeadercollection.Add(RuntimeHelpers.GetObjectValue(Conversions.ToString(Conversion.Str(iColumn)).ToLower()), RuntimeHelpers.GetObjectValue(cellInfo));
                                        iColumn++;
                                    }
                                } else if (tBSearchResult.Type == 3) {
                                    // For type 3 columns the journal-entry header helper runs once
                                    // per parameter, and the collection it returns is the one used
                                    // from here on.
                                    oHeadercollection = LegacyReportsStaticFunctions.SetHeaderCollectionForJE(oHeadercollection, ref iColumn);
                                }
                                lngPos++;
                            }
                        }
                    } else {
                        // Columns without a formula are handled only when not yet in the
                        // collection; types other than 2 and 3 add nothing.
                        lngPos = LegacyReportsStaticFunctions.IsColumnInCollection(oHeadercollection, Conversions.ToString(tBSearchResult.UID));
                        if (lngPos <= 0) {
                            if (tBSearchResult.Type == 2) {
                                cellInfo = new CellInfo();
                                cellInfo.Column = iColumn;
                                cellInfo.Name = Conversions.ToString(tBSearchResult.UID);
                                cellInfo.ColumnType = tBSearchResult.Type;
                                cellInfo.Abbrev = tBSearchResult.Abbrev;
                                cellInfo.bHidden = true;
                                oHeadercollection.Add(RuntimeHelpers.GetObjectValue(Conversions.ToString(Conversion.Str(iColumn)).ToLower()), RuntimeHelpers.GetObjectValue(cellInfo));
                                ((CellInfo)RuntimeHelpers.GetObjectValue(oHeadercollection[oHeadercollection.Count - 1])).ColumnType = tBSearchResult.Type;
                                ((CellInfo)RuntimeHelpers.GetObjectValue(oHeadercollection[oHeadercollection.Count - 1])).Name = Conversions.ToString(tBSearchResult.UID);
                                iColumn++;
                            } else if (tBSearchResult.Type == 3) {
                                // After the journal-entry helper adds its entries, the last one is
                                // stamped with this column's type and UID, and iColumn then
                                // advances once more.
                                oHeadercollection = LegacyReportsStaticFunctions.SetHeaderCollectionForJE(oHeadercollection, ref iColumn);
                                ((CellInfo)RuntimeHelpers.GetObjectValue(oHeadercollection[oHeadercollection.Count - 1])).ColumnType = tBSearchResult.Type;
                                if (cellInfo != null) {
                                    cellInfo.bHidden = true;
                                }
                                ((CellInfo)RuntimeHelpers.GetObjectValue(oHeadercollection[oHeadercollection.Count - 1])).Name = Conversions.ToString(tBSearchResult.UID);
                                iColumn++;
                            }
                        }
                    }
                    tBSearchResult = null;
                    // Both the formula and the no-formula paths return the header collection, also
                    // when nothing was added to it.
                    result = oHeadercollection;
                }
                return result;
            } catch (Exception ex) {
                // The exception is wrapped in MethodExecutionArgs with no instance or arguments
                // and handed to the aspect's OnException; the bare throw then rethrows it with its
                // original stack trace.
                MethodExecutionArgs methodExecutionArgs = new MethodExecutionArgs(null, null);
                methodExecutionArgs.Exception = ex;
                PostSharp.ImplementationDetails_c1efbdb9.AspectSupport.GetCollectionForFormulaValLSAspect.OnException(methodExecutionArgs);
                throw;
            }
        }
        /// <summary>
        /// Seeds each type 2 and type 6 column of the active sheet with zero over a row band chosen
        /// by iType, and for types 1 to 3 writes a label into column C; it always returns null.
        /// </summary>
        private object SetZeroToColumns(int iType) {
            try {
                TBSearchResult tBSearchResult = null;
                string sFillRange = string.Empty;
                int iEndRow = 0;
                int iStartRow = 0;
                // Scanning starts at column 3 (C), where row 10 may hold a non-numeric value
                // instead of a column key.
                int iCol = 3;
                // iType picks the start row (iStartRow) and end row (iEndRow) for the fill. Types 1-3 start
                // at row 13 and end at Sheet1Bottom + 1. Types 5-7 start at row 14 and end at
                // Sheet1Bottom + 2. Type 4 and every other value start at row 14 and end at
                // Sheet1Bottom.
                switch (iType) {
                    case 1:
                    case 2:
                    case 3:
                        iEndRow = Sheet1Bottom + 1;
                        iStartRow = 13;

                        break;
                    case 4:
                        iEndRow = Sheet1Bottom;
                        iStartRow = 14;

                        break;
                    default:
                        switch (iType) {
                            case 5:
                            case 6:
                            case 7:
                                iStartRow = 14;
                                iEndRow = Sheet1Bottom + 2;

                                break;
                            default:
                                iEndRow = Sheet1Bottom;
                                iStartRow = 14;

                                break;
                        }

                        break;
                }
                // Row 10 holds the column keys; an empty cell converts to an empty string, which
                // fails the numeric parse below.
                string sColumnUID = Convert.ToString(((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[10, iCol]).Value);
                // The scan stops at the first "-1" marker in row 10 or on reaching column 255,
                // whichever comes first.
                while (sColumnUID != "-1" && iCol < 255) {
                    double dColumnUID = 0.0;
                    // Parsing uses the current culture with NumberStyles.Any; the parsed number
                    // only tests the cell, and the original string is the search key.
                    if (double.TryParse(sColumnUID, NumberStyles.Any, NumberFormatInfo.CurrentInfo, out dColumnUID)) {
                        string strTableName = "Columns";
                        tBSearchResult = g_GlobalTBSearch.Search(ref g_oColumnsRS, strTableName, "PrimaryKey", sColumnUID, LegacyReportsGlobalVariables.gTrialBalanceIntID2, LegacyReportsGlobalVariables.gConnectionObject2);
                        // Only columns of type 2 or type 6 get zeros; other types and failed
                        // lookups leave the column untouched.
                        if (tBSearchResult != null && (tBSearchResult.Type == 2 || tBSearchResult.Type == 6)) {
                            ((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iStartRow, iCol]).Value2 = 0;
                            ((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iStartRow, iCol]).Select();
                            // Both addresses share one column letter, so they differ only when
                            // iStartRow and iEndRow differ; when they match, the seeded cell is
                            // left without a fill.
                            if (Operators.CompareString(LegacyReportsStaticFunctions.NumToXlLetter(iCol) + Conversions.ToString(iStartRow).Trim(), LegacyReportsStaticFunctions.NumToXlLetter(iCol) + Conversions.ToString(iEndRow).Trim(), false) != 0) {
                                // Example: iCol = 5, iStartRow = 14, iEndRow = 40 gives the range
                                // "E14:E40". AutoFill needs the selected source cell to be the
                                // top-left cell of this range.
                                sFillRange = LegacyReportsStaticFunctions.NumToXlLetter(iCol) + Conversions.ToString(iStartRow).Trim() + ":" + LegacyReportsStaticFunctions.NumToXlLetter(iCol) + Conversions.ToString(iEndRow).Trim();
                                ((Range)LegacyReportsGlobalVariables.oxlAPP.Selection).AutoFill(LegacyReportsGlobalVariables.oxlAPP.Range[sFillRange, Type.Missing], XlAutoFillType.xlFillDefault);
                            }
                        }
                        tBSearchResult = null;
                    } else {
                        // Non-numeric row-10 values are acted on only in column C; in later
                        // columns they are passed over.
                        if (iCol == 3) {
                            // Type 1 writes "G3", type 2 "G1" and type 3 "G2"; any other type
                            // keeps the cell's existing value, which is still selected and copied
                            // down below.
                            switch (iType) {
                                case 1:
                                    ((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iStartRow, iCol]).Value2 = "G3";

                                    break;
                                case 2:
                                    ((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iStartRow, iCol]).Value2 = "G1";

                                    break;
                                default:
                                    if (iType == 3) {
                                        ((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iStartRow, iCol]).Value2 = "G2";
                                    }

                                    break;
                            }
                            ((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iStartRow, iCol]).Select();
                            // Unlike the numeric branch, this fill uses xlFillCopy, so the same
                            // text is repeated down the column instead of being extended as a
                            // series.
                            if (Operators.CompareString(LegacyReportsStaticFunctions.NumToXlLetter(iCol) + Conversions.ToString(iStartRow).Trim(), LegacyReportsStaticFunctions.NumToXlLetter(iCol) + Conversions.ToString(iEndRow).Trim(), false) != 0) {
                                sFillRange = LegacyReportsStaticFunctions.NumToXlLetter(iCol) + Conversions.ToString(iStartRow).Trim() + ":" + LegacyReportsStaticFunctions.NumToXlLetter(iCol) + Conversions.ToString(iEndRow).Trim();
                                ((Range)LegacyReportsGlobalVariables.oxlAPP.Selection).AutoFill(LegacyReportsGlobalVariables.oxlAPP.Range[sFillRange, Type.Missing], XlAutoFillType.xlFillCopy);
                            }
                        }
                    }
                    // iCol is advanced before the next row-10 cell is read, so the loop condition
                    // always tests the column that will be processed next.
                    iCol = iCol + 1;
                    sColumnUID = Convert.ToString(((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[10, iCol]).Value);
                }
                // Nothing is computed as a result; the effect of the call is the changes made to
                // the sheet.
                return null;
            } catch (Exception ex) {
                MethodExecutionArgs methodExecutionArgs = new MethodExecutionArgs(null, null);
                methodExecutionArgs.Exception = ex;
                PostSharp.ImplementationDetails_c1efbdb9.AspectSupport.SetZeroToColumnsAspect.OnException(methodExecutionArgs);
                throw;
            }
        }
    }
}
