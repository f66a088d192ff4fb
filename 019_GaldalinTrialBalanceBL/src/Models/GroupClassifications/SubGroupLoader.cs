/*
 * Turns grouping data models into sub-group view models for one first-level group.
 * GetSubGroupDataModelsFor picks the matching level-2 rows, and GetSubGroups copies each row's
 * fields into a view model. The send-to-tax, do-not-modify and option-code values come from the
 * group data model translator rather than straight from the row.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Galdalin.TrialBalance.Data.DataModels.TbBin;

namespace Galdalin.TrialBalance.BL.Models.GroupClassifications
{
    public class SubGroupLoader : ILoadSubGroups
    {
        private readonly ITranslateGroupDataModels _dataModelTranslator;

        public SubGroupLoader(ITranslateGroupDataModels dataModelTranslator)
        {
            _dataModelTranslator = dataModelTranslator;
        }

        public IEnumerable<SubGroupViewModel> GetSubGroups(List<GroupingDataModel> allGroupsAndSubGroups,
            GroupingDataModel firstLevelGroupingDataModel)
        {
            if (allGroupsAndSubGroups == null) throw new ArgumentNullException("allGroupsAndSubGroups");
            if (firstLevelGroupingDataModel == null) throw new ArgumentNullException("firstLevelGroupingDataModel");

            var subGroups = new Collection<SubGroupViewModel>();

            // The selection method is virtual, so a subclass can change which rows count as
            // sub-groups of the parent.
            foreach (var dataModel in GetSubGroupDataModelsFor(allGroupsAndSubGroups, firstLevelGroupingDataModel))
            {
                // Sub-group processing is requested only when the parent's first-level index is
                // exactly "Z". The value depends only on the parent, so every row in the loop gets
                // the same flag.
                bool doSubGroupProcessing = firstLevelGroupingDataModel.FirstLevelIndex == "Z";
                var sendToTax = _dataModelTranslator.TranslateSendToTaxFlag(dataModel, doSubGroupProcessing);
                var doNotModify = _dataModelTranslator.TranslateDoNotModify(dataModel);
                var optionCode = _dataModelTranslator.TranslateOptionCode(dataModel);

                // The initializer runs after the constructor, so IsNew = false overrides the
                // constructor's default and marks loaded rows as existing ones.
                var model = new SubGroupViewModel
                {
                    IsNew = false,

                    Id = dataModel.Id,
                    GroupingLevel = dataModel.GroupingLevel,
                    GroupingListId = dataModel.GroupingListId,
                    FirstLevelIndex = dataModel.FirstLevelIndex,
                    SecondLevelIndex = dataModel.SecondLevelIndex,
                    Name = dataModel.Name,
                    AccountClass = dataModel.AccountClassId,
                    RatioClass = dataModel.RatioClassId,
                    Sequence = dataModel.Sequence,
                    DoNotModify = doNotModify,
                    LineNumInTaxReturn = dataModel.LineNumInTaxReturn,
                    SendToTax = sendToTax,
                    M3OptionCode = optionCode
                };

                subGroups.Add(model);
            }

            return subGroups;
        }

        public virtual List<GroupingDataModel> GetSubGroupDataModelsFor(List<GroupingDataModel> allGroupsAndSubGroups,
            GroupingDataModel grouping)
        {
            if (allGroupsAndSubGroups == null) throw new ArgumentNullException("allGroupsAndSubGroups");
            if (grouping == null) throw new ArgumentNullException("grouping");

            // A row is kept only when its FirstLevelIndex equals the parent's and its
            // GroupingLevel is 2. For example, a parent with index "A" yields the level-2 "A"
            // rows, and a list with none of them yields an empty result.
            return allGroupsAndSubGroups.Where(g => g.FirstLevelIndex == grouping.FirstLevelIndex)
                .Where(g => g.GroupingLevel == 2)
                .ToList();
        }
    }
}
