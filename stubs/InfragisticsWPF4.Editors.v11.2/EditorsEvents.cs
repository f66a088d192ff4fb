// Stands in for Infragistics.Windows.Editors.Events (InfragisticsWPF4.Editors.v11.2): editor event arguments.
using System.Windows;

namespace Infragistics.Windows.Editors.Events
{
    public partial class ValueChangedEventArgs : RoutedEventArgs { }
}
