/*
 * Updates a WUJE balance for one trial balance: configures the shared globals from the binder and
 * trial balance GUIDs, then passes them and both date strings to the balances helper.
 */
using PostSharp.Aspects;
using PostSharp.Extensibility;
using Galdalin.TrialBalance.DAL.COMInterop;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.UI;

public static class UIStaticFunctions
{
    public static void UpdateWUJEBalance(BinderGuid binderGuid, WorkpaperGuid tbGuid, string sCPBDate, string sCPEDate)
    {
        try
        {
            BL.AoDB.Configure(binderGuid, tbGuid, ref InternalGlobals.TrialBalanceIntId, ref InternalGlobals.AccessDataLayer);
            BL.Helpers.BalancesHelper.UpdateWUJEBalance(sCPBDate, sCPEDate,
                InternalGlobals.TrialBalanceIntId, InternalGlobals.AccessDataLayer);
        }
        finally
        {
            // Cleared in finally, even when configuring or the helper throws, so later callers
            // don't reuse this call's data layer.
            InternalGlobals.AccessDataLayer = null;
        }
    }
}
