/*
 * Declares reads and writes for the grouping lists of a trial balance: fetch all lists, create a
 * consolidated list, and update an existing one.
 */
using System.Collections.Generic;
using Galdalin.TrialBalance.Data.DataModels.TbAdmin;
using Galdalin.TrialBalance.Data.DataModels.TbBin;

namespace Galdalin.TrialBalance.Data.Queries.TbBin
{
    public interface IGroupingListDataQueries
    {
        List<GroupingListDataModel> GetAll(TrialBalanceDataModel trialBalance);
        void NewConsolidatedGroupingList(GroupingListDataModel model);
        void UpdateGroupingList(GroupingListDataModel model);
    }
}
