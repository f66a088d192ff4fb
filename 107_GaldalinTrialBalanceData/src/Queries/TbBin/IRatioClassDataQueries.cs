/*
 * Declares a single read-only query that returns the ratio classes of a trial balance as a List.
 */
using System.Collections.Generic;
using Galdalin.TrialBalance.Data.DataModels.TbAdmin;
using Galdalin.TrialBalance.Data.DataModels.TbBin;

namespace Galdalin.TrialBalance.Data.Queries.TbBin
{
    public interface IRatioClassDataQueries
    {
        List<RatioClassDataModel> GetAll(TrialBalanceDataModel trialBalance);
    }
}
