/*
 * Holds one account's id, description and column balances; AccountsTextFile writes only the id and
 * description.
 */
using System.Collections.Generic;
using Galdalin.TrialBalance.Infrastructure;

// ReSharper disable once CheckNamespace

namespace Galdalin.TrialBalance.Import.GaldalinTb
{
  internal class ImportableAccount
  {
    internal string AccountId { get; set; }
    internal string AccountDescription { get; set; }
    internal List<TbcolumnIdWithBalance> ColumnBalanceList { get; set; }
  }
}
