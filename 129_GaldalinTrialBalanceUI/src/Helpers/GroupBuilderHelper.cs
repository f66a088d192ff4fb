namespace Galdalin.TrialBalance.UI.Helpers
{
    /// <summary>
    /// Names of the group table's columns, as the group pickers read them.
    /// </summary>
    public sealed class GroupBuilderHelper
    {
        public enum TBGroupTable
        {
            Name
        }
    }
}
