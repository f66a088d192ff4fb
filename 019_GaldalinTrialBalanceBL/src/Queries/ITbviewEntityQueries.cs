/*
 * Builds the view column entities of one trial balance view from its trial balance entity and view
 * data model.
 */
using System.Collections.Generic;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.Data.DataModels.TbBin;

namespace Galdalin.TrialBalance.BL.Queries
{
    public interface ITbviewEntityQueries
    {
        List<IViewColumnEntity> AllViewColumns(ITrialBalanceEntity trialBalance, TbviewDataModel tbview);
    }
}
