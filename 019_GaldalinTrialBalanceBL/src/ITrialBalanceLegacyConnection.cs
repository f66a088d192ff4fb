// The legacy trial balance connection over 133's AccessDataLayer, as TrialBalanceLegacyConnection implements it and
// 009's importers take it (Connection, TrialBalanceIntId, Configure, Release); its source is not in the tree. The
// generic form stands in 107.
using Galdalin.TrialBalance.DAL.COMInterop;

namespace Galdalin.TrialBalance.BL
{
    public interface ITrialBalanceLegacyConnection : ITrialBalanceLegacyConnection<AccessDataLayer>
    {
    }
}
