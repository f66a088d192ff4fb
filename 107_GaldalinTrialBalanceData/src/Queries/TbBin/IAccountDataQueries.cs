/*
 * Reads and writes the account rows of a trial balance. Single inserts and updates take an account
 * model, while bulk inserts take either a model list or a bulk request.
 */
using System.Collections.Generic;
using Galdalin.TrialBalance.Data.DataModels.TbAdmin;
using Galdalin.TrialBalance.Data.DataModels.TbBin;
using Galdalin.TrialBalance.Data.Requests;
using Galdalin.TrialBalance.Data.Requests.Accounts;

namespace Galdalin.TrialBalance.Data.Queries.TbBin
{
    public interface IAccountDataQueries
    {
        List<AccountDataModel> GetAll(TrialBalanceDataModel trialBalance);

        void InsertAccount(AccountDataModel model);

        void UpdateAccount(AccountDataModel model);

        void DeleteInactiveAccounts(TrialBalanceDataModel model);

        void InitAllInactiveAccounts(AccountDataModel model);

        /// <summary>
        /// Takes the trial balance id as a long rather than a model, unlike DeleteInactiveAccounts.
        /// </summary>
        void DeleteAllAccounts(long trialBalanceId);

        void InsertAccounts(List<AccountDataModel> models);

        void InsertAccounts(AccountBulkInsertDataRequest request);

        void UpdateAccountFund(AccountUpdateFundDataRequest request);
    }
}
