/*
 * Declares a read of all periods of a trial balance and an insert of one period model.
 */
using System.Collections.Generic;
using Galdalin.TrialBalance.Data.DataModels.TbAdmin;
using Galdalin.TrialBalance.Data.DataModels.TbBin;

namespace Galdalin.TrialBalance.Data.Queries.TbBin
{
    public interface IPeriodDataQueries
    {
        List<PeriodDataModel> GetAll(TrialBalanceDataModel trialBalance);
        void Insert(PeriodDataModel model);
    }
}
