// Stands in for more of Infragistics.Controls.Editors (InfragisticsWPF4.Controls.Editors.XamComboEditor.v11.2), as
// the multi-column combo editors of the common WPF controls (068) call it: the items made from the items source,
// the selected items, the drop-down, the columns and the editor's text box.
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Infragistics.Controls.Editors
{
    public enum FilterMode { FilterOnPrimaryColumnOnly, FilterOnAllColumns }

    public enum CustomValueEnteredActions { Ignore, Allow }

    public partial class XamMultiColumnComboEditor : INotifyPropertyChanged
    {
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(
            "ItemsSource", typeof(IEnumerable), typeof(XamMultiColumnComboEditor), new FrameworkPropertyMetadata(null, OnItemsSourceChanged));

        /// <summary>
        /// SelectedItem and SelectedItems are never kept in step in this stub, unlike the
        /// Infragistics editor.
        /// </summary>
        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register(
            "SelectedItem", typeof(object), typeof(XamMultiColumnComboEditor), new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty IsDropDownOpenProperty = DependencyProperty.Register(
            "IsDropDownOpen", typeof(bool), typeof(XamMultiColumnComboEditor), new FrameworkPropertyMetadata(false, OnIsDropDownOpenChanged));

        private readonly ObservableCollection<ComboRow> items = new ObservableCollection<ComboRow>();
        private readonly ObservableCollection<object> selectedItems = new ObservableCollection<object>();
        private readonly ComboColumnCollection columns = new ComboColumnCollection();

        public event PropertyChangedEventHandler PropertyChanged;

        public event EventHandler DropDownOpened;

        public event EventHandler DropDownClosed;

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        /// <summary>A row for each item of the items source.</summary>
        public ObservableCollection<ComboRow> Items
        {
            get { return items; }
        }

        public ObservableCollection<object> SelectedItems
        {
            get { return selectedItems; }
        }

        public object SelectedItem
        {
            get { return GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }

        public bool IsDropDownOpen
        {
            get { return (bool)GetValue(IsDropDownOpenProperty); }
            set { SetValue(IsDropDownOpenProperty, value); }
        }

        public ComboColumnCollection Columns
        {
            get { return columns; }
        }

        public FilterMode FilterMode { get; set; }

        public bool AllowMultipleSelection { get; set; }

        public bool AutoGenerateColumns { get; set; }

        public double MaxDropDownHeight { get; set; }

        public bool AllowDropDownResizing { get; set; }

        public CustomValueEnteredActions CustomValueEnteredAction { get; set; }

        public Visibility SelectedItemsResetButtonVisibility { get; set; }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        private static void OnItemsSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            XamMultiColumnComboEditor editor = (XamMultiColumnComboEditor)d;
            // Rows are built once per new source, and later changes inside the source are not
            // followed, unlike the Infragistics editor.
            editor.items.Clear();
            IEnumerable source = e.NewValue as IEnumerable;
            if (source == null)
                return;
            foreach (object item in source)
                editor.items.Add(new ComboRow(item));
        }

        private static void OnIsDropDownOpenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            XamMultiColumnComboEditor editor = (XamMultiColumnComboEditor)d;
            EventHandler handler = (bool)e.NewValue ? editor.DropDownOpened : editor.DropDownClosed;
            if (handler != null)
                handler(editor, EventArgs.Empty);
        }
    }

    public partial class ComboRow
    {
        public ComboRow()
        {
        }

        public ComboRow(object data)
        {
            Data = data;
        }

        /// <summary>The item of the items source that the row shows.</summary>
        public object Data { get; private set; }

        public bool IsFocused { get; set; }

        public bool IsMouseOver { get; set; }
    }

    public partial class ComboColumn
    {
        public string Key { get; set; }

        public object HeaderText { get; set; }

        public double MinimumWidth { get; set; }

        public Style CellStyle { get; set; }
    }

    public partial class TextComboColumn : ComboColumn
    {
    }

    public partial class ComboColumnCollection : ObservableCollection<ComboColumn>
    {
    }
}

namespace Infragistics.Controls.Editors.Primitives
{
    public partial class SpecializedTextBox : TextBox
    {
    }
}
