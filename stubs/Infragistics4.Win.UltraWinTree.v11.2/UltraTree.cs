// Stands in for Infragistics' UltraTree (Infragistics4.Win.UltraWinTree.v11.2): a plain Control holding keyed nodes
// (each with its text, data key, expansion, selection and child nodes), the node appearance overrides, the selected
// and active nodes, and the AfterSelect/AfterActivate events. It draws nothing of its own.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinTree
{
    public partial class UltraTree : Control
    {
        private UltraTreeNode _activeNode;

        public UltraTree()
        {
            Nodes = new TreeNodesCollection(this, null);
            SelectedNodes = new SelectedNodesCollection(this);
        }

        public TreeNodesCollection Nodes { get; }

        public Override Override { get; set; } = new Override();

        public SelectedNodesCollection SelectedNodes { get; }

        public event SelectEventHandler AfterSelect;

        public event AfterNodeChangedEventHandler AfterActivate;

        public UltraTreeNode ActiveNode
        {
            get => _activeNode;
            set
            {
                // Only AfterActivate is raised here. The real tree raises a cancelable
                // BeforeActivate first.
                if (ReferenceEquals(_activeNode, value)) return;
                _activeNode = value;
                AfterActivate?.Invoke(this, new NodeEventArgs(value));
            }
        }

        public void ExpandAll() => ForAll(Nodes, n => n.Expanded = true);

        public void CollapseAll() => ForAll(Nodes, n => n.Expanded = false);

        public UltraTreeNode GetNodeByKey(string key) => Find(Nodes, key);

        private static UltraTreeNode Find(TreeNodesCollection nodes, string key) =>
            nodes.Cast<UltraTreeNode>().Select(n => n.Key == key ? n : Find(n.Nodes, key)).FirstOrDefault(n => n != null);

        private static void ForAll(TreeNodesCollection nodes, Action<UltraTreeNode> action)
        {
            foreach (UltraTreeNode node in nodes)
            {
                action(node);
                ForAll(node.Nodes, action);
            }
        }

        internal void OnSelectionChanged() => AfterSelect?.Invoke(this, new SelectEventArgs(SelectedNodes));

        internal void OnNodeRemoved(UltraTreeNode node)
        {
            if (node.Selected) node.Selected = false;
            if (ReferenceEquals(_activeNode, node)) ActiveNode = null;
            foreach (UltraTreeNode child in node.Nodes) OnNodeRemoved(child);
        }
    }

    public class UltraTreeNode : KeyedSubObjectBase
    {
        private bool _selected;

        public UltraTreeNode() : this(null, null) { }

        public UltraTreeNode(string key, string text) : base(key)
        {
            Text = text;
            Nodes = new TreeNodesCollection(null, this);
        }

        public string Text { get; set; }

        public object DataKey { get; set; }

        public bool Expanded { get; set; }

        public bool Visible { get; set; } = true;

        public Override Override { get; } = new Override();

        public TreeNodesCollection Nodes { get; }

        public TreeNodesCollection ParentNodesCollection { get; internal set; }

        public UltraTreeNode Parent => ParentNodesCollection?.ParentNode;

        public UltraTree Control => ParentNodesCollection?.Tree;

        public int Index => ParentNodesCollection == null ? -1 : ParentNodesCollection.IndexOf(this);

        public bool HasNodes => Nodes.Count > 0;

        public bool Selected
        {
            get => _selected;
            set
            {
                if (_selected == value) return;
                _selected = value;
                var tree = Control;
                if (tree == null) return;
                tree.SelectedNodes.Set(this, value);
                tree.OnSelectionChanged();
            }
        }

        public void Remove() => ParentNodesCollection?.Remove(this);

        /// <summary>Moves the node into the collection of the given node: before or after it, or first or last there.</summary>
        public void Reposition(UltraTreeNode node, NodePosition position)
        {
            var target = node.ParentNodesCollection;
            if (target == null || ReferenceEquals(node, this)) return;
            ParentNodesCollection?.Detach(this);
            var index = position == NodePosition.First ? 0
                : position == NodePosition.Last ? target.Count
                : target.IndexOf(node) + (position == NodePosition.Next ? 1 : 0);
            target.Insert(index, this);
        }

        internal void Unselect() => _selected = false;
    }

    public class TreeNodesCollection : KeyedSubObjectsCollectionBase
    {
        private readonly UltraTree _tree;

        internal TreeNodesCollection(UltraTree tree, UltraTreeNode parentNode)
        {
            _tree = tree;
            ParentNode = parentNode;
        }

        public UltraTreeNode ParentNode { get; }

        public UltraTree Tree => _tree ?? ParentNode?.Control;

        public Override Override { get; } = new Override();

        public UltraTreeNode this[int index] => (UltraTreeNode)List[index];

        public UltraTreeNode this[string key] => (UltraTreeNode)List[IndexOf(key)];

        public UltraTreeNode Add(string key, string text) => Add(new UltraTreeNode(key, text));

        public UltraTreeNode Add(string key) => Add(key, key);

        public UltraTreeNode Add() => Add(new UltraTreeNode());

        public UltraTreeNode Add(UltraTreeNode node)
        {
            if (node.Key != null && Tree?.GetNodeByKey(node.Key) != null)
                throw new ArgumentException("Key already exists: " + node.Key, nameof(node));
            node.ParentNodesCollection = this;
            List.Add(node);
            return node;
        }

        public int IndexOf(UltraTreeNode node) => List.IndexOf(node);

        internal void Insert(int index, UltraTreeNode node)
        {
            node.ParentNodesCollection = this;
            List.Insert(index, node);
        }

        internal void Detach(UltraTreeNode node)
        {
            List.Remove(node);
            node.ParentNodesCollection = null;
        }

        public void Remove(UltraTreeNode node)
        {
            if (!List.Remove(node)) return;
            Tree?.OnNodeRemoved(node);
            node.ParentNodesCollection = null;
        }

        public void Clear()
        {
            foreach (var node in List.Cast<UltraTreeNode>().ToList()) Remove(node);
        }
    }

    public class SelectedNodesCollection : DisposableObjectCollectionBase
    {
        private readonly UltraTree _tree;

        internal SelectedNodesCollection(UltraTree tree) { _tree = tree; }

        public UltraTreeNode this[int index] => (UltraTreeNode)List[index];

        internal void Set(UltraTreeNode node, bool selected)
        {
            if (selected && !List.Contains(node)) List.Add(node);
            if (!selected) List.Remove(node);
        }

        public void Clear()
        {
            foreach (UltraTreeNode node in List) node.Unselect();
            List.Clear();
            _tree.OnSelectionChanged();
        }
    }

    public class Override
    {
        public Appearance NodeAppearance { get; set; } = new Appearance();

        public SelectType SelectionType { get; set; }
    }

    public enum NodePosition { First, Last, Next, Previous }

    public enum SelectType { Default, None, Single, Extended, SingleAutoDrag, ExtendedAutoDrag }

    public class NodeEventArgs : EventArgs
    {
        public NodeEventArgs(UltraTreeNode node) { TreeNode = node; }

        public UltraTreeNode TreeNode { get; }
    }

    public delegate void AfterNodeChangedEventHandler(object sender, NodeEventArgs e);

    public class SelectEventArgs : EventArgs
    {
        public SelectEventArgs(SelectedNodesCollection newSelections) { NewSelections = newSelections; }

        public SelectedNodesCollection NewSelections { get; }
    }

    public delegate void SelectEventHandler(object sender, SelectEventArgs e);
}
