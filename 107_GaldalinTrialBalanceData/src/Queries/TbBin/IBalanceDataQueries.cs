/*
 * Reads and writes the account balances of a trial balance. This covers bulk import from a file,
 * single inserts and column-wide updates. It also covers reads of common, client and other
 * balances, each as a full list or for one account, optionally for a prior period number.
 */
using System.Collections.Generic;
using Galdalin.TrialBalance.Data.DataModels.TbAdmin;
using Galdalin.TrialBalance.Data.DataModels.TbBin;
using System.Data.SqlClient;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.Data.Queries.TbBin
{
    public interface IBalanceDataQueries
    {
        void BulkBalanceUpdate(TrialBalanceDataModel trialBalance, int balanceTypePeriodMappingId, string importFilePath);

        void InsertAccountBalance(TrialBalanceDataModel trialBalance, int columnId, int accountId, decimal value);

        void UpdateAllAccountBalancesForColumn(TrialBalanceDataModel trialBalance, int columnId, decimal amount);

        List<CommonBalanceDataModel> GetAllCommonBalances(TrialBalanceDataModel trialBalance, short? priorPeriodNo);

        CommonBalanceDataModel GetCommonBalance(TrialBalanceDataModel trialBalance, int accountId, short? priorPeriodNo);

        List<ClientBalanceDataModel> GetAllClientBalances(TrialBalanceDataModel trialBalance, short? priorPeriodNo);

        ClientBalanceDataModel GetClientBalance(TrialBalanceDataModel trialBalance, int accountId, short? priorPeriodNo);

        List<OtherBalanceDataModel> GetAllOtherBalances(TrialBalanceDataModel trialBalance, short? priorPeriodNo);

        OtherBalanceDataModel GetOtherBalance(TrialBalanceDataModel trialBalance, int accountId, short? priorPeriodNo);

        /// <summary>
        /// These two take a caller-supplied SqlConnection instead of a trial balance model, so the
        /// caller decides which connection both run on. The first returns a string.
        /// </summary>
        string CreateTempBalanceTable(SqlConnection connection);

        void UpdateBalanceTable(short columnId, SqlConnection connection);

    }
}
