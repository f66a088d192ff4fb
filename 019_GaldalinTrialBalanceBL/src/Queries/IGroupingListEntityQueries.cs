/*
 * Reads a grouping list's tax vendor, vendor year and tax lines, and builds the account, group and
 * subgroup entities mapped to it from data models.
 */
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.Data.DataModels.TbBin;
using System.Collections.Generic;

namespace Galdalin.TrialBalance.BL.Queries
{
    public interface IGroupingListEntityQueries
    {
        ITaxVendorEntity GetAoptxVendor(IGroupingListEntity groupingList);

        ITaxVendorYearEntity GetAoptxVendorYear(IGroupingListEntity groupingList);

        ITaxLineEntity GetTaxLine(IGroupEntity group);

        List<IAccountEntity> GetMappedAccounts(ITrialBalanceEntity trialBalance, GroupingDataModel groupingDataModel);

        /// <summary>
        /// This overload accepts a ready list of mapping data models, the type
        /// GetMappedAccountDataModels returns, so the list can be fetched once and reused.
        /// </summary>
        List<IAccountEntity> GetMappedAccounts(ITrialBalanceEntity trialBalance, GroupingDataModel groupingDataModel, List<MapAccountGroupingDataModel> dataModels);

        List<MapAccountGroupingDataModel> GetMappedAccountDataModels(GroupingListDataModel groupingListDataModel);

        /// <summary>
        /// First-level groupings become group entities and second-level ones become subgroup
        /// entities under one group; both take the same list of account-to-grouping mappings.
        /// </summary>
        List<IGroupEntity> GetFirstLevelGroupings(IGroupingListEntity groupingList, GroupingListDataModel dataModel, List<MapAccountGroupingDataModel> mapAccounts);

        List<ISubgroupEntity> GetSecondLevelGroupings(IGroupEntity group, List<GroupingDataModel> subgroupDataModels, List<MapAccountGroupingDataModel> mapAccounts);
    }
}
