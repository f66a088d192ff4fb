using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;

namespace Galdalin.TrialBalance.BL.Models
{
    /// <summary>
    /// Implementation of <see cref="ISortBindingLists{T}"/> that uses Linq extension methods for sorting.
    /// </summary>
    /// <typeparam name="T">Type contained in the binding collection to be sorted</typeparam>
    /// <typeparam name="TK">Property type on which to sort</typeparam>
    public class BindingListSort<T, TK> : ISortBindingLists<T>
    {
        /// <summary>
        /// Gets or sets the name of the field this sort applies to.
        /// </summary>
        /// <value>
        /// The name of the field the sort applies to.
        /// </value>
        public string FieldName { get; set; }

        /// <summary>
        /// Gets or sets the key selector function.
        /// </summary>
        /// <value>
        /// The key selector.
        /// </value>
        public Func<T, TK> KeySelector { get; set; }

        /// <summary>
        /// Sorts the specified items using Linq.
        /// </summary>
        /// <param name="items">The items to sort.</param>
        /// <param name="direction">The sort direction.</param>
        /// <returns></returns>
        /// <exception cref="ArgumentNullException">items cannot be null</exception>
        /// <exception cref="InvalidExpressionException">The sort selector is not valid or not set.</exception>
        public IEnumerable<T> Sort(IEnumerable<T> items, ListSortDirection direction)
        {
            if (items == null)
            {
                throw new ArgumentNullException("items");
            }

            if (KeySelector == null)
            {
                throw new InvalidExpressionException("KeySelector");
            }

            // An input that is already ordered marks an earlier sort in the same pass, so this
            // sort is chained as a secondary key instead of replacing the first order.
            var ordered = items as IOrderedEnumerable<T>;

            // ListSortDirection.Ascending is zero, so this test should be sufficient
            if (direction == ListSortDirection.Ascending)
            {
                // ThenBy keeps ties from the earlier sort in place; for example sorting by name
                // then by amount leaves equal names ordered by amount.
                return ordered != null
                    ? ordered.ThenBy(KeySelector)
                    : items.OrderBy(KeySelector);
            }
            // Any direction other than Ascending is treated as descending.
            return ordered != null
                ? ordered.ThenByDescending(KeySelector)
                : items.OrderByDescending(KeySelector);
        }
    }
}
