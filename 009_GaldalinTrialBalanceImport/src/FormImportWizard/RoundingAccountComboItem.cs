/*
 * Wraps one rounding-account choice for a combo box and raises PropertyChanged when its account
 * number, description or row id changes; a change to the first two also announces Text. An item of
 * type FromImportSource or New can be bound to a DataRowView. Binding subscribes to that row's
 * PropertyChanged and copies cell 0, cell 1 and the "rowid" cell into the properties. Later, the
 * item re-copies cell 0 or 1 whenever the row reports "V1" or "V2".
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Runtime.CompilerServices;
using Galdalin.TrialBalance.Data;
using Galdalin.TrialBalance.Import.Annotations;
using Galdalin.TrialBalance.Import.Helpers;

namespace Galdalin.TrialBalance.Import.FormImportWizard {
    public class RoundingAccountComboItem : INotifyPropertyChanged, IFormattable {
        /// <summary>
        /// Defaults to FromImportSource, so such an item refuses a null DataRowView.
        /// </summary>
        public RoundingAccountComboItem() : this(ItemTypes.FromImportSource) {
        }

        public RoundingAccountComboItem(ItemTypes type) {
            ItemType = type;
        }

        public ItemTypes ItemType { get; private set; }

        /// <summary>
        /// Computed from the backing fields on every read, which is why the AccountNumber and
        /// Description setters also raise "Text".
        /// </summary>
        public string Text => RoundingHelper.FormatAccountForRoundingAccountComboBox(_accountNumber, _description);

        public string AccountNumber {
            get => _accountNumber;
            set {
                // Equal strings return early, so setting the same value raises no event.
                if (value == _accountNumber)
                    return;
                _accountNumber = value;
                OnPropertyChanged();
                OnPropertyChanged("Text");
            }
        }

        public string Description {
            get => _description;
            set {
                if (value == _description)
                    return;
                _description = value;
                OnPropertyChanged();
                OnPropertyChanged("Text");
            }
        }

        public int RowId {
            get => _rowId;
            set {
                if (value == _rowId)
                    return;
                _rowId = value;
                OnPropertyChanged();
            }
        }

        public DataRowView DataRowView {
            get => _dataRowView;
            set {
                // NotSelected items reject any row, even null; FromImportSource items need a
                // non-null row; New items accept null, which unbinds the current row.
                if (ItemType == ItemTypes.NotSelected)
                    throw new ArgumentOutOfRangeException(nameof(value), "Must not set DataRowView for NotSelected");
                if (ItemType == ItemTypes.FromImportSource)
                    if (value == null)
                        throw new ArgumentOutOfRangeException(nameof(value),
                            "Must not set DataRowView to null for item derived from import source");
                // Reassigning the same instance returns here, so the handler is never subscribed
                // twice.
                if (ReferenceEquals(value, _dataRowView))
                    return;
                // Unsubscribing stops the previous row from updating this item after it is
                // replaced.
                if (_dataRowView != null)
                    _dataRowView.PropertyChanged -= _dataRowView_PropertyChanged;
                _dataRowView = value;
                if (_dataRowView != null) {
                    _dataRowView.PropertyChanged += _dataRowView_PropertyChanged;
                    // Each setter raises its own change events, so binding one row can raise up to
                    // five notifications.
                    SetAccountNumberFromDataRowView();
                    SetDescriptionFromDataRowView();
                    SetRowIdFromDataRowView();
                }
            }
        }

        /// <summary>
        /// Stays false until a row is bound; a New item returns to false when its row is set to
        /// null.
        /// </summary>
        public bool IsCreatingNewAccount => DataRowView != null;
        /// <summary>
        /// Plain auto-property, so unlike the others it raises no change notification.
        /// </summary>
        public decimal Balance { get; set; }

        public string ToString(string format, IFormatProvider formatProvider) {
            if (string.IsNullOrWhiteSpace(format))
                format = "G";
            // For example, " g " becomes "G"; every format, known or not, falls through to the
            // same text, and formatProvider is ignored.
            format = format.Trim().ToUpperInvariant();
            switch (format) {
                case "G":
                default:
                    return $"Text: {Text} RowId: {RowId}";
            }
        }

        private string _accountNumber;

        private string _description;

        private int _rowId;

        private DataRowView _dataRowView;

        public event PropertyChangedEventHandler PropertyChanged;

        private void _dataRowView_PropertyChanged(object sender, PropertyChangedEventArgs e) {
            // Only the cells behind "V1" and "V2" are re-read; a later change to the row id is not
            // picked up.
            switch (e.PropertyName) {
                case "V1":
                    SetAccountNumberFromDataRowView();
                    break;
                case "V2":
                    SetDescriptionFromDataRowView();
                    break;
            }
        }

        private void SetAccountNumberFromDataRowView() {
            AccountNumber = _dataRowView.CellAs<string>(0);
        }

        private void SetDescriptionFromDataRowView() {
            Description = _dataRowView.CellAs<string>(1);
        }

        private void SetRowIdFromDataRowView() {
            RowId = _dataRowView.CellAs<int>("rowid");
        }

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null) {
            // Copying the delegate first means an unsubscribe between the null check and Invoke
            // cannot cause a null call.
            var handler = PropertyChanged;
            handler?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public override string ToString() {
            // Returns Text alone, without the RowId that the formatted overload adds.
            return Text;
        }

        public enum ItemTypes {
            NotSelected,
            New,
            FromImportSource
        }
    }
}
