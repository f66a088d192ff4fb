// The configuring side of the text file/clipboard import request, which TextFileOrClipboardImportRequest implements
// (as the other imports' IConfigure...ImportRequest interfaces); declared nowhere in the tree.
using Galdalin.TrialBalance.Import.AccountsGrid;
using Galdalin.TrialBalance.Import.Common;
using Galdalin.TrialBalance.Infrastructure.Enums;

namespace Galdalin.TrialBalance.Import.TextFileOrClipboard
{
    internal interface IConfigureTextFileOrClipboardImportRequest : IConfigureBaseImportRequest
    {
        IAccountsGridResult AccountsGridResult { set; }
        ImportSourceType ImportSource { set; }
    }
}
