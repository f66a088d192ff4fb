/*
 * Guards subgroup edits. Each check takes a selected group and the selected subgroups, and answers
 * whether they may be renamed, deleted, cut, copied, promoted or given a new sibling. CanEdit
 * answers for one subgroup field named by string.
 */
using System.Collections.Generic;

namespace Galdalin.TrialBalance.BL.Models.GroupClassifications
{
    public interface IGuardSubGroupEditing
    {
        bool CanEdit(GroupViewModel group, SubGroupViewModel subGroup, string fieldName);
        /// <summary>
        /// Also takes every group, not just the selected one.
        /// </summary>
        bool CanPromoteSubGroup(IEnumerable<GroupViewModel> groups, GroupViewModel group, IEnumerable<SubGroupViewModel> toPromote);
        bool CanRename(GroupViewModel selectedGroup, IEnumerable<SubGroupViewModel> subGroups);
        bool CanDelete(GroupViewModel selectedGroup, IEnumerable<SubGroupViewModel> subGroups);

        bool CanNew(GroupViewModel selectedGroup, IEnumerable<SubGroupViewModel> subGroups);

        bool CanCut(GroupViewModel selectedGroup, IEnumerable<SubGroupViewModel> subGroups);
        bool CanCopy(GroupViewModel selectedGroup, IEnumerable<SubGroupViewModel> subGroups);
        /// <summary>
        /// Checks a target group against a CutOrCopySubGroupsModel rather than against a selection.
        /// </summary>
        bool CanPaste(GroupViewModel targetGroup, CutOrCopySubGroupsModel cutOrCopyModel);
        /// <summary>
        /// The move checks take ICollection for both the current subgroups and the selection,
        /// whereas the other checks take IEnumerable.
        /// </summary>
        bool CanMoveUp(ICollection<SubGroupViewModel> currentSubGroups, ICollection<SubGroupViewModel> selected);
        bool CanMoveDown(ICollection<SubGroupViewModel> currentSubGroups, ICollection<SubGroupViewModel> selected);
    }
}
