/*
 * Builds hidden header entries for a column and the columns its formula uses, and hides empty
 * account rows and subgroups on the active Excel sheet of the classified detail report.
 * GetCollectionForFormulaValLS looks a column up by UID and adds it, and the columns its DIF
 * formula refers to, recursively. A column counter passed by reference is shared across those
 * calls. The hiding methods walk worksheet rows by the type code in column 3:
 * PerformHideLSSubGroups scans G2 subgroups until a G1 row, PerformHideLSAccount walks the account
 * rows under each subgroup, and HideAccountsDetailReport hides a single row whose value cells are
 * all empty or zero. Each step reports back through a boolean, so a whole subgroup can be hidden
 * once every account in it was hidden.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Galdalin.CommonLibrary;
using Excel = Microsoft.Office.Interop.Excel;

using PostSharp.Aspects;

using Galdalin.TrialBalance.DAL;

using System.Collections.Specialized;
using Microsoft.VisualBasic;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.BL.TBLink;

namespace Galdalin.TrialBalance.LegacyReports
{
    public partial class LegacyClassifiedDetailReport : LegacyReport
    {
        /// <summary>
        /// Adds hidden CellInfo entries for column ColumnUID, and for the columns its DIF formula
        /// refers to, into oHeadercollection. Each new entry is numbered from iColumn, and iColumn
        /// is advanced past it so the caller sees the next free column. Returns the collection,
        /// which can be a new instance when SetHeaderCollectionForJE replaces it, or null when the
        /// UID is not found.
        /// </summary>
        private OrderedDictionary GetCollectionForFormulaValLS(int ColumnUID, OrderedDictionary oHeadercollection, ref int iColumn)
        {
            try
            {
                OrderedDictionary oReturnCollection = null;
                CellInfo oColumninfo = null;

                // Get Column abbrevation
                TBSearchResult oColumnRS = g_GlobalTBSearch.Search(ref g_oColumnsRS, "Columns", "PrimaryKey", ColumnUID, LegacyReportsGlobalVariables.gTrialBalanceIntID2, LegacyReportsGlobalVariables.gConnectionObject2);
                // Get Columns
                if ((oColumnRS == null))
                {
                    // An unknown UID yields null instead of the collection; the recursive calls
                    // below ignore this return value, so a referenced column that cannot be found
                    // adds nothing.
                    oReturnCollection = null;
                }
                else
                {
                    if (((oColumnRS.Formula.Length > 0)))       // Column has formula
                    {
                        // Computed columns whose formula contains DIF are held back here so they
                        // are added in the parameter loop below; other formula columns are added
                        // straight away if their UID is not yet present.
                        if ((LegacyReportsStaticFunctions.IsColumnInCollection(oHeadercollection, oColumnRS.UID.ToString()) <= 0) && !(oColumnRS.Type == TBColumnType.ComputedColumn && oColumnRS.Formula.IndexOf("DIF") >= 0))  //add column only if it is not in the collection
                        {
                            oColumninfo = new CellInfo();
                            oColumninfo.Column = iColumn;
                            oColumninfo.Name = oColumnRS.UID.ToString();
                            oColumninfo.ColumnType = oColumnRS.Type;

                            oColumninfo.Abbrev = oColumnRS.Abbrev;
                            oColumninfo.bHidden = true;

                            // The key is the column number passed through Conversion.Str, which
                            // puts a leading space before non-negative numbers, so column 8 is
                            // stored under " 8".
                            oHeadercollection.Add(Conversion.Str(iColumn).ToLower(), oColumninfo);
                            ((CellInfo)oHeadercollection[oHeadercollection.Count - 1]).ColumnType = oColumnRS.Type;
                            ((CellInfo)oHeadercollection[oHeadercollection.Count - 1]).Name = oColumnRS.UID.ToString();
                            iColumn++;
                        }

                        // If formula contains other column(s), get them too
                        if (((oColumnRS.Formula != null) && oColumnRS.Formula.IndexOf("DIF") >= 0))
                        {
                            int iMaxPara = LegacyReportsStaticFunctions.MaxFormulaPara(oColumnRS.Formula);
                            // Formula parameters are numbered from 1, and each one is a column UID
                            // resolved by a recursive call, so nested DIF formulas pull in their
                            // own inputs before this column is placed.
                            for (int iPara = 1 ; iPara <= iMaxPara; iPara++)
                            {
                                string strUID = FormulaHelper.GetParameterAsInt(oColumnRS.Formula, iPara).ToString();
                                GetCollectionForFormulaValLS(GaldalinConvert.ToInt32(strUID), oHeadercollection, ref iColumn);
                                // If column is Journal Entry then check that it's added in the collection or not, if not then add it
                                if (oColumnRS.Type == TBColumnType.ComputedColumn)
                                {
                                    // On the first pass this adds the computed column after the
                                    // entries added for its first parameter; later passes find its
                                    // UID already present and add nothing more.
                                    if ((LegacyReportsStaticFunctions.IsColumnInCollection(oHeadercollection, ColumnUID.ToString()) <= 0))  //add column only if it is not in the collection
                                    {
                                        oColumninfo = new CellInfo();
                                        oColumninfo.Column = iColumn;
                                        oColumninfo.Name = oColumnRS.UID.ToString();
                                        oColumninfo.ColumnType = oColumnRS.Type;
                                        oColumninfo.Abbrev = oColumnRS.Abbrev;
                                        oColumninfo.Formula = oColumnRS.Formula;
                                        oColumninfo.bHidden = true;

                                        oHeadercollection.Add(Conversion.Str(iColumn).ToLower(), oColumninfo);
                                        iColumn++;
                                    }
                                }
                                else if (oColumnRS.Type == TBColumnType.JournalEntry)
                                {
                                    // For a journal entry column, SetHeaderCollectionForJE runs on
                                    // every parameter pass, and iColumn is advanced through the
                                    // reference.
                                    oHeadercollection = LegacyReportsStaticFunctions.SetHeaderCollectionForJE(oHeadercollection, ref iColumn);
                                }
                            }
                        }
                    }
                    else        // Not a computed Column
                    {
                        // Columns without a formula are added only when they are period or journal
                        // entry columns; any other type leaves the collection unchanged.
                        if ((LegacyReportsStaticFunctions.IsColumnInCollection(oHeadercollection, oColumnRS.UID.ToString()) <= 0)) //add column only if it is not in the collection
                        {
                            // Add only if its normal TBColumn Or date column
                            if ((oColumnRS.Type == TBColumnType.PeriodColumn))
                            {
                                oColumninfo = new CellInfo();
                                oColumninfo.Column = iColumn;
                                oColumninfo.Name = oColumnRS.UID.ToString();
                                oColumninfo.ColumnType = oColumnRS.Type;
                                oColumninfo.Abbrev = oColumnRS.Abbrev;
                                oColumninfo.bHidden = true;

                                oHeadercollection.Add(Conversion.Str(iColumn).ToLower(), oColumninfo);
                                ((CellInfo)oHeadercollection[oHeadercollection.Count - 1]).ColumnType = oColumnRS.Type;
                                ((CellInfo)oHeadercollection[oHeadercollection.Count - 1]).Name = oColumnRS.UID.ToString();
                                iColumn++;
                            }
                            else if (oColumnRS.Type == TBColumnType.JournalEntry)
                            {
                                // After the journal entry headers are added, the last entry is
                                // tagged with this column's type and UID, and iColumn is advanced
                                // once more here.
                                oHeadercollection = LegacyReportsStaticFunctions.SetHeaderCollectionForJE(oHeadercollection, ref iColumn);
                                ((CellInfo)oHeadercollection[oHeadercollection.Count - 1]).ColumnType = oColumnRS.Type;
                                ((CellInfo)oHeadercollection[oHeadercollection.Count - 1]).Name = oColumnRS.UID.ToString();
                                iColumn++;
                            }
                        }
                    }
                    oReturnCollection = oHeadercollection;
                }

                return oReturnCollection;
            }
            catch (System.Exception ex) { var exceptionArgs = new MethodExecutionArgs(null, null); exceptionArgs.Exception = ex; PostSharp.ImplementationDetails_c1efbdb9.AspectExceptionSupport.a261.OnException(exceptionArgs); throw; }
        }

        //Function 11- PERFORMHIDELS
        private int PerformHideLSSubGroups(Excel.Worksheet oSheet, int iRow, ref bool bAllSubGroupsHidden, bool bHideEmptyGroups, bool bHideEmptyAccount)
        {
            try
            {
                bool bAllAccountsHidden = false;
                // Starts true and is cleared only when hiding empty groups is on and some subgroup
                // keeps a visible account; with bHideEmptyGroups off it stays true.
                bAllSubGroupsHidden = true;
                string strType = GetRowType(iRow);
                // The scan ends only on a row whose column 3 reads G1, so a G1 row is expected
                // somewhere below; that row number is returned.
                while (strType != "G1")
                {
                    strType = GetRowType(iRow);
                    if (strType == "G2")
                    {
                        int iTop = iRow;
                        // The account walk starts on the row after the G2 header and returns the
                        // first row whose type is not G3, G4 or blank, setting bAllAccountsHidden
                        // for this subgroup.
                        iRow = PerformHideLSAccount(iRow + 1, ref bAllAccountsHidden, bHideEmptyAccount); // returns the last row of subgroup
                        if (bHideEmptyGroups)
                        {
                            // Example: a G2 header on row 20 with all accounts on rows 21 to 24
                            // hidden gives iRow 25; rows 20 down to whatever
                            // PerformHideLSSkipBlank returns from 25 are then hidden, header
                            // included.
                            if (bAllAccountsHidden)
                            {
                                // Skip blank lines in case of Hide empty group
                                iRow = PerformHideLSSkipBlank(oSheet, iRow);
                                ((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Rows[iTop + ":" + iRow.ToString().Trim(), Type.Missing]).Hidden = true;
                            }
                            else
                            {
                                bAllSubGroupsHidden = false;
                            }
                        }
                    }
                    // Steps past the row the account walk stopped on before reading the next type;
                    // the top of the loop reads that same row again through GetRowType.
                    iRow++;
                    strType = (string)(dynamic)((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 3]).Text.ToString();	
                }
                return iRow;
            }
            catch (System.Exception ex) { var exceptionArgs = new MethodExecutionArgs(null, null); exceptionArgs.Exception = ex; PostSharp.ImplementationDetails_c1efbdb9.AspectExceptionSupport.a262.OnException(exceptionArgs); throw; }
        }
        //END Function.

        //Function 15- PERFORMHIDELSACCOUNTS
        private int PerformHideLSAccount(int iRow, ref bool bAllAccountsHidden, bool bHideEmptyAccount)
        {
            try
            {
                // Starts true, so a block with no G3 rows counts as fully hidden.
                bAllAccountsHidden = true;
                string strType = (string)(dynamic)((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 3]).Text.ToString();
                // Blank type cells do not end the walk, so spacer rows inside a subgroup are
                // stepped over; G4 rows are passed without being checked or hidden.
                while (strType == "G3" || strType == "G4" || strType == string.Empty)
                {
                    if (strType == "G3")
                    {
                        if (bHideEmptyAccount)
                        {
                            // Only G3 rows are tested; a row that HideAccountsDetailReport leaves
                            // visible, or any G3 row when hiding is off, marks the block as not
                            // fully hidden.
                            if (HideAccountsDetailReport(iRow, Sheet1Right))
                            {
                            }
                            else
                            {
                                bAllAccountsHidden = false;
                            }
                        }
                        else
                            bAllAccountsHidden=false;
                    }
                    iRow ++;
                    strType = (string)(dynamic)((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 3]).Text.ToString();
                }
                // Returns the first row whose type is none of G3, G4 or blank, which the caller
                // treats as the end of the subgroup.
                return iRow;
            }
            catch (System.Exception ex) { var exceptionArgs = new MethodExecutionArgs(null, null); exceptionArgs.Exception = ex; PostSharp.ImplementationDetails_c1efbdb9.AspectExceptionSupport.a263.OnException(exceptionArgs); throw; }
        }
        //END Function.

        //sub hided the acounts rows which had no balances
        public bool HideAccountsDetailReport(int my_row, int lSheet1Right)
        {
            bool functionReturnValue = false;
            try
            {
                functionReturnValue = false;
				// Works on the active sheet; the value cells run from column 7 to lSheet1Right on
				// row my_row.
				Excel.Worksheet oSheet = (Excel.Worksheet)LegacyReportsGlobalVariables.oxlAPP.ActiveSheet;
                Excel.Range oSheetRange = oSheet.Range[LegacyReportsGlobalVariables.oxlAPP.Cells[my_row, 7], LegacyReportsGlobalVariables.oxlAPP.Cells[my_row, lSheet1Right]];
                int iSumNULL = Convert.ToInt32(LegacyReportsGlobalVariables.oxlAPP.WorksheetFunction.CountIf(oSheetRange, 0));
                int iSumDivide = Convert.ToInt32(LegacyReportsGlobalVariables.oxlAPP.WorksheetFunction.CountIf(oSheetRange, "#DIV/0!"));
                int iSumBlank = Convert.ToInt32(LegacyReportsGlobalVariables.oxlAPP.WorksheetFunction.CountBlank(oSheetRange));
                int iSumName = Convert.ToInt32(LegacyReportsGlobalVariables.oxlAPP.WorksheetFunction.CountIf(oSheetRange, "#Name?"));
                // The four counts must add up to the cell count of the range, lSheet1Right - 6;
                // with lSheet1Right = 12, columns 7 to 12 give 6 cells, so the row qualifies only
                // when all six are zero, blank, #DIV/0! or #Name?.
                bool bToHide = (iSumNULL + iSumBlank + iSumDivide + iSumName == (lSheet1Right - 6));
                // Outline summary rows stay visible even when empty; true is returned only when
                // the row was actually hidden here.
                if (bToHide && !Convert.ToBoolean(((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Rows[my_row, Type.Missing]).Summary))
                {
                    ((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Rows[my_row, Type.Missing]).Hidden = true;
                    functionReturnValue = true;
                }
                return functionReturnValue;
            }
            catch (System.Exception ex) { var exceptionArgs = new MethodExecutionArgs(null, null); exceptionArgs.Exception = ex; PostSharp.ImplementationDetails_c1efbdb9.AspectExceptionSupport.a264.OnException(exceptionArgs); throw; }
        }//END HideAccountsDetailReport.
    }
}
