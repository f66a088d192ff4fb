/*
 * Declares a read of all prior periods of a trial balance and an insert of a single prior period
 * model.
 */
using System.Collections.Generic;
using Galdalin.TrialBalance.Data.DataModels.TbAdmin;
using Galdalin.TrialBalance.Data.DataModels.TbBin;

namespace Galdalin.TrialBalance.Data.Queries.TbBin
{
    public interface IPriorPeriodDataQueries
    {
        List<PriorPeriodDataModel> GetAll(TrialBalanceDataModel trialBalance);
        void Insert(PriorPeriodDataModel model);
    }
}
