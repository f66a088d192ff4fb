/*
 * Holds one editable group classification record for data binding, raising PropertyChanged when a
 * bound property gets a new value. Most setters compare the incoming value with the backing field
 * and return early when they match, so listeners only hear real changes. Child sub-groups live in
 * a SubGroupViewModelBindingList whose ListChanged event is forwarded as a SubGroups property
 * change, so edits inside the list surface on the parent. The nested FieldNames constants repeat
 * the property names as strings for code that refers to properties by name.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using static Galdalin.TrialBalance.BL.Tax.AOPTX;

namespace Galdalin.TrialBalance.BL.Models.GroupClassifications
{
    public class GroupViewModel : INotifyPropertyChanged
    {
        private int? _accountClass;
        private bool _doNotModify;
        private string _financialStatementItemFlag;
        private string _firstLevelIndex;
        private short _groupingLevel;
        private int _groupingListId;
        private int _id;
        private string _m3OptionCode;
        private string _name;
        private int? _ratioClass;
        private string _secondLevelIndex;
        private bool _sendToTax;
        private int _sequence;
        private SubGroupViewModelBindingList _subGroups;
        private SendToTaxOption _sendToTaxOption;
        private int _optionCodeId;

        /// <summary>
        /// Creates the sub-group list and subscribes to it first, so AddSubGroup and list edits are
        /// reported from the start. Name and FirstLevelIndex start as empty strings, while
        /// SecondLevelIndex, FinancialStatementItemFlag and M3OptionCode stay null, and IsNew
        /// starts true.
        /// </summary>
        public GroupViewModel()
        {
            _subGroups = new SubGroupViewModelBindingList();
            _subGroups.ListChanged += _subGroups_ListChanged;
            IsNew = true;
            Name = "";
            FirstLevelIndex = "";
        }

        /// <summary>
        /// Raises no PropertyChanged, unlike the other settable properties.
        /// </summary>
        public bool IsNew { get; set; }

        public IList<SubGroupViewModel> SubGroups
        {
            get { return _subGroups; }
            // Detaches the handler from the old list before wrapping the incoming list in a new
            // SubGroupViewModelBindingList and attaching to that one, so a replaced list no longer
            // raises SubGroups changes here. The getter then returns that new wrapper, not the
            // object that was assigned.
            set
            {
                if (_subGroups != null) _subGroups.ListChanged -= _subGroups_ListChanged;
                _subGroups = new SubGroupViewModelBindingList(value);
                _subGroups.ListChanged += _subGroups_ListChanged;
                OnPropertyChanged("SubGroups");
            }
        }

        /// <summary>
        /// Gives "+" when at least one sub-group exists and an empty string otherwise, so two
        /// sub-groups give "+". No notification is raised under this name; list changes are
        /// reported only as SubGroups.
        /// </summary>
        public string HasSubGroups
        {
            get
            {
                if (_subGroups == null) return string.Empty;
                return _subGroups.Count > 0 ? "+" : string.Empty;
            }
        }

        public int Id
        {
            get { return _id; }
            set
            {
                // Assigning the current value returns here before the field is written, so nothing
                // is raised; most setters below follow this pattern.
                if (value == _id) return;
                _id = value;
                OnPropertyChanged("Id");
            }
        }

        public string FirstLevelIndex
        {
            get { return _firstLevelIndex; }
            set
            {
                if (value == _firstLevelIndex) return;
                _firstLevelIndex = value;
                OnPropertyChanged("FirstLevelIndex");
            }
        }

        public string SecondLevelIndex
        {
            get { return _secondLevelIndex; }
            set
            {
                if (value == _secondLevelIndex) return;
                _secondLevelIndex = value;
                OnPropertyChanged("SecondLevelIndex");
            }
        }

        public string Name
        {
            get { return _name; }
            set
            {
                if (value == _name) return;
                _name = value;
                OnPropertyChanged("Name");
            }
        }

        public short GroupingLevel
        {
            get { return _groupingLevel; }
            set
            {
                if (value == _groupingLevel) return;
                _groupingLevel = value;
                OnPropertyChanged("GroupingLevel");
            }
        }

        public int GroupingListId
        {
            get { return _groupingListId; }
            set
            {
                if (value == _groupingListId) return;
                _groupingListId = value;
                OnPropertyChanged("GroupingListId");
            }
        }

        public int Sequence
        {
            get { return _sequence; }
            set
            {
                if (value == _sequence) return;
                _sequence = value;
                OnPropertyChanged("Sequence");
            }
        }

        public bool DoNotModify
        {
            get { return _doNotModify; }
            set
            {
                if (value.Equals(_doNotModify)) return;
                _doNotModify = value;
                OnPropertyChanged("DoNotModify");
            }
        }

        public int? RatioClass
        {
            get { return _ratioClass; }
            set
            {
                // Lifted comparison on int?: null against null counts as equal and raises nothing,
                // while null against 0 counts as a change.
                if (value == _ratioClass) return;
                _ratioClass = value;
                OnPropertyChanged("RatioClass");
            }
        }

        public int? AccountClass
        {
            get { return _accountClass; }
            set
            {
                if (value == _accountClass) return;
                _accountClass = value;
                OnPropertyChanged("AccountClass");
            }
        }

        public string FinancialStatementItemFlag
        {
            get { return _financialStatementItemFlag; }
            set
            {
                // String == compares contents, so assigning an equal but separate string instance
                // raises nothing.
                if (value == _financialStatementItemFlag) return;
                _financialStatementItemFlag = value;
                OnPropertyChanged("FinancialStatementItemFlag");
            }
        }

        public string M3OptionCode
        {
            get { return _m3OptionCode; }
            set
            {
                if (value == _m3OptionCode) return;
                _m3OptionCode = value;
                OnPropertyChanged("M3OptionCode");
            }
        }

        public bool SendToTax
        {
            get { return _sendToTax; }
            set
            {
                if (value.Equals(_sendToTax)) return;
                _sendToTax = value;
                OnPropertyChanged("SendToTax");
            }
        }

        public SendToTaxOption SendToTaxOption
        {
            get { return _sendToTaxOption; }
            set
            {
                // No equality check here, so every assignment raises SendToTaxOption, even with
                // the current value.
                _sendToTaxOption = value;
                OnPropertyChanged("SendToTaxOption");
            }
        }

        public int OptionCodeId
        {
            get { return _optionCodeId; }
            set
            {
                if (value.Equals(_optionCodeId)) return;
                _optionCodeId = value;
                OnPropertyChanged("OptionCodeId");
            }
        }

        #region Events

        /// <summary>
        /// Forwards each ListChanged from the current sub-group list as a SubGroups change on this
        /// group, whatever kind of change e describes.
        /// </summary>
        void _subGroups_ListChanged(object sender, ListChangedEventArgs e)
        {
            OnPropertyChanged("SubGroups");
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Copies the delegate to a local first so a handler removed on another thread between
            // the null check and the call cannot leave a null delegate to invoke; with no
            // subscribers nothing happens.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        #region Methods

        /// <summary>
        /// Adds through the wrapper list whose ListChanged this group forwards, rather than through
        /// any list assigned earlier.
        /// </summary>
        public void AddSubGroup(SubGroupViewModel subGroupViewModel)
        {
            _subGroups.Add(subGroupViewModel);
        }

        #endregion

        #region Nested type: FieldNames

        /// <summary>
        /// Each constant equals the string its property passes to OnPropertyChanged, except
        /// HasSubGroups, which is never raised; renaming a property means changing its literal and
        /// its constant together.
        /// </summary>
        public static class FieldNames
        {
            public const string HasSubGroups = "HasSubGroups";
            public const string Id = "Id";
            public const string FirstLevelIndex = "FirstLevelIndex";
            public const string SecondLevelIndex = "SecondLevelIndex";
            public const string Name = "Name";
            public const string GroupingLevel = "GroupingLevel";
            public const string GroupingListId = "GroupingListId";
            public const string Sequence = "Sequence";
            public const string DoNotModify = "DoNotModify";
            public const string RatioClass = "RatioClass";
            public const string AccountClass = "AccountClass";
            public const string FinancialStatementItemFlag = "FinancialStatementItemFlag";
            public const string M3OptionCode = "M3OptionCode";
            public const string SendToTax = "SendToTax";
            public const string SubGroups = "SubGroups";
            public const string SendToTaxOption = "SendToTaxOption";
            public const string OptionCodeId = "OptionCodeId";
        }

        #endregion
    }
}
