/*
 * Writes the importable accounts' balances to a tab-separated text file at the base class's Path,
 * one line per account and trial balance column.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Galdalin.CommonLibrary;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.Import.GaldalinTb
{
    internal class BalancesTextFile : SelfDeletingTempFile
    {
        internal BalancesTextFile(string dir)
            : base(dir)
        {
        }

        internal void WriteFile(IEnumerable<ImportableAccount> accounts)
        {
            // StreamWriter replaces any existing content at Path, and the using block flushes and
            // closes the file before WriteFile returns.
            using (TextWriter tw = new StreamWriter(Path))
            {
                foreach (ImportableAccount account in accounts)
                {
                    WriteRowsForAccount(account, tw, account.ColumnBalanceList);
                }
            }
        }

        private void WriteRowsForAccount(ImportableAccount account, TextWriter tw,
                                         IEnumerable<TbcolumnIdWithBalance> columnBalanceList)
        {
            // create a row in the balances table for each column on this AccountKeys
            foreach (TbcolumnIdWithBalance columnBalance in columnBalanceList)
                WriteRow(account.AccountId, account.AccountDescription, (int)columnBalance.TbcolumnId, columnBalance.Balance,
                         tw);

        }

        private void WriteRow(string accountId, string accountDescription, int columnId, double balance, TextWriter tw)
        {
            tw.Write(FormatRow(accountId, accountDescription, columnId, balance));
        }

        private string FormatRow(string accountId, string accountDescription, int columnId, double balance)
        {
            // Each row holds the escaped account id, the escaped description, the column id as an
            // integer, and the balance in invariant culture, so the decimal separator is always a
            // period. For example, a balance of 1234.5 is written as 1234.5.
            return
                $"{GlobalFunctions.EscapeForSql(accountId)}\t{GlobalFunctions.EscapeForSql(accountDescription)}\t{columnId}\t{balance.ToString(CultureInfo.InvariantCulture)}{Environment.NewLine}";
        }
    }
}
