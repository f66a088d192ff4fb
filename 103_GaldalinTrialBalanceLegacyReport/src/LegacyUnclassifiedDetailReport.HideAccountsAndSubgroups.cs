/*
 * Hides or reveals rows on a sheet of this Excel report and builds the ordered header collection
 * that describes its columns. PerformHideAccountFunction selects a sheet and measures its used
 * range. It then rebuilds HeaderCollection from the lead-sheet format rows and walks the rows from
 * 13 downward, writing account-detail UIDs into column 1 and setting the hidden state of group
 * rows. SetHeaderCollectionFromDBLS lays out one entry per format row, then follows DIF formulas
 * through GetCollectionForFormulaValLS, which recursively appends hidden helper columns for their
 * parameters. PerformHideSubgroupsForOneGroup walks the G2 subgroups of one group until the next
 * G1 row and hides subgroups left with no visible accounts.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.BL.TBLink;
using Galdalin.TrialBalance.DAL;
using UpgradeHelpers.VB6.DB;
using UpgradeHelpers.VB6.DB.ADO;

namespace Galdalin.TrialBalance.LegacyReports
{
    public partial class LegacyUnclassifiedDetailReport : LegacyReport
    {
        /// <summary>
        /// When bHide is true, each row from 13 down gets column 1 overwritten with the UID found
        /// for the key in column 5, and rows labelled G1, G2 or G3 in column 3 have their hidden
        /// state set from HideAccounts. When false, every row is unhidden. iType is not read here,
        /// and any exception is traced and swallowed, leaving rows as far as they were processed.
        /// </summary>
        private void PerformHideAccountFunction(bool bHide, int iSheet, int iType)
        {
            try
            {
                // Selecting the sheet first matters because EndOfCol and EndOfRow2 receive null
                // and every Cells access goes through the application object, so they all act on
                // the active sheet.
                LegacyReportsGlobalVariables.oxlAPP.Sheets[iSheet].Select(Type.Missing);

                _sheet1Right = LegacyReportsStaticFunctions.EndOfCol(null);

                _sheet1Bottom = LegacyReportsStaticFunctions.EndOfRow2(null);

                // The header collection is rebuilt before any row is touched, and the method's
                // return value is ignored.
                SetHeaderCollectionFromDBLS();

                int iRow = 13;

                string sRowType = Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 1].Value);

                // Sheets whose last used row is 10 or less are left as they are, in the unhide
                // mode as well.
                if (_sheet1Bottom > 10)
                {
                    if (bHide)
                    {
                        // The test sees the value read in the previous iteration, so the "-4" row
                        // itself is still processed. For example, if row 20 holds "-4", rows 13 to
                        // 20 are handled and row 21 is not. If row 13 already holds it, no row is
                        // processed.
                        while (sRowType != "-4")
                        {
                            sRowType = Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 1].Value);

                            // The bottom check comes after the read but before any write, so the
                            // row just past _sheet1Bottom is never changed.
                            if (_sheet1Bottom < iRow)
                            {
                                break;
                            }

                            string sColumnType =
                                Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 3].Value);

                            string sParentAccount =
                                Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 5].Value);

                            // The column 5 text is converted to an integer and looked up by
                            // primary key against the second trial-balance id and connection. The
                            // recordset is passed by ref, so Search can replace it.
                            TBSearchResult tbSearchResult =
                                g_GlobalTBSearch.Search(ref g_oAccountDetailRS, "AccountDetail", "PrimaryKey",
                                    GaldalinConvert.ToInt32(sParentAccount), LegacyReportsGlobalVariables.gTrialBalanceIntID2,
                                    LegacyReportsGlobalVariables.gConnectionObject2);

                            // With no match, column 1 keeps its original value.
                            if (tbSearchResult != null)
                            {
                                LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 1].Value2 = tbSearchResult.UID;
                            }

                            // Rows with any other label in column 3 keep whatever hidden state
                            // they already had.
                            if (sColumnType == "G1" || sColumnType == "G2" || sColumnType == "G3")
                            {
                                SetRowHidden(iRow, LegacyReportsStaticFunctions.HideAccounts(iRow, _sheet1Right));
                            }

                            iRow++;
                        }
                    }
                    else
                    {
                        // Selecting all cells and unhiding EntireRow reveals every row on the
                        // active sheet, not just the report range.
                        LegacyReportsGlobalVariables.oxlAPP.Cells.Select();
                        LegacyReportsGlobalVariables.oxlAPP.Selection.EntireRow.Hidden = false;
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

        }

        /// <summary>
        /// This sub gets the headers for th xl sheet.
        /// </summary>
        private object SetHeaderCollectionFromDBLS()
        {
            string sValLS = string.Empty;

            string sValue = string.Empty;

            // When mBeginColHidden is true, format rows with UID 1 or 2 get no header entry and do
            // not advance iColumn.
            bool bFCCreport = mBeginColHidden;

            // The collection is replaced rather than cleared. The two fixed leading entries use
            // GUID keys, so they cannot collide with the column-number keys used for every later
            // entry.
            HeaderCollection = new OrderedDictionary();

            int iColumn = 5;

            // Entries are added in the order of RptLeadSheetFormat.Sequence, so that sequence
            // decides the column positions.
            string sSelLS =
                "SELECT     RptLeadSheetFormat.BalanceTypePeriodMappingIntID AS UID, RptLeadSheetFormat.ReferencedMappingIntID, RptLeadSheetFormat.Description AS Name, RptLeadSheetFormat.Abbreviation AS Abbrev, RptLeadSheetFormat.Formula, luBalanceType.CategoryIntID as Type, RptLeadSheetFormat.Sequence From RptLeadSheetFormat INNER JOIN luBalanceType ON RptLeadSheetFormat.BalanceTypeIntID = luBalanceType.BalanceTypeIntID Where TrialBalanceIntID = '" +
                LegacyReportsGlobalVariables.gTrialBalanceIntID + "' Order By RptLeadSheetFormat.Sequence";

            ADORecordSetHelper rsLS = LegacyReportsGlobalVariables.gConnectionObject.GetConnDataSetCI(sSelLS);

            // Account sits at column 5 and Description at 6, both with Abbrev "Account". The += 2
            // below makes the first format column 8, leaving column 7 without an entry.
            CellInfo m_oCI = new CellInfo();
            m_oCI.Column = iColumn;
            m_oCI.Name = "Account";
            m_oCI.Abbrev = "Account";
            HeaderCollection.Add(Guid.NewGuid().ToString(), m_oCI);
            iColumn++;
            m_oCI = new CellInfo();
            m_oCI.Column = iColumn;
            m_oCI.Name = "Description";
            m_oCI.Abbrev = "Account";
            HeaderCollection.Add(Guid.NewGuid().ToString(), m_oCI);
            iColumn += 2;
            while (!rsLS.EOF)
            {
                if ((bFCCreport && Convert.ToDouble(rsLS["UID"]) == 1) || (bFCCreport && Convert.ToDouble(rsLS["UID"]) == 2))
                {
                    //these columns are to be always hidden
                }
                else
                {
                    // Type 2 rows get an entry without a formula, type 3 rows are expanded by
                    // SetHeaderCollectionForJE, and every other type carries its Formula.
                    if (Convert.ToDouble(rsLS["Type"]) == 2)
                    {
                        m_oCI = new CellInfo();
                        m_oCI.Column = iColumn;
                        m_oCI.Name = Conversion.Str(rsLS["UID"]);
                        m_oCI.ColumnType = Convert.ToInt32(rsLS["Type"]);
                        m_oCI.Abbrev = Convert.ToString(rsLS["Abbrev"]);
                        // Conversion.Str puts a leading space before a positive number, so column
                        // 8 is keyed " 8". Any lookup by key must build it the same way.
                        HeaderCollection.Add(Conversion.Str(iColumn).ToLower(), m_oCI);
                    }
                    else if (Convert.ToDouble(rsLS["Type"]) == 3)
                    {
                        HeaderCollection = LegacyReportsStaticFunctions.SetHeaderCollectionForJE(HeaderCollection, ref iColumn);
                    }
                    else
                    {
                        m_oCI = new CellInfo();
                        m_oCI.Column = iColumn;
                        m_oCI.Name = Conversion.Str(rsLS["UID"]);
                        m_oCI.ColumnType = Convert.ToInt32(rsLS["Type"]);
                        m_oCI.Abbrev = Convert.ToString(rsLS["Abbrev"]);
                        m_oCI.Formula = Convert.ToString(rsLS["Formula"]);
                        HeaderCollection.Add(Conversion.Str(iColumn).ToLower(), m_oCI);
                    }
                    // The last entry is re-stamped with this row's Type and UID. For type 3, that
                    // entry is whatever SetHeaderCollectionForJE appended last. For example, with
                    // three format rows of types 2, 1 and 2 and no skipped UIDs, entries land at
                    // columns 8, 9 and 10.
                    CellInfo cInfo = (CellInfo)HeaderCollection[HeaderCollection.Count - 1];

                    cInfo.ColumnType = Convert.ToInt32(rsLS["Type"]);

                    cInfo.Name = Conversion.Str(rsLS["UID"]);

                    iColumn++;
                }
                rsLS.MoveNext();
            }

            // The second pass runs only if the recordset returned any rows; it rewinds to the
            // first row before scanning the formulas.
            if (rsLS.RecordCount > 0)
            {
                rsLS.MoveFirst();
                while (!rsLS.EOF)
                {
                    sValLS = Convert.ToString(rsLS["Formula"]);
                    // Only formulas containing DIF are expanded. Each parameter from 1 to
                    // MaxFormulaPara is read as an integer, and only positive values are looked
                    // up.
                    if (sValLS.IndexOf("DIF") >= 0)
                    {
                        int iMaxFormulaPara = LegacyReportsStaticFunctions.MaxFormulaPara(sValLS);
                        for (var iIndex = 1;
                             iIndex <= iMaxFormulaPara;
                             iIndex++)
                        {
                            sValue = FormulaHelper.GetParameterAsInt(sValLS, iIndex).ToString();
                            if (Conversion.Val(sValue) > 0)
                            {
                                // iColumn continues from where the first pass ended, so helper
                                // columns found here are placed to the right of all format
                                // columns.
                                HeaderCollection = GetCollectionForFormulaValLS(GaldalinConvert.ToInt32(sValue),
                                    HeaderCollection, ref iColumn) ?? HeaderCollection;
                            }
                        }
                    }
                    rsLS.MoveNext();
                }
            }
            //make sure to cloe rs
            rsLS.Close();

            // The result is always null. Callers get the layout through the HeaderCollection field
            // instead.
            return null;
        }

        /// <summary>
        /// This sub gets the headers for the xl sheet.
        /// </summary>
        /// <param name="ColumnUID"></param>
        /// <param name="oHeadercollection"></param>
        /// <param name="iColumn"></param>
        private OrderedDictionary GetCollectionForFormulaValLS(int ColumnUID, OrderedDictionary oHeadercollection,
            ref int iColumn)
        {
            // The method returns null when the column UID is not found. The caller then keeps the
            // collection it is building.
            OrderedDictionary hc = null;
            var sValLS = string.Empty;
            var iRow = 0;
            CellInfo m_oCI = null;

            const string TABLE_NAME = "Columns";

            // The column UID is looked up in the Columns table, and its Formula, Type, Abbrev and
            // UID decide what is appended.
            TBSearchResult searchResult = g_GlobalTBSearch.Search(ref g_oColumnsRS, TABLE_NAME, "PrimaryKey",
                ColumnUID, LegacyReportsGlobalVariables.gTrialBalanceIntID2, LegacyReportsGlobalVariables.gConnectionObject2);

            if (searchResult == null)
            {
                searchResult = null;

                return hc;
            }

            // Columns with a formula are added, if needed, and their DIF parameters expanded.
            // Columns without one go to the else branch, which handles only types 2 and 3.
            if (searchResult.Formula.Length > 0)
            {
                // IsColumnInCollection returns a positive value when the UID is already present.
                // That value is what prevents the same helper column being added twice when
                // several formulas share it. A type 6 DIF column is left to the type 6 branch
                // below, which adds it with its formula.
                iRow = LegacyReportsStaticFunctions.IsColumnInCollection(oHeadercollection, searchResult.UID.ToString());
                if (iRow > 0 || (searchResult.Type == 6 && searchResult.Formula.IndexOf("DIF") >= 0))
                {
                }
                else
                {
                    // Helper columns are added hidden and advance iColumn by exactly one.
                    m_oCI = new CellInfo();
                    m_oCI.Column = iColumn;
                    m_oCI.Name = searchResult.UID.ToString();
                    m_oCI.ColumnType = searchResult.Type;
                    m_oCI.Abbrev = searchResult.Abbrev;
                    m_oCI.bHidden = true;
                    oHeadercollection.Add(Conversion.Str(iColumn).ToLower(), m_oCI);
                    ((CellInfo)oHeadercollection[oHeadercollection.Count - 1]).ColumnType = searchResult.Type;
                    ((CellInfo)oHeadercollection[oHeadercollection.Count - 1]).Name = searchResult.UID.ToString();
                    iColumn += 1;
                }
                // Each DIF parameter is expanded by recursion into the same oHeadercollection, so
                // nested formulas are resolved depth-first. For a type 6 column A = DIF(B, C) with
                // plain type 2 B and C, B takes column n, A takes n+1 after the first parameter,
                // and C takes n+2. A is not added again on the second pass because it is already
                // present.
                if (searchResult.Formula.IndexOf("DIF") >= 0)
                {
                    int iMaxFormulaPara = LegacyReportsStaticFunctions.MaxFormulaPara(searchResult.Formula);
                    for (int iFormulaPara = 1; iFormulaPara <= iMaxFormulaPara; iFormulaPara++)
                    {
                        sValLS = FormulaHelper.GetParameterAsInt(searchResult.Formula, iFormulaPara).ToString();
                        // The recursive calls add their entries to the shared oHeadercollection,
                        // which is what this method returns at the end.
                        hc = GetCollectionForFormulaValLS(GaldalinConvert.ToInt32(sValLS), oHeadercollection, ref iColumn);
                        if (searchResult.Type == 6)
                        {
                            iRow = LegacyReportsStaticFunctions.IsColumnInCollection(oHeadercollection, ColumnUID.ToString());
                            if (iRow > 0)
                            {
                            }
                            else
                            {
                                m_oCI = new CellInfo();
                                m_oCI.Column = iColumn;
                                m_oCI.Name = searchResult.UID.ToString();
                                m_oCI.ColumnType = searchResult.Type;
                                m_oCI.Abbrev = searchResult.Abbrev;
                                m_oCI.Formula = searchResult.Formula;
                                m_oCI.bHidden = true;
                                oHeadercollection.Add(Conversion.Str(iColumn).ToLower(), m_oCI);
                                iColumn += 1;
                            }
                        }
                        else if (searchResult.Type == 3)
                        {
                            // For a type 3 DIF column, SetHeaderCollectionForJE runs once per
                            // parameter, after that parameter's recursion.
                            oHeadercollection = LegacyReportsStaticFunctions.SetHeaderCollectionForJE(oHeadercollection, ref iColumn);
                        }
                    }
                }
            }
            else
            {
                //SO ADD THIS TO THE COLUMN COLLECTION
                iRow = LegacyReportsStaticFunctions.IsColumnInCollection(oHeadercollection, searchResult.UID.ToString());
                // A column already in the collection adds nothing. A column of any type other than
                // 2 or 3 adds nothing either.
                if (iRow > 0)
                {
                }
                else
                {
                    if (searchResult.Type == 2)
                    {
                        m_oCI = new CellInfo();
                        m_oCI.Column = iColumn;
                        m_oCI.Name = searchResult.UID.ToString();
                        m_oCI.ColumnType = searchResult.Type;
                        m_oCI.Abbrev = searchResult.Abbrev;
                        m_oCI.bHidden = true;
                        oHeadercollection.Add(Conversion.Str(iColumn).ToLower(), m_oCI);

                        ((CellInfo)oHeadercollection[oHeadercollection.Count - 1]).ColumnType = searchResult.Type;

                        ((CellInfo)oHeadercollection[oHeadercollection.Count - 1]).Name = searchResult.UID.ToString();
                        iColumn += 1;
                    }
                    else if (searchResult.Type == 3)
                    {
                        // After the JE columns are appended, the last one is marked hidden and
                        // stamped with this UID and type, and iColumn moves one further.
                        oHeadercollection = LegacyReportsStaticFunctions.SetHeaderCollectionForJE(oHeadercollection, ref iColumn);
                        ((CellInfo)oHeadercollection[oHeadercollection.Count - 1]).ColumnType = searchResult.Type;
                        ((CellInfo)oHeadercollection[oHeadercollection.Count - 1]).bHidden = true;
                        ((CellInfo)oHeadercollection[oHeadercollection.Count - 1]).Name = searchResult.UID.ToString();
                        iColumn += 1;
                    }
                }
            }
            // The collection is returned even when nothing was added, so only the not-found case
            // returns null.
            return oHeadercollection;
        }

        /// <summary>
        /// Starting at the first subgroup row, each G2 row marks a subgroup whose accounts begin on
        /// the next row. PerformHideAccountsForOneSubgroup hides accounts and returns the
        /// subgroup's subtotal row. The walk stops at the first G1 row, which is returned as this
        /// group's grand total row. visibleSubgroups counts the subgroups left visible.
        /// </summary>
        private int PerformHideSubgroupsForOneGroup(int startRowOfFirstSubgroup, out int visibleSubgroups, bool bHideEmptyGroups, bool bHideEmptyAccounts)
        {
            int currentRow = startRowOfFirstSubgroup;
            visibleSubgroups = 0;

            try
            {
                string currentLabel = GetRowType(currentRow);

                while (currentLabel != "G1")
                {
                    if (currentLabel == "G2")
                    {
                        int startRowOfCurrentSubgroup = currentRow;
                        // bHideEmptyAccounts is passed on, so visibleAccounts reflects accounts
                        // left visible after that hiding.
                        int subtotalRowOfCurrentSubgroup = PerformHideAccountsForOneSubgroup(startRowOfCurrentSubgroup + 1, bHideEmptyAccounts, out int visibleAccounts);

                        if (bHideEmptyGroups && visibleAccounts == 0)
                        {
                            // Given we've been asked to hide groups with no visible accounts then
                            // this subgroup doesn't qualify to be visible
                            // so hide this subgroup's rows & spacers
                            HideSubgroup(startRowOfCurrentSubgroup, subtotalRowOfCurrentSubgroup);
                        }
                        else
                        {
                            // Leave this subgroup visible
                            // Given this is the first visible subgroup we need to hide any preceding spacer row
                            if (visibleSubgroups == 0)
                            {
                                HidePrecedingSpacerRow(startRowOfCurrentSubgroup);
                            }

                            visibleSubgroups++;

                            // Total-row formatting is applied only to subgroups that stay visible.
                            ProcessTotalRowBoarder(2, subtotalRowOfCurrentSubgroup, true, "");
                        }

                        // Advance currentRow & currentLabel to the next row/label
                        currentRow = subtotalRowOfCurrentSubgroup;
                    }

                    // After a subgroup, currentRow was moved to its subtotal row, so this step
                    // resumes just below it. For example, a G2 at row 20 with its subtotal at 27
                    // resumes at 28. Rows with other labels are stepped over one at a time.
                    currentRow++;

                    currentLabel = GetRowType(currentRow);
                }
            }
            catch (Exception e)
            {
                // After an exception, the row reached so far is still returned, and
                // visibleSubgroups keeps its count up to that point.
                GaldalinTrace.WriteException(e);
            }

            // Return the row containing the subtotals for this group
            // Given we've found - in other words we're on - the grand total row for this group, then...
            int grandTotalRowOfThisGroup = currentRow;

            return grandTotalRowOfThisGroup;
        }

        /// <summary>
        /// A hidden subgroup loses its preceding spacer row as well as the rows from its G2 row to
        /// its subtotal row, as bounded by HideRows.
        /// </summary>
        private static void HideSubgroup(int startRowOfCurrentSubgroup, int subtotalRowOfCurrentSubgroup)
        {
            HidePrecedingSpacerRow(startRowOfCurrentSubgroup);
            HideRows(startRowOfCurrentSubgroup, subtotalRowOfCurrentSubgroup);
        }
    }
}
