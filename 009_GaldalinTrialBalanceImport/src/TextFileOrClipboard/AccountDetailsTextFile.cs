/*
 * Builds a tab-separated temporary text file of trial balance rows, one line per account detail,
 * in a directory passed to the SelfDeletingTempFile base. WriteFile opens the file at Path in
 * append mode and hands each account to WriteRow. WriteRow formats the balances and picks one of
 * the two FormatRow overloads according to HasFundColumn, which is fixed at construction.
 */
using System;
using System.IO;
using System.Linq;
using Galdalin.CommonLibrary;
using Galdalin.TrialBalance.Import.Common;
using Galdalin.TrialBalance.Import.Helpers;

namespace Galdalin.TrialBalance.Import.TextFileOrClipboard
{
	internal class AccountDetailsTextFile : SelfDeletingTempFile
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public AccountDetailsTextFile(string dir, bool hasFundColumn)
            : base(dir)
        {
            try
            {
                HasFundColumn = hasFundColumn;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        internal void WriteFile(System.Collections.Generic.List<IAccountDetail> accountDetails)
        {
            try
            {
                // Append mode keeps what earlier WriteFile calls wrote, so calling it twice puts
                // both sets of rows into the file.
                using (TextWriter tw = new StreamWriter(Path, true))
                {
                    // write one line of account detail row.
                    foreach (var account in accountDetails)
                    {
                        WriteRow(account, tw);
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        internal bool WriteRow(IAccountDetail account, TextWriter tw)
        {
            try
            {
                // Balances keep their order and are each formatted for the SQL text file; the
                // sequence is lazy, so formatting runs when FormatRow aggregates it.
                System.Collections.Generic.IEnumerable<string> balances =
                    account.Balances.Select(b =>
                        BalanceFormatter.FormatBalanceForSqlTextFile(b.Amount));
                    if (HasFundColumn)
                    {
                        // Write with fund index column.
                        tw.Write(FormatRow(account.AccountNumber, account.AccountDescription, account.FundIndex, balances));
                    }
                    else
                    {
                        // Or, not a 4 column tb file.
                        tw.Write(FormatRow(account.AccountNumber, account.AccountDescription, balances));
                    }
                // Always true; any failure surfaces as an exception instead.
                return true;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        internal string FormatRow(string accountNumber, string accountDescription, System.Collections.Generic.IEnumerable<string> balances)
        {
            try { 
                // The aggregate puts a tab before each balance. Number 100, description Cash and
                // balances 5.00 and 6.00 become 100, tab, Cash, tab, 5.00, tab, 6.00 and a
                // newline. With no balances, the line ends right after the description.
                return string.Format("{0}\t{1}{2}{3}", 
                    accountNumber, accountDescription, balances.Aggregate(string.Empty, (s, b) => s + "\t" + b), Environment.NewLine);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        internal string FormatRow(string accountNumber, string accountDescription, string fundIndex, System.Collections.Generic.IEnumerable<string> balances)
        {
            try
            {
                // A null fund index leaves the fund column empty, so that row has as many columns
                // as rows that carry a fund.
                return string.Format("{0}\t{1}{2}{3}{4}",
                    accountNumber, accountDescription, "\t" + fundIndex, balances.Aggregate(string.Empty, (s, b) => s + "\t" + b), Environment.NewLine);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Set only in the constructor; it decides the row layout here and is passed to the
        /// clipboard import by the importer.
        /// </summary>
        public bool HasFundColumn { get; private set; }
    }
}
