// Stands in for more of Infragistics.Windows.DataPresenter (InfragisticsWPF4.DataPresenter.v11.2), as the common WPF
// controls (068) call it: the grid's events, viewable and child records, field positions and settings, record
// presenters, the group-by area and the data presenter commands. Keeps state; draws nothing.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using Infragistics.Windows.Controls;
using Infragistics.Windows.DataPresenter.Events;

namespace Infragistics.Windows.DataPresenter
{
    public partial class DataPresenterBase
    {
        public static readonly DependencyProperty AutoFitProperty = DependencyProperty.Register(
            "AutoFit", typeof(bool?), typeof(DataPresenterBase), new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty IsGroupByAreaExpandedProperty = DependencyProperty.Register(
            "IsGroupByAreaExpanded", typeof(bool), typeof(DataPresenterBase), new FrameworkPropertyMetadata(true));

        public static readonly DependencyProperty ScrollingModeProperty = DependencyProperty.Register(
            "ScrollingMode", typeof(ScrollingMode), typeof(DataPresenterBase), new FrameworkPropertyMetadata(ScrollingMode.Default));

        public static readonly DependencyProperty ReportViewProperty = DependencyProperty.Register(
            "ReportView", typeof(object), typeof(DataPresenterBase), new FrameworkPropertyMetadata(null));

        private readonly GroupByArea groupByArea = new GroupByArea();
        private RecordManager recordManager;

        public bool? AutoFit
        {
            get { return (bool?)GetValue(AutoFitProperty); }
            set { SetValue(AutoFitProperty, value); }
        }

        public bool IsGroupByAreaExpanded
        {
            get { return (bool)GetValue(IsGroupByAreaExpandedProperty); }
            set { SetValue(IsGroupByAreaExpandedProperty, value); }
        }

        public ScrollingMode ScrollingMode
        {
            get { return (ScrollingMode)GetValue(ScrollingModeProperty); }
            set { SetValue(ScrollingModeProperty, value); }
        }

        public object ReportView
        {
            get { return GetValue(ReportViewProperty); }
            set { SetValue(ReportViewProperty, value); }
        }

        public GroupByArea GroupByArea
        {
            get { return groupByArea; }
        }

        /// <summary>The field layout used for items that no other layout claims (the first one).</summary>
        public FieldLayout DefaultFieldLayout
        {
            get { return FieldLayouts.Count > 0 ? FieldLayouts[0] : null; }
            set
            {
                FieldLayouts.Remove(value);
                FieldLayouts.Insert(0, value);
            }
        }

        /// <summary>The top-level records that are not collapsed.</summary>
        public ViewableRecordCollection ViewableRecords
        {
            get
            {
                ViewableRecordCollection viewable = new ViewableRecordCollection();
                foreach (Record record in Records)
                {
                    if (record.Visibility == Visibility.Visible)
                        viewable.Add(record);
                }
                return viewable;
            }
        }

        public RecordManager RecordManager
        {
            get
            {
                if (recordManager == null)
                    recordManager = new RecordManager(this);
                return recordManager;
            }
        }

        /// <summary>The scroll state of the record area; none while no record area is shown.</summary>
        public IScrollInfo ScrollInfo
        {
            // Always null in this stub; in Infragistics it is the scroll state of the shown record
            // panel.
            get { return null; }
        }

        public object ActiveDataItem
        {
            get
            {
                DataRecord record = ActiveRecord as DataRecord;
                return record == null ? null : record.DataItem;
            }
        }

        public event EventHandler<CellActivatedEventArgs> CellActivated;
        public event EventHandler<CellActivatingEventArgs> CellActivating;
        public event EventHandler<CellChangedEventArgs> CellChanged;
        public event EventHandler<CellDeactivatingEventArgs> CellDeactivating;
        public event EventHandler<EditModeStartingEventArgs> EditModeStarting;
        public event EventHandler<FieldLayoutInitializedEventArgs> FieldLayoutInitialized;
        public event EventHandler<FieldPositionChangedEventArgs> FieldPositionChanged;
        public event EventHandler<FieldPositionChangingEventArgs> FieldPositionChanging;
        public event EventHandler<RecordActivatedEventArgs> RecordActivated;
        public event EventHandler<RecordFilterDropDownPopulatingEventArgs> RecordFilterDropDownPopulating;
        public event EventHandler<RecordsDeletingEventArgs> RecordsDeleting;
        public event EventHandler<RecordsInViewChangedEventArgs> RecordsInViewChanged;
        public event EventHandler<SelectedItemsChangedEventArgs> SelectedItemsChanged;
        public event EventHandler<SelectedItemsChangingEventArgs> SelectedItemsChanging;
        public event EventHandler<SortedEventArgs> Sorted;

        /// <summary>
        /// This and BringCellIntoView do nothing in this stub, whereas Infragistics scrolls the
        /// grid to show the record or cell.
        /// </summary>
        public void BringRecordIntoView(Record record)
        {
        }

        public void BringCellIntoView(Cell cell)
        {
        }

        /// <summary>Runs a data presenter command on this grid.</summary>
        public bool ExecuteCommand(RoutedCommand command)
        {
            // Only CellFirstOverall is carried out here. Every other command does nothing and
            // returns false, whereas Infragistics runs each of the DataPresenterCommands.
            if (command == DataPresenterCommands.CellFirstOverall)
            {
                DataRecord first = null;
                foreach (Record record in Records)
                {
                    first = record as DataRecord;
                    if (first != null)
                        break;
                }
                if (first == null || first.FieldLayout == null || first.FieldLayout.Fields.Count == 0)
                    return false;
                ActiveRecord = first;
                ActiveCell = first.Cells[0];
                return true;
            }
            return false;
        }

        /// <summary>The field widths, visibilities and sort order, as a string LoadCustomizations reads back.</summary>
        public string SaveCustomizations()
        {
            // One tab-separated line of name, visibility and width per field, with no sort order.
            // Infragistics saves an XML string instead.
            System.Text.StringBuilder text = new System.Text.StringBuilder();
            foreach (FieldLayout layout in FieldLayouts)
            {
                foreach (Field field in layout.Fields)
                    text.Append(field.Name).Append('\t').Append(field.Visibility).Append('\t').Append(field.Width).Append('\n');
            }
            return text.ToString();
        }

        public void LoadCustomizations(string customizations)
        {
            // Reads only the lines SaveCustomizations writes, not the XML of Infragistics. A
            // visibility that is not a Visibility name throws, and a width that is not a number
            // leaves the width as it was.
            if (string.IsNullOrEmpty(customizations))
                return;
            foreach (string line in customizations.Split('\n'))
            {
                string[] parts = line.Split('\t');
                if (parts.Length < 3)
                    continue;
                foreach (FieldLayout layout in FieldLayouts)
                {
                    Field field = layout.Fields[parts[0]];
                    if (field == null)
                        continue;
                    field.Visibility = (Visibility)Enum.Parse(typeof(Visibility), parts[1]);
                    double width;
                    if (double.TryParse(parts[2], out width))
                        field.Width = new FieldLength(width);
                }
            }
        }
    }

    public enum ScrollingMode { Default, Deferred, DeferredWithScrollTips, Immediate }

    public enum RecordType { DataRecord, ExpandableFieldRecord, FilterRecord, GroupByField, GroupByFieldLayout, SummaryRecord }

    public enum FieldGroupByMode { Default, Date, FirstCharacter, First2Characters, First3Characters, First4Characters, Month, OutlookDate, Quarter, Text, Value, Year }

    public enum CellContentAlignment { Default, LabelOnly, ValueOnly, LabelAboveValueAlignLeft, LabelAboveValueAlignCenter, LabelAboveValueAlignRight, LabelAboveValueStretch, LabelBelowValueAlignLeft, LabelBelowValueAlignCenter, LabelBelowValueAlignRight, LabelBelowValueStretch, LabelLeftOfValueAlignTop, LabelLeftOfValueAlignMiddle, LabelLeftOfValueAlignBottom, LabelLeftOfValueStretch, LabelRightOfValueAlignTop, LabelRightOfValueAlignMiddle, LabelRightOfValueAlignBottom, LabelRightOfValueStretch }

    public static partial class DataPresenterCommands
    {
        public static readonly RoutedCommand CellFirstOverall = new RoutedCommand("CellFirstOverall", typeof(DataPresenterCommands));
    }

    public partial class RecordManager
    {
        private readonly DataPresenterBase dataPresenter;
        private readonly DataRecordCollection sorted = new DataRecordCollection();

        public RecordManager(DataPresenterBase dataPresenter)
        {
            this.dataPresenter = dataPresenter;
        }

        public DataRecord CurrentAddRecord { get; set; }

        /// <summary>The records in their current (unsorted here) order.</summary>
        public RecordCollectionBase Current
        {
            get { return dataPresenter.Records; }
        }

        /// <summary>The data records in their current order.</summary>
        public DataRecordCollection Sorted
        {
            get
            {
                // Not sorted in this stub. The data records are refilled in stored order into one
                // shared collection on each read, so a collection returned earlier changes too.
                // Infragistics keeps them in sort order.
                sorted.Clear();
                foreach (Record record in dataPresenter.Records)
                {
                    if (record is DataRecord)
                        sorted.Add((DataRecord)record);
                }
                return sorted;
            }
        }
    }

    public partial class ViewableRecordCollection : RecordCollectionBase
    {
    }

    public partial class GroupByRecordCollection : RecordCollectionBase
    {
    }

    public partial class ExpandableFieldRecordCollection : RecordCollectionBase
    {
        public new ExpandableFieldRecord this[int index]
        {
            get { return (ExpandableFieldRecord)base[index]; }
        }
    }

    public partial class DataRecordCollection : ObservableCollection<DataRecord>
    {
    }

    public partial class Record
    {
        public static readonly DependencyProperty VisibilityProperty = DependencyProperty.Register(
            "Visibility", typeof(Visibility), typeof(Record), new FrameworkPropertyMetadata(Visibility.Visible));

        public Visibility Visibility
        {
            get { return (Visibility)GetValue(VisibilityProperty); }
            set { SetValue(VisibilityProperty, value); }
        }

        public bool IsFixed { get; set; }

        public bool IsExpanded { get; set; }

        public Record ParentRecord { get; set; }

        public RecordCollectionBase ParentCollection { get; set; }

        public DataPresenterBase DataPresenter { get; set; }

        /// <summary>The closest data record above this one.</summary>
        public DataRecord ParentDataRecord
        {
            get
            {
                Record parent = ParentRecord;
                while (parent != null && !(parent is DataRecord))
                    parent = parent.ParentRecord;
                return (DataRecord)parent;
            }
        }

        public virtual RecordType RecordType
        {
            get { return RecordType.DataRecord; }
        }

        public virtual bool HasChildren
        {
            get { return false; }
        }

        /// <summary>The child records that are visible.</summary>
        public virtual RecordCollectionBase ViewableChildRecords
        {
            get { return new ViewableRecordCollection(); }
        }

        /// <summary>Position among the visible records of its collection.</summary>
        public int VisibleIndex
        {
            get
            {
                if (Visibility != Visibility.Visible)
                    return -1;
                if (ParentCollection == null)
                    return Index;
                int visibleIndex = 0;
                foreach (Record record in ParentCollection)
                {
                    if (record == this)
                        return visibleIndex;
                    if (record.Visibility == Visibility.Visible)
                        visibleIndex++;
                }
                return -1;
            }
        }

        protected static RecordCollectionBase VisibleOf(IEnumerable<Record> records)
        {
            ViewableRecordCollection viewable = new ViewableRecordCollection();
            foreach (Record record in records)
            {
                if (record.Visibility == Visibility.Visible)
                    viewable.Add(record);
            }
            return viewable;
        }
    }

    public partial class DataRecord
    {
        private readonly ExpandableFieldRecordCollection childRecords = new ExpandableFieldRecordCollection();

        public ExpandableFieldRecordCollection ChildRecords
        {
            get { return childRecords; }
        }

        public override bool HasChildren
        {
            get { return childRecords.Count > 0; }
        }

        public override RecordCollectionBase ViewableChildRecords
        {
            get { return VisibleOf(childRecords); }
        }

        /// <summary>Position of the data item in the data source.</summary>
        public int DataItemIndex
        {
            // Equal to Index in this stub; in Infragistics the two differ once the records are
            // sorted.
            get { return Index; }
        }

        /// <summary>The cell's value as text.</summary>
        public string GetCellText(Field field)
        {
            object value = GetCellValue(field);
            return value == null ? string.Empty : value.ToString();
        }
    }

    public partial class GroupByRecord
    {
        public string Description { get; set; }

        public int NestingDepth { get; set; }

        public override RecordType RecordType
        {
            get { return RecordType.GroupByField; }
        }

        public override bool HasChildren
        {
            get { return childRecords.Count > 0; }
        }

        public override RecordCollectionBase ViewableChildRecords
        {
            get { return VisibleOf(childRecords); }
        }
    }

    public partial class ExpandableFieldRecord : Record
    {
        private readonly RecordCollectionBase childRecords = new RecordCollectionBase();

        public ExpandableFieldRecord(FieldLayout fieldLayout, int index)
            : base(fieldLayout, index)
        {
        }

        public RecordCollectionBase ChildRecords
        {
            get { return childRecords; }
        }

        public override RecordType RecordType
        {
            get { return RecordType.ExpandableFieldRecord; }
        }

        public override bool HasChildren
        {
            get { return childRecords.Count > 0; }
        }

        public override RecordCollectionBase ViewableChildRecords
        {
            get { return VisibleOf(childRecords); }
        }
    }

    public partial class FilterRecord : DataRecord
    {
        public FilterRecord(FieldLayout fieldLayout, int index)
            : base(fieldLayout, null, index)
        {
        }

        public override RecordType RecordType
        {
            get { return RecordType.FilterRecord; }
        }
    }

    /// <summary>Where a field sits in the layout's grid of cells.</summary>
    public partial class FieldPosition
    {
        public FieldPosition(int column, int row, int columnSpan, int rowSpan)
        {
            Column = column;
            Row = row;
            ColumnSpan = columnSpan;
            RowSpan = rowSpan;
        }

        public int Column { get; private set; }

        public int Row { get; private set; }

        public int ColumnSpan { get; private set; }

        public int RowSpan { get; private set; }
    }

    public partial class Field
    {
        private FieldPosition actualPosition;

        public Field(string name, object label)
            : this(name)
        {
            Label = label;
        }

        public FieldLength Width { get; set; }

        public Type DataType { get; set; }

        public bool IsExpandable { get; set; }

        public bool IsExpandableResolved
        {
            get { return IsExpandable; }
        }

        public bool IsGroupBy { get; set; }

        public bool IsPrimary { get; set; }

        public FieldLayout Owner { get; set; }

        public SortStatus SortStatus { get; set; }

        public bool HasSettings
        {
            get { return Settings != null; }
        }

        /// <summary>Position of the field in its owner's field list.</summary>
        public int Index
        {
            get { return Owner == null ? -1 : Owner.Fields.IndexOf(this); }
        }

        public double CellWidthResolved
        {
            // NaN unless Width is in pixels, with no look at field settings or layout, both of
            // which Infragistics also resolves a width from.
            get { return Width.UnitType == FieldLengthUnitType.Pixel ? Width.Value : double.NaN; }
        }

        /// <summary>Where the field is shown: by default its column is its index.</summary>
        public FieldPosition ActualPosition
        {
            get { return actualPosition ?? new FieldPosition(Math.Max(Index, 0), 0, 1, 1); }
            set { actualPosition = value; }
        }
    }

    public partial class FieldSettings
    {
        public FieldSettings()
        {
            CellWidth = double.NaN;
            LabelWidth = double.NaN;
            LabelHeight = double.NaN;
            CellMaxWidth = double.NaN;
            LabelMaxWidth = double.NaN;
        }

        public bool? AllowResize { get; set; }

        public CellContentAlignment CellContentAlignment { get; set; }

        public double CellMaxWidth { get; set; }

        public double CellWidth { get; set; }

        public double LabelMaxWidth { get; set; }

        public double LabelWidth { get; set; }

        public double LabelHeight { get; set; }

        public Type EditorType { get; set; }

        public FieldGroupByMode GroupByMode { get; set; }

        public TextWrapping? LabelTextWrapping { get; set; }
    }

    public partial class FieldCollection
    {
        internal FieldLayout Owner { get; set; }

        /// <summary>A field added to a layout's fields belongs to that layout.</summary>
        protected override void InsertItem(int index, Field item)
        {
            base.InsertItem(index, item);
            if (item != null && Owner != null)
                item.Owner = Owner;
        }
    }

    public partial class FieldLayout
    {
        private readonly FieldSortDescriptionCollection sortedFields = new FieldSortDescriptionCollection();

        public string Description { get; set; }

        public DataPresenterBase DataPresenter { get; set; }

        public FieldSortDescriptionCollection SortedFields
        {
            get { return sortedFields; }
        }
    }

    public partial class FieldSortDescription
    {
        public FieldSortDescription()
        {
        }

        public FieldSortDescription(string fieldName, ListSortDirection direction, bool isGroupBy)
        {
            FieldName = fieldName;
            Direction = direction;
            IsGroupBy = isGroupBy;
        }
    }

    public partial class FieldSortDescriptionCollection
    {
        /// <summary>The sort description of the field.</summary>
        public FieldSortDescription this[Field field]
        {
            get
            {
                int index = IndexOf(field);
                return index < 0 ? null : this[index];
            }
        }

        /// <summary>Removes the sort descriptions that do not group.</summary>
        public void ClearNonGroupByFields()
        {
            for (int i = Count - 1; i >= 0; i--)
            {
                if (!this[i].IsGroupBy)
                    RemoveAt(i);
            }
        }

        /// <summary>Whether the field is among the sorted fields.</summary>
        public bool Contains(Field field)
        {
            return IndexOf(field) >= 0;
        }

        public int IndexOf(Field field)
        {
            for (int i = 0; i < Count; i++)
            {
                if (this[i].Field == field || (field != null && this[i].FieldName == field.Name))
                    return i;
            }
            return -1;
        }
    }

    public partial class CellValuePresenter
    {
        public static readonly DependencyProperty BorderHoverBrushProperty = DependencyProperty.Register(
            "BorderHoverBrush", typeof(Brush), typeof(CellValuePresenter), new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty IsActiveProperty = DependencyProperty.Register(
            "IsActive", typeof(bool), typeof(CellValuePresenter), new FrameworkPropertyMetadata(false));

        public DataPresenterBase DataPresenter { get; set; }

        public Infragistics.Windows.Editors.ValueEditor Editor { get; set; }

        public bool IsActive
        {
            get { return (bool)GetValue(IsActiveProperty); }
            set { SetValue(IsActiveProperty, value); }
        }
    }

    public partial class LabelPresenter
    {
        public DataPresenterBase DataPresenter { get; set; }
    }

    public partial class DataRecordCellArea
    {
        public static readonly DependencyProperty BackgroundAlternateProperty = DependencyProperty.Register(
            "BackgroundAlternate", typeof(Brush), typeof(DataRecordCellArea), new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty BackgroundSelectedProperty = DependencyProperty.Register(
            "BackgroundSelected", typeof(Brush), typeof(DataRecordCellArea), new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty BorderSelectedBrushProperty = DependencyProperty.Register(
            "BorderSelectedBrush", typeof(Brush), typeof(DataRecordCellArea), new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty IsActiveProperty = DependencyProperty.Register(
            "IsActive", typeof(bool), typeof(DataRecordCellArea), new FrameworkPropertyMetadata(false));

        public bool IsActive
        {
            get { return (bool)GetValue(IsActiveProperty); }
            set { SetValue(IsActiveProperty, value); }
        }
    }

    public partial class RecordPresenter : ContentControl
    {
        public Record Record { get; set; }

        public bool IsActive
        {
            get { return Record != null && Record.IsActive; }
            set
            {
                if (Record != null)
                    Record.IsActive = value;
            }
        }
    }

    public partial class DataRecordPresenter : RecordPresenter
    {
        public DataRecord DataRecord
        {
            get { return Record as DataRecord; }
        }
    }

    public partial class DataItemPresenter : ContentControl
    {
        public Field Field { get; set; }
    }

    public partial class GroupByAreaFieldLabel : ContentControl
    {
        public Field Field { get; set; }
    }

    public partial class GroupByArea
    {
        private readonly ObservableCollection<Field> groupedFieldLabels = new ObservableCollection<Field>();

        public ObservableCollection<Field> GroupedFieldLabels
        {
            get { return groupedFieldLabels; }
        }
    }

    public partial class SelectedItemHolder : System.Collections.IEnumerable
    {
        /// <summary>The selected records, then cells, then fields.</summary>
        public System.Collections.IEnumerator GetEnumerator()
        {
            foreach (Record record in Records)
                yield return record;
            foreach (Cell cell in Cells)
                yield return cell;
            foreach (Field field in Fields)
                yield return field;
        }
    }
}

namespace Infragistics.Windows.DataPresenter.Events
{
    public partial class AssigningFieldLayoutToItemEventArgs
    {
        public FieldLayout FieldLayout { get; set; }
    }

    public partial class CellActivatingEventArgs
    {
        public Cell Cell { get; set; }

        public bool Cancel { get; set; }
    }

    public partial class CellChangedEventArgs
    {
        public Cell Cell { get; set; }
    }

    public partial class EditModeStartingEventArgs
    {
        public Cell Cell { get; set; }

        public bool Cancel { get; set; }
    }

    public partial class FieldLayoutInitializedEventArgs
    {
        public FieldLayout FieldLayout { get; set; }
    }

    public partial class FieldPositionChangedEventArgs
    {
        public Field Field { get; set; }
    }

    public partial class FieldPositionChangingEventArgs
    {
        public Field Field { get; set; }

        public bool Cancel { get; set; }
    }

    public partial class RecordActivatedEventArgs
    {
        public Record Record { get; set; }
    }

    public partial class RecordFilterDropDownPopulatingEventArgs
    {
        private readonly ObservableCollection<object> dropDownItems = new ObservableCollection<object>();

        public ObservableCollection<object> DropDownItems
        {
            get { return dropDownItems; }
        }
    }

    public partial class RecordsDeletingEventArgs
    {
        public bool Cancel { get; set; }
    }

    public partial class SelectedItemsChangingEventArgs
    {
        public SelectedItemHolder NewSelection { get; set; }

        public bool Cancel { get; set; }
    }

    public partial class SortedEventArgs
    {
        public FieldSortDescription SortDescription { get; set; }
    }

    public partial class SortingEventArgs
    {
        public bool Cancel { get; set; }
    }
}

namespace Infragistics.Windows.DataPresenter
{
    public partial class DataPresenterBase
    {
        public event EventHandler<GroupingEventArgs> Grouping;
        public event EventHandler<EditModeEndedEventArgs> EditModeEnded;
        public event EventHandler<RecordFilterChangedEventArgs> RecordFilterChanged;
        public event EventHandler<SortingEventArgs> Sorting;
    }

    public partial class RecordFilter
    {
        private readonly ObservableCollection<object> conditions = new ObservableCollection<object>();

        public Field Field { get; set; }

        public ObservableCollection<object> Conditions
        {
            get { return conditions; }
        }
    }
}

namespace Infragistics.Windows.DataPresenter.Events
{
    public partial class GroupingEventArgs
    {
        public FieldSortDescription[] Groups { get; set; }
    }

    public partial class RecordFilterChangedEventArgs
    {
        public RecordFilter RecordFilter { get; set; }
    }

    public partial class SortingEventArgs
    {
        public FieldSortDescription SortDescription { get; set; }
    }
}
