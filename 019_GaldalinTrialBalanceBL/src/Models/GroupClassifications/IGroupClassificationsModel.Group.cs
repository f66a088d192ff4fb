/*
 * Holds the group-level operations of the same front, each handed straight to the injected group
 * model; only the paste check goes to the subgroup model instead. The Can... and Validate...
 * methods only return answers and leave state alone. The mutating methods call the group model
 * first and then set Changes, so the flag records that the groups were edited since this instance
 * was created.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Galdalin.TrialBalance.Data.DataModels.TbBin;
using WindowsFormsLibrary;

namespace Galdalin.TrialBalance.BL.Models.GroupClassifications
{
    public partial class GroupClassificationsModel
    {
        public BindingList<GroupViewModel> GetGroups(GroupingListDataModel groupingList)
        {
            return _groupModel.GetGroups(groupingList);
        }

        public bool CanNewGroup(int groupingListId, GroupViewModel group)
        {
            return _groupModel.CanNew(groupingListId, group);
        }

        public bool CanEditGroup(GroupViewModel groupViewModel, string fieldName)
        {
            return _groupModel.CanEditGroup(groupViewModel, fieldName);
        }

        public bool CanRenameGroup(GroupViewModel group)
        {
            return _groupModel.CanRename(group);
        }

        public bool CanDeleteGroup(GroupViewModel group)
        {
            return _groupModel.CanDelete(group);
        }

        public bool CanMoveDownGroup(IList<GroupViewModel> groups, GroupViewModel group)
        {
            return _groupModel.CanMoveDown(groups, group);
        }

        public bool CanMoveUpGroup(IList<GroupViewModel> groups, GroupViewModel group)
        {
            return _groupModel.CanMoveUp(groups, group);
        }

        public bool CanPasteSubGroups(GroupViewModel targetGroup, CutOrCopySubGroupsModel cutOrCopyModel)
        {
            return _subGroupModel.CanPaste(targetGroup, cutOrCopyModel);
        }

        public void InitializeNewGroup(int groupingListId, GroupViewModel group)
        {
            _groupModel.InitializeNewGroup(groupingListId, group);
        }

        public ValidationResult ValidateGroupField(IList<GroupViewModel> groups, GroupViewModel groupViewModel, string fieldName, object proposedValue)
        {
            return _groupModel.ValidateGroupField(groups, groupViewModel, fieldName, proposedValue);
        }

        public ValidationResult ValidateNewGroup(IList<GroupViewModel> groups, GroupViewModel group)
        {
            return _groupModel.ValidateGroup(groups, group);
        }

        /// <summary>
        /// A field change on a group that is still new does not mark Changes; only edits to
        /// existing groups count here, and a new group is counted once SaveNewGroup runs.
        /// </summary>
        public void GroupFieldChanged(GroupViewModel group, string fieldName)
        {
            _groupModel.FieldChanged(group, fieldName);
            
            if (!group.IsNew)
            {
                Changes = true;
            }
        }

        public void SaveNewGroup(IList<GroupViewModel> groups, GroupViewModel groupViewModel)
        {
            // Changes is set only after the group model returns, so if the save throws, the flag
            // keeps its earlier value; the delete, move and resequence methods below follow the
            // same order.
            _groupModel.SaveNewGroup(groups, groupViewModel);
            
            Changes = true;
        }

        public void DeleteGroup(IList<GroupViewModel> groupViewModels, GroupViewModel toDelete)
        {
            _groupModel.Delete(groupViewModels, toDelete);
            
            Changes = true;
        }

        public void MoveDownGroup(IList<GroupViewModel> modelList, GroupViewModel model)
        {
            _groupModel.MoveDown(modelList, model);
            
            Changes = true;
        }

        public void MoveUpGroup(IList<GroupViewModel> modelList, GroupViewModel model)
        {
            _groupModel.MoveUp(modelList, model);
            
            Changes = true;
        }

        /// <summary>
        /// Set to true by the mutating group and subgroup operations of this class; the private
        /// setter means callers can read it but only this class can change it.
        /// </summary>
        public bool Changes { get; private set; }

        /// <summary>
        /// Changes is marked even when resequencing leaves the order as it was, because the flag is
        /// set without looking at any result of the call.
        /// </summary>
        public void ResequenceGroups(IList<GroupViewModel> groups)
        {
            _groupModel.ResequenceGroups(groups);
            
            Changes = true;
        }
    }
}
