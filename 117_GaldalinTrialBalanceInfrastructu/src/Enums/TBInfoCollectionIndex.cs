namespace Galdalin.TrialBalance.Infrastructure.Enums
{
    /// <summary>
    /// Member order fixes the values 0, 1 and 2, so reordering shifts every index.
    /// </summary>
    public enum TBInfoCollectionIndex
    {
         TBGuid,
         TBIndex,
         TBName
    }
}
