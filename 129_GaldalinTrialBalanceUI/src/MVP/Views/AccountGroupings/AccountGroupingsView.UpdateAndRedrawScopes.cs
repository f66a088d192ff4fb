/*
 * Wraps batch-update calls on the unassigned-accounts grid view and the groups tree, and holds a
 * nested helper that maps tree nodes to groups and data rows to accounts, and tests groups by
 * their node's expansion state. The Update and Redraw pairs call the same BeginUpdate and
 * EndUpdate methods, so either pair suspends repainting. Each Begin call needs its matching End
 * call, or the control stays frozen.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PostSharp;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTree;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Galdalin.CommonLibrary;
using Galdalin.TrialBalance.UI.MVP.IPresenters.AccountGroupings;
using Galdalin.TrialBalance.UI.MVP.IViews.AccountGroupings;
using Galdalin.TrialBalance.UI.MVP.Presenters;
using TrialBalanceConstants = Galdalin.TrialBalance.Infrastructure.Constants;


namespace Galdalin.TrialBalance.UI.MVP.Views.AccountGroupings
{
	public partial class AccountGroupingsView : AccountGroupingsView_Base, IAccountGroupingsView
	{
		/// <summary>
		/// r is a row handle of the grid view, not a position in the underlying data table.
		/// </summary>
		private DataRow GetUnassignedAccountRow(int r)
		{
			return UnassignedAccountsGridView.GetDataRow(r);
		}

		private void BeginUnassignedAccountsUpdate()
		{
			UnassignedAccountsGridView.BeginUpdate();
		}

		private void EndUnassignedAccountsUpdate()
		{
			UnassignedAccountsGridView.EndUpdate();
		}

		private void BeginGroupsTreeUpdate()
		{
			_groupsUltraTree.BeginUpdate();
		}

		private void EndGroupsTreeUpdate()
		{
			_groupsUltraTree.EndUpdate();
		}

		private void BeginUnassignedAccountsRedraw()
		{
			UnassignedAccountsGridView.BeginUpdate();
		}

		private void EndUnassignedAccountsRedraw()
		{
			UnassignedAccountsGridView.EndUpdate();
		}

		private void BeginGroupsTreeRedraw()
		{
			_groupsUltraTree.BeginUpdate();
		}

		private void EndGroupsTreeRedraw()
		{
			_groupsUltraTree.EndUpdate();
		}

		[Serializable]
		private sealed class DelegateCache
		{
			public static Func<UltraTreeNode, IGroup> NodeToGroup;
			public static Func<IGroup, IEnumerable<IGroup>> GroupToSubgroups;
			public static Func<DataRow, IAccount> RowToAccount;
			public static Func<Group, bool> ExpandedGroupFilter;
			public static Func<Group, bool> CollapsedGroupFilter;
			public static readonly DelegateCache Instance = new DelegateCache();

			internal IGroup GetGroupFromNode(UltraTreeNode node)
			{
				// Uses 'as' rather than a cast, so a node whose Tag is not an IGroup yields null
				// instead of throwing.
				return node.Tag as IGroup;
			}

			internal IEnumerable<IGroup> GetSubgroups(IGroup group)
			{
				return group.Subgroups;
			}

			internal IAccount CreateAccount(DataRow dr)
			{
				return new Account(dr);
			}

			/// <summary>
			/// True only when the group's node is open and the group holds at least one account of
			/// its own; subgroups are not counted.
			/// </summary>
			internal bool HasExpandedAccounts(Group subgroup)
			{
				return subgroup.Node.Expanded && subgroup.Accounts.Any();
			}

			/// <summary>
			/// True for a closed node that holds at least one account or subgroup; a closed but
			/// empty group gives false.
			/// </summary>
			internal bool HasCollapsedContent(Group group)
			{
				return !group.Node.Expanded && (group.Accounts.Any() || group.Subgroups.Any());
			}
		}
	}
}
