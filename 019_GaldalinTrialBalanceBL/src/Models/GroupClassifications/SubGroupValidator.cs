/*
 * Checks proposed subgroup field values against the parent group and returns a ValidationResult
 * that collects field-keyed messages. Most per-field validators start with CanEdit, which asks the
 * subgroup editing guard, and stop at its error, before any content checks. ValidateField
 * dispatches a field name to its validator. ValidateSubGroup runs FirstLevelIndex every time and
 * every other field only when the guard allows editing it. The tax-related checks ask the TB
 * QuickLink wrapper, the grouping list model and the tax subgroup limit helper, and can return a
 * RevertToOrignal action instead of a message.
 */
using System.Linq;
using PostSharp.Aspects;
using Galdalin.TrialBalance.BL.Models.Integration;
using Galdalin.TrialBalance.BL.Tax;
using Galdalin.TrialBalance.DAL.COMInterop;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Models.GroupClassifications
{
    /// <summary>
    /// Validates the fields of a subgroup against its parent group
    /// </summary>
    public class SubGroupValidator : IValidateSubGroups
    {
        readonly ILoadAccountClasses _accountClassLoader;
        readonly IWrapErrorHandler _errorHandler;
        /// <summary>
        /// Asked for the TB link warning when an existing subgroup's second level index changes.
        /// </summary>
        readonly IGuardGroupEditing _groupGuard;
        readonly IGroupingListModel _groupingListModel;
        /// <summary>
        /// Guard that decides whether a named field may be edited; both CanEdit and
        /// ValidateSubGroup consult it.
        /// </summary>
        readonly IGuardSubGroupEditing _guard;
        readonly IWrapInvalidCharacters _invalidCharacters;
        readonly IWrapTBQuickLinkUpdate _tbQuickLinkUpdate;
        /// <summary>
        /// Used, together with _accessDataLayer, only by the tax subgroup limit check in
        /// ValidateSecondLevelIndex.
        /// </summary>
        readonly int _trialBalanceId;
        readonly AccessDataLayer _accessDataLayer;

        public SubGroupValidator(IGuardSubGroupEditing guard,
            IWrapErrorHandler errorHandler,
            IWrapTBQuickLinkUpdate tbQuickLinkUpdate,
            IWrapInvalidCharacters invalidCharacters,
            ILoadAccountClasses accountClassLoader,
            IGuardGroupEditing groupGuard, 
            IGroupingListModel groupingListModel,
            int trialBalanceId,
            AccessDataLayer accessDataLayer)
        {
            _guard = guard;
            _errorHandler = errorHandler;
            _tbQuickLinkUpdate = tbQuickLinkUpdate;
            _invalidCharacters = invalidCharacters;
            _accountClassLoader = accountClassLoader;
            _groupGuard = groupGuard;
            _groupingListModel = groupingListModel;
            _trialBalanceId = trialBalanceId;
            _accessDataLayer = accessDataLayer;
        }

        /// <summary>
        /// After the editability check, a null, empty or whitespace-only name fails. The length
        /// limit is applied to the trimmed text, so a 257-character name with one space at each end
        /// passes as 255 characters.
        /// </summary>
        public virtual ValidationResult ValidateName(GroupViewModel group, SubGroupViewModel subGroup, string proposed)
        {
            var results = new ValidationResult();

            results.Merge(CanEdit(group, subGroup, "Name"));
            if (!results.IsValid) return results;

            if (string.IsNullOrWhiteSpace(proposed))
            {
                results.Add("Name", _errorHandler.GetMessage(MessageId.OTS_First_Or_Second_Level_Name_cannot_be_blank_What));

                return results;
            }
            proposed = proposed.Trim();

            if (proposed.Length > 255)
            {
                results.Add("Name", "Name is limited to 255 characters");
                return results;
            }

            return results;
        }

        /// <summary>
        /// A null proposal is accepted. Any other value must resolve to an account class from the
        /// freshly loaded list, or an invalid-class message is added.
        /// </summary>
        public virtual ValidationResult ValidateAccountClass(GroupViewModel group, SubGroupViewModel subGroup, int? proposedValue)
        {
            var results = new ValidationResult();

            results.Merge(CanEdit(group, subGroup, "AccountClass"));
            if (!results.IsValid) return results;

            //if there is no value then allow it
            if (!proposedValue.HasValue) return results;

            var accountClassViewModel = _accountClassLoader.LoadAccountClasses().GetAccountClass(proposedValue);
            if (accountClassViewModel == null)
                results.Add("AccountClass", _errorHandler.GetMessage(MessageId.Invalid_account_class));

            return results;
        }

        /// <summary>
        /// The lookup pairs the subgroup's current AccountClass with the proposed ratio. When no
        /// account class is set yet, any ratio value passes.
        /// </summary>
        public virtual ValidationResult ValidateRatio(GroupViewModel group, SubGroupViewModel subGroup, int? proposedValue)
        {
            var results = new ValidationResult();

            results.Merge(CanEdit(group, subGroup, "RatioClass"));
            if (!results.IsValid) return results;

            //if there is no value then allow it.
            if (!proposedValue.HasValue) return results;

            //the ratio is only checked once an account class has been selected
            if (subGroup.AccountClass != null)
            {
                var ratioClass = _accountClassLoader.LoadAccountClasses()
                    .GetRatioClass(subGroup.AccountClass.Value, proposedValue);
                if (ratioClass == null)
                    results.Add("RatioClass", _errorHandler.GetMessage(MessageId.Invalid_ratio_class));
            }

            return results;
        }

        /// <summary>
        /// The proposed code itself is not inspected. The result depends only on what CheckCriteria
        /// returns for the group's grouping list.
        /// </summary>
        public virtual ValidationResult ValidateM3Option(GroupViewModel group, SubGroupViewModel subGroup, string proposed)
        {
            var results = new ValidationResult();

            results.Merge(CanEdit(group, subGroup, "M3OptionCode"));
            if (!results.IsValid) return results;

            //For now just check if the select can be saved to the TB QuickLink Database
            var canSave = _tbQuickLinkUpdate.CheckCriteria(group.GroupingListId);

            // A revert entry has an empty message. It tells the caller to restore the old value
            // instead of showing an error.
            if (canSave == Galdalin.TrialBalance.Infrastructure.GlobalEnums.EnumMessageResult.RevertToOrignalValue)
                results.Add("M3OptionCode", string.Empty, ValidationAction.RevertToOrignal);

            return results;
        }

        /// <summary>
        /// A null proposal is reported as an error here, unlike AccountClass and RatioClass, where
        /// null is accepted.
        /// </summary>
        public virtual ValidationResult ValidateSendToTax(GroupViewModel group, SubGroupViewModel subGroup, bool? proposedValue)
        {
            var results = new ValidationResult();

            results.Merge(CanEdit(group, subGroup, "SendToTax"));
            if (!results.IsValid) return results;

            //Should never have a null value
            if (!proposedValue.HasValue)
            {
                results.Add("SendToTax", "Null value not allowed");
                return results;
            }

            //For now just check if the select can be saved to the TB QuickLink Database
            var canSave = _tbQuickLinkUpdate.CheckCriteria(group.GroupingListId);

            if (canSave == Galdalin.TrialBalance.Infrastructure.GlobalEnums.EnumMessageResult.RevertToOrignalValue)
                results.Add("SendToTax", string.Empty, ValidationAction.RevertToOrignal);

            return results;
        }

        /// <summary>
        /// This check skips CanEdit, so a mismatch is reported even for a non-editable field. It
        /// uses exact string comparison, so "01" and "1" do not match.
        /// </summary>
        public virtual ValidationResult ValidateFirstLevelIndex(GroupViewModel group, SubGroupViewModel subGroup, string proposed)
        {
            var results = new ValidationResult();

            if (group.FirstLevelIndex != proposed)
                results.Add("FirstLevelIndex", "Group and Subgroup First Level Index must match");

            return results;
        }

        /// <summary>
        /// Null group or subgroup stops validation with one unkeyed message. Otherwise the
        /// per-field results are merged into a single result, so several fields can fail together.
        /// </summary>
        public ValidationResult ValidateSubGroup(GroupViewModel group, SubGroupViewModel subGroup)
        {
            var results = new ValidationResult();

            if (group == null)
            {
                results.Add(string.Empty, "A subgroup need a parent group with which to validate");
                return results;
            }

            if (subGroup == null)
            {
                results.Add(string.Empty, "No Subgroup to validate");
                return results;
            }

            results.Merge(ValidateField(group, subGroup, "FirstLevelIndex", subGroup.FirstLevelIndex));

            // The guard is asked here and again inside each validator's CanEdit, so a field that
            // is not editable is skipped instead of reported.
            if (_guard.CanEdit(group, subGroup, "SecondLevelIndex")) results.Merge(ValidateField(group, subGroup, "SecondLevelIndex", subGroup.SecondLevelIndex));
            if (_guard.CanEdit(group, subGroup, "Name")) results.Merge(ValidateField(group, subGroup, "Name", subGroup.Name));
            if (_guard.CanEdit(group, subGroup, "AccountClass")) results.Merge(ValidateField(group, subGroup, "AccountClass", subGroup.AccountClass));
            if (_guard.CanEdit(group, subGroup, "RatioClass")) results.Merge(ValidateField(group, subGroup, "RatioClass", subGroup.RatioClass));
            if (_guard.CanEdit(group, subGroup, "SendToTax")) results.Merge(ValidateField(group, subGroup, "SendToTax", subGroup.SendToTax));
            if (_guard.CanEdit(group, subGroup, "M3OptionCode")) results.Merge(ValidateField(group, subGroup, "M3OptionCode", subGroup.M3OptionCode));

            return results;
        }

        /// <summary>
        /// The proposed value is converted with "as", so a value of the wrong type reaches the
        /// validator as null. For example, a boxed long for AccountClass becomes a null int? and is
        /// accepted, and an int passed for Name becomes null and gets the blank-name error.
        /// </summary>
        public virtual ValidationResult ValidateField(GroupViewModel group, SubGroupViewModel subGroup,
            string fieldName, object proposedValue)
        {
            var results = new ValidationResult();
            if (group == null)
            {
                results.Add("", "No parent group is selected");
                return results;
            }

            switch (fieldName)
            {
                case "Name":
                    return ValidateName(group, subGroup, proposedValue as string);
                case "FirstLevelIndex":
                    return ValidateFirstLevelIndex(group, subGroup, proposedValue as string);
                case "SecondLevelIndex":
                    return ValidateSecondLevelIndex(group, subGroup, proposedValue as string);
                case "AccountClass":
                    return ValidateAccountClass(group, subGroup, proposedValue as int?);
                case "RatioClass":
                    return ValidateRatio(group, subGroup, proposedValue as int?);
                case "M3OptionCode":
                    return ValidateM3Option(group, subGroup, proposedValue as string);
                case "SendToTax":
                    return ValidateSendToTax(group, subGroup, proposedValue as bool?);
                // Field names are matched case-sensitively, so "name" lands here.
                default:
                    var error = new ValidationResult();
                    error.Add(string.Empty, "Unknown Field");
                    return error;
            }
        }

        /// <summary>
        /// A null subGroup means a subgroup is being added. In that case the new index is checked
        /// against every existing sibling; for an existing subgroup, its own Id is left out of the
        /// duplicate check.
        /// </summary>
        public virtual ValidationResult ValidateSecondLevelIndex(GroupViewModel groupViewModel, SubGroupViewModel subGroup, string proposed)
        {
            var results = new ValidationResult();
            results.Merge(CanEdit(groupViewModel, subGroup, "SecondLevelIndex"));
            if (!results.IsValid) return results;

            //if we are adding new and no index is proposed yet, there is nothing to validate
            if (subGroup == null && string.IsNullOrWhiteSpace(proposed))
                return results;

            if (string.IsNullOrWhiteSpace(proposed))
            {
                results.Add("SecondLevelIndex", _errorHandler.GetMessage(MessageId.GroupIndex_cannot_be_blank));
                return results;
            }

            proposed = proposed.Trim();
            // Any result above zero from the invalid-character check rejects the index.
            if (_invalidCharacters.IsInvalidGroupIndex(proposed) > 0)
            {
                results.Add("SecondLevelIndex", _errorHandler.GetMessage(MessageId.Second_level_group_can_not_contain_special_character));
                return results;
            }

            if (subGroup == null)
            {
                if (groupViewModel.SubGroups.Any(sg => sg.SecondLevelIndex == proposed))
                {
                    results.Add("SecondLevelIndex", _errorHandler.GetMessage(MessageId.The_Group_Index_youve_selected_already_exists));
                    return results;
                }
            }
            else
            {
                if (groupViewModel.SubGroups.Where(sg => sg.Id != subGroup.Id).Any(sg => sg.SecondLevelIndex == proposed))
                {
                    results.Add("SecondLevelIndex", _errorHandler.GetMessage(MessageId.The_Group_Index_youve_selected_already_exists));
                    return results;
                }

                // This applies only to a saved subgroup whose index actually changes. If
                // CheckTBLinkWarning returns false, the caller is asked to revert and no message
                // is given.
                if (!subGroup.IsNew && subGroup.SecondLevelIndex != proposed && !_groupGuard.CheckTBLinkWarning())
                {
                    results.Add("SecondLevelIndex", string.Empty, ValidationAction.RevertToOrignal);
                    return results;
                }
            }

            //if it's tax group then the group index has to end with some characters
            if (_groupingListModel.IsTaxGroupingList(groupViewModel.GroupingListId) && !IsTaxSubGroupIndexValid(proposed))
            {
                results.Add("Name", _errorHandler.GetMessage(MessageId.Tax_subgroup_must_have_index_format));
                return results;
            }
            
            // When the limit helper returns true, the limit message is built with the group name
            // and a count equal to SubGroups.Count minus one. For example, a group holding 4
            // subgroups reports 3.
            if (SubGroupLimitsForTax.VerifySubGroupForTaxGrouping(groupViewModel.GroupingListId.ToString(), groupViewModel.FirstLevelIndex, _trialBalanceId, _accessDataLayer))
            {
                results.Add("Name", mdlPrintF.SPrintF(Localizer.GetMessage(MessageId.Limit_for_Tax_group_is_reached), new object[] { groupViewModel.Name, (groupViewModel.SubGroups.Count - 1).ToString() }));
                return results;
            }
            return results;
        }

        /// <summary>
        /// The index needs exactly one dot with only digits after it, and the part before the dot
        /// is unrestricted. "12.3" gives indexOf 2, lastIndexOf 2 and length 4, and the suffix "3"
        /// is all digits, so it is true. "12." fails the trailing-dot test, "1.2.3" fails because
        /// the first and last dots differ, and "12.a" fails the digit test. The method throws on
        /// null, so callers pass trimmed, non-blank text.
        /// </summary>
        public virtual bool IsTaxSubGroupIndexValid(string proposed)
        {
            var indexOf = proposed.IndexOf(".");
            var lastIndexOf = proposed.LastIndexOf(".");
            if (indexOf < 0) return false;
            if (indexOf != lastIndexOf) return false;
            if (lastIndexOf == proposed.Length - 1) return false;
            
            return proposed.Split('.')[1].All(c => char.IsDigit(c));
        }

        /// <summary>
        /// Returns an empty, valid result when the guard allows the edit. Otherwise it returns a
        /// single "Is not editable" message keyed by the field name, which the validators use to
        /// stop early.
        /// </summary>
        public virtual ValidationResult CanEdit(GroupViewModel group, SubGroupViewModel subGroup, string fieldName)
        {
            var result = new ValidationResult();

            if (!_guard.CanEdit(@group, subGroup, fieldName))
            {
                result.Add(fieldName, "Is not editable");
            }

            return result;
        }
    }
}
