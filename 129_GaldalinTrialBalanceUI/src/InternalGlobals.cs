/*
 * Process-wide static state for UI code; UpdateWUJEBalance fills the trial balance id and data
 * layer, then clears the layer.
 */
using PostSharp.Aspects;
using PostSharp.Extensibility;
using Galdalin.TrialBalance.DAL.COMInterop;

namespace Galdalin.TrialBalance.UI;

internal static class InternalGlobals
{
    internal static string ProductId { get; set; }
    internal static int TrialBalanceIntId;
    internal static AccessDataLayer? AccessDataLayer;
    internal static bool NeedsRefresh { get; set; }

}
