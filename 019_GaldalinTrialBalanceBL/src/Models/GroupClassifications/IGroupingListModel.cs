/*
 * Answers tax and M3 questions about a grouping list given its data model, and IsTaxGroupingList
 * also accepts an id. It loads a list by id and sets the M3 type on federal tax journal entries
 * for one group.
 */
using Galdalin.TrialBalance.Data.DataModels.TbBin;

namespace Galdalin.TrialBalance.BL.Models.GroupClassifications
{
    public interface IGroupingListModel
    {
        bool CanSendToTax(GroupingListDataModel groupingList);
        bool CanUseM3Option(GroupingListDataModel groupingList);
        bool IsTaxGroupingList(GroupingListDataModel groupingList);

        void SetM3TypeOnFederalTaxJournalEntriesToGroupOrSubgroupDefault(int groupingListId, int groupDataModelId);

        bool IsTaxGroupingList(int groupingListId);
        GroupingListDataModel Load(int groupingListId);
    }
}
