// Stand-in for the vendor's grid library: the row navigation, sort and print appearance members that 088
// (MasterListsLib) calls.
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DevExpress.Data;
using DevExpress.Utils;

namespace DevExpress.XtraGrid.Columns
{
    /// <summary>A column the view sorts by, and its direction.</summary>
    public class GridColumnSortInfo
    {
        public GridColumnSortInfo(GridColumn column, ColumnSortOrder sortOrder) { Column = column; SortOrder = sortOrder; }
        public GridColumn Column { get; private set; }
        public ColumnSortOrder SortOrder { get; private set; }
    }

    /// <summary>The view's sort columns: they sort the view's rows (its DataView) in the order given.</summary>
    public class GridColumnSortInfoCollection : List<GridColumnSortInfo>
    {
        private readonly DevExpress.XtraGrid.Views.Base.ColumnView m_view;
        public GridColumnSortInfoCollection(DevExpress.XtraGrid.Views.Base.ColumnView view) { m_view = view; }

        public new void AddRange(IEnumerable<GridColumnSortInfo> items)
        {
            base.AddRange(items);
            DataView data = m_view.DataSource as DataView;
            if (data != null)
                data.Sort = string.Join(", ", this.Where(s => s.SortOrder != ColumnSortOrder.None)
                    .Select(s => "[" + s.Column.FieldName + "]" + (s.SortOrder == ColumnSortOrder.Descending ? " DESC" : " ASC")));
        }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridViewPrintAppearances
    {
        public GridViewPrintAppearances() { Row = new AppearanceObject(); }
        public AppearanceObject Row { get; private set; }
    }

    public partial class GridOptionsSelection
    {
        public bool UseIndicatorForSelection { get; set; }
    }

    public partial class GridView
    {
        private readonly GridViewPrintAppearances _appearancePrint = new GridViewPrintAppearances();
        private DevExpress.XtraGrid.Columns.GridColumnSortInfoCollection _sortInfo;

        public GridViewPrintAppearances AppearancePrint { get { return _appearancePrint; } }
        public DevExpress.XtraGrid.Columns.GridColumnSortInfoCollection SortInfo
        {
            get { return _sortInfo ?? (_sortInfo = new DevExpress.XtraGrid.Columns.GridColumnSortInfoCollection(this)); }
        }

        /// <summary>True when the focused row is the first row (or there is none).</summary>
        public bool IsFirstRow { get { return RowCount == 0 || FocusedRowHandle <= 0; } }
        /// <summary>True when the focused row is the last row (or there is none).</summary>
        public bool IsLastRow { get { return RowCount == 0 || FocusedRowHandle >= RowCount - 1; } }

        /// <summary>Focuses the next row; stays on the last one.</summary>
        public void MoveNext() { if (!IsLastRow) FocusedRowHandle = FocusedRowHandle < 0 ? 0 : FocusedRowHandle + 1; }
    }
}
