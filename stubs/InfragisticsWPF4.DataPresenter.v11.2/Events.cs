// Stands in for Infragistics.Windows.DataPresenter.Events (InfragisticsWPF4.DataPresenter.v11.2): the event
// argument classes of the data presenter's events.
using System;
using System.Windows;

namespace Infragistics.Windows.DataPresenter.Events
{
    public partial class CellActivatedEventArgs : RoutedEventArgs { }
    public partial class CellActivatingEventArgs : RoutedEventArgs { }
    public partial class CellChangedEventArgs : RoutedEventArgs { }
    public partial class CellDeactivatingEventArgs : RoutedEventArgs { }
    public partial class EditModeEndedEventArgs : RoutedEventArgs { }
    public partial class EditModeStartingEventArgs : RoutedEventArgs { }
    public partial class FieldLayoutInitializedEventArgs : RoutedEventArgs { }
    public partial class FieldPositionChangedEventArgs : RoutedEventArgs { }
    public partial class FieldPositionChangingEventArgs : RoutedEventArgs { }
    public partial class GroupingEventArgs : RoutedEventArgs { }
    public partial class RecordActivatedEventArgs : RoutedEventArgs { }
    public partial class RecordFilterChangedEventArgs : RoutedEventArgs { }
    public partial class RecordFilterDropDownPopulatingEventArgs : RoutedEventArgs { }
    public partial class RecordsDeletedEventArgs : RoutedEventArgs { }
    public partial class RecordsDeletingEventArgs : RoutedEventArgs { }
    public partial class RecordsInViewChangedEventArgs : RoutedEventArgs { }
    public partial class SelectedItemsChangedEventArgs : RoutedEventArgs { }
    public partial class SelectedItemsChangingEventArgs : RoutedEventArgs { }
    public partial class SortedEventArgs : RoutedEventArgs { }
    public partial class SortingEventArgs : RoutedEventArgs { }
    public partial class AssigningFieldLayoutToItemEventArgs : RoutedEventArgs { }
}
