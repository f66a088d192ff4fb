/*
 * Writes accounts to a temporary file as tab-separated text, one line per account: id, tab,
 * description, then the platform newline, e.g. "1000\tCash". Balances are not written, and
 * StreamWriter overwrites any existing file at Path.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Galdalin.CommonLibrary;

// ReSharper disable InconsistentNaming
// ReSharper disable once CheckNamespace

namespace Galdalin.TrialBalance.Import.GaldalinTb
{
  internal class AccountsTextFile : SelfDeletingTempFile
  {
    internal AccountsTextFile(string dir) : base(dir)
    {
    }

    internal void WriteFile(IEnumerable<ImportableAccount> accounts)
    {
      using (TextWriter tw = new StreamWriter(Path))
      {
        foreach (var account in accounts)
        {
          WriteRow(account, tw);
        }
      }
    }

    private void WriteRow(ImportableAccount account, TextWriter tw)
    {
      tw.Write(FormatRow(account));
    }

    private string FormatRow(ImportableAccount account)
    {
      return string.Format("{0}\t{1}{2}", account.AccountId, account.AccountDescription, Environment.NewLine);
    }
  }
}
