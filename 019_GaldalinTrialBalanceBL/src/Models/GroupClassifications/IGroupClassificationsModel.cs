/*
 * Model behind a group classifications editor, loading the groups of a grouping list along with
 * account classes, ratio classes, M3 options and send-to-tax choices. For groups and subgroups it
 * pairs each edit with a Can check, and for field and new-item edits with a Validate call too,
 * followed by the action itself. Its group members largely mirror IGroupModel's, and its subgroup
 * checks mirror IGuardSubGroupEditing's. Changes is a read-only flag, and being IDisposable the
 * model is meant to be disposed by its owner.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using Galdalin.TrialBalance.Data.DataModels.TbBin;

namespace Galdalin.TrialBalance.BL.Models.GroupClassifications
{
    public interface IGroupClassificationsModel : IDisposable
    {
        /// <summary>
        /// The show checks take the grouping list data model, while GetM3OptionsFor and the
        /// new-item calls take only its int id.
        /// </summary>
        bool ShowM3Option(GroupingListDataModel groupingList);
        bool ShowSendToTax(GroupingListDataModel groupingList);
        GroupingListDataModel GetGroupingList(int groupingListId);
        void ResequenceGroups(IList<GroupViewModel> groups);

        /// <summary>
        /// Account classes and groups come back as a BindingList for data binding, while ratio
        /// classes and M3 options use FilterableBindingList.
        /// </summary>
        BindingList<AccountClassViewModel> LoadAccountClasses();
        void ResetAccountClasses();

        FilterableBindingList<RatioClassViewModel> GetRatioClasses();
        FilterableBindingList<M3OptionViewModel> GetM3OptionsFor(int groupingListId);


        IEnumerable<SendToTaxViewModel> LoadSendToMaxModels();
        /// <summary>
        /// Each subgroup check takes the selected group and a list of selected subgroups, so a
        /// multi-row selection is answered in one call, and CanPromoteSubGroups also takes every
        /// group.
        /// </summary>
        bool CanDeleteSubGroups(GroupViewModel selectedGroup, List<SubGroupViewModel> subGroups);
        bool CanPromoteSubGroups(IEnumerable<GroupViewModel> groups, GroupViewModel selectedGroup, List<SubGroupViewModel> subGroups);
        bool CanRenameSubGroups(GroupViewModel selectedGroup, List<SubGroupViewModel> subGroups);
        bool CanNewSubGroups(GroupViewModel selectedGroup, List<SubGroupViewModel> subGroups);
        bool CanCutSubGroups(GroupViewModel selectedGroup, List<SubGroupViewModel> subGroups);
        /// <summary>
        /// The move checks take the group's whole current subgroup list as well as the selection.
        /// </summary>
        bool CanMoveUpSubGroup(IList<SubGroupViewModel> currentSubGroups, List<SubGroupViewModel> selected);
        bool CanMoveDownSubGroup(IList<SubGroupViewModel> currentSubGroups, List<SubGroupViewModel> selected);
        bool CanCopySubGroups(GroupViewModel selectedGroup, List<SubGroupViewModel> subGroups);
        bool CanPasteSubGroups(GroupViewModel targetGroup, CutOrCopySubGroupsModel cutOrCopyModel);
        /// <summary>
        /// Field edits name the field as a string, and ValidateSubGroupField receives the proposed
        /// value as an object.
        /// </summary>
        bool CanEditSubGroup(GroupViewModel group, SubGroupViewModel subGroupViewModel, string fieldName);
        ValidationResult ValidateSubGroupField(GroupViewModel group, SubGroupViewModel subGroupViewModel, string fieldName, object proposedValue);
        ValidationResult ValidateNewSubGroup(GroupViewModel group, SubGroupViewModel subGroup);
        void SubGroupFieldChanged(SubGroupViewModel subGroup, string fieldName);
        /// <summary>
        /// A new subgroup goes through InitializeNewSubGroup with the grouping list id and group,
        /// then ValidateNewSubGroup and SaveNewSubGroup with the same group.
        /// </summary>
        void InitializeNewSubGroup(int groupingListId, GroupViewModel group, SubGroupViewModel subGroup);
        void SaveNewSubGroup(GroupViewModel group, SubGroupViewModel subGroupViewModel);
        void DeleteSubGroups(GroupViewModel group, IList<SubGroupViewModel> subGroupViewModels);
        void MoveDownSubGroup(IList<SubGroupViewModel> subGroupList, SubGroupViewModel model);
        void MoveUpSubGroup(IList<SubGroupViewModel> modelList, SubGroupViewModel modelDown);
        /// <summary>
        /// Takes a CutOrCopySubGroupsModel, the same type CanPasteSubGroups checks against the
        /// target group.
        /// </summary>
        void PasteSubGroups(GroupViewModel targetGroup, CutOrCopySubGroupsModel source);
        /// <summary>
        /// Promotion takes the grouping list id, all groups, the group the subgroups come from and
        /// the subgroups to promote.
        /// </summary>
        void PromoteSubGroup(int groupingListId, IList<GroupViewModel> groups, GroupViewModel fromGroup, IList<SubGroupViewModel> modelsToPromote);

        bool CanMoveUpGroup(IList<GroupViewModel> groups, GroupViewModel group);
        bool CanMoveDownGroup(IList<GroupViewModel> groups, GroupViewModel group);
        bool CanDeleteGroup(GroupViewModel group);
        bool CanRenameGroup(GroupViewModel group);
        bool CanNewGroup(int groupingListId, GroupViewModel group);
        bool CanEditGroup(GroupViewModel groupViewModel, string fieldName);

        /// <summary>
        /// Group validation takes the full group list, whereas subgroup validation takes only the
        /// parent group.
        /// </summary>
        ValidationResult ValidateGroupField(IList<GroupViewModel> groups, GroupViewModel groupViewModel, string fieldName, object proposedValue);
        ValidationResult ValidateNewGroup(IList<GroupViewModel> groups, GroupViewModel group);

        void GroupFieldChanged(GroupViewModel group, string fieldName);
        void InitializeNewGroup(int groupingListId, GroupViewModel group);
        void SaveNewGroup(IList<GroupViewModel> groups, GroupViewModel groupViewModel);
        void DeleteGroup(IList<GroupViewModel> groupViewModels, GroupViewModel toDelete);
        void MoveDownGroup(IList<GroupViewModel> modelList, GroupViewModel model);
        void MoveUpGroup(IList<GroupViewModel> modelList, GroupViewModel model);
        BindingList<GroupViewModel> GetGroups(GroupingListDataModel groupingList);

        bool Changes { get; }
    }
}
