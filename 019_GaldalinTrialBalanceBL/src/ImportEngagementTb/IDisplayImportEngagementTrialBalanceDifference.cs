/*
 * Shows the source log under a parent window. It takes a display type and returns one.
 */
using Galdalin.TrialBalance.BL.Enums;

namespace Galdalin.TrialBalance.BL.ImportEngagementTb
{
  public interface IDisplayImportEngagementTrialBalanceDifference
  {
    ImportEngagementTbSourceLogDisplayType DisplaySourceLog(
      int parentWindowHandle,
      ImportEngagementTbSourceLogDisplayType logDisplayType);
  }
}
