/*
 * Loads the groups of a grouping list into a GroupViewModelBindingList and offers can-check,
 * validation and change members for editing them. Most of these work on a group list the caller
 * passes in.
 */
using System.Collections.Generic;
using Galdalin.TrialBalance.Data.DataModels.TbBin;

namespace Galdalin.TrialBalance.BL.Models.GroupClassifications
{
    public interface IGroupModel
    {
        GroupViewModelBindingList GetGroups(GroupingListDataModel groupingList);
        bool CanEditGroup(GroupViewModel groupViewModel, string fieldName);
        bool CanDelete(GroupViewModel group);
        bool CanRename(GroupViewModel group);
        bool CanNew(int groupingListId, GroupViewModel group);
        bool CanMoveUp(IList<GroupViewModel> groups, GroupViewModel group);
        bool CanMoveDown(IList<GroupViewModel> groups, GroupViewModel group);
        /// <summary>
        /// ValidateGroupField checks one field's proposed value against the list, while
        /// ValidateGroup checks a whole group against it.
        /// </summary>
        ValidationResult ValidateGroupField(IList<GroupViewModel> groups, GroupViewModel groupViewModel, string fieldName, object proposedValue);

        /// <summary>
        /// Takes the field name as a string, matching how CanEditGroup and ValidateGroupField name
        /// fields.
        /// </summary>
        void FieldChanged(GroupViewModel group, string fieldName);
        void InitializeNewGroup(int groupingListId, GroupViewModel group);
        void SaveNewGroup(IList<GroupViewModel> groups, GroupViewModel group);
        void Delete(IList<GroupViewModel> groups, GroupViewModel toDelete);
        void MoveDown(IList<GroupViewModel> modelList, GroupViewModel model);
        void MoveUp(IList<GroupViewModel> modelList, GroupViewModel model);
        void ResequenceGroups(IList<GroupViewModel> groups);
        ValidationResult ValidateGroup(IList<GroupViewModel> groups, GroupViewModel group);
    }
}
