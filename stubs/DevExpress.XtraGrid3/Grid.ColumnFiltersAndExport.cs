// Stand-in for the vendor's grid library (DevExpress.XtraGrid): what the binder deletion list (033_QuaneDor) calls
// besides the other files here: column filters (the view shows only the rows every column filter lets through),
// display formats, check-box row selection options, the layout saved to / restored from XML (columns' visibility,
// width and order), the focused view, the row count of a view and its export to a tab-separated file.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
    public partial class ColumnFilterInfo
    {
        public ColumnFilterInfo(ColumnFilterType type, object value, string filterString, string displayText)
            : this(filterString ?? string.Empty, displayText ?? string.Empty, value, type) { }
        public ColumnFilterInfo(string filterString, string displayText)
            : this(filterString ?? string.Empty, displayText ?? string.Empty, null, ColumnFilterType.Custom) { }
    }

    public partial class GridControl
    {
        public BaseView FocusedView { get { return MainView; } }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public partial class GridColumn
    {
        private ColumnFilterInfo _filterInfo = ColumnFilterInfo.Empty;
        private readonly FormatInfo _displayFormat = new FormatInfo();

        public FormatInfo DisplayFormat { get { return _displayFormat; } }
        public int MinWidth { get; set; }

        /// <summary>The column's filter; setting it refilters the view's rows.</summary>
        public ColumnFilterInfo FilterInfo
        {
            get { return _filterInfo; }
            set { _filterInfo = value ?? ColumnFilterInfo.Empty; GridView view = View as GridView; if (view != null) view.ApplyColumnFilters(); }
        }

        public void ClearFilter() { FilterInfo = ColumnFilterInfo.Empty; }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public enum ShowFilterPanelMode { Default, ShowAlways, Never }

    public abstract partial class BaseView
    {
        /// <summary>The rows the view shows (after its filters).</summary>
        public int RowCount { get { ColumnView view = this as ColumnView; return view == null ? 0 : view.RowCount; } }

        /// <summary>Writes the shown rows of the visible columns to the file, tab-separated, with a header line.</summary>
        public void ExportToXls(string filePath)
        {
            ColumnView view = this as ColumnView;
            DataView rows = view == null ? null : view.DataSource as DataView;
            List<GridColumn> columns = new List<GridColumn>();
            if (view != null) foreach (GridColumn column in view.Columns) if (column.Visible) columns.Add(column);
            columns.Sort(delegate (GridColumn a, GridColumn b) { return a.VisibleIndex.CompareTo(b.VisibleIndex); });
            StringBuilder text = new StringBuilder();
            text.AppendLine(string.Join("\t", columns.Select(c => c.GetCaption()).ToArray()));
            if (rows != null)
                foreach (DataRowView row in rows)
                    text.AppendLine(string.Join("\t", columns.Select(c => row.Row.Table.Columns.Contains(c.FieldName) ? Convert.ToString(row[c.FieldName]) : string.Empty).ToArray()));
            File.WriteAllText(filePath, text.ToString());
        }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public enum GridMultiSelectMode { RowSelect, CellSelect, CheckBoxRowSelect }

    public partial class GridOptionsSelection
    {
        public int CheckBoxSelectorColumnWidth { get; set; }
        public GridMultiSelectMode MultiSelectMode { get; set; }
        public bool ResetSelectionClickOutsideCheckboxSelector { get; set; }
    }

    public partial class GridOptionsView
    {
        public ShowFilterPanelMode ShowFilterPanelMode { get; set; }
    }

    public partial class GridOptionsLayout : BaseOptions
    {
        public GridOptionsLayout() { StoreDataSettings = true; StoreVisualOptions = true; }
        public bool StoreDataSettings { get; set; }
        public bool StoreVisualOptions { get; set; }
    }

    public partial class GridView
    {
        private readonly GridOptionsLayout _optionsLayout = new GridOptionsLayout();
        public GridOptionsLayout OptionsLayout { get { return _optionsLayout; } }

        public event EventHandler ColumnFilterChanged;
        public event KeyEventHandler KeyDown;
        public event KeyEventHandler KeyUp;

        /// <summary>Shows only the rows that every column's filter lets through, then raises ColumnFilterChanged.</summary>
        internal void ApplyColumnFilters()
        {
            List<string> filters = new List<string>();
            foreach (GridColumn column in Columns)
                if (!string.IsNullOrEmpty(column.FilterInfo.FilterString)) filters.Add("(" + column.FilterInfo.FilterString + ")");
            DataView view = DataSource as DataView;
            if (view != null) view.RowFilter = string.Join(" AND ", filters.ToArray());
            if (GridControl != null) GridControl.RefreshDataSource();
            EventHandler handler = ColumnFilterChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }


        /// <summary>Writes the columns' layout (field, visibility, width, order) as XML.</summary>
        public void SaveLayoutToStream(Stream stream)
        {
            XElement root = new XElement("GridLayout");
            foreach (GridColumn column in Columns)
                root.Add(new XElement("Column", new XAttribute("FieldName", column.FieldName), new XAttribute("Visible", column.Visible),
                    new XAttribute("Width", column.Width), new XAttribute("VisibleIndex", column.VisibleIndex)));
            new XDocument(root).Save(stream);
        }

        /// <summary>Restores a layout written by SaveLayoutToStream; columns the file does not name keep theirs.</summary>
        public void RestoreLayoutFromXml(string xmlFile)
        {
            XDocument document = XDocument.Load(xmlFile);
            foreach (XElement element in document.Root.Elements("Column"))
            {
                GridColumn column = Columns[(string)element.Attribute("FieldName")];
                if (column == null) continue;
                column.Width = (int)element.Attribute("Width");
                column.VisibleIndex = (int)element.Attribute("VisibleIndex");
                column.Visible = (bool)element.Attribute("Visible");
            }
        }
    }
}
