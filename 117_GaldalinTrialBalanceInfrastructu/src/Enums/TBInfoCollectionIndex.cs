namespace Galdalin.TrialBalance.Infrastructure.Enums
{
    /// <summary>
    /// Member order fixes the values 0, 1 and 2, so reordering shifts every index.
    /// </summary>
    public enum TBInfoCollectionIndex
    {
         TBGuid,
         TBIndex,
         TBName,
         // Aliases by which 019's TBInfoCollection names the three slots.
         Guid = TBGuid,
         Index = TBIndex,
         Name = TBName
    }
}
