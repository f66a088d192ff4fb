/*
 * Builds the bindable list of top-level group view models for one grouping list. GetGroups loads
 * the grouping list and a single flat list of every group and sub-group in it, keeps the level-1
 * entries in Sequence order, and turns each one into a GroupViewModel. Each view model takes its
 * tax settings from the tax model service, its do-not-modify, send-to-tax and option-code values
 * from the translator, and its sub-groups from the sub-group loader, which searches the same flat
 * list. The selection and build steps are virtual, so subclasses can replace them one at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galdalin.TrialBalance.Data.DataModels.TbBin;
using Galdalin.TrialBalance.Data.GroupClassifications;

namespace Galdalin.TrialBalance.BL.Models.GroupClassifications
{
    public class GroupLoader : ILoadGroups
    {
        private readonly IGroupClassificationsDal _dal;
        private readonly ITranslateGroupDataModels _dataModelTranslator;
        private readonly IGroupingListModel _groupingListModel;
        private readonly ILoadSubGroups _subGroupsLoader;
        private readonly Tax.ITaxModelService _taxModelService;
        /// <summary>
        /// Compared with the raw, untrimmed FirstLevelIndex in BuildGroupViewModel, so a value such
        /// as "Z " does not count as a match.
        /// </summary>
        public const string TaxGroupingZGroupFirstLevelIndex = "Z";

        public GroupLoader(IGroupClassificationsDal dal, ILoadSubGroups subGroupsLoader,
            IGroupingListModel groupingListModel, Tax.ITaxModelService taxModelService,
            ITranslateGroupDataModels dataModelTranslator)
        {
            _dal = dal;
            _subGroupsLoader = subGroupsLoader;
            _groupingListModel = groupingListModel;
            _taxModelService = taxModelService;
            _dataModelTranslator = dataModelTranslator;
        }

        public GroupViewModelBindingList GetGroups(int groupingListId)
        {
            var groupingList = _groupingListModel.Load(groupingListId);
            // Fetched once and shared by the first-level selection and by every sub-group lookup,
            // so building a group needs no further query.
            var allGroupsAndSubGroups = _dal.DAL_GetGroupsAndSubGroupsInGroupingList(groupingListId);
            var firstLevelGroups = FindFirstLevelGroups(allGroupsAndSubGroups);

            var groupModelBindingList = new GroupViewModelBindingList();
            foreach (var group in firstLevelGroups)
            {
                var groupModel = BuildGroupViewModel(groupingList, group, allGroupsAndSubGroups);
                groupModelBindingList.Add(groupModel);
            }

            return groupModelBindingList;
        }

        /// <summary>
        /// Keeps only entries at GroupingLevel 1 and sorts them by Sequence. For example,
        /// levels/sequences (1,3), (2,1), (1,1) give the level-1 entries in the order sequence 1,
        /// then 3. Empty input gives an empty list.
        /// </summary>
        public virtual IEnumerable<GroupingDataModel> FindFirstLevelGroups(
            IEnumerable<GroupingDataModel> allGroupsAndSubGroups)
        {
            return allGroupsAndSubGroups
                .Where(g => g.GroupingLevel == 1)
                .OrderBy(r => r.Sequence)
                .ToList();
        }

        public virtual GroupViewModel BuildGroupViewModel(GroupingListDataModel groupingList,
            GroupingDataModel groupingDataModel,
            List<GroupingDataModel> allGroupsAndSubGroups)
        {
            // The tax model supplies SendToTaxOption and OptionCodeId, which are set separately
            // from the translator-derived SendToTax flag below.
            var groupTaxModel = _taxModelService.GetGroupTaxModel(groupingList, groupingDataModel);
            var subGroups = BuildSubGroupViewModelBindingList(groupingDataModel, allGroupsAndSubGroups);
            var isTaxGroupZGroupFirstLevelIndex =
                groupingDataModel.FirstLevelIndex == TaxGroupingZGroupFirstLevelIndex;

            // Both translator calls receive the "Z" match flag, so groups indexed "Z" can get
            // different do-not-modify and send-to-tax values.
            var isGroupDoNotModify =
                _dataModelTranslator.TranslateDoNotModify(groupingDataModel, isTaxGroupZGroupFirstLevelIndex);
            var sendToTax =
                _dataModelTranslator.TranslateSendToTaxFlag(groupingDataModel, isTaxGroupZGroupFirstLevelIndex);
            var m3OptionCode = _dataModelTranslator.TranslateOptionCode(groupingDataModel);

            // IsNew is false because every model built here comes from stored data. Null or blank
            // indexes become empty strings and the rest are trimmed. Name is trimmed with no null
            // check, so a null name throws.
            var group = new GroupViewModel
            {
                IsNew = false,
                Id = groupingDataModel.Id,
                FirstLevelIndex =
                    string.IsNullOrWhiteSpace(groupingDataModel.FirstLevelIndex)
                        ? string.Empty
                        : groupingDataModel.FirstLevelIndex.Trim(),
                SecondLevelIndex =
                    string.IsNullOrWhiteSpace(groupingDataModel.SecondLevelIndex)
                        ? string.Empty
                        : groupingDataModel.SecondLevelIndex.Trim(),
                Name = groupingDataModel.Name.Trim(),
                GroupingLevel = groupingDataModel.GroupingLevel,
                GroupingListId = groupingDataModel.GroupingListId,
                Sequence = groupingDataModel.Sequence,
                AccountClass = groupingDataModel.AccountClassId,
                RatioClass = groupingDataModel.RatioClassId,
                M3OptionCode = m3OptionCode,
                SendToTax = sendToTax,
                DoNotModify = isGroupDoNotModify,
                SendToTaxOption = groupTaxModel.SendToTaxOption,
                OptionCodeId = groupTaxModel.OptionCodeId,
                SubGroups = subGroups
            };

            return group;
        }

        public virtual SubGroupViewModelBindingList BuildSubGroupViewModelBindingList(
            GroupingDataModel groupingDataModel, List<GroupingDataModel> allGroupsAndSubGroups)
        {
            var subGroups = _subGroupsLoader.GetSubGroups(allGroupsAndSubGroups, groupingDataModel);
            // A null result from the sub-group loader becomes an empty binding list, so SubGroups
            // is never null.
            var subGroupsList = new SubGroupViewModelBindingList((subGroups ?? new List<SubGroupViewModel>()).ToList());
            return subGroupsList;
        }
    }
}
