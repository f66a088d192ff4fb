using System.Windows;
using Infragistics.Windows.DataPresenter;

namespace MELRILIX.CommonUIFramework.Controls
{
    // This class is created to be implemented by GALDALINDataGrid UserControl for passing the column selection rules as an argument in the routedevent
    public class ColumnSelectionChangedEventArgs : RoutedEventArgs
    {
        /// <summary>
        /// Holds the list reference as passed; later changes by the caller are visible through
        /// FieldSelected.
        /// </summary>
        private readonly System.Collections.Generic.List<Field> fieldSelected;

        public ColumnSelectionChangedEventArgs(System.Collections.Generic.List<Field> fieldSelected)
        {
            // No null check, so FieldSelected may be null.
            this.fieldSelected = fieldSelected;
        }

        // Returns the Field Selected in the Pop up
        public System.Collections.Generic.List<Field> FieldSelected
        {
            get { return fieldSelected; }
        }
    }
}
