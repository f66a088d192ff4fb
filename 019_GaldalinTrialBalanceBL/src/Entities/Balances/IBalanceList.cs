/*
 * Declares one column's balances within a cube, indexed by entity. The list points back to its
 * cube, loads balances in bulk from a list, and marks single entities dirty.
 */
using System.Collections.Generic;

namespace Galdalin.TrialBalance.BL.Entities.Balances
{
  public interface IBalanceList<T>
  {
    IBalanceCube<T> Cube { get; }

    IColumnEntity PeriodBalanceType { get; }

    IBalance<T> this[T entity] { get; set; }

    bool HasBalance(T entity);

    void SetBalances(List<IBalance<T>> balances);

    void SetDirty(T entity);
  }
}
