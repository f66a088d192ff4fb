// Stands in for Infragistics.Windows.Editors.XamComboEditor and ComboBoxItemsProvider (InfragisticsWPF4.Editors.v11.2),
// as the portal SDK (082) calls them: a combo editor whose items come from a shared items provider; choosing an
// item sets the editor's value to the item's ValuePath member and raises SelectedItemChanged. Draws nothing.
using System.Collections;
using System.Windows;

namespace Infragistics.Windows.Editors
{
    public partial class ComboBoxItemsProvider : DependencyObject
    {
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(
            "ItemsSource", typeof(IEnumerable), typeof(ComboBoxItemsProvider), new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty DisplayMemberPathProperty = DependencyProperty.Register(
            "DisplayMemberPath", typeof(string), typeof(ComboBoxItemsProvider), new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty ValuePathProperty = DependencyProperty.Register(
            "ValuePath", typeof(string), typeof(ComboBoxItemsProvider), new FrameworkPropertyMetadata(null));

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public string DisplayMemberPath
        {
            get { return (string)GetValue(DisplayMemberPathProperty); }
            set { SetValue(DisplayMemberPathProperty, value); }
        }

        public string ValuePath
        {
            get { return (string)GetValue(ValuePathProperty); }
            set { SetValue(ValuePathProperty, value); }
        }
    }

    public partial class XamComboEditor : TextEditorBase
    {
        public static readonly DependencyProperty ItemsProviderProperty = DependencyProperty.Register(
            "ItemsProvider", typeof(ComboBoxItemsProvider), typeof(XamComboEditor), new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register(
            "SelectedItem", typeof(object), typeof(XamComboEditor),
            new FrameworkPropertyMetadata(null, (d, e) => ((XamComboEditor)d).OnSelectedItemChanged(e.OldValue, e.NewValue)));

        public static readonly RoutedEvent SelectedItemChangedEvent = EventManager.RegisterRoutedEvent(
            "SelectedItemChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<object>), typeof(XamComboEditor));

        public ComboBoxItemsProvider ItemsProvider
        {
            get { return (ComboBoxItemsProvider)GetValue(ItemsProviderProperty); }
            set { SetValue(ItemsProviderProperty, value); }
        }

        public object SelectedItem
        {
            get { return GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }

        public event RoutedPropertyChangedEventHandler<object> SelectedItemChanged
        {
            add { AddHandler(SelectedItemChangedEvent, value); }
            remove { RemoveHandler(SelectedItemChangedEvent, value); }
        }

        /// <summary>
        /// Only SelectedItem drives Value here; setting Value never selects a matching item.
        /// ValuePath is read as one public property name, so a dotted path or an unknown name gives
        /// null.
        /// </summary>
        private void OnSelectedItemChanged(object oldItem, object newItem)
        {
            string valuePath = this.ItemsProvider == null ? null : this.ItemsProvider.ValuePath;
            this.Value = newItem == null || string.IsNullOrEmpty(valuePath) ? newItem : Member(newItem, valuePath);
            RaiseEvent(new RoutedPropertyChangedEventArgs<object>(oldItem, newItem, SelectedItemChangedEvent));
        }

        private static object Member(object item, string path)
        {
            var property = item.GetType().GetProperty(path);
            return property == null ? null : property.GetValue(item, null);
        }
    }
}
