namespace Galdalin.TrialBalance.UI.MVP.Views.AccountGroupings
{
    /// <summary>
    /// NodeLevel
    /// </summary>
    public enum NodeLevel
    {
        /// <summary>
        /// Group Level
        /// </summary>
        Group = 0,

        /// <summary>
        /// SubGroup Level
        /// </summary>
        SubGroup = 1,

        /// <summary>
        /// Account Level
        /// </summary>
        Account = 2
    }
}
