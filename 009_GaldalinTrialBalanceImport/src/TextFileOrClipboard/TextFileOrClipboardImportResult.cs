/*
 * Carries an import's outcome: the grid result, fixed at construction, and the number of accounts
 * imported, which TextFileOrClipboardImporter.Execute sets after writing the accounts.
 */
using Galdalin.TrialBalance.Import.AccountsGrid;

namespace Galdalin.TrialBalance.Import.TextFileOrClipboard
{
    internal class TextFileOrClipboardImportResult : ITextFileOrClipboardImportResult
    {
        internal TextFileOrClipboardImportResult(IAccountsGridResult accountsGridResult)
        {
            AccountsGridResult = accountsGridResult;
        }

        public IAccountsGridResult AccountsGridResult { get; private set; }
        public int NumberOfAccountsImported { get; set; }
    }
}
