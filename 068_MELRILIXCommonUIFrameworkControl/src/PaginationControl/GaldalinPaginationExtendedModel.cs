/*
 * Keeps an included list and an excluded list in step with the flags of the pages it is given.
 * Each time a source is set, both lists are rebuilt with FindAll from the pages' current Include
 * and Exclude values. The model then subscribes to every page's IsIncludedChanged and
 * IsExludedChanged, and its handlers move single pages between the lists as those events arrive.
 * Handlers come off the old pages before a new source is taken, and Dispose removes them and drops
 * all three lists.
 */
using MELRILIX.CommonUIFramework.Controls.PaginationControl;
using System;
using System.Collections.Generic;

namespace MELRILIX.CommonUIFramework.Controls.PaginationControl
{
	public class GaldalinPaginationExtendedModel : List<GaldalinPaginationExtendedDataSource>, IDisposable
    {
        /// <summary>
        /// The full page list; it is null after construction from null, after
        /// SetDataItemsSource(null), and after Dispose.
        /// </summary>
        private List<GaldalinPaginationExtendedDataSource> _lstSource;
        private List<GaldalinPaginationExtendedDataSource> _lstIncludedDataItems;
        private List<GaldalinPaginationExtendedDataSource> _lstExcludedDataItems;
		public List<GaldalinPaginationExtendedDataSource> ListAllDataItems
		{
			get
			{
				return _lstSource;
			}
			// The value must not be null, since FindAll is called on it. The lists are rebuilt
			// from each page's current flags, and the previous pages' handlers are removed first.
			set 
			{
				UnregisterEvents();
				_lstSource = value;
				_lstExcludedDataItems = _lstSource.FindAll(d => d.Exclude);
				_lstIncludedDataItems = _lstSource.FindAll(d => d.Include);
				RegisterEvents();
			}
		}
		/// <summary>
		/// Replacing this list does not check it against the pages' flags. The handlers afterwards
		/// add to and remove from whatever list is stored here.
		/// </summary>
		public List<GaldalinPaginationExtendedDataSource> ListAllIncludeItems
		{
			get
			{
				return _lstIncludedDataItems;
			}
			set
			{
				_lstIncludedDataItems = value;
			}
		}
		public List<GaldalinPaginationExtendedDataSource> ListAllExcludeItems
		{
			get
			{
				return _lstExcludedDataItems;
			}
			set
			{
				_lstExcludedDataItems = value;
			}
		}
		/// <summary>
		/// Each call adds one subscription per page, so it is always preceded by UnregisterEvents
		/// to avoid doubled handlers.
		/// </summary>
		private void RegisterEvents()
		{
			if (_lstSource == null)
			{
				return;
			}
			foreach(GaldalinPaginationExtendedDataSource item in _lstSource)
			{
				item.IsIncludedChanged += new EventHandler<GaldalinPaginationExtendedEventArgs>(pItem_IsIncludedChanged);
				item.IsExludedChanged += new EventHandler<GaldalinPaginationExtendedEventArgs>(pItem_IsExludedChanged);
			}
		}
        /// <summary>
        /// A null source gives empty included and excluded lists and no subscriptions. Otherwise
        /// the given list itself is stored, not copied.
        /// </summary>
        public GaldalinPaginationExtendedModel(List<GaldalinPaginationExtendedDataSource> lstSource)
        {
            if (_lstExcludedDataItems == null)
            {
                _lstExcludedDataItems = new List<GaldalinPaginationExtendedDataSource>();
            }
            if (_lstIncludedDataItems == null)
            {
                _lstIncludedDataItems = new List<GaldalinPaginationExtendedDataSource>();
            }
			if (lstSource != null)
			{
				_lstSource = lstSource;
				_lstExcludedDataItems = _lstSource.FindAll(d => d.Exclude);
				_lstIncludedDataItems = _lstSource.FindAll(d => d.Include);
				foreach (GaldalinPaginationExtendedDataSource item in _lstSource)
				{
					item.IsIncludedChanged += new EventHandler<GaldalinPaginationExtendedEventArgs>(pItem_IsIncludedChanged);
					item.IsExludedChanged += new EventHandler<GaldalinPaginationExtendedEventArgs>(pItem_IsExludedChanged);
				}
            }
        }
        private void pItem_IsExludedChanged(object sender, GaldalinPaginationExtendedEventArgs e)
        {
            // The page comes from the event data, not from sender, and Contains compares with the
            // pages' Equals. Example: a page with Exclude true moves from the included list to the
            // excluded list. With Exclude false, the page only leaves the excluded list and is not
            // added to the included one.
            var item = e.PageDataItem;
            if (item.Exclude && !_lstExcludedDataItems.Contains(item))
            {
                _lstExcludedDataItems.Add(item);
                if (_lstIncludedDataItems.Contains(item))
                {
                    _lstIncludedDataItems.Remove(item);
                }
            }
            else if (!item.Exclude && _lstExcludedDataItems.Contains(item))
            {
                _lstExcludedDataItems.Remove(item);
            }
        }
        private void pItem_IsIncludedChanged(object sender, GaldalinPaginationExtendedEventArgs e)
        {
            var item = e.PageDataItem;
            // This mirrors the exclusion handler. Include true adds the page once and takes it out
            // of the excluded list; Include false only removes it from the included list.
            if (item.Include && !_lstIncludedDataItems.Contains(item))
            {
                _lstIncludedDataItems.Add(item);
                if (_lstExcludedDataItems.Contains(item))
                {
                    _lstExcludedDataItems.Remove(item);
                }
            }
            else if (!item.Include && _lstIncludedDataItems.Contains(item))
            {
                _lstIncludedDataItems.Remove(item);
            }
        }
        /// <summary>
        /// Set data items source for the pagination, if need set in the runtime.
        /// </summary>
        public void SetDataItemsSource(List<GaldalinPaginationExtendedDataSource> listAllDataItems)
        {
            // Unsubscribing first still reads the old source, so handlers come off the previous
            // pages before the new list replaces it. Unlike the ListAllDataItems setter, this
            // method accepts a null list and gives two empty lists.
            UnregisterEvents();
            _lstSource = listAllDataItems;
            _lstExcludedDataItems = _lstSource != null ? _lstSource.FindAll(d => d.Exclude) : new List<GaldalinPaginationExtendedDataSource>();
            _lstIncludedDataItems = _lstSource != null ? _lstSource.FindAll(d => d.Include) : new List<GaldalinPaginationExtendedDataSource>();
            RegisterEvents();
        }

        private void UnregisterEvents()
        {
            if (_lstSource == null)
            {
                return;
            }
            foreach (GaldalinPaginationExtendedDataSource item in _lstSource)
            {
                item.IsIncludedChanged -= pItem_IsIncludedChanged;
                item.IsExludedChanged -= pItem_IsExludedChanged;
            }
        }

        /// <summary>
        /// Get all included items.
        /// </summary>
        public List<GaldalinPaginationExtendedDataSource> GetIncludedDataSourceItems()
        {
            // These getters return the live lists, so a caller that changes them changes the
            // model's state.
            return _lstIncludedDataItems;
        }

        /// <summary>
        /// Get all excluded items
        /// </summary>
        public List<GaldalinPaginationExtendedDataSource> GetExcludedDataSourceItems()
        {
            return _lstExcludedDataItems;
        }

        /// <summary>
        /// Get all items.
        /// </summary>
        public List<GaldalinPaginationExtendedDataSource> GetAllDataSourceItems()
        {
            return _lstSource;
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// The pages' handlers are removed and the references dropped. After this, every getter
        /// returns null.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // With disposing false, nothing is released.
            if (disposing)
            {
				UnregisterEvents();
				if (_lstSource != null)
				{
					_lstSource = null;
				}
                if (_lstIncludedDataItems != null)
                {
                    _lstIncludedDataItems = null;
                }
                if (_lstExcludedDataItems != null)
                {
                    _lstExcludedDataItems = null;
                }
            }
        }
    }
}
