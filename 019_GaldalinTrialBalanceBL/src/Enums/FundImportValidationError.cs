namespace Galdalin.TrialBalance.BL.Enums
{
  /// <summary>
  /// First failure found when importing funds; None means the row passed.
  /// </summary>
  public enum FundImportValidationError
  {
    None,
    BlankFund,
    InvalidCharsFund,
    DuplicateFund,
    BlankFundType,
    InvalidCharsFundType,
    BlankFundSubType,
    InvalidCharsFundSubType,
  }
}
