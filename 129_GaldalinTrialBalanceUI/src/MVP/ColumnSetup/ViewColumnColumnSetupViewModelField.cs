/*
 * Numbers the fields of a view column row with fixed values from zero to nine.
 */
namespace Galdalin.TrialBalance.UI.MVP.ColumnSetup
{
  public enum ViewColumnColumnSetupViewModelField
  {
    Id = 0,
    Name = 1,
    Abbreviation = 2,
    PeriodEndDate = 3,
    LeftWpRef = 4,
    RightWpRef = 5,
    SumOfBetweenId = 6,
    AndId = 7,
    Absolute = 8,
    Sequence = 9
  }
}
