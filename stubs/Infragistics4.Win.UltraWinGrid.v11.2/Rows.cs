// Stands in for Infragistics' grid rows and cells (Infragistics4.Win.UltraWinGrid.v11.2): a row over one item of the
// bound list, its cells reading and writing that item's properties (or holding their own value in an unbound
// column), and the grid's collections of rows and selected rows/cells.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Infragistics.Win.UltraWinGrid
{
    public partial class UltraGridRow
    {
        private CellsCollection _cells;
        private bool _selected;

        internal UltraGridRow(UltraGridBand band, object listObject)
        {
            Band = band;
            ListObject = listObject;
        }

        public UltraGridBand Band { get; }

        public object ListObject { get; }

        public bool IsDataRow => ListObject != null;

        public int Index { get; internal set; }

        public bool Hidden { get; set; }

        public Appearance Appearance { get; set; } = new Appearance();

        public CellsCollection Cells => _cells ?? (_cells = new CellsCollection(this));

        public bool Selected
        {
            get => _selected;
            set
            {
                if (_selected == value) return;
                _selected = value;
                Band.Layout.Grid.OnRowSelectedChanged(this, value);
            }
        }

        public Appearance CellAppearance { get; set; } = new Appearance();

        /// <summary>
        /// Always returns true in this stub. The real Activate returns false when the activation is
        /// cancelled or fails.
        /// </summary>
        public bool Activate()
        {
            if (Band.Layout.Grid is UltraGrid grid) grid.ActiveRow = this;
            return true;
        }

        internal void Unselect() => _selected = false;
    }

    public partial class UltraGridCell
    {
        private object _value;
        private Appearance _appearance;

        internal UltraGridCell(UltraGridRow row, UltraGridColumn column)
        {
            Row = row;
            Column = column;
        }

        public UltraGridRow Row { get; }

        public UltraGridColumn Column { get; }

        public object Value
        {
            get => Column.Property != null && Row.ListObject != null ? Column.Property.GetValue(Row.ListObject) : _value;
            set
            {
                if (Column.Property != null && Row.ListObject != null)
                {
                    Column.Property.SetValue(Row.ListObject, value ?? DBNull.Value);
                    (Row.ListObject as IEditableObject)?.EndEdit();
                    Row.DataChanged = true;
                }
                else
                {
                    _value = value;
                }
            }
        }

        /// <summary>
        /// Text here is the plain Convert.ToString of the value. The real cell gives the text as
        /// displayed, after the column's format and editor.
        /// </summary>
        public string Text => Convert.ToString(Value);

        public Appearance Appearance
        {
            get => _appearance ?? (_appearance = new Appearance());
            set => _appearance = value;
        }

        public bool IsInEditMode { get; internal set; }

        public bool Activate()
        {
            Row.Activate();
            if (Row.Band.Layout.Grid is UltraGrid grid) grid.ActiveCell = this;
            return true;
        }
    }

    public class CellsCollection : IEnumerable<UltraGridCell>
    {
        private readonly UltraGridRow _row;
        private readonly Dictionary<UltraGridColumn, UltraGridCell> _cells = new Dictionary<UltraGridColumn, UltraGridCell>();

        internal CellsCollection(UltraGridRow row) { _row = row; }

        public int Count => _row.Band.Columns.Count;

        public UltraGridCell this[UltraGridColumn column]
        {
            get
            {
                if (!_cells.TryGetValue(column, out var cell)) _cells[column] = cell = new UltraGridCell(_row, column);
                return cell;
            }
        }

        public UltraGridCell this[int index] => this[_row.Band.Columns[index]];

        public UltraGridCell this[string key] => this[_row.Band.Columns[key]];

        public object[] All => this.Cast<object>().ToArray();

        public IEnumerator<UltraGridCell> GetEnumerator() => _row.Band.Columns.Select(c => this[c]).GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public partial class RowsCollection : IEnumerable<UltraGridRow>
    {
        private readonly List<UltraGridRow> _rows = new List<UltraGridRow>();

        public int Count => _rows.Count;

        public UltraGridRow this[int index] => _rows[index];

        internal void Add(UltraGridRow row) => _rows.Add(row);

        internal void Clear() => _rows.Clear();

        internal bool Contains(UltraGridRow row) => _rows.Contains(row);

        internal Dictionary<object, UltraGridRow> ToDictionary()
        {
            var byItem = new Dictionary<object, UltraGridRow>();
            foreach (var row in _rows.Where(r => r.ListObject != null)) byItem[row.ListObject] = row;
            return byItem;
        }

        public IEnumerator<UltraGridRow> GetEnumerator() => _rows.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class Selected
    {
        public SelectedRowsCollection Rows { get; } = new SelectedRowsCollection();

        public SelectedCellsCollection Cells { get; } = new SelectedCellsCollection();
    }

    public class SelectedRowsCollection : IEnumerable<UltraGridRow>
    {
        private readonly List<UltraGridRow> _rows = new List<UltraGridRow>();

        public int Count => _rows.Count;

        public UltraGridRow this[int index] => _rows[index];

        public void Add(UltraGridRow row)
        {
            if (_rows.Contains(row)) return;
            _rows.Add(row);
            row.Selected = true;
        }

        internal void Remove(UltraGridRow row)
        {
            if (_rows.Remove(row)) row.Unselect();
        }

        public void Clear()
        {
            foreach (var row in _rows) row.Unselect();
            _rows.Clear();
        }

        public IEnumerator<UltraGridRow> GetEnumerator() => _rows.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class SelectedCellsCollection : IEnumerable<UltraGridCell>
    {
        private readonly List<UltraGridCell> _cells = new List<UltraGridCell>();

        public int Count => _cells.Count;

        public void Add(UltraGridCell cell)
        {
            if (!_cells.Contains(cell)) _cells.Add(cell);
        }

        public void Clear() => _cells.Clear();

        public IEnumerator<UltraGridCell> GetEnumerator() => _cells.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class CellUIElement : UIElement
    {
        public UltraGridCell Cell { get; set; }
    }
}
