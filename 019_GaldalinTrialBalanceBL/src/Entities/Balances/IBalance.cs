/*
 * One entity's balance in a balance list, tied to its period balance type column; both balance
 * values may be null.
 */
namespace Galdalin.TrialBalance.BL.Entities.Balances
{
  public interface IBalance<T>
  {
    IBalanceList<T> BalanceList { get; }

    T Entity { get; }

    IColumnEntity PeriodBalanceType { get; }

    decimal? RawBalance { get; set; }

    decimal? Balance { get; set; }
  }
}
