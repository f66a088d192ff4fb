// Stands in for more of the vendor's tree (DevComponents.AdvTree.AdvTree) and button (DevComponents.DotNetBar.ButtonX):
// what the knowledge-coach title controls (025) call: the expand button size, batched updates, the selected-node
// collection, and the button's colour table.
using System.Collections;
using System.Drawing;

namespace DevComponents.AdvTree
{
    public partial class AdvTree
    {
        private Size m_ExpandButtonSize = new Size(8, 8);

        /// <summary>Size of the expand/collapse button drawn beside nodes with children (8x8 by default).</summary>
        public Size ExpandButtonSize { get { return m_ExpandButtonSize; } set { m_ExpandButtonSize = value; } }

        /// <summary>The selected nodes (the stand-in keeps one selection: SelectedNode).</summary>
        public SelectedNodeCollection SelectedNodes { get { return new SelectedNodeCollection(this); } }

        /// <summary>Stops painting until EndUpdate.</summary>
        public void BeginUpdate() { SuspendPaint = true; }

        public void EndUpdate() { SuspendPaint = false; Invalidate(); }
    }

    public class SelectedNodeCollection : IEnumerable
    {
        private readonly AdvTree m_Tree;
        internal SelectedNodeCollection(AdvTree tree) { m_Tree = tree; }
        public int Count { get { return m_Tree.SelectedNode == null ? 0 : 1; } }
        /// <summary>Deselects every node.</summary>
        public void Clear() { m_Tree.SelectedNode = null; }
        public IEnumerator GetEnumerator() { return (m_Tree.SelectedNode == null ? new Node[0] : new[] { m_Tree.SelectedNode }).GetEnumerator(); }
    }
}

namespace DevComponents.DotNetBar
{
    public enum eButtonColor { Blue, BlueOrb, BlueWithBackground, Flat, Magenta, MagentaWithBackground, Office2007WithBackground, Orange, OrangeWithBackground }

    public partial class ButtonX
    {
        public eButtonColor ColorTable { get; set; }
    }
}
