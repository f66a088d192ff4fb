/*
 * Handles the account groupings view's button clicks and tree events. Most handlers pass straight
 * to the presenter, some under a wait cursor. The expand and collapse buttons work on the tree
 * directly and move one level per click. Tree expand and collapse events are copied back onto the
 * IGroup stored in each node's Tag.
 */
using System;
using System.Linq;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.CommonUI;
using Galdalin.CommonLibrary.CommonUI.WinAPI;
using Galdalin.CommonLibrary.DataTypeExtensions;
using Galdalin.CommonLibrary.HTML5Help;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.DAL;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.UI.MVP.IViews;
using Galdalin.TrialBalance.UI.MVP.IViews.AccountGroupings;
using Galdalin.TrialBalance.UI.MVP.Presenters;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid.ExcelExport;
using Infragistics.Win.UltraWinStatusBar;
using Infragistics.Win.UltraWinTree;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using GridView = DevExpress.XtraGrid.Views.Grid.GridView;
using ProgressEventArgs = Galdalin.TrialBalance.UI.MVP.Presenters.ProgressEventArgs;
using Galdalin.CommonLibrary.DataViewExtensions;
using Galdalin.Common.Default;
using Galdalin.CommonLibrary.CommonUI.Dialogs;
using Galdalin.CommonLibrary.CommonUI.Print;
using Galdalin.CommonLibrary.CommonUI.Print.DevExpress;
using Galdalin.TrialBalance.BL;
using Galdalin.CommonLibrary.Views.Print;

namespace Galdalin.TrialBalance.UI.MVP.Views.AccountGroupings
{
    public partial class AccountGroupingsView : AccountGroupingsView_Base, IAccountGroupingsView
    {
        #region Ctrl Event Handlers

        private void HelpButton_Click(object eventSender, System.EventArgs eventArgs)
        {
            LaunchHelp();
        }

        private void LaunchHelp()
        {
            Html5Help.GetHelpTopic(Html5Help.GetMainHelpPath, 170);
        }

        private void CollapseButton_Click(object eventSender, System.EventArgs eventArgs)
        {
            // Repainting is held off while many nodes change, so the tree redraws once at
            // EndUpdate.
            _groupsUltraTree.BeginUpdate();

            // Collapse goes one level per click: while any subgroup that holds accounts is open,
            // only subgroups close and top groups stay open; the next click closes the top groups.
            if (IsAnySubgroupExpanded())
                foreach (var group in AllSubgroups)
                    group.Collapse();
            else
                foreach (var group in AllGroups)
                    group.Collapse();

            _groupsUltraTree.EndUpdate();
        }

        private void ExpandButton_Click(object eventSender, System.EventArgs eventArgs)
        {
            _groupsUltraTree.BeginUpdate();

            // Expand mirrors collapse: first any collapsed top group that has content opens all
            // top groups, and only a later click opens the subgroups.
            if (IsAnyGroupCollapsed())
                foreach (var group in AllGroups)
                    group.Expand();
            else
                foreach (var group in AllSubgroups)
                    group.Expand();

            _groupsUltraTree.EndUpdate();
        }

        private bool IsAnySubgroupExpanded()
        {
            // An open subgroup with no accounts is not counted, so it cannot stop the collapse
            // button from moving on to the top groups.
            return AllSubgroups.Cast<Group>().Any(subgroup => subgroup.Node.Expanded && subgroup.Accounts.Any());
        }

        private bool IsAnyGroupCollapsed()
        {
            // Groups with neither accounts nor subgroups are skipped, so an empty collapsed group
            // cannot hold expansion at the top level.
            return AllGroups.Cast<Group>()
                .Any(group => !group.Node.Expanded && (group.Accounts.Any() || group.Subgroups.Any()));
        }

        private void OptionsButton_Click(object eventSender, System.EventArgs eventArgs)
        {
            _presenter.HandleGroupingListOptions();
        }

        private void ManageTaxGroupsButton_Click(object sender, EventArgs e)
        {
            using (new ScopeWaitCursor(this))
            {
                _presenter.HandleManageTaxGroupings();
            }
        }

        private void AdvanceClassificationsButton_Click(object eventSender, System.EventArgs eventArgs)
        {
            _presenter.HandleAdvanceClassifications();
        }

        private void AddAccountsButton_Click(object eventSender, System.EventArgs eventArgs)
        {
            _presenter.HandleChartOfAccounts();
        }

        private void GroupAccountsButton_Click(object eventSender, System.EventArgs eventArgs)
        {
            using (new ScopeWaitCursor(this))
            {
                // Grouping changes both the unassigned-accounts grid and the groups tree, so both
                // are wrapped in their BeginUpdate/EndUpdate pairs around the presenter call.
                using (new ScopeAction(() => UnassignedAccountsGridView.BeginUpdate(), 
                    () => UnassignedAccountsGridView.EndUpdate()))
                {
                    using (new ScopeAction(() => _groupsUltraTree.BeginUpdate(), 
                        () => _groupsUltraTree.EndUpdate()))
                    {
                        _presenter.HandleGroupAccounts();
                    }
                }
            }
            // This runs after the update scopes close, so the count and selection act on the
            // updated controls; the first group is selected only when at least one exists.
            PopulateUnassignedAccountsCount();
            if (Groups.Any())
                Groups[0].Select();
        }

        private void UngroupAccountsButton_Click(object eventSender, System.EventArgs eventArgs)
        {
            using (new ScopeWaitCursor(this))
            {
                // Unlike grouping, the count is refreshed inside the wait-cursor scope and no
                // group is selected afterwards.
                _presenter.HandleUngroupAccounts();
                PopulateUnassignedAccountsCount();
            }

        }

        private void PromoteSubGroupButton_Click(object eventSender, System.EventArgs eventArgs)
        {
            _presenter.HandlePromoteSubGroup();
        }

        private void GroupsUltraTree_AfterExpand(object sender, NodeEventArgs e)
        {
            UltraTreeNode treeNode = e.TreeNode;
            // Only nodes whose Tag is an IGroup are copied onto their group; other nodes are
            // ignored.
            if (treeNode.Tag is IGroup)
                ((IGroup) treeNode.Tag).Expand();
        }

        private void GroupsUltraTree_AfterCollapse(object eventSender, NodeEventArgs eventArgs)
        {
            UltraTreeNode treeNode = eventArgs.TreeNode;
            // Same rule as on expand: nodes without an IGroup Tag are left alone.
            if (treeNode.Tag is IGroup)
                ((IGroup) treeNode.Tag).Collapse();

        }

        private void GroupsUltraTree_AfterSelChange(object eventSender, SelectEventArgs eventArgs)
        {
            _presenter.HandleTreeSelectionChanged();
        }

        #endregion
    }
}
