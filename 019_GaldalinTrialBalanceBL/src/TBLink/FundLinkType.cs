/*
 * Three fund link kinds, numbered explicitly 0 to 2 so that their values do not shift if the
 * members are reordered.
 */
namespace Galdalin.TrialBalance.BL.TBLink
{
    public enum FundLinkType
    {
        FT = 0,
        FS = 1,
        FD = 2
    }
}
