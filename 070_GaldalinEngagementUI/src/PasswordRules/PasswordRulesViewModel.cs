/*
 * Holds the editable settings of a password policy for data binding: on/off switches for each
 * rule, a number for the rules that need one (minimum length, reuse history count, expiry days),
 * and a lower and upper bound for each of those numbers. Each notifying setter stores the value
 * and calls OnPropertyChanged only when it differs from the stored one. OnPropertyChanged gets the
 * property name from the caller. Per-field messages are read through the IDataErrorInfo indexer
 * from a dictionary created in the constructor. Setters store values as given and do not check
 * them against the bounds.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Galdalin.Engagement.UI.Annotations;

namespace Galdalin.Engagement.UI.PasswordRules
{
    public class PasswordRulesViewModel : INotifyPropertyChanged , IDataErrorInfo
    {
        // Fields

        private bool _cannotContainLogin;
        /// <summary>
        /// Day count for the expiry rule; its bounds are held in the next two fields.
        /// </summary>
        private int _expireDays;
        private int _expireDaysMaximum;
        private int _expireDaysMinimum;
        /// <summary>
        /// Maps a property name to its error message; readonly and created in the constructor, so
        /// the indexer can call TryGetValue on it without a null check.
        /// </summary>
        private readonly Dictionary<string, string> _fieldErrors;
        private bool _historicalReuse;
        /// <summary>
        /// Count for the reuse rule, with its bounds in the next two fields.
        /// </summary>
        private int _historicalReuseCount;
        private int _historicalReuseCountMaximum;
        private int _historicalReuseCountMinimum;
        /// <summary>
        /// Length for the minimum-characters rule, with its bounds in the next two fields.
        /// </summary>
        private int _minimumCharacterLength;
        private int _minimumCharacterLengthMaximum;
        private int _minimumCharacterLengthMinimum;
        private bool _minimumCharacters;
        private bool _oneDigit;
        private bool _oneLowerCharacter;
        private bool _oneSpecialCharacter;
        private bool _oneUpperCharacter;
        private bool _passwordExpiresInDays;


        /// <summary>
        /// Switch that turns the minimum length rule on; the length itself is in
        /// MinimumCharacterLength.
        /// </summary>
        public bool MinimumCharacters
        {
            get
            {
                return _minimumCharacters;
            }
            set
            {
                // Writing back the same value, as a two-way binding can, returns here without
                // raising PropertyChanged, so bound views see no redundant updates; every
                // notifying property below uses the same guard.
                if (value == _minimumCharacters)
                {
                    return;
                }

                _minimumCharacters = value;
                // No argument is passed: CallerMemberName fills in "MinimumCharacters", so
                // renaming the property also renames the notification.
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Stored unchecked: with bounds of 8 and 20, setting 5 is kept as 5.
        /// </summary>
        public int MinimumCharacterLength
        {
            get
            {
                return _minimumCharacterLength;
            }
            set
            {
                if (value == _minimumCharacterLength)
                {
                    return;
                }

                _minimumCharacterLength = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The bounds notify too, so controls bound to them can update their range when these
        /// change.
        /// </summary>
        public int MinimumCharacterLengthMinimum
        {
            get
            {
                return _minimumCharacterLengthMinimum;
            }
            set
            {
                if (value == _minimumCharacterLengthMinimum)
                {
                    return;
                }

                _minimumCharacterLengthMinimum = value;
                OnPropertyChanged();
            }
        }

        public int MinimumCharacterLengthMaximum
        {
            get
            {
                return _minimumCharacterLengthMaximum;
            }
            set
            {
                if (value == _minimumCharacterLengthMaximum)
                {
                    return;
                }

                _minimumCharacterLengthMaximum = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Switch for requiring an upper-case character; the next three properties follow the same
        /// shape for lower case, digit and special character.
        /// </summary>
        public bool OneUpperCharacter
        {
            get
            {
                return _oneUpperCharacter;
            }
            set
            {
                if (value == _oneUpperCharacter)
                {
                    return;
                }

                _oneUpperCharacter = value;
                OnPropertyChanged();
            }
        }

        public bool OneLowerCharacter
        {
            get
            {
                return _oneLowerCharacter;
            }
            set
            {
                if (value == _oneLowerCharacter)
                {
                    return;
                }

                _oneLowerCharacter = value;
                OnPropertyChanged();
            }
        }

        public bool OneDigit
        {
            get
            {
                return _oneDigit;
            }
            set
            {
                if (value == _oneDigit)
                {
                    return;
                }

                _oneDigit = value;
                OnPropertyChanged();
            }
        }

        public bool OneSpecialCharacter
        {
            get
            {
                return _oneSpecialCharacter;
            }
            set
            {
                if (value == _oneSpecialCharacter)
                {
                    return;
                }

                _oneSpecialCharacter = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Switch for rejecting a password that contains the login.
        /// </summary>
        public bool CannotContainLogin
        {
            get
            {
                return _cannotContainLogin;
            }
            set
            {
                if (value == _cannotContainLogin)
                {
                    return;
                }

                _cannotContainLogin = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Switch for the reuse rule; HistoricalReuseCount carries its number.
        /// </summary>
        public bool HistoricalReuse
        {
            get
            {
                return _historicalReuse;
            }
            set
            {
                if (value == _historicalReuse)
                {
                    return;
                }

                _historicalReuse = value;
                OnPropertyChanged();
            }
        }

        public int HistoricalReuseCount
        {
            get
            {
                return _historicalReuseCount;
            }
            set
            {
                if (value == _historicalReuseCount)
                {
                    return;
                }

                _historicalReuseCount = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Lower bound offered for HistoricalReuseCount.
        /// </summary>
        public int HistoricalReuseCountMinimum
        {
            get
            {
                return _historicalReuseCountMinimum;
            }
            set
            {
                if (value == _historicalReuseCountMinimum)
                {
                    return;
                }

                _historicalReuseCountMinimum = value;
                OnPropertyChanged();
            }
        }

        public int HistoricalReuseCountMaximum
        {
            get
            {
                return _historicalReuseCountMaximum;
            }
            set
            {
                if (value == _historicalReuseCountMaximum)
                {
                    return;
                }

                _historicalReuseCountMaximum = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Switch for the expiry rule; ExpireDays carries its number.
        /// </summary>
        public bool PasswordExpiresInDays
        {
            get
            {
                return _passwordExpiresInDays;
            }
            set
            {
                if (value == _passwordExpiresInDays)
                {
                    return;
                }

                _passwordExpiresInDays = value;
                OnPropertyChanged();
            }
        }

        public int ExpireDays
        {
            get
            {
                return _expireDays;
            }
            set
            {
                if (value == _expireDays)
                {
                    return;
                }

                _expireDays = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Plain auto-property: setting it raises no PropertyChanged, so a view bound to it is not
        /// told when it changes.
        /// </summary>
        public int CurrentRulesetVersion { get; set; }

        /// <summary>
        /// Lower bound offered for ExpireDays; ExpireDaysMaximum below is the upper one.
        /// </summary>
        public int ExpireDaysMinimum
        {
            get
            {
                return _expireDaysMinimum;
            }
            set
            {
                if (value == _expireDaysMinimum)
                {
                    return;
                }

                _expireDaysMinimum = value;
                OnPropertyChanged();
            }
        }

        public int ExpireDaysMaximum
        {
            get
            {
                return _expireDaysMaximum;
            }
            set
            {
                if (value == _expireDaysMaximum)
                {
                    return;
                }

                _expireDaysMaximum = value;
                OnPropertyChanged();
            }
        }

        #region IDataErrorInfo Members

        /// <summary>
        /// IDataErrorInfo lookup by property name.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                string result;
                // Missing keys yield string.Empty, which the interface treats as no error; for
                // example, with no entry for "ExpireDays", this["ExpireDays"] returns "". A null
                // columnName makes Dictionary.TryGetValue throw ArgumentNullException.
                return _fieldErrors.TryGetValue(columnName, out result) ? result : string.Empty;
            }
        }

        private string error;

        /// <summary>
        /// Object-level error text; only this class can assign it.
        /// </summary>
        public string Error
        {
            get { return error; }
            private set { error = value; }
        }
        #endregion

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Protected and virtual so subclasses can raise or extend notifications; propertyName
        /// defaults to the calling member's name.
        /// </summary>
        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // Copying the event to a local first means a handler removed on another thread between
            // the null check and the call cannot cause a null invocation.
            var handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Raised with the changed property's name by OnPropertyChanged.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion


        /// <summary>
        /// Only the error dictionary needs creating; every other field keeps its default of false
        /// or 0 until set.
        /// </summary>
        public PasswordRulesViewModel()
        {
            _fieldErrors = new Dictionary<string, string>();
        }
    }
}
