/*
 * Read-only view of one account: number, description, fund index and its list of balances.
 */
using System.Collections.Generic;

namespace Galdalin.TrialBalance.Import.Common
{
  public interface IAccountDetail
  {
    string AccountNumber { get; }
    string AccountDescription { get; }
    string FundIndex { get; }
    List<IBalance> Balances { get; }
  }
}
