/*
 * Fills one worksheet row of the unclassified detail report in Excel. It first derives a row key
 * from the row's cells or from the supplied group, depending on the link level. It then walks
 * every header column and either clears the cell, leaves it alone, writes a converted formula, or
 * fetches a value. Values come from a working-paper note search, from TBMatrix, or from a TBLink
 * object built for that column. The Excel application, header collection and lookup recordset are
 * shared class or global state.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Microsoft.VisualBasic;
using Galdalin.Common.UpgradeHelpers.VB6.DB;
using Galdalin.Common.UpgradeHelpers.VB6;
using Galdalin.CommonLibrary;
using Galdalin.TrialBalance.Infrastructure;
using Microsoft.CSharp;

using Galdalin.Common.UpgradeHelpers.WinAPI;
using Excel = Microsoft.Office.Interop.Excel;
namespace Galdalin.TrialBalance.LegacyReports
{
    public partial class LegacyUnclassifiedDetailReport : LegacyReport
    {
        /// <summary>
        /// Returns the value fetched for the last data column that set one, or null if no column
        /// did; formula columns and skipped or cleared columns do not change it. iType of -1 means
        /// no matrix type was given.
        /// </summary>
        private object ProcessTBLinkRow(int iLevel, int iRow, bool bShowLine, string sGroup = "", int iType = -1)
        {
            object functionReturnValue = null;
            string sARow = string.Empty;

            try
            {
                // sARow is the key for every lookup in the loop. At account level it comes from
                // column 5. For any level not listed below, it stays empty.
                if (iLevel == (int)(LegacyTBLinkType.tbtMatrixAccount))
                {
                    sARow = System.Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 5].Value);
                }
                else if (iLevel == (int)(LegacyTBLinkType.tbtMatrixGroupOfAccounts))
                {
                    // The check uppercases the cell text, so any casing of the total marker
                    // matches. Only then is the group name cut from before the marker; otherwise
                    // the caller's sGroup is used.
                    if (
                        System.Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 2].Value) != null &&
                        System.Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 2].Value).ToUpper().IndexOf("ZZZZZTOTAL") >= 0)
                        sARow = GlobalFunctions.Find_Before(System.Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 2].Value), "zzzzzTotal");
                    else
                        sARow = sGroup;
                }
                else if (iLevel == (int)(LegacyTBLinkType.tbtMatrixGroupOfGroupsFromGlobal))
                {
                    // Unlike the group-of-accounts branch, this one does not test for the marker
                    // first.
                    sARow = GlobalFunctions.Find_Before(System.Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 2].Value), "zzzzzTotal");
                }
                else if (iLevel == (int)(LegacyTBLinkType.tbtGlobalMatrix))
                {
                    sARow = sGroup;
                }
                // The loop counter is 1-based but the header collection is read 0-based, so header
                // jcol maps to index jcol - 1.
                for (int jcol = 1; jcol <= HeaderCollection.Count; jcol++)
                {
                    var hDR = (CellInfo)HeaderCollection[jcol - 1];
                    string hName = hDR.Name;

                    // The label columns are compared case-insensitively and never written to.
                    if (string.Compare(hName, "ACCOUNT", true) == 0 || string.Compare(hName, "DESCRIPTION", true) == 0)
                        continue;

                    string sFormel = hDR.Formula;
                    int nCol = hDR.Column;
                    int nColType = hDR.ColumnType;

                    // Column types 4 and 5 are blanked at the three summary levels when no matrix
                    // type was given.
                    if ((nColType == 4 && iType == -1 && (iLevel == (int)(LegacyTBLinkType.tbtGlobalMatrix) || iLevel == (int)(LegacyTBLinkType.tbtMatrixGroupOfAccounts) || iLevel == (int)(LegacyTBLinkType.tbtMatrixGroupOfGroupsFromGlobal))) ||
                        (nColType == 5 && iType == -1 && (iLevel == (int)(LegacyTBLinkType.tbtGlobalMatrix) || iLevel == (int)(LegacyTBLinkType.tbtMatrixGroupOfAccounts) || iLevel == (int)(LegacyTBLinkType.tbtMatrixGroupOfGroupsFromGlobal))))
                        LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, nCol].Value2 = string.Empty;
                    else
                    {
                        // The same column types are left untouched when a matrix type applies:
                        // tbtMatrixGlobal at any of the three summary levels, or
                        // tbtMatrixGlobalAccounts only at the group-of-groups level.
                        if ((nColType == 4 && iType == (int)(LegacyTBLinkType.tbtMatrixGlobal) && (iLevel == (int)(LegacyTBLinkType.tbtGlobalMatrix) || iLevel == (int)(LegacyTBLinkType.tbtMatrixGroupOfAccounts) || iLevel == (int)(LegacyTBLinkType.tbtMatrixGroupOfGroupsFromGlobal))) ||
                           (nColType == 4 && iType == (int)(LegacyTBLinkType.tbtMatrixGlobalAccounts) && iLevel == (int)(LegacyTBLinkType.tbtMatrixGroupOfGroupsFromGlobal)) ||
                           (nColType == 5 && iType == (int)(LegacyTBLinkType.tbtMatrixGlobal) && (iLevel == (int)(LegacyTBLinkType.tbtGlobalMatrix) || iLevel == (int)(LegacyTBLinkType.tbtMatrixGroupOfAccounts) || iLevel == (int)(LegacyTBLinkType.tbtMatrixGroupOfGroupsFromGlobal))) ||
                           (nColType == 5 && iType == (int)(LegacyTBLinkType.tbtMatrixGlobalAccounts) && iLevel == (int)(LegacyTBLinkType.tbtMatrixGroupOfGroupsFromGlobal)))
                            continue;

                        if (!string.IsNullOrEmpty(sFormel))
                        {
                            // Total-line styling applies only to levels below 3, and only when the
                            // caller asks for lines.
                            if (bShowLine)
                                if (iLevel < 3)
                                    LegacyReportsStaticFunctions.SetTotalLine(iLevel, LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, nCol]);
                            LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, nCol].NumberFormat = "#,##0.00_);[Red](#,##0.00)";

                            // The formula is converted and written only when the text after DIFF
                            // is not the literal "(,)". A PDIFF formula also contains DIFF, so it
                            // passes this check and then gets a percentage format in place of the
                            // currency format.
                            if ((GlobalFunctions.FindAfter(sFormel, "DIFF") != "(,)"))
                            {
                                LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, nCol].Formula = LegacyReportsStaticFunctions.EPFormulaToExcelFormula(iRow, nCol, sFormel);
                                if (sFormel.IndexOf("PDIFF") >= 0)
                                    LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, nCol].NumberFormat = "_(* #,##0.00%_);[Red]_(* (#,##0.00%);_(0.00%_);@";
                            }
                        }
                        else
                        {
                            double dData = 0;
                            // A header name that parses as a number in the current culture is a
                            // code column. Any other name is treated as a balance-type name and
                            // goes to the TBLink branch below.
                            if (double.TryParse(hName, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.CurrentCulture.NumberFormat, out dData))
                            {

                                // Type 5 cells are set to text format before anything is written.
                                if (nColType == 5)
                                    LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, nCol].NumberFormat = "@";

                                string sCode = hName;

                                // The lookup name becomes the abbreviation followed by the code in
                                // brackets. For example, abbreviation B and header 105 give
                                // "B[105]". The bare code is kept in sCode for the searches.
                                hName = hDR.Abbrev + "[" + hName + "]";
                                if (hName.IndexOf("WPRef") >= 0)
                                {
                                    const string TABLE_NAME = "WPRef_Text";

                                    // The search is keyed by the row key and the numeric code. The
                                    // shared recordset is passed by reference, so the search can
                                    // reuse or replace it between calls. A miss yields an empty
                                    // string rather than null.
                                    var oWPRef = g_GlobalTBSearch.Search(ref g_oWPRef_TextRS,
                                        TABLE_NAME, "Report", sARow, sCode, LegacyReportsGlobalVariables.gTrialBalanceIntID2,
                                        LegacyReportsGlobalVariables.gConnectionObject2);

                                    if ((oWPRef != null))
                                    {
                                        functionReturnValue = oWPRef.Note;
                                    }
                                    else
                                    {
                                        functionReturnValue = string.Empty;
                                    }
                                }
                                else
                                {
                                    // Without the matrix dictionary, the value defaults to 0 and
                                    // TBMatrix is not called.
                                    if (g_oMatrixSheet4Dictionary == null)
                                    {
                                        functionReturnValue = 0;
                                    }
                                    else
                                        functionReturnValue = TBMatrix(iRow, nCol, GaldalinConvert.ToInt32(sCode), sARow);
                                }
                                // Non-text columns are rewritten only when the current formula
                                // text differs from the new value. When it does, balance
                                // formatting is tracked and the cell is right-aligned. An
                                // unchanged cell keeps its existing alignment.
                                if (nColType != 5)
                                {
                                    if (System.Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, nCol].Formula) != System.Convert.ToString(functionReturnValue))
                                    {
                                        LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, nCol].Formula = functionReturnValue;
                                        LegacyReportsStaticFunctions.TrackFormat(iRow, nCol, InternalEnums.enumFormatType.eFormatTypeBalance);
                                        LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, nCol].HorizontalAlignment = Excel.Constants.xlRight;
                                    }
                                }
                                else if (iLevel == (int)(LegacyTBLinkType.tbtMatrixAccount))
                                {
                                    // Text columns keep their value only at account level. Here
                                    // the comparison uses object equality, not string conversion.
                                    if (!LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, nCol].Formula.Equals(functionReturnValue))
                                    {
                                        LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, nCol].Formula = functionReturnValue;
                                    }

                                    LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, nCol].HorizontalAlignment = Excel.Constants.xlRight;
                                }
                                else
                                {
                                    // At other levels a text column is cleared, even though a
                                    // value was fetched.
                                    LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, nCol].Formula = string.Empty;
                                }
                            }
                            else
                            {
                                // A TBLink is built for the row's level and for the binder named
                                // by the open workbook. It is filtered by trial balance, grouping,
                                // the period mapping derived from the header name and the row key,
                                // and its Value is read before the context is disposed.
                                using (var bc = Galdalin.TrialBalance.BL.Context.Instance)
                                {
                                    var tbc = Galdalin.TrialBalance.BL.TBLink.TBLinkFactory.CreateTBLink(((Galdalin.TrialBalance.BL.TBLink.TBLinkType)(iLevel)),
                                      bc.GetBinder((Galdalin.TrialBalance.Infrastructure.BinderGuid)Galdalin.TrialBalance.BL.Office.TBLink.TBLinkOfficeStaticFunctions.GetBinderGuid(LegacyReportsGlobalVariables.oxlAPP)));
                                    tbc.TrialBalanceName = LegacyReportsGlobalVariables.TrialBalanceName;
                                    tbc.GroupingListIntID = GroupingID;
                                    tbc.BalanceTypePeriodMappingIntID = Galdalin.TrialBalance.BL.TBLink.TBLinkFactory.GetBalanceTypePeriodMappingIntID(hName);
                                    tbc.Target = sARow;
                                    functionReturnValue = tbc.Value;
                                }
                                LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, nCol].NumberFormat = "#,##0.00_);[Red](#,##0.00)";
                                LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, nCol].Formula = functionReturnValue;
                                // Values from this branch are always rewritten and centred, unlike
                                // code columns, which are right-aligned and written only on
                                // change.
                                LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, nCol].HorizontalAlignment = Excel.Constants.xlCenter;

                            }
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                // The bare rethrow keeps the original stack trace; nothing is logged or recovered
                // here.
                throw;
            }

            return functionReturnValue;
        }

    }
}
