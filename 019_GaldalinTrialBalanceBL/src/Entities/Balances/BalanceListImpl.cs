/*
 * Holds the balances of one column entity within a cube, keyed by entity, and creates each balance
 * through the entity factory the first time it is read. SetBalances swaps in a whole set at once.
 * SetDirty drops one cached balance, so the next read builds a new one.
 */
using System.Collections.Generic;
using System.Linq;

namespace Galdalin.TrialBalance.BL.Entities.Balances
{
    public class BalanceListImpl<T> : IBalanceList<T>
    {
        private readonly IEntityFactory _factory;
        private Dictionary<T, IBalance<T>> _balances = new Dictionary<T, IBalance<T>>();

        public IBalanceCube<T> Cube { get; private set; }
        public IColumnEntity PeriodBalanceType { get; private set; }

        public BalanceListImpl(IBalanceCube<T> cube, IEntityFactory factory, IColumnEntity periodBalanceType)
        {
            Cube = cube;
            _factory = factory;
            PeriodBalanceType = periodBalanceType;
        }

        public IBalance<T> this[T entity]
        {
            get { return GetBalance(entity); }
            set { _balances[entity] = value; }
        }

        private IBalance<T> GetBalance(T entity)
        {
            if (!_balances.ContainsKey(entity))
            {
                // The first read of an entity creates and caches its balance, and later reads
                // return that same object until SetDirty removes it.
                _balances.Add(entity, _factory.CreateBalance<T>(this, entity, PeriodBalanceType));
            }
            return _balances[entity];
        }

        public bool HasBalance(T entity)
        {
            return _balances.ContainsKey(entity);
        }

        public void SetBalances(List<IBalance<T>> balances)
        {
            // This replaces the whole cache. ToDictionary throws ArgumentException if two balances
            // share an Entity, which leaves the old dictionary in place.
            _balances = balances.ToDictionary(b => b.Entity);
        }

        public void SetDirty(T entity)
        {
            if (_balances.ContainsKey(entity))
            {
                _balances.Remove(entity);
            }
        }
    }
}
