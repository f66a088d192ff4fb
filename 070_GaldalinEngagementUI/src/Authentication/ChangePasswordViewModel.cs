/*
 * Holds the state of a change-password form and validates it whenever the user id or a password
 * changes. Each of those setters calls Validate, which fills a per-field error dictionary.
 * IDataErrorInfo exposes that dictionary through the indexer and Error, and EnableChangePassword
 * is true only while it is empty. Apply merges rule results from the business layer into
 * ValidationResults and then revalidates, so the rule-based new-password message reflects the last
 * results applied. Validate ends with a change notification that has an empty property name, so
 * bound views refresh every property at once.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using PostSharp.Patterns.Diagnostics;
using Galdalin.Engagement.BL.Features.PasswordRules;
using Galdalin.Engagement.UI.Annotations;

namespace Galdalin.Engagement.UI.Authentication
{
     public class ChangePasswordViewModel : INotifyPropertyChanged, IDataErrorInfo
    {
        public const int UserIdMaxLength = 16;
        public const int PasswordMaxLength = 128;

        private const string RequiredMessage = "Required";

        /// <summary>
        /// Maps a property name to its current error message. A field with no entry has no error,
        /// because SetError removes the entry when given a blank message.
        /// </summary>
        private readonly Dictionary<string, string> _fieldErrors;
        private string _cancelButtonText;
        private string _existingPassword;
        private string _formMessage;
        private string _formTitle;
        private string _newPassword;
        private string _passwordRulesLabelText;
        private bool _showPasswordMask;
        private bool _showPasswordRuleValidations;
        private string _submitButtonText;
        private string _toggleShowPasswordButtonText;
        private string _userId;
        private BindingList<PasswordRuleViewModel> _validationResults;
        private string _verifyPassword;

        public ChangePasswordViewModel()
        {
            _fieldErrors = new Dictionary<string, string>();

            _validationResults = new BindingList<PasswordRuleViewModel>();
        }

        public string VerifyPassword
        {
            get { return _verifyPassword; }
            set
            {
                // Assigning an equal value returns before validation and notification, so
                // rebinding the same text does no work.
                if (value == _verifyPassword) return;
                _verifyPassword = value;
                Validate();
                OnPropertyChanged();
            }
        }

        public string NewPassword
        {
            get { return _newPassword; }
            set
            {
                if (value == _newPassword) return;
                _newPassword = value;
                Validate();
                OnPropertyChanged();
            }
        }

        public string ExistingPassword
        {
            get { return _existingPassword; }
            set
            {
                // Unlike the other setters there is no equality check here, so assigning the same
                // value still revalidates and raises a notification.
                _existingPassword = value;
                Validate();
                OnPropertyChanged();
            }
        }

        public string FormTitle
        {
            get { return _formTitle; }
            set
            {
                if (value == _formTitle) return;
                _formTitle = value;
                OnPropertyChanged();
            }
        }

        public string UserId
        {
            get { return _userId; }
            set
            {
                if (value == _userId) return;
                // The check above compares the untrimmed value. Setting " bob" while "bob" is
                // stored therefore passes it, stores "bob" again and revalidates.
                _userId = value.Trim();
                Validate();
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// This property has no notification of its own. It refreshes through the empty-name
        /// notification that Validate raises.
        /// </summary>
        public bool EnableChangePassword => string.IsNullOrWhiteSpace(Error);

        public string SubmitButtonText
        {
            get { return _submitButtonText; }
            set
            {
                if (value == _submitButtonText) return;
                _submitButtonText = value;
                OnPropertyChanged();
            }
        }

        public string CancelButtonText
        {
            get { return _cancelButtonText; }
            set
            {
                if (value == _cancelButtonText) return;
                _cancelButtonText = value;
                OnPropertyChanged();
            }
        }

        public string ToggleShowPasswordButtonText
        {
            get { return _toggleShowPasswordButtonText; }
            set
            {
                if (value == _toggleShowPasswordButtonText) return;
                _toggleShowPasswordButtonText = value;
                OnPropertyChanged();
            }
        }

        public string PasswordRulesLabelText
        {
            get { return _passwordRulesLabelText; }
            set
            {
                if (value == _passwordRulesLabelText) return;
                _passwordRulesLabelText = value;
                OnPropertyChanged();
            }
        }

        public BindingList<PasswordRuleViewModel> ValidationResults
        {
            get { return _validationResults; }
            set
            {
                // BindingList does not override Equals, so this is a reference check. Swapping in
                // a new list notifies listeners but does not revalidate.
                if (Equals(value, _validationResults)) return;
                _validationResults = value;
                OnPropertyChanged();
            }
        }

        public bool ShowPasswordRuleValidations
        {
            get { return _showPasswordRuleValidations; }
            set
            {
                if (value == _showPasswordRuleValidations) return;
                _showPasswordRuleValidations = value;
                OnPropertyChanged();
            }
        }

        public string FormMessage
        {
            get { return _formMessage; }
            set
            {
                if (value == _formMessage) return;
                _formMessage = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Fields without an entry return an empty string, which IDataErrorInfo consumers treat as
        /// valid.
        /// </summary>
        public string this[string fieldName]
        {
            get
            {
                if (_fieldErrors.ContainsKey(fieldName))
                {
                    return _fieldErrors[fieldName];
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Rows are matched to incoming results by Id. Matching rows are updated in place, so bound
        /// controls keep the same items, and unmatched results are appended. When rule validations
        /// are hidden the results are ignored, but Validate still runs.
        /// </summary>
        public void Apply(PasswordValidationResults validationResults)
        {
            if (ShowPasswordRuleValidations)
            {
                foreach (var validationResult in validationResults.RuleValidationResults)
                {
                    var existingViewModel = ValidationResults.FirstOrDefault(vr => vr.Id == validationResult.Id);
                    if (existingViewModel == null)
                    {
                        existingViewModel = new PasswordRuleViewModel(validationResult);
                        ValidationResults.Add(existingViewModel);
                    }
                    else
                    {
                        existingViewModel.SetFrom(validationResult);
                    }
                }
            }

            Validate();
        }

        [NotifyPropertyChangedInvocator]
        public void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            var handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// A null or whitespace message clears the field's entry. Any other message adds the entry
        /// or overwrites it.
        /// </summary>
        public void SetError(string fieldName, string message)
        {
            if (string.IsNullOrWhiteSpace(message))
            {
                if (_fieldErrors.ContainsKey(fieldName))
                {
                    _fieldErrors.Remove(fieldName);
                }
            }
            else
            {
                _fieldErrors[fieldName] = message;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Joins every current message with commas, with no space, for example "Required,Must match
        /// new password".
        /// </summary>
        public string Error
        {
            get
            {
                if (_fieldErrors.Count < 1)
                {
                    return string.Empty;
                }

                return string.Join(",", _fieldErrors.Values);
            }
        }

        /// <summary>
        /// Checks run in this order: user id, then new password, then verify password. The full
        /// rule-aware check runs only when rules are shown and at least one rule row exists.
        /// Otherwise only the leading and trailing space check runs, and a blank new password is
        /// not reported as required.
        /// </summary>
        public void Validate()
        {
            SetError("UserId", string.IsNullOrWhiteSpace(UserId) ? RequiredMessage : string.Empty);

            if (ShowPasswordRuleValidations && ValidationResults.Count > 0)
            {
                ValidateNewPassword();
            }
            else
            {
                ValidateNewPasswordForSpaces();
            }
            ValidateVerifyPassword();

            // An empty property name signals that all properties changed. This covers
            // EnableChangePassword, Error and the indexer, none of which notify separately.
            OnPropertyChanged(""); 
        }

        private void ValidateVerifyPassword()
        {
            // The verify field is required only once the new password has content.
            if (string.IsNullOrWhiteSpace(VerifyPassword) && !string.IsNullOrWhiteSpace(NewPassword))
            {
                SetError("VerifyPassword", RequiredMessage);
            }
            else
            {
                // A mismatch reports "Must match new password" only when the new password is not
                // blank. Equal values, or a mismatch against a blank new password, clear the
                // error. For example, new "abc" with verify "ab" reports the mismatch, and new ""
                // with verify "x" clears it.
                SetError("VerifyPassword", NewPassword != VerifyPassword ? string.IsNullOrWhiteSpace(NewPassword) ? string.Empty : "Must match new password" : string.Empty);
            }
        }

        private void ValidateNewPasswordForSpaces()
        {
            // A null new password leaves any earlier NewPassword entry in place.
            if (NewPassword != null)
            {
                var strTrimmed = NewPassword.Trim();
                if (NewPassword.Length != strTrimmed.Length)
                {
                    SetError("NewPassword", "Spaces at the beginning or the end of a password are not allowed");
                }
                else
                {
                    SetError("NewPassword", string.Empty);
                }
             }
       }

        private void ValidateNewPassword()
        {
            // The message starts as Required for a blank password and is empty otherwise.
            var message = string.IsNullOrWhiteSpace(NewPassword) ? RequiredMessage : string.Empty;
            if (NewPassword != null)
            {
                var strTrimmed = NewPassword.Trim();
                // A leading or trailing space wins over every other message and returns early. For
                // example, " abc" has length 4 but trims to 3.
                if (NewPassword.Length != strTrimmed.Length)
                {
                    SetError("NewPassword","Spaces at the beginning or the end of a password are not allowed");
                    return;
                }
            }

            if (!ShowPasswordRuleValidations)
            {
                SetError("NewPassword", message);
                return;
            }

            if (ValidationResults == null)
            {
                SetError("NewPassword", message);
                return;
            }

            // A single failing rule row is enough to add the rules message.
            var validationsFailed = ValidationResults.Any(vr => vr.Pass == false);

            if (validationsFailed)
            {
                // Trim drops the leading space when the message started empty. So a non-blank
                // password with a failing rule gets "Must meet rules as shown below". A null
                // password gets "Required Must meet rules as shown below".
                message = (message + " Must meet rules as shown below").Trim();
            }

            SetError("NewPassword", message);
        }
    }
}
