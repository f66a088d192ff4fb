namespace Galdalin.TrialBalance.BL.Enums
{
  /// <summary>
  /// How a variance column compares two values, signed or absolute, amount or percent.
  /// </summary>
  public enum VarianceType
  {
    None = 0,
    Dollar = 1,
    DollarAbsolute = 2,
    Percent = 3,
    PercentAbsolute = 4,
    // Aliases by which 018 names the two percent variances (their thresholds go to the percent threshold).
    VarianceType1 = Percent,
    VarianceType2 = PercentAbsolute,
    // Named by 037 and numbered nowhere in the tree: each takes a number that collides with no other.
    Ratio = 5,
    WeightedPercent = 6,
    // Aliases by which 037 names the variances above.
    NoVariance = None,
    Variance = Dollar,
    AbsoluteVariance = DollarAbsolute,
    VariancePercent = Percent,
    AbsoluteVariancePercent = PercentAbsolute,
    // Aliases by which 129's column setup names the absolute variances (its "absolute" box is ticked for these two).
    WPAbsolute = DollarAbsolute,
    WPAbsolutePercentage = PercentAbsolute,
    // Aliases by which 129's column setup names the dollar and percent variances it adds (HandleAddDollarVariance,
    // HandleAddPercentVariance) and their absolute partners.
    ThisVsLast = Dollar,
    ThisVsLastAbsolute = DollarAbsolute,
    ThisVsBudget = Percent,
    ThisVsBudgetAbsolute = PercentAbsolute,
  }
}
