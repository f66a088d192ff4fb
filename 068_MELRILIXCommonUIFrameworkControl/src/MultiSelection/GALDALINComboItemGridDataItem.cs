using System.ComponentModel;
using System;

namespace MELRILIX.CommonUIFramework.Controls.MultiSelection
{
    /// <summary>
    /// Defines a contract for types that are used as data items in the GALDALINComboItemGrid.    
    /// </summary>
    public abstract class GALDALINComboItemGridDataItem : INotifyPropertyChanged, ILookUpDataItem
    {
        bool _isIncluded = false;
        protected Object _ID;
        protected string _DisplayName;
        protected string _SearchFieldValue;

        public GALDALINComboItemGridDataItem(bool isIncluded)
        {
            // The constructor sets the field directly, so no PropertyChanged is raised for the
            // initial value.
            this._isIncluded = isIncluded;
        }

        public bool IsIncluded
        {
            get
            {
                return _isIncluded;
            }

            set
            {
                // PropertyChanged fires on every assignment, even when the value does not change,
                // so a bulk clear notifies once for each item.
                _isIncluded = value;
                NotifyPropertyChanged("IsIncluded");
            }
        }

        /// <summary>
        /// The grid matches IDs both with Equals and by case-insensitive ToString(), so
        /// implementations need an ID whose ToString() identifies it.
        /// </summary>
        public abstract Object ID
        {
            get;
            set;
        }

        public abstract string DisplayName
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets lookup search text. This could be just a abdridged version of what display name would accomodate.
        /// </summary>
        public abstract string SearchFieldValue
        {
            get;
            set;
        }

        private void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(info));
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
