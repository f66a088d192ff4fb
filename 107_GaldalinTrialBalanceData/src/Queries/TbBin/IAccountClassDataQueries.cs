/*
 * Returns the account class models that belong to the given trial balance model, as a list.
 */
using System.Collections.Generic;
using Galdalin.TrialBalance.Data.DataModels.TbAdmin;
using Galdalin.TrialBalance.Data.DataModels.TbBin;

namespace Galdalin.TrialBalance.Data.Queries.TbBin
{
    public interface IAccountClassDataQueries
    {
        List<AccountClassDataModel> GetAll(TrialBalanceDataModel trialBalance);
    }
}
