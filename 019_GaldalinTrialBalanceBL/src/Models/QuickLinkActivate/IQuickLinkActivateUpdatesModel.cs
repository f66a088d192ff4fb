/*
 * Contract for the quick link activate updates view. It holds a binder GUID and a settable
 * GfxLogin flag, loads a list of view models, and builds a dynalink break request from one of
 * them. It also checks Gfx dynalinks and desktop update entries by binder and trial balance GUID
 * strings.
 */
using System.Collections.Generic;
using Galdalin.TrialBalance.BL.Requests;

namespace Galdalin.TrialBalance.BL.Models.QuickLinkActivate
{
    public interface IQuickLinkActivateUpdatesModel
    {
        string BinderGuid { get; }
        bool GfxLogin { get; set; }
        List<QuickLinkActivateUpdatesViewModel> LoadTrialBalanceQuickLinkData();
        QuikLinkDynaLinkBreakRequest CreateActionRequest(QuickLinkActivateUpdatesViewModel viewModel);
        bool IsGfxDynalinked(string binderGuid, string trialBalanceGuid);
        bool HasDesktopUpdatesEntries(string binderGuid, string trialBalanceGuid);
    }
}
