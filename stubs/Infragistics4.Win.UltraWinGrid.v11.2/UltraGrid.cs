// Stands in for Infragistics' UltraGridBase and UltraGrid (Infragistics4.Win.UltraWinGrid.v11.2): plain Controls that
// bind to a data source (DataTable, DataView, DataSet (its first table unless a DataMember names one), BindingSource,
// UltraDataSource, list), bind the band's columns to the item properties (keeping design-time columns of the same
// key), make one row per list item, keep the rows in step with the list, track the active row/cell and the selection,
// and raise InitializeLayout, InitializeRow and AfterRowActivate. They draw nothing of their own.
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
    public abstract partial class UltraGridBase : Control, ISupportInitialize
    {
        private object _dataSource;
        private string _dataMember = string.Empty;
        private IBindingList _boundList;

        protected UltraGridBase()
        {
            DisplayLayout = new UltraGridLayout(this);
            Rows = new RowsCollection();
        }

        public UltraGridLayout DisplayLayout { get; }

        public RowsCollection Rows { get; }

        public event InitializeLayoutEventHandler InitializeLayout;

        public event InitializeRowEventHandler InitializeRow;

        public event UIElementEventHandler MouseEnterElement;

        public event UIElementEventHandler MouseLeaveElement;

        public object DataSource
        {
            get => _dataSource;
            set { _dataSource = value; Rebind(); }
        }

        public string DataMember
        {
            get => _dataMember;
            set { _dataMember = value ?? string.Empty; Rebind(); }
        }

        public void SetDataBinding(object dataSource, string dataMember)
        {
            _dataSource = dataSource;
            _dataMember = dataMember ?? string.Empty;
            Rebind();
        }

        /// <summary>
        /// Both do nothing in this stub. The real grid holds back its layout work between BeginInit
        /// and EndInit.
        /// </summary>
        public void BeginInit() { }

        public void EndInit() { }

        /// <summary>
        /// Nothing in this stub calls these two, since it has no UI elements. The real grid raises
        /// the events as the mouse crosses its elements.
        /// </summary>
        protected virtual void OnMouseEnterElement(UIElementEventArgs e) => MouseEnterElement?.Invoke(this, e);

        protected virtual void OnMouseLeaveElement(UIElementEventArgs e) => MouseLeaveElement?.Invoke(this, e);

        /// <summary>The bound list: a DataSet's table named by DataMember (its first when none), a list source's list, a list.</summary>
        private IList BoundList()
        {
            if (_dataSource is DataSet dataSet)
            {
                var table = _dataMember.Length == 0 ? (dataSet.Tables.Count > 0 ? dataSet.Tables[0] : null) : dataSet.Tables[_dataMember];
                return table?.DefaultView;
            }

            return _dataSource is IListSource listSource ? listSource.GetList() : _dataSource as IList;
        }

        private static PropertyDescriptorCollection ItemProperties(IList list)
        {
            if (list is ITypedList typed) return typed.GetItemProperties(null);
            if (list.Count > 0 && list[0] != null) return TypeDescriptor.GetProperties(list[0]);
            var indexer = list.GetType().GetProperty("Item", new[] { typeof(int) });
            return indexer == null || indexer.PropertyType == typeof(object)
                ? PropertyDescriptorCollection.Empty
                : TypeDescriptor.GetProperties(indexer.PropertyType);
        }

        internal void Rebind()
        {
            if (_boundList != null) _boundList.ListChanged -= OnListChanged;
            _boundList = null;
            var columns = DisplayLayout.Bands[0].Columns;
            foreach (var column in columns) column.Property = null;
            var list = BoundList();
            if (list != null)
            {
                foreach (PropertyDescriptor property in ItemProperties(list))
                {
                    (columns.Exists(property.Name) ? columns[property.Name] : columns.Add(property.Name, property.DisplayName)).Property = property;
                }

                _boundList = list as IBindingList;
                if (_boundList != null) _boundList.ListChanged += OnListChanged;
            }

            LoadRows();
            InitializeLayout?.Invoke(this, new InitializeLayoutEventArgs(DisplayLayout));
        }

        protected virtual bool IsRowSynchronizationSuspended => false;

        private void OnListChanged(object sender, ListChangedEventArgs e)
        {
            if (!IsRowSynchronizationSuspended && e.ListChangedType != ListChangedType.ItemChanged) LoadRows();
        }

        protected void LoadRows()
        {
            var list = BoundList();
            var band = DisplayLayout.Bands[0];
            var previous = Rows.ToDictionary();
            Rows.Clear();
            if (list != null)
            {
                foreach (var item in list)
                {
                    if (item == null || !previous.TryGetValue(item, out var row) || row.Band != band) row = new UltraGridRow(band, item);
                    row.Index = Rows.Count;
                    Rows.Add(row);
                    InitializeRow?.Invoke(this, new InitializeRowEventArgs(row, previous.ContainsValue(row)));
                }
            }

            OnRowsLoaded(previous.Values.Where(r => !Rows.Contains(r)));
        }

        protected virtual void OnRowsLoaded(System.Collections.Generic.IEnumerable<UltraGridRow> removed) { }

        internal virtual void OnRowSelectedChanged(UltraGridRow row, bool selected) { }
    }

    public partial class UltraGrid : UltraGridBase
    {
        private UltraGridRow _activeRow;
        private int _updateCount;

        public Selected Selected { get; } = new Selected();

        public event EventHandler AfterRowActivate;

        public UltraGridRow ActiveRow
        {
            get => _activeRow;
            set
            {
                if (ReferenceEquals(_activeRow, value)) return;
                UpdateRow(_activeRow);
                _activeRow = value;
                if (ActiveCell != null && !ReferenceEquals(ActiveCell.Row, value)) ActiveCell = null;
                AfterRowActivate?.Invoke(this, EventArgs.Empty);
            }
        }

        public UltraGridCell ActiveCell { get; set; }

        public bool IsUpdating => _updateCount > 0;

        /// <summary>
        /// Only counted here, as the stub paints nothing. The real grid suspends painting until the
        /// matching EndUpdate.
        /// </summary>
        public void BeginUpdate() => _updateCount++;

        public void EndUpdate()
        {
            if (_updateCount > 0) _updateCount--;
        }

        public bool RowSynchronizationSuspended { get; private set; }

        protected override bool IsRowSynchronizationSuspended => RowSynchronizationSuspended;

        public void SuspendRowSynchronization() => RowSynchronizationSuspended = true;

        public void ResumeRowSynchronization()
        {
            RowSynchronizationSuspended = false;
            LoadRows();
        }

        public bool SummaryUpdatesSuspended { get; private set; }

        public void SuspendSummaryUpdates() => SummaryUpdatesSuspended = true;

        /// <summary>
        /// The argument is ignored here and no summaries exist. The real grid recalculates its
        /// summaries when the argument is true.
        /// </summary>
        public void ResumeSummaryUpdates(bool recalculate) => SummaryUpdatesSuspended = false;

        protected override void OnRowsLoaded(System.Collections.Generic.IEnumerable<UltraGridRow> removed)
        {
            foreach (var gone in removed) Selected.Rows.Remove(gone);
            if (_activeRow != null && !Rows.Contains(_activeRow)) ActiveRow = null;
        }

        internal override void OnRowSelectedChanged(UltraGridRow row, bool selected)
        {
            if (selected) Selected.Rows.Add(row); else Selected.Rows.Remove(row);
        }
    }

    public partial class UltraGridLayout
    {
        internal UltraGridLayout(UltraGridBase grid)
        {
            Grid = grid;
            Bands = new BandsCollection(this);
            BandsSerializer = new BandsSerializer(this);
        }

        public UltraGridBase Grid { get; }

        public BandsCollection Bands { get; }

        public BandsSerializer BandsSerializer { get; }

        public UltraGridOverride Override { get; } = new UltraGridOverride();

        public System.Drawing.Color DefaultSelectedBackColor { get; set; }

        public System.Drawing.Color DefaultSelectedForeColor { get; set; }

        public ScrollBounds ScrollBounds { get; set; }

        public ScrollStyle ScrollStyle { get; set; }

        public AutoFitStyle AutoFitStyle { get; set; }

        public TabNavigation TabNavigation { get; set; }

        public int MaxColScrollRegions { get; set; }

        public int MaxRowScrollRegions { get; set; }
    }

    public class BandsCollection : IEnumerable
    {
        private UltraGridBand _band;
        private readonly UltraGridLayout _layout;

        internal BandsCollection(UltraGridLayout layout)
        {
            _layout = layout;
            Set(new UltraGridBand("Band 0", -1));
        }

        internal void Set(UltraGridBand band)
        {
            band.Layout = _layout;
            _band = band;
        }

        /// <summary>
        /// There is always one band here, so a DataSet's relations give no child bands. The real
        /// grid adds a band for each relation level.
        /// </summary>
        public int Count => 1;

        public UltraGridBand this[int index] => index == 0 ? _band : throw new ArgumentOutOfRangeException(nameof(index));

        public IEnumerator GetEnumerator() { yield return _band; }
    }

    /// <summary>Takes the band a designer laid out (with its columns) as the layout's band.</summary>
    public class BandsSerializer
    {
        private readonly BandsCollection _bands;

        private readonly UltraGridLayout _layout;

        internal BandsSerializer(UltraGridLayout layout)
        {
            _layout = layout;
            _bands = layout.Bands;
        }

        /// <summary>Takes the band and binds its columns to the data source already set, if any.</summary>
        public void Add(UltraGridBand band)
        {
            _bands.Set(band);
            if (_layout.Grid.DataSource != null) _layout.Grid.Rebind();
        }
    }

    public partial class UltraGridBand
    {
        public UltraGridBand(string key, int parentIndex)
        {
            Key = key;
            Columns = new ColumnsCollection(this);
        }

        public string Key { get; }

        public UltraGridLayout Layout { get; internal set; }

        public ColumnsCollection Columns { get; }

        public UltraGridOverride Override { get; } = new UltraGridOverride();

        public bool ColHeadersVisible { get; set; } = true;

        public int Index => 0;
    }

    public partial class UltraGridOverride
    {
        public Appearance CellAppearance { get; set; }

        public Appearance HeaderAppearance { get; set; }

        public Appearance RowAppearance { get; set; }

        public Appearance ActiveRowAppearance { get; set; } = new Appearance();

        public Appearance SelectedRowAppearance { get; set; }

        public HeaderStyle HeaderStyle { get; set; }

        public CellClickAction CellClickAction { get; set; }

        public AllowColSizing AllowColSizing { get; set; }

        public AllowColMoving AllowColMoving { get; set; }

        public AllowColSwapping AllowColSwapping { get; set; }

        public UIElementBorderStyle BorderStyleCell { get; set; }

        public UIElementBorderStyle BorderStyleRow { get; set; }

        public DefaultableBoolean RowSelectors { get; set; }

        public SelectType SelectTypeCell { get; set; }

        public SelectType SelectTypeCol { get; set; }

        public SelectType SelectTypeRow { get; set; }
    }

    public delegate void InitializeLayoutEventHandler(object sender, InitializeLayoutEventArgs e);

    public class InitializeLayoutEventArgs : EventArgs
    {
        public InitializeLayoutEventArgs(UltraGridLayout layout) { Layout = layout; }

        public UltraGridLayout Layout { get; }
    }

    public delegate void InitializeRowEventHandler(object sender, InitializeRowEventArgs e);

    public class InitializeRowEventArgs : EventArgs
    {
        public InitializeRowEventArgs(UltraGridRow row, bool reInitialize)
        {
            Row = row;
            ReInitialize = reInitialize;
        }

        public UltraGridRow Row { get; }

        public bool ReInitialize { get; }
    }

    public enum PerformAutoSizeType { None, VisibleRows, AllRowsInBand }

    public enum ScrollBounds { ScrollToLastItem, ScrollToFill }

    public enum ScrollStyle { Default, Deferred, Immediate }

    public enum AutoFitStyle { None, ResizeAllColumns, ExtendLastColumn }

    public enum TabNavigation { NextCell, NextControl, NextControlOnLastCell }

    public enum CellClickAction { Default, Edit, RowSelect, CellSelect, EditAndSelectText }

    public enum AllowColSizing { Default, None, Free, Synchronized }

    public enum AllowColMoving { Default, NotAllowed, WithinBand, WithinGroup }

    public enum AllowColSwapping { Default, NotAllowed, WithinBand, WithinGroup }

    public enum SelectType { Default, None, Single, Extended, SingleAutoDrag, ExtendedAutoDrag }

    public enum Activation { AllowEdit, ActivateOnly, NoEdit, Disabled }

    public enum LoadStyle { PreloadRows, LoadOnDemand }
}
