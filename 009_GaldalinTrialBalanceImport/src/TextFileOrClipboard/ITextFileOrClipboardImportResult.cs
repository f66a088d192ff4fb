/*
 * Internal result of a text file or clipboard import: the account count plus the accounts grid.
 */
using Galdalin.TrialBalance.Import.AccountsGrid;
using Galdalin.TrialBalance.Import.Common;

namespace Galdalin.TrialBalance.Import.TextFileOrClipboard
{
  internal interface ITextFileOrClipboardImportResult : IBaseImportResult
  {
    IAccountsGridResult AccountsGridResult { get; }
  }
}
