/*
 * Declares how balances keyed by T are loaded and invalidated; a cube can be marked dirty as a
 * whole, for one period balance type column, or for one key.
 */
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Entities.Balances;

namespace Galdalin.TrialBalance.BL.Queries.Balances
{
    public interface IBalanceQueries<T>
    {
        void PopulateBalanceList(IBalanceCube<T> cube, IColumnEntity periodBalanceType);
        void PopulateBalance(IBalance<T> balance);
        void SetDirty(IBalanceCube<T> cube);
        void SetDirty(IBalanceCube<T> cube, IColumnEntity periodBalanceType);
        void SetDirty(IBalanceCube<T> cube, T entity);
    }
}
