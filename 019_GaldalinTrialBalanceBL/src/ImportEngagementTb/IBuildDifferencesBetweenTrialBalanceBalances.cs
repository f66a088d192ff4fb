/*
 * Compares balances for a source change check request and returns the difference results.
 */
namespace Galdalin.TrialBalance.BL.ImportEngagementTb
{
  public interface IBuildDifferencesBetweenTrialBalanceBalances
  {
    TrialBalanceBalancesDifferenceResults BuildDifferences(CheckForSourceChangesRequest request);
  }
}
