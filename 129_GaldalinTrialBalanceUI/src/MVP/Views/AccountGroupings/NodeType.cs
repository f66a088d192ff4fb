namespace Galdalin.TrialBalance.UI.MVP.Views.AccountGroupings
{
    /// <summary>
    /// NodeType enum
    /// </summary>
    public enum NodeType
    {
        /// <summary>
        /// None (Node is unintialized)
        /// </summary>
        None = -1,

        /// <summary>
        /// Account
        /// </summary>
        Account = 0,

        /// <summary>
        /// Group
        /// </summary>
        Group = 1,

        /// <summary>
        /// SubGroup
        /// </summary>
        SubGroup = 2
    }
}
