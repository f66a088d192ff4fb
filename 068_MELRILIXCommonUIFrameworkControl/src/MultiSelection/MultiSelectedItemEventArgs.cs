using System;

namespace MELRILIX.CommonUIFramework.Controls.MultiSelection
{
    /// <summary>
    /// Event that is raised when an item otehr than the combo box is clicked
    /// </summary>
    public class MultiSelectedItemEventArgs : EventArgs
    {
        /// <summary>
        /// SelectedDataItemExtended always holds the item passed in. SelectedDataItem is set only
        /// when that item is a GALDALINComboItemGridDataItem, and stays null for other ILookUpDataItem
        /// implementations.
        /// </summary>
        ILookUpDataItem _selectedDataItemExtended;
        GALDALINComboItemGridDataItem _selectedDataItem;
        bool _isNavigationOnly;

        /// <summary>
        /// Get or set the lookup data item
        /// </summary>
        public ILookUpDataItem SelectedDataItemExtended
        {
            get { return _selectedDataItemExtended; }
            set { _selectedDataItemExtended = value; }
        }

        /// <summary>
        /// Get or set the combo grid data item
        /// </summary>
        public GALDALINComboItemGridDataItem SelectedDataItem
        {
            get { return _selectedDataItem; }
            set { _selectedDataItem = value; }
        }

        /// <summary>
        /// Gets or sets whether the item selection is just for navigation only 
        /// without having to modify the UI with the selected value
        /// </summary>
        public bool IsNavigationOnly
        {
            get { return _isNavigationOnly; }
            set { _isNavigationOnly = value; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="gridDataItem"></param>
        public MultiSelectedItemEventArgs(ILookUpDataItem gridDataItem, bool isNavigationOnly)
        {
            _selectedDataItemExtended = gridDataItem;
            _isNavigationOnly = isNavigationOnly;

            // A null item fails this check too, so both item fields stay null.
            if (gridDataItem is GALDALINComboItemGridDataItem)
                _selectedDataItem = (GALDALINComboItemGridDataItem)gridDataItem;
        }
    }
}
