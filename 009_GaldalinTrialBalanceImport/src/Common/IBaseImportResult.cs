/*
 * Result part common to the import results: how many accounts were imported.
 */
namespace Galdalin.TrialBalance.Import.Common
{
  public interface IBaseImportResult
  {
    int NumberOfAccountsImported { set; get; }
  }
}
