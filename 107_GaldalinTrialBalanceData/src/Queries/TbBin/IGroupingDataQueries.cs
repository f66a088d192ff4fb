/*
 * Declares data access for groupings within a grouping list: a bulk read, plus adding, updating,
 * deleting and reordering single groupings.
 */
using System.Collections.Generic;
using Galdalin.TrialBalance.Data.DataModels.TbAdmin;
using Galdalin.TrialBalance.Data.DataModels.TbBin;

namespace Galdalin.TrialBalance.Data.Queries.TbBin
{
    public interface IGroupingDataQueries
    {
        /// <summary>
        /// Reads groupings given both a trial balance and a grouping list, returning them as a
        /// List.
        /// </summary>
        List<GroupingDataModel> GetAll(TrialBalanceDataModel trialBalance, GroupingListDataModel groupingList);
        void ResortGroupings(GroupingDataModel model);
        void Add(GroupingDataModel model);
        void Delete(GroupingDataModel model);
        /// <summary>
        /// The tax vendor year model comes from the Aoptx data models namespace, which this file
        /// does not import, so it is named by its path.
        /// </summary>
        void ResequenceTaxGrouping(GroupingListDataModel groupingList, DataModels.Aoptx.TaxVendorYearDataModel taxVendorYear);
        void Update(GroupingDataModel model);
    }
}
