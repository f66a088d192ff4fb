using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Melrilix.Galdalin.ResourceLibrary;
using Infragistics.Windows.DataPresenter.Events;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

namespace MELRILIX.CommonUIFramework.Controls
{
    /// <summary>
    /// This class defines members of the pagination control that will be used.
    /// </summary>
    public partial class GaldalinPaginationControl : UserControl, IDisposable
    {
        /// <summary>
        /// Used when no page size is selected, and as the initial page size.
        /// </summary>
        public const int DEFAULT_RECORDS_PER_PAGE = 25;

        /// <summary>
        /// This variable is used to trigger the cascading of events.
        /// </summary>
        private bool PAGE_CHANGED = false;

        /// <summary>
        /// This variable stores the total number of records displayed in the current grid.
        /// </summary>
        private long _recordCount;
        /// <summary>
        /// This variable stores total number of pages displayed.
        /// </summary>
        private int _totalPages;
        /// <summary>
        /// This variable stores the options for the number of records per page.
        /// </summary>
        private List<int> _recordsPerPageOptions = new List<int>();
        /// <summary>
        /// True only when PageNavigationVisibility was set to Collapsed; it stops
        /// EnableDisableButtons from showing the bar again.
        /// </summary>
        private bool _pageNavigationCollapsed;

        #region PageChanged Event

        public event EventHandler<PageChangedEventArgs> PageChanged;

        #endregion
        
        #region Constructor

        /// <summary>
        /// Constructor
        /// Initializes a new instance of the GaldalinPaginationControl class.
        /// </summary>
        public GaldalinPaginationControl()
        {
            InitializeComponent();

            // Options must be set before RecordsPerPage. The setter selects index 0 (15), so the
            // later 25 can only be selected once it exists in the list.
            this.RecordsPerPageOptions = new List<int> { 15, 20, DEFAULT_RECORDS_PER_PAGE, 30, 40, 50, 60, 80, 100 };
            // Changing the selection here runs cmbRecordsPerPage_SelectionChanged. That handler
            // raises nothing yet, because no PageChanged subscriber exists.
            this.RecordsPerPage = DEFAULT_RECORDS_PER_PAGE;
            this.CurrentPage = 1;
            // With zero records the pages are not recalculated, so TotalPages stays 0 and the
            // navigation bar is hidden.
            this.RecordCount = 0;
            this.EnableDisableButtons();
        }

        #endregion
        #region Properties

        /// <summary>
        /// Gets or sets the number of records in the current grid.
        /// </summary>
        public long RecordCount
        {
            get
            {
                return _recordCount;
            }
            set
            {
                _recordCount = value;
                
                // Zero or negative counts leave TotalPages at its previous value.
                if (_recordCount > 0)
                {
                    float recordsDividedbyPageCount = (float)((float)_recordCount / (float)this.RecordsPerPage);
                    
                    // Example: 51 records at 25 per page gives 2.04. The remainder is 1, so the
                    // result is (int)3.04 = 3 pages. For 50 records: 2.0, no remainder, 2 pages.
                    // For 10 records: 0.4, which is clamped to 1 page.
                    if (_recordCount % this.RecordsPerPage > 0)
                    {
                        TotalPages = (int)(recordsDividedbyPageCount <= 1 ? 1 : recordsDividedbyPageCount + 1);
                    }
                    else
                    {
                        TotalPages = (int)(recordsDividedbyPageCount <= 1 ? 1 : recordsDividedbyPageCount);
                    }
                }
            }
        }

        
        /// <summary>
        /// Gets or sets the PageDataGrid.
        /// </summary>
        public GALDALINDataGrid PageDataGrid
        {
            get
            {
                return _pageDataGrid;
            }
            set
            {
                _pageDataGrid = value;
            }
        }
        

        /// <summary>
        /// This method shows/hides the no records found label based on the passed visibility parameter.
        ///     If visibility is true, then the noRecordsFoundLabel will be shown, otherwise hidden.
        /// </summary>
        /// <param name="visibility">Boolean indicating the if record exists or not.</param>
        private void HideOrShowNoRecordFoundLabel(bool visibility)
        {
            if (visibility == true)
            {
                // The empty state squeezes the grid row to 50 and gives the label a fixed 1100 by
                // 900 size.
                _pageDataGrid.AutoFit = true;
                GridLayout.RowDefinitions[0].Height = new GridLength(50);
                GridLayout.RowDefinitions[1].Height = new GridLength(0, GridUnitType.Auto);
                NoRecordFoundLbl.Visibility = Visibility.Visible;
                NoRecordFoundLbl.Width = 1100;
                NoRecordFoundLbl.Height = 900;

                if (_pageDataGrid.ScrollInfo != null)
                {
                    _pageDataGrid.ScrollInfo.CanHorizontallyScroll = false;
                }
            }
            else
            {
                _pageDataGrid.AutoFit = false;
		        // Restores the star-sized grid row and shrinks the label row to 1.
		        GridLayout.RowDefinitions[0].Height = new GridLength(1, GridUnitType.Star);
                GridLayout.RowDefinitions[1].Height = new GridLength(1);
                NoRecordFoundLbl.Visibility = Visibility.Collapsed;
                
                if (_pageDataGrid.ScrollInfo != null)
                {
                    _pageDataGrid.ScrollInfo.CanHorizontallyScroll = true;
                }
            }

        }
        /// <summary>
        /// This method shows/hides the no record found label based on the passed visibility parameter.
        ///     If visibility is true, then the noRecordsFoundLabel will be shown, otherwise hidden.
        /// </summary>
        /// <param name="visibility">Boolean indicating the if record exists or not.</param>
        public void HideOrShowNoRecordFoundLabel(bool visibility, string labelText)
        {
            // Null text is shown as an empty label.
            labelText = labelText == null ? string.Empty : labelText;
            this.NoRecordFoundLbl.Content = labelText;
            HideOrShowNoRecordFoundLabel(visibility);
        }
        /// <summary>
        /// Creates the context menu for grid right click
        /// </summary>
        /// <param name="mnu">ContextMenu Object</param>
        public void CreateContextMenu(ContextMenu mnu) {
            // The label takes over the grid menu. Every MenuItem is disabled except the one whose
            // header equals CommonUIStrings._New, so only that entry works while no records are
            // shown.
            NoRecordFoundLbl.ContextMenu = mnu;
            foreach (object mi in NoRecordFoundLbl.ContextMenu.Items) {
                if (mi is MenuItem) {
                    ((MenuItem)mi).IsEnabled = false;
                    if (((MenuItem)mi).Header.ToString() == CommonUIStrings._New) {
                        ((MenuItem)mi).IsEnabled = true;
                    }
                }
            }
        }
        /// <summary>
        /// Gets or sets the total pages calculated.
        /// </summary>
        public int TotalPages
        {
            get
            {
                return _totalPages;
            }
            set
            {
                _totalPages = value;
                List<int> pages = new List<int>();
                for (int i = 1; i <= _totalPages; i++)
                {
                    pages.Add(i);
                }
                // The handler is detached while ItemsSource is replaced, so rebuilding the page
                // list does not raise PageChanged.
                this.cmbCurrentPage.SelectionChanged -= new SelectionChangedEventHandler(cmbCurrentPage_SelectionChanged);
                this.cmbCurrentPage.ItemsSource = pages;
                // Falls back to page 1 when the old selection is not in the new list, so the
                // CurrentPage cast has a value.
                if (this.cmbCurrentPage.SelectedValue == null)
                {
                    this.cmbCurrentPage.SelectedValue = 1;
                }
                // ChangePage raises nothing until this label has content, so no event fires before
                // the first page count is set.
                lblTotPages.Content = Convert.ToString(_totalPages, CultureInfo.InvariantCulture);
                this.cmbCurrentPage.SelectionChanged += new SelectionChangedEventHandler(cmbCurrentPage_SelectionChanged);

                // A subscription is added every time TotalPages is set.
                this._pageDataGrid.RecordsInViewChanged += new EventHandler<RecordsInViewChangedEventArgs>(_pageDataGrid_RecordsInViewChanged);
            }   
        }

        void _pageDataGrid_RecordsInViewChanged(object sender, RecordsInViewChangedEventArgs e)
        {
            EnableDisableButtons();
        }

        /// <summary>
        /// Gets or sets the current page in the grid.
        /// </summary>
        public int CurrentPage
        {
            get
            {
                // Needs a selected page; the unboxing cast does not allow a null selection.
                return (int)this.cmbCurrentPage.SelectedValue;
            }
            set
            {
                // Raises cmbCurrentPage_SelectionChanged unless a caller has detached the handler
                // or set PAGE_CHANGED.
                this.cmbCurrentPage.SelectedValue = value;
            }
        }

        /// <summary>
        /// Gets or sets the number of records per page,
        /// </summary>
        public int RecordsPerPage
        {
            get
            {
                // Falls back to 25 when nothing is selected, which keeps the page-count division
                // from using zero.
                return (int)(cmbRecordsPerPage.SelectedItem == null ? DEFAULT_RECORDS_PER_PAGE : cmbRecordsPerPage.SelectedItem);
            }
            set
            {
                cmbRecordsPerPage.SelectedValue = value; 
            }
        }

        /// <summary>
        /// Gets or sets the options to be displayed in the records per page.
        /// </summary>
        public List<int> RecordsPerPageOptions
        {
            get
            {
                return _recordsPerPageOptions;
            }
            set
            {
                _recordsPerPageOptions = value;
                cmbRecordsPerPage.ItemsSource = _recordsPerPageOptions;
                // Always selects the first option, which changes RecordsPerPage and so runs the
                // page-size handler.
                cmbRecordsPerPage.SelectedIndex = 0;                
            }
        }

        #endregion

        /// <summary>
        /// This method changes the current page properites and raises the PageChanged event.
        /// </summary>
        private void ChangePage()
        {
            // Needs both a subscriber and a page count label, so early setup raises nothing.
            if (this.PageChanged != null && lblTotPages.Content != null)
            {
                this.PageChanged(this, new PageChangedEventArgs { Page = this.CurrentPage, RecordsPerPage = this.RecordsPerPage });
                EnableDisableButtons();
            }
        }

        #region Event Handlers
        /// <summary>
        /// This event handler handles the selection change of the current page.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">Event arguments.</param>
        private void cmbCurrentPage_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // PAGE_CHANGED blocks this handler while the Next button sets CurrentPage itself, so
            // the event fires once, from gotoPage.
            if (PAGE_CHANGED == false)
            {
                ChangePage();
            }
        }
        /// <summary>
        /// This event handler navigates to the first page of grid records.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">Event arguments.</param>
        private void btnFirstPage_Click(object sender, RoutedEventArgs e)
        {
            gotoPage(1);
        }
        /// <summary>
        /// This event handler navigates to the previous page of grid records.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">Event arguments.</param>
        private void btnPreviousPage_Click(object sender, RoutedEventArgs e)
        {
            // Already on page 1, so nothing happens and no event is raised.
            if ((CurrentPage - 1) <= 0)
                return;

            gotoPage(CurrentPage - 1);
        }
        /// <summary>
        /// This event handler navigates to the next page of the grid records.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">Event arguments.</param>
        private void btnNextPage_Click(object sender, RoutedEventArgs e)
        {
            // Setting CurrentPage += 1 inside the argument changes the selection before gotoPage
            // runs. The flag stops that change from raising PageChanged a second time.
            PAGE_CHANGED = true;

            gotoPage(this.CurrentPage != this.TotalPages ? this.CurrentPage += 1 : this.TotalPages);
            PAGE_CHANGED = false;
        }
        /// <summary>
        /// This event handler navigates to the last page of the grid records.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">Event arguments.</param>
        private void btnLastPage_Click(object sender, RoutedEventArgs e)
        {
            this.gotoPage(this.TotalPages);
        }
        /// <summary>
        /// This event handler changes the number of records to show per page.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">Event arguments.</param>
        private void cmbRecordsPerPage_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Updates the pagination based on the new record per page value
            this.RecordCount = this.RecordCount;

            ChangePage();
        }
        /// <summary>
        /// Set the visibility of the page navigation control
        /// </summary>
        public Visibility PageNavigationVisibility
        { 
            set
            {
                // Remembers an explicit collapse, so EnableDisableButtons cannot make the bar
                // visible again.
                if (value == Visibility.Collapsed)
                {
                    _pageNavigationCollapsed = true;
                }
                else
                {
                    _pageNavigationCollapsed = false;
                }
                PageNavigation.Visibility = value;
            }
        }
        #endregion

        /// <summary>
        /// This method enables or disables buttons depending on the current page and total pages.
        /// </summary>
        private void EnableDisableButtons()
        {
            if (_pageNavigationCollapsed)
                return;

            // No records hides navigation and auto-fits the grid. Any record count shows it again.
            if (this.RecordCount == 0)
            {
                this.PageNavigation.Visibility = System.Windows.Visibility.Collapsed;
                if (_pageDataGrid != null)
                {
                    _pageDataGrid.AutoFit = true;
                }             
            }
            else
            {
                this.PageNavigation.Visibility = System.Windows.Visibility.Visible;
                if (_pageDataGrid != null)
                {
                    _pageDataGrid.AutoFit = false;
                }
                //Enable all buttons initially 
                this.btnFirstPage.IsEnabled = true;
                this.btnPreviousPage.IsEnabled = true;
                this.btnNextPage.IsEnabled = true;
                this.btnLastPage.IsEnabled = true;

                //If the page in the first page then disable first and previous buttons
                if (this.CurrentPage == 1)
                {
                    this.btnFirstPage.IsEnabled = false;
                    this.btnPreviousPage.IsEnabled = false;
                }
                //If the page in the last page then disable the next and last buttons.
                if (this.CurrentPage == this.TotalPages)
                {
                    this.btnLastPage.IsEnabled = false;
                    this.btnNextPage.IsEnabled = false;
                }
                //Disable all buttons if there is only 1 page.
                if (this.CurrentPage == 1 && this.CurrentPage == this.TotalPages)
                {
                    this.btnFirstPage.IsEnabled = false;
                    this.btnPreviousPage.IsEnabled = false;
                    this.btnLastPage.IsEnabled = false;
                    this.btnNextPage.IsEnabled = false;
                }
            }
            
        }
        /// <summary>
        /// This method navigate to the given page number of grid records.
        /// </summary>
        /// <param name="cPage">Page number that should be shown.</param>
        public void gotoPage(int cPage)
        {
            // The handler is detached so assigning the page does not raise the event; ChangePage
            // below raises it exactly once.
            cmbCurrentPage.SelectionChanged -= new SelectionChangedEventHandler(cmbCurrentPage_SelectionChanged);
            this.CurrentPage = cPage;
            cmbCurrentPage.SelectionChanged += new SelectionChangedEventHandler(cmbCurrentPage_SelectionChanged);
            ChangePage();
        }

        #region IDisposable Pattern

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Detaches handlers, releases the grid, and clears PageChanged subscribers, so a disposed
        /// control raises no further events.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
				if (cmbCurrentPage != null)
					cmbCurrentPage.SelectionChanged -= new SelectionChangedEventHandler(cmbCurrentPage_SelectionChanged);

                // Unsubscribing happens before the grid reference is cleared, because it needs the
                // grid.
                if (_pageDataGrid != null)
                {
                    _pageDataGrid.RecordsInViewChanged -= new EventHandler<RecordsInViewChangedEventArgs>(_pageDataGrid_RecordsInViewChanged);
                }
                if (_pageDataGrid != null)
                {
					_pageDataGrid.DataContext = null;
					_pageDataGrid.DataSource = null;
					_pageDataGrid.Dispose();
                    _pageDataGrid = null;
                }
                if (this._recordsPerPageOptions != null)
                {
                    this._recordsPerPageOptions = null;
                }
                if (this.PageChanged != null)
                {
                    this.PageChanged = null;
                }
            }
        }

        #endregion
    }
}
