/*
 * Event arguments that carry a data item and a selected flag, and keep a separate RoutedEventArgs
 * instance alongside them.
 */
using System.Windows;
using Melrilix.CommonUIFramework.Controls.Interface;

namespace MELRILIX.CommonUIFramework.Controls.PaginationControl
{
    public class CheckBoxChangedArgs : RoutedEventArgs
    {
        /// <summary>
        /// The wrapped arguments are held apart from this object, and their RoutedEvent and Source
        /// are not copied onto it.
        /// </summary>
        private RoutedEventArgs routedEventData;
        private GaldalinPaginationForMultiSelectSource dataItem;
        private bool isSelected;

        public RoutedEventArgs RoutedEventData
        {
            get { return routedEventData; }
            set { routedEventData = value; }
        }
        public GaldalinPaginationForMultiSelectSource DataItem
        {
            get { return dataItem; }
            set { dataItem = value; }
        }
        public bool IsSelected
        {
            get { return isSelected; }
            set { isSelected = value; }
        }

        /// <summary>
        /// The base RoutedEventArgs is built with its parameterless constructor. All three values
        /// are stored through the property setters without null checks.
        /// </summary>
        public CheckBoxChangedArgs(RoutedEventArgs routedEventData, GaldalinPaginationForMultiSelectSource dataItem, bool isSelected)
        {
            this.RoutedEventData = routedEventData;
            this.DataItem = dataItem;
            this.IsSelected = isSelected;            
        }
    }
}
