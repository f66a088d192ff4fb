/*
 * Holds one sub-group row for data binding and raises PropertyChanged when a property's value
 * actually changes. Each setter compares the new value with the stored field and returns early if
 * they are equal. Otherwise it stores the value and raises the event with the matching name from
 * FieldNames. IsNew is the exception: it starts as true in the constructor, and changing it raises
 * no event.
 */
using System;
using System.ComponentModel;

namespace Galdalin.TrialBalance.BL.Models.GroupClassifications
{
    public class SubGroupViewModel : INotifyPropertyChanged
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
        private int _lineNumInTaxReturn;
        private bool _sendToTax;
        private int _sequence;

        public SubGroupViewModel()
        {
            // New instances count as rows not yet stored. Loaders that build from stored data set
            // this to false in their initializer.
            IsNew = true;
        }

        public int Id
        {
            get { return _id; }
            set
            {
                // The early return keeps bound views from getting a change notice when the same
                // value is assigned again. For example, setting Id to 5 twice raises only one
                // event.
                if (value == _id) return;
                _id = value;
                OnPropertyChanged(FieldNames.Id);
            }
        }


        public string FirstLevelIndex
        {
            get { return _firstLevelIndex; }
            set
            {
                // String == compares by value, so assigning an equal string raises nothing, and
                // assigning null over null also returns early.
                if (value == _firstLevelIndex) return;
                _firstLevelIndex = value;
                OnPropertyChanged(FieldNames.FirstLevelIndex);
            }
        }

        public string SecondLevelIndex
        {
            get { return _secondLevelIndex; }
            set
            {
                if (value == _secondLevelIndex) return;
                _secondLevelIndex = value;
                OnPropertyChanged(FieldNames.SecondLevelIndex);
            }
        }

        public string Name
        {
            get { return _name; }
            set
            {
                if (value == _name) return;
                _name = value;
                OnPropertyChanged(FieldNames.Name);
            }
        }

        public short GroupingLevel
        {
            get { return _groupingLevel; }
            set
            {
                if (value == _groupingLevel) return;
                _groupingLevel = value;
                OnPropertyChanged(FieldNames.GroupingLevel);
            }
        }

        public int GroupingListId
        {
            get { return _groupingListId; }
            set
            {
                if (value == _groupingListId) return;
                _groupingListId = value;
                OnPropertyChanged(FieldNames.GroupingListId);
            }
        }

        public int Sequence
        {
            get { return _sequence; }
            set
            {
                if (value == _sequence) return;
                _sequence = value;
                OnPropertyChanged(FieldNames.Sequence);
            }
        }

        public bool DoNotModify
        {
            get { return _doNotModify; }
            set
            {
                // For bool, Equals and == behave the same, so only a flip from false to true, or
                // back, raises the event.
                if (value.Equals(_doNotModify)) return;
                _doNotModify = value;
                OnPropertyChanged(FieldNames.DoNotModify);
            }
        }

        public int? RatioClass
        {
            get { return _ratioClass; }
            set
            {
                // Lifted nullable comparison treats null as equal to null but not to 0. So
                // changing from 0 to null counts as a change and raises the event.
                if (value == _ratioClass) return;
                _ratioClass = value;
                OnPropertyChanged(FieldNames.RatioClass);
            }
        }

        public int? AccountClass
        {
            get { return _accountClass; }
            set
            {
                if (value == _accountClass) return;
                _accountClass = value;
                OnPropertyChanged(FieldNames.AccountClass);
            }
        }

        public string FinancialStatementItemFlag
        {
            get { return _financialStatementItemFlag; }
            set
            {
                if (value == _financialStatementItemFlag) return;
                _financialStatementItemFlag = value;
                OnPropertyChanged(FieldNames.FinancialStatementItemFlag);
            }
        }

        public string M3OptionCode
        {
            get { return _m3OptionCode; }
            set
            {
                if (value == _m3OptionCode) return;
                _m3OptionCode = value;
                OnPropertyChanged(FieldNames.M3OptionCode);
            }
        }

        public int LineNumInTaxReturn
        {
            get { return _lineNumInTaxReturn; }
            set
            {
                // For int, Equals compares by value just like ==, so reassigning the same line
                // number raises nothing.
                if (value.Equals(_lineNumInTaxReturn)) return;
                _lineNumInTaxReturn = value;
                OnPropertyChanged(FieldNames.LineNumInTaxReturn);
            }
        }

        public bool SendToTax
        {
            get { return _sendToTax; }
            set
            {
                if (value.Equals(_sendToTax)) return;
                _sendToTax = value;
                OnPropertyChanged(FieldNames.SendToTax);
            }
        }

        /// <summary>
        /// A plain auto-property, so changing IsNew doesn't notify bound views.
        /// </summary>
        public bool IsNew { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate to a local before the null check means a handler removed on
            // another thread between the check and the call can't cause a null reference.
            var handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Each constant matches its property name exactly, so listeners can compare
        /// PropertyChanged names against them. If a property is renamed, its constant must be
        /// updated too, or listeners waiting for the old name stop reacting.
        /// </summary>
        public static class FieldNames
        {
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
            public const string LineNumInTaxReturn = "LineNumInTaxReturn";
            public const string SendToTax = "SendToTax";
        }
    }
}
