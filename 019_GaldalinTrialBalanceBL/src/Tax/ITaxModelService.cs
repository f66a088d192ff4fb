/*
 * Builds a group's tax model from grouping list and grouping data models, and translates a
 * grouping list's vendor id.
 */
using Galdalin.TrialBalance.BL.Models.GroupClassifications;
using Galdalin.TrialBalance.Data.DataModels.TbBin;

namespace Galdalin.TrialBalance.BL.Tax
{
    public interface ITaxModelService
    {
        GroupTaxModel GetGroupTaxModel(GroupingListDataModel groupingList, GroupingDataModel grouping);

        int TranslateVendorIdToAoptxVendorId(GroupingListDataModel groupingList);
    }
}
