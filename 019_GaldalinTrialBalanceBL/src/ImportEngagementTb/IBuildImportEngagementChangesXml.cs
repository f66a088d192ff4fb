/*
 * Renders difference results and saves them to an HTML file, returning nothing.
 */
namespace Galdalin.TrialBalance.BL.ImportEngagementTb
{
  public interface IBuildImportEngagementChangesXml
  {
    void BuildAndSaveDifferenceToHtmlFile(TrialBalanceBalancesDifferenceResults differenceResults);
  }
}
