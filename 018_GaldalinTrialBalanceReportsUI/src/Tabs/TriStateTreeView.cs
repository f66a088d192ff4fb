// TriStateTreeView: the fund tree of the report setup pages (funds, JE report, fund selection); its source is not in
// the tree. Each node's StateImageIndex holds its check state as the callers read it: 0 unchecked, 1 checked,
// 2 partly checked (some descendants checked). Checking a node checks or clears its whole subtree and recomputes its
// ancestors. A click on the state image or the space bar toggles the node and raises AfterCheck with that action;
// checks made from code (and the cascade) arrive with TreeViewAction.Unknown.
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace Galdalin.TrialBalance.Reports.UI.Tabs
{
    public class TriStateTreeView : TreeView
    {
        private bool _cascading;
        private TreeViewAction _pendingAction = TreeViewAction.Unknown;

        public TriStateTreeView()
        {
            StateImageList = new ImageList();
            foreach (var state in new[] { CheckBoxState.UncheckedNormal, CheckBoxState.CheckedNormal, CheckBoxState.MixedNormal })
            {
                var image = new Bitmap(16, 16);
                using (var g = Graphics.FromImage(image))
                {
                    CheckBoxRenderer.DrawCheckBox(g, new Point(2, 2), state);
                }
                StateImageList.Images.Add(image);
            }
        }

        protected override void OnNodeMouseClick(TreeNodeMouseClickEventArgs e)
        {
            // The state image stands just left of the node's label.
            if (e.Button == MouseButtons.Left && e.X < e.Node.Bounds.Left && e.X >= e.Node.Bounds.Left - StateImageList.ImageSize.Width)
            {
                Toggle(e.Node, TreeViewAction.ByMouse);
            }
            base.OnNodeMouseClick(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Space && SelectedNode != null)
            {
                Toggle(SelectedNode, TreeViewAction.ByKeyboard);
            }
            base.OnKeyDown(e);
        }

        private void Toggle(TreeNode node, TreeViewAction action)
        {
            _pendingAction = action;
            node.Checked = node.StateImageIndex != 1;
        }

        protected override void OnAfterCheck(TreeViewEventArgs e)
        {
            if (_cascading)
            {
                base.OnAfterCheck(e);
                return;
            }
            TreeViewAction action = _pendingAction;
            _pendingAction = TreeViewAction.Unknown;
            _cascading = true;
            try
            {
                SetSubtree(e.Node, e.Node.Checked);
                for (TreeNode parent = e.Node.Parent; parent != null; parent = parent.Parent)
                {
                    int state = -1;
                    foreach (TreeNode child in parent.Nodes)
                    {
                        int childState = child.StateImageIndex == 1 || child.StateImageIndex == 2 ? child.StateImageIndex : 0;
                        state = state == -1 || state == childState ? childState : 2;
                    }
                    parent.StateImageIndex = state;
                    parent.Checked = state == 1;
                }
            }
            finally
            {
                _cascading = false;
            }
            base.OnAfterCheck(action == TreeViewAction.Unknown ? e : new TreeViewEventArgs(e.Node, action));
        }

        private static void SetSubtree(TreeNode node, bool check)
        {
            node.StateImageIndex = check ? 1 : 0;
            foreach (TreeNode child in node.Nodes)
            {
                child.Checked = check;
                SetSubtree(child, check);
            }
        }
    }
}
