/*
 * Declares a trial balance's cube of balance lists, one for each period balance type column and
 * indexed by that column. It also carries its queries, can remove one list or all of them, and
 * marks balances dirty by column, by entity or all at once.
 */
using Galdalin.TrialBalance.BL.Queries.Balances;

namespace Galdalin.TrialBalance.BL.Entities.Balances
{
  public interface IBalanceCube<T>
  {
    ITrialBalanceEntity TrialBalance { get; }

    bool Eager { get; set; }

    IBalanceQueries<T> Queries { get; }

    IBalanceList<T> this[IColumnEntity periodBalanceType] { get; set; }

    bool HasBalanceList(IColumnEntity periodBalanceType);

    void Remove(IColumnEntity periodBalanceType);

    void RemoveAll();

    void SetDirty(IColumnEntity periodBalanceType);

    void SetDirty(T entity);

    void SetDirty();
  }
}
