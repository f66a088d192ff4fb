/*
 * Adds the accounts grid result and the import source kind to the shared import settings, so one
 * object can be used through both the request and the configure interfaces.
 */
using Galdalin.TrialBalance.Import.AccountsGrid;
using Galdalin.TrialBalance.Import.Common;
using Galdalin.TrialBalance.Infrastructure.Enums;

namespace Galdalin.TrialBalance.Import.TextFileOrClipboard
{
   public class TextFileOrClipboardImportRequest : BaseImportRequest, ITextFileOrClipboardImportRequest, IConfigureTextFileOrClipboardImportRequest, IConfigureBaseImportRequest
   {
      public IAccountsGridResult AccountsGridResult { get; set; }
      
      public ImportSourceType ImportSource { get; set; }
   }
}
