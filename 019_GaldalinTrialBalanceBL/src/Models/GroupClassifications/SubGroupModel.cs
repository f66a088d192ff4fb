/*
 * Coordinates every sub group operation by handing work to injected collaborators: a guard answers
 * the Can* permission checks, a validator checks new sub groups and field values, a sequencer
 * orders them, a saver persists them, a deleter removes them, and a quick link wrapper is
 * refreshed after tax-related edits. A new sub group starts through InitializeNewSubGroup or
 * InitializeCopyPasteSubGroup with IsNew set to true. While IsNew is true, every Update method
 * returns before calling the saver, so edits stay on the view model. SaveNew then persists the sub
 * group once and clears IsNew, so later FieldChanged calls reach the saver. FieldChanged maps a
 * field name to the matching Update method, and two of its cases chain into each other.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Galdalin.CommonLibrary.Utilities;
using Galdalin.Engagement.Services.Interfaces.Edits;
using Galdalin.Engagement.Services.Interfaces.Gets;
using Galdalin.TrialBalance.BL.Interfaces;
using Galdalin.TrialBalance.BL.Interfaces.Repositories;
using Galdalin.TrialBalance.BL.Models.Integration;
using Galdalin.Engagement.BL.Models.GroupClassification;
using Galdalin.TrialBalance.BL.ViewModels;

namespace Galdalin.TrialBalance.BL.Models.GroupClassifications
{
    public class SubGroupModel : ISubGroupModel
    {
        private readonly ILoadAccountClasses _accountClassLoader;
        private readonly IDeleteSubGroups _deleter;
        private readonly IGuardSubGroupEditing _guard;
        private readonly ISaveSubGroups _saver;
        private readonly ISequenceSubgroups _sequencer;
        private readonly IWrapTBQuickLinkUpdate _tbQuickLinkUpdate;
        private readonly IValidateSubGroups _validator;

        public SubGroupModel(IGuardSubGroupEditing guard,
                              IValidateSubGroups validator,
                              ISequenceSubgroups sequencer,
                              ISaveSubGroups saver,
                              IDeleteSubGroups deleter,
                              IWrapTBQuickLinkUpdate tbQuickLinkUpdate, ILoadAccountClasses accountClassLoader)
        {
            _sequencer = sequencer;
            _deleter = deleter;
            _tbQuickLinkUpdate = tbQuickLinkUpdate;
            _accountClassLoader = accountClassLoader;
            _validator = validator;
            _saver = saver;
            _guard = guard;
        }

        public void Delete(GroupViewModel group, SubGroupViewModel subGroup)
        {
            // The deleter receives the owning group's SubGroups collection together with the item;
            // the group is used here only to reach that collection.
            _deleter.Delete(group.SubGroups, subGroup);
        }

        public ValidationResult ValidateNewSubGroup(GroupViewModel group, SubGroupViewModel subGroup)
        {
            return _validator.ValidateSubGroup(group, subGroup);
        }

        public void MoveUp(IList<SubGroupViewModel> modelList, SubGroupViewModel model)
        {
            _sequencer.MoveUp(modelList, model);
        }

        public void MoveDown(IList<SubGroupViewModel> modelList, SubGroupViewModel model)
        {
            _sequencer.MoveDown(modelList, model);
        }

        public void SaveNew(GroupViewModel group, SubGroupViewModel subGroupViewModel)
        {
            // Sub groups that are already saved are ignored, so calling SaveNew again on the same
            // object does nothing.
            if (!subGroupViewModel.IsNew) return;

            _saver.SaveNewSubGroup(subGroupViewModel);

            // Once IsNew is cleared, the Update methods stop returning early and persist each
            // later field change.
            subGroupViewModel.IsNew = false;

            // The Contains check stops the sub group from being added twice when it was already
            // placed in the group's list before saving.
            if (!group.SubGroups.Contains(subGroupViewModel)) group.AddSubGroup(subGroupViewModel);
        }

        /// <summary>
        /// Fills a blank sub group with defaults taken from its parent group and marks it IsNew, so
        /// field edits are not persisted until SaveNew runs.
        /// </summary>
        public void InitializeNewSubGroup(GroupViewModel group, SubGroupViewModel subGroup)
        {
            subGroup.IsNew = true;
            subGroup.GroupingListId = group.GroupingListId;
            subGroup.DoNotModify = false;
            subGroup.Name = "";
            subGroup.FirstLevelIndex = group.FirstLevelIndex;
            subGroup.SecondLevelIndex ="";
            subGroup.GroupingLevel = 2;
            subGroup.AccountClass = group.AccountClass;
            subGroup.RatioClass = group.RatioClass;
            subGroup.M3OptionCode = group.M3OptionCode;
            // Picks the smallest positive line number that no sibling uses. For example, siblings
            // 1, 2 and 4 give 3, and no siblings give 1. The range is lazy, so First stops at the
            // first gap.
            subGroup.LineNumInTaxReturn = Enumerable.Range(1, int.MaxValue)
                .Except(group.SubGroups.Select(sg => sg.LineNumInTaxReturn)).First();
            subGroup.SendToTax = group.SendToTax;
            // The sequence comes from the sequencer for this grouping list and group id, not from
            // the in-memory SubGroups list.
            subGroup.Sequence = _sequencer.NextSequence(group.GroupingListId, group.Id);
        }

        /// <summary>
        /// Cut-paste changes the existing object in place, so Name, SecondLevelIndex, IsNew and
        /// GroupingListId keep the values they had in the source group.
        /// </summary>
        public void InitializeCutPasteSubGroup(GroupViewModel targetGroup, SubGroupViewModel subGroup)
        {
            // When the target group has no account class, the moved sub group keeps its own
            // AccountClass and RatioClass; otherwise it takes both from the target.
            if (targetGroup.AccountClass != null)
            {
                subGroup.AccountClass = targetGroup.AccountClass;
                subGroup.RatioClass = targetGroup.RatioClass;
            }
            subGroup.FirstLevelIndex = targetGroup.FirstLevelIndex;
            subGroup.GroupingLevel = 2;
            subGroup.M3OptionCode = targetGroup.M3OptionCode;
            // Uses the same smallest-unused-number rule as InitializeNewSubGroup, counted against
            // the target group's sub groups.
            subGroup.LineNumInTaxReturn = Enumerable.Range(1, int.MaxValue)
                .Except(targetGroup.SubGroups.Select(sg => sg.LineNumInTaxReturn)).First();
            subGroup.SendToTax = targetGroup.SendToTax;
            subGroup.Sequence = _sequencer.NextSequence(targetGroup.GroupingListId, targetGroup.Id);
        }

        public SubGroupViewModel InitializeCopyPasteSubGroup(GroupViewModel targetGroup, SubGroupViewModel sourceSubGroup)
        {
            // Unlike the other initializers, the tax line number here is the siblings' maximum
            // plus one, so siblings 1, 2 and 4 give 5 instead of filling the gap at 3. With no
            // siblings, DefaultIfEmpty supplies the type's default value before one is added.
            var newSubGroup = new SubGroupViewModel
            {
                IsNew = true,
                SecondLevelIndex = sourceSubGroup.SecondLevelIndex,
                Name = sourceSubGroup.Name,
                GroupingListId = targetGroup.GroupingListId,
                FirstLevelIndex = targetGroup.FirstLevelIndex,
                DoNotModify = false,
                GroupingLevel = 2,
                AccountClass = targetGroup.AccountClass,
                RatioClass = targetGroup.RatioClass,
                M3OptionCode = targetGroup.M3OptionCode,
                LineNumInTaxReturn = targetGroup.SubGroups.Select(sg => sg.LineNumInTaxReturn).DefaultIfEmpty().Max() + 1,
                SendToTax = targetGroup.SendToTax,
                Sequence = _sequencer.NextSequence(targetGroup.GroupingListId, targetGroup.Id)
            };
            // As with cut-paste, a target group without an account class lets the copy keep the
            // source's AccountClass and RatioClass.
            if (targetGroup.AccountClass == null)
            {
                newSubGroup.AccountClass = sourceSubGroup.AccountClass;
                newSubGroup.RatioClass = sourceSubGroup.RatioClass;
            }
            return newSubGroup;
        }

        public bool CanEdit(GroupViewModel group, SubGroupViewModel subGroupViewModel, string fieldName)
        {
            return _guard.CanEdit(group, subGroupViewModel, fieldName);
        }

        public ValidationResult ValidateField(GroupViewModel group, SubGroupViewModel subGroup, string fieldName, object proposedValue)
        {
            return _validator.ValidateField(group, subGroup, fieldName, proposedValue);
        }

        /// <summary>
        /// Unknown field names throw ArgumentOutOfRangeException. The method is virtual, and
        /// ResetRatioClass calls it again, so an override affects that nested call as well.
        /// </summary>
        public virtual void FieldChanged(SubGroupViewModel subGroup, string fieldName)
        {
            switch (fieldName)
            {
                case "FirstLevelIndex":
                    UpdateFirstLevelIndex(subGroup);
                    break;
                case "SecondLevelIndex":
                    UpdateSecondLevelIndex(subGroup);
                    break;
                case "Name":
                    UpdateName(subGroup);
                    break;
                case "AccountClass":
                    UpdateAccountClass(subGroup);
                    // Changing the account class clears the ratio class and re-enters FieldChanged
                    // with "RatioClass", so for saved sub groups the cleared value is persisted
                    // through UpdateRatioClass.
                    ResetRatioClass(subGroup); 
                    break;
                case "RatioClass":
                    // SetAccountClass runs first so that a sub group without an account class gets
                    // one derived from its ratio class before the ratio change is saved.
                    SetAccountClass(subGroup);
                    UpdateRatioClass(subGroup);
                    break;
                case "SendToTax":
                    UpdateSendToTax(subGroup);
                    break;
                case "M3OptionCode":
                    UpdateM3Option(subGroup);
                    break;
                case "Sequence":
                    UpdateSequence(subGroup);
                    break;
                default:
                    throw new ArgumentOutOfRangeException("fieldName");
            }
        }

        /// <summary>
        /// The Can* methods add no logic of their own; each returns the guard's answer for the same
        /// arguments.
        /// </summary>
        public bool CanDelete(GroupViewModel selectedGroup, List<SubGroupViewModel> subGroups)
        {
            return _guard.CanDelete(selectedGroup, subGroups);
        }

        public bool CanPromote(IEnumerable<GroupViewModel> groups, GroupViewModel selectedGroup, List<SubGroupViewModel> subGroups)
        {
            return _guard.CanPromoteSubGroup(groups, selectedGroup, subGroups);
        }

        public bool CanRename(GroupViewModel selectedGroup, List<SubGroupViewModel> subGroups)
        {
            return _guard.CanRename(selectedGroup, subGroups);
        }

        public bool CanNew(GroupViewModel selectedGroup, List<SubGroupViewModel> subGroups)
        {
            return _guard.CanNew(selectedGroup, subGroups);
        }

        public bool CanCut(GroupViewModel selectedGroup, List<SubGroupViewModel> subGroups)
        {
            return _guard.CanCut(selectedGroup, subGroups);
        }

        public bool CanCopy(GroupViewModel selectedGroup, List<SubGroupViewModel> subGroups)
        {
            return _guard.CanCopy(selectedGroup, subGroups);
        }

        public bool CanPaste(GroupViewModel targetGroup, CutOrCopySubGroupsModel cutOrCopyModel)
        {
            return _guard.CanPaste(targetGroup, cutOrCopyModel);
        }

        public bool CanMoveUp(IList<SubGroupViewModel> currentSubGroups, List<SubGroupViewModel> selected)
        {
            return _guard.CanMoveUp(currentSubGroups, selected);
        }

        public bool CanMoveDown(IList<SubGroupViewModel> currentSubGroups, List<SubGroupViewModel> selected)
        {
            return _guard.CanMoveDown(currentSubGroups, selected);
        }

        public void DeleteSubGroups(GroupViewModel group, IList<SubGroupViewModel> subGroups)
        {
            // Bulk removal works like Delete and passes the group's SubGroups collection to the
            // deleter along with the items to remove.
            _deleter.DeleteSubGroups(group.SubGroups, subGroups);
        }

        /// <summary>
        /// Each Update method follows one rule: unsaved (IsNew) sub groups skip the saver, so their
        /// values exist only on the view model until SaveNew.
        /// </summary>
        public virtual void UpdateFirstLevelIndex(SubGroupViewModel subGroup)
        {
           if (subGroup.IsNew) return;
            _saver.UpdateFirstLevelIndex(subGroup);
        }

        public virtual void UpdateSecondLevelIndex(SubGroupViewModel subGroup)
        {
            if (subGroup.IsNew) return;
            _saver.UpdateSecondLevelIndex(subGroup);
        }

        public virtual void UpdateName(SubGroupViewModel subGroup)
        {
            // The name is trimmed even for new sub groups, so SaveNew later writes the trimmed
            // value. Name must not be null at this point.
            subGroup.Name = subGroup.Name.Trim();
            if (subGroup.IsNew) return;
            _saver.UpdateName(subGroup);
        }

        public virtual void UpdateAccountClass(SubGroupViewModel subGroup)
        {
            if (subGroup.IsNew) return;
            _saver.UpdateAccountClass(subGroup);
        }

        public virtual void UpdateRatioClass(SubGroupViewModel subGroup)
        {
            if (subGroup.IsNew) return;
            _saver.UpdateRatioClass(subGroup);
            
        }

        public virtual void UpdateSendToTax(SubGroupViewModel subGroup)
        {
            if (subGroup.IsNew) return;
            _saver.UpdateSendToTax(subGroup);
            // After SendToTax is saved, the quick link wrapper is told to update this grouping
            // list and sub group id.
            _tbQuickLinkUpdate.UpdateGroupWithSendToTax(subGroup.GroupingListId, subGroup.Id);
        }

        public virtual void UpdateM3Option(SubGroupViewModel subGroup)
        {
            if (subGroup.IsNew) return;
            _saver.UpdateM3Option(subGroup);
            // An M3 option change triggers the general UpdateGroup refresh on the quick link
            // wrapper, not the SendToTax variant.
            _tbQuickLinkUpdate.UpdateGroup(subGroup.GroupingListId, subGroup.Id);
            
        }

        public virtual void UpdateSequence(SubGroupViewModel subGroup)
        {
            if (subGroup.IsNew) return;
            _saver.UpdateSequence(subGroup);
        }

        public virtual void SetAccountClass(SubGroupViewModel subGroup)
        {
            // An existing account class is never overwritten from the ratio class; a lookup
            // happens only when the value is missing.
            if (subGroup.AccountClass != null) return;
            var accountClassFromRatio = _accountClassLoader.LoadAccountClasses().GetAccountClassByRatio(subGroup.RatioClass);
            // The looked-up class is cast to int? and then persisted through UpdateAccountClass,
            // which still skips the saver for new sub groups.
            subGroup.AccountClass = (int?)accountClassFromRatio;
            UpdateAccountClass(subGroup);
        }

        /// <summary>
        /// The chain is FieldChanged("AccountClass"), then here, then FieldChanged("RatioClass"),
        /// then SetAccountClass and UpdateRatioClass. It does not loop, because the RatioClass case
        /// never calls ResetRatioClass.
        /// </summary>
        public virtual void ResetRatioClass(SubGroupViewModel subGroup)
        {
            subGroup.RatioClass = null;
            FieldChanged(subGroup, "RatioClass");
        }
    }
}
