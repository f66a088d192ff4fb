/*
 * Declares the account groupings window. It has selectors for trial balance, grouping list, period
 * type and balance type. It shows a tree of groups, subgroups and accounts through IGroup and
 * IAccount, plus a list of unassigned accounts. Switches turn editing commands on or off. Data
 * arrives as DataTables, and several sources are set-only, so the view receives them but cannot
 * hand them back.
 */
namespace Galdalin.TrialBalance.UI.MVP.IViews.AccountGroupings
{
    using System.Collections.ObjectModel;
    using System.Data;
    using System.Diagnostics.CodeAnalysis;
    using Presenters;

    /// <summary>
    /// Suppresses the CA1716 naming rule for the identifier Classifications.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords",
        MessageId = "Classifications")]
    public interface IAccountGroupingsView : IGenericBaseView<AccountGroupingsPresenter>
    {
        string TrialBalanceGuid { get; set; }
        DataTable TrialBalanceDataSource { set; }

        int GroupingListId { get; set; }
        string GroupingListText { get; }
        DataTable GroupingListDataSource { set; }

        /// <summary>
        /// AllGroups and AllSubgroups are exposed alongside Groups; the children of a node in
        /// Groups are reached through IGroup.Subgroups.
        /// </summary>
        ReadOnlyCollection<IGroup> AllGroups { get; }
        ReadOnlyCollection<IGroup> AllSubgroups { get; }
        ReadOnlyCollection<IAccount> Accounts { get; }

        ReadOnlyCollection<IGroup> Groups { get; }
        DataTable GroupsDataSource { set; }

        ReadOnlyCollection<IAccount> UnassignedAccounts { get; }
        DataTable UnassignedAccountsDataSource { get; set; }

        string PeriodType { get; set; }
        DataTable PeriodTypeDataSource { get; set; }

        int BalanceTypeIntId { get; set; }
        DataTable BalanceTypeDataSource { get; set; }

        /// <summary>
        /// CalculateSum is a toggle that can be read back. CalculateSumValue is set-only, so the
        /// sum is computed outside the view and pushed in.
        /// </summary>
        bool CalculateSum { get; set; }
        double CalculateSumValue { set; }

        /// <summary>
        /// Creates a top-level group node from id, index and description, and returns it so
        /// subgroups and accounts can be added under it.
        /// </summary>
        IGroup AddGroup(int id, string index, string description);

        void EnablePromoteSubgroup(bool enable);
        void EnableGroupAccounts(bool enable);
        void EnableUngroupAccounts(bool enable);
        void EnableAddGroup(bool enable);
        void EnableAddSubGroup(bool enable);
        void EnableCut(bool enable);
        void EnableCopy(bool enable);
        void EnablePaste(bool enable);
        void EnableDelete(bool enable);
        void EnableEdit(bool enable);
        void ShowManageTaxGroupsButtom(bool enable);
    }
}
