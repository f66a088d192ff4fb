/*
 * Holds the paging state behind a grid's pagination bar: record count, page size, current page and
 * the list of page numbers, plus commands for the first, previous, next and last page. Assigning
 * RecordCount derives TotalPages, which rebuilds Pages and recomputes the four enable flags.
 * Assigning CurrentPage, directly or through a command, raises RefreshPageGrid to its subscribers
 * and then recomputes the flags. Changing RecordsPerPage jumps back to page 1, but TotalPages only
 * changes when RecordCount is assigned again. Each setter raises OnPropertyChanged so bound views
 * update.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;

namespace MELRILIX.CommonUIFramework.Controls.PaginationControl
{
    public class GaldalinPaginationViewModel : Melrilix.CommonUIFramework.Controls.Interface.ViewModelBase
    {
        #region fields
        /// <summary>
        /// Starts as an empty list rather than null.
        /// </summary>
        private IEnumerable gridSource;
        private long recordCount;
        private int totalPages;
        private int currentPage;
        private int recordsPerPage;
        private List<int> pages;
        private List<int> recordsPerPageList;
        private ICommand nextPageCommand;
        private ICommand previousPageCommand;
        private ICommand firstPageCommand;
        private ICommand lastPageCommand;
        /// <summary>
        /// Set only while RefreshPageGrid handlers run, so a handler that assigns CurrentPage does
        /// not raise the event again recursively.
        /// </summary>
        private bool isRefreshing;
        private object activeDataItem;
        private int selectedIndex;
        private bool hasItems;
        /// <summary>
        /// These true initializers are overwritten in the constructor: setting CurrentPage calls
        /// SetEnableDisableFlags while TotalPages is still 0, which clears all four flags.
        /// </summary>
        private bool enableFirstPage = true;
        private bool enablePrevious = true;
        private bool enableNext = true;
        private bool enableLast = true;
        #endregion

        public static readonly DependencyProperty PaginationBarVisiblityProperty =
        DependencyProperty.Register("PaginationBarVisiblity", typeof(Visibility), typeof(GaldalinPaginationViewModel));

        public GaldalinPaginationViewModel()
        {

          pages = new List<int>();
          gridSource = new List<object>();
          // Runs before any handler can subscribe to RefreshPageGrid, so no event is raised here;
          // it only updates the enable flags.
          CurrentPage = 1;
          // The list must be assigned before RecordsPerPage reads its first entry, 15. That
          // assignment also sets CurrentPage to 1 again.
          RecordsPerPageList = new List<int> { 15, 20, 25, 30, 40, 50, 60, 80, 100 };
          RecordsPerPage = RecordsPerPageList[0];
        }

        public Visibility PaginationBarVisiblity
        {
            // Computed from RecordCount rather than stored; the RecordCount setter raises this
            // property's change notification.
            get
            {
                if (RecordCount == 0)
                    return Visibility.Collapsed;
                else
                    return Visibility.Visible;
            }
        }

        public event EventHandler RefreshPageGrid;

        public List<int> RecordsPerPageList
        {
            get { return recordsPerPageList; }
            set
            {
                recordsPerPageList = value;
                OnPropertyChanged("RecordsPerPageList");
            }
        }

        public IEnumerable GridSource
        {
            get { return gridSource; }
            set
            {
                gridSource = value;
                OnPropertyChanged("GridSource");
            }
        }

        public object ActiveDataItem
        {
            get { return activeDataItem; }
            set
            {
                activeDataItem = value;
                OnPropertyChanged("ActiveDataItem");
            }
        }

        public int SelectedIndex
        {
            get { return selectedIndex; }
            set
            {
                selectedIndex = value;
                OnPropertyChanged("SelectedIndex");
            }
        }

        public long RecordCount
        {
            get { return recordCount; }
            set
            {
                recordCount = value;

                // A zero or negative count clears HasItems but leaves TotalPages and Pages at
                // their previous values.
                if (recordCount > 0)
                {
                    HasItems = true;

                    // Worked examples: 47 records at 15 per page give 3.13 with a nonzero
                    // remainder, so 4.13 truncates to 4. 30 records at 15 per page give exactly 2.
                    // 10 records at 15 per page give 0.67, which is clamped to 1.
                    var total = (float)recordCount / RecordsPerPage;

                    if (recordCount % RecordsPerPage != 0)
                        TotalPages = (int)(total <= 1 ? 1 : total + 1);
                    else
                        TotalPages = (int)(total <= 1 ? 1 : total);
                }
                else
                    HasItems = false;

                OnPropertyChanged("RecordCount");
                OnPropertyChanged("PaginationBarVisiblity");
            }
        }

        public bool HasItems
        {
            get { return hasItems; }
            set
            {
                hasItems = value;
                OnPropertyChanged("HasItems");
            }
        }

        public int TotalPages
        {
            get { return totalPages; }
            set
            {
                totalPages = value;

                // This local list shadows the field. Assigning it through Pages replaces the field
                // and raises its notification. A total of zero or less yields an empty list.
                var pages = new List<int>();

                for (var i = 1; i <= totalPages; i++)
                {
                    pages.Add(i);
                }

                Pages = pages;

                // Flags are recomputed here as well as after each page change, because a new total
                // can enable or disable next and last without the current page moving.
                SetEnableDisableFlags();

                OnPropertyChanged("TotalPages");
            }
        }

        public int CurrentPage
        {
            get { return currentPage; }
            set
            {
                // There is no range check and no equality check. Assigning the same page still
                // refreshes, and values outside 1..TotalPages are stored as given.
                currentPage = value;
                OnPropertyChanged("CurrentPage");

                FireRefresh();
            }
        }

        public int RecordsPerPage
        {
            get { return recordsPerPage; }
            set
            {
                // A zero size is ignored and the old one kept, yet the page still resets to 1 and
                // a refresh fires.
                if (value != 0)
                    recordsPerPage = value;

                CurrentPage = 1;

                OnPropertyChanged("RecordsPerPage");
            }
        }

        public bool EnableFirstPage
        {
            get { return enableFirstPage; }
            set
            {
                enableFirstPage = value;
                OnPropertyChanged("EnableFirstPage");
            }
        }

        public bool EnablePrevious
        {
            get { return enablePrevious; }
            set
            {
                enablePrevious = value;
                OnPropertyChanged("EnablePrevious");
            }
        }

        public bool EnableNext
        {
            get { return enableNext; }
            set
            {
                enableNext = value;
                OnPropertyChanged("EnableNext");
            }
        }

        public bool EnableLast
        {
            get { return enableLast; }
            set
            {
                enableLast = value;
                OnPropertyChanged("EnableLast");
            }
        }

        public List<int> Pages
        {
            get { return pages; }
            set
            {
                pages = value;
                OnPropertyChanged("Pages");
            }
        }

        private void FireRefresh()
        {
            // During a nested call from a handler this guard skips the event, but the flags below
            // are still recomputed in every case.
            if (RefreshPageGrid != null && !isRefreshing)
            {
                isRefreshing = true;

                RefreshPageGrid.Invoke(this, new EventArgs());

                isRefreshing = false;
            }

            SetEnableDisableFlags();
        }

        private void SetEnableDisableFlags()
        {
            // With one page or none, all four flags are false. For example, with 4 pages, page 1
            // disables first and previous and enables next and last; page 4 does the reverse.
            if (TotalPages > 1 && currentPage > 1) EnableFirstPage = true; else EnableFirstPage = false;
            if (TotalPages > 1 && currentPage > 1) EnablePrevious = true; else EnablePrevious = false;
            if (TotalPages > 1 && currentPage < TotalPages) EnableNext = true; else EnableNext = false;
            if (TotalPages > 1 && currentPage < TotalPages) EnableLast = true; else EnableLast = false;
        }

        public ICommand NextPageCommand
        {
            get
            {
                // Each command is created on first access, and the same instance is returned
                // afterward.
                if (nextPageCommand == null)
                    nextPageCommand = new CommandBase((command) => OnNextPage());

                return nextPageCommand;
            }
        }

        public ICommand PreviousPageCommand
        {
            get
            {
                if (previousPageCommand == null)
                    previousPageCommand = new CommandBase((command) => OnPreviousPage());

                return previousPageCommand;
            }
        }

        public ICommand FirstPageCommand
        {
            get
            {
                if (firstPageCommand == null)
                    firstPageCommand = new CommandBase((command) => OnFirstPage());

                return firstPageCommand;
            }
        }

        public ICommand LastPageCommand
        {
            get
            {
                if (lastPageCommand == null)
                    lastPageCommand = new CommandBase((command) => OnLastPage());

                return lastPageCommand;
            }
        }

        private object OnLastPage()
        {
            // If TotalPages is still 0, this sets the current page to 0.
            CurrentPage = TotalPages;
            return true;
        }

        private object OnFirstPage()
        {
            CurrentPage = 1;
            return true;
        }

        private object OnPreviousPage()
        {
            // Clamps at page 1, so previous on the first page reassigns 1 and still raises a
            // refresh.
            CurrentPage = CurrentPage <= 1 ? 1 : CurrentPage - 1;
            return true;
        }

        public object OnNextPage()
        {
            // On the last page the same value is reassigned, which still triggers a refresh.
            CurrentPage = CurrentPage == TotalPages ? TotalPages : CurrentPage + 1;
            return true;
        }

    }
}
