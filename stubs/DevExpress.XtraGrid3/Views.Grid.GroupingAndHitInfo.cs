// Stands in for the vendor grid's grouping, sorting, filter options, hit info and mouse events that the
// knowledge-coach services part's diagnostic grid (036, KCGridControl) calls (DevExpress.XtraGrid, .Columns,
// .Views.Grid, .Views.Grid.ViewInfo, DevExpress.Data). The stand-in shows a flat table: it draws no group rows, so
// every shown row is a data row without a parent group row. Called members only.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.Data
{
    public enum UnboundColumnType { Bound, Integer, Decimal, DateTime, String, Boolean, Object }
}

namespace DevExpress.XtraGrid
{
    public enum ColumnGroupInterval { Default, Value, Date, DateMonth, DateYear, DateRange, Alphabetical, DisplayText }

    public partial class GridControl
    {
        private int _updateCount;

        /// <summary>Holds back repainting until the matching EndUpdate.</summary>
        public void BeginUpdate()
        {
            if (_updateCount++ == 0) _table.SuspendLayout();
        }

        public void EndUpdate()
        {
            if (_updateCount > 0 && --_updateCount == 0)
            {
                _table.ResumeLayout();
                _table.Invalidate();
            }
        }

        /// <summary>Passes the shown table's clicks, mouse-downs and mouse-ups on to the main grid view, at this control's coordinates.</summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            _table.MouseDown += (s, e) => { var view = MainView as DevExpress.XtraGrid.Views.Grid.GridView; if (view != null) view.RaiseMouseDown(ToGrid(e)); };
            _table.MouseUp += (s, e) => { var view = MainView as DevExpress.XtraGrid.Views.Grid.GridView; if (view != null) view.RaiseMouseUp(ToGrid(e)); };
            _table.MouseClick += (s, e) => { var view = MainView as DevExpress.XtraGrid.Views.Grid.GridView; if (view != null) view.RaiseClick(ToGrid(e)); };
            _table.MouseDoubleClick += (s, e) => { var view = MainView as DevExpress.XtraGrid.Views.Grid.GridView; if (view != null) view.RaiseDoubleClick(ToGrid(e)); };
        }

        private MouseEventArgs ToGrid(MouseEventArgs e)
        {
            return new MouseEventArgs(e.Button, e.Clicks, e.X + _table.Left, e.Y + _table.Top, e.Delta);
        }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public enum FilterPopupMode { Default, List, CheckedList, Date, DateSmart, Excel }

    public partial class OptionsColumnFilter
    {
        public FilterPopupMode FilterPopupMode { get; set; }
    }

    public partial class OptionsColumn
    {
        private bool _allowMove = true;
        public bool AllowMove { get { return _allowMove; } set { _allowMove = value; } }
    }

    public partial class GridColumn
    {
        private int _groupIndex = -1;
        public DevExpress.Data.UnboundColumnType UnboundType { get; set; }
        public ColumnGroupInterval GroupInterval { get; set; }
        /// <summary>The column's place among the grouping columns; -1 when the view is not grouped by it.</summary>
        public int GroupIndex { get { return _groupIndex; } set { _groupIndex = value; } }
    }

    public partial class GridColumnCollection
    {
        public void Insert(int index, GridColumn column) { column.View = _view; List.Insert(index, column); }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public partial class ViewOptionsFilter
    {
        private bool _allowFilterEditor = true;
        public bool AllowFilterEditor { get { return _allowFilterEditor; } set { _allowFilterEditor = value; } }
    }

    public partial class GridOptionsView
    {
        private bool _showGroupExpandCollapseButtons = true;
        public bool ShowGroupExpandCollapseButtons { get { return _showGroupExpandCollapseButtons; } set { _showGroupExpandCollapseButtons = value; } }
    }

    public partial class GridView
    {
        private readonly ViewOptionsFilter _optionsFilter = new ViewOptionsFilter();
        private int _sortCount;

        public ViewOptionsFilter OptionsFilter { get { return _optionsFilter; } }

        public event MouseEventHandler MouseUp;
        public event EventHandler Click;
        public event EventHandler DoubleClick;

        /// <summary>Holds back re-sorting and regrouping until the matching EndSort.</summary>
        public void BeginSort() { _sortCount++; BeginUpdate(); }

        public void EndSort()
        {
            if (_sortCount == 0) return;
            _sortCount--;
            EndUpdate();
        }

        /// <summary>The stand-in shows no group rows, so there is nothing to expand.</summary>
        public void ExpandAllGroups() { }

        public void ExpandGroupRow(int rowHandle) { }

        /// <summary>The group row a row belongs to; rows of the stand-in's flat table have none.</summary>
        public int GetParentRowHandle(int rowHandle) { return InvalidRowHandle; }

        public GridHitInfo CalcHitInfo(int x, int y) { return CalcHitInfo(new Point(x, y)); }

        internal void RaiseMouseUp(MouseEventArgs e) { if (MouseUp != null) MouseUp(this, e); }
        internal void RaiseClick(MouseEventArgs e) { if (Click != null) Click(this, e); }
        internal void RaiseDoubleClick(MouseEventArgs e) { if (DoubleClick != null) DoubleClick(this, e); }
    }
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public partial class GridHitInfo
    {
        /// <summary>True when the point is on a row (a data row: the stand-in shows no group rows).</summary>
        public bool InRow { get { return HitTest == GridHitTest.RowCell || HitTest == GridHitTest.Row; } }
    }
}
