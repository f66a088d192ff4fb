/*
 * Validates proposed edits to a group's fields one field at a time and returns a ValidationResult
 * holding either errors or a request to revert the value. Each per-field validator first asks the
 * editing guard whether the field may be edited, and it stops with that result when the field is
 * locked. ValidateGroup sends every editable field through ValidateGroupField, which picks the
 * matching validator by field name, and merges what comes back. Messages come from the error
 * handler, and class lookups reload the classes from the loader on each call. Quick-link and
 * TB-link checks answer by asking the caller to revert instead of adding an error message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PostSharp.Aspects;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.BL.Models.Integration;

namespace Galdalin.TrialBalance.BL.Models.GroupClassifications
{
    public class GroupValidator : IValidateGroups
    {
        /// <summary>
        /// Stores the five collaborators without null checks, so a null one only fails when a
        /// validator reaches it.
        /// </summary>
        public GroupValidator(IWrapErrorHandler errorHandler, IGuardGroupEditing guard, IWrapTBQuickLinkUpdate tbQuickLinkUpdate, ILoadAccountClasses accountClassLoader, IWrapInvalidCharacters invalidCharacters)
        {
            _errorHandler = errorHandler;
            _guard = guard;
            _tbQuickLinkUpdate = tbQuickLinkUpdate;
            _accountClassLoader = accountClassLoader;
            _invalidCharacters = invalidCharacters;
        }
        public virtual ValidationResult ValidateName(IList<GroupViewModel> groups, GroupViewModel group, string name)
        {
            var result = new ValidationResult();
            // If the guard refuses the edit, the early return keeps the value checks from running
            // and reports only "Is not editable".
            result.Merge(CanEdit(nameof(GroupViewModel.Name), group));
            if (!result.IsValid)
            {
                return result;
            }
            // A name made only of whitespace counts as empty and gets the empty-name message.
            if (string.IsNullOrWhiteSpace(name))
            {
                result.Add(nameof(GroupViewModel.Name), _errorHandler.GetMessage(MessageId.MSG_GROUP_NAME_EMPTY, string.Empty));
                return result;
            }
            return result;
        }
        public virtual ValidationResult ValidateFirstLevelIndex(IEnumerable<GroupViewModel> groups, GroupViewModel group, string firstLevelIndex)
        {
            var result = new ValidationResult();
            result.Merge(CanEdit(nameof(GroupViewModel.FirstLevelIndex), group));
            if (!result.IsValid)
            {
                return result;
            }

            // A blank index is accepted only when there is no group; for a real group a blank
            // index is an error.
            if (group == null && string.IsNullOrWhiteSpace(firstLevelIndex))
            {
                return result;
            }
            if (string.IsNullOrWhiteSpace(firstLevelIndex))
            {
                result.Add(nameof(GroupViewModel.FirstLevelIndex), _errorHandler.GetMessage(MessageId.MSG_FLIdx_NULL, string.Empty));
                return result;
            }
            // Trimming means " 10 " is checked and compared as "10", both in the character check
            // and in the duplicate search.
            firstLevelIndex = firstLevelIndex.Trim();

            // Validation against group index containing invalid character(s)
            if (_invalidCharacters.IsInvalidGroupIndex(firstLevelIndex) > 0)
            {
                result.Add(nameof(GroupViewModel.FirstLevelIndex), _errorHandler.GetMessage(MessageId.MSG_FLIdx_INVLDCHAR, string.Empty));
                return result;
            }
            // The duplicate search skips the group with the same Id, so a group can keep its own
            // index. The match is exact and case-sensitive, and the stored indexes are not
            // trimmed.
            if (groups.Where(vm => group.Id != vm.Id).Any(vm => firstLevelIndex == vm.FirstLevelIndex))
            {
                result.Add(nameof(GroupViewModel.FirstLevelIndex), _errorHandler.GetMessage(MessageId.MSG_FLIdx_EXITS, string.Empty));
                return result;
            }
            // Only an existing group whose index really changes triggers the TB-link warning. If
            // the guard returns false, the result asks for a revert with an empty message rather
            // than reporting an error.
            if (!group.IsNew && (group.FirstLevelIndex != firstLevelIndex) && !_guard.CheckTBLinkWarning())
            {
                result.Add(nameof(GroupViewModel.FirstLevelIndex), String.Empty,ValidationAction.RevertToOrignal);
            }
            return result;
        }
        public virtual ValidationResult ValidateAccountClass(GroupViewModel group, int? accountClass)
        {
            var result = new ValidationResult();
            result.Merge(CanEdit(nameof(GroupViewModel.AccountClass), group));
            if (!result.IsValid)
            {
                return result;
            }
            // A null account class means "no class" and is accepted.
            if (!accountClass.HasValue)
            {
                return result;
            }
            // The class list is loaded fresh on every call. An id the lookup cannot find is
            // reported as invalid.
            var accountClassViewModel = _accountClassLoader.LoadAccountClasses().GetAccountClass(accountClass);
            if (accountClassViewModel == null)
            {
                result.Add(nameof(GroupViewModel.AccountClass), _errorHandler.GetMessage(MessageId.MSG_INVALID_ACC_CLASS, string.Empty));
            }
            return result;
        }
        public virtual ValidationResult ValidateRatioClass(GroupViewModel group, int? ratioClass)
        {
            var result = new ValidationResult();
            result.Merge(CanEdit(nameof(GroupViewModel.RatioClass), group));
            if (!result.IsValid)
            {
                return result;
            }
            if (!ratioClass.HasValue)
            {
                return result;
            }
            // The ratio class is checked against the group's current AccountClass, not a proposed
            // one. For example, AccountClass 3 with ratio 7 looks up GetRatioClass(3, 7) and
            // errors if that returns null. A group with no account class accepts any ratio class.
            var accountClass = group.AccountClass;
            if (accountClass.HasValue)
            {
                var ratioClassViewModel = _accountClassLoader.LoadAccountClasses().GetRatioClass(group.AccountClass.Value, ratioClass);
                if (ratioClassViewModel == null)
                {
                    result.Add(nameof(GroupViewModel.RatioClass), _errorHandler.GetMessage(MessageId.MSG_INVALID_RATIO_CLASS, string.Empty));
                }
            }
            return result;
        }
        public virtual ValidationResult ValidateM3Option(GroupViewModel group, string m3OptionCode)
        {
            var result = new ValidationResult();
            result.Merge(CanEdit(nameof(GroupViewModel.M3OptionCode), group));
            if (!result.IsValid)
            {
                return result;
            }
            // The option code itself is never inspected. Only the quick-link criteria for the
            // group's grouping list matter, and a Retry answer reverts the edit.
            if (_tbQuickLinkUpdate.CheckCriteria(group.GroupingListId) == GlobalEnums.EnumMessageResult.Retry)
            {
                result.Add(nameof(GroupViewModel.M3OptionCode), String.Empty, ValidationAction.RevertToOrignal);
            }
            return result;
        }

        public virtual ValidationResult ValidateSendToTax(GroupViewModel group, bool? proposed)
        {
            var result = new ValidationResult();
            result.Merge(CanEdit(nameof(GroupViewModel.SendToTax), group));
            if (!result.IsValid)
            {
                return result;
            }
            // A null group passes once the guard has allowed the edit.
            if (group == null)
            {
                return result;
            }
            if (!proposed.HasValue)
            {
                // Clearing the flag is refused with a revert, so only true or false can be stored.
                result.Add(nameof(GroupViewModel.SendToTax), "Null value not allowed", ValidationAction.RevertToOrignal);
                return result;
            }
            if (_tbQuickLinkUpdate.CheckCriteria(group.GroupingListId) == GlobalEnums.EnumMessageResult.Retry)
            {
                result.Add(nameof(GroupViewModel.SendToTax), "",ValidationAction.RevertToOrignal);
            }
            return result;
        }

        public ValidationResult ValidateGroup(IList<GroupViewModel> groups, GroupViewModel group)
        {
            var result = new ValidationResult();
            // Null input yields a single error under an empty field name instead of an exception.
            if (groups == null)
            {
                result.Add(string.Empty, "No groups");
                return result;
            }
            if (group == null)
            {
                result.Add(string.Empty, "Nothing to validate");
                return result;
            }

            // Each field is guarded before dispatch, so locked fields are skipped silently here
            // rather than reported. The fields run in a fixed order, so the quick-link criteria
            // may be consulted twice: once for SendToTax and once for M3OptionCode.
            if (_guard.CanEditGroup(group, nameof(GroupViewModel.FirstLevelIndex)))
            {
                result.Merge(ValidateGroupField(groups, group, nameof(GroupViewModel.FirstLevelIndex), group.FirstLevelIndex));
            }
            if (_guard.CanEditGroup(group, nameof(GroupViewModel.Name)))
            {
                result.Merge(ValidateGroupField(groups, group, nameof(GroupViewModel.Name), group.Name));
            }
            if (_guard.CanEditGroup(group, nameof(GroupViewModel.AccountClass)))
            {
                result.Merge(ValidateGroupField(groups, group, nameof(GroupViewModel.AccountClass), group.AccountClass));
            }
            if (_guard.CanEditGroup(group, nameof(GroupViewModel.RatioClass)))
            {
                result.Merge(ValidateGroupField(groups, group, nameof(GroupViewModel.RatioClass), group.RatioClass));
            }
            if (_guard.CanEditGroup(group, nameof(GroupViewModel.SendToTax)))
            {
                result.Merge(ValidateGroupField(groups, group, nameof(GroupViewModel.SendToTax), group.SendToTax));
            }

            if (_guard.CanEditGroup(group, nameof(GroupViewModel.M3OptionCode)))
            {
                result.Merge(ValidateGroupField(groups, group, nameof(GroupViewModel.M3OptionCode), group.M3OptionCode));
            }
            return result;
        }

        public virtual ValidationResult ValidateGroupField(IList<GroupViewModel> groups, GroupViewModel groupViewModel, string fieldName, object proposedValue)
        {
            // Values are converted with "as", so a value of the wrong type arrives as null. For
            // example, a boxed long for AccountClass becomes null and passes as "no class", and a
            // non-bool for SendToTax is reverted as a null value.
            switch (fieldName)
            {
                case nameof(GroupViewModel.Name):
                    return ValidateName(groups, groupViewModel, proposedValue as string);

                case nameof(GroupViewModel.FirstLevelIndex):
                    return ValidateFirstLevelIndex(groups, groupViewModel, proposedValue as string);

                case nameof(GroupViewModel.AccountClass):
                    return ValidateAccountClass(groupViewModel, proposedValue as int?);

                case nameof(GroupViewModel.RatioClass):
                    return ValidateRatioClass(groupViewModel, proposedValue as int?);

                case nameof(GroupViewModel.M3OptionCode):
                    return ValidateM3Option(groupViewModel, proposedValue as string);

                case nameof(GroupViewModel.SendToTax):
                    return ValidateSendToTax(groupViewModel, proposedValue as bool?);

                default:
                    // An unrecognised field name is an error under an empty key, so callers must
                    // pass the exact property names used in the cases above.
                    var result = new ValidationResult();
                    result.Add(string.Empty, "Unknown Field");
                    return result;
            }
        }
        public virtual ValidationResult CanEdit(string fieldName, GroupViewModel group)
        {
            var result = new ValidationResult();
            // This asks the same guard that ValidateGroup consults, so a field checked through
            // ValidateGroup passes the guard twice.
            if (!_guard.CanEditGroup(group, fieldName))
            {
                result.Add(fieldName, "Is not editable");
            }
            return result;
        }
        /// <summary>
        /// Supplies every message text except the literal ones written in this class.
        /// </summary>
        private readonly IWrapErrorHandler _errorHandler;
        /// <summary>
        /// Decides per field whether editing is allowed, and confirms the TB-link warning for index
        /// changes.
        /// </summary>
        private readonly IGuardGroupEditing _guard;
        /// <summary>
        /// Its CheckCriteria answer of Retry is what turns M3 option and send-to-tax edits into
        /// reverts.
        /// </summary>
        private readonly IWrapTBQuickLinkUpdate _tbQuickLinkUpdate;
        /// <summary>
        /// Provides the account and ratio class lists used by the lookups.
        /// </summary>
        private readonly ILoadAccountClasses _accountClassLoader;
        /// <summary>
        /// Counts invalid characters in a first-level index; any positive count rejects it.
        /// </summary>
        private readonly IWrapInvalidCharacters _invalidCharacters;
    }
}
