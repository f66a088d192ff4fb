using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;

namespace Galdalin.TrialBalance.BL.Models
{
    /// <summary>
    /// Implementation of <see cref="BindingList{T}" /> with support for <see cref="ISortBindingLists{T}"/> and filtered.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class FilterableBindingList<T> : BindingList<T>, IBindingListView
    {
        #region Fields (5)

        private readonly Dictionary<string, ISortBindingLists<T>> _sorters;
        private readonly Dictionary<string, BindingListFilter<T>> _filters;
        private string _filter;
        private bool _filtered;
        private ListSortDescriptionCollection _sortDescriptions;

        /// <summary>
        /// Gets the list of unfiltered items.
        /// </summary>
        protected readonly List<T> UnfilteredList;

        #endregion

        #region Constructors (2)

        /// <summary>
        /// Initializes a new instance of the <see cref="FilterableBindingList{T}" /> class.
        /// </summary>
        /// <param name="list">Items to wrap in the list.</param>
        public FilterableBindingList(IList<T> list)
            : base(list)
        {
            _sorters = new Dictionary<string, ISortBindingLists<T>>();
            _filters = new Dictionary<string, BindingListFilter<T>>();
            UnfilteredList = new List<T>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FilterableBindingList{T}" /> class.
        /// </summary>
        public FilterableBindingList()
        {
            _sorters = new Dictionary<string, ISortBindingLists<T>>();
            _filters = new Dictionary<string, BindingListFilter<T>>();
            UnfilteredList = new List<T>();
        }

        #endregion

        #region Methods (13)

        // Public Methods (10) 

        /// <summary>
        /// Gets the filter count.
        /// </summary>
        /// <returns></returns>
        public int FilterCount()
        {
            return _filters.Count;
        }

        /// <summary>
        /// Gets the sorter count.
        /// </summary>
        /// <returns></returns>
        public int SorterCount()
        {
            return _sorters.Count();
        }

        /// <summary>
        /// Adds a filter.
        /// </summary>
        /// <param name="filter">The filter.</param>
        /// <exception cref="System.ArgumentOutOfRangeException">
        /// filter
        /// or
        /// filter
        /// or
        /// filter
        /// </exception>
        /// <exception cref="System.ArgumentNullException">filter</exception>
        public void AddFilter(BindingListFilter<T> filter)
        {
            if (filter == null)
            {
                throw new ArgumentNullException("filter");
            }

            if (string.IsNullOrWhiteSpace(filter.FieldName))
            {
                throw new ArgumentOutOfRangeException("filter");
            }

            if (filter.Filter == null)
            {
                throw new ArgumentOutOfRangeException("filter");
            }

            // A second filter for the same field name replaces the first instead of throwing,
            // unlike AddSorter.
            _filters[filter.FieldName] = filter;
        }

        /// <summary>
        /// Adds a sorter.
        /// </summary>
        /// <param name="sorter">The sorter.</param>
        /// <exception cref="System.ArgumentOutOfRangeException">
        /// sorter
        /// or
        /// sorter
        /// </exception>
        /// <exception cref="System.ArgumentNullException">sorter</exception>
        public void AddSorter(ISortBindingLists<T> sorter)
        {
            if (sorter == null)
            {
                throw new ArgumentNullException("sorter");
            }

            if (string.IsNullOrWhiteSpace(sorter.FieldName))
            {
                throw new ArgumentOutOfRangeException("sorter");
            }

            // Dictionary.Add throws ArgumentException when a sorter for this field name is already
            // registered.
            _sorters.Add(sorter.FieldName, sorter);
        }

        /// <summary>
        /// Applies only the sort.
        /// </summary>
        /// <param name="sorts">The sorts.</param>
        /// <exception cref="System.ArgumentNullException">sorts</exception>
        public void ApplySort(ListSortDescriptionCollection sorts)
        {
            if (sorts == null)
            {
                throw new ArgumentNullException("sorts");
            }

            // The sort runs on a copy, so Items can be cleared and refilled without the Linq query
            // reading the list it is rewriting.
            IEnumerable<T> enumerable = new List<T>(Items);

            foreach (ListSortDescription sort in sorts)
            {
                string field = sort.PropertyDescriptor.Name;

                // Columns with no registered sorter are skipped silently, so the order keeps only
                // the sorts that could be applied.
                if (_sorters.ContainsKey(field))
                {
                    enumerable = _sorters[field].Sort(enumerable, sort.SortDirection);
                }
            }

            var sortedList = enumerable.ToList();

            // Items is written directly, so no ListChanged events are raised here; the sort
            // descriptions are not stored either.
            Items.Clear();

            foreach (T item in sortedList)
            {
                Items.Add(item);
            }
        }

        /// <summary>
        /// Removes the filter.
        /// </summary>
        public void RemoveFilter()
        {
            _filter = null;

            // With no filter active UnfilteredList is empty, so this guard keeps the visible list
            // from being cleared.
            if (_filtered)
            {
                // Clear and Add go through the BindingList, so each change raises events unless
                // RaiseListChangedEvents was turned off by the caller.
                Clear();

                foreach (T item in UnfilteredList)
                {
                    Add(item);
                }

                // Emptying the snapshot lets the next ApplyFilter take a fresh copy of the
                // restored list.
                UnfilteredList.Clear();

                _filtered = false;
            }
        }

        // Private Methods (3) 

        /// <summary>
        /// Setups filtering for an upcoming list refresh call.
        /// </summary>
        /// <param name="value">The value.</param>
        private void SetupForFiltering(string value)
        {
            try
            {
                if (value == null)
                {
                    RemoveFilter();
                    return;
                }

                // An empty string leaves the current filter applied, whereas null removes it.
                if (value == string.Empty)
                {
                    return;
                }

                // The value is parsed from the stored _filter, which the Filter setter assigns
                // before calling this method.
                Tuple<string, string> filter = GetFilterValues(_filter);

                if (filter != null)
                {
                    ApplyFilter(filter.Item1, filter.Item2);
                }
            }
            catch
            {
                // On any failure the full list is restored and the filter is forgotten before the
                // exception is rethrown.
                RemoveFilter();
                _filter = null;
                throw;
            }
            finally
            {
                // Events are turned back on and a single Reset is raised whether the filter
                // succeeded, did nothing or failed, so bound grids always redraw once.
                RaiseListChangedEvents = true;
                OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
            }
        }

        /// <summary>
        /// Applies the filter against the collection.
        /// </summary>
        /// <param name="field">The field.</param>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        private bool ApplyFilter(string field, string value)
        {
            BindingListFilter<T> filter = null;

            if (_filters.ContainsKey(field))
            {
                filter = _filters[field];
            }

            // A field with no registered filter leaves the list unchanged.
            if (filter == null)
            {
                return false;
            }

            // The unfiltered snapshot is taken only on the first filter, so applying a second
            // filter still tests every original item and not just the items the first one left.
            if (!_filtered)
            {
                _filtered = true;
                UnfilteredList.AddRange(this);
            }

            // ClearItems and Items.Add skip per-item notification; SetupForFiltering raises one
            // Reset afterwards.
            ClearItems();

            foreach (T item in UnfilteredList)
            {
                if (filter.Filter(item, value))
                {
                    Items.Add(item);
                }
            }

            return true;
        }

        #endregion

        #region Properties (1)

        /// <summary>
        /// Gets or sets the filter to use.
        /// </summary>
        /// <value>
        /// The filter.
        /// </value>
        public string Filter
        {
            get { return _filter; }
            set
            {
                // Setting the same filter again does nothing, so no refresh is raised.
                if (value == _filter)
                {
                    return;
                }

                _filter = value;

                // Events are suppressed while the list is rebuilt; SetupForFiltering turns them
                // back on in its finally block.
                RaiseListChangedEvents = false;

                // Typically, this.Reset() will raise the ListChanged event, _but_ when 
                // RaiseListChangedEvents is false, no event is raised.
                SetupForFiltering(value);
            }
        }

        #endregion

        /// <summary>
        /// Gets the filters from a string.
        /// </summary>
        /// <param name="filter">The filter.</param>
        /// <returns></returns>
        public Tuple<string, string> GetFilterValues(string filter)
        {
            // The first alternative accepts a quoted value that may hold word characters, hyphens
            // and spaces, as in Name = 'A-1 x'; the second accepts an unquoted value of word
            // characters only. Lazy ?? lets one optional space sit on either side of "=".
            var filters = new Regex(@"(((?<fieldName>[\w]+) ??[=] ??'(?<filterValue>[\w- ]+?)')|(?<fieldName>[\w]+) ??[=] ??(?<filterValue>[\w]+?))")
                .Matches(filter);

            /* use a foreach, even if we'll only return the first item in the
             * list.  We're doing this so we can keep it in a regex for testing
             * then putting it into a C# tuple with some other regex capture groups */
            foreach (Match match in filters)
            {
                string fieldName = match.Groups["fieldName"].Value;
                string filterValue = match.Groups["filterValue"].Value;

                return new Tuple<string, string>(fieldName, filterValue);
            }

            // Null means nothing in the string looked like field=value, and the caller then leaves
            // the list as it is.
            return null;
        }

        /// <summary>
        /// Gets or sets the sort descriptions that are being applied to the data source.
        /// </summary>
        /// <returns>A collection of <see cref="T:System.ComponentModel.ListSortDescription"/> objects representing the sorts that are actively being applied to the data source.</returns>
        public ListSortDescriptionCollection SortDescriptions
        {
            get { return _sortDescriptions; }
            private set { _sortDescriptions = value; }
        }

        /// <summary>
        /// Gets a value indicating whether the data source supports advanced sorting.
        /// </summary>
        /// <returns>true if advanced sorting is supported; otherwise, false.</returns>
        public bool SupportsAdvancedSorting
        {
            get { return false; }
        }

        /// <summary>
        /// Gets a value indicating whether the data source supports filtering.
        /// </summary>
        /// <returns>Returns true if <see cref="P:System.ComponentModel.IBindingListView.Filter"/> is supported; otherwise, false.</returns>
        public bool SupportsFiltering
        {
            get { return true; }
        }

        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns></returns>
        public FilterableBindingList<T> Clone()
        {
            FilterableBindingList<T> clonedList = new FilterableBindingList<T>();

            // When filtered, the clone gets the full unfiltered items, so it starts unfiltered and
            // holds every row.
            foreach (var item in _filtered ? UnfilteredList : Items.ToList())
            {
                clonedList.Add(item);
            }

            // Filters are copied but sorters are not; the clone shares the same filter instances.
            foreach (var filter in _filters)
            {
                clonedList._filters.Add(filter.Key, filter.Value);
            }

            return clonedList;

        }
    }
}
