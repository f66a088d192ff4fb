using System.Windows;

namespace MELRILIX.CommonUIFramework.Controls.PaginationControl
{
    /// <summary>
    /// Event argument class, store grid data parameter which is passed from out system to grid control.
    /// </summary>
    public class LoadDataGridEventArgs : RoutedEventArgs
    {
        private Melrilix.CommonUIFramework.Controls.Interface.GridDataParameter _viewParameter;
        /// <summary>
        /// RoutedEvent and ViewParameter both start null. The raiser must set RoutedEvent before
        /// RaiseEvent, which otherwise throws.
        /// </summary>
        public LoadDataGridEventArgs()
        { 
        }

        public Melrilix.CommonUIFramework.Controls.Interface.GridDataParameter ViewParameter
        {
            get
            {
                return _viewParameter;
            }
            set
            {
                _viewParameter = value;
            }
        }
    }
}
