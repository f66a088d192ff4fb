// Stand-in for the vendor's grid library (DevExpress.XtraGrid.Views.Grid): what the first commit's GridView
// partial (123_DevExpressXtraGridViewsGrid/src/GridView.cs, GridView.EventsAndVisualClientUpdates.cs) uses but does not declare: its fields,
// event keys and the members it calls, the option groups, event arguments and view info. Called members only.
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.Customization;
using DevExpress.XtraGrid.Views.Grid.Handler;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.Grid
{
    public partial class GridView
    {
        private static readonly object calcPreviewText = new object(), calcRowHeight = new object(), cellMerge = new object(),
            columnWidthChanged = new object(), customColumnGroup = new object(), customDrawCell = new object(),
            customDrawColumnHeader = new object(), customDrawFooter = new object(), customDrawFooterCell = new object(),
            customDrawGroupPanel = new object(), customDrawGroupRow = new object(), customDrawRowFooter = new object(),
            customDrawRowFooterCell = new object(), customDrawRowIndicator = new object(), customDrawRowPreview = new object(),
            customRowCellEdit = new object(), customSummaryCalculate = new object(), customSummaryExists = new object(),
            dragObjectDrop = new object(), dragObjectOver = new object(), dragObjectStart = new object(),
            gridMenuItemClick = new object(), groupLevelStyle = new object(), groupRowCollapsed = new object(),
            groupRowCollapsing = new object(), groupRowExpanded = new object(), groupRowExpanding = new object(),
            hideCustomizationForm = new object(), leftCoordChanged = new object(), masterRowCollapsed = new object(),
            masterRowCollapsing = new object(), masterRowEmpty = new object(), masterRowExpanded = new object(),
            masterRowExpanding = new object(), masterRowGetChildList = new object(), masterRowGetLevelDefaultView = new object(),
            masterRowGetRelationCount = new object(), masterRowGetRelationDisplayCaption = new object(),
            masterRowGetRelationName = new object(), rowCellStyle = new object(), rowStyle = new object(),
            showCustomizationForm = new object(), showGridMenu = new object(), topRowChanged = new object();

        private readonly GridOptionsHint _optionsHint = new GridOptionsHint();
        private readonly GridOptionsDetail _optionsDetail = new GridOptionsDetail();
        private readonly GridOptionsCustomization _optionsCustomization = new GridOptionsCustomization();
        private readonly GridOptionsNavigation _optionsNavigation = new GridOptionsNavigation();
        private readonly GridOptionsMenu _optionsMenu = new GridOptionsMenu();
        private readonly GridOptionsPrint _optionsPrint = new GridOptionsPrint();
        private readonly ViewStyles viewStyles = new ViewStyles();
        private readonly GroupSummarySortInfoCollection groupSummarySortInfo = new GroupSummarySortInfoCollection();
        private readonly RowCellStyleEventArgs styleEventArgs = new RowCellStyleEventArgs();
        private readonly MasterRowEmptyEventArgs isMasterRowEmptyEventArgs = new MasterRowEmptyEventArgs();
        private readonly AppearanceObject rowAppearance = new AppearanceObject();

        private int fixedLineWidth = 2, indicatorWidth = -1, columnPanelRowHeight = -1, rowSeparatorHeight = 0, footerPanelHeight = -1;
        private int rowHeight = -1, groupRowHeight = -1, previewLineCount = -1, bestFitMaxRowCount = -1, defaultRelationIndex = 0;
        private int previewFieldHandle = -1, leftCoord = 0, topRowIndex = 0;
        private ScrollVisibility horzScrollVisibility = ScrollVisibility.Auto, vertScrollVisibility = ScrollVisibility.Auto;
        private string groupFormat = "{0}: [#image]{1} {2}", childGridLevelName = "", vertScrollTipFieldName = "", previewFieldName = "";
        private string groupPanelText = "", newItemRowText = "";
        private GroupFooterShowMode groupFooterShowMode = GroupFooterShowMode.VisibleIfExpanded;
        private Rectangle customizationFormBounds = Rectangle.Empty;
        private CustomizationForm customizationForm;
        private GridColumn fFocusedColumn;

        public GridView()
        {
            ViewInfo = new GridViewInfo(this);
            Handler = new GridHandler(this);
        }

        protected override ColumnViewOptionsBehavior CreateOptionsBehavior() { return new GridOptionsBehavior(); }
        protected override ColumnViewOptionsSelection CreateOptionsSelection() { return new GridOptionsSelection(); }
        protected override ColumnViewOptionsView CreateOptionsView() { return new GridOptionsView(); }

        public GridViewInfo ViewInfo { get; private set; }
        public GridState State { get; protected set; }
        public int TopRowIndex { get { return topRowIndex; } set { VisualClientUpdateRowIndexes(value); } }

        /// <summary>The appearance of a shown row: the plain one as the RowStyle handlers leave it.</summary>
        internal AppearanceObject GetRowAppearance(int rowHandle) { return RaiseGetRowStyle(rowHandle, rowAppearance); }

        /// <summary>The full width of the visible columns, in pixels.</summary>
        protected virtual int CalcHScrollRange()
        {
            int width = 0;
            foreach (GridColumn column in Columns) if (column.Visible) width += column.Width;
            return width;
        }
        /// <summary>
        /// This stub's body is empty, so no scrolling happens. In DevExpress, this method scrolls
        /// the view horizontally to bring the column into view.
        /// </summary>
        protected virtual void MakeColumnVisible(GridColumn column) { }
        protected virtual void UpdateCellViewInfo(int rowHandle, GridColumn column, Point pt) { }
        /// <summary>
        /// This stub's body is empty, so scroll bars are never recalculated here. DevExpress
        /// updates their ranges and visibility.
        /// </summary>
        protected virtual void UpdateScrollBars() { }
        protected virtual void InvalidateFooter() { if (GridControl != null) GridControl.RefreshRows(); }
        protected virtual void DoLeftCoordChanged() { EventHandler h = (EventHandler)Events[leftCoordChanged]; if (h != null) h(this, EventArgs.Empty); }
        /// <summary>The detail level of a row: the stand-in has no master-detail levels.</summary>
        protected virtual object GetDetailInfo(int rowHandle, bool allowCreate) { return null; }
        protected virtual BaseView GetLevelDefault(int rowHandle, int relationIndex, out string caption)
        {
            MasterRowGetLevelDefaultViewEventArgs e = new MasterRowGetLevelDefaultViewEventArgs(rowHandle, relationIndex);
            MasterRowGetLevelDefaultViewEventHandler h = (MasterRowGetLevelDefaultViewEventHandler)Events[masterRowGetLevelDefaultView];
            if (h != null) h(this, e);
            caption = e.DefaultView == null ? string.Empty : e.DefaultView.ViewCaption;
            return e.DefaultView;
        }
        protected virtual IList GetChildDataView(int rowHandle, int relationIndex)
        {
            MasterRowGetChildListEventArgs e = new MasterRowGetChildListEventArgs(rowHandle, relationIndex);
            MasterRowGetChildListEventHandler h = (MasterRowGetChildListEventHandler)Events[masterRowGetChildList];
            if (h != null) h(this, e);
            return e.ChildList;
        }
        protected virtual string RaiseGetRelationName(MasterRowGetRelationNameEventArgs e)
        {
            MasterRowGetRelationNameEventHandler h = (MasterRowGetRelationNameEventHandler)Events[masterRowGetRelationName];
            if (h != null) h(this, e);
            return e.RelationName;
        }
        protected virtual string RaiseGetRelationDisplayCaption(MasterRowGetRelationNameEventArgs e)
        {
            MasterRowGetRelationNameEventHandler h = (MasterRowGetRelationNameEventHandler)Events[masterRowGetRelationDisplayCaption];
            if (h != null) h(this, e);
            return e.RelationName;
        }
        protected virtual void RaiseMasterRowEmpty(MasterRowEmptyEventArgs e)
        {
            MasterRowEmptyEventHandler h = (MasterRowEmptyEventHandler)Events[masterRowEmpty];
            if (h != null) h(this, e);
        }
    }

    public enum GridState { Normal, Editing, ColumnDown, ColumnDragging, ColumnSizing, RowDetailSizing, RowSizing, Selection }
    public enum GroupFooterShowMode { Hidden, VisibleIfExpanded, VisibleAlways }
    public enum NewItemRowPosition { None, Top, Bottom }

    public partial class GridOptionsBehavior : ColumnViewOptionsBehavior
    {
        public bool AllowIncrementalSearch { get; set; }
        public bool AutoExpandAllGroups { get; set; }
        public void ConvertFromFlags(BehaviorOptionsFlags flags)
        {
            Editable = (flags & BehaviorOptionsFlags.Editable) != 0;
            AllowIncrementalSearch = (flags & BehaviorOptionsFlags.AllowIncrementalSearch) != 0;
            AutoExpandAllGroups = (flags & BehaviorOptionsFlags.AutoExpandAllGroups) != 0;
        }
    }
    public partial class GridOptionsSelection : ColumnViewOptionsSelection { }
    public partial class GridOptionsView : ColumnViewOptionsView
    {
        public GridOptionsView() { ShowGroupPanel = true; ShowIndicator = true; ShowColumnHeaders = true; ShowDetailButtons = true; ColumnAutoWidth = true; }
        public bool RowAutoHeight { get; set; }
        public bool ColumnAutoWidth { get; set; }
        public bool ShowDetailButtons { get; set; }
        public bool ShowGroupPanel { get; set; }
        public bool ShowIndicator { get; set; }
        public bool ShowColumnHeaders { get; set; }
        public bool ShowFooter { get; set; }
        public NewItemRowPosition NewItemRowPosition { get; set; }
        public void ConvertFromFlags(ViewOptionsFlags flags)
        {
            ShowGroupPanel = (flags & ViewOptionsFlags.ShowGroupPanel) != 0;
            ShowIndicator = (flags & ViewOptionsFlags.ShowIndicator) != 0;
            ShowFooter = (flags & ViewOptionsFlags.ShowFooter) != 0;
            ShowDetailButtons = (flags & ViewOptionsFlags.ShowDetailButtons) != 0;
            ShowColumnHeaders = (flags & ViewOptionsFlags.ShowColumnHeaders) != 0;
            ColumnAutoWidth = (flags & ViewOptionsFlags.ColumnAutoWidth) != 0;
        }
    }
    public class GridOptionsHint : BaseOptions { }
    public partial class GridOptionsDetail : BaseOptions
    {
        public GridOptionsDetail() { EnableMasterViewMode = true; }
        public bool EnableMasterViewMode { get; set; }
        /// <summary>
        /// This stub defaults to false; in DevExpress, AllowZoomDetail defaults to true.
        /// </summary>
        public bool AllowZoomDetail { get; set; }
        public void ConvertFromFlags(BehaviorOptionsFlags flags) { AllowZoomDetail = (flags & BehaviorOptionsFlags.AllowZoomDetail) != 0; }
    }
    public partial class GridOptionsNavigation : BaseOptions
    {
        public bool AllowExpandCollapse { get; set; }
        public void ConvertFromFlags(BehaviorOptionsFlags flags) { AllowExpandCollapse = (flags & BehaviorOptionsFlags.AllowExpandCollapse) != 0; }
    }
    public partial class GridOptionsCustomization : BaseOptions
    {
        /// <summary>
        /// These four stub properties start false, whereas DevExpress defaults AllowFilter,
        /// AllowSort, AllowGroup and AllowColumnMoving to true. A view that never calls
        /// ConvertFromFlags therefore starts with filtering, sorting, grouping and column moving
        /// off.
        /// </summary>
        public bool AllowFilter { get; set; }
        public bool AllowSort { get; set; }
        public bool AllowGroup { get; set; }
        public bool AllowColumnMoving { get; set; }
        public void ConvertFromFlags(BehaviorOptionsFlags flags)
        {
            AllowFilter = (flags & BehaviorOptionsFlags.AllowFilter) != 0;
            AllowSort = (flags & BehaviorOptionsFlags.AllowSort) != 0;
            AllowGroup = (flags & BehaviorOptionsFlags.AllowGroup) != 0;
            AllowColumnMoving = (flags & BehaviorOptionsFlags.AllowColumnMoving) != 0;
        }
    }
    public class GridOptionsPrint : BaseOptions
    {
        /// <summary>
        /// PrintHeader, PrintFooter and PrintGroupFooter start false in this stub, unlike
        /// DevExpress, where they default to true. Only ConvertFromFlags turns them on here.
        /// </summary>
        public bool PrintHeader { get; set; }
        public bool PrintFooter { get; set; }
        public bool PrintGroupFooter { get; set; }
        public bool PrintDetails { get; set; }
        public void ConvertFromFlags(PrintOptionsFlags flags)
        {
            PrintHeader = (flags & PrintOptionsFlags.PrintHeader) != 0;
            PrintFooter = (flags & PrintOptionsFlags.PrintFooter) != 0;
            PrintGroupFooter = (flags & PrintOptionsFlags.PrintGroupFooter) != 0;
            PrintDetails = (flags & PrintOptionsFlags.PrintDetails) != 0;
        }
    }
    public class GridOptionsMenu : BaseOptions
    {
        /// <summary>
        /// The three menu switches start false in this stub; DevExpress enables the column, footer
        /// and group panel menus by default.
        /// </summary>
        public bool EnableColumnMenu { get; set; }
        public bool EnableFooterMenu { get; set; }
        public bool EnableGroupPanelMenu { get; set; }
        // Whether the column menu offers the "add new summary" and "auto filter row" items (129's report dialogs).
        public DevExpress.Utils.DefaultBoolean ShowAddNewSummaryItem { get; set; }
        public bool ShowAutoFilterRowItem { get; set; } = true;
        // Whether the column menu offers date grouping, group summary sorting and the split items (129's writeup dialogs).
        public bool ShowDateTimeGroupIntervalItems { get; set; } = true;
        public bool ShowGroupSortSummaryItems { get; set; } = true;
        public bool ShowSplitItem { get; set; } = true;
        public bool ShowGroupSummaryEditorItem { get; set; } = true;
        public void ConvertFromFlags(MenuOptionsFlags flags)
        {
            EnableColumnMenu = (flags & MenuOptionsFlags.EnableColumnMenu) != 0;
            EnableFooterMenu = (flags & MenuOptionsFlags.EnableFooterMenu) != 0;
            EnableGroupPanelMenu = (flags & MenuOptionsFlags.EnableGroupPanelMenu) != 0;
        }
    }

    public class RowStyleEventArgs : RowEventArgs
    {
        public RowStyleEventArgs(int rowHandle, AppearanceObject appearance) : base(rowHandle) { Appearance = appearance; }
        public AppearanceObject Appearance { get; private set; }
    }
    public delegate void RowStyleEventHandler(object sender, RowStyleEventArgs e);

    /// <summary>Shared by the view for every cell: the view sets the row handle and column before each call.</summary>
    public class RowCellStyleEventArgs : EventArgs
    {
        internal int rowHandle;
        internal GridColumn column;
        public int RowHandle { get { return rowHandle; } }
        public GridColumn Column { get { return column; } }
        public AppearanceObject Appearance { get; private set; }
        internal void SetAppearance(AppearanceObject appearance) { Appearance = appearance; }
    }
    public delegate void RowCellStyleEventHandler(object sender, RowCellStyleEventArgs e);

    public class MasterRowEmptyEventArgs : EventArgs
    {
        internal int rowHandle, relationIndex;
        internal bool isEmpty;
        public int RowHandle { get { return rowHandle; } }
        public int RelationIndex { get { return relationIndex; } }
        public bool IsEmpty { get { return isEmpty; } set { isEmpty = value; } }
    }
    public delegate void MasterRowEmptyEventHandler(object sender, MasterRowEmptyEventArgs e);

    public class CustomMasterRowEventArgs : RowEventArgs
    {
        public CustomMasterRowEventArgs(int rowHandle, int relationIndex) : base(rowHandle) { RelationIndex = relationIndex; }
        public int RelationIndex { get; private set; }
    }
    public delegate void CustomMasterRowEventHandler(object sender, CustomMasterRowEventArgs e);
    public class MasterRowCanExpandEventArgs : CustomMasterRowEventArgs
    {
        public MasterRowCanExpandEventArgs(int rowHandle, int relationIndex) : base(rowHandle, relationIndex) { Allow = true; }
        public bool Allow { get; set; }
    }
    public delegate void MasterRowCanExpandEventHandler(object sender, MasterRowCanExpandEventArgs e);
    public class MasterRowGetLevelDefaultViewEventArgs : CustomMasterRowEventArgs
    {
        public MasterRowGetLevelDefaultViewEventArgs(int rowHandle, int relationIndex) : base(rowHandle, relationIndex) { }
        public BaseView DefaultView { get; set; }
    }
    public delegate void MasterRowGetLevelDefaultViewEventHandler(object sender, MasterRowGetLevelDefaultViewEventArgs e);
    public class MasterRowGetChildListEventArgs : CustomMasterRowEventArgs
    {
        public MasterRowGetChildListEventArgs(int rowHandle, int relationIndex) : base(rowHandle, relationIndex) { }
        public IList ChildList { get; set; }
    }
    public delegate void MasterRowGetChildListEventHandler(object sender, MasterRowGetChildListEventArgs e);
    public class MasterRowGetRelationNameEventArgs : CustomMasterRowEventArgs
    {
        public MasterRowGetRelationNameEventArgs(int rowHandle, int relationIndex, string relationName) : base(rowHandle, relationIndex) { RelationName = relationName; }
        public string RelationName { get; set; }
    }
    public delegate void MasterRowGetRelationNameEventHandler(object sender, MasterRowGetRelationNameEventArgs e);
    public class MasterRowGetRelationCountEventArgs : RowEventArgs
    {
        public MasterRowGetRelationCountEventArgs(int rowHandle, int relationCount) : base(rowHandle) { RelationCount = relationCount; }
        public int RelationCount { get; set; }
    }
    public delegate void MasterRowGetRelationCountEventHandler(object sender, MasterRowGetRelationCountEventArgs e);

    public class CellMergeEventArgs : EventArgs
    {
        public GridColumn Column { get; set; }
        public int RowHandle1 { get; set; }
        public int RowHandle2 { get; set; }
        public bool Merge { get; set; }
        public bool Handled { get; set; }
    }
    public delegate void CellMergeEventHandler(object sender, CellMergeEventArgs e);
    public class GroupLevelStyleEventArgs : EventArgs { public int Level { get; set; } public AppearanceObject LevelAppearance { get; set; } }
    public delegate void GroupLevelStyleEventHandler(object sender, GroupLevelStyleEventArgs e);
    public class CalcPreviewTextEventArgs : RowEventArgs { public CalcPreviewTextEventArgs(int rowHandle) : base(rowHandle) { } public string PreviewText { get; set; } }
    public delegate void CalcPreviewTextEventHandler(object sender, CalcPreviewTextEventArgs e);
    public class RowHeightEventArgs : RowEventArgs { public RowHeightEventArgs(int rowHandle) : base(rowHandle) { } public int RowHeight { get; set; } }
    public delegate void RowHeightEventHandler(object sender, RowHeightEventArgs e);
    public class GridMenuItemClickEventArgs : EventArgs { public GridColumn Column { get; set; } public bool Handled { get; set; } }
    public delegate void GridMenuItemClickEventHandler(object sender, GridMenuItemClickEventArgs e);
    public class GridMenuEventArgs : EventArgs { public Point Point { get; set; } public bool Allow { get; set; } }
    public delegate void GridMenuEventHandler(object sender, GridMenuEventArgs e);
    public partial class CustomRowCellEditEventArgs : RowEventArgs { public CustomRowCellEditEventArgs(int rowHandle) : base(rowHandle) { } public GridColumn Column { get; set; } }
    public delegate void CustomRowCellEditEventHandler(object sender, CustomRowCellEditEventArgs e);
    public class FooterCellCustomDrawEventArgs : CustomDrawEventArgs { public GridColumn Column { get; set; } }
    public delegate void FooterCellCustomDrawEventHandler(object sender, FooterCellCustomDrawEventArgs e);
    public partial class ColumnHeaderCustomDrawEventArgs : CustomDrawEventArgs { public GridColumn Column { get; set; } }
    public delegate void ColumnHeaderCustomDrawEventHandler(object sender, ColumnHeaderCustomDrawEventArgs e);
    public class RowIndicatorCustomDrawEventArgs : CustomDrawEventArgs { public int RowHandle { get; set; } }
    public delegate void RowIndicatorCustomDrawEventHandler(object sender, RowIndicatorCustomDrawEventArgs e);
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public class GridFooterInfo
    {
        public bool IsDirty { get; private set; }
        public void SetDirty() { IsDirty = true; }
    }
    public class GridViewRects
    {
        private readonly GridView _view;
        public GridViewRects(GridView view) { _view = view; }
        /// <summary>The width of the column header panel: the grid's client width less the row indicator.</summary>
        public int ColumnPanelWidth { get { return _view.GridControl == null ? 0 : Math.Max(0, _view.GridControl.ClientSize.Width - (_view.IndicatorWidth > 0 ? _view.IndicatorWidth : 0)); } }
    }
    /// <summary>The laid-out elements of a grid view.</summary>
    public partial class GridViewInfo
    {
        public GridViewInfo(GridView view)
        {
            View = view;
            FooterInfo = new GridFooterInfo();
            RowsInfo = new ArrayList();
            ViewRects = new GridViewRects(view);
            PlusMinusButtonSize = new Size(9, 9);
        }
        public GridView View { get; private set; }
        public bool IsReady { get; set; }
        public GridFooterInfo FooterInfo { get; private set; }
        public ArrayList RowsInfo { get; private set; }
        public GridViewRects ViewRects { get; private set; }
        public Size PlusMinusButtonSize { get; private set; }
        public int TopRowIndex { get; private set; }
        public void UpdateRowIndexes(int newTopRowIndex) { TopRowIndex = newTopRowIndex; }
    }
    public partial class GridHitInfo
    {
        public GridColumn Column { get; set; }
        public int RowHandle { get; set; }
    }
}

namespace DevExpress.XtraGrid.Views.Grid.Handler
{
    public class GridHandler : BaseViewHandler
    {
        public GridHandler(GridView view) : base(view) { DownPointHitInfo = new GridHitInfo(); }
        public GridHitInfo DownPointHitInfo { get; private set; }
    }
}

namespace DevExpress.XtraGrid.Views.Grid.Customization
{
    /// <summary>The window that lists the hidden columns.</summary>
    public class CustomizationForm : Form { }
}
