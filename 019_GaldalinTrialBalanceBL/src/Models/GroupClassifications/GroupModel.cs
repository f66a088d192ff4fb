/*
 * Coordinates editing of classification groups by delegating to injected loader, saver, deleter,
 * sequencer, validator and guard objects, and by cascading field changes from a group to its
 * sub-groups. FieldChanged is the central dispatch: for a named field it trims or saves the value,
 * then pushes it to each sub-group through the sub-group model's own FieldChanged. Saving is
 * skipped while a group is flagged IsNew; SaveNewGroup inserts it once, clears the flag and adds
 * it to the list. Some edits trigger follow-up steps, such as clearing the ratio class after an
 * account-class change or filling a missing account class from a chosen ratio class.
 */
using System;
using System.Collections.Generic;
using Galdalin.TrialBalance.BL.HelperTypes;
using Galdalin.TrialBalance.BL.Models.Integration;
using Galdalin.TrialBalance.BL.Tax;
using Galdalin.TrialBalance.Data.DataModels.TbBin;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Reporting;

namespace Galdalin.TrialBalance.BL.Models.GroupClassifications
{
public class GroupModel: IGroupModel
{
    private readonly ILoadAccountClasses _accountClassLoader;
    private readonly IWrapAOPTX _aoptx;
    private readonly IDeleteGroups _deleter;
    private readonly IGuardGroupEditing _guard;
    private readonly ILoadGroups _loader;
    private readonly ISaveGroups _saver;
    private readonly ISequenceGroups _sequencer;
    private readonly ISubGroupModel _subGroupModel;
    private readonly IWrapTBQuickLinkUpdate _tbQuickLinkUpdate;
    private readonly IValidateGroups _validator;

    public GroupModel(IValidateGroups validator, ILoadGroups loader, ISaveGroups saver, IDeleteGroups deleter, ISequenceGroups sequencer, IGuardGroupEditing guard, ISubGroupModel subGroupModel, IWrapAOPTX aoptx, IWrapTBQuickLinkUpdate tbQuickLinkUpdate, ILoadAccountClasses accountClassLoader)
    {
        _validator = validator;
        _loader = loader;
        _saver = saver;
        _deleter = deleter;
        _sequencer = sequencer;
        _guard = guard;
        _subGroupModel = subGroupModel;
        _aoptx = aoptx;
        _tbQuickLinkUpdate = tbQuickLinkUpdate;
        _accountClassLoader = accountClassLoader;
    }

    public GroupViewModelBindingList GetGroups(GroupingListDataModel groupingList)
    {
        if (groupingList == null)
        {
            throw new ArgumentNullException("groupingList");
        }

        // Groups are looked up by the grouping list's Id alone.
        return (_loader.GetGroups(groupingList.Id));
    }

    public void MoveUp(IList<GroupViewModel> modelList, GroupViewModel model)
    {
        _sequencer.MoveUp(modelList, model);
    }

    public void ResequenceGroups(IList<GroupViewModel> groups)
    {
        _sequencer.ResequenceGroups(groups);
    }

    public ValidationResult ValidateGroup(IList<GroupViewModel> groups, GroupViewModel group)
    {
        return (_validator.ValidateGroup(groups, group));
    }

    public void MoveDown(IList<GroupViewModel> modelList, GroupViewModel model)
    {
        _sequencer.MoveDown(modelList, model);
    }

    public bool CanDelete(GroupViewModel group)
    {
        return (_guard.CanDelete(group));
    }

    public bool CanRename(GroupViewModel group)
    {
        return (_guard.CanRename(group));
    }

    /// <summary>
    /// The group argument is not used; only the grouping list Id decides.
    /// </summary>
    public bool CanNew(int groupingListId, GroupViewModel group)
    {
        return (_guard.CanCreateNew(groupingListId));
    }

    public bool CanMoveUp(IList<GroupViewModel> groups, GroupViewModel group)
    {
        return (_guard.CanMoveUp(groups, group));
    }

    public bool CanMoveDown(IList<GroupViewModel> groups, GroupViewModel group)
    {
        return (_guard.CanMoveDown(groups, group));
    }

    /// <summary>
    /// Resets every editable field to a blank state and marks the group IsNew, so the Update
    /// methods skip saving until SaveNewGroup runs; the sequence is the sequencer's next value for
    /// the given list.
    /// </summary>
    public void InitializeNewGroup(int groupingListId, GroupViewModel group)
    {
        if (group == null)
        {
            throw new ArgumentNullException("group");
        }

        group.IsNew = true;
        group.GroupingListId = groupingListId;
        group.DoNotModify = false;
        group.Name = "";
        group.FirstLevelIndex = "";
        group.GroupingLevel = 1;
        group.RatioClass = null;
        group.AccountClass = null;
        group.M3OptionCode = null;
        group.SendToTax = false;
        group.Sequence = _sequencer.NextSequence(groupingListId);
        group.SendToTaxOption = Tax.AOPTX.SendToTaxOption.NotSendToTax;
    }

    public void SaveNewGroup(IList<GroupViewModel> groups, GroupViewModel group)
    {
        if (groups == null)
        {
            throw new ArgumentNullException("groups");
        }

        if (group == null)
        {
            throw new ArgumentNullException("group");
        }

        // Already-saved groups are left alone, so a repeated call does not insert twice.
        if (!group.IsNew)
        {
            return;
        }

        _saver.InsertNewGroup(group);
        // Cleared only after the insert returns; if InsertNewGroup throws, the group stays new and
        // is not added to the list.
        group.IsNew = false;
        // Avoids a duplicate entry when the caller already put the group in the list before
        // saving.
        if (!groups.Contains(group))
        {
            groups.Add(group);
        }
    }

    public void Delete(IList<GroupViewModel> groups, GroupViewModel toDelete)
    {
        _deleter.Delete(groups, toDelete);
    }

    public bool CanEditGroup(GroupViewModel groupViewModel, string fieldName)
    {
        return (_guard.CanEditGroup(groupViewModel, fieldName));
    }

    /// <summary>
    ///     Does not validate the group but does update the sub groups and (afer possible validation) db.
    /// </summary>
    public virtual void FieldChanged(GroupViewModel group, string fieldName)
    {
        if (group == null)
        {
            throw new ArgumentNullException("group");
        }

        // Blank names are rejected here; the switch's default rejects any name it does not list.
        if (string.IsNullOrWhiteSpace(fieldName))
        {
            throw new ArgumentOutOfRangeException("fieldName");
        }

        switch (fieldName)
        {
            case "FirstLevelIndex":
                // The trimmed index is saved first because UpdateSendToTaxOption reads
                // FirstLevelIndex to recompute the option before the index is pushed to
                // sub-groups.
                UpdateFirstLevelIndex(group);
                UpdateSendToTaxOption(group);
                PushFirstLevelIndexToSubGroups(group);
                break;
            case "Name":
                UpdateName(group);
                break;
            case "AccountClass":
                // After the account class is saved and pushed, ResetRatioClass clears the ratio
                // class and re-enters FieldChanged with RatioClass; in that pass SetAccountClass
                // acts only when AccountClass has no value.
                UpdateAccountClass(group);
                PushAccountClassToSubGroups(group);
                ResetRatioClass(group);
                break;
            case "RatioClass":
                // The account class is resolved before the ratio class is saved, so a ratio chosen
                // without an account class first gets the account class found for that ratio,
                // saved and pushed to sub-groups.
                SetAccountClass(group);
                UpdateRatioClass(group);
                PushRatioClassToSubGroups(group);
                break;
            case "SendToTax":
                UpdateSendToTax(group);
                PushSendToTaxToSubGroups(group);
                break;
            case "M3OptionCode":
                UpdateM3Option(group);
                PushM3OptionToSubGroups(group);
                break;
            case "Sequence":
                UpdateSequence(group);
                break;
            default:
                throw new ArgumentOutOfRangeException("fieldName");
        }
    }

    public ValidationResult ValidateGroupField(IList<GroupViewModel> groups, GroupViewModel groupViewModel, string fieldName, object proposedValue)
    {
        return (_validator.ValidateGroupField(groups, groupViewModel, fieldName, proposedValue));
    }

    /// <summary>
    ///     Set AccountClass
    /// </summary>
    public virtual void SetAccountClass(GroupViewModel group)
    {
        // Only fills a missing account class; an existing one is kept as it is.
        if (!group.AccountClass.HasValue)
        {
            // Reloads all account classes with their ratio classes on each call, then picks the
            // one matching the group's ratio class.
            var accountClasses = _accountClassLoader.LoadAccountClasses();
            AccountClassViewModel accountClass = accountClasses.GetAccountClassByRatio(group.RatioClass);
            group.AccountClass = accountClass;
            UpdateAccountClass(group);
            PushAccountClassToSubGroups(group);
        }
    }

    public virtual void UpdateFirstLevelIndex(GroupViewModel group)
    {
        // Trim throws on a null FirstLevelIndex; InitializeNewGroup sets it to an empty string.
        group.FirstLevelIndex = group.FirstLevelIndex.Trim();
        if (group.IsNew)
        {
            return;
        }

        _saver.UpdateFirstLevelIndex(group);
    }

    public virtual void UpdateName(GroupViewModel group)
    {
        group.Name = group.Name.Trim();
        if (group.IsNew)
        {
            return;
        }

        _saver.UpdateName(group);
    }

    public virtual void UpdateAccountClass(GroupViewModel group)
    {
        if (group.IsNew)
        {
            return;
        }

        _saver.UpdateAccountClass(group);
    }

    public virtual void UpdateRatioClass(GroupViewModel group)
    {
        if (group.IsNew)
        {
            return;
        }

        _saver.UpdateRatioClass(group);
    }

    public virtual void UpdateSendToTax(GroupViewModel group)
    {
        if (group.IsNew)
        {
            return;
        }

        _saver.UpdateSendToTax(group);
        // The save is followed by a quick-link update keyed by grouping list and group Id.
        _tbQuickLinkUpdate.UpdateGroupWithSendToTax(group.GroupingListId, group.Id);
    }

    public virtual void UpdateM3Option(GroupViewModel group)
    {
        if (group.IsNew)
        {
            return;
        }

        _saver.UpdateM3Option(group);
        // As with SendToTax, the quick-link wrapper is called after the save, here through
        // UpdateGroup.
        _tbQuickLinkUpdate.UpdateGroup(group.GroupingListId, group.Id);
    }

    public virtual void UpdateSequence(GroupViewModel group)
    {
        if (group.IsNew)
        {
            return;
        }

        _saver.UpdateSequence(group);
    }

    public void InsertNewGroup(GroupViewModel group)
    {
        _saver.InsertNewGroup(group);
    }

    public int NextSequence(int groupingListId)
    {
        return (_sequencer.NextSequence(groupingListId));
    }

    public virtual void UpdateSendToTaxOption(GroupViewModel group)
    {
        // Recomputed for any group, new or not, from its Id and current first-level index; nothing
        // is saved here.
        group.SendToTaxOption = _aoptx.GetSendToTaxOption(group.Id, group.FirstLevelIndex);
    }

    #region -- Sub-Group Management --

    public virtual void PushFirstLevelIndexToSubGroups(GroupViewModel group)
    {
        foreach (SubGroupViewModel subGroup in group.SubGroups)
        {
            // The value is assigned before the sub-group model is told which field changed.
            subGroup.FirstLevelIndex = group.FirstLevelIndex;
            _subGroupModel.FieldChanged(subGroup, "FirstLevelIndex");
        }
    }

    public virtual void PushAccountClassToSubGroups(GroupViewModel group)
    {
        foreach (SubGroupViewModel subGroup in group.SubGroups)
        {
            subGroup.AccountClass = group.AccountClass;
            _subGroupModel.FieldChanged(subGroup, "AccountClass");
        }
    }

    public virtual void PushRatioClassToSubGroups(GroupViewModel group)
    {
        foreach (SubGroupViewModel subGroup in group.SubGroups)
        {
            subGroup.RatioClass = group.RatioClass;
            _subGroupModel.FieldChanged(subGroup, "RatioClass");
        }
    }

    public virtual void PushSendToTaxToSubGroups(GroupViewModel group)
    {
        // When the group's option is SendToTax3, the SendToTax flag stays on the group and
        // sub-groups keep their own values.
        if (Tax.AOPTX.SendToTaxOption.SendToTax3 == group.SendToTaxOption)
        {
            return;
        }

        foreach (SubGroupViewModel subGroup in group.SubGroups)
        {
            subGroup.SendToTax = group.SendToTax;
            _subGroupModel.FieldChanged(subGroup, "SendToTax");
        }
    }

    public virtual void PushM3OptionToSubGroups(GroupViewModel group)
    {
        // The M3 option code cascades only when the option is SendToTax1; for any other option the
        // sub-groups keep theirs.
        if (Tax.AOPTX.SendToTaxOption.SendToTax1 != group.SendToTaxOption)
        {
            return;
        }

        foreach (SubGroupViewModel subGroup in group.SubGroups)
        {
            subGroup.M3OptionCode = group.M3OptionCode;
            _subGroupModel.FieldChanged(subGroup, "M3OptionCode");
        }
    }

    #endregion

    public virtual void ResetRatioClass(GroupViewModel group)
    {
        group.RatioClass = null;
        // Clearing goes through FieldChanged so the null ratio class is saved and pushed to
        // sub-groups like a user edit; the RatioClass branch never calls ResetRatioClass, so this
        // recursion stops after one pass.
        FieldChanged(group, "RatioClass");
    }
}
}
