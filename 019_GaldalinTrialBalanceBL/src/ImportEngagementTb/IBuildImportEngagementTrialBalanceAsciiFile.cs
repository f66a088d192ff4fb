/*
 * Builds separate import files for the current and prior periods. Each takes a directory name and
 * the difference results, and each returns a string.
 */
namespace Galdalin.TrialBalance.BL.ImportEngagementTb
{
  public interface IBuildImportEngagementTrialBalanceAsciiFile
  {
    string BuildCurrentPeriodImportFile(string importDirectoryName, TrialBalanceBalancesDifferenceResults differenceResults);

    string BuildPriorPeriodImportFile(string importDirectoryName, TrialBalanceBalancesDifferenceResults differenceResults);
  }
}
