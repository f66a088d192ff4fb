/*
 * Connects the account-groupings tree and the unassigned-accounts grid to the presenter. Keyboard
 * shortcuts, focus and selection changes, and menu clicks become presenter calls. Grid rows can be
 * dragged out as the UnassignedAccounts collection. The tree accepts such a drag only over a node
 * that resolves to a group; on drop the presenter reassigns the accounts and the unassigned count
 * is refreshed. A nullable drag start point decides whether mouse movement starts a drag: a left
 * press over a row sets it, and a new press, a release or a started drag clears it.
 */
#region

using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Infragistics.Shared;
using Infragistics.Win.UltraWinTree;
using Galdalin.CommonLibrary;
using UpgradeHelpers.WinAPI.PInvoke.SafeNative;
using Galdalin.TrialBalance.UI.ExtensionMethods;
using Galdalin.TrialBalance.UI.MVP.IViews;
using Galdalin.TrialBalance.UI.MVP.IViews.AccountGroupings;
using Galdalin.TrialBalance.UI.MVP.Presenters;

#endregion

namespace Galdalin.TrialBalance.UI.MVP.Views.AccountGroupings
{
    public partial class AccountGroupingsView : AccountGroupingsView_Base, IAccountGroupingsView, IGenericBaseView<AccountGroupingsPresenter>
    {
        void GroupsUltraTree_Enter(object sender, EventArgs e) => _presenter.HandleTreeSelectionChanged();

        /// <summary>
        /// A shortcut fires only while its menu item is enabled, so the keyboard follows the same
        /// enablement as the menu. Only the first matching branch runs.
        /// </summary>
        void GroupsUltraTree_KeyDown(object eventSender, KeyEventArgs eventArgs)
        {
            if (_deleteMenuItem.Enabled && eventArgs.KeyCode == Keys.Delete)
            {
                _presenter.HandleDelete();
            }
            else if (_cutMenuItem.Enabled && eventArgs.KeyCode == Keys.X && eventArgs.Control)
            {
                _presenter.HandleCut();
            }
            else if (_copyMenuItem.Enabled && eventArgs.KeyCode == Keys.C && eventArgs.Control)
            {
                _presenter.HandleCopy();
            }
            else if (_pasteMenuItem.Enabled && eventArgs.KeyCode == Keys.V && eventArgs.Control)
            {
                _presenter.HandlePaste();
            }
        }

        void GroupsUltraTree_DragOver(object sender, DragEventArgs e)
        {
            // Starting at None rejects drags that carry any other data type or point at no group.
            e.Effect = DragDropEffects.None;
            if (e.Data.GetDataPresent(typeof(ReadOnlyCollection<IAccount>)))
            {
                var group = this.GetGroupFromScreenPoint(new Point(e.X, e.Y));
                if (group != null)
                {
                    // Selecting the group under the cursor marks the drop target while the drag
                    // moves.
                    group.Select();
                    e.Effect = DragDropEffects.Move;
                }
            }
        }

        void GroupsUltraTree_DragDrop(object sender, DragEventArgs e)
        {
            // The nested ScopeAction blocks wrap the drop in BeginUpdate/EndUpdate pairs for the
            // grid and the tree. The reassignment and the count refresh both run inside these
            // pairs.
            using (new ScopeAction(
                () => this.UnassignedAccountsGridView.BeginUpdate(),
                () => this.UnassignedAccountsGridView.EndUpdate()))
            {
                using (new ScopeAction(
                () => this._groupsUltraTree.BeginUpdate(),
                () => this._groupsUltraTree.EndUpdate()))
                {
                    var unassignedAccounts = 
                        (ReadOnlyCollection<IAccount>)e.Data.GetData(typeof(ReadOnlyCollection<IAccount>));
                    // This can be null when the drop lands on empty space; it is passed to the
                    // presenter unchanged.
                    var group = GetGroupFromScreenPoint(new Point(e.X, e.Y));
                    _presenter.HandleDragDrop(unassignedAccounts, group);
                    this.PopulateUnassignedAccountsCount();
                }
            }
        }

        /// <summary>
        /// Takes screen coordinates, as drag events supply, and converts them to tree client
        /// coordinates. A group node yields its group and an account node yields that account's
        /// Group. Any other tag, or no node, yields null.
        /// </summary>
        IGroup GetGroupFromScreenPoint(Point p)
        {
            var node = _groupsUltraTree.GetNodeFromPoint(
                _groupsUltraTree.PointToClient(p));
            return (node != null) ?
                node.Tag is IGroup ? (IGroup)node.Tag :
                node.Tag is IAccount ? ((IAccount)node.Tag).Group :
                null : null;
        }

        void GroupsUltraTree_MouseDown(object eventSender, MouseEventArgs eventArgs)
        {
            if (eventArgs.Button == MouseButtons.Right)
            {
                var uiElement = this._groupsUltraTree.UIElement.ElementFromPoint(eventArgs.Location);

                var node = this._groupsUltraTree.GetNodeFromPoint(eventArgs.Location);
                if (node != null)
                {
                    // Right-clicking a node that is already selected keeps the whole selection, so
                    // the menu acts on every selected node.
                    if (!node.Selected)
                    {
                        // Ctrl held down at the time of the click (async state high bit set) keeps
                        // the existing selection and adds this node to it; otherwise
                        // right-clicking an unselected node replaces the selection.
                        if ((user32.GetAsyncKeyState(0x11) & 0x8000) == 0)
                        {
                            this._groupsUltraTree.SelectedNodes.Clear();
                        }
                        node.Selected = true;
                    }
                }

                // The menu opens even when the click misses every node.
                this._groupOptionsContextMenuStrip.Show(this._groupsUltraTree.PointToScreen(eventArgs.Location));
            }
        }

        void UnassignedAccountsGridView_ColumnFilterChanged(object sender, EventArgs e)
        {
            // Refreshing makes the grid run CustomRowFilter again for each row under the new
            // filter.
            if (sender is GridView gridView)
                gridView.RefreshData();
        }

        void UnassignedAccountsGridView_CustomRowFilter(object sender, RowFilterEventArgs e)
        {
            if (sender is GridView gridView)
                e.Visible = gridView
                    .RegExFilter(gridView.GetRowHandle(e.ListSourceRow));
            // Handled is set even when the sender is not a GridView, so the grid's own filter is
            // always bypassed. In that case Visible keeps its incoming value.
            e.Handled = true;
        }

        void UnassignedAccountsGridView_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e) =>
            _presenter.HandleListViewSelectionChanged();

        void UnassignedAccountsGrid_Enter(object sender, EventArgs e) =>
            _presenter.HandleListViewSelectionChanged();

        void UnassignedAccountsGridView_MouseDown(object sender, MouseEventArgs e)
        {
            // Clearing first means a right click, or a press outside any row, cancels any pending
            // drag.
            _unassignedAccountsGridDragStartPoint = null;
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            GridHitInfo gridHitInfo = UnassignedAccountsGridView.CalcHitInfo(new Point(e.X, e.Y));
            if (gridHitInfo.InRow)
                _unassignedAccountsGridDragStartPoint = new Point(e.X, e.Y);
        }

        void UnassignedAccountsGridView_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left || !_unassignedAccountsGridDragStartPoint.HasValue)
            {
                return;
            }

            // The box is centred on the press point and sized by the system drag size. With a 4x4
            // size and a press at (100,50), the box spans x 98 to 101. A move to (102,50) falls
            // outside and starts the drag.
            Rectangle dragRect = new Rectangle(
                new Point(
                    _unassignedAccountsGridDragStartPoint.Value.X - SystemInformation.DragSize.Width / 2,
                    _unassignedAccountsGridDragStartPoint.Value.Y - SystemInformation.DragSize.Height / 2),
                SystemInformation.DragSize);
            if (!dragRect.Contains(new Point(e.X, e.Y)))
            {
                UnassignedAccountsGrid.DoDragDrop(UnassignedAccounts, DragDropEffects.Move);
                // Cleared after DoDragDrop returns, so further movement cannot start a second
                // drag.
                _unassignedAccountsGridDragStartPoint = null;
                // Marking the event handled keeps the grid from also processing this move.
                DXMouseEventArgs.GetMouseArgs(e).Handled = true;
            }
        }

        /// <summary>
        /// Releasing before the pointer leaves the drag box cancels the pending drag.
        /// </summary>
        void UnassignedAccountsGridView_MouseUp(object sender, MouseEventArgs e) =>
            _unassignedAccountsGridDragStartPoint = null;

        public void AddGroupMenuItem_Click(object eventSender, EventArgs eventArgs) => _presenter.HandleAddGroup();
    }
}
