// Stand-in for the vendor's grid library (DevExpress.XtraGrid*): what the backup/restore wizard's pages (039)
// call besides the other files: look-and-feel, tooltips, view appearances, clipboard options, selection events,
// hit testing and column fitting. Only the members called; the shown table is the plain one of GridControl.cs.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.LookAndFeel;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid
{
    public partial class GridControl
    {
        private readonly UserLookAndFeel _lookAndFeel = new UserLookAndFeel();
        public UserLookAndFeel LookAndFeel { get { return _lookAndFeel; } }
        public ToolTipController ToolTipController { get; set; }
        /// <summary>The view shown at a point of the control: this grid has one view.</summary>
        public BaseView GetViewAt(Point point) { return MainView; }
        /// <summary>Lays out the grid now rather than when it is first shown.</summary>
        public void ForceInitialize() { ApplyColumns(); }
        internal void UnselectTableRow(int rowIndex) { if (rowIndex >= 0 && rowIndex < _table.Rows.Count) _table.Rows[rowIndex].Selected = false; }
        /// <summary>The row of the shown table's cell under a point of this control, or -1.</summary>
        internal int HitTestRowCell(Point point)
        {
            DataGridView.HitTestInfo hit = _table.HitTest(point.X - _table.Left, point.Y - _table.Top);
            return hit.Type == DataGridViewHitTestType.Cell ? hit.RowIndex : -1;
        }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public partial class GridColumn
    {
        public int MaxWidth { get; set; }
        /// <summary>Sets the width to fit the caption, kept within MaxWidth when that is set.</summary>
        public void BestFit()
        {
            int width = TextRenderer.MeasureText(GetCaption(), Control.DefaultFont).Width + 16;
            Resize(width);
        }
        public void Resize(int width)
        {
            if (MaxWidth > 0 && width > MaxWidth) width = MaxWidth;
            Width = width;
        }
    }

    public partial class GridColumnCollection
    {
        public GridColumn ColumnByFieldName(string fieldName) { return this[fieldName]; }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public enum ScrollBarPresence { Unknown, Calculate, Visible, Hidden }

    public abstract partial class BaseView
    {
        /// <summary>Builds the columns again from the grid's data.</summary>
        public void PopulateColumns() { if (GridControl != null) SetDataSource(GridControl.DataSource); }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public enum DrawFocusRectStyle { None, CellFocus, RowFocus, RowFullFocus }

    public partial class GridViewAppearances
    {
        public GridViewAppearances()
        {
            FocusedCell = new AppearanceObject();
            FocusedRow = new AppearanceObject();
            SelectedRow = new AppearanceObject();
            Row = new AppearanceObject();
        }
        public AppearanceObject FocusedCell { get; private set; }
        public AppearanceObject FocusedRow { get; private set; }
        public AppearanceObject SelectedRow { get; private set; }
        public AppearanceObject Row { get; private set; }
    }

    public class GridOptionsClipboard
    {
        public DefaultBoolean AllowCopy { get; set; }
        public DevExpress.Export.ClipboardMode ClipboardMode { get; set; }
        public DefaultBoolean CopyColumnHeaders { get; set; }
    }

    public partial class GridOptionsSelection
    {
        public bool EnableAppearanceFocusedRow { get; set; }
        public bool EnableAppearanceFocusedCell { get; set; }
        public bool EnableAppearanceHideSelection { get; set; }
    }

    public partial class GridView
    {
        private readonly GridViewAppearances _appearance = new GridViewAppearances();
        private readonly GridViewAppearances _paintAppearance = new GridViewAppearances();
        private readonly GridOptionsClipboard _optionsClipboard = new GridOptionsClipboard();

        public GridViewAppearances Appearance { get { return _appearance; } }
        public GridViewAppearances PaintAppearance { get { return _paintAppearance; } }
        public GridOptionsClipboard OptionsClipboard { get { return _optionsClipboard; } }
        public DrawFocusRectStyle FocusRectStyle { get; set; }
        public event DevExpress.Data.SelectionChangedEventHandler SelectionChanged;
        public event MouseEventHandler MouseMove;

        /// <summary>True when the view shows no rows.</summary>
        public bool IsEmpty { get { return RowCount == 0; } }
        public DevExpress.XtraGrid.Views.Base.ViewInfo.BaseViewInfo GetViewInfo() { return ViewInfo; }

        public GridHitInfo CalcHitInfo(Point point)
        {
            GridHitInfo info = new GridHitInfo();
            info.RowHandle = GridControl == null ? -1 : GridControl.HitTestRowCell(point);
            info.HitTest = info.RowHandle >= 0 ? GridHitTest.RowCell : GridHitTest.None;
            info.Column = info.RowHandle >= 0 ? Columns[GridControl.HitTestFieldName(point)] : null;
            return info;
        }

        public void BestFitColumns() { foreach (GridColumn column in Columns) column.BestFit(); }

        public void SelectAll()
        {
            for (int i = 0; i < RowCount; i++) SelectRow(i);
            RaiseSelectionChanged();
        }

        public void UnselectRow(int rowHandle)
        {
            if (GridControl != null) GridControl.UnselectTableRow(rowHandle);
            RaiseSelectionChanged();
        }

        protected void RaiseSelectionChanged()
        {
            if (SelectionChanged != null) SelectionChanged(this, new DevExpress.Data.SelectionChangedEventArgs());
        }
    }
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    using DevExpress.XtraGrid.Views.Base;

    public enum GridHitTest { None, RowCell, Row, Column, ColumnButton, EmptyRow, GroupPanel }

    public partial class GridViewInfo : DevExpress.XtraGrid.Views.Base.ViewInfo.BaseViewInfo
    {
        /// <summary>Whether the view shows a horizontal scroll bar (stand-in: not worked out).</summary>
        public ScrollBarPresence HScrollBarPresence { get { return ScrollBarPresence.Unknown; } }
    }

    public partial class GridHitInfo
    {
        public GridHitTest HitTest { get; set; }
    }
}
