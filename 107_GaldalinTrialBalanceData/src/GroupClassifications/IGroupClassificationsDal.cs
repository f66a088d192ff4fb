/*
 * Data access for groupings, meaning groups and subgroups within a grouping list, and the account
 * and ratio classes assigned to them. Reads return lists of data models or ids. Writes address one
 * group by its integer id, either one field at a time through the single-field Update methods or
 * all together through DAL_GroupingUpd.
 */
using Galdalin.TrialBalance.Data.DataModels.TbBin;
using System.Collections.Generic;

namespace Galdalin.TrialBalance.Data.GroupClassifications
{
    public interface IGroupClassificationsDal
    {
        List<IdAbbreviationDescriptionSequence> DAL_GetRatioClassInAccClass(int uid);

        List<IdAbbreviationDescriptionSequence> DAL_GetAccountClass();

        List<GroupingDataModel> DAL_GetFirstLevelGroupsFromGroupingList(int groupingListId);

        List<GroupingDataModel> DAL_GetSubGroupCollection(int groupingListId);

        List<int> DAL_GetAccIdFromGroupID(int groupId);

        int DAL_GetNextGroupingSeq(int groupingListId);

        int InsertGroup(int groupingListIntId, string firstLevelIndex, string secondLevelIndex, string description,
                                   int groupingLevel, int sequence, int accClass, int ratioClass, string m3Option, int lineNumInTaxReturn, bool sendToTax);

        void UpdateGroupFirstLevelIndex(int groupingId, string firstlevelIndex);

        void UpdateGroupSecondLevelIndex(int groupingId, string secondLevelIndex);

        void UpdateGroupName(int groupingId, string name);

        /// <summary>
        /// The account class, ratio class and sequence setters take nullable ints, so a caller can
        /// pass null instead of a value.
        /// </summary>
        void UpdateGroupAccountClass(int groupingId, int? accountClassId);

        void UpdateGroupRatioClass(int groupingId, int? ratioClass);

        void UpdateGroupSequence(int groupingId, int? sequence);

        void UpdateGroupSendToTax(int groupingId, bool sendToTax);

        void UpdateGroupM3Option(int groupingId, string m3OptionCode);

        void UpdateGroupingLevel(int groupingId, int level);

        void DeleteGroup(int groupId);

        List<GroupingDataModel> DAL_GetGroupsAndSubGroupsInGroupingList(int groupingListId);

        void SetAccountClassesSequence(bool isTrialBalanceReadOnly);

        /// <summary>
        /// Sets description, classes, tax flags, M3 option and sequence in one call, where the
        /// single-field setters would need one call each.
        /// </summary>
        void DAL_GroupingUpd(int groupingId, string currentFirstLevelIndex, string description, int? ratioClassId,
                                            int? accountClassId, bool sendToTax, int lineNumberInTaxReturn, string m3OptionCode, int sequence);
    }
}
