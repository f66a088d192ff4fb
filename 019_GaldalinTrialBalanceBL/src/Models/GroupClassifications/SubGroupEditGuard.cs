/*
 * Answers yes/no questions about what a user may do with the subgroups of a group: promote,
 * rename, delete, create, cut, copy, paste, reorder, and edit individual fields. Each check reads
 * only its arguments plus two injected collaborators. The grouping list model is asked whether a
 * group belongs to a tax grouping list, and the group-level guard is consulted before the
 * send-to-tax field may be edited. Null or empty input yields false rather than an exception,
 * except in the index and name edit checks, which treat a null subgroup as editable. No check
 * changes state, so they can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PostSharp.Patterns.Diagnostics;

using static Galdalin.TrialBalance.BL.Tax.AOPTX;

namespace Galdalin.TrialBalance.BL.Models.GroupClassifications
{
    public class SubGroupEditGuard : IGuardSubGroupEditing
    {
        private readonly IGuardGroupEditing _groupGuard;
        private readonly IGroupingListModel _groupingListModel;

        [Log(AttributeExclude = true)]
        public SubGroupEditGuard(IGuardGroupEditing groupGuard, IGroupingListModel groupingListModel)
        {
            _groupGuard = groupGuard;
            _groupingListModel = groupingListModel;
        }

        /// <summary>
        /// Promotion is allowed only when all of these hold: the selection is non-empty, no
        /// selected subgroup is marked DoNotModify, and the group is not in a tax grouping list. In
        /// addition, no selected SecondLevelIndex may equal an existing group's FirstLevelIndex,
        /// because SubGroupMover turns the subgroup's index into the new group's first-level index.
        /// </summary>
        [Log(AttributePriority = 1)]
        public bool CanPromoteSubGroup(IEnumerable<GroupViewModel> groups, GroupViewModel group,
            IEnumerable<SubGroupViewModel> toPromote)
        {
            if (groups == null)
                return false;
            if (group == null)
                return false;
            if (toPromote == null)
                return false;
            // Materialized once so that Count and the Aggregate below do not enumerate the
            // caller's sequence twice.
            var tpl = toPromote.ToList();
            if (tpl.Count < 1)
                return false;
            // Aggregate seeded with true works as an All check over the selection. For flags
            // [false, true], the first step gives true and the second gives false, so a single
            // DoNotModify subgroup blocks the whole promotion.
            if (!tpl.Aggregate(true, (current, subGroup) => (current && (false == subGroup.DoNotModify))))
                return false;
            if (_groupingListModel.IsTaxGroupingList(group.GroupingListId))
                return false;

            IEnumerable<string> indexes = groups.Select(g => g.FirstLevelIndex);
            IEnumerable<string> otherIndexes = tpl.Select(p => p.SecondLevelIndex);

            // Example: with existing groups "10" and "20" and a selected subgroup indexed "20",
            // the intersection is non-empty, so promotion is refused.
            if (indexes.Intersect(otherIndexes).Any())
                return false;

            return true;
        }

        /// <summary>
        /// Rename needs exactly one selected subgroup that is not DoNotModify; zero or several
        /// selected subgroups return false.
        /// </summary>
        [Log(AttributePriority = 1)]
        public bool CanRename(GroupViewModel selectedGroup,
            IEnumerable<SubGroupViewModel> subGroups)
        {
            if (selectedGroup == null)
                return false;
            if (subGroups == null)
                return false;
            var models = subGroups.ToList();
            if (models.Count != 1)
                return false;

            return models.Aggregate(true, (current, subGroup) => (current && (false == subGroup.DoNotModify)));
        }

        /// <summary>
        /// Delete accepts any number of selected subgroups above zero, but only when none of them
        /// is marked DoNotModify.
        /// </summary>
        [Log(AttributePriority = 1)]
        public bool CanDelete(GroupViewModel selectedGroup,
            IEnumerable<SubGroupViewModel> subGroups)
        {
            if (selectedGroup == null)
                return false;
            if (subGroups == null)
                return false;
            var models = subGroups.ToList();
            if (models.Count < 1)
                return false;

            return models.Aggregate(true, (current, subGroup) => (current && (false == subGroup.DoNotModify)));
        }

        /// <summary>
        /// Creating a subgroup depends only on a group being selected; the subgroup list is
        /// ignored.
        /// </summary>
        [Log(AttributePriority = 1)]
        public bool CanNew(GroupViewModel selectedGroup,
            IEnumerable<SubGroupViewModel> subGroups)
        {
            return selectedGroup != null;
        }

        [Log(AttributePriority = 1)]
        public bool CanCut(GroupViewModel selectedGroup,
            IEnumerable<SubGroupViewModel> subGroups)
        {
            if (selectedGroup == null)
                return false;
            if (subGroups == null)
                return false;
            var models = subGroups.ToList();
            if (models.Count < 1)
                return false;
            return models.Aggregate(true, (current, subGroup) => (current && (false == subGroup.DoNotModify)));
        }

        /// <summary>
        /// Unlike cut and delete, copy ignores DoNotModify; the copy branch of MoveSubGroups leaves
        /// the source subgroups where they are.
        /// </summary>
        [Log(AttributePriority = 1)]
        public bool CanCopy(GroupViewModel selectedGroup,
            IEnumerable<SubGroupViewModel> subGroups)
        {
            if (selectedGroup == null)
                return false;
            if (subGroups == null)
                return false;
            var subGroupsList = subGroups.ToList();
            if (subGroupsList.Count < 1)
                return false;
            return true;
        }

        /// <summary>
        /// Paste is refused in four cases: onto the very group instance the subgroups came from (a
        /// reference comparison, not value equality), with an empty clipboard, or when every
        /// clipboard index already exists in the target.
        /// </summary>
        [Log(AttributePriority = 1)]
        public bool CanPaste(
            GroupViewModel targetGroup,
            CutOrCopySubGroupsModel cutOrCopyModel)
        {
            if (targetGroup == null)
                return false;
            if (cutOrCopyModel == null)
                return false;
            if (cutOrCopyModel.Group == null)
                return false;
            if (ReferenceEquals(targetGroup, cutOrCopyModel.Group))
                return false;
            if (cutOrCopyModel.SubGroups.Count < 1)
                return false;
            if (!AtLeastOneNonDuplicateToPaste(targetGroup, cutOrCopyModel))
                return false;

            return true;
        }

        /// <summary>
        /// A set difference of SecondLevelIndex values. With a target holding "A","B" and a
        /// clipboard holding "B","C", "C" remains and paste is allowed; a clipboard of "A","B"
        /// leaves nothing, so the result is false. This mirrors MoveSubGroups, which skips indexes
        /// the target already has.
        /// </summary>
        private static bool AtLeastOneNonDuplicateToPaste(GroupViewModel targetGroup, CutOrCopySubGroupsModel cutOrCopyModel)
        {
            var currentIndexes = targetGroup.SubGroups.Select(tsg => tsg.SecondLevelIndex);
            var newIndexes = cutOrCopyModel.SubGroups.Select(sg => sg.SecondLevelIndex);

            return newIndexes.Except(currentIndexes).Any();
        }

        /// <summary>
        /// A single selected subgroup can move up unless it is already first. The cast requires the
        /// collection to implement IList&lt;SubGroupViewModel&gt;.
        /// </summary>
        [Log(AttributePriority = 1)]
        public bool CanMoveUp(
            ICollection<SubGroupViewModel> currentSubGroups,
            ICollection<SubGroupViewModel> selected)
        {
            if (currentSubGroups == null)
                return false;
            if (selected == null)
                return false;
            if (selected.Count != 1)
                return false;

            var subGroup = selected.First();

            // IndexOf returns -1 when the item is absent; that is also below 1, so it is refused.
            if (((IList<SubGroupViewModel>)currentSubGroups).IndexOf(subGroup) < 1)
                return false;

            return true;
        }

        /// <summary>
        /// Moving down is refused only when the selected item sits at the last position. For
        /// example, with three items lastIndex is 2, so the item at index 2 cannot move. On an
        /// empty list, both lastIndex and IndexOf are -1, which also gives false.
        /// </summary>
        [Log(AttributePriority = 1)]
        public bool CanMoveDown(
            ICollection<SubGroupViewModel> currentSubGroups,
            ICollection<SubGroupViewModel> selected)
        {
            if (currentSubGroups == null)
                return false;
            if (selected == null)
                return false;
            if (selected.Count != 1)
                return false;

            var lastIndex = currentSubGroups.Count() - 1;
            var subGroup = selected.First();
            var currentIndex = ((IList<SubGroupViewModel>)currentSubGroups).IndexOf(subGroup);

            if (lastIndex == currentIndex)
                return false;

            return true;
        }

        /// <summary>
        /// A subgroup counts as indexed only when SecondLevelIndex contains non-whitespace text.
        /// CanEdit uses this to keep every other column locked until an index is entered.
        /// </summary>
        private bool IndexIsSet(SubGroupViewModel subGroup)
        {
            if (subGroup == null)
                return false;
            if (string.IsNullOrWhiteSpace(subGroup.SecondLevelIndex))
                return false;
            return true;
        }

        /// <summary>
        /// Dispatches on the column name, and any unlisted name returns false, so a new editable
        /// column needs its own case here. Only SecondLevelIndex can be edited before an index
        /// exists.
        /// </summary>
        [Log(AttributePriority = 1)]
        public bool CanEdit(GroupViewModel group, SubGroupViewModel subGroup, string fieldName)
        {
            if (group == null)
                return false;
            switch (fieldName)
            {
                case "SecondLevelIndex":
                    return CanEditSecondLevelIndex(subGroup);
                case "Name":
                    return IndexIsSet(subGroup) && CanEditName(subGroup);
                case "AccountClass":
                    return IndexIsSet(subGroup);
                case "RatioClass":
                    return IndexIsSet(subGroup);
                case "M3OptionCode":
                    return IndexIsSet(subGroup) && CanEditM3Option(group, subGroup);
                case "SendToTax":
                    return IndexIsSet(subGroup) && CanEditSendToTax(group);
                default:
                    return false;
            }
        }

        /// <summary>
        /// A null subgroup is editable; otherwise the DoNotModify flag alone locks the index.
        /// </summary>
        [Log(AttributePriority = 1)]
        public virtual bool CanEditSecondLevelIndex(SubGroupViewModel subGroup)
        {
            if (subGroup == null)
                return true;
            return false == subGroup.DoNotModify;
        }

        [Log(AttributePriority = 1)]
        public virtual bool CanEditName(SubGroupViewModel subGroup)
        {
            if (subGroup == null)
                return true;
            return false == subGroup.DoNotModify;
        }

        /// <summary>
        /// Option-code editing follows the group's SendToTaxOption. It is never allowed for ZGroup
        /// or SendToTax1. For SendToTax2 and SendToTax3, it is allowed only when this subgroup's
        /// own SendToTax flag is set. Any other option allows it.
        /// </summary>
        [Log(AttributePriority = 1)]
        public virtual bool CanEditM3Option(GroupViewModel group, SubGroupViewModel subGroup)
        {
            if (group == null)
                return false;
            if (subGroup == null)
                return false;
            if (SendToTaxOption.ZGroup == group.SendToTaxOption)
                return false;
            if (SendToTaxOption.SendToTax1 == group.SendToTaxOption)
                return false;
            if (SendToTaxOption.SendToTax2 == group.SendToTaxOption &&
                false == subGroup.SendToTax)
                return false;
            if (SendToTaxOption.SendToTax3 == group.SendToTaxOption &&
                false == subGroup.SendToTax)
                return false;
            return true;
        }

        /// <summary>
        /// The group guard must first allow send-to-tax editing on the group itself. After that,
        /// ZGroup and SendToTax1 forbid it, SendToTax2 follows the group's own SendToTax flag, and
        /// every other option allows it.
        /// </summary>
        [Log(AttributePriority = 1)]
        public virtual bool CanEditSendToTax(GroupViewModel group)
        {
            if (group == null)
                return false;
            if (false == _groupGuard.CanEditSendToTax(group))
                return false;
            if (SendToTaxOption.ZGroup == group.SendToTaxOption)
                return false;
            if (SendToTaxOption.SendToTax1 == group.SendToTaxOption)
                return false;
            if (SendToTaxOption.SendToTax2 == group.SendToTaxOption)
                return group.SendToTax;
            return true;
        }

    }
}
