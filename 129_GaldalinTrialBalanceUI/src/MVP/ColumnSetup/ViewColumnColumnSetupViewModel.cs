/*
 * Wraps one view column entity as an editable row for the column setup screen. The constructor
 * copies the column's description, abbreviation, W/P reference links, sequence, absolute flag and
 * sum/between and "and" ids into private fields, and the setters change only those copies, not the
 * entity. Each setter returns early when the value is unchanged and otherwise raises
 * PropertyChanged with a name from ViewColumnColumnSetupViewModelField, so bindings refresh only
 * on real changes. Id and PeriodEndDate read straight through to the entity's column on every get.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using PostSharp.Aspects;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Enums;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.UI.MVP.ColumnSetup
{
    public class ViewColumnColumnSetupViewModel : INotifyPropertyChanged
    {
        #region Private fields
        /// <summary>
        /// Kept for the object's lifetime; Id and PeriodEndDate dereference it and its Column on
        /// each read.
        /// </summary>
        private IViewColumnEntity _viewColumnEntity;
        private string _name;
        private string _abbreviation;
        private bool _leftWpRef;
        private bool _rightWpRef;
        private bool _absolute;
        private short? _sumOfBetweenId;
        private short? _andId;
        private short _sequence;
        #endregion

        #region ctor
        /// <summary>
        /// The view column and its Column must be non-null, since both are dereferenced directly,
        /// while SumOfBetween and And may be null and become null ids.
        /// </summary>
        public ViewColumnColumnSetupViewModel(IViewColumnEntity viewColumn)
        {
            // Setup the ViewColumn
            ViewColumn = viewColumn;

            // Setup the fields
            this._name = ViewColumn.Column.Description;
            this._abbreviation = ViewColumn.Column.Abbreviation;
            // A W/P ref box starts checked only when the entity has a linked column on that side;
            // the linked column itself is not kept.
            this._leftWpRef = ViewColumn.LeftWpRefViewColumn != null;
            this._rightWpRef = ViewColumn.RightWpRefViewColumn != null;
            this._sequence = ViewColumn.Sequence;

            // Setup the absolute check box by looking at the W/P Ref - Type column in the Column column setup.
            this._absolute = ViewColumn.Column.VarianceType == VarianceType.WPAbsolute || ViewColumn.Column.VarianceType == VarianceType.WPAbsolutePercentage;

            // Setup the Sum Or Between
            var sumOfBetween = ViewColumn.Column.SumOfBetween;
            // The cast to short? gives both branches of the conditional one type, so a missing
            // SumOfBetween maps to null rather than failing to compile.
            this._sumOfBetweenId = sumOfBetween == null ? null : (short?)sumOfBetween.Id;

            // Setup the And
            var and = ViewColumn.Column.And;
            this._andId = and == null ? null : (short?)and.Id;
        }
        #endregion

        #region INotifyPropertyChanged implementation
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // With no subscribers the event is null, so the check skips raising it instead of
            // throwing.
            if (PropertyChanged != null)
            {
                PropertyChanged.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Passes the given name through unchanged, with no check that it names a property, so
        /// callers can announce changes this class does not raise itself.
        /// </summary>
        public void Refresh(string field)
        {
            OnPropertyChanged(field);
        }
        #endregion

        #region Public properties
        public IViewColumnEntity ViewColumn
        {
            get { return this._viewColumnEntity; }
            private set { this._viewColumnEntity = value; }
        }

        /// <summary>
        /// Comes from the underlying column, not the view column, and is read fresh each time.
        /// </summary>
        public short Id
        {
            get { return ViewColumn.Column.Id; }
        }

        public string Name
        {
            get
            {
                return this._name;
            }
            set
            {
                // Strings compare by value, so assigning the same text again raises no notice.
                if (this._name == value)
                {
                    return;
                }

                this._name = value;
                this.OnPropertyChanged(ViewColumnColumnSetupViewModelField.Name.ToString());
            }
        }

        public string Abbreviation
        {
            get
            {
                return this._abbreviation;
            }
            set
            {
                if (this._abbreviation == value)
                {
                    return;
                }

                this._abbreviation = value;
                this.OnPropertyChanged(ViewColumnColumnSetupViewModelField.Abbreviation.ToString());
            }
        }

        /// <summary>
        /// Empty when the column has no prior period; otherwise the end date in the short localized
        /// format. No setter raises a notice for it, so a change must be announced through Refresh.
        /// </summary>
        public string PeriodEndDate 
        {
            get { return ViewColumn.Column.PriorPeriod == null
                ? string.Empty
                : ViewColumn.Column.PriorPeriod.EndDate.ToString(Localizer.DateFormatShort); }
        }

        public bool LeftWpRef
        {
            get
            {
                return this._leftWpRef;
            }
            set
            {
                if (this._leftWpRef == value)
                {
                    return;
                }

                this._leftWpRef = value;
                this.OnPropertyChanged(ViewColumnColumnSetupViewModelField.LeftWpRef.ToString());
            }
        }

        public bool RightWpRef
        {
            get
            {
                return this._rightWpRef;
            }
            set
            {
                if (this._rightWpRef == value)
                {
                    return;
                }

                this._rightWpRef = value;
                this.OnPropertyChanged(ViewColumnColumnSetupViewModelField.RightWpRef.ToString());
            }
        }

        public bool Absolute
        {
            get
            {
                return this._absolute;
            }
            set
            {
                if (this._absolute == value)
                {
                    return;
                }

                this._absolute = value;
                this.OnPropertyChanged(ViewColumnColumnSetupViewModelField.Absolute.ToString());
            }
        }

        public short? SumOfBetweenId
        {
            get
            {
                return this._sumOfBetweenId;
            }
            set
            {
                // Nullable comparison treats two nulls as equal, so clearing an id that is already
                // null raises nothing, while 3 to null does.
                if (this._sumOfBetweenId == value)
                {
                    return;
                }

                this._sumOfBetweenId = value;
                this.OnPropertyChanged(ViewColumnColumnSetupViewModelField.SumOfBetweenId.ToString());
            }
        }

        public short? AndId
        {
            get
            {
                return this._andId;
            }
            set
            {
                if (this._andId == value)
                {
                    return;
                }

                this._andId = value;
                this.OnPropertyChanged(ViewColumnColumnSetupViewModelField.AndId.ToString());
            }
        }

        /// <summary>
        /// Starts as the entity's sequence; setting it changes only this copy.
        /// </summary>
        public short Sequence
        {
            get
            {
                return this._sequence;
            }
            set
            {
                if (this._sequence == value)
                {
                    return;
                }

                this._sequence = value;
                this.OnPropertyChanged(ViewColumnColumnSetupViewModelField.Sequence.ToString());
            }
        }
    #endregion
    }
}
