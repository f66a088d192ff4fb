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
    // Aliases by which 129's paste-funds dialog names the errors above (it colours a cell by them).
    BlankFundSubtype = BlankFundSubType,
    InvalidFund = InvalidCharsFund,
    InvalidFundType = InvalidCharsFundType,
    InvalidFundSubtype = InvalidCharsFundSubType,
    DuplicateBlank = DuplicateFund,
    // Aliases by which 129's fund import checks name the same errors (the TE series import messages).
    TESeriesImportMissingRequiredField = BlankFund,
    TESeriesImportInvalidCharacter = InvalidCharsFund,
    TESeriesImportDuplicateEntryInFile = DuplicateFund,
    TESeriesImportMissingFundType = BlankFundType,
    TESeriesImportInvalidFundType = InvalidCharsFundType,
    TESeriesImportMissingFundSubType = BlankFundSubType,
    TESeriesImportInvalidFundSubType = InvalidCharsFundSubType,
  }
}
