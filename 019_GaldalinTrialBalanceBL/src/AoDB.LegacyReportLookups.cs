// AoDB lookups that 103's legacy reports call (AoDB.cls of the VB6 product; its source is not in the tree), on the
// tables and columns the tree's own SQL names. A trial balance's columns are its BalanceTypePeriodMapping rows
// (BalanceTypePeriodMappingIntID is the column's UID, PriorPeriodNo 0 the current period, n the n-th prior period of
// the same BalanceTypeIntID); accounts belong to a group through MapAccountGrouping. The write-up test and the ADO
// connection of the general ledger report use the entity graph as AoDB.cs does.
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.DAL.COMInterop;
using Galdalin.TrialBalance.Data;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL
{
    public static partial class AoDB
    {
        /// <summary>
        /// The UID of the column one period before the column <paramref name="columnUid"/>: the same balance type with
        /// the next prior period number (<paramref name="priorPeriodNo"/>, -1 for a current period column). 0 when
        /// the trial balance has no such column. Connects to the trial balance first when no connection is given.
        /// </summary>
        public static int GetPriorYearColUID(string binderGuid, string trialBalanceGuid, int columnUid, int priorPeriodNo, ref AccessDataLayer accessDataLayer, ref int trialBalanceIntId)
        {
            if (accessDataLayer == null)
                ConfigureByTrialBalanceGuid((TrialBalanceGuid)trialBalanceGuid, ref trialBalanceIntId, ref accessDataLayer);
            object uid = Scalar(accessDataLayer,
                "SELECT p.BalanceTypePeriodMappingIntID FROM BalanceTypePeriodMapping c WITH (NOLOCK) INNER JOIN BalanceTypePeriodMapping p WITH (NOLOCK) ON p.TrialBalanceIntID = c.TrialBalanceIntID AND p.BalanceTypeIntID = c.BalanceTypeIntID WHERE c.TrialBalanceIntID = @TrialBalanceIntID AND c.BalanceTypePeriodMappingIntID = @ColumnUID AND p.PriorPeriodNo = @PriorPeriodNo",
                new SqlParameter("@TrialBalanceIntID", trialBalanceIntId),
                new SqlParameter("@ColumnUID", columnUid),
                new SqlParameter("@PriorPeriodNo", Math.Max(priorPeriodNo, 0) + 1));
            return uid == null || uid == DBNull.Value ? 0 : Convert.ToInt32(uid);
        }

        /// <summary>
        /// Whether the trial balance has no current journal entries (those neither recurring nor reversing on roll
        /// forward, as the roll forward's RF_DeleteCJE takes them). Connects to the trial balance first when no
        /// connection is given.
        /// </summary>
        public static bool IsCJEempty(string binderGuid, string trialBalanceGuid, ref AccessDataLayer accessDataLayer, ref int trialBalanceIntId)
        {
            if (accessDataLayer == null)
                ConfigureByTrialBalanceGuid((TrialBalanceGuid)trialBalanceGuid, ref trialBalanceIntId, ref accessDataLayer);
            return Convert.ToInt32(Scalar(accessDataLayer,
                "SELECT COUNT(*) FROM JournalEntryHeader WITH (NOLOCK) WHERE TrialBalanceIntID = @TrialBalanceIntID AND RecurringOnRollforwardFlg = 'F' AND ReversingOnRollforwardFlg = 'F'",
                new SqlParameter("@TrialBalanceIntID", trialBalanceIntId))) == 0;
        }

        /// <summary>The number of accounts mapped to the group with this first level index in the grouping list.</summary>
        public static int GetNumberAccountInGroup(AccessDataLayer accessDataLayer, object groupingListId, string firstLevelIndex, int trialBalanceIntId)
        {
            return Convert.ToInt32(Scalar(accessDataLayer,
                "SELECT COUNT(m.AccountIntID) FROM Grouping g WITH (NOLOCK) INNER JOIN MapAccountGrouping m WITH (NOLOCK) ON g.TrialBalanceIntID = m.TrialBalanceIntID AND g.GroupingIntID = m.GroupingIntID WHERE g.TrialBalanceIntID = @TrialBalanceIntID AND g.GroupingListIntID = @GroupingListIntID AND g.FirstLevelIndex = @FirstLevelIndex",
                new SqlParameter("@TrialBalanceIntID", trialBalanceIntId),
                new SqlParameter("@GroupingListIntID", Convert.ToInt32(groupingListId)),
                new SqlParameter("@FirstLevelIndex", firstLevelIndex)));
        }

        /// <summary>The number of accounts mapped to the subgroup (second level index) of the group in the grouping list.</summary>
        public static int GetNumberAccountInSubGroup(AccessDataLayer accessDataLayer, object groupingListId, string firstLevelIndex, string secondLevelIndex, int trialBalanceIntId)
        {
            return Convert.ToInt32(Scalar(accessDataLayer,
                "SELECT COUNT(m.AccountIntID) FROM Grouping g WITH (NOLOCK) INNER JOIN MapAccountGrouping m WITH (NOLOCK) ON g.TrialBalanceIntID = m.TrialBalanceIntID AND g.GroupingIntID = m.GroupingIntID WHERE g.TrialBalanceIntID = @TrialBalanceIntID AND g.GroupingListIntID = @GroupingListIntID AND g.FirstLevelIndex = @FirstLevelIndex AND g.SecondLevelIndex = @SecondLevelIndex",
                new SqlParameter("@TrialBalanceIntID", trialBalanceIntId),
                new SqlParameter("@GroupingListIntID", Convert.ToInt32(groupingListId)),
                new SqlParameter("@FirstLevelIndex", firstLevelIndex),
                new SqlParameter("@SecondLevelIndex", secondLevelIndex)));
        }

        /// <summary>Whether the binder's workpaper is a write-up trial balance.</summary>
        public static bool IsWriteUpTrialBalance(BinderGuid binderGuid, WorkpaperGuid workpaperGuid)
        {
            using (var context = Context.Instance)
            {
                var workpaper = context.GetBinder(binderGuid)?.GetWorkpaper(workpaperGuid);
                return workpaper != null && workpaper.IsWriteUpTrialBalance();
            }
        }

        /// <summary>
        /// Points the (ADO) connection at the bin database that holds the trial balance of the binder's workpaper and
        /// opens it, and hands back the trial balance's integer id.
        /// </summary>
        public static void ConfigureByWorkpaperGuid(BinderGuid binderGuid, WorkpaperGuid trialBalanceWorkpaperGuid, ref int trialBalanceIntId, ref DbConnection connection)
        {
            ITrialBalanceEntity trialBalance;
            using (var context = Context.Instance)
                trialBalance = context.GetTrialBalance(binderGuid, trialBalanceWorkpaperGuid);
            if (connection.State != ConnectionState.Closed)
                connection.Close();
            connection.ConnectionString = ConnectionStringFactory.GetTbConnectionString(trialBalance.DataModel.BinDatabaseName);
            connection.Open();
            trialBalanceIntId = (int)trialBalance.DataModel.TrialBalanceIntId;
        }
    }
}
