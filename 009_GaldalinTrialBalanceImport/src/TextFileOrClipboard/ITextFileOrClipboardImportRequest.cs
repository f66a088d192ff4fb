/*
 * Request for a text file or clipboard import: the base settings plus the parsed accounts grid and
 * the import source, both settable.
 */
using Galdalin.TrialBalance.Import.AccountsGrid;
using Galdalin.TrialBalance.Import.Common;
using Galdalin.TrialBalance.Import.Groupings;
using Galdalin.TrialBalance.Infrastructure.Enums;

namespace Galdalin.TrialBalance.Import.TextFileOrClipboard
{
  public interface ITextFileOrClipboardImportRequest : IBaseImportRequest, ITaxGroupingImportRequest
  {
    IAccountsGridResult AccountsGridResult { set; get; }
    ImportSourceType ImportSource { set; get; }
  }
}
