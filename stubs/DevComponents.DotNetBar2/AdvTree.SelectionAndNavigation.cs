// Stands in for more of the vendor's tree (DevComponents.AdvTree, DevComponents.DotNetBar2): what the knowledge-coach
// control library's audit-area list (008) calls: layout settings, the selection events, node navigation in tree order
// and NodeCollection.AddRange.
using System;

namespace DevComponents.AdvTree
{
    public enum eExpandButtonType { Ellipse, Rectangle, Image, Triangle }

    public partial class AdvTree
    {
        public bool ColumnsVisible { get; set; }
        public bool DoubleClickTogglesNode { get; set; }
        public bool DragDropEnabled { get; set; }
        public eExpandButtonType ExpandButtonType { get; set; }
        public int ExpandWidth { get; set; }
        public bool GridColumnLines { get; set; }
        public int NodeSpacing { get; set; }

        public event EventHandler SelectionChanged;
        public event AdvTreeNodeEventHandler AfterNodeSelect;
        public event AdvTreeNodeEventHandler AfterNodeDeselect;

        partial void SelectedNodeChanged(Node oldNode, Node newNode);

        /// <summary>Raised by the SelectedNode setter: the old node is deselected, the new one selected.</summary>
        partial void SelectedNodeChanged(Node oldNode, Node newNode)
        {
            if (oldNode == newNode) return;
            if (oldNode != null && AfterNodeDeselect != null) AfterNodeDeselect(this, new AdvTreeNodeEventArgs(eTreeAction.Code, oldNode));
            if (newNode != null && AfterNodeSelect != null) AfterNodeSelect(this, new AdvTreeNodeEventArgs(eTreeAction.Code, newNode));
            if (SelectionChanged != null) SelectionChanged(this, EventArgs.Empty);
        }

        public void RecalcLayout() { Invalidate(); }
    }

    public partial class Node
    {
        public Node PrevNode { get { return Sibling(-1); } }
        public Node NextNode { get { return Sibling(1); } }

        /// <summary>The next visible node in tree order: the first visible child of an expanded node, else the next
        /// visible sibling of this node or of its nearest ancestor.</summary>
        public Node NextVisibleNode
        {
            get
            {
                if (Expanded)
                    foreach (Node child in Nodes) if (child.Visible) return child;
                for (Node n = this; n != null; n = n.Parent)
                    for (Node s = n.NextNode; s != null; s = s.NextNode)
                        if (s.Visible) return s;
                return null;
            }
        }

        /// <summary>The previous visible node in tree order: the last visible node under the previous visible
        /// sibling, else the parent.</summary>
        public Node PrevVisibleNode
        {
            get
            {
                for (Node s = PrevNode; s != null; s = s.PrevNode)
                {
                    if (!s.Visible) continue;
                    Node last = s;
                    while (last.Expanded && last.LastVisibleChild != null) last = last.LastVisibleChild;
                    return last;
                }
                return Parent;
            }
        }

        private Node LastVisibleChild
        {
            get
            {
                for (int i = Nodes.Count - 1; i >= 0; i--) if (Nodes[i].Visible) return Nodes[i];
                return null;
            }
        }

        private Node Sibling(int offset)
        {
            if (ParentCollection == null) return null;
            int i = ParentCollection.IndexOf(this) + offset;
            return i >= 0 && i < ParentCollection.Count ? ParentCollection[i] : null;
        }
    }

    public partial class NodeCollection
    {
        public void AddRange(Node[] nodes) { foreach (Node node in nodes) Add(node); }
    }
}
