// Stand-in for the vendor's tree list (DevExpress.XtraTreeList): an unbound tree of nodes with check boxes under a
// row of column headers, as the knowledge-coach title controls' drop-down list (025) uses it. Headers and rows are
// laid out in fixed-height strips; hit testing, checking by mouse (with BeforeCheckNode) and the custom header
// drawing event work on that layout; it paints header captions and node texts plainly.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Nodes.Operations;
using DevExpress.XtraTreeList.ViewInfo;

namespace DevExpress.XtraTreeList
{
    public enum ShowFilterPanelMode { Default, ShowAlways, Never }
    public enum HitInfoType { None, Empty, Column, Cell, Button, NodeCheckBox }

    public partial class TreeListOptionsBehavior { public bool AllowExpandOnDblClick { get; set; } public bool ResizeNodes { get; set; } }
    public class TreeListOptionsMenu { public bool EnableColumnMenu { get; set; } public bool EnableFooterMenu { get; set; } }
    public partial class TreeListOptionsSelection { public bool MultiSelect { get; set; } }
    public partial class TreeListOptionsView
    {
        public TreeListOptionsView() { ShowRoot = true; }
        public bool ShowCheckBoxes { get; set; }
        public ShowFilterPanelMode ShowFilterPanelMode { get; set; }
        public bool ShowFocusedFrame { get; set; }
        public bool ShowHorzLines { get; set; }
        public bool ShowIndicator { get; set; }
        public bool ShowRoot { get; set; }
        public bool ShowVertLines { get; set; }
    }

    public class CheckNodeEventArgs : EventArgs
    {
        public CheckNodeEventArgs(TreeListNode node) { Node = node; CanCheck = true; }
        public TreeListNode Node { get; private set; }
        public bool CanCheck { get; set; }
    }
    public delegate void CheckNodeEventHandler(object sender, CheckNodeEventArgs e);

    public class CustomDrawColumnHeaderEventArgs : EventArgs
    {
        public CustomDrawColumnHeaderEventArgs(Graphics graphics, TreeListColumn column, ColumnInfo info, HeaderObjectPainter painter)
        {
            Graphics = graphics; Column = column; ObjectArgs = info; Painter = painter;
        }
        public Graphics Graphics { get; private set; }
        public TreeListColumn Column { get; private set; }
        public Rectangle Bounds { get { return ObjectArgs.Bounds; } }
        public ObjectInfoArgs ObjectArgs { get; private set; }
        public HeaderObjectPainter Painter { get; private set; }
        public bool Handled { get; set; }
    }
    public delegate void CustomDrawColumnHeaderEventHandler(object sender, CustomDrawColumnHeaderEventArgs e);

    public class TreeListHitInfo
    {
        public HitInfoType HitInfoType { get; internal set; }
        public TreeListNode Node { get; internal set; }
        public TreeListColumn Column { get; internal set; }
    }

    public partial class TreeList : Control, ISupportInitialize
    {
        internal const int HeaderHeight = 20, RowHeight = 18, CheckBoxWidth = 16;
        private readonly TreeListColumnCollection m_Columns = new TreeListColumnCollection();
        private readonly TreeListNodes m_Nodes;
        private readonly RepositoryItemCollection m_RepositoryItems = new RepositoryItemCollection();
        private readonly HeaderObjectPainter m_HeaderPainter = new HeaderObjectPainter();

        public TreeList()
        {
            m_Nodes = new TreeListNodes(this, null);
            OptionsBehavior = new TreeListOptionsBehavior();
            OptionsMenu = new TreeListOptionsMenu();
            OptionsSelection = new TreeListOptionsSelection();
            OptionsView = new TreeListOptionsView();
            NodesIterator = new TreeListNodesIterator(this);
            ViewInfo = new TreeListViewInfo(this);
            TreeLevelWidth = 18;
        }

        public TreeListColumnCollection Columns { get { return m_Columns; } }
        public TreeListNodes Nodes { get { return m_Nodes; } }
        public RepositoryItemCollection RepositoryItems { get { return m_RepositoryItems; } }
        public TreeListOptionsBehavior OptionsBehavior { get; private set; }
        public TreeListOptionsMenu OptionsMenu { get; private set; }
        public TreeListOptionsSelection OptionsSelection { get; private set; }
        public TreeListOptionsView OptionsView { get; private set; }
        public TreeListNodesIterator NodesIterator { get; private set; }
        public TreeListViewInfo ViewInfo { get; private set; }
        public string ParentFieldName { get; set; }
        public int TreeLevelWidth { get; set; }

        public event CheckNodeEventHandler BeforeCheckNode;
        public event CustomDrawColumnHeaderEventHandler CustomDrawColumnHeader;

        public void BeginInit() { }
        public void EndInit() { }
        public void BeginUpdate() { SuspendLayout(); }
        public void EndUpdate() { ResumeLayout(); Invalidate(); }
        public void BeginUnboundLoad() { BeginUpdate(); }
        public void EndUnboundLoad() { EndUpdate(); }

        /// <summary>Adds a node holding the given cell values (one per column, by column index) under the parent (null: a root node).</summary>
        public TreeListNode AppendNode(object nodeData, TreeListNode parentNode)
        {
            TreeListNodes owner = parentNode == null ? m_Nodes : parentNode.Nodes;
            TreeListNode node = new TreeListNode(this, parentNode, nodeData as object[] ?? new object[] { nodeData });
            owner.Add(node);
            Invalidate();
            return node;
        }

        public void ClearNodes() { m_Nodes.Clear(); Invalidate(); }
        public void CheckAll() { SetCheckedAll(m_Nodes, true); Invalidate(); }
        public void UncheckAll() { SetCheckedAll(m_Nodes, false); Invalidate(); }
        /// <summary>
        /// The column argument is ignored and the whole header strip is repainted, whereas
        /// DevExpress repaints only that column's header.
        /// </summary>
        public void InvalidateColumnHeader(TreeListColumn column) { Invalidate(new Rectangle(0, 0, Width, HeaderHeight)); }

        private static void SetCheckedAll(TreeListNodes nodes, bool value)
        {
            foreach (TreeListNode node in nodes)
            {
                node.Checked = value;
                SetCheckedAll(node.Nodes, value);
            }
        }

        /// <summary>The columns shown, left to right.</summary>
        internal List<TreeListColumn> VisibleColumns
        {
            get { return m_Columns.Cast<TreeListColumn>().Where(c => c.Visible).OrderBy(c => c.VisibleIndex).ToList(); }
        }

        /// <summary>The nodes shown, top to bottom: every root node and the children of expanded nodes.</summary>
        internal List<TreeListNode> VisibleNodes
        {
            get
            {
                List<TreeListNode> list = new List<TreeListNode>();
                AddVisible(m_Nodes, list);
                return list;
            }
        }

        private static void AddVisible(TreeListNodes nodes, List<TreeListNode> list)
        {
            foreach (TreeListNode node in nodes)
            {
                list.Add(node);
                if (node.Expanded) AddVisible(node.Nodes, list);
            }
        }

        /// <summary>Indent of a node's row: one tree level width per level, plus one for the root level when ShowRoot is set.</summary>
        internal int Indent(TreeListNode node)
        {
            return (node.Level + (OptionsView.ShowRoot ? 1 : 0)) * TreeLevelWidth;
        }

        public TreeListHitInfo CalcHitInfo(Point point)
        {
            TreeListHitInfo info = new TreeListHitInfo { HitInfoType = HitInfoType.None };
            if (!ClientRectangle.Contains(point)) return info;
            info.HitInfoType = HitInfoType.Empty;
            TreeListColumn column = VisibleColumns.FirstOrDefault(c => ViewInfo.ColumnsInfo[c].Bounds.Left <= point.X && point.X < ViewInfo.ColumnsInfo[c].Bounds.Right);
            if (point.Y < HeaderHeight)
            {
                if (column != null) { info.Column = column; info.HitInfoType = HitInfoType.Column; }
                return info;
            }
            List<TreeListNode> rows = VisibleNodes;
            int index = (point.Y - HeaderHeight) / RowHeight;
            if (index >= rows.Count) return info;
            TreeListNode node = rows[index];
            info.Node = node;
            info.Column = column;
            int indent = Indent(node);
            if (point.X < indent)
                info.HitInfoType = point.X >= indent - TreeLevelWidth && node.HasChildren ? HitInfoType.Button : HitInfoType.Empty;
            else if (OptionsView.ShowCheckBoxes && point.X < indent + CheckBoxWidth)
                info.HitInfoType = HitInfoType.NodeCheckBox;
            else
                info.HitInfoType = HitInfoType.Cell;
            return info;
        }

        /// <summary>A click on a node's check box asks BeforeCheckNode and toggles the check unless a handler forbids it; a click on its button expands or collapses it.</summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // A click here never focuses the clicked node and no AfterCheckNode follows a check,
            // unlike DevExpress, which does both.
            base.OnMouseDown(e);
            TreeListHitInfo hit = CalcHitInfo(e.Location);
            if (hit.HitInfoType == HitInfoType.NodeCheckBox)
            {
                CheckNodeEventArgs args = new CheckNodeEventArgs(hit.Node);
                CheckNodeEventHandler handler = BeforeCheckNode;
                if (handler != null) handler(this, args);
                if (args.CanCheck) hit.Node.Checked = !hit.Node.Checked;
            }
            else if (hit.HitInfoType == HitInfoType.Button)
            {
                hit.Node.Expanded = !hit.Node.Expanded;
            }
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            List<TreeListColumn> columns = VisibleColumns;
            foreach (TreeListColumn column in columns)
            {
                ColumnInfo info = ViewInfo.ColumnsInfo[column];
                CustomDrawColumnHeaderEventArgs args = new CustomDrawColumnHeaderEventArgs(e.Graphics, column, info, m_HeaderPainter);
                CustomDrawColumnHeaderEventHandler handler = CustomDrawColumnHeader;
                if (handler != null) handler(this, args);
                if (!args.Handled) TextRenderer.DrawText(e.Graphics, column.Caption, Font, info.CaptionRect, ForeColor, TextFormatFlags.VerticalCenter);
            }
            List<TreeListNode> rows = VisibleNodes;
            for (int i = 0; i < rows.Count; i++)
            {
                int top = HeaderHeight + i * RowHeight, left = Indent(rows[i]);
                if (OptionsView.ShowCheckBoxes)
                {
                    ControlPaint.DrawCheckBox(e.Graphics, left + 2, top + 3, 12, 12, rows[i].Checked ? ButtonState.Checked : ButtonState.Normal);
                    left += CheckBoxWidth;
                }
                // Only the first visible column's text is drawn here, with no expand buttons,
                // whereas DevExpress draws a cell for every visible column and a button for each
                // node with children.
                string text = columns.Count > 0 ? rows[i].GetDisplayText(columns[0]) : string.Empty;
                TextRenderer.DrawText(e.Graphics, text, Font, new Rectangle(left, top, Width - left, RowHeight), ForeColor, TextFormatFlags.VerticalCenter);
            }
        }
    }
}

namespace DevExpress.XtraTreeList.Data
{
    public enum UnboundColumnType { Bound, Integer, Decimal, DateTime, String, Boolean, Object }
}

namespace DevExpress.XtraTreeList.Columns
{
    public partial class TreeListOptionsColumn
    {
        public bool AllowEdit { get; set; }
        public bool AllowMove { get; set; }
        public bool AllowMoveToCustomizationForm { get; set; }
        public bool AllowSize { get; set; }
        public bool AllowSort { get; set; }
    }

    public class TreeListOptionsColumnFilter
    {
        public bool AllowAutoFilter { get; set; }
        public bool AllowFilter { get; set; }
    }

    public partial class TreeListColumn
    {
        public TreeListColumn()
        {
            OptionsColumn = new TreeListOptionsColumn();
            OptionsFilter = new TreeListOptionsColumnFilter();
            VisibleIndex = -1;
            Width = 75;
        }
        public string Caption { get; set; }
        public string FieldName { get; set; }
        public string Name { get; set; }
        public int MinWidth { get; set; }
        public int Width { get; set; }
        public bool Visible { get; set; }
        public int VisibleIndex { get; set; }
        /// <summary>The column's place in the tree's column collection: the index of its value in a node's data.</summary>
        public int AbsoluteIndex { get; internal set; }
        public DevExpress.XtraTreeList.Data.UnboundColumnType UnboundType { get; set; }
        public TreeListOptionsColumn OptionsColumn { get; private set; }
        public TreeListOptionsColumnFilter OptionsFilter { get; private set; }
    }

    public partial class TreeListColumnCollection : CollectionBase
    {
        public TreeListColumn this[int index] { get { return (TreeListColumn)List[index]; } }
        public void AddRange(TreeListColumn[] columns)
        {
            foreach (TreeListColumn column in columns)
            {
                column.AbsoluteIndex = List.Add(column);
            }
        }
    }
}

namespace DevExpress.XtraTreeList.Nodes
{
    public partial class TreeListNode
    {
        private readonly object[] m_Values;

        internal TreeListNode(TreeList treeList, TreeListNode parent, object[] values)
        {
            TreeList = treeList;
            ParentNode = parent;
            m_Values = values;
            Nodes = new TreeListNodes(treeList, this);
        }

        public TreeList TreeList { get; private set; }
        public TreeListNode ParentNode { get; private set; }
        public TreeListNodes Nodes { get; private set; }
        public bool Checked { get; set; }
        public bool Selected { get; set; }
        public bool Expanded { get; set; }
        public bool HasChildren { get { return Nodes.Count > 0; } }
        public int Level { get { return ParentNode == null ? 0 : ParentNode.Level + 1; } }

        /// <summary>The node's value in the column with the given absolute index (null past the values given).</summary>
        public object GetValue(int columnIndex) { return columnIndex >= 0 && columnIndex < m_Values.Length ? m_Values[columnIndex] : null; }
        public string GetDisplayText(int columnIndex) { object value = GetValue(columnIndex); return value == null ? string.Empty : value.ToString(); }
        public string GetDisplayText(DevExpress.XtraTreeList.Columns.TreeListColumn column) { return GetDisplayText(column.AbsoluteIndex); }
    }

    public partial class TreeListNodes : IEnumerable
    {
        private readonly List<TreeListNode> m_List = new List<TreeListNode>();

        internal TreeListNodes(TreeList treeList, TreeListNode parentNode) { TreeList = treeList; ParentNode = parentNode; }

        public TreeList TreeList { get; private set; }
        public TreeListNode ParentNode { get; private set; }
        public int Count { get { return m_List.Count; } }
        public TreeListNode this[int index] { get { return m_List[index]; } }
        internal void Add(TreeListNode node) { m_List.Add(node); }
        public void Clear() { m_List.Clear(); }
        public IEnumerator GetEnumerator() { return m_List.GetEnumerator(); }
    }
}

namespace DevExpress.XtraTreeList.Nodes.Operations
{
    /// <summary>An operation run on every node a TreeListNodesIterator visits.</summary>
    public abstract class TreeListOperation
    {
        public abstract void Execute(TreeListNode node);
    }

    public partial class TreeListNodesIterator
    {
        private readonly TreeList m_TreeList;
        internal TreeListNodesIterator(TreeList treeList) { m_TreeList = treeList; }

        /// <summary>Runs the operation on every node of the tree, parents before their children.</summary>
        public void DoOperation(TreeListOperation operation) { Visit(m_TreeList.Nodes, operation); }

        private static void Visit(TreeListNodes nodes, TreeListOperation operation)
        {
            foreach (TreeListNode node in nodes)
            {
                operation.Execute(node);
                Visit(node.Nodes, operation);
            }
        }
    }
}

namespace DevExpress.XtraTreeList.ViewInfo
{
    /// <summary>A column header's layout: its bounds and the rectangle of its caption.</summary>
    public class ColumnInfo : ObjectInfoArgs
    {
        public ColumnInfo(TreeListColumn column) { Column = column; }
        public TreeListColumn Column { get; private set; }
        public Rectangle CaptionRect { get; set; }
    }

    /// <summary>The header layout of the visible columns: side by side from the left, in visible order, each its width wide.</summary>
    public class ColumnsInfo
    {
        private readonly TreeList m_TreeList;
        internal ColumnsInfo(TreeList treeList) { m_TreeList = treeList; }

        public ColumnInfo this[TreeListColumn column]
        {
            get
            {
                int left = 0;
                foreach (TreeListColumn visible in m_TreeList.VisibleColumns)
                {
                    if (visible == column)
                    {
                        Rectangle bounds = new Rectangle(left, 0, column.Width, TreeList.HeaderHeight);
                        return new ColumnInfo(column) { Bounds = bounds, CaptionRect = bounds };
                    }
                    left += visible.Width;
                }
                return null;
            }
        }
    }

    public class TreeListViewInfo
    {
        internal TreeListViewInfo(TreeList treeList) { ColumnsInfo = new ColumnsInfo(treeList); }
        public ColumnsInfo ColumnsInfo { get; private set; }
    }
}
