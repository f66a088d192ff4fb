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
  }
}
