// Codes that 019's consolidation and write-up handlers name; their source is not in the tree. Where the tree gives
// the number it is used: a grouping list with M3 status 1 is the one ConsolidatedAccountConsolidateRequestHandler
// treats as having M3 status; zero prior periods is 0. The others are numbered nowhere in the tree and take numbers
// that collide with no column, balance type or mapping id the tree uses (real ids are positive; -1 to -3 are the
// fixed name/description/UQ mapping ids of TBLinkFactory).
namespace Galdalin.TrialBalance.BL.Models.Consolidate
{
    /// <summary>M3 status of a grouping list (its raw short M3Status).</summary>
    public static class M3Status
    {
        public const short Created = 1;
    }

    /// <summary>Numbers of prior periods a consolidation imports.</summary>
    public enum PriorPeriodNumbers
    {
        Zero = 0
    }

    /// <summary>The consolidated trial balance columns the rounding account balance is computed for.</summary>
    public enum ColumnId : short
    {
        Original = -5,
        Audited = -6
    }
}

namespace Galdalin.TrialBalance.BL.RequestHandlers
{
    /// <summary>The balance type period mapping of the write-up trial balance's current period.</summary>
    public enum BalanceTypePeriodMappingEntityId
    {
        WriteupCurrentPeriod = -7
    }

    /// <summary>The balance type of the write-up columns.</summary>
    public enum BalanceTypeEntityId
    {
        Writeup = -8
    }
}
