// Stands in for more of Infragistics' UltraTree (Infragistics4.Win.UltraWinTree.v11.2) as the trial balance import
// wizard (009) uses it: the designer's initialization, the expand and collapse events (for handlers to attach to), the selection display and scrolling
// settings, and the node under a point: the tree lays out no nodes on screen, so no point has one.
using System.Drawing;

namespace Infragistics.Win.UltraWinTree
{
    public enum ScrollBounds { ScrollToLastItem, ScrollToFill }

    /// <summary>How clicks select nodes (the designer sets it by number; the numbers are this stand-in's own).</summary>
    public enum SelectionBehavior { Default, ExtendedAutoDrag }

    public partial class UltraTree : System.ComponentModel.ISupportInitialize
    {
        public void BeginInit() { }

        public void EndInit() { }

        public event AfterNodeChangedEventHandler AfterExpand;

        public event AfterNodeChangedEventHandler AfterCollapse;

        public bool HideSelection { get; set; } = true;

        public ScrollBounds ScrollBounds { get; set; }

        public SelectionBehavior SelectionBehavior { get; set; }

        public UltraTreeNode GetNodeFromPoint(Point point) => null;
    }
}
