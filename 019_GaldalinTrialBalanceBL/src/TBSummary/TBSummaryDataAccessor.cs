/*
 * Runs the SQL behind the trial balance summary counts over a caller-supplied AccessDataLayer
 * connection, building each statement by concatenating the trial balance ID and other arguments
 * into the text. Most methods read the first column of the first row as a number and fall back to
 * 0 when the recordset is null or empty, while GetJEList hands back the recordset itself.
 * GetCTBSubTBList combines a Consolidation query with binder lookups through the shared Context to
 * pick out, in the caller's order, the workpapers of a consolidation's subsidiaries.
 */
using PostSharp.Aspects;
using Galdalin.TrialBalance.Infrastructure;
using System;
using System.Collections.Specialized;
using System.Text.RegularExpressions;
using Galdalin.TrialBalance.DAL.COMInterop;
using UpgradeHelpers.VB6.DB.ADO;
using Galdalin.TrialBalance.BL.Entities;
using Scripting;

namespace Galdalin.TrialBalance.BL.TBSummary
{
    internal static class TBSummaryDataAccessor
    {
        /// <summary>
        /// Journal entry type ID handled apart from the others: GetPJECount counts only this type
        /// and GetJEList leaves it out of its second half.
        /// </summary>
        private const int ManuallyJournalEntryId = 9998;

        internal static bool GetTBOutBalance(AccessDataLayer oConn, int trialBalanceIntID)
        {
            var isTbBalanced = false;
            var typeRs = oConn.GetTbType(trialBalanceIntID);

            // With no type row the procedure is called with type 0.
            var tbType = !typeRs.EOF ? Convert.ToInt32(typeRs[0]) : 0;
            var sSql = "EXEC USP_TB_Bin_GetAccountBalanceSummary @i_iTrialBalanceIntID = " + trialBalanceIntID + " " +
                       ",@i_iTrialBalanceTypeIntID = " + tbType;

            var rs = oConn.GetConnDataSetCI(sSql);

            // True only when the first column is non-null and its magnitude exceeds 0.00001: 0.02
            // or -0.5 give true, while 0.000005 or a null or empty result give false.
            if (rs != null && (!rs.EOF && !Convert.IsDBNull(rs[0])))
                isTbBalanced = Convert.ToDouble(rs[0]) > 0.00001 || Convert.ToDouble(rs[0]) < -0.00001;

            return isTbBalanced;
        }

        internal static int GetNumUngroupedAccount(AccessDataLayer oConn, string sGroupingListID, int trialBalanceIntID)
        {
            // Counts this trial balance's accounts that have no mapping to any grouping in the
            // given grouping list; int.Parse throws FormatException if the list ID is not numeric.
            var sSql = " SELECT  COUNT(*) FROM " +
                             " Account AC LEFT JOIN " +
                             "(SELECT  AccountIntID AS AccountID, ma.GroupingIntID AS GroupingID, GroupingListIntId AS GroupingListID " +
                             "FROM MapAccountGrouping ma INNER JOIN Grouping gp " +
                             "ON ma.GroupingIntID = gp.GroupingIntID AND ma.TrialBalanceIntID = gp.TrialBalanceIntID " +
                             "AND ma.TrialBalanceIntID = " + trialBalanceIntID + " WHERE GroupingListIntID = " + int.Parse(sGroupingListID) + ") AS A " +
                      "ON  AC.AccountIntID = A.AccountID WHERE  A.GroupingID Is Null AND AC.TrialBalanceIntID = " + trialBalanceIntID;

            var rs = oConn.GetConnDataSetCI(sSql);


            if (rs == null) return 0;
            return rs.EOF ? 0 : Convert.ToInt32(rs[0]);
        }

        internal static ADORecordSetHelper GetJEList(AccessDataLayer oConn, int trialBalanceIntId)
        {
            // The first half lists entry types (category 3, prior period 0, present in
            // ViewColumns) that have no journal entries, with a null JECount. The second half adds
            // types that do have entries, excluding the manual type and types with no matching
            // abbreviation. All rows are ordered by UID.
            var sSql = "SELECT Abbrev, UID, JECount FROM (SELECT  DISTINCT m.Abbreviation AS Abbrev, m.Description AS Name, m.BalanceTypePeriodMappingIntID AS UID " +
                      "FROM  BalanceTypePeriodMapping AS m " +
                      "INNER JOIN luBalanceType AS t ON  m.BalanceTypeIntID = t.BalanceTypeIntID " +
                      "INNER  JOIN ViewColumns as v ON  m.TrialBalanceIntID = v.TrialBalanceIntID AND  m.BalanceTypePeriodMappingIntID = v.BalanceTypePeriodMappingIntID " +
                      "WHERE  t.CategoryIntID = 3 AND  m.PriorPeriodNo = 0 AND  m.TrialBalanceIntID = " + trialBalanceIntId + ") AS B " +
                      "LEFT JOIN (SELECT  COUNT(jh.JournalEntryGuid) AS JECount, jh.JournalEntryTypeIntID AS Type FROM  JournalEntryHeader jh " +
                      "WHERE  TrialBalanceIntID = " + trialBalanceIntId +
                       "GROUP BY jh.JournalEntryTypeIntID) AS A " +
                      "ON A.Type = B.UID WHERE JECount Is Null UNION ALL SELECT Abbrev, C.Type AS UID, C.JECount " +
                      "FROM (SELECT  COUNT(jh.JournalEntryGuid) AS JECount, jh.JournalEntryTypeIntID AS Type FROM  JournalEntryHeader jh WHERE jh.TrialBalanceIntID = " + trialBalanceIntId + 
                               " GROUP BY jh.JournalEntryTypeIntID) AS C LEFT JOIN (SELECT  DISTINCT m.Abbreviation AS Abbrev, m.Description AS Name, m.BalanceTypePeriodMappingIntID AS UID " +
                      "FROM  BalanceTypePeriodMapping AS m INNER JOIN luBalanceType AS t ON  m.BalanceTypeIntID = t.BalanceTypeIntID  WHERE  " +
                      "t.CategoryIntID = 3 AND  m.PriorPeriodNo = 0 AND m.TrialBalanceIntID = " + trialBalanceIntId + ") AS D " +
                      "ON C.Type = D.UID WHERE C.Type <> " + ManuallyJournalEntryId + " AND Abbrev IS NOT NULL ORDER BY UID";

            return oConn.GetConnDataSetCI(sSql);
        }

        internal static int GetPJECount(AccessDataLayer oConn, int trialBalanceIntId)
        {
            // Because of GROUP BY, a trial balance with no entries of this type yields no row
            // rather than a count of 0, so the EOF check supplies the 0.
            var sSql = "SELECT COUNT(JournalEntryGuid) AS JECount FROM JournalEntryHeader " +
                     "WHERE JournalEntryTypeIntID = " + ManuallyJournalEntryId + " AND TrialBalanceIntID = " + trialBalanceIntId +
                     "GROUP BY JournalEntryTypeIntID ";

            var rs = oConn.GetConnDataSetCI(sSql);

            if (rs == null) return 0;
            return rs.EOF ? 0 : Convert.ToInt32(rs[0]);
        }

        internal static int GetWUJECount(AccessDataLayer oConn, int trialBalanceIntId)
        {
            var sSql = "SELECT COUNT(*) FROM WriteUpJournalEntry " +
                       "WHERE TrialBalanceIntID = " + trialBalanceIntId;

            var rs = oConn.GetConnDataSetCI(sSql);

            if (rs == null) return 0;
            return rs.EOF ? 0 : Convert.ToInt32(rs[0]);
        }

        internal static int GetUnClassifyCount(AccessDataLayer oConn, string sGroupingListID, int sGrpLevel, string sAccAndRatioClass, int trialBalanceIntId)
        {
            // The column name is spliced into the SQL as an identifier, so it is limited to word
            // characters, dots and square brackets: "[Grouping].[Class]" passes, while "Class;" or
            // null throws ArgumentException.
            if (sAccAndRatioClass == null || !Regex.IsMatch(sAccAndRatioClass, @"^[\w\.\[\]]+$"))
                throw new ArgumentException("Invalid column name.", "sAccAndRatioClass");

            var sSql = "SELECT COUNT(*) FROM Grouping " +
                       "WHERE GroupingListIntID = " + int.Parse(sGroupingListID) + " AND GroupingLevel = " + sGrpLevel +
                       " AND " + sAccAndRatioClass + " Is Null AND TrialBalanceIntID = " + trialBalanceIntId;

            var rs = oConn.GetConnDataSetCI(sSql);

            if (rs == null) return 0;
            return rs.EOF ? 0 : Convert.ToInt32(rs[0]);
        }

        internal static OrderedDictionary GetCTBSubTBList(OrderedDictionary oTBOrderCol,
            string binderGuid, AccessDataLayer oConn, int trialBalanceIntId)
        {
            // Stays null when the connection or the Consolidation recordset is null, so callers
            // must handle a null result.
            OrderedDictionary oSubTBCol = null;

            if (null != oConn)
            {
                var sSqlCst = "SELECT SubsidiaryDocGuid FROM Consolidation WHERE TrialBalanceIntID = " + trialBalanceIntId;
                var oSubInfoRS = oConn.GetConnDataSetCI(sSqlCst);
                if (null != oSubInfoRS)
                {
                    // Scripting.Dictionary keyed by workpaper guid acts as a set; the Exists check
                    // avoids adding a duplicate key when two subsidiary rows resolve to the same
                    // workpaper.
                    var docColl = new Dictionary();

                    // The context is disposed once all subsidiary rows are resolved; rows whose
                    // alternate workpaper guid yields no trial balance are skipped.
                    using (IContext context = Context.Instance)
                    {
                        var binder = context.GetBinder((BinderGuid)binderGuid);
                        while (!oSubInfoRS.EOF)
                        {
                            // Get WPGuid from SubDocGuid/AltWpGuid
                            var tb = binder.GetTrialBalance((AlternateWorkpaperGuid)Convert.ToString(oSubInfoRS["SubsidiaryDocGuid"]));
                            if (null != tb && !docColl.Exists(tb.WorkpaperGuid))
                                docColl.Add(tb.WorkpaperGuid, tb.WorkpaperGuid);
                            oSubInfoRS.MoveNext();
                        }
                    }

                    var tempCol = new OrderedDictionary();
                    // Walks the caller's collection by position so the result keeps its order;
                    // each value must be a string workpaper guid or the cast throws.
                    for (var i = 1; i <= oTBOrderCol.Count; i++)
                    {
                        var wpgId = (string) oTBOrderCol[i - 1];
                        if (docColl.Exists(wpgId))
                            tempCol.Add(System.Guid.NewGuid().ToString(), wpgId);
                    }

                    oSubTBCol = tempCol;
                }
            }

            return oSubTBCol;
        }
    }
}
