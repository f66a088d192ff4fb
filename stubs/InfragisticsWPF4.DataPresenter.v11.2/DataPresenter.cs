// Stands in for Infragistics.Windows.DataPresenter (InfragisticsWPF4.DataPresenter.v11.2): the data presenter
// controls (XamDataGrid, XamDataPresenter), their field layouts, fields, records and cell/label presenters.
// Holds records made from the DataSource items; draws nothing of its own.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Infragistics.Windows.Controls;
using Infragistics.Windows.DataPresenter.Events;

[assembly: XmlnsDefinition("http://infragistics.com/DataPresenter", "Infragistics.Windows.DataPresenter")]
[assembly: XmlnsDefinition("http://infragistics.com/DataPresenter", "Infragistics.Windows.DataPresenter.Events")]

namespace Infragistics.Windows.DataPresenter
{
    public partial class DataPresenterBase : Control
    {
        public static readonly DependencyProperty DataSourceProperty = DependencyProperty.Register(
            "DataSource", typeof(IEnumerable), typeof(DataPresenterBase), new FrameworkPropertyMetadata(null, OnDataSourceChanged));

        public static readonly DependencyProperty FieldLayoutSettingsProperty = DependencyProperty.Register(
            "FieldLayoutSettings", typeof(FieldLayoutSettings), typeof(DataPresenterBase), new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty FieldSettingsProperty = DependencyProperty.Register(
            "FieldSettings", typeof(FieldSettings), typeof(DataPresenterBase), new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty ActiveRecordProperty = DependencyProperty.Register(
            "ActiveRecord", typeof(Record), typeof(DataPresenterBase), new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty ActiveCellProperty = DependencyProperty.Register(
            "ActiveCell", typeof(Cell), typeof(DataPresenterBase), new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty GroupByAreaLocationProperty = DependencyProperty.Register(
            "GroupByAreaLocation", typeof(GroupByAreaLocation), typeof(DataPresenterBase), new FrameworkPropertyMetadata(GroupByAreaLocation.AboveDataArea));

        public static readonly DependencyProperty ThemeProperty = DependencyProperty.Register(
            "Theme", typeof(string), typeof(DataPresenterBase), new FrameworkPropertyMetadata(null));

        private readonly FieldLayoutCollection fieldLayouts = new FieldLayoutCollection();
        private readonly RecordCollection records = new RecordCollection();
        private readonly SelectedItemHolder selectedItems = new SelectedItemHolder();

        public DataPresenterBase()
        {
            FieldLayoutSettings = new FieldLayoutSettings();
            FieldSettings = new FieldSettings();
        }

        public IEnumerable DataSource
        {
            get { return (IEnumerable)GetValue(DataSourceProperty); }
            set { SetValue(DataSourceProperty, value); }
        }

        public FieldLayoutSettings FieldLayoutSettings
        {
            get { return (FieldLayoutSettings)GetValue(FieldLayoutSettingsProperty); }
            set { SetValue(FieldLayoutSettingsProperty, value); }
        }

        public FieldSettings FieldSettings
        {
            get { return (FieldSettings)GetValue(FieldSettingsProperty); }
            set { SetValue(FieldSettingsProperty, value); }
        }

        public FieldLayoutCollection FieldLayouts
        {
            get { return fieldLayouts; }
        }

        /// <summary>A data record for each item of the data source.</summary>
        public RecordCollection Records
        {
            get { return records; }
        }

        public Record ActiveRecord
        {
            get { return (Record)GetValue(ActiveRecordProperty); }
            // Setting this leaves Record.IsActive unchanged in this stub, unlike the real
            // presenter, which marks the new active record as active.
            set { SetValue(ActiveRecordProperty, value); }
        }

        public Cell ActiveCell
        {
            get { return (Cell)GetValue(ActiveCellProperty); }
            set { SetValue(ActiveCellProperty, value); }
        }

        public GroupByAreaLocation GroupByAreaLocation
        {
            get { return (GroupByAreaLocation)GetValue(GroupByAreaLocationProperty); }
            set { SetValue(GroupByAreaLocationProperty, value); }
        }

        public string Theme
        {
            get { return (string)GetValue(ThemeProperty); }
            set { SetValue(ThemeProperty, value); }
        }

        public SelectedItemHolder SelectedItems
        {
            get { return selectedItems; }
        }

        /// <summary>Called after the records are sorted.</summary>
        protected virtual void OnSorted(SortedEventArgs e)
        {
        }

        /// <summary>Called while a field layout is chosen for a data item.</summary>
        protected virtual void OnAssigningFieldLayoutToItem(AssigningFieldLayoutToItemEventArgs e)
        {
        }

        private static void OnDataSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DataPresenterBase presenter = (DataPresenterBase)d;
            // Records are rebuilt only when DataSource itself is replaced. Changes raised by an
            // INotifyCollectionChanged source are not followed here, unlike the real presenter,
            // which updates its records when the source collection changes.
            presenter.records.Clear();
            IEnumerable items = e.NewValue as IEnumerable;
            if (items == null)
                return;
            // No fields are ever generated from an item's properties here, even when
            // AutoGenerateFields is true. A layout stays empty unless fields are added by hand,
            // and then each record's Cells has no entries. The real presenter generates fields by
            // default.
            if (presenter.fieldLayouts.Count == 0)
                presenter.fieldLayouts.Add(new FieldLayout());
            FieldLayout layout = presenter.fieldLayouts[0];
            int index = 0;
            if (layout.DataPresenter == null)
                layout.DataPresenter = presenter;
            // Every item gets the first layout, and OnAssigningFieldLayoutToItem is never called.
            // The real presenter chooses or creates a layout for each item and raises
            // AssigningFieldLayoutToItem while doing so.
            foreach (object item in items)
            {
                DataRecord record = new DataRecord(layout, item, index++);
                record.DataPresenter = presenter;
                record.ParentCollection = presenter.records;
                presenter.records.Add(record);
            }
        }
    }

    public partial class XamDataGrid : DataPresenterBase
    {
    }

    public partial class XamDataPresenter : DataPresenterBase
    {
    }

    public enum GroupByAreaLocation
    {
        Default,
        None,
        AboveDataArea,
        BelowDataArea
    }

    public partial class SelectedItemHolder
    {
        private readonly SelectedRecordCollection records = new SelectedRecordCollection();
        private readonly SelectedCellCollection cells = new SelectedCellCollection();
        private readonly SelectedFieldCollection fields = new SelectedFieldCollection();

        public SelectedRecordCollection Records { get { return records; } }

        public SelectedCellCollection Cells { get { return cells; } }

        public SelectedFieldCollection Fields { get { return fields; } }
    }

    public partial class SelectedRecordCollection : ObservableCollection<Record>
    {
    }

    public partial class SelectedCellCollection : ObservableCollection<Cell>
    {
    }

    public partial class SelectedFieldCollection : ObservableCollection<Field>
    {
    }

    public partial class FieldLayoutCollection : ObservableCollection<FieldLayout>
    {
    }

    [ContentProperty("Fields")]
    public partial class FieldLayout : DependencyObject
    {
        private readonly FieldCollection fields = new FieldCollection();

        public FieldLayout()
        {
            fields.Owner = this;
            Settings = new FieldLayoutSettings();
            FieldSettings = new FieldSettings();
        }

        public FieldCollection Fields
        {
            get { return fields; }
        }

        public FieldLayoutSettings Settings { get; set; }

        public FieldSettings FieldSettings { get; set; }

        public string Key { get; set; }

        public bool IsDefault { get; set; }

        public object Tag { get; set; }
    }

    public partial class FieldCollection : ObservableCollection<Field>
    {
        /// <summary>The field with this name, or null.</summary>
        public Field this[string name]
        {
            get
            {
                foreach (Field field in this)
                    if (field.Name == name)
                        return field;
                return null;
            }
        }

        public int IndexOf(string name)
        {
            Field field = this[name];
            return field == null ? -1 : IndexOf(field);
        }
    }

    public partial class Field : DependencyObject
    {
        public static readonly DependencyProperty VisibilityProperty = DependencyProperty.Register(
            "Visibility", typeof(Visibility), typeof(Field), new FrameworkPropertyMetadata(Visibility.Visible));

        public static readonly DependencyProperty LabelProperty = DependencyProperty.Register(
            "Label", typeof(object), typeof(Field), new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty SettingsProperty = DependencyProperty.Register(
            "Settings", typeof(FieldSettings), typeof(Field), new FrameworkPropertyMetadata(null));

        public Field()
        {
            Settings = new FieldSettings();
        }

        public Field(string name)
            : this()
        {
            Name = name;
        }

        public string Name { get; set; }

        public object Label
        {
            get { return GetValue(LabelProperty); }
            set { SetValue(LabelProperty, value); }
        }

        public Visibility Visibility
        {
            get { return (Visibility)GetValue(VisibilityProperty); }
            set { SetValue(VisibilityProperty, value); }
        }

        public FieldSettings Settings
        {
            get { return (FieldSettings)GetValue(SettingsProperty); }
            set { SetValue(SettingsProperty, value); }
        }

        public object Tag { get; set; }
    }

    public partial class FieldSettings : DependencyObject
    {
        public static readonly DependencyProperty CellValuePresenterStyleProperty = DependencyProperty.Register(
            "CellValuePresenterStyle", typeof(Style), typeof(FieldSettings), new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty LabelPresenterStyleProperty = DependencyProperty.Register(
            "LabelPresenterStyle", typeof(Style), typeof(FieldSettings), new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty EditorStyleProperty = DependencyProperty.Register(
            "EditorStyle", typeof(Style), typeof(FieldSettings), new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty CellClickActionProperty = DependencyProperty.Register(
            "CellClickAction", typeof(CellClickAction), typeof(FieldSettings), new FrameworkPropertyMetadata(CellClickAction.Default));

        public CellClickAction CellClickAction
        {
            get { return (CellClickAction)GetValue(CellClickActionProperty); }
            set { SetValue(CellClickActionProperty, value); }
        }

        public static readonly DependencyProperty LabelClickActionProperty = DependencyProperty.Register(
            "LabelClickAction", typeof(LabelClickAction), typeof(FieldSettings), new FrameworkPropertyMetadata(LabelClickAction.Default));

        public LabelClickAction LabelClickAction
        {
            get { return (LabelClickAction)GetValue(LabelClickActionProperty); }
            set { SetValue(LabelClickActionProperty, value); }
        }

        public static readonly DependencyProperty AllowEditProperty = DependencyProperty.Register(
            "AllowEdit", typeof(bool?), typeof(FieldSettings), new FrameworkPropertyMetadata());

        public bool? AllowEdit
        {
            get { return (bool?)GetValue(AllowEditProperty); }
            set { SetValue(AllowEditProperty, value); }
        }

        public static readonly DependencyProperty AllowGroupByProperty = DependencyProperty.Register(
            "AllowGroupBy", typeof(bool?), typeof(FieldSettings), new FrameworkPropertyMetadata());

        public bool? AllowGroupBy
        {
            get { return (bool?)GetValue(AllowGroupByProperty); }
            set { SetValue(AllowGroupByProperty, value); }
        }

        public static readonly DependencyProperty AllowRecordFilteringProperty = DependencyProperty.Register(
            "AllowRecordFiltering", typeof(bool?), typeof(FieldSettings), new FrameworkPropertyMetadata());

        public bool? AllowRecordFiltering
        {
            get { return (bool?)GetValue(AllowRecordFilteringProperty); }
            set { SetValue(AllowRecordFilteringProperty, value); }
        }

        public static readonly DependencyProperty CellMinWidthProperty = DependencyProperty.Register(
            "CellMinWidth", typeof(double), typeof(FieldSettings), new FrameworkPropertyMetadata(double.NaN));

        public double CellMinWidth
        {
            get { return (double)GetValue(CellMinWidthProperty); }
            set { SetValue(CellMinWidthProperty, value); }
        }

        public static readonly DependencyProperty LabelMinWidthProperty = DependencyProperty.Register(
            "LabelMinWidth", typeof(double), typeof(FieldSettings), new FrameworkPropertyMetadata(double.NaN));

        public double LabelMinWidth
        {
            get { return (double)GetValue(LabelMinWidthProperty); }
            set { SetValue(LabelMinWidthProperty, value); }
        }

        public static readonly DependencyProperty CellHeightProperty = DependencyProperty.Register(
            "CellHeight", typeof(double), typeof(FieldSettings), new FrameworkPropertyMetadata(double.NaN));

        public double CellHeight
        {
            get { return (double)GetValue(CellHeightProperty); }
            set { SetValue(CellHeightProperty, value); }
        }

        public Style CellValuePresenterStyle
        {
            get { return (Style)GetValue(CellValuePresenterStyleProperty); }
            set { SetValue(CellValuePresenterStyleProperty, value); }
        }

        public Style LabelPresenterStyle
        {
            get { return (Style)GetValue(LabelPresenterStyleProperty); }
            set { SetValue(LabelPresenterStyleProperty, value); }
        }

        public Style EditorStyle
        {
            get { return (Style)GetValue(EditorStyleProperty); }
            set { SetValue(EditorStyleProperty, value); }
        }
    }

    public partial class FieldLayoutSettings : DependencyObject
    {
        public static readonly DependencyProperty AutoGenerateFieldsProperty = DependencyProperty.Register(
            "AutoGenerateFields", typeof(bool?), typeof(FieldLayoutSettings), new FrameworkPropertyMetadata(true));

        public static readonly DependencyProperty DataRecordCellAreaStyleProperty = DependencyProperty.Register(
            "DataRecordCellAreaStyle", typeof(Style), typeof(FieldLayoutSettings), new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty RecordSelectorStyleProperty = DependencyProperty.Register(
            "RecordSelectorStyle", typeof(Style), typeof(FieldLayoutSettings), new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty HeaderLabelAreaStyleProperty = DependencyProperty.Register(
            "HeaderLabelAreaStyle", typeof(Style), typeof(FieldLayoutSettings), new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty SelectionTypeRecordProperty = DependencyProperty.Register(
            "SelectionTypeRecord", typeof(SelectionType), typeof(FieldLayoutSettings), new FrameworkPropertyMetadata(SelectionType.Default));

        public SelectionType SelectionTypeRecord
        {
            get { return (SelectionType)GetValue(SelectionTypeRecordProperty); }
            set { SetValue(SelectionTypeRecordProperty, value); }
        }

        public static readonly DependencyProperty SelectionTypeFieldProperty = DependencyProperty.Register(
            "SelectionTypeField", typeof(SelectionType), typeof(FieldLayoutSettings), new FrameworkPropertyMetadata(SelectionType.Default));

        public SelectionType SelectionTypeField
        {
            get { return (SelectionType)GetValue(SelectionTypeFieldProperty); }
            set { SetValue(SelectionTypeFieldProperty, value); }
        }

        public static readonly DependencyProperty SelectionTypeCellProperty = DependencyProperty.Register(
            "SelectionTypeCell", typeof(SelectionType), typeof(FieldLayoutSettings), new FrameworkPropertyMetadata(SelectionType.Default));

        public SelectionType SelectionTypeCell
        {
            get { return (SelectionType)GetValue(SelectionTypeCellProperty); }
            set { SetValue(SelectionTypeCellProperty, value); }
        }

        public static readonly DependencyProperty HighlightAlternateRecordsProperty = DependencyProperty.Register(
            "HighlightAlternateRecords", typeof(bool?), typeof(FieldLayoutSettings), new FrameworkPropertyMetadata());

        public bool? HighlightAlternateRecords
        {
            get { return (bool?)GetValue(HighlightAlternateRecordsProperty); }
            set { SetValue(HighlightAlternateRecordsProperty, value); }
        }

        public static readonly DependencyProperty AllowDeleteProperty = DependencyProperty.Register(
            "AllowDelete", typeof(bool?), typeof(FieldLayoutSettings), new FrameworkPropertyMetadata());

        public bool? AllowDelete
        {
            get { return (bool?)GetValue(AllowDeleteProperty); }
            set { SetValue(AllowDeleteProperty, value); }
        }

        public static readonly DependencyProperty AllowAddNewProperty = DependencyProperty.Register(
            "AllowAddNew", typeof(bool?), typeof(FieldLayoutSettings), new FrameworkPropertyMetadata());

        public bool? AllowAddNew
        {
            get { return (bool?)GetValue(AllowAddNewProperty); }
            set { SetValue(AllowAddNewProperty, value); }
        }

        public static readonly DependencyProperty AllowFieldMovingProperty = DependencyProperty.Register(
            "AllowFieldMoving", typeof(AllowFieldMoving), typeof(FieldLayoutSettings), new FrameworkPropertyMetadata(AllowFieldMoving.Default));

        public AllowFieldMoving AllowFieldMoving
        {
            get { return (AllowFieldMoving)GetValue(AllowFieldMovingProperty); }
            set { SetValue(AllowFieldMovingProperty, value); }
        }

        public static readonly DependencyProperty FilterUITypeProperty = DependencyProperty.Register(
            "FilterUIType", typeof(FilterUIType), typeof(FieldLayoutSettings), new FrameworkPropertyMetadata(FilterUIType.Default));

        public FilterUIType FilterUIType
        {
            get { return (FilterUIType)GetValue(FilterUITypeProperty); }
            set { SetValue(FilterUITypeProperty, value); }
        }

        public static readonly DependencyProperty RecordSelectorLocationProperty = DependencyProperty.Register(
            "RecordSelectorLocation", typeof(RecordSelectorLocation), typeof(FieldLayoutSettings), new FrameworkPropertyMetadata(RecordSelectorLocation.Default));

        public RecordSelectorLocation RecordSelectorLocation
        {
            get { return (RecordSelectorLocation)GetValue(RecordSelectorLocationProperty); }
            set { SetValue(RecordSelectorLocationProperty, value); }
        }

        public static readonly DependencyProperty LabelLocationProperty = DependencyProperty.Register(
            "LabelLocation", typeof(LabelLocation), typeof(FieldLayoutSettings), new FrameworkPropertyMetadata(LabelLocation.Default));

        public LabelLocation LabelLocation
        {
            get { return (LabelLocation)GetValue(LabelLocationProperty); }
            set { SetValue(LabelLocationProperty, value); }
        }

        public static readonly DependencyProperty FieldMovingMaxRowsProperty = DependencyProperty.Register(
            "FieldMovingMaxRows", typeof(int), typeof(FieldLayoutSettings), new FrameworkPropertyMetadata(0));

        public int FieldMovingMaxRows
        {
            get { return (int)GetValue(FieldMovingMaxRowsProperty); }
            set { SetValue(FieldMovingMaxRowsProperty, value); }
        }

        public bool? AutoGenerateFields
        {
            get { return (bool?)GetValue(AutoGenerateFieldsProperty); }
            set { SetValue(AutoGenerateFieldsProperty, value); }
        }

        public Style DataRecordCellAreaStyle
        {
            get { return (Style)GetValue(DataRecordCellAreaStyleProperty); }
            set { SetValue(DataRecordCellAreaStyleProperty, value); }
        }

        public Style RecordSelectorStyle
        {
            get { return (Style)GetValue(RecordSelectorStyleProperty); }
            set { SetValue(RecordSelectorStyleProperty, value); }
        }

        public Style HeaderLabelAreaStyle
        {
            get { return (Style)GetValue(HeaderLabelAreaStyleProperty); }
            set { SetValue(HeaderLabelAreaStyleProperty, value); }
        }
    }

    public partial class RecordCollection : RecordCollectionBase
    {
    }

    public abstract partial class Record : DependencyObject, Infragistics.Windows.Selection.ISelectableItem
    {
        private readonly FieldLayout fieldLayout;

        protected Record(FieldLayout fieldLayout, int index)
        {
            this.fieldLayout = fieldLayout;
            Index = index;
        }

        public FieldLayout FieldLayout
        {
            get { return fieldLayout; }
        }

        public int Index { get; private set; }

        public bool IsActive { get; set; }

        public bool IsSelected { get; set; }

        public object Tag { get; set; }
    }

    public partial class DataRecord : Record
    {
        private readonly object dataItem;
        private readonly CellCollection cells;

        public DataRecord(FieldLayout fieldLayout, object dataItem, int index)
            : base(fieldLayout, index)
        {
            this.dataItem = dataItem;
            cells = new CellCollection(this);
        }

        public object DataItem
        {
            get { return dataItem; }
        }

        public CellCollection Cells
        {
            get { return cells; }
        }

        /// <summary>The value of the data item's property of the field's name.</summary>
        public object GetCellValue(Field field)
        {
            if (dataItem == null || field == null)
                return null;
            System.ComponentModel.PropertyDescriptor property = System.ComponentModel.TypeDescriptor.GetProperties(dataItem)[field.Name];
            return property == null ? null : property.GetValue(dataItem);
        }

        public void SetCellValue(Field field, object value)
        {
            System.ComponentModel.PropertyDescriptor property = System.ComponentModel.TypeDescriptor.GetProperties(dataItem)[field.Name];
            if (property != null)
                property.SetValue(dataItem, value);
        }
    }

    public partial class CellCollection : IEnumerable<Cell>
    {
        private readonly DataRecord record;

        internal CellCollection(DataRecord record)
        {
            this.record = record;
        }

        public int Count
        {
            get { return record.FieldLayout == null ? 0 : record.FieldLayout.Fields.Count; }
        }

        public Cell this[Field field]
        {
            get { return new Cell(record, field); }
        }

        public Cell this[string fieldName]
        {
            get { return new Cell(record, record.FieldLayout.Fields[fieldName]); }
        }

        public Cell this[int index]
        {
            get { return new Cell(record, record.FieldLayout.Fields[index]); }
        }

        public IEnumerator<Cell> GetEnumerator()
        {
            if (record.FieldLayout == null)
                yield break;
            foreach (Field field in record.FieldLayout.Fields)
                yield return new Cell(record, field);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public partial class Cell
    {
        private readonly DataRecord record;
        private readonly Field field;

        public Cell(DataRecord record, Field field)
        {
            this.record = record;
            this.field = field;
        }

        public DataRecord Record
        {
            get { return record; }
        }

        public Field Field
        {
            get { return field; }
        }

        public object Value
        {
            get { return record.GetCellValue(this.field); }
            set { record.SetCellValue(this.field, value); }
        }

        public bool IsActive { get; set; }

        public bool IsSelected { get; set; }
    }

    public partial class CellValuePresenter : ContentControl
    {
        public Field Field { get; set; }

        public DataRecord Record { get; set; }

        public object Value { get; set; }

        /// <summary>The presenter shown for a cell; none is shown here, so null.</summary>
        public static CellValuePresenter FromCell(Cell cell)
        {
            return null;
        }

        /// <summary>The presenter shown for a record's cell; none is shown here, so null.</summary>
        public static CellValuePresenter FromRecordAndField(DataRecord record, Field field)
        {
            return null;
        }
    }

    public partial class LabelPresenter : DataItemPresenter
    {
    }

    public enum AllowFieldMoving { Default, Yes, No, WithinLogicalRow, WithinLogicalColumn, WithinRecord = 8, OnlyWithinCardArea = 16 }

    public enum FilterUIType { Default, FilterRecord, LabelIcons }

    public enum RecordSelectorLocation { Default, None, LeftOfCellArea, RightOfCellArea, AboveCellArea, BelowCellArea }

    public enum LabelLocation { Default, Hidden, InCells, SeparateHeader }

    public enum CellClickAction { Default, EnterEditModeIfAllowed, EditCell, SelectCell, SelectRecord }

    public enum LabelClickAction { Default, Nothing, SelectField, SortByOneFieldOnly, SortByMultipleFields, SortByOneFieldOnlyTriState, SortByMultipleFieldsTriState }
}
