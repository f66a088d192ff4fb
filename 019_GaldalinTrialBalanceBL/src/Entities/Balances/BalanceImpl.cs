using System;
using Galdalin.TrialBalance.BL.Enums;

namespace Galdalin.TrialBalance.BL.Entities.Balances
{
    /// <summary>
    /// Contains the implementation for a balance.
    /// </summary>
    public class BalanceImpl<T> : IBalance<T>
    {
        #region Private Fields
        private decimal? _rawBalance;
        private decimal? _balance;
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets the list of balances that this balance is a part of.
        /// </summary>
        public IBalanceList<T> BalanceList { get; private set; }
        /// <summary>
        /// Gets the entity that this balance is for.
        /// </summary>
        public T Entity { get; private set; }

        /// <summary>
        /// Gets the balance's column entity.
        /// </summary>
        public IColumnEntity PeriodBalanceType { get; private set; }

        /// <summary>
        /// Assigning null clears the cached raw balance so the next read loads it again.
        /// </summary>
        public decimal? RawBalance { get { return GetRawBalance(); } set { _rawBalance = value; } }

        public decimal? Balance { get { return GetBalance(); } set { _balance = value; } }

        #endregion

        #region constructors
        /// <summary>
        /// The raw balance is not loaded yet: the first read of RawBalance loads it.
        /// </summary>
        public BalanceImpl(IBalanceList<T> balanceList, T entity, IColumnEntity periodBalanceType)
            : this(balanceList, entity, periodBalanceType, null)
        {
        }

        public BalanceImpl(IBalanceList<T> balanceList, T entity, IColumnEntity periodBalanceType, decimal? rawBalance)
        {
            BalanceList = balanceList;
            Entity = entity;
            PeriodBalanceType = periodBalanceType;
            _rawBalance = rawBalance;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Gets the raw balance. Calls the data access class to query the balance if needed
        /// </summary>
        private decimal? GetRawBalance()
        {
            // Null means not loaded yet; PopulateBalance is expected to fill _rawBalance,
            // otherwise every read queries again.
            if (_rawBalance == null)
            {
                // If this is a calculated column no need to hit the database, just set the raw balance to zero
                if (PeriodBalanceType.IsCalculated)
                    _rawBalance = 0;
                else
                    BalanceList.Cube.Queries.PopulateBalance(this);
            }

            return _rawBalance;
        }

        /// <summary>
        /// Gets the balance. If the balance is not set calculate.
        /// </summary>
        private decimal? GetBalance()
        {
            // The computed or raw result is cached once non-null; a null result is recomputed on
            // the next read.
            if (_balance == null)
                _balance = PeriodBalanceType.IsCalculated ? CalculateBalance() : GetRawBalance();

            return _balance;
        }

        private decimal? CalculateBalance()
        {
            // Source columns are resolved through the cube, so a computed column may depend on
            // other computed columns, each cached in its own balance.
            var first = BalanceList.Cube[PeriodBalanceType.SumOfBetween][Entity].Balance;
            var second = BalanceList.Cube[PeriodBalanceType.And][Entity].Balance;

            // A missing balance in either source column makes the computed balance null rather
            // than zero.
            if (first == null || second == null)
                return null;

            // Example with first 200 and second 150: Dollar gives -50, DollarAbsolute 50, Percent
            // -0.25, PercentAbsolute 0.25; any other type gives the sum 350.
            switch (PeriodBalanceType.VarianceType)
            {
                case VarianceType.Dollar: return second - first; 
                case VarianceType.DollarAbsolute:
                    return Math.Abs(second.Value - first.Value); 
                case VarianceType.Percent:
                    // A zero first period yields 0 instead of dividing by zero; equal periods also
                    // yield 0.
                    return first == 0 || first == second ? 0 : (second - first) / first; 
                case VarianceType.PercentAbsolute: 
                    return first == second ? 0 : first == 0 ? 0 : Math.Abs((second.Value - first.Value) / first.Value); 
                default: 
                    return first + second;
            }
        }

        #endregion
    }
}
