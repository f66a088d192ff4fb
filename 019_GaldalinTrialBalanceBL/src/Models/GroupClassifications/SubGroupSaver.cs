/*
 * Persists edits to subgroup rows by turning each edited field of a SubGroupViewModel into one
 * data-layer call keyed by the subgroup's Id. SaveNewSubGroup inserts the row and writes the new
 * id back onto the view model, which the per-field update methods then rely on. Changes to
 * SendToTax, the M3 option or a full Update are also pushed to the TB QuickLink wrapper, using the
 * grouping list id and the subgroup id.
 */
using PostSharp.Aspects;
using Galdalin.TrialBalance.BL.Models.Integration;
using Galdalin.TrialBalance.Data.GroupClassifications;

namespace Galdalin.TrialBalance.BL.Models.GroupClassifications
{
    /// <summary>
    /// Data commands used to save subgroup data
    /// </summary>
    public class SubGroupSaver : ISaveSubGroups
    {
        /// <summary>
        /// Data layer that does every database write in this class.
        /// </summary>
        readonly IGroupClassificationsDal _dal;
        /// <summary>
        /// Receives the follow-up TB QuickLink calls made after tax-related changes.
        /// </summary>
        readonly IWrapTBQuickLinkUpdate _tbQuickLinkUpdate;
        readonly IWrapGlobalFunctions _globalFunctions;

        public SubGroupSaver(IGroupClassificationsDal dal,
            IWrapTBQuickLinkUpdate tbQuickLinkUpdate,
            IWrapGlobalFunctions globalFunctions)
        {
            _dal = dal;
            _tbQuickLinkUpdate = tbQuickLinkUpdate;
            _globalFunctions = globalFunctions;
        }

        public void UpdateFirstLevelIndex(SubGroupViewModel subGroup)
        {
            _dal.UpdateGroupFirstLevelIndex(subGroup.Id, subGroup.FirstLevelIndex);
        }

        /// <summary>
        /// The name is escaped before this single-field update; SaveNewSubGroup and Update pass
        /// Name to the data layer unchanged.
        /// </summary>
        public void UpdateName(SubGroupViewModel subGroup)
        {
            string returnString = _globalFunctions.EscapeForSql(subGroup.Name);
            _dal.UpdateGroupName(subGroup.Id, returnString);
        }

        public void UpdateAccountClass(SubGroupViewModel subGroup)
        {
            _dal.UpdateGroupAccountClass(subGroup.Id, subGroup.AccountClass);
        }

        public void UpdateRatioClass(SubGroupViewModel subGroup)
        {
            _dal.UpdateGroupRatioClass(subGroup.Id, subGroup.RatioClass);
        }

        /// <summary>
        /// The stored flag is written first, and then the QuickLink side is told to update this
        /// subgroup's send-to-tax state.
        /// </summary>
        public void UpdateSendToTax(SubGroupViewModel subGroup)
        {
            _dal.UpdateGroupSendToTax(subGroup.Id, subGroup.SendToTax);
            _tbQuickLinkUpdate.UpdateGroupWithSendToTax(subGroup.GroupingListId, subGroup.Id);
        }

        /// <summary>
        /// Like UpdateSendToTax, but it calls the general QuickLink UpdateGroup instead of the
        /// send-to-tax variant.
        /// </summary>
        public void UpdateM3Option(SubGroupViewModel subGroup)
        {
            _dal.UpdateGroupM3Option(subGroup.Id, subGroup.M3OptionCode);
            _tbQuickLinkUpdate.UpdateGroup(subGroup.GroupingListId, subGroup.Id);
        }

        public void UpdateSequence(SubGroupViewModel subGroup)
        {
            _dal.UpdateGroupSequence(subGroup.Id, subGroup.Sequence);
        }

        public void SaveNewSubGroup(SubGroupViewModel subGroup)
        {
            // A missing class is sent as 0; for example, AccountClass null becomes 0, while
            // AccountClass 5 stays 5.
            int accountClass = !subGroup.AccountClass.HasValue ? 0 : subGroup.AccountClass.Value; //for some reason the insert will fail if we don't give a null ref or zero
            int ratio = !subGroup.RatioClass.HasValue ? 0 : subGroup.RatioClass.Value; //for some reason the insert will fail if we don't give a null ref or zero

            // GroupingLevel is an enum and is passed as its integer value.
            var id = _dal.InsertGroup(subGroup.GroupingListId,
                subGroup.FirstLevelIndex,
                subGroup.SecondLevelIndex,
                subGroup.Name,
                (int)subGroup.GroupingLevel,
                subGroup.Sequence,
                accountClass,
                ratio,
                subGroup.M3OptionCode,
                subGroup.LineNumInTaxReturn,
                subGroup.SendToTax);

            // Every later update on this subgroup is keyed by Id, so this must be set before any
            // of them is called.
            subGroup.Id = id;
        }

        public void UpdateSecondLevelIndex(SubGroupViewModel subGroup)
        {
            _dal.UpdateGroupSecondLevelIndex(subGroup.Id, subGroup.SecondLevelIndex);
        }

        /// <summary>
        /// Writes most fields in one data-layer call and then refreshes QuickLink. SecondLevelIndex
        /// is not written here; UpdateSecondLevelIndex handles it.
        /// </summary>
        public void Update(SubGroupViewModel subgroup)
        {
            _dal.DAL_GroupingUpd(subgroup.Id,
                subgroup.FirstLevelIndex,
                subgroup.Name,
                subgroup.RatioClass,
                subgroup.AccountClass,
                subgroup.SendToTax,
                subgroup.LineNumInTaxReturn,
                subgroup.M3OptionCode,
                subgroup.Sequence);

            _tbQuickLinkUpdate.UpdateGroup(subgroup.GroupingListId, subgroup.Id);
        }

        /// <summary>
        /// Only refreshes QuickLink for the given group and writes nothing to the data layer.
        /// </summary>
        public void UpdateGroupInTax(GroupViewModel group)
        {
            _tbQuickLinkUpdate.UpdateGroup(group.GroupingListId, group.Id);
        }
    }
}
