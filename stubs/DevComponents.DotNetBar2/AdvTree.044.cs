// Stands in for DevComponents.AdvTree (DevComponents.DotNetBar2): a multi-column tree control. Holds real
// nodes, cells and column headers; raises the check, click and expand events the way the real control does;
// draws nothing of its own.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace DevComponents.AdvTree
{
    public enum eTreeAction { Code, Mouse, Keyboard, Expand, Collapse }
    public enum eMultiSelectRule { SameParent, AnyNode }
    public enum eCellPartAlignment { Default, NearTop, NearCenter, NearBottom, CenterTop, CenterCenter, FarCenter }
    public enum eColumnImageAlignment { Default, Left, Right }

    public static class AdvTreeSettings
    {
        public static bool SelectedScrollIntoViewHorizontal = true;
    }

    public class AdvTreeNodeEventArgs : EventArgs
    {
        public AdvTreeNodeEventArgs(eTreeAction action, Node node) { Action = action; Node = node; }
        public eTreeAction Action { get; set; }
        public Node Node { get; set; }
    }

    public class AdvTreeCellEventArgs : EventArgs
    {
        public AdvTreeCellEventArgs(eTreeAction action, Cell cell) { Action = action; Cell = cell; }
        public eTreeAction Action { get; set; }
        public Cell Cell { get; set; }
    }

    public class AdvTreeCellBeforeCheckEventArgs : AdvTreeCellEventArgs
    {
        public AdvTreeCellBeforeCheckEventArgs(eTreeAction action, Cell cell, CheckState newCheckState) : base(action, cell) { NewCheckState = newCheckState; }
        public CheckState NewCheckState { get; private set; }
        public bool Cancel { get; set; }
    }

    public class TreeNodeMouseEventArgs : EventArgs
    {
        public TreeNodeMouseEventArgs(Node node, MouseButtons button, int clicks, int delta, int x, int y)
        {
            Node = node; Button = button; Clicks = clicks; Delta = delta; X = x; Y = y;
        }
        public Node Node { get; private set; }
        public MouseButtons Button { get; private set; }
        public int Clicks { get; private set; }
        public int Delta { get; private set; }
        public int X { get; private set; }
        public int Y { get; private set; }
    }

    public class TreeDragFeedbackEventArgs : EventArgs
    {
        public TreeDragFeedbackEventArgs(Node parentNode, int insertPosition, Node dragNode) { ParentNode = parentNode; InsertPosition = insertPosition; DragNode = dragNode; AllowDrop = true; }
        public Node ParentNode { get; set; }
        public int InsertPosition { get; set; }
        public Node DragNode { get; private set; }
        public bool AllowDrop { get; set; }
    }

    public delegate void AdvTreeNodeEventHandler(object sender, AdvTreeNodeEventArgs e);
    public delegate void AdvTreeCellEventHandler(object sender, AdvTreeCellEventArgs e);
    public delegate void AdvTreeCellBeforeCheckEventHandler(object sender, AdvTreeCellBeforeCheckEventArgs e);
    public delegate void TreeNodeMouseEventHandler(object sender, TreeNodeMouseEventArgs e);
    public delegate void TreeDragFeedbackEventHander(object sender, TreeDragFeedbackEventArgs e);

    public partial class AdvTree : Control
    {
        private Node m_SelectedNode;

        public AdvTree()
        {
            Nodes = new NodeCollection(this, null);
            Columns = new ColumnHeaderCollection();
            Styles = new ElementStyleCollection();
            BackgroundStyle = new ElementStyle();
            PathSeparator = "\\";
        }

        public NodeCollection Nodes { get; private set; }
        public ColumnHeaderCollection Columns { get; private set; }
        public ElementStyleCollection Styles { get; private set; }
        public ElementStyle BackgroundStyle { get; private set; }
        public ElementStyle NodeStyle { get; set; }
        public ElementStyle NodeStyleSelected { get; set; }
        public ElementStyle ColumnStyleNormal { get; set; }
        public string LicenseKey { get; set; }
        public string PathSeparator { get; set; }
        public bool MultiSelect { get; set; }
        public eMultiSelectRule MultiSelectRule { get; set; }
        public bool SuspendPaint { get; set; }
        public Image CheckBoxImageChecked { get; set; }
        public Image CheckBoxImageUnChecked { get; set; }
        public Image CheckBoxImageIndeterminate { get; set; }

        public Node SelectedNode
        {
            get { return m_SelectedNode; }
            set { Node old = m_SelectedNode; m_SelectedNode = value; SelectedNodeChanged(old, value); }
        }

        public event AdvTreeCellEventHandler AfterCheck;
        public event AdvTreeCellBeforeCheckEventHandler BeforeCheck;
        public event TreeNodeMouseEventHandler NodeClick;
        public event AdvTreeNodeEventHandler AfterExpand;
        public event AdvTreeNodeEventHandler AfterCollapse;
        public event TreeDragFeedbackEventHander NodeDragFeedback;

        /// <summary>Raised by a cell before its check state changes; true when a handler cancelled.</summary>
        internal bool InvokeBeforeCheck(Cell cell, CheckState newState, eTreeAction action)
        {
            if (BeforeCheck == null) return false;
            AdvTreeCellBeforeCheckEventArgs e = new AdvTreeCellBeforeCheckEventArgs(action, cell, newState);
            BeforeCheck(this, e);
            return e.Cancel;
        }

        internal void InvokeAfterCheck(Cell cell, eTreeAction action)
        {
            if (AfterCheck != null) AfterCheck(this, new AdvTreeCellEventArgs(action, cell));
        }

        internal void InvokeExpandChanged(Node node, bool expanded)
        {
            AdvTreeNodeEventHandler handler = expanded ? AfterExpand : AfterCollapse;
            if (handler != null) handler(this, new AdvTreeNodeEventArgs(eTreeAction.Code, node));
        }

        protected virtual void OnNodeClick(TreeNodeMouseEventArgs e)
        {
            if (NodeClick != null) NodeClick(this, e);
        }

        /// <summary>A click on a node: selects it and its cell under the point, then raises NodeClick.</summary>
        public void ClickNode(Node node, Cell cell, MouseButtons button, int x, int y)
        {
            SelectedNode = node;
            node.SelectedCell = cell;
            OnNodeClick(new TreeNodeMouseEventArgs(node, button, 1, 0, x, y));
        }

        protected virtual void OnNodeDragFeedback(TreeDragFeedbackEventArgs e)
        {
            if (NodeDragFeedback != null) NodeDragFeedback(this, e);
        }
    }

    public partial class Node : Component
    {
        private bool m_Expanded;
        private Cell m_SelectedCell;

        public Node()
        {
            Cells = new CellCollection(this);
            Nodes = new NodeCollection(null, this);
            Cells.Add(new Cell());
            Visible = true;
            Selectable = true;
        }

        public Node(string text) : this() { Text = text; }

        public CellCollection Cells { get; private set; }
        public NodeCollection Nodes { get; private set; }
        public object Tag { get; set; }
        public string Name { get; set; }
        public bool Visible { get; set; }
        public bool Selectable { get; set; }
        public ElementStyle Style { get; set; }
        public Node Parent { get; internal set; }
        internal NodeCollection ParentCollection { get; set; }

        public AdvTree TreeControl
        {
            get
            {
                Node node = this;
                while (node.Parent != null) node = node.Parent;
                return node.ParentCollection == null ? null : node.ParentCollection.Tree;
            }
        }

        public int Index { get { return ParentCollection == null ? -1 : ParentCollection.IndexOf(this); } }

        public string Text
        {
            get { return Cells.Count > 0 ? Cells[0].Text : string.Empty; }
            set { if (Cells.Count > 0) Cells[0].Text = value; }
        }

        public CheckState CheckState
        {
            get { return Cells.Count > 0 ? Cells[0].CheckState : CheckState.Unchecked; }
            set { if (Cells.Count > 0) Cells[0].CheckState = value; }
        }

        public bool Checked
        {
            get { return CheckState == CheckState.Checked; }
            set { if (Cells.Count > 0) Cells[0].SetChecked(value, eTreeAction.Code); }
        }

        public bool Expanded
        {
            get { return m_Expanded; }
            set
            {
                if (m_Expanded == value) return;
                m_Expanded = value;
                AdvTree tree = TreeControl;
                if (tree != null) tree.InvokeExpandChanged(this, value);
            }
        }

        public void Expand() { Expanded = true; }
        public void Collapse() { Expanded = false; }

        /// <summary>The cell last clicked; the node's first cell until then.</summary>
        public Cell SelectedCell
        {
            get { return m_SelectedCell ?? (Cells.Count > 0 ? Cells[0] : null); }
            set { m_SelectedCell = value; }
        }

        public void Remove()
        {
            if (ParentCollection != null) ParentCollection.Remove(this);
        }
    }

    public partial class NodeCollection : IEnumerable
    {
        private readonly List<Node> m_List = new List<Node>();

        internal NodeCollection(AdvTree tree, Node owner) { Tree = tree; Owner = owner; }

        internal AdvTree Tree { get; private set; }
        internal Node Owner { get; private set; }

        public int Count { get { return m_List.Count; } }
        public Node this[int index] { get { return m_List[index]; } }

        public int Add(Node node) { Attach(node); m_List.Add(node); return m_List.Count - 1; }
        public void Insert(int index, Node node) { Attach(node); m_List.Insert(index, node); }
        public void Remove(Node node) { if (m_List.Remove(node)) { node.Parent = null; node.ParentCollection = null; } }
        public int IndexOf(Node node) { return m_List.IndexOf(node); }
        public bool Contains(Node node) { return m_List.Contains(node); }
        public void Clear() { foreach (Node node in m_List) { node.Parent = null; node.ParentCollection = null; } m_List.Clear(); }
        public IEnumerator GetEnumerator() { return m_List.GetEnumerator(); }

        private void Attach(Node node)
        {
            node.Remove();
            node.Parent = Owner;
            node.ParentCollection = this;
        }
    }

    public class CellImages
    {
        public Image Image { get; set; }
    }

    public class Cell : Component
    {
        private CheckState m_CheckState = CheckState.Unchecked;

        public Cell() { Images = new CellImages(); Text = string.Empty; }
        public Cell(string text) : this() { Text = text; }

        public string Name { get; set; }
        public string Text { get; set; }
        public object Tag { get; set; }
        public Node Parent { get; internal set; }
        public CellImages Images { get; private set; }
        public eCellPartAlignment ImageAlignment { get; set; }
        public bool CheckBoxVisible { get; set; }
        public bool CheckBoxThreeState { get; set; }
        public eCellPartAlignment CheckBoxAlignment { get; set; }
        public ElementStyle StyleNormal { get; set; }
        public Rectangle TextBounds { get; set; }
        public Rectangle ImageBounds { get; set; }

        public bool Checked
        {
            get { return m_CheckState == CheckState.Checked; }
            set { SetChecked(value, eTreeAction.Code); }
        }

        public CheckState CheckState
        {
            get { return m_CheckState; }
            set { SetCheckState(value, eTreeAction.Code); }
        }

        public void SetChecked(bool value, eTreeAction action)
        {
            SetCheckState(value ? CheckState.Checked : CheckState.Unchecked, action);
        }

        /// <summary>
        /// BeforeCheck may cancel; the state changes and AfterCheck follows. The event args carry the cell, so
        /// BeforeCheck still reads the old state.
        /// </summary>
        private void SetCheckState(CheckState value, eTreeAction action)
        {
            if (m_CheckState == value) return;
            AdvTree tree = Parent == null ? null : Parent.TreeControl;
            if (tree != null && tree.InvokeBeforeCheck(this, value, action)) return;
            m_CheckState = value;
            if (tree != null) tree.InvokeAfterCheck(this, action);
        }
    }

    public class CellCollection : IEnumerable
    {
        private readonly List<Cell> m_List = new List<Cell>();
        private readonly Node m_Owner;

        internal CellCollection(Node owner) { m_Owner = owner; }

        public int Count { get { return m_List.Count; } }
        public Cell this[int index] { get { return m_List[index]; } }
        public int Add(Cell cell) { cell.Parent = m_Owner; m_List.Add(cell); return m_List.Count - 1; }
        public void Remove(Cell cell) { if (m_List.Remove(cell)) cell.Parent = null; }
        public void Clear() { foreach (Cell cell in m_List) cell.Parent = null; m_List.Clear(); }
        public IEnumerator GetEnumerator() { return m_List.GetEnumerator(); }
    }

    public class ColumnWidth
    {
        public int Absolute { get; set; }
        public int Relative { get; set; }
    }

    public class ColumnHeader : Component
    {
        public ColumnHeader() { Width = new ColumnWidth(); Visible = true; Text = string.Empty; }
        public ColumnHeader(string text) : this() { Text = text; }

        public string Text { get; set; }
        public string Name { get; set; }
        public string ColumnName { get; set; }
        public bool Visible { get; set; }
        public ColumnWidth Width { get; private set; }
        public int MinimumWidth { get; set; }
        public Image Image { get; set; }
        public eColumnImageAlignment ImageAlignment { get; set; }

        public event MouseEventHandler MouseDown;

        public void OnMouseDown(MouseEventArgs e)
        {
            if (MouseDown != null) MouseDown(this, e);
        }
    }

    public class ColumnHeaderCollection : IEnumerable
    {
        private readonly List<ColumnHeader> m_List = new List<ColumnHeader>();

        public int Count { get { return m_List.Count; } }
        public ColumnHeader this[int index] { get { return m_List[index]; } }
        public int Add(ColumnHeader column) { m_List.Add(column); return m_List.Count - 1; }
        public void Remove(ColumnHeader column) { m_List.Remove(column); }
        public void Clear() { m_List.Clear(); }
        public IEnumerator GetEnumerator() { return m_List.GetEnumerator(); }
    }
}
