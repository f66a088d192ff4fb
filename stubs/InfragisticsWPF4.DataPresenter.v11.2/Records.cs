// Stands in for further Infragistics.Windows.DataPresenter types (InfragisticsWPF4.DataPresenter.v11.2): group-by
// records and area, record presenters, unbound fields, field lengths and sort descriptions.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Infragistics.Windows.DataPresenter
{
    public partial class RecordCollectionBase : ObservableCollection<Record>
    {
    }

    public partial class GroupByRecord : Record
    {
        private readonly RecordCollectionBase childRecords = new RecordCollectionBase();

        public GroupByRecord(FieldLayout fieldLayout, int index)
            : base(fieldLayout, index)
        {
        }

        /// <summary>
        /// Always empty in this stub, unlike the library, which fills it with the records of the
        /// group.
        /// </summary>
        public RecordCollectionBase ChildRecords
        {
            get { return childRecords; }
        }
    }

    public partial class GroupByArea : Control
    {
    }

    public partial class DataRecordCellArea : Control
    {
    }

    public partial class DataRecordPresenter : RecordPresenter
    {
    }

    public partial class UnboundField : Field
    {
        public Type DataType { get; set; }
    }

    public enum FieldLengthUnitType
    {
        Auto,
        InitialAuto,
        Pixel,
        Star
    }

    public struct FieldLength
    {
        private readonly double value;
        private readonly FieldLengthUnitType unitType;

        public FieldLength(double pixels)
            : this(pixels, FieldLengthUnitType.Pixel)
        {
        }

        public FieldLength(double value, FieldLengthUnitType unitType)
        {
            this.value = value;
            this.unitType = unitType;
        }

        public double Value { get { return value; } }

        public FieldLengthUnitType UnitType { get { return unitType; } }
    }

    public partial class FieldSortDescription
    {
        public string FieldName { get; set; }

        public Field Field { get; set; }

        public ListSortDirection Direction { get; set; }

        public bool IsGroupBy { get; set; }
    }

    public partial class FieldSortDescriptionCollection : ObservableCollection<FieldSortDescription>
    {
    }
}
