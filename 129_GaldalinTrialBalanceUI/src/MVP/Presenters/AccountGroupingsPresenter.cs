/*
 * Acts as the presenter between an account-groupings model and its view. RefreshView loads trial
 * balances, period types, grouping lists, groups and unassigned accounts from the model into the
 * view, then works out which buttons and menu items to enable from what is selected in the tree
 * and the list. View events call the Handle* methods, which change groups and account memberships
 * in the model and in the view's tree, then recompute the enabled state. Three pieces of state are
 * shared: an in-memory clipboard of cut or copied items, a pending-resequence flag that is flushed
 * at set points, and a first-refresh flag that stops change handlers from cascading during the
 * initial RefreshView.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Galdalin.CommonLibrary;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Enums;
using Galdalin.TrialBalance.BL.Models;
using Galdalin.TrialBalance.DAL;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Enums;
using Galdalin.TrialBalance.UI.MVP.GroupClassifications;
using Galdalin.TrialBalance.UI.MVP.GroupingListOptions;
using Galdalin.TrialBalance.UI.MVP.IViews.AccountGroupings;
using Galdalin.TrialBalance.UI.MVP.ManageTaxGroups;
using Galdalin.TrialBalance.UI.MVP.Orchestrators;
using Microsoft.VisualBasic;
using PostSharp.Patterns.Diagnostics;

namespace Galdalin.TrialBalance.UI.MVP.Presenters
{
    /// <summary>
    /// MVP Presenter class for Account Groupings view.
    /// </summary>
    public class AccountGroupingsPresenter : GenericBasePresenter<AccountGroupingsModel, IAccountGroupingsView>
    {
        #region Constructor
        /// <summary>
        /// Starts with an empty clipboard, no pending resequence and the first-refresh flag set.
        /// </summary>
        [ExceptionAspect]
        [Log(AttributeExclude=true)]
        public AccountGroupingsPresenter(ICommandContext commandContext, AccountGroupingsModel model, IAccountGroupingsView view)
            : base(commandContext, model, view)
        {
            _clipboardItems = new List<object>();

            // Stays true until RefreshView finishes. Until then, the trial balance and grouping
            // list handlers only record the new selection in the model, and
            // HandleCalculateSumChanged does not save the setting.
            _firstRefresh = true;

            // Set by any step that changes tree order (add, promote, delete, paste). Cleared only
            // by ResequenceAllGroups after it writes the new order through the model.
            _groupsNeedResequence = false;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Passes through the model's read-only flag. When it is set, every grouping button and
        /// every popup menu item is disabled, and drag-drop is ignored.
        /// </summary>
        [Log(AttributeExclude=true)]
        public bool IsReadOnly { [ExceptionAspect][Log(AttributeExclude=true)] get { return Model.IsReadOnly; } }
        #endregion

        #region GenericBasePresenter Implementation
        /// <summary>
        /// Disposes the model only when one exists. The view is not disposed here.
        /// </summary>
        [ExceptionAspect]
        [Log(AttributeExclude=true)]
        public void Dispose()
        {
            if (Model != null)
            {
                Model.Dispose();
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Data sources load before the button and menu refreshes because those refreshes read the
        /// view's current selections. Trial balance comes first and balance types are not loaded
        /// here; they follow the period type through HandlePeriodTypeChanged.
        /// </summary>
        [ExceptionAspect]
        [Log(AttributeExclude=true)]
        public void RefreshView()
        {
            RefreshView_TrialBalance();
            RefreshView_PeriodTypes();
            RefreshView_GroupingList();
            RefreshView_Groups();
            RefreshView_UnassignedAccounts();
            RefreshView_PopUpMenu();
            RefreshView_Buttons();

            // Restores the saved calculate-sum choice. _firstRefresh is still true at this point,
            // so HandleCalculateSumChanged does not write the same value back.
            View.CalculateSum = TBSettings.GetCalculateSum();

            // From here on, selection-change handlers run their full refresh cascades.
            _firstRefresh = false;
        }


        [ExceptionAspect]
        [Log(AttributeExclude=true)]
        private void RefreshView_TrialBalance()
        {
            // The current guid is read before the data source is replaced, so the same trial
            // balance can be reselected after rebinding.
            var guid = Model.TrialBalanceWorkpaperGuid;

            View.TrialBalanceDataSource = Model.GetTrialBalances();

            View.TrialBalanceGuid = guid;
        }

        [ExceptionAspect]
        [Log(AttributeExclude=true)]
        private void RefreshView_PeriodTypes()
        {
            View.PeriodTypeDataSource = Model.GetPeriodTypes();

            // Selects the description in row 0, so at least one period type row must exist.
            View.PeriodType = View.PeriodTypeDataSource.Rows[0]["Description"].ToString();
        }

        [ExceptionAspect]
        [Log(AttributeExclude=true)]
        public void RefreshView_BalanceTypes()
        {
            // Balance types depend on the chosen period type, so this reloads whenever the period
            // type changes.
            View.BalanceTypeDataSource = Model.GetBalanceTypes(View.PeriodType);

            // VB Val parses the ID cell as a number, and Convert.ToInt32 turns the double into an
            // int; an ID of "7" becomes 7. Row 0 must exist.
            View.BalanceTypeIntId = Convert.ToInt32(Microsoft.VisualBasic.Conversion.Val(View.BalanceTypeDataSource.Rows[0]["ID"]));
        }

        [ExceptionAspect]
        [Log(AttributeExclude=true)]
        public void RefreshView_GroupingList()
        {
            // Same pattern as the trial balance refresh: keep the id, rebind the lists, then
            // restore the id.
            var id = Model.GroupingListId;

            View.GroupingListDataSource = Model.GetGroupingLists();

            View.GroupingListId = id;
        }

        [ExceptionAspect]
        [Log(AttributeExclude=true)]
        private void RefreshView_Groups()
        {
            // Cursor.Current is set to the wait cursor through the getter/setter pair for the
            // duration of the using block while every group loads.
            using (new ScopeVariable<Cursor>(() => Cursor.Current, valueDuringScope => Cursor.Current = valueDuringScope, Cursors.WaitCursor))
            {
                View.GroupsDataSource = Model.GetAllGroups();
            }
        }

        [ExceptionAspect]
        [Log(AttributeExclude=true)]
        public void RefreshView_UnassignedAccounts()
        {
            View.UnassignedAccountsDataSource = Model.GetUnassignedAccounts();
        }

        [ExceptionAspect]
        [Log(AttributeExclude=true)]
        private void RefreshView_Sum()
        {
            // _calculateSumForGroupTree records whether the tree or the unassigned list changed
            // selection last, and the sum covers only that side. With calculation off, the view
            // shows 0.
            if (View.CalculateSum)
            {
                if (_calculateSumForGroupTree)
                {
                    CalculateBalanceAmountForGroupedAccounts();
                }
                else
                {
                    CalculateBalanceAmountForUnassignedAccounts();
                }
            }
            else
            {
                View.CalculateSumValue = 0;
            }
        }

        [ExceptionAspect]
        [Log(AttributeExclude=true)]
        private void CalculateBalanceAmountForUnassignedAccounts()
        {
            // Adds the balance of each selected unassigned account for the current balance type.
            // An empty selection gives 0.
            double calculatedSum = View.UnassignedAccounts.Sum(account => Model.GetAccountBalance(account.Number, View.BalanceTypeIntId));
            View.CalculateSumValue = calculatedSum;
        }

        [ExceptionAspect]
        [Log(AttributeExclude=true)]
        private void CalculateBalanceAmountForGroupedAccounts()
        {
            // Sums the selected tree items without counting the same balance twice. A top-level
            // group adds its whole balance. A subgroup adds its own balance only when its parent
            // is not also selected.
            double calculatedSum = 0;

            var selectedGroups = View.Groups;

            foreach (var group in selectedGroups)
            {
                if (!group.IsSubGroup)
                {
                    calculatedSum += Model.GetGroupBalance(group.Index, View.BalanceTypeIntId);
                }
                else if (!selectedGroups.Contains(group.ParentGroup))
                {
                    calculatedSum += Model.GetSubgroupBalance(group.ParentGroup.Index, group.Index, View.BalanceTypeIntId);
                }
            }

            // Selected accounts are added only when neither their group nor, for a subgroup, its
            // parent is selected. Example: selecting group A, its subgroup A1 and an account
            // inside A1 counts A's balance once; A1 and the account are skipped because A already
            // covers them.
            calculatedSum += View.Accounts.Where(account => !selectedGroups.Contains(account.Group) && (!account.Group.IsSubGroup || !selectedGroups.Contains(account.Group.ParentGroup))).Sum(account => Model.GetAccountBalance(account.Number, View.BalanceTypeIntId));

            View.CalculateSumValue = calculatedSum;
        }

        [ExceptionAspect]
        [Log(AttributeExclude=true)]
        public void RefreshView_Buttons()
        {
            // The tax groups button is evaluated before the read-only test, so its visibility is
            // set even in read-only mode.
            ShowManageTaxGroupsButton();

            if (Model.IsReadOnly)
            {
                View.EnableUngroupAccounts(false);
                View.EnableGroupAccounts(false);
                View.EnablePromoteSubgroup(false);
            }
            else
            {
                ReadOnlyCollection<IAccount> unassignedAccounts = View.UnassignedAccounts;
                ReadOnlyCollection<IAccount> accounts = View.Accounts;
                ReadOnlyCollection<IGroup> groups = View.Groups;

                // Group Accounts needs one target group that contains every selected tree group
                // and account, plus at least one selected unassigned account.
                IGroup commonGroup = GetCommonGroup(groups, accounts);
                // A selected group counts for ungrouping if it holds accounts itself or through at
                // least one of its subgroups.
                List<IGroup> groupsWithAccounts = groups.Where(delegate(IGroup g)
                {
                    return g.Accounts.Count > 0 || g.Subgroups.Count(s => s.Accounts.Count > 0) > 0;
                }).ToList();

                // Ungroup is enabled when accounts are selected in the tree, or when some selected
                // group or its subgroups hold accounts.
                View.EnableUngroupAccounts(accounts.Count > 0 || groupsWithAccounts.Count > 0);
                View.EnableGroupAccounts(commonGroup != null && unassignedAccounts.Count > 0);

                // The promote rules live in their own method because they need model lookups as
                // well as selection counts.
                EnablePromoteSubgroup(accounts, groups);
            }
        }

        [ExceptionAspect]
        [Log(AttributeExclude=true)]
        private void ShowManageTaxGroupsButton()
        {
            // The context is disposed when the using block ends.
            using (IContext context = Galdalin.TrialBalance.BL.Context.Instance)
            {
                ITrialBalanceEntity trialBalance = context.GetTrialBalance(CommandContext.BinderGuid, Model.TrialBalanceWorkpaperGuid);

                trialBalance.Reset();

                // If the GroupingListId supplied isn't valid, FirstOrDefault will return a default value (null).
                var groupingList = trialBalance.GroupingLists.FirstOrDefault(id => id.Id == View.GroupingListId);

                // The button shows only when a grouping list matches the selected id, its
                // CreationYear is 2005 or later, and it has a tax vendor whose TaxVendorId is 1.
                // Each null check guards the dereference that follows it.
                bool showButton = groupingList != null && groupingList.CreationYear >= 2005 && groupingList.TaxVendor != null && groupingList.TaxVendor.TaxVendorId == 1;

                View.ShowManageTaxGroupsButtom(showButton);
            }
        }

        [ExceptionAspect]
        [Log(AttributeExclude=true)]
        private void EnablePromoteSubgroup(ReadOnlyCollection<IAccount> accounts, ReadOnlyCollection<IGroup> groups)
        {
            // A null or empty tree selection disables promotion before View.Groups[0] is read.
            if (View.Groups == null)
            {
                View.EnablePromoteSubgroup(false);
                return;
            }

            if (!View.Groups.Any())
            {
                View.EnablePromoteSubgroup(false);
                return;
            }

            // Only the first selected group is checked. If the model already has a group with that
            // Index, promotion is blocked, which matches the check in HandlePromoteSubGroup.
            IGroup aGroup = View.Groups[0];

            if (Model.DoesGroupExist(aGroup.Index))
            {
                View.EnablePromoteSubgroup(false);
                return;
            }

            // Promotion also requires no selected accounts, exactly one selected group that is a
            // subgroup, and a model tax type of None.
            View.EnablePromoteSubgroup((accounts.Count == 0) && (groups.Count == 1) && groups[0].IsSubGroup && Model.TaxType == TaxType.None);
        }

        [ExceptionAspect]
        [Log(AttributeExclude=true)]
        public void RefreshView_PopUpMenu()
        {
            // Read-only mode turns off every popup item.
            if (Model.IsReadOnly)
            {
                View.EnableEdit(false);
                View.EnableCut(false);
                View.EnableCopy(false);
                View.EnablePaste(false);
                View.EnableAddGroup(false);
                View.EnableAddSubGroup(false);
                View.EnableDelete(false);
            }
            else
            {
                ReadOnlyCollection<IAccount> accounts = View.Accounts;
                ReadOnlyCollection<IGroup> groups = View.Groups;

                // Can edit only if a single group and no accounts are selected.
                View.EnableEdit(accounts.Count == 0 && groups.Count == 1);

                // Whether 1 or more accounts or 0 or more groups have been selected, all must have the same parent group.
                IGroup commonGroup = GetCommonGroup(groups, accounts);
                IGroup commonParentGroup = GetCommonParentGroup(groups, accounts);

                // Top-level groups can be added only when there is no tax type.
                View.EnableAddGroup(Model.TaxType == TaxType.None);
                View.EnableAddSubGroup(commonParentGroup != null);

                // Under a tax type, top-level groups cannot be deleted, cut or copied; only
                // subgroups, or accounts alone for cut, qualify.
                if (Model.TaxType != TaxType.None)
                {
                    List<IGroup> groupsSelected = groups.Where(a => !a.IsSubGroup).ToList();
                    List<IGroup> subgroupsSelected = groups.Where(a => a.IsSubGroup).ToList();

                    View.EnableDelete(accounts.Count == 0 && groupsSelected.Count == 0 && subgroupsSelected.Count > 0);
                    // Cut allows either subgroups only or accounts only, never a mix. Two
                    // subgroups enable it; one subgroup plus one account disables it.
                    View.EnableCut((groupsSelected.Count == 0) && ((accounts.Count == 0 && subgroupsSelected.Count > 0) || (accounts.Count > 0 && subgroupsSelected.Count == 0)));
                    View.EnableCopy(accounts.Count == 0 && groupsSelected.Count == 0 && subgroupsSelected.Count > 0);
                }
                else
                {
                    View.EnableDelete(accounts.Count == 0 && groups.Count > 0);
                    // Without a tax type, the same either-or rule applies to any groups. Delete
                    // and copy still need groups only.
                    View.EnableCut((accounts.Count == 0 && groups.Count > 0) || (accounts.Count > 0 && groups.Count == 0));
                    View.EnableCopy(accounts.Count == 0 && groups.Count > 0);
                }

                // Paste needs clipboard items and a single common group to paste onto.
                View.EnablePaste(commonGroup != null && _clipboardItems.Count > 0);
            }
        }

        #endregion

        #region Helper Methods

        [ExceptionAspect]
        [Log(AttributeExclude=true)]
        private IGroup GetCommonGroup(ReadOnlyCollection<IGroup> groups, ReadOnlyCollection<IAccount> accounts)
        {
            // The seed is the first selected group or, when no group is selected, the group of the
            // first selected account. Every selected group must be that same object, and every
            // account must belong to it.
            IGroup firstGroup = groups.FirstOrDefault();
            IGroup accountsFirstGroup = accounts.Count > 0 ? accounts[0].Group : null;

            IGroup commonGroup = firstGroup ?? accountsFirstGroup;

            if (groups.Any(delegate(IGroup group)
            {
                return group != commonGroup;
            }))
            {
                // Example: group G plus an account in group H returns null, because H is not G.
                // With nothing selected the seed is null and null is returned.
                return null;
            }

            if (accounts.Any(delegate(IAccount account)
            {
                return account.Group != commonGroup;
            }))
            {
                return null;
            }

            return commonGroup;
        }

        [ExceptionAspect]
        [Log(AttributeExclude=true)]
        private IGroup GetCommonParentGroup(ReadOnlyCollection<IGroup> groups, ReadOnlyCollection<IAccount> accounts)
        {
            // Same seed as GetCommonGroup, but a subgroup seed is lifted to its parent, so the
            // result is a top-level group.
            IGroup firstGroup = groups.FirstOrDefault();
            IGroup accountsFirstGroup = accounts.Count > 0 ? accounts[0].Group : null;

            IGroup commonParentGroup = firstGroup ?? accountsFirstGroup;
            commonParentGroup = (commonParentGroup != null && commonParentGroup.IsSubGroup) ? commonParentGroup.ParentGroup : commonParentGroup;

            // A group fails if it is top-level but not the seed, or if it is a subgroup whose
            // parent is not the seed. Example: subgroups A1 and A2 of A give A; A1 and B1 give
            // null; group A plus an account in A1 gives A.
            if (groups.Any(delegate(IGroup group)
            {
                return !(group.IsSubGroup || (group == commonParentGroup)) ||
                       group.IsSubGroup && !(group.ParentGroup == commonParentGroup);
            }))
            {
                return null;
            }

            // Accounts are tested by their group with the same rule as groups, so accounts in A or
            // in any subgroup of A fit parent A.
            if (accounts.Any(delegate(IAccount account)
            {
                return !(account.Group.IsSubGroup || (account.Group == commonParentGroup)) ||
                       account.Group.IsSubGroup && !(account.Group.ParentGroup == commonParentGroup);
            }))
            {
                return null;
            }

            return commonParentGroup;
        }
        #endregion

        #region IView Event Handler Methods

        [ExceptionAspect]
        [Log(AttributeExclude=true)]
        public void HandleTrialBalanceChanged()
        {
            // Pending sequence changes are written before the model's workpaper guid changes,
            // while the view still shows the old trial balance's groups.
            ResequenceAllGroups();

            // The view holds the guid untyped, so it is cast to WorkpaperGuid for the model.
            Model.TrialBalanceWorkpaperGuid = (WorkpaperGuid)View.TrialBalanceGuid;

            if (_firstRefresh)
            {
                return;
            }

            // Reloads the period types and grouping lists for the newly chosen trial balance.
            RefreshView_PeriodTypes();
            RefreshView_GroupingList();
        }

        [ExceptionAspect]
        [Log(AttributeExclude=true)]
        public void HandleGroupingListChanged()
        {
            // Saves any pending order for the old grouping list before the model switches to the
            // new one.
            ResequenceAllGroups();

            Model.GroupingListId = View.GroupingListId;

            if (_firstRefresh)
            {
                return;
            }

            // Clipboard entries are tree items from the previous list, so they are dropped before
            // the groups reload.
            _clipboardItems.Clear();
            RefreshView_Groups();
            RefreshView_UnassignedAccounts();
            RefreshView_PopUpMenu();
            ShowManageTaxGroupsButton();
        }

        [ExceptionAspect]
        [Log(AttributeExclude=true)]
        public void HandlePeriodTypeChanged()
        {
            // Reloading balance types also resets the balance type to the first row.
            RefreshView_BalanceTypes();
        }

        [ExceptionAspect]
        [Log(AttributeExclude=true)]
        public void HandleBalanceTypeChanged()
        {
            // A new balance type changes every balance, so the displayed sum is recomputed.
            RefreshView_Sum();
        }

        [ExceptionAspect]
        [Log(AttributeExclude=true)]
        public void HandleCalculateSumChanged()
        {
            // The setting is saved only after the initial refresh, so restoring the stored value
            // does not write it back.
            if (!_firstRefresh)
            {
                TBSettings.SetCalculateSum(View.CalculateSum);
            }

            RefreshView_Sum();
        }

        [ExceptionAspect]
        [Log(AttributeExclude=true)]
        public void HandleTreeSelectionChanged()
        {
            // A tree selection makes the sum cover grouped items. The popup menu is refreshed here
            // and not in the list handler because it reads only tree selections.
            _calculateSumForGroupTree = true;
            RefreshView_Sum();
            RefreshView_Buttons();
            RefreshView_PopUpMenu();
        }

        [ExceptionAspect]
        [Log(AttributeExclude=true)]
        public void HandleListViewSelectionChanged()
        {
            // A list selection switches the sum to unassigned accounts. The popup menu does not
            // depend on the list, so it is not refreshed.
            _calculateSumForGroupTree = false;
            RefreshView_Sum();
            RefreshView_Buttons();
        }

        [ExceptionAspect]
        [Log(AttributeExclude=true)]
        public void HandleGroupingListOptions()
        {
            // A sub-context is built from the current host, binder, workpaper and location for the
            // options dialog.
            var subContext = CommandContextLegacyCom.CreateInstance(CommandContext.HostProcessType, CommandId.AccountGroupingsHTM, CommandContext.BinderGuid, Model.TrialBalanceWorkpaperGuid, CommandContext.TBLocation);
            GroupingListOptionsOrchestrator orchestrator = new GroupingListOptionsOrchestrator(subContext);

            orchestrator.Run(Model.IsReadOnly, Model.TrialBalanceIntId, Model.AccessDataLayer);

            // Grouping lists may have been edited in the dialog, so they reload when editable; the
            // clipboard is cleared first.
            if (!Model.IsReadOnly)
            {
                _clipboardItems.Clear();
                RefreshView_GroupingList();
            }
            // The selection is set to the orchestrator's chosen list even in read-only mode.
            View.GroupingListId = orchestrator.SelectedGroupingListId;
        }

        [ExceptionAspect]
        [Log(AttributeExclude=true)]
        public void HandleManageTaxGroupings()
        {
            var subContext = CommandContextLegacyCom.CreateInstance(CommandContext.HostProcessType, CommandId.AccountGroupingsHTM, CommandContext.BinderGuid, Model.TrialBalanceWorkpaperGuid, CommandContext.TBLocation);
            ManageTaxGroupingsOrchestrator orchestrator = new ManageTaxGroupingsOrchestrator();

            orchestrator.Run(Model.IsReadOnly, Model.TrialBalanceIntId, subContext, Model.TrialBalanceWorkpaperGuid, View.GroupingListId);

            if (!Model.IsReadOnly)
            {
                // Groups reload when the model was already marked changed or the dialog reports
                // changes. The model's Changed flag is then set.
                if (Model.Changed || orchestrator.ChangesHappened)
                {
                    Model.Changed = true;
                    _clipboardItems.Clear();
                    RefreshView_Groups();
                    RefreshView_UnassignedAccounts();
                }
            }
        }

        [ExceptionAspect]
        [Log(AttributeExclude=true)]
        public void HandleChartOfAccounts()
        {
            var orchestrator = new ChartOfAccountsOrchestrator(CommandContext);
            orchestrator.Run(Model.TrialBalanceWorkpaperGuid);

            // Changes are merged into Model.Changed before the read-only check, but the tree
            // reloads only when editable.
            Model.Changed = Model.Changed || orchestrator.Changed;

            if (!Model.IsReadOnly)
            {
                _clipboardItems.Clear();
                RefreshView_Groups();
                RefreshView_UnassignedAccounts();
            }
        }

        [ExceptionAspect]
        [Log(AttributeExclude=true)]
        public void HandleAdvanceClassifications()
        {
            // Saves any pending sequence so the stored order matches the tree before the
            // classifications dialog runs.
            ResequenceAllGroups();

            IGroupClassificationsOrchestrator orchestrator = new GroupClassificationsOrchestrator(CommandContext);

            orchestrator.Run((WorkpaperGuid)View.TrialBalanceGuid, View.GroupingListId, Model.IsReadOnly, Model.TrialBalanceIntId, Model.AccessDataLayer);

            if (!Model.IsReadOnly)
            {
                Model.Changed = Model.Changed || orchestrator.ChangesHappened;
                _clipboardItems.Clear();
                RefreshView_Groups();
                RefreshView_UnassignedAccounts();
            }
        }

        [ExceptionAspect]
        [Log(AttributeExclude=true)]
        public void HandlePromoteSubGroup()
        {
            // A No answer to the confirmation aborts the promotion; the return value is compared
            // with DialogResult.No cast to int.
            if (ErrorHandler.DisplayMessageBox(MessageId.PromoteSubgroupToPriorYearGroup, MsgBoxStyle.YesNo) ==
                (int)DialogResult.No)
            {
                return;
            }

            // Relies on the enabling rule: exactly one subgroup is selected.
            IGroup subgroup = View.Groups[0];

            // Rechecked here because the model may have changed since the button was enabled. A
            // group with the same Index blocks promotion and shows a message.
            if (Model.DoesGroupExist(subgroup.Index))
            {
                ErrorHandler.DisplayMessageBox(MessageId.CouldNotPromoteGroup, MsgBoxStyle.Information);
                return;
            }

            _clipboardItems.Clear();
            PromoteSubgroup(subgroup);
            // Promotion adds a top-level group, so the stored order must be rewritten later.
            _groupsNeedResequence = true;
        }

        [ExceptionAspect]
        [Log(AttributeExclude=true)]
        public void HandleGroupAccounts()
        {
            if (Model.IsQuickLinkCancelled)
            {
                return;
            }
            _clipboardItems.Clear();
            // The target is the same common group that enabled the button. All selected unassigned
            // accounts are moved into it.
            IGroup commonGroup = GetCommonGroup(View.Groups, View.Accounts);
            GroupAccounts(commonGroup, View.UnassignedAccounts);
        }

        [ExceptionAspect]
        [Log(AttributeExclude=true)]
        public void HandleUngroupAccounts()
        {
            if (Model.IsQuickLinkCancelled)
            {
                return;
            }
            _clipboardItems.Clear();
            // Passing true adds the ungrouped accounts back to the unassigned list.
            UngroupAccounts(View.Groups, View.Accounts, addToUngroupedAccountsList: true);
        }

        [ExceptionAspect]
        [Log(AttributeExclude=true)]
        public void HandleDragDrop(ReadOnlyCollection<IAccount> draggedAccounts, IGroup dropGroup)
        {
            // Drag-drop has no enable state of its own, so read-only mode is checked here.
            if (Model.IsReadOnly)
            {
                return;
            }

            if (Model.IsQuickLinkCancelled)
            {
                return;
            }

            _clipboardItems.Clear();
            GroupAccounts(dropGroup, draggedAccounts);
        }

        [ExceptionAspect]
        [Log(AttributeExclude=true)]
        public void HandleAddGroup()
        {
            // The parent id is 0 when nothing is selected; otherwise it is the first selected
            // group's Id.
            int parentGroupId = View.Groups.Count == 0 ? 0 : View.Groups[0].Id;

            GroupPropertiesOrchestrator orchestrator = new GroupPropertiesOrchestrator(CommandContext);
            orchestrator.AddGroup(View.GroupingListId, parentGroupId, Model.BinderGuid, Model.TrialBalanceWorkpaperGuid, Model.TrialBalanceIntId, Model.AccessDataLayer);

            // A GroupIntID of -1 leaves the view and clipboard untouched.
            if (orchestrator.GroupIntID != -1)
            {
                _clipboardItems.Clear();

                // The new group is appended to the view, and the stored order is flagged for
                // rewriting.
                IGroup newGroup = View.AddGroup(orchestrator.GroupIntID, orchestrator.GroupName, orchestrator.GroupDescription);
                _groupsNeedResequence = true;
                newGroup.Select();
            }
        }

        [ExceptionAspect]
        [Log(AttributeExclude=true)]
        public void HandleAddSubGroup()
        {
            if (Model.IsQuickLinkCancelled)
            {
                return;
            }
            // selectedGroup is the common top-level parent and must be non-null, which the menu
            // enabling guarantees. groupsFirst is the first selected group, or that parent when
            // none is selected.
            IGroup selectedGroup = GetCommonParentGroup(View.Groups, View.Accounts);
            IGroup groupsFirst = View.Groups.FirstOrDefault() ?? selectedGroup;

            // When the model reports the tax subgroup limit for this group, nothing is added and
            // no dialog opens.
            if (Model.IsSubGroupInLimitForTax(selectedGroup.Index))
            {
                return;
            }

            GroupPropertiesOrchestrator orchestrator = new GroupPropertiesOrchestrator(CommandContext);
            orchestrator.AddSubgroup(View.GroupingListId, selectedGroup.Id, groupsFirst.Id, Model.BinderGuid, Model.TrialBalanceWorkpaperGuid, Model.TrialBalanceIntId, Model.AccessDataLayer);
            if (orchestrator.GroupIntID != -1)
            {
                _clipboardItems.Clear();

                IGroup newGroup = selectedGroup.AddSubgroup(orchestrator.GroupIntID,
                                                            orchestrator.GroupName, orchestrator.GroupDescription);
                _groupsNeedResequence = true;

                // The parent is expanded so the new subgroup is visible before it is selected.
                selectedGroup.Expand();
                newGroup.Select();
            }
        }

        [ExceptionAspect]
        [Log(AttributeExclude=true)]
        public void HandleEdit()
        {
            // Edit is enabled only for exactly one selected group with no accounts.
            IGroup selectedGroup = View.Groups[0];

            GroupPropertiesOrchestrator orchestrator = new GroupPropertiesOrchestrator(CommandContext);
            if (selectedGroup.IsSubGroup)
            {
                orchestrator.EditSubgroup(View.GroupingListId, selectedGroup.Id, Model.BinderGuid, Model.TrialBalanceWorkpaperGuid, Model.TrialBalanceIntId, Model.AccessDataLayer);
            }
            else
            {
                orchestrator.EditGroup(View.GroupingListId, selectedGroup.Id, Model.BinderGuid, Model.TrialBalanceWorkpaperGuid, Model.TrialBalanceIntId, Model.AccessDataLayer);
            }

            if (orchestrator.GroupIntID != -1)
            {
                _clipboardItems.Clear();

                // The dialog's name is stored in Index, the same slot View.AddGroup fills in
                // HandleAddGroup and PromoteSubgroup.
                selectedGroup.Index = orchestrator.GroupName;
                selectedGroup.Description = orchestrator.GroupDescription;
                Model.Changed = true;
            }
        }

        [ExceptionAspect]
        [Log(AttributeExclude=true)]
        public void HandleDelete()
        {
            // Had to add LINQ select because Infragistics has a bug which causes it to only return the first selected group.
            if (Model.IsQuickLinkCancelled)
            {
                return;
            }
            // The first selected group's id, description and subgroup flag decide the single
            // confirmation for the whole selection.
            IGroup selectedGroup = View.Groups.Select(gos => gos).First();

            if (DeletePreConditionsMet(selectedGroup.Id, selectedGroup.Description, selectedGroup.IsSubGroup))
            {
                // For each selected group, account links are removed first (its own accounts, then
                // each subgroup's accounts), then subgroups are deleted, then the group, then the
                // tree node.
                foreach (IGroup group in View.Groups)
                {
                    foreach (IAccount account in group.Accounts)
                    {
                        Model.DeleteAccountFromGroup(group.Id, account.Id);
                    }
                    
                    foreach (IGroup subgroup in group.Subgroups)
                    {
                        foreach (IAccount account in subgroup.Accounts)
                        {
                            Model.DeleteAccountFromGroup(subgroup.Id, account.Id);
                        }
                        Model.DeleteGroup(subgroup.Id);
                    }

                    Model.DeleteGroup(group.Id);
                    group.Remove();
                }
            }
            // These steps run whether or not the deletion went ahead. Reloading the unassigned
            // list brings back the accounts whose links were removed.
            _groupsNeedResequence = true;
            _clipboardItems.Clear();
            RefreshView_UnassignedAccounts();
        }

        [ExceptionAspect]
        [Log(AttributeExclude=true)]
        public void HandleCopy()
        {
            var groups = View.Groups;

            // Only groups without subgroups can be copied, so the clipboard never holds a nested
            // group.
            if (ContainsGroupWithSubgroup(groups))
            {
                ErrorHandler.DisplayMessageBox(MessageId.NoCopyCutSelectedSubactivitesMessage, MsgBoxStyle.Information);
                return;
            }

            // Tells HandlePaste to take the copy path.
            _isClipboardOperationCopy = true;
            _clipboardItems.Clear();
            _clipboardItems.AddRange(groups);
            // The stored order does not matter, because both paste paths sort groups by Sequence.
            _clipboardItems.Reverse();

            RefreshView_PopUpMenu();
        }

        [ExceptionAspect]
        [Log(AttributeExclude=true)]
        public void HandleCut()
        {
            var groups = View.Groups;
            var accounts = View.Accounts;

            if (ContainsGroupWithSubgroup(groups))
            {
                ErrorHandler.DisplayMessageBox(MessageId.NoCopyCutSelectedSubactivitesMessage, MsgBoxStyle.Information);
                return;
            }

            _isClipboardOperationCopy = false;
            _clipboardItems.Clear();
            _clipboardItems.AddRange(groups);
            // Cut stores groups and accounts together. HandlePaste_Cut pastes the accounts when
            // any are present and then ignores the groups.
            _clipboardItems.AddRange(accounts);
            _clipboardItems.Reverse();
            RefreshView_PopUpMenu();
        }

        [ExceptionAspect]
        [Log(AttributeExclude=true)]
        public void HandlePaste()
        {
            if (Model.IsQuickLinkCancelled)
            {
                return;
            }
            // The target is the common group of the current tree selection, matching the rule that
            // enabled Paste.
            IGroup pasteOnGroup = GetCommonGroup(View.Groups, View.Accounts);

            if (_isClipboardOperationCopy)
            {
                HandlePaste_Copy(pasteOnGroup);
            }
            else
            {
                // Only a cut checks for pasting a group onto itself; copying onto the source group
                // is allowed.
                if (!CheckPastingOntoSelf(pasteOnGroup))
                {
                    return;
                }
                HandlePaste_Cut(pasteOnGroup);
            }

            // This expands the originally chosen target, which may be a subgroup even when the
            // paste went to its parent.
            pasteOnGroup.Expand();
            _groupsNeedResequence = true;
            _clipboardItems.Clear();
            RefreshView_PopUpMenu();
        }

        [ExceptionAspect]
        [Log(AttributeExclude=true)]
        private bool CheckPastingOntoSelf(IGroup pasteOnGroup)
        {
            // Example: cutting subgroups with ids 5 and 8 and pasting onto 8 shows the message and
            // returns false.
            IEnumerable<int> ids = _clipboardItems.Where(c => c is IGroup).Cast<IGroup>().Select(i => i.Id);

            if (ids.Contains(pasteOnGroup.Id))
            {
                ErrorHandler.DisplayMessageBox(MessageId.TitlePaste, MsgBoxStyle.Information, string.Empty, string.Empty);
                return false;
            }
            return true;
        }

        [ExceptionAspect]
        [Log(AttributeExclude=true)]
        private void HandlePaste_Copy(IGroup pasteOnGroup)
        {
            // Pasted groups become subgroups, so pasting onto a subgroup goes to its parent and
            // the tree keeps two levels.
            if (pasteOnGroup.IsSubGroup)
            {
                pasteOnGroup = pasteOnGroup.ParentGroup;
            }

            // Make sure groups are being appended in the order they were displayed in the list view, not in the order they were selected.
            foreach (var selectedGroup in _clipboardItems.Cast<IGroup>().OrderBy(i => i.Sequence))
            {
                // Only Index and Description are copied into the new subgroup; member accounts are
                // not copied.
                int newGroupId = Model.InsertSubGroup(pasteOnGroup.Id, selectedGroup.Index, selectedGroup.Description);

                // A result of -1 means no subgroup was inserted, so the view is not updated.
                if (newGroupId != -1)
                {
                    pasteOnGroup.AddSubgroup(newGroupId, selectedGroup.Index, selectedGroup.Description);
                }
            }
            _groupsNeedResequence = true;
            // Resequences at once rather than waiting for a later trigger.
            ResequenceAllGroups();
        }

        [ExceptionAspect]
        [Log(AttributeExclude=true)]
        private void HandlePaste_Cut(IGroup pasteOnGroup)
        {
            List<IAccount> accounts = _clipboardItems.OfType<IAccount>().ToList();

            // Cutting and pasting accounts.
            if (accounts.Count > 0)
            {
                // Accounts are unlinked from their old groups without being listed as unassigned,
                // then linked to the target.
                UngroupAccounts(new List<IGroup>().AsReadOnly(), accounts.AsReadOnly(), addToUngroupedAccountsList: false);

                GroupAccounts(pasteOnGroup, accounts.AsReadOnly());
                return;
            }

            // Cutting and pasting groups.
            if (pasteOnGroup.IsSubGroup)
            {
                pasteOnGroup = pasteOnGroup.ParentGroup;
            }

            // Make sure groups are being appended in the order they were displayed in the list view, not in the order they were selected.
            IOrderedEnumerable<IGroup> groups = _clipboardItems.Cast<IGroup>().OrderBy(i => i.Sequence);

            foreach (var group in groups)
            {
                // Copied to a list before UngroupAccounts removes each account from the group's
                // collection.
                accounts = group.Accounts.ToList();
                // MoveGroup returns the new group id. On -1 the source group and its accounts stay
                // where they are.
                int newGroupId = Model.MoveGroup(pasteOnGroup.Id, group.Id, group.Index, group.Description);
                if (newGroupId != -1)
                {
                    // Each moved group is rebuilt under the target: old account links are removed,
                    // a new subgroup node is created with the returned id, the accounts are
                    // relinked, and the old node is removed.
                    UngroupAccounts(new List<IGroup>().AsReadOnly(), accounts.AsReadOnly(), addToUngroupedAccountsList: false);

                    IGroup newGroup = pasteOnGroup.AddSubgroup(newGroupId, group.Index, group.Description);
                    GroupAccounts(newGroup, accounts);

                    group.Remove();
                }
            }
            _groupsNeedResequence = true;
            ResequenceAllGroups();
        }

        [ExceptionAspect]
        [Log(AttributeExclude=true)]
        public void HandleFormClosed()
        {
            // Saves any pending order before the form goes away.
            ResequenceAllGroups();
        }
        #endregion

        #region Private Methods
        [ExceptionAspect]
        [Log(AttributeExclude=true)]
        private void PromoteSubgroup(IGroup subgroup)
        {
            // Updates the model first, then builds a top-level tree node that reuses the
            // subgroup's Id, Index and Description.
            Model.UpdateGroup(subgroup.Index, subgroup.Id);

            IGroup newGroup = View.AddGroup(subgroup.Id, subgroup.Index, subgroup.Description);

            // Accounts are copied node by node into the new group and removed from the subgroup.
            foreach (IAccount account in subgroup.Accounts)
            {
                newGroup.AddAccount(account.Id, account.Number, account.Description);
                account.Remove();
            }

            // Commits pending row changes in the unassigned accounts table, the same step
            // GroupAccounts takes.
            View.UnassignedAccountsDataSource.AcceptChanges();
            // The new group is selected before the old subgroup node is removed.
            newGroup.Select();
            subgroup.Remove();
        }

        [ExceptionAspect]
        [Log(AttributeExclude=true)]
        private void GroupAccounts(IGroup parentGroup, IEnumerable<IAccount> accounts)
        {
            // The M3 value comes from the top-level group, the parent when the target is a
            // subgroup, and is applied to each account.
            int m3 = Model.GetM3Return(parentGroup.IsSubGroup ? parentGroup.ParentGroup.Index : parentGroup.Index);

            var sb = new StringBuilder();
            int id = parentGroup.Id;

            foreach (var account in accounts)
            {
                Model.SetM3(account.Id, m3);
                // Each line holds the target group id and the account id separated by a tab, for
                // example "12", a tab, then "345".
                sb.AppendFormat(@"{0}	{1}{2}", id, account.Id, Environment.NewLine);

                parentGroup.AddAccount(account.Id, account.Number, account.Description);
                // Removes the account's source node, whether it was in the unassigned list or the
                // tree.
                account.Remove();
            }

            View.UnassignedAccountsDataSource.AcceptChanges();
            parentGroup.Expand();

            // Account links are written in one batch after the view is updated, then the
            // quick-link update runs for the target group.
            Model.ImportDataFromFile(sb, "InsertMapAccountGrouping");
            Model.QuickLinkUpdateGroup(parentGroup.Id);
        }

        [ExceptionAspect]
        [Log(AttributeExclude=true)]
        private void UngroupAccounts(IEnumerable<IGroup> groups, IEnumerable<IAccount> accounts, bool addToUngroupedAccountsList = true)
        {
            // Columns Account, Description and UID receive the ungrouped rows; they are merged
            // into the unassigned list only when requested.
            DataTable newlyUngroupedAccounts = new DataTable();

            newlyUngroupedAccounts.Columns.Add("Account");
            newlyUngroupedAccounts.Columns.Add("Description");
            newlyUngroupedAccounts.Columns.Add("UID");

            // UID is typed as int; the other columns keep the default string type.
            newlyUngroupedAccounts.Columns[2].DataType = typeof(int);

            foreach (IAccount account in accounts)
            {
                // Directly selected accounts are unlinked from their own group.
                UngroupAccount(newlyUngroupedAccounts, account, account.Group.Id);
            }

            // Selected groups lose all their accounts, including those in subgroups, but the
            // groups themselves are kept.
            foreach (IGroup group in groups)
            {
                foreach (IAccount account in group.Accounts)
                {
                    UngroupAccount(newlyUngroupedAccounts, account, group.Id);
                }

                foreach (IGroup subgroup in group.Subgroups)
                {
                    foreach (IAccount account in subgroup.Accounts)
                    {
                        UngroupAccount(newlyUngroupedAccounts, account, subgroup.Id);
                    }
                }
            }

            // Pasting a cut passes false, because those accounts are regrouped straight away.
            if (addToUngroupedAccountsList)
            {
                View.UnassignedAccountsDataSource.Merge(newlyUngroupedAccounts);
            }
        }

        [ExceptionAspect]
        [Log(AttributeExclude=true)]
        private void UngroupAccount(DataTable newlyUngroupedAccounts, IAccount account, int groupId)
        {
            DataRow newRow = newlyUngroupedAccounts.NewRow();
            newRow["Account"] = account.Number;
            newRow["Description"] = account.Description;
            // The Id is converted to text and parsed back to an int, which throws if the text is
            // not numeric.
            newRow["UID"] = int.Parse(account.Id.ToString());
            newlyUngroupedAccounts.Rows.Add(newRow);

            // The model link is removed before the tree node.
            Model.DeleteAccountFromGroup(groupId, account.Id);
            account.Remove();
        }

        [ExceptionAspect]
        [Log(AttributeExclude=true)]
        private bool DeletePreConditionsMet(int groupId, string groupDesc, bool isSubGroup)
        {
            // A group with the do-not-modify flag set is rejected silently.
            if (Model.IsDonotModifyGroupFlagSet(groupId))
            {
                return false;
            }

            // A group confirmation names the group's description; a subgroup confirmation has no
            // argument. A No answer stops the deletion.
            if (!isSubGroup)
            {
                if (ErrorHandler.DisplayMessageBox(MessageId.DeleteGroupAndAllMemberAccounts, MsgBoxStyle.YesNo, groupDesc) == (int)DialogResult.No)
                {
                    return false;
                }
            }
            else if (ErrorHandler.DisplayMessageBox(MessageId.DeleteSubGroupAndAllMemberAccounts, MsgBoxStyle.YesNo) == (int)DialogResult.No)
            {
                return false;
            }

            return true;
        }

        [ExceptionAspect]
        [Log(AttributeExclude=true)]
        private void ResequenceAllGroups()
        {
            // Runs only when editable and a change is pending.
            if (!Model.IsReadOnly && _groupsNeedResequence)
            {
                // The counter is incremented before each use, so numbering starts at 2 and walks
                // depth-first. Groups A (subgroups A1, A2) and B get A=2, A1=3, A2=4, B=5.
                int sequence = 1;
                StringBuilder sb = new StringBuilder();

                foreach (IGroup group in View.AllGroups)
                {
                    sequence++;
                    group.Sequence = sequence;

                    // Each line holds the group id and the new sequence separated by a tab.
                    sb.Append(group.Id.ToString() + "\t" + sequence.ToString() + Environment.NewLine);

                    foreach (IGroup subgroup in group.Subgroups)
                    {
                        sequence++;
                        subgroup.Sequence = sequence;

                        sb.Append(subgroup.Id.ToString() + "\t" + sequence.ToString() + Environment.NewLine);
                    }
                }

                Model.ImportDataFromFile(sb, "InsertGroups");

                // Cleared only after the import call returns, so a failed import leaves the flag
                // set.
                _groupsNeedResequence = false;
            }
        }

        [ExceptionAspect]
        [Log(AttributeExclude=true)]
        private bool ContainsGroupWithSubgroup(IEnumerable<IGroup> selectedGroups)
        {
            // True when any selected group owns at least one subgroup.
            return selectedGroups.Any(group => group.Subgroups.Count > 0);
        }
        #endregion

        #region Data Members
        /// <summary>
        /// Mixes IGroup and IAccount objects. The paste paths tell them apart by type, and most
        /// mutating handlers clear the list.
        /// </summary>
        private readonly List<object> _clipboardItems;

        private bool _firstRefresh;
        /// <summary>
        /// Defaults to false, so the sum covers unassigned accounts until the tree selection
        /// changes.
        /// </summary>
        private bool _calculateSumForGroupTree;
        private bool _groupsNeedResequence;
        /// <summary>
        /// Set by HandleCopy and cleared by HandleCut; it picks the paste path.
        /// </summary>
        private bool _isClipboardOperationCopy;
        #endregion
    }
}
