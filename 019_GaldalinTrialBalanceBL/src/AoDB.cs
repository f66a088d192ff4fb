// AoDB: the legacy trial balance database door (AoDB.cls of the VB6 product) that 019's models and its legacy
// connection, and 103's legacy reports, configure their AccessDataLayer with; its source is not in the tree.
// Configure opens the bin database that holds the trial balance (as the entity graph names it) through 133's
// AccessDataLayer and hands back the trial balance's integer id. The lookups read the trial balance's type and count a
// group's subgroups on that connection, with the tables and columns the tree's own SQL names (141's GetTBType reads
// TrialBalance.TrialBalanceTypeIntID; the Grouping rows of a subgroup have GroupingLevel 2).
using System;
using System.Data.SqlClient;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.DAL.COMInterop;
using Galdalin.TrialBalance.Data;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL
{
    public static partial class AoDB
    {
        /// <summary>Connects to the trial balance of the binder's workpaper.</summary>
        public static void Configure(BinderGuid binderGuid, WorkpaperGuid trialBalanceWorkpaperGuid, ref int trialBalanceIntId, ref AccessDataLayer accessDataLayer)
        {
            using (var context = Context.Instance)
                Configure(context.GetTrialBalance(binderGuid, trialBalanceWorkpaperGuid), null, ref trialBalanceIntId, ref accessDataLayer);
        }

        /// <summary>Connects to the trial balance with this guid.</summary>
        public static void ConfigureByTrialBalanceGuid(TrialBalanceGuid trialBalanceGuid, ref int trialBalanceIntId, ref AccessDataLayer accessDataLayer)
        {
            using (var context = Context.Instance)
                Configure(context.GetTrialBalance(trialBalanceGuid), null, ref trialBalanceIntId, ref accessDataLayer);
        }

        /// <summary>Connects to the trial balance with this guid on the given SQL server computer.</summary>
        public static void ConfigureByTrialBalanceGuid(string sqlComputerName, TrialBalanceGuid trialBalanceGuid, ref int trialBalanceIntId, ref AccessDataLayer accessDataLayer)
        {
            using (var context = Context.Instance)
                Configure(context.GetTrialBalance(trialBalanceGuid), sqlComputerName, ref trialBalanceIntId, ref accessDataLayer);
        }

        /// <summary>The trial balance's type id (TrialBalanceType numbers: 2 is write-up).</summary>
        public static int GetTBTypeByCN(AccessDataLayer accessDataLayer, int trialBalanceIntId)
        {
            return Convert.ToInt32(Scalar(accessDataLayer,
                "SELECT TrialBalanceTypeIntID FROM TrialBalance WITH (NOLOCK) WHERE TrialBalanceIntID = @TrialBalanceIntID",
                new SqlParameter("@TrialBalanceIntID", trialBalanceIntId)));
        }

        public static bool IsWriteUpTBByConn(AccessDataLayer accessDataLayer, int trialBalanceIntId)
        {
            return GetTBTypeByCN(accessDataLayer, trialBalanceIntId) == (int)Infrastructure.Enums.TrialBalanceType.WriteUp;
        }

        /// <summary>The number of subgroups of the group with this first level index in the grouping list.</summary>
        public static int GetNumberSubGroupInGroup(AccessDataLayer accessDataLayer, string groupingListId, string firstLevelIndex, int trialBalanceIntId)
        {
            return Convert.ToInt32(Scalar(accessDataLayer,
                "SELECT COUNT(*) FROM Grouping WITH (NOLOCK) WHERE TrialBalanceIntID = @TrialBalanceIntID AND GroupingListIntID = @GroupingListIntID AND FirstLevelIndex = @FirstLevelIndex AND GroupingLevel = 2",
                new SqlParameter("@TrialBalanceIntID", trialBalanceIntId),
                new SqlParameter("@GroupingListIntID", Convert.ToInt32(groupingListId)),
                new SqlParameter("@FirstLevelIndex", firstLevelIndex)));
        }

        private static object Scalar(AccessDataLayer accessDataLayer, string sql, params SqlParameter[] parameters)
        {
            using (var connection = new SqlConnection(accessDataLayer.GetConnectionStringCI()))
            using (var command = new SqlCommand(sql, connection))
            {
                command.Parameters.AddRange(parameters);
                connection.Open();
                return command.ExecuteScalar();
            }
        }

        private static void Configure(ITrialBalanceEntity trialBalance, string sqlComputerName, ref int trialBalanceIntId, ref AccessDataLayer accessDataLayer)
        {
            string connectionString;
            if (string.IsNullOrEmpty(sqlComputerName))
            {
                connectionString = ConnectionStringFactory.GetTbConnectionString(trialBalance.DataModel.BinDatabaseName);
            }
            else
            {
                using (var dataContext = TBDataContext.Instance)
                    connectionString = ConnectionStringFactory.GetConnectionString(sqlComputerName, dataContext.SqlInstanceName, trialBalance.DataModel.BinDatabaseName);
            }

            accessDataLayer = new AccessDataLayer();
            accessDataLayer.SetConnAttributeCI(connectionString, string.Empty, string.Empty);
            trialBalanceIntId = (int)trialBalance.DataModel.TrialBalanceIntId;
        }
    }
}
