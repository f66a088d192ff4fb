/*
 * Guards group edits: for one group it answers whether send-to-tax and M3 options may be shown or
 * edited, and whether renaming, deleting, moving or field edits are allowed. It also answers
 * whether a new group is allowed in a grouping list.
 */
using System.Collections.Generic;

namespace Galdalin.TrialBalance.BL.Models.GroupClassifications
{
    public interface IGuardGroupEditing
    {
        bool CanShowSendToTax(GroupViewModel group);
        bool CanShowM3Option(GroupViewModel group);

        bool CanCreateNew(int groupingListId);
        bool CanDelete(GroupViewModel group);
        bool CanRename(GroupViewModel group);
        bool CanMoveUp(IList<GroupViewModel> groups, GroupViewModel group);
        bool CanEditGroup(GroupViewModel group, string fieldName);
        bool CanEditSendToTax(GroupViewModel group);
        bool CanEditM3Option(GroupViewModel group);
        /// <summary>
        /// Takes no arguments, unlike every other check here.
        /// </summary>
        bool CheckTBLinkWarning();
        bool CanMoveDown(IList<GroupViewModel> groups, GroupViewModel group);
    }
}
