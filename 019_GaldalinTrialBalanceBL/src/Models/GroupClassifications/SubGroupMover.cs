/*
 * Carries out subgroup promotion and cut/copy paste, updating both the in-memory view models and
 * the stored data through the injected savers. PromoteSubGroup turns one subgroup into a new
 * group, after a user confirmation and a first-level index validation. MoveSubGroups moves or
 * copies clipboard subgroups into a target group, skipping any index the target already has.
 * Messages and confirmations go through the error handler, whose integer result is compared with
 * the Visual Basic MsgBoxResult codes.
 */
using System;
using System.Linq;

using Galdalin.TrialBalance.Data.DataModels.TbBin;
using Galdalin.TrialBalance.Infrastructure;
using PostSharp.Patterns.Diagnostics;
using VBA = Microsoft.VisualBasic;

namespace Galdalin.TrialBalance.BL.Models.GroupClassifications
{
    public class SubGroupMover : IMoveSubGroups
    {
        private readonly Integration.IWrapErrorHandler _errorHandler;
        private readonly IGroupModel _groupModel;
        private readonly ISaveGroups _groupSaver;
        private readonly IValidateGroups _groupValidator;
        private readonly IGroupingListModel _groupingListModel;
        private readonly ISubGroupModel _subGroupModel;
        private readonly ISaveSubGroups _subGroupSaver;

        [Log(AttributeExclude = true)]
        public SubGroupMover(
            IGroupingListModel groupingListModel,
            IGroupModel groupModel,
            IValidateGroups groupValidator,
            ISaveGroups groupSaver,
            ISubGroupModel subGroupModel,
            Integration.IWrapErrorHandler errorHandler,
            ISaveSubGroups subGroupSaver)
        {
            _groupingListModel = groupingListModel;
            _groupModel = groupModel;
            _groupValidator = groupValidator;
            _groupSaver = groupSaver;
            _subGroupModel = subGroupModel;
            _errorHandler = errorHandler;
            _subGroupSaver = subGroupSaver;
        }

        /// <summary>
        /// Null arguments throw. A tax grouping list, a declined confirmation, or an invalid index
        /// returns without changing anything, and a selection other than exactly one shows the
        /// SelectOne message before returning.
        /// </summary>
        [Log(AttributePriority = 1)]
        public void PromoteSubGroup(
            GroupingListDataModel groupingList,
            System.Collections.Generic.IList<GroupViewModel> groups,
            GroupViewModel parentGroup,
            System.Collections.Generic.IList<SubGroupViewModel> modelsToPromote)
        {
            if (groupingList == null)
            {
                throw new ArgumentNullException("groupingList");
            }
            if (groups == null)
            {
                throw new ArgumentNullException("groups");
            }
            if (parentGroup == null)
            {
                throw new ArgumentNullException("parentGroup");
            }
            if (modelsToPromote == null)
            {
                throw new ArgumentNullException("modelsToPromote");
            }

            if (_groupingListModel.IsTaxGroupingList(groupingList))
                return;

            if (modelsToPromote.Count != 1)
            {
                _errorHandler.DisplayMessageBox(MessageId.SelectOne, VBA.MsgBoxStyle.Information);
                return;
            }

            if (false == CheckConfirmationSubGroupToGroup())
                return;

            var model = modelsToPromote.First();

            // We promote by copying the properties of the subgroup to a new group in memory, then
            // saving it to the database.

            //E2E-4323 Save the new group to the model first
            var group = new GroupViewModel();
            _groupModel.InitializeNewGroup(groupingList.Id, group);
            //E2E-4323  SecondLevelIndex of subgroup is removed when promoting to group
            group.FirstLevelIndex = model.SecondLevelIndex;
            // The new group takes over the subgroup's Id as well as its name and classes.
            group.Name = model.Name;
            group.Id = model.Id;
            group.AccountClass = model.AccountClass;
            group.RatioClass = model.RatioClass;
            // All subGroup properties stay as they are.
            group.Sequence = groups.Max(g => g.Sequence) + 1;

            // Validation runs after Sequence is set to one above the current maximum (sequences 1,
            // 4, 7 give 8) but before anything is removed or saved, so a rejected index leaves the
            // parent group and the list untouched.
            if (false == _groupValidator.ValidateFirstLevelIndex(groups, group, group.FirstLevelIndex).IsValid)
                return;

            //E2E-4323 Remove the promoted subgroup from the parent group and save the promoted group
            parentGroup.SubGroups.Remove(model);
            // The three saves write the new group's first-level index, second-level index and
            // grouping level; only afterward is the view model added to the visible group list.
            _groupSaver.UpdateFirstLevelIndex(group);
            _groupSaver.UpdateSecondLevelIndex(group);
            _groupSaver.UpdateGroupingLevel(group);
            groups.Add(group);

            
        }

        /// <summary>
        /// Invalid source contents throw ArgumentOutOfRangeException rather than a null-argument
        /// exception. A cut moves the same view model: send-to-tax is cleared and saved, the
        /// subgroup is removed from its source, reinitialized for the target, saved, and re-added.
        /// A copy builds and saves a new subgroup instead, leaving the source untouched.
        /// </summary>
        [Log(AttributePriority = 1)]
        public void MoveSubGroups(GroupViewModel targetGroup, CutOrCopySubGroupsModel source)
        {
            if (targetGroup == null)
            {
                throw new ArgumentNullException("targetGroup");
            }
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }
            if (source.Group == null)
            {
                throw new ArgumentOutOfRangeException("source");
            }
            if (source.SubGroups == null)
            {
                throw new ArgumentOutOfRangeException("source");
            }

            foreach (var subGroup in source.SubGroups)
            {
                // The target's indexes are re-read on every iteration, so a subgroup cut into the
                // target earlier in the loop blocks a later clipboard entry with the same index;
                // such duplicates are skipped without a message.
                if (targetGroup.SubGroups.Select(tg => tg.SecondLevelIndex).Contains(subGroup.SecondLevelIndex) == false)
                {
                    if (source.IsCut)
                    {
                        subGroup.SendToTax = false; // upon CUT, turn off 'Send to Tax'.
                        _subGroupSaver.UpdateSendToTax(subGroup);

                        source.Group.SubGroups.Remove(subGroup);
                        _subGroupModel.InitializeCutPasteSubGroup(targetGroup, subGroup);
                        _subGroupSaver.Update(subGroup);
                        targetGroup.AddSubGroup(subGroup); // Re-add updated model so sorting is re-calculated
                    }
                    else
                    {
                        SubGroupViewModel copy = _subGroupModel.InitializeCopyPasteSubGroup(targetGroup, subGroup);
                        _subGroupModel.SaveNew(targetGroup, copy);
                    }
                }
            }

            if (source.IsCut) // upon CUT
            {
                // After all cuts, the source group's tax state is saved once, since its subgroups
                // have changed.
                _subGroupSaver.UpdateGroupInTax(source.Group);
            }
        }

        /// <summary>
        /// Returns true only when the user answers Yes to the promotion confirmation; any other
        /// answer cancels the promotion.
        /// </summary>
        public virtual bool CheckConfirmationSubGroupToGroup()
        {
            if (_errorHandler.DisplayMessageBox(MessageId.P2GConfirmation,
                                                VBA.MsgBoxStyle.YesNo) == (int)VBA.MsgBoxResult.Yes)
            {
                return true;
            }
            return false;
        }
    }
}
