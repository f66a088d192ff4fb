/*
 * Passed to and returned by DisplaySourceLog. Display is 0 and therefore the default value.
 */
namespace Galdalin.TrialBalance.BL.Enums
{
  public enum ImportEngagementTbSourceLogDisplayType
  {
    Display,
    NoDisplay,
    NoChange,
    ErrorSource,
    ErrorLogFile,
    ImportTbAndNoBalanceChanges,
    ErrorSourceTbMissing,
    ErrorMisc,
    NotImported,
  }
}
