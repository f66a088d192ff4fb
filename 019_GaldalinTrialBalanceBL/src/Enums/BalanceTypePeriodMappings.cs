// The fixed column mapping ids that 019's TbLinkEvaluator switches a link's BalanceTypePeriodMappingIntID on; their
// source is not in the tree. Name and Category take the ids TBLinkFactory.GetBalanceTypePeriodMappingIntID gives the
// ACCOUNT/NAMECOL (-1) and DESCRIPTION/DESCCOL (-2) columns; WorkpaperReference is numbered nowhere and takes -4,
// which collides with no other (-3 is UQ).
namespace Galdalin.TrialBalance.BL.Enums
{
    public enum BalanceTypePeriodMappings
    {
        Name = -1,
        Category = -2,
        WorkpaperReference = -4
    }

    /// <summary>The level at which a subsidiary is consolidated, as its consolidation record stores it (0: none).</summary>
    public static class SubsidiaryConsolidationLevels
    {
        public const short None = 0;
    }
}
