/*
 * Drives the source change check. The plain check returns nothing, while the diagnostics variant
 * returns the difference results. SaveChanges and ShowChanges take results plus a window handle.
 * CanImport and HasPreviouslyImported answer by binder and trial balance GUIDs, and the latter
 * also needs document properties.
 */
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.ImportEngagementTb
{
  public interface ICheckSourceTrialBalancesForChanges
  {
    void CheckForSourceTrialBalanceChanges(CheckForSourceChangesRequest request);

    TrialBalanceBalancesDifferenceResults DiagnosticsCheckForSourceTrialBalanceChanges(
      CheckForSourceChangesRequest request);

    /// <summary>
    /// Takes results and returns results, so use the returned value rather than the one passed in.
    /// </summary>
    TrialBalanceBalancesDifferenceResults SaveChanges(
      int parentWindowHandle,
      TrialBalanceBalancesDifferenceResults balancesDifferenceResults);

    bool CanImport(BinderGuid binderGuid, TrialBalanceGuid trialBalanceGuid);

    bool HasPreviouslyImported(
      BinderGuid binderGuid,
      TrialBalanceGuid trialBalanceGuid,
      ImportEngagementTrialBalanceBalancesDocumentProperties documentProperties);

    void ShowChanges(int windowHandle, TrialBalanceBalancesDifferenceResults differenceResults);
  }
}
