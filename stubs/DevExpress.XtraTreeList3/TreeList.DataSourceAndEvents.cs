// Stand-in for the vendor's tree list (DevExpress.XtraTreeList): what the engagement UI (070) uses besides
// TreeList.cs. A tree list fills its nodes from its DataSource: an IVirtualTreeListData object is asked for its
// children and cell values (virtual mode); a list of records is arranged by KeyFieldName/ParentFieldName (bound mode).
// Focus, selection, expanding and the node events work on those nodes; the custom draw, style, popup menu and drag
// events carry what the handlers read. The tree lookup editor drops its tree list down in a plain form.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Data.Filtering;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    public enum TreeListState { Regular, Editing, NodeDragging, ColumnDragging, ColumnSizing, IncrementalSearch }
    public enum DragNodesMode { None, Single, Multiple }
    public enum FilterMode { Default, Standard, Smart, Extended, ParentBranch, EntireBranch, Matches }
    public enum ScrollVisibility { Never, Always, Auto }
    public enum NodeChangeTypeEnum { Add, Remove, Expanded, Collapsed, CheckedState, Selected, Tag, ImageIndex, HasChildren, User1 }

    public partial class TreeListOptionsBehavior
    {
        public TreeListOptionsBehavior() { Editable = true; }
        public bool AllowBoundCheckBoxesInVirtualMode { get; set; }
        public bool CloseEditorOnLostFocus { get; set; }
        public bool Editable { get; set; }
        public bool EnableFiltering { get; set; }
        public bool ExpandNodesOnFiltering { get; set; }
        public bool ExpandNodesOnIncrementalSearch { get; set; }
        public bool ReadOnly { get; set; }
    }
    public partial class TreeListOptionsSelection
    {
        public bool EnableAppearanceFocusedCell { get; set; }
        public bool SelectNodesOnRightClick { get; set; }
    }
    public partial class TreeListOptionsView
    {
        public bool AutoWidth { get; set; }
        public DefaultBoolean ShowBandsMode { get; set; }
        public bool ShowAutoFilterRow { get; set; }
        public bool ShowIndentAsRowStyle { get; set; }
    }
    public class TreeListOptionsDragAndDrop { public DragNodesMode DragNodesMode { get; set; } }
    public class TreeListOptionsFilter { public FilterMode FilterMode { get; set; } }

    public class VirtualTreeGetChildNodesInfo
    {
        public VirtualTreeGetChildNodesInfo(object node) { Node = node; }
        public object Node { get; private set; }
        public IList Children { get; set; }
    }
    public class VirtualTreeGetCellValueInfo
    {
        public VirtualTreeGetCellValueInfo(object node, TreeListColumn column) { Node = node; Column = column; }
        public object Node { get; private set; }
        public TreeListColumn Column { get; private set; }
        public object CellData { get; set; }
    }
    public class VirtualTreeSetCellValueInfo
    {
        public VirtualTreeSetCellValueInfo(object node, TreeListColumn column, object oldCellData, object newCellData)
        {
            Node = node; Column = column; OldCellData = oldCellData; NewCellData = newCellData;
        }
        public object Node { get; private set; }
        public TreeListColumn Column { get; private set; }
        public object OldCellData { get; private set; }
        public object NewCellData { get; private set; }
        public bool Cancel { get; set; }
    }

    public class NodeEventArgs : EventArgs
    {
        public NodeEventArgs(TreeListNode node) { Node = node; }
        public TreeListNode Node { get; private set; }
    }
    public delegate void NodeEventHandler(object sender, NodeEventArgs e);

    public class NodeChangedEventArgs : NodeEventArgs
    {
        public NodeChangedEventArgs(TreeListNode node, NodeChangeTypeEnum changeType) : base(node) { ChangeType = changeType; }
        public NodeChangeTypeEnum ChangeType { get; private set; }
    }
    public delegate void NodeChangedEventHandler(object sender, NodeChangedEventArgs e);

    public class FocusedNodeChangedEventArgs : NodeEventArgs
    {
        public FocusedNodeChangedEventArgs(TreeListNode oldNode, TreeListNode node) : base(node) { OldNode = oldNode; }
        public TreeListNode OldNode { get; private set; }
    }
    public delegate void FocusedNodeChangedEventHandler(object sender, FocusedNodeChangedEventArgs e);

    public class CustomDrawNodeCellEventArgs : EventArgs
    {
        public CustomDrawNodeCellEventArgs(GraphicsCache cache, Rectangle bounds, AppearanceObject appearance, TreeListNode node, TreeListColumn column, string cellText)
        {
            Cache = cache; Bounds = bounds; Appearance = appearance; Node = node; Column = column; CellText = cellText;
        }
        public GraphicsCache Cache { get; private set; }
        public Graphics Graphics { get { return Cache.Graphics; } }
        public Rectangle Bounds { get; private set; }
        public AppearanceObject Appearance { get; private set; }
        public TreeListNode Node { get; private set; }
        public TreeListColumn Column { get; private set; }
        public string CellText { get; set; }
        public bool Handled { get; set; }
    }
    public delegate void CustomDrawNodeCellEventHandler(object sender, CustomDrawNodeCellEventArgs e);

    public class GetCustomNodeCellStyleEventArgs : EventArgs
    {
        public GetCustomNodeCellStyleEventArgs(TreeListNode node, TreeListColumn column, AppearanceObject appearance)
        {
            Node = node; Column = column; Appearance = appearance;
        }
        public TreeListNode Node { get; private set; }
        public TreeListColumn Column { get; private set; }
        public AppearanceObject Appearance { get; private set; }
    }
    public delegate void GetCustomNodeCellStyleEventHandler(object sender, GetCustomNodeCellStyleEventArgs e);

    public class PopupMenuShowingEventArgs : EventArgs
    {
        public PopupMenuShowingEventArgs(Point point, TreeListHitInfo hitInfo) { Point = point; HitInfo = hitInfo; Allow = true; }
        public Point Point { get; private set; }
        public TreeListHitInfo HitInfo { get; private set; }
        public bool Allow { get; set; }
    }
    public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);

    /// <summary>A drag over or drop on a tree list: the data, the node under the mouse and the effect to allow.</summary>
    public class DXDragEventArgs : DragEventArgs
    {
        private readonly DragEventArgs m_Args;
        public DXDragEventArgs(DragEventArgs args, TreeListNode targetNode)
            : base(args.Data, args.KeyState, args.X, args.Y, args.AllowedEffect, args.Effect)
        {
            m_Args = args; TargetNode = targetNode;
        }
        public TreeListNode TargetNode { get; private set; }
        /// <summary>The effect of the drag event it wraps.</summary>
        public new DragDropEffects Effect { get { return m_Args.Effect; } set { m_Args.Effect = value; } }
    }

    public class TreeListMultiSelection : IEnumerable
    {
        private readonly List<TreeListNode> m_List = new List<TreeListNode>();
        public int Count { get { return m_List.Count; } }
        public TreeListNode this[int index] { get { return m_List[index]; } }
        public void Add(TreeListNode node) { if (node != null && !m_List.Contains(node)) { m_List.Add(node); node.Selected = true; } }
        public void Clear() { foreach (var node in m_List) node.Selected = false; m_List.Clear(); }
        public IEnumerator GetEnumerator() { return m_List.GetEnumerator(); }
    }

    public partial class TreeList
    {
        /// <summary>The data of a tree list in virtual mode: it gives each node's children and cell values and takes edits.</summary>
        public interface IVirtualTreeListData
        {
            void VirtualTreeGetChildNodes(VirtualTreeGetChildNodesInfo info);
            void VirtualTreeGetCellValue(VirtualTreeGetCellValueInfo info);
            /// <summary>
            /// Nothing in this stub calls VirtualTreeSetCellValue, whereas DevExpress calls it when
            /// an edited cell value is posted.
            /// </summary>
            void VirtualTreeSetCellValue(VirtualTreeSetCellValueInfo info);
        }

        private object m_DataSource;
        private TreeListNode m_FocusedNode;
        private readonly TreeListMultiSelection m_Selection = new TreeListMultiSelection();
        private readonly UserLookAndFeelHolder m_LookAndFeel = new UserLookAndFeelHolder();

        public TreeListOptionsDragAndDrop OptionsDragAndDrop { get; } = new TreeListOptionsDragAndDrop();
        public TreeListOptionsFilter OptionsFilter { get; } = new TreeListOptionsFilter();
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get { return m_LookAndFeel.Value; } }
        public TreeListMultiSelection Selection { get { return m_Selection; } }
        public string KeyFieldName { get; set; }
        public object SelectImageList { get; set; }
        public object ColumnsImageList { get; set; }
        public ScrollVisibility HorzScrollVisibility { get; set; }
        public TreeListState State { get; private set; }
        /// <summary>
        /// Setting the filter here only stores it, whereas in DevExpress the active filter criteria
        /// hide the nodes that do not match.
        /// </summary>
        public CriteriaOperator ActiveFilterCriteria { get; set; }

        public event NodeChangedEventHandler NodeChanged;
        public event NodeEventHandler AfterCollapse;
        public event NodeEventHandler AfterExpand;
        public event NodeEventHandler AfterFocusNode;
        public event FocusedNodeChangedEventHandler FocusedNodeChanged;
        public event CustomDrawNodeCellEventHandler CustomDrawNodeCell;
        public event GetCustomNodeCellStyleEventHandler NodeCellStyle;
        public event PopupMenuShowingEventHandler PopupMenuShowing;
        public event EventHandler NodesReloaded;
        public event EventHandler ColumnFilterChanged;
        public event EventHandler Load;

        /// <summary>The data the nodes are built from; setting it rebuilds the nodes.</summary>
        public object DataSource
        {
            get { return m_DataSource; }
            set { m_DataSource = value; RefreshDataSource(); }
        }

        public TreeListNode FocusedNode
        {
            get { return m_FocusedNode; }
            set
            {
                if (m_FocusedNode == value) return;
                var old = m_FocusedNode;
                m_FocusedNode = value;
                if (FocusedNodeChanged != null) FocusedNodeChanged(this, new FocusedNodeChangedEventArgs(old, value));
                if (value != null && AfterFocusNode != null) AfterFocusNode(this, new NodeEventArgs(value));
            }
        }

        /// <summary>Builds the nodes again from the data source and raises NodesReloaded.</summary>
        public void RefreshDataSource()
        {
            m_Selection.Clear();
            m_FocusedNode = null;
            ClearNodes();
            var virtualData = m_DataSource as IVirtualTreeListData;
            if (virtualData != null) AddVirtualChildren(virtualData, null);
            else if (m_DataSource is IEnumerable) AddBoundRecords(((IEnumerable)m_DataSource).Cast<object>().ToList());
            if (NodesReloaded != null) NodesReloaded(this, EventArgs.Empty);
        }

        public void ForceInitialize() { if (Load != null && !m_Loaded) { m_Loaded = true; Load(this, EventArgs.Empty); } }
        private bool m_Loaded;

        /// <summary>
        /// This stub asks for the whole tree of children at once, and for each cell value only
        /// once, when its node is built. DevExpress virtual mode asks for a node's children when it
        /// is expanded, and for cell values as it needs them.
        /// </summary>
        private void AddVirtualChildren(IVirtualTreeListData record, TreeListNode parent)
        {
            var info = new VirtualTreeGetChildNodesInfo(record);
            record.VirtualTreeGetChildNodes(info);
            if (info.Children == null) return;
            foreach (object child in info.Children)
            {
                var node = AppendRecordNode(child, parent, column =>
                {
                    var cell = new VirtualTreeGetCellValueInfo(child, column);
                    var childData = child as IVirtualTreeListData;
                    if (childData != null) childData.VirtualTreeGetCellValue(cell);
                    return cell.CellData;
                });
                var childVirtual = child as IVirtualTreeListData;
                if (childVirtual != null) AddVirtualChildren(childVirtual, node);
            }
        }

        private void AddBoundRecords(List<object> records)
        {
            var nodes = new Dictionary<object, TreeListNode>();
            bool hierarchical = !string.IsNullOrEmpty(KeyFieldName) && !string.IsNullOrEmpty(ParentFieldName);
            // Parents first: a record whose parent key names no record is a root.
            var pending = new List<object>(records);
            while (pending.Count > 0)
            {
                int before = pending.Count;
                foreach (object record in pending.ToList())
                {
                    TreeListNode parent = null;
                    if (hierarchical)
                    {
                        object parentKey = FieldValue(record, ParentFieldName);
                        bool parentIsRecord = parentKey != null && records.Any(r => Equals(FieldValue(r, KeyFieldName), parentKey));
                        if (parentIsRecord && !nodes.TryGetValue(parentKey, out parent)) continue;
                    }
                    var node = AppendRecordNode(record, parent, column => FieldValue(record, column.FieldName));
                    object key = hierarchical ? FieldValue(record, KeyFieldName) : null;
                    if (key != null && !nodes.ContainsKey(key)) nodes.Add(key, node);
                    pending.Remove(record);
                }
                if (pending.Count == before) break;
            }
        }

        private TreeListNode AppendRecordNode(object record, TreeListNode parent, Func<TreeListColumn, object> cellValue)
        {
            var values = Columns.Cast<TreeListColumn>().Select(cellValue).ToArray();
            var node = AppendNode(values, parent);
            node.DataRecord = record;
            return node;
        }

        private static object FieldValue(object record, string fieldName)
        {
            if (record == null || string.IsNullOrEmpty(fieldName)) return null;
            var property = TypeDescriptor.GetProperties(record)[fieldName];
            return property == null ? null : property.GetValue(record);
        }

        /// <summary>The record a node was built from (null for an unbound node).</summary>
        public object GetDataRecordByNode(TreeListNode node) { return node == null ? null : node.DataRecord; }

        public void ExpandAll() { SetExpanded(Nodes, true); Invalidate(); }
        public void CollapseAll() { SetExpanded(Nodes, false); Invalidate(); }

        private void SetExpanded(TreeListNodes nodes, bool expanded)
        {
            foreach (TreeListNode node in nodes)
            {
                if (node.HasChildren && node.Expanded != expanded)
                {
                    node.Expanded = expanded;
                    var handler = expanded ? AfterExpand : AfterCollapse;
                    if (handler != null) handler(this, new NodeEventArgs(node));
                }
                SetExpanded(node.Nodes, expanded);
            }
        }

        /// <summary>Makes the node the only selected node and focuses it.</summary>
        public void SelectNode(TreeListNode node)
        {
            m_Selection.Clear();
            m_Selection.Add(node);
            FocusedNode = node;
        }

        /// <summary>
        /// Empty here, whereas DevExpress widens the columns to fit their content.
        /// </summary>
        public void BestFitColumns() { }

        /// <summary>Wraps a drag event of the tree list, with the node under the mouse as the target.</summary>
        public DXDragEventArgs GetDXDragEventArgs(DragEventArgs e)
        {
            var hit = CalcHitInfo(PointToClient(new Point(e.X, e.Y)));
            return new DXDragEventArgs(e, hit.Node);
        }

        /// <summary>Raises NodeChanged for a node whose state changed.</summary>
        public void RaiseNodeChanged(TreeListNode node, NodeChangeTypeEnum changeType)
        {
            if (NodeChanged != null) NodeChanged(this, new NodeChangedEventArgs(node, changeType));
        }

        /// <summary>Asks the NodeCellStyle handlers for a cell's appearance.</summary>
        public AppearanceObject GetNodeCellStyle(TreeListNode node, TreeListColumn column)
        {
            var appearance = new AppearanceObject();
            if (NodeCellStyle != null) NodeCellStyle(this, new GetCustomNodeCellStyleEventArgs(node, column, appearance));
            return appearance;
        }

        /// <summary>Lets the CustomDrawNodeCell handlers draw a cell; true when one of them did.</summary>
        public bool RaiseCustomDrawNodeCell(Graphics graphics, Rectangle bounds, TreeListNode node, TreeListColumn column)
        {
            if (CustomDrawNodeCell == null) return false;
            var e = new CustomDrawNodeCellEventArgs(new GraphicsCache(graphics), bounds, GetNodeCellStyle(node, column), node, column, node.GetDisplayText(column));
            CustomDrawNodeCell(this, e);
            return e.Handled;
        }

        /// <summary>Asks the PopupMenuShowing handlers whether the menu may open at the point.</summary>
        public bool RaisePopupMenuShowing(Point point)
        {
            var e = new PopupMenuShowingEventArgs(point, CalcHitInfo(point));
            if (PopupMenuShowing != null) PopupMenuShowing(this, e);
            return e.Allow;
        }

        /// <summary>Sets the filter and raises ColumnFilterChanged.</summary>
        public void SetFilter(CriteriaOperator criteria)
        {
            ActiveFilterCriteria = criteria;
            if (ColumnFilterChanged != null) ColumnFilterChanged(this, EventArgs.Empty);
        }

        private class UserLookAndFeelHolder { public readonly DevExpress.LookAndFeel.UserLookAndFeel Value = new DevExpress.LookAndFeel.UserLookAndFeel(); }
    }
}

namespace DevExpress.XtraTreeList.Columns
{
    public partial class TreeListOptionsColumn { public bool ReadOnly { get; set; } }

    public partial class TreeListColumn
    {
        public RepositoryItem ColumnEdit { get; set; }
    }

    public partial class TreeListColumnCollection
    {
        public TreeListColumn Add(TreeListColumn column) { column.AbsoluteIndex = List.Add(column); return column; }
        public TreeListColumn this[string fieldName] { get { return ColumnByFieldName(fieldName); } }
        public TreeListColumn ColumnByName(string name) { return List.Cast<TreeListColumn>().FirstOrDefault(c => c.Name == name); }
        public TreeListColumn ColumnByFieldName(string fieldName) { return List.Cast<TreeListColumn>().FirstOrDefault(c => c.FieldName == fieldName); }
    }
}

namespace DevExpress.XtraTreeList.Nodes
{
    public partial class TreeListNode
    {
        internal object DataRecord { get; set; }
        public object Tag { get; set; }
        public int ImageIndex { get; set; }
        public int SelectImageIndex { get; set; }
        public int StateImageIndex { get; set; }
        /// <summary>
        /// Id is the hash code here, which need not be unique across nodes, whereas DevExpress
        /// gives each node a unique Id.
        /// </summary>
        public int Id { get { return GetHashCode(); } }
    }
}

namespace DevExpress.XtraTreeList.Menu
{
    /// <summary>Declared so that the namespace the binder content viewer imports exists.</summary>
    public static class MenuNamespace { }
}

namespace DevExpress.XtraTreeList.Native
{
    /// <summary>Declared so that the namespace the binder content viewer imports exists.</summary>
    public static class NativeNamespace { }
}

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>The tree lookup editor's settings: the tree list it drops down and the fields it shows and stores.</summary>
    public class RepositoryItemTreeListLookUpEdit : RepositoryItemButtonEdit
    {
        public RepositoryItemTreeListLookUpEdit() { TreeList = new DevExpress.XtraTreeList.TreeList(); }
        public DevExpress.XtraTreeList.TreeList TreeList { get; set; }
        public object DataSource { get { return TreeList.DataSource; } set { TreeList.DataSource = value; } }
        public string DisplayMember { get; set; }
        public string ValueMember { get; set; }
        public string KeyMember { get; set; }
        public bool ImmediatePopup { get; set; }
        public DefaultBoolean AllowNullInput { get; set; }
        public DevExpress.XtraEditors.Controls.ShowDropDown ShowDropDown { get; set; }
        public bool ValidateOnEnterKey { get; set; }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum ShowDropDown { Never, SingleClick, DoubleClick }
}

namespace DevExpress.XtraEditors
{
    /// <summary>An editor whose value is picked from a tree list: the value is the ValueMember of the picked record.</summary>
    public class TreeListLookUpEdit : BaseEdit, ISupportInitialize
    {
        private readonly RepositoryItemTreeListLookUpEdit m_LookUpProperties = new RepositoryItemTreeListLookUpEdit();
        public new RepositoryItemTreeListLookUpEdit Properties { get { return m_LookUpProperties; } }
        protected override RepositoryItem GetProperties() { return m_LookUpProperties; }

        /// <summary>The record of the focused node of the tree list.</summary>
        public object GetSelectedDataRow() { return Properties.TreeList.GetDataRecordByNode(Properties.TreeList.FocusedNode); }

        /// <summary>Picks the node's record: the edit value becomes its ValueMember.</summary>
        public void SelectNode(TreeListNode node)
        {
            Properties.TreeList.FocusedNode = node;
            object record = Properties.TreeList.GetDataRecordByNode(node);
            var property = record == null || string.IsNullOrEmpty(Properties.ValueMember) ? null : TypeDescriptor.GetProperties(record)[Properties.ValueMember];
            EditValue = property == null ? record : property.GetValue(record);
        }

        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace DevExpress.XtraTreeList.Columns
{
    public partial class TreeListOptionsColumn
    {
        public bool AllowFocus { get; set; } = true;
        public bool FixedWidth { get; set; }
        public bool ShowInCustomizationForm { get; set; } = true;
        public bool ShowInExpressionEditor { get; set; } = true;
    }

    public partial class TreeListColumn
    {
        private readonly AppearanceObject m_AppearanceCell = new AppearanceObject();
        private readonly AppearanceObject m_AppearanceHeader = new AppearanceObject();
        public AppearanceObject AppearanceCell { get { return m_AppearanceCell; } }
        public AppearanceObject AppearanceHeader { get { return m_AppearanceHeader; } }
        public int ImageIndex { get; set; } = -1;
        public DevExpress.XtraGrid.ColumnSortMode SortMode { get; set; }
        public SortOrder SortOrder { get; set; }
        public string ToolTip { get; set; }
    }
}

namespace DevExpress.XtraTreeList.Nodes
{
    public partial class TreeListNode
    {
        /// <summary>The node's value in the column with the given field name.</summary>
        public object GetValue(string fieldName)
        {
            var column = TreeList.Columns.ColumnByFieldName(fieldName);
            return column == null ? null : GetValue(column.AbsoluteIndex);
        }

        /// <summary>Expands the node and all nodes under it.</summary>
        public void ExpandAll()
        {
            // Expanded is a plain property in this stub, so expanding raises no events, whereas in
            // DevExpress setting it raises BeforeExpand and AfterExpand.
            if (HasChildren) Expanded = true;
            foreach (TreeListNode child in Nodes) child.ExpandAll();
        }
    }

    /// <summary>A node of a tree list's node collection that is not (yet) in it: it holds the given data.</summary>
    public class XtraListNode : TreeListNode
    {
        public XtraListNode(object data, TreeListNodes owner) : base(owner.TreeList, owner.ParentNode, new object[] { data }) { }
    }
}

namespace DevExpress.XtraTreeList.Nodes.Operations
{
    /// <summary>Collapses every node it visits, except the one given.</summary>
    public class CollapseAllNodes : TreeListOperation
    {
        private readonly TreeListNode m_Except;
        public CollapseAllNodes(TreeListNode except) { m_Except = except; }
        public override void Execute(TreeListNode node) { if (node != m_Except) node.Expanded = false; }
    }

    public partial class TreeListNodesIterator
    {
        /// <summary>Runs the action on every node of the tree, parents before their children.</summary>
        public void DoOperation(Action<TreeListNode> operation) { DoOperation(new ActionOperation(operation)); }

        private class ActionOperation : TreeListOperation
        {
            private readonly Action<TreeListNode> m_Action;
            public ActionOperation(Action<TreeListNode> action) { m_Action = action; }
            public override void Execute(TreeListNode node) { m_Action(node); }
        }
    }
}
