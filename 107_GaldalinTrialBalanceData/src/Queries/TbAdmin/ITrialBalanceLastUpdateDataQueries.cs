using System.Collections.Generic;
using Galdalin.TrialBalance.Data.DataModels.TbAdmin;

namespace Galdalin.TrialBalance.Data.Queries.TbAdmin
{
    /// <summary>
    /// Provides data access resources for managing Trial Balance Last Update settings.
    /// </summary>
    public interface ITrialBalanceLastUpdateDataQueries
    {
        /// <summary>
        /// Returns every last update record for the trial balance.
        /// </summary>
        List<TrialBalanceLastUpdateDataModel> GetAll(TrialBalanceDataModel trialBalance);
    }
}
