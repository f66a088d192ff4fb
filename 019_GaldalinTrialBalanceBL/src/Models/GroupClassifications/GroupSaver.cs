/*
 * Saves a GroupViewModel to the data layer one field at a time, keyed by the group's Id. Each
 * Update method makes exactly one DAL call. This lets callers persist only the fields that
 * changed, but it also means the group must already have a valid Id. InsertNewGroup creates the
 * row and writes the returned Id back onto the model, so the Update methods can be used on that
 * model afterwards.
 */
using Galdalin.TrialBalance.BL.Models.Integration;
using Galdalin.TrialBalance.Data.GroupClassifications;

namespace Galdalin.TrialBalance.BL.Models.GroupClassifications
{
    public class GroupSaver : ISaveGroups
    {
        private readonly IGroupClassificationsDal _dal;
        private readonly IWrapGlobalFunctions _globalFunctions;

        public GroupSaver(IGroupClassificationsDal dal,
            IWrapGlobalFunctions globalFunctions)
        {
            _dal = dal;
            _globalFunctions = globalFunctions;
        }

        public void UpdateFirstLevelIndex(GroupViewModel group)
        {
            _dal.UpdateGroupFirstLevelIndex(group.Id, group.FirstLevelIndex);
        }

        public void UpdateSecondLevelIndex(GroupViewModel group)
        {
            _dal.UpdateGroupSecondLevelIndex(group.Id, group.SecondLevelIndex);
        }

        public void UpdateGroupingLevel(GroupViewModel group)
        {
            // GroupingLevel is stored as its integer value.
            _dal.UpdateGroupingLevel(group.Id, (int)group.GroupingLevel);
        }

        public void UpdateName(GroupViewModel group)
        {
            // The name passes through EscapeForSql before it reaches the data layer.
            var escapedName = _globalFunctions.EscapeForSql(group.Name);
            _dal.UpdateGroupName(group.Id, escapedName);
        }

        public void UpdateAccountClass(GroupViewModel group)
        {
            // A missing account class is written as null, which clears the stored value.
            // InsertNewGroup writes 0 instead.
            int? accountClass = null;
            if (group.AccountClass != null)
            {
                accountClass = group.AccountClass;
            }

            _dal.UpdateGroupAccountClass(group.Id, accountClass);
        }

        public void UpdateRatioClass(GroupViewModel group)
        {
            // As with the account class, a missing ratio class is written as null on update.
            int? ratioClass = null;
            if (group.RatioClass != null)
            {
                ratioClass = group.RatioClass;
            }

            _dal.UpdateGroupRatioClass(group.Id, ratioClass);
        }

        public void UpdateSendToTax(GroupViewModel group)
        {
            _dal.UpdateGroupSendToTax(group.Id, group.SendToTax);
        }

        public void UpdateM3Option(GroupViewModel group)
        {
            _dal.UpdateGroupM3Option(group.Id, group.M3OptionCode);
        }

        public void UpdateSequence(GroupViewModel group)
        {
            _dal.UpdateGroupSequence(group.Id, group.Sequence);
        }

        public void InsertNewGroup(GroupViewModel group)
        {
            // When the classes are absent, a new row gets 0 for them rather than null.
            var accountClass = !group.AccountClass.HasValue ? 0 : group.AccountClass.Value;
            var ratioClass = !group.RatioClass.HasValue ? 0 : group.RatioClass.Value;

            var newGroupId = _dal.InsertGroup(group.GroupingListId, group.FirstLevelIndex, group.SecondLevelIndex,
                group.Name,
                (int)group.GroupingLevel, group.Sequence, accountClass, ratioClass, group.M3OptionCode, 0,
                group.SendToTax);

            // Stores the new row's Id on the model so later Update calls and sequence moves target
            // this row.
            group.Id = newGroupId;
        }
    }
}
