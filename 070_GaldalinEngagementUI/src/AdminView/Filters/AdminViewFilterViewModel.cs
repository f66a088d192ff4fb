/*
 * Holds one filter condition as a grid row. FilterName and FilterValue raise PropertyChanged only
 * when the new value differs, so bound controls refresh only on real edits. Header is a plain
 * property and raises no notification.
 */
using System.ComponentModel;
using Galdalin.Engagement.UI.Annotations;

namespace Galdalin.Engagement.UI.AdminView.Filters
{
    public class AdminViewFilterViewModel : INotifyPropertyChanged
    {
        private string _filterName;
        private string _filterValue;
        private string _header;

        public string Header
        {
            get { return _header; }
            set
            {
                _header = value;
            }
        }

        public string FilterName
        {
            get
            {
                return _filterName;
            }
            set
            {
                // Strings compare by value, so assigning the same text, or null over null, returns
                // early and fires no event.
                if (_filterName == value)
                {
                    return;
                }

                _filterName = value;
                OnPropertyChanged(nameof(FilterName));
            }
        }

        public string FilterValue
        {
            get
            {
                return _filterValue;
            }
            set
            {
                if (_filterValue == value)
                {
                    return;
                }

                _filterValue = value;
                OnPropertyChanged(nameof(FilterValue));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        private void OnPropertyChanged(string propertyName)
        {
            // The null-conditional call skips raising the event when no handler is attached.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
