/*
 * Looks up one trial balance model either by its GUID or by its integer id.
 */
using Galdalin.TrialBalance.Data.DataModels.TbAdmin;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.Data.Queries.TbAdmin
{
    public interface ITrialBalanceDataQueries
    {
        TrialBalanceDataModel Get(TrialBalanceGuid trialBalanceGuid);

        TrialBalanceDataModel Get(long trialBalanceIntId);
    }
}
