/*
 * Sorts items by the field FieldName names, in either ListSortDirection, and returns the sorted
 * sequence.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace Galdalin.TrialBalance.BL.Models
{
    public interface ISortBindingLists<T>
    {
        string FieldName { get; set; }

        IEnumerable<T> Sort(IEnumerable<T> items, ListSortDirection direction);
    }
}
