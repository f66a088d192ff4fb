/*
 * Keeps one balance list per column entity for a trial balance, building a missing list the first
 * time it is read. When Eager is set (the default), it asks the query object to fill the list;
 * otherwise it takes a new list from the entity factory. The indexer setter stores lists directly,
 * and Remove and RemoveAll drop cached lists. The SetDirty overloads pass the cube to the query
 * object.
 */
using System.Collections.Generic;
using Galdalin.TrialBalance.BL.Queries.Balances;

namespace Galdalin.TrialBalance.BL.Entities.Balances
{
    public class BalanceCube<T> : IBalanceCube<T>
    {
        private readonly IEntityFactory _factory;
        private readonly Dictionary<IColumnEntity, IBalanceList<T>> _balanceLists = new Dictionary<IColumnEntity, IBalanceList<T>>();

        public ITrialBalanceEntity TrialBalance { get; private set; }
        public bool Eager { get; set; }
        public IBalanceQueries<T> Queries { get; private set; }

        public BalanceCube(ITrialBalanceEntity trialBalance, IEntityFactory factory, IBalanceQueries<T> queries)
        {
            TrialBalance = trialBalance;
            // Eager starts as true, so first reads go through Queries.PopulateBalanceList until a
            // caller sets it to false.
            Eager = true;
            _factory = factory;
            Queries = queries;
        }

        public IBalanceList<T> this[IColumnEntity periodBalanceType]
        {
            get { return GetBalanceList(periodBalanceType); }
            // Setting a list replaces any cached list for that key and runs no query.
            set { _balanceLists[periodBalanceType] = value; }
        }

        private IBalanceList<T> GetBalanceList(IColumnEntity periodBalanceType)
        {
            // A null key returns null here, because passing null to the dictionary lookup would
            // throw ArgumentNullException.
            if (periodBalanceType == null) return null;

            if (!HasBalanceList(periodBalanceType))
            {
                if (Eager)
                {
                    // The query call must leave a list stored under this key, or the lookup below
                    // throws KeyNotFoundException.
                    Queries.PopulateBalanceList(this, periodBalanceType);
                }
                else
                {
                    _balanceLists.Add(periodBalanceType, _factory.CreateBalanceList<T>(this, periodBalanceType));
                }
            }
            return _balanceLists[periodBalanceType];
        }

        public bool HasBalanceList(IColumnEntity periodBalanceType)
        {
            return _balanceLists.ContainsKey(periodBalanceType);
        }

        public void Remove(IColumnEntity periodBalanceType)
        {
            if (HasBalanceList(periodBalanceType))
            {
                _balanceLists.Remove(periodBalanceType);
            }
        }

        public void RemoveAll()
        {
            _balanceLists.Clear();
        }

        public void SetDirty()
        {
            Queries.SetDirty(this);
        }

        public void SetDirty(IColumnEntity periodBalanceType)
        {
            Queries.SetDirty(this, periodBalanceType);
        }

        public void SetDirty(T entity)
        {
            Queries.SetDirty(this, entity);
        }
    }
}
