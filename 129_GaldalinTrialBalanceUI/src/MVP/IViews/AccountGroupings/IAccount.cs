/*
 * Describes one account node in the account groupings tree, linked to the group that holds it and
 * able to remove itself.
 */
namespace Galdalin.TrialBalance.UI.MVP.IViews.AccountGroupings
{
    public interface IAccount
    {
        int Id { get; set; }
        string Number { get; set; }
        string Description { get; set; }
        IGroup Group { get; }

        void Remove();
    }
}
