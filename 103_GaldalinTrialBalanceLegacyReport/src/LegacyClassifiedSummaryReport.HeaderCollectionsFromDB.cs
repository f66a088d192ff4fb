/*
 * Builds the ordered header list that maps report columns to worksheet column numbers for the
 * classified summary report. It has two variants: one driven by a saved column view, and one
 * driven by the lead-sheet format rows of the current trial balance. Both start with Account and
 * Description entries, then walk database rows and expand formula columns into the columns their
 * parameters refer to. That expansion runs through recursive helpers that look each column up by
 * primary key. The helpers change the passed collection in place and advance a shared column
 * counter by reference, so the order of calls fixes each entry's Column number. The view variant
 * then reorders the entries to follow the view and hides whatever the view does not name.
 */
using Microsoft.VisualBasic;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Office;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.Reporting;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Excel;
using Galdalin.TrialBalance.BL.Reporting;
using Galdalin.TrialBalance.DAL;
using Galdalin.TrialBalance.Data;
using System;
using System.Collections.Generic;
using UpgradeHelpers.VB6.Collections;
using UpgradeHelpers.VB6.DB;
using Excel = Microsoft.Office.Interop.Excel;
using EXCEL = Microsoft.Office.Interop.Excel;

namespace Galdalin.TrialBalance.LegacyReports
{
    public partial class LegacyClassifiedSummaryReport : LegacyReport
    {
        /// <summary>
        /// Replaces HeaderCollection with entries for the columns of the view in iColumnViewID,
        /// ordered as that view lists them. Extra entries pulled in by formula expansion are
        /// appended as hidden.
        /// </summary>
        private void SetHeaderCollectionFromDBTB(int myWPType)
        {
            // Any exception is written to the trace and swallowed. A failure part way through can
            // therefore leave HeaderCollection holding the unreordered collection built so far.
            try
            {
                UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper oColumnRS = null;
                int iColumn = 0;
                CellInfo oColInfo = null;
                System.Collections.Specialized.OrderedDictionary oOrderedCollection = new System.Collections.Specialized.OrderedDictionary();
                bool bFound = false;
                HeaderCollection = new System.Collections.Specialized.OrderedDictionary();
                // Account takes worksheet column 5 and Description takes 6, so formula expansion
                // continues from 7.
                iColumn = 5;
                oColumnRS = LegacyReportsGlobalVariables.gConnectionObject.GetViewColumnByViewID(LegacyReportsGlobalVariables.gTrialBalanceIntID, this.iColumnViewID);
                oColInfo = new CellInfo();
                oColInfo.Column = iColumn;
                oColInfo.Name = "Account";
                oColInfo.Abbrev = "Account";
                // The first two entries use GUID keys, so they can never clash with the
                // column-number keys the helpers add, such as " 7".
                HeaderCollection.Add(Guid.NewGuid().ToString(), oColInfo);
                ++iColumn;
                oColInfo = new CellInfo();
                oColInfo.Column = iColumn;
                oColInfo.Name = "Description";
                oColInfo.Abbrev = "Account";
                HeaderCollection.Add(Guid.NewGuid().ToString(), oColInfo);
                ++iColumn;
                // First pass: each view column UID is expanded depth-first. A null result means
                // the UID was not found, and the collection keeps its earlier content.
                while (!((RecordSetHelper)oColumnRS).EOF)
                {
                    HeaderCollection = this.GetCollectionForFormulaVal(Convert.ToInt32(((RecordSetHelper)oColumnRS)["UID"]), HeaderCollection, ref iColumn) ?? HeaderCollection;
                    ((RecordSetHelper)oColumnRS).MoveNext();
                }
                // Rewinds for the second pass. An empty recordset has EOF and BOF both true, so it
                // is left as is and both loops do nothing.
                if (((RecordSetHelper)oColumnRS).EOF && !((RecordSetHelper)oColumnRS).BOF)
                {
                    ((RecordSetHelper)oColumnRS).MoveFirst();
                }
                // The reordered collection always begins with Account and Description, taken by
                // position 0 and 1.
                oOrderedCollection.Add(Guid.NewGuid().ToString(), ((CellInfo)HeaderCollection[1 - 1]));
                oOrderedCollection.Add(Guid.NewGuid().ToString(), ((CellInfo)HeaderCollection[2 - 1]));
                // Second pass: for each view row in order, the first entry from 1-based position 3
                // onward whose trimmed name matches the row's UID is copied across. The output
                // therefore follows the view order rather than the expansion order.
                while (!((RecordSetHelper)oColumnRS).EOF)
                {
                    for (int c = 3; c <= HeaderCollection.Count; ++c)
                    {
                        // Entries whose name contains "ID" are matched against "ID-" plus the UID
                        // and carry the two entries after them along as a group of three. For
                        // example, UID 12 matching "ID-12" at 1-based position c copies positions
                        // c, c+1 and c+2.
                        if (((CellInfo)HeaderCollection[c - 1]).Name.Trim().IndexOf("ID") >= 0)
                        {

                            // Conversion.Str puts a leading space before a non-negative number, so
                            // the UID text is trimmed before comparing: 12 becomes " 12" and then
                            // "12".
                            if (((CellInfo)HeaderCollection[c - 1]).Name.Trim() == ("ID-" + Conversion.Str(((RecordSetHelper)oColumnRS)["UID"]).Trim()))
                            {
                                oOrderedCollection.Add(Guid.NewGuid().ToString(), ((CellInfo)HeaderCollection[c - 1]));
                                oOrderedCollection.Add(Guid.NewGuid().ToString(), ((CellInfo)HeaderCollection[c]));
                                oOrderedCollection.Add(Guid.NewGuid().ToString(), ((CellInfo)HeaderCollection[c + 1]));
                                break;
                            }
                        }
                        else
                        {
                            if (((CellInfo)HeaderCollection[c - 1]).Name.Trim() == Conversion.Str(((RecordSetHelper)oColumnRS)["UID"]).Trim())
                            {
                                oOrderedCollection.Add(Guid.NewGuid().ToString(), ((CellInfo)HeaderCollection[c - 1]));
                                break;
                            }
                        }
                    }
                    ((RecordSetHelper)oColumnRS).MoveNext();
                }
                // Final pass: any entry whose trimmed name is not yet in the reordered collection
                // is marked hidden and appended at the end, keeping its original Column number.
                // Because matching is by name, an entry that shares a name with one already placed
                // is not appended.
                bFound = false;
                for (int i = 1; i <= HeaderCollection.Count; ++i)
                {
                    for (int j = 1; j <= oOrderedCollection.Count; ++j)
                    {
                        if ((((CellInfo)HeaderCollection[i - 1]).Name.Trim() == ((CellInfo)oOrderedCollection[j - 1]).Name.Trim()))
                        {
                            bFound = true;
                            break;
                        }
                    }
                    if (!bFound)
                    {
                        ((CellInfo)HeaderCollection[i - 1]).bHidden = true;
                        oOrderedCollection.Add(Guid.NewGuid().ToString(), ((CellInfo)HeaderCollection[i - 1]));
                    }
                    bFound = false;
                }
                // From here the keys are fresh GUIDs, so entries can only be reached by position
                // or by their CellInfo fields, not by a column-number key.
                HeaderCollection = oOrderedCollection;
                ((RecordSetHelper)oColumnRS).Close();
                oColumnRS = null;
                oColInfo = null;
                oOrderedCollection = null;
            }
            catch (System.Exception excep)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(excep);
            }

        }

        /// <summary>
        /// Rebuilds HeaderCollection from the lead-sheet format rows of gTrialBalanceIntID in
        /// Sequence order. It always returns null; the result is left in the field.
        /// </summary>
        private object SetHeaderCollectionFromDBLS()
        {
            string sFormula = string.Empty;
            string sFormulaPara = string.Empty;
            // When mBeginColHidden is set, rows with UID 1 or 2 are skipped and get no column
            // number.
            bool bColumnInExclude = mBeginColHidden;
            CellInfo oColInfo = null;
            UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper oColumnRS = null;
            int i;
            int j;
            int iColumn;

            HeaderCollection = new System.Collections.Specialized.OrderedDictionary();

            iColumn = 5;

            // The trial balance ID is spliced into the SQL text. UID, Name, Abbrev, Formula and
            // Type are the aliases the loops below read.
            string sSql1 = "SELECT     RptLeadSheetFormat.BalanceTypePeriodMappingIntID AS UID, RptLeadSheetFormat.ReferencedMappingIntID, RptLeadSheetFormat.Description AS Name, RptLeadSheetFormat.Abbreviation AS Abbrev, RptLeadSheetFormat.Formula, luBalanceType.CategoryIntID as Type From RptLeadSheetFormat INNER JOIN luBalanceType ON RptLeadSheetFormat.BalanceTypeIntID = luBalanceType.BalanceTypeIntID " +
                "Where TrialBalanceIntID = '" + LegacyReportsGlobalVariables.gTrialBalanceIntID.ToString() + "' Order By RptLeadSheetFormat.Sequence";

            oColumnRS = LegacyReportsGlobalVariables.gConnectionObject.GetConnDataSetCI(sSql1);

            oColInfo = new CellInfo();
            oColInfo.Column = iColumn;
            oColInfo.Name = "Account";
            oColInfo.Abbrev = "Account";
            HeaderCollection.Add(Guid.NewGuid().ToString(), oColInfo);
            iColumn = iColumn + 1;
            oColInfo = new CellInfo();
            oColInfo.Column = iColumn;
            oColInfo.Name = "Description";
            oColInfo.Abbrev = "Account";
            HeaderCollection.Add(Guid.NewGuid().ToString(), oColInfo);
            // Advances by two, so Description sits at 6 and the first lead-sheet column at 8,
            // leaving column 7 without an entry.
            iColumn = iColumn + 2;

            // First pass: each kept row adds one entry, or the JE block, keyed by its column
            // number, such as " 8" then " 9".
            while (!((RecordSetHelper)oColumnRS).EOF)
            {
                if ((bColumnInExclude && Convert.ToDouble(((RecordSetHelper)oColumnRS)["UID"]) == 1) || (bColumnInExclude && Convert.ToDouble(((RecordSetHelper)oColumnRS)["UID"]) == 2))
                {
                }
                else
                {
                    // Type is compared as a double against the column-type constants. DOLLAR rows
                    // get no formula, JE rows are expanded by SetHeaderCollectionForJE, and every
                    // other type keeps its formula text.
                    if (Convert.ToDouble(((RecordSetHelper)oColumnRS)["Type"]) == COLUMNSTYPE_DOLLAR)
                    {
                        oColInfo = new CellInfo();
                        oColInfo.Column = iColumn;
                        oColInfo.Name = Conversion.Str(((RecordSetHelper)oColumnRS)["UID"]);
                        oColInfo.ColumnType = Convert.ToInt32(((RecordSetHelper)oColumnRS)["Type"]);
                        oColInfo.Abbrev = Convert.ToString(((RecordSetHelper)oColumnRS)["Abbrev"]);
                        HeaderCollection.Add(Conversion.Str(iColumn).ToLower(), oColInfo);
                    }
                    else if (Convert.ToDouble(((RecordSetHelper)oColumnRS)["Type"]) == COLUMNSTYPE_JE)
                    {
                        // SetHeaderCollectionForJE receives iColumn by reference and returns the
                        // collection used from here on.
                        HeaderCollection = LegacyReportsStaticFunctions.SetHeaderCollectionForJE(HeaderCollection, ref iColumn);
                    }
                    else
                    {
                        oColInfo = new CellInfo();
                        oColInfo.Column = iColumn;
                        oColInfo.Name = Conversion.Str(((RecordSetHelper)oColumnRS)["UID"]);
                        oColInfo.ColumnType = Convert.ToInt32(((RecordSetHelper)oColumnRS)["Type"]);
                        oColInfo.Abbrev = Convert.ToString(((RecordSetHelper)oColumnRS)["Abbrev"]);
                        oColInfo.Formula = Convert.ToString(((RecordSetHelper)oColumnRS)["Formula"]);
                        HeaderCollection.Add(Conversion.Str(iColumn).ToLower(), oColInfo);
                    }
                    ((CellInfo)HeaderCollection[HeaderCollection.Count - 1]).ColumnType = Convert.ToInt32(((RecordSetHelper)oColumnRS)["Type"]);
                    ((CellInfo)HeaderCollection[HeaderCollection.Count - 1]).Name = Conversion.Str(((RecordSetHelper)oColumnRS)["UID"]);
                    // The two assignments above give the newest entry this row's Type and UID,
                    // which in the JE branch renames the last entry that SetHeaderCollectionForJE
                    // left. The counter then moves on one column, for example from 8 to 9.
                    iColumn = iColumn + 1;
                }
                ((RecordSetHelper)oColumnRS).MoveNext();
            }
            // Rewinds for the second pass unless the recordset is empty.
            if (((RecordSetHelper)oColumnRS).EOF && !((RecordSetHelper)oColumnRS).BOF)
            {
                ((RecordSetHelper)oColumnRS).MoveFirst();
            }

            // Second pass: rows whose formula contains "DIF" have each parameter expanded. This
            // adds hidden columns after all the visible ones from the first pass.
            while (!((RecordSetHelper)oColumnRS).EOF)
            {
                sFormula = Convert.ToString(((RecordSetHelper)oColumnRS)["Formula"]);
                if (sFormula.IndexOf("DIF") >= 0)
                {
                    // j is the parameter count that MaxFormulaPara reports, and parameters are
                    // read by 1-based index up to it.
                    j = LegacyReportsStaticFunctions.MaxFormulaPara(sFormula);
                    i = 1;
                    while (i <= j)
                    {
                        sFormulaPara = Galdalin.TrialBalance.BL.TBLink.FormulaHelper.GetParameterAsInt(sFormula, i).ToString();
                        // Parameters that come back as zero or less are skipped, so only positive
                        // column UIDs are expanded.
                        if (Conversion.Val(sFormulaPara) > 0)
                        {
                            // A null result, meaning the UID was not found, keeps the existing
                            // collection.
                            HeaderCollection = GetCollectionForFormulaValLS(Galdalin.CommonLibrary.GaldalinConvert.ToInt32(sFormulaPara), HeaderCollection, ref iColumn) ?? HeaderCollection;
                        }

                        i = i + 1;
                    }
                }
                ((RecordSetHelper)oColumnRS).MoveNext();
            }

            ((RecordSetHelper)oColumnRS).Close();
            return null;
        }

        /// <summary>
        /// Returns null when the UID is not found in the Columns search. The callers then keep
        /// the collection built so far.
        /// </summary>
        private System.Collections.Specialized.OrderedDictionary GetCollectionForFormulaVal(int ColumnUID, System.Collections.Specialized.OrderedDictionary oHeadercollection, ref int iColumn)
        {
            System.Collections.Specialized.OrderedDictionary functionReturnValue = null;
            System.Collections.Specialized.OrderedDictionary oTempHeadercollection = null;
            string sFormulaPara = string.Empty;
            int i = 0;
            CellInfo oColInfo = null;
            string GroupTypeName = "Columns";

            // Looks the column UID up in the Columns group by primary key, passing g_oColumnsRS by
            // reference together with the second trial balance ID and connection.
            var otmpColumnData = g_GlobalTBSearch.Search(ref g_oColumnsRS, GroupTypeName, "PrimaryKey", ColumnUID, LegacyReportsGlobalVariables.gTrialBalanceIntID2, LegacyReportsGlobalVariables.gConnectionObject2);
            TBSearchResult oColumnData = otmpColumnData;
            if (oColumnData == null)
            {
                return functionReturnValue;
            }
            else
            {
                // SUM and DIF formulas are expanded unless the column type is HARDCODED. A
                // HARDCODED column falls through to the plain branch and is added without its
                // formula.
                if ((oColumnData.Formula.IndexOf("SUM") >= 0 || oColumnData.Formula.IndexOf("DIF") >= 0) && oColumnData.Type != COLUMNSTYPE_HARDCODED)
                {
                    if (oColumnData.Formula.Length > 0)
                    {
                        var nParaCount = LegacyReportsStaticFunctions.MaxFormulaPara(oColumnData.Formula);
                        i = 1;
                        // For each parameter the referenced column is expanded first, so its
                        // entries get lower column numbers than the formula column that uses it.
                        while (!(i > nParaCount))
                        {
                            sFormulaPara = Galdalin.TrialBalance.BL.TBLink.FormulaHelper.GetParameterAsInt(oColumnData.Formula, i).ToString();
                            // The returned collection is not assigned back. Additions persist
                            // because Add works on the same instance passed in, and a null result
                            // for a missing UID is simply ignored.
                            oTempHeadercollection = GetCollectionForFormulaVal(Galdalin.CommonLibrary.GaldalinConvert.ToInt32(sFormulaPara), oHeadercollection, ref iColumn);
                            // A DOLLAR or BEFORE formula column adds itself once, after its first
                            // parameter has been expanded. Later iterations find it through
                            // IsColumnInCollection and add nothing.
                            if (oColumnData.Type == COLUMNSTYPE_DOLLAR || oColumnData.Type == COLUMNSTYPE_BEFORE)
                            {
                                if (!(LegacyReportsStaticFunctions.IsColumnInCollection(oHeadercollection, ColumnUID.ToString()) > 0))
                                {
                                    oColInfo = new CellInfo();
                                    oColInfo.Column = iColumn;
                                    oColInfo.Name = oColumnData.UID.ToString();
                                    oColInfo.ColumnType = oColumnData.Type;
                                    oColInfo.Abbrev = oColumnData.Abbrev;
                                    oColInfo.Formula = oColumnData.Formula;
                                    // The key is the column number as text, such as " 9".
                                    // OrderedDictionary.Add throws on a key already present, so
                                    // the counter must have moved past every number already used.
                                    oHeadercollection.Add(Conversion.Str(iColumn).ToLower(), oColInfo);
                                }
                            }
                            else if (oColumnData.Type == COLUMNSTYPE_JE)
                            {
                                // For a JE formula column the JE block is added once per
                                // parameter.
                                oHeadercollection = LegacyReportsStaticFunctions.SetHeaderCollectionForJE(oHeadercollection, ref iColumn);
                            }
                            // The counter moves on once per parameter whether or not anything was
                            // added, so column numbers can have gaps. For example, two plain
                            // parameters already present, with the column itself present, move
                            // iColumn from 9 to 11 with no new entry.
                            iColumn = iColumn + 1;
                            i = i + 1;
                        }
                    }
                }
                else
                {
                    // Plain columns, and HARDCODED ones, are only considered if their UID is not
                    // already present. A column already present leaves both the collection and the
                    // counter unchanged.
                    i = LegacyReportsStaticFunctions.IsColumnInCollection(oHeadercollection, oColumnData.UID.ToString());
                    if (!(i > 0))
                    {
                        // True for DOLLAR, ACCTCOUNT and HARDCODED types, which get an entry
                        // without a formula.
                        if (!(oColumnData.Type != COLUMNSTYPE_DOLLAR && oColumnData.Type != COLUMNSTYPE_ACCTCOUNT) || oColumnData.Type == COLUMNSTYPE_HARDCODED)
                        {
                            oColInfo = new CellInfo();
                            oColInfo.Column = iColumn;
                            oColInfo.Name = oColumnData.UID.ToString();
                            oColInfo.ColumnType = oColumnData.Type;
                            oColInfo.Abbrev = oColumnData.Abbrev;
                            oHeadercollection.Add(Conversion.Str(iColumn).ToLower(), oColInfo);
                        }
                        else if (oColumnData.Type == COLUMNSTYPE_JE)
                        {
                            // The last entry of the JE block is then given this column's Type and
                            // UID.
                            oHeadercollection = LegacyReportsStaticFunctions.SetHeaderCollectionForJE(oHeadercollection, ref iColumn);
                            ((CellInfo)oHeadercollection[oHeadercollection.Count - 1]).ColumnType = oColumnData.Type;
                            ((CellInfo)oHeadercollection[oHeadercollection.Count - 1]).Name = oColumnData.UID.ToString();
                        }
                        // The counter also moves on for a new UID of any other type, even though
                        // that type gets no entry.
                        iColumn = iColumn + 1;
                    }
                }
                oColumnData = null;
                // Returns the collection that came in, or the one SetHeaderCollectionForJE
                // returned in its place.
                functionReturnValue = oHeadercollection;
            }

            return functionReturnValue;
        }

        /// <summary>
        /// This is the lead-sheet variant, and every column it adds is hidden. The entry for a
        /// column with a formula is added before its parameters are expanded, so a self-referencing
        /// DIF stops at the IsColumnInCollection check. A HARDCODED DIF column is the exception: it
        /// adds itself, with its formula, after its first parameter.
        /// </summary>
        private System.Collections.Specialized.OrderedDictionary GetCollectionForFormulaValLS(int ColumnUID, System.Collections.Specialized.OrderedDictionary oHeadercollection, ref int iColumn)
        {
            System.Collections.Specialized.OrderedDictionary functionReturnValue = null;
            System.Collections.Specialized.OrderedDictionary oTempHeadercollection = null;
            string sFormulaPara = string.Empty;
            int i = 0;
            CellInfo oColInfo = null;
            string GroupTypeName = "Columns";

            // Same lookup by primary key as the non-lead-sheet helper.
            var oColumnData = g_GlobalTBSearch.Search(ref g_oColumnsRS, GroupTypeName, "PrimaryKey", ColumnUID, LegacyReportsGlobalVariables.gTrialBalanceIntID2, LegacyReportsGlobalVariables.gConnectionObject2);
            if (oColumnData == null)
            {
                oColumnData = null;
                return functionReturnValue;
            }
            else
            {
                // Unlike the other helper, a SUM formula is not expanded here. Only DIF parameters
                // are followed below.
                if (oColumnData.Formula.Length > 0)
                {
                    i = LegacyReportsStaticFunctions.IsColumnInCollection(oHeadercollection, oColumnData.UID.ToString());
                    // For example, a DIF column of type DOLLAR at iColumn 20 gets the hidden entry
                    // " 20", and the counter becomes 21 before its parameters are numbered.
                    if (!(i > 0) && !(oColumnData.Type == COLUMNSTYPE_HARDCODED && oColumnData.Formula.IndexOf("DIF") >= 0))
                    {
                        oColInfo = new CellInfo();
                        oColInfo.Column = iColumn;
                        oColInfo.Name = oColumnData.UID.ToString();
                        oColInfo.ColumnType = oColumnData.Type;
                        oColInfo.Abbrev = oColumnData.Abbrev;
                        oColInfo.bHidden = true;
                        oHeadercollection.Add(Conversion.Str(iColumn).ToLower(), oColInfo);

                        ((CellInfo)oHeadercollection[oHeadercollection.Count - 1]).ColumnType = oColumnData.Type;
                        ((CellInfo)oHeadercollection[oHeadercollection.Count - 1]).Name = oColumnData.UID.ToString();
                        iColumn = iColumn + 1;
                    }
                    if (oColumnData.Formula.IndexOf("DIF") >= 0)
                    {
                        var nParaCount = LegacyReportsStaticFunctions.MaxFormulaPara(oColumnData.Formula);
                        i = 1;
                        while (!(i > nParaCount))
                        {
                            sFormulaPara = Galdalin.TrialBalance.BL.TBLink.FormulaHelper.GetParameterAsInt(oColumnData.Formula, i).ToString();
                            // The returned collection is not assigned back; entries added to the
                            // same instance remain.
                            oTempHeadercollection = GetCollectionForFormulaValLS(Galdalin.CommonLibrary.GaldalinConvert.ToInt32(sFormulaPara), oHeadercollection, ref iColumn);
                            // Formula columns that are neither HARDCODED nor JE add nothing per
                            // parameter, and the counter here moves only when something is added.
                            if (oColumnData.Type == COLUMNSTYPE_HARDCODED)
                            {
                                if (!(LegacyReportsStaticFunctions.IsColumnInCollection(oHeadercollection, ColumnUID.ToString()) > 0))
                                {
                                    oColInfo = new CellInfo();
                                    oColInfo.Column = iColumn;
                                    oColInfo.Name = oColumnData.UID.ToString();
                                    oColInfo.ColumnType = oColumnData.Type;
                                    oColInfo.Abbrev = oColumnData.Abbrev;
                                    oColInfo.Formula = oColumnData.Formula;
                                    oColInfo.bHidden = true;
                                    oHeadercollection.Add(Conversion.Str(iColumn).ToLower(), oColInfo);
                                    iColumn = iColumn + 1;
                                }
                            }
                            else if (oColumnData.Type == COLUMNSTYPE_JE)
                            {
                                // For a JE formula column the JE block is added once per
                                // parameter.
                                oHeadercollection = LegacyReportsStaticFunctions.SetHeaderCollectionForJE(oHeadercollection, ref iColumn);
                            }
                            i = i + 1;
                        }
                    }
                }
                else
                {
                    // A column without a formula is added only when its UID is new and its type is
                    // DOLLAR or JE. Any other type adds nothing and leaves the counter unchanged.
                    i = LegacyReportsStaticFunctions.IsColumnInCollection(oHeadercollection, oColumnData.UID.ToString());
                    if (!(i > 0))
                    {
                        if (oColumnData.Type == COLUMNSTYPE_DOLLAR)
                        {
                            oColInfo = new CellInfo();
                            oColInfo.Column = iColumn;
                            oColInfo.Name = oColumnData.UID.ToString();
                            oColInfo.ColumnType = oColumnData.Type;
                            oColInfo.Abbrev = oColumnData.Abbrev;
                            oColInfo.bHidden = true;
                            oHeadercollection.Add(Conversion.Str(iColumn).ToLower(), oColInfo);

                            ((CellInfo)oHeadercollection[oHeadercollection.Count - 1]).ColumnType = oColumnData.Type;
                            ((CellInfo)oHeadercollection[oHeadercollection.Count - 1]).Name = oColumnData.UID.ToString();
                            iColumn = iColumn + 1;
                        }
                        else if (oColumnData.Type == COLUMNSTYPE_JE)
                        {
                            // After the JE block is added, its last entry takes this column's Type
                            // and UID, and the counter moves on one more column.
                            oHeadercollection = LegacyReportsStaticFunctions.SetHeaderCollectionForJE(oHeadercollection, ref iColumn);
                            ((CellInfo)oHeadercollection[oHeadercollection.Count - 1]).ColumnType = oColumnData.Type;
                            if (oColInfo != null) oColInfo.bHidden = true;

                            ((CellInfo)oHeadercollection[oHeadercollection.Count - 1]).Name = oColumnData.UID.ToString();
                            iColumn = iColumn + 1;
                        }
                    }
                }
                oColumnData = null;
                // Returns the collection that came in, or the one SetHeaderCollectionForJE
                // returned in its place.
                functionReturnValue = oHeadercollection;
            }
            return functionReturnValue;
        }
    }
}
