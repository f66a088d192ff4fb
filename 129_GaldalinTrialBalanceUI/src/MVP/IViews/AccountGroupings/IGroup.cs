/*
 * Describes a group node that can hold subgroups and accounts and knows its parent. It can add
 * children, remove itself, and expand, collapse or select itself in the tree.
 */
namespace Galdalin.TrialBalance.UI.MVP.IViews.AccountGroupings
{
    using System.Collections.ObjectModel;

    public interface IGroup
    {
        int Id { get; set; }
        string Index { get; set; }
        string Description { get; set; }
        IGroup ParentGroup { get; }
        /// <summary>
        /// IsSubGroup and ParentGroup are read-only here; a subgroup is obtained from AddSubgroup
        /// on its parent.
        /// </summary>
        bool IsSubGroup { get; }
        int Sequence { get; set; }

        ReadOnlyCollection<IGroup> Subgroups { get; }
        ReadOnlyCollection<IAccount> Accounts { get; }


        IGroup AddSubgroup(int id, string index, string description);
        IAccount AddAccount(int id, string number, string description);
        void Remove();
        void Expand();
        void Collapse();
        void Select();
    }
}
