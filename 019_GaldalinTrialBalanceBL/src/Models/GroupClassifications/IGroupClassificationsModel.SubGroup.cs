/*
 * Holds the subgroup-level operations of the same front. Permission checks, initialization,
 * validation, field-change handling, reordering, saving and deletion go to the injected subgroup
 * model. Promotion and paste go to the subgroup mover instead. Each mutating method sets Changes
 * only after its collaborator returns, so an exception leaves the flag as it was. Most permission
 * checks take the list of selected subgroups, so one answer covers a whole multi-selection.
 */
using System.Collections.Generic;
using Galdalin.TrialBalance.Data.DataModels.TbBin;
using WindowsFormsLibrary;

namespace Galdalin.TrialBalance.BL.Models.GroupClassifications
{
    public partial class GroupClassificationsModel
    {
        public bool CanEditSubGroup(GroupViewModel group, SubGroupViewModel subGroupViewModel, string fieldName)
        {
            return _subGroupModel.CanEdit(group, subGroupViewModel, fieldName);
        }

        public bool CanNewSubGroups(GroupViewModel selectedGroup, List<SubGroupViewModel> subGroups)
        {
            return _subGroupModel.CanNew(selectedGroup, subGroups);
        }

        public bool CanRenameSubGroups(GroupViewModel selectedGroup, List<SubGroupViewModel> subGroups)
        {
            return _subGroupModel.CanRename(selectedGroup, subGroups);
        }

        public bool CanPromoteSubGroups(IEnumerable<GroupViewModel> groups, GroupViewModel selectedGroup, List<SubGroupViewModel> subGroups)
        {
            return _subGroupModel.CanPromote(groups, selectedGroup, subGroups);
        }

        public bool CanCopySubGroups(GroupViewModel selectedGroup, List<SubGroupViewModel> subGroups)
        {
            return _subGroupModel.CanCopy(selectedGroup, subGroups);
        }

        public bool CanCutSubGroups(GroupViewModel selectedGroup, List<SubGroupViewModel> subGroups)
        {
            return _subGroupModel.CanCut(selectedGroup, subGroups);
        }

        /// <summary>
        /// The move checks compare the selection against the subgroups currently shown, while
        /// MoveDownSubGroup and MoveUpSubGroup below each receive a single subgroup to move.
        /// </summary>
        public bool CanMoveDownSubGroup(IList<SubGroupViewModel> currentSubGroups, List<SubGroupViewModel> selected)
        {
            return _subGroupModel.CanMoveDown(currentSubGroups, selected);
        }

        public bool CanMoveUpSubGroup(IList<SubGroupViewModel> currentSubGroups, List<SubGroupViewModel> selected)
        {
            return _subGroupModel.CanMoveUp(currentSubGroups, selected);
        }

        public bool CanDeleteSubGroups(GroupViewModel selectedGroup, List<SubGroupViewModel> subGroups)
        {
            return _subGroupModel.CanDelete(selectedGroup, subGroups);
        }

        public void InitializeNewSubGroup(int groupingListId, GroupViewModel group, SubGroupViewModel subGroup)
        {
            _subGroupModel.InitializeNewSubGroup(group, subGroup);
        }

        public ValidationResult ValidateNewSubGroup(GroupViewModel group, SubGroupViewModel subGroup)
        {
            return _subGroupModel.ValidateNewSubGroup(group, subGroup);
        }

        public ValidationResult ValidateSubGroupField(GroupViewModel group, SubGroupViewModel subGroupViewModel, string fieldName, object proposedValue)
        {
            return _subGroupModel.ValidateField(group, subGroupViewModel, fieldName, proposedValue);
        }

        public void SubGroupFieldChanged(SubGroupViewModel subGroup, string fieldName)
        {
            // As with groups, editing a subgroup that has not been saved yet leaves Changes alone;
            // SaveNewSubGroup marks it instead.
            _subGroupModel.FieldChanged(subGroup, fieldName);
            
            if (!subGroup.IsNew)
            {
                Changes = true;
            }
        }

        public void SaveNewSubGroup(GroupViewModel group, SubGroupViewModel subGroupViewModel)
        {
            _subGroupModel.SaveNew(group, subGroupViewModel);
            
            Changes = true;
        }

        public void MoveDownSubGroup(IList<SubGroupViewModel> subGroupList, SubGroupViewModel model)
        {
            _subGroupModel.MoveDown(subGroupList, model);
            
            Changes = true;
        }

        public void MoveUpSubGroup(IList<SubGroupViewModel> modelList, SubGroupViewModel modelDown)
        {
            _subGroupModel.MoveUp(modelList, modelDown);
            
            Changes = true;
        }

        public void PromoteSubGroup(int groupingListId, IList<GroupViewModel> groups, GroupViewModel fromGroup, IList<SubGroupViewModel> modelsToPromote)
        {
            // The mover takes the whole grouping list rather than its id, so it is loaded from the
            // id on each call before the promotion runs.
            var groupingList = _groupingListModel.Load(groupingListId);
            // Promotion gets the full list of groups along with the group the subgroups leave, so
            // the mover can work with both the source group and the other groups.
            _subGroupMover.PromoteSubGroup(groupingList, groups, fromGroup, modelsToPromote);
            
            Changes = true;
        }

        public void PasteSubGroups(GroupViewModel targetGroup, CutOrCopySubGroupsModel source)
        {
            // The same mover call handles the source however it was produced; CanPasteSubGroups in
            // the group file asks the subgroup model whether this source may go to the target
            // group.
            _subGroupMover.MoveSubGroups(targetGroup, source);
            
            Changes = true;
        }

        public void DeleteSubGroups(GroupViewModel group, IList<SubGroupViewModel> subGroupViewModels)
        {
            // Deletion passes the owning group along with the subgroups, and Changes is marked
            // even if the list given is empty, since the flag is set without checking what was
            // removed.
            _subGroupModel.DeleteSubGroups(group, subGroupViewModels);
            
            Changes = true;
        }
    }
}
