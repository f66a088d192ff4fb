#region References
#endregion

#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

using Infragistics.Windows.DataPresenter.Events;
using Infragistics.Windows.DataPresenter;
using System.Diagnostics.CodeAnalysis;

#endregion

namespace MELRILIX.CommonUIFramework.Controls
{
    public partial class GALDALINCommonPaginationControl : System.Windows.Controls.UserControl, IDisposable
    {
        #region Members

        /// <summary>
        /// The default_ records_ per_ page
        /// </summary>
        private const int DEFAULT_RECORDS_PER_PAGE = 25;
        /// <summary>
        /// The _total pages
        /// </summary>
        private int _totalPages;
        /// <summary>
        /// The _total record count
        /// </summary>
        private long _totalRecordCount;

        /// <summary>
        /// The _records per page options
        /// </summary>
        private List<int> _recordsPerPageOptions = new List<int>();

        /// <summary>
        /// Is CheckBox Persistence Enabled Property
        /// </summary>
        public static readonly DependencyProperty IsCheckBoxPersistenceEnabledProperty = DependencyProperty.Register("IsCheckBoxPersistenceEnabled", typeof(bool), typeof(GALDALINCommonPaginationControl), new FrameworkPropertyMetadata(false, new PropertyChangedCallback(OnIsCheckBoxPersistenceEnabledPropertyChanged)));

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the page data grid.
        /// </summary>
        /// <value>
        /// The page data grid.
        /// </value>
        public GALDALINCommonGrid PageDataGrid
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
        /// Gets or sets the current page.
        /// </summary>
        /// <value>
        /// The current page.
        /// </value>
        public int CurrentPage
        {
            // Reading requires a selected page; unboxing a null SelectedValue throws.
            get { return (int)cmbCurrentPage.SelectedValue; }
            set
            {
                cmbCurrentPage.SelectedValue = value;

            }
        }


        /// <summary>
        /// Gets or sets the records per page options.
        /// </summary>
        /// <value>
        /// The records per page options.
        /// </value>
        public List<int> RecordsPerPageOptions
        {
            get
            {
                return _recordsPerPageOptions;
            }
            set
            {
                // Assigning a new list selects its first entry and so changes RecordsPerPage.
                // Every option must be positive, as Recompute divides by the selected one.
                _recordsPerPageOptions = value;
                cmbRecordsPerPage.ItemsSource = _recordsPerPageOptions;
                cmbRecordsPerPage.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Gets or sets the records per page.
        /// </summary>
        /// <value>
        /// The records per page.
        /// </value>
        public int RecordsPerPage
        {
            get
            {
                // With nothing selected the page size falls back to 25, so Recompute never divides
                // by a missing selection.
                if (cmbRecordsPerPage.SelectedItem != null)
                {
                    return Convert.ToInt32(cmbRecordsPerPage.SelectedItem);
                }
                else
                {
                    return DEFAULT_RECORDS_PER_PAGE;
                }
            }
            set
            {
                cmbRecordsPerPage.SelectedValue = value;
            }
        }

        /// <summary>
        /// Gets or sets the total pages.
        /// </summary>
        /// <value>
        /// The total pages.
        /// </value>
        public int TotalPages
        {
            get { return _totalPages; }
            private set { _totalPages = value; }
        }

        /// <summary>
        /// Gets or sets the total record count.
        /// </summary>
        /// <value>
        /// The total record count.
        /// </value>
        public long TotalRecordCount
        {
            get { return _totalRecordCount; }
            private set { _totalRecordCount = value; }
        }


        /// <summary>
        /// Gets or sets the page navigation visibility.
        /// </summary>
        /// <value>
        /// The page navigation visibility.
        /// </value>
        public Visibility PageNavigationVisibility
        {
            get { return this.PageNavigation.Visibility; }
            set { this.PageNavigation.Visibility = value; }
        }

        /// <summary>
        /// Gets the pagination parameter.
        /// </summary>
        /// <value>
        /// The pagination parameter.
        /// </value>
        public CommonGridPaginationParameter PaginationParameter
        {
            get
            {
                // PageIndex is 1-based, as CurrentPage starts at 1. Only the first field layout's
                // sort is sent, and it is null when the grid has no layouts.
                return new CommonGridPaginationParameter
                    {
                        PageIndex = this.CurrentPage,
                        PageSize = this.RecordsPerPage,
                        SortedFields = (this.PageDataGrid != null && this.PageDataGrid.FieldLayouts != null && this.PageDataGrid.FieldLayouts.Count > 0
                            && this.PageDataGrid.FieldLayouts[0].SortedFields != null) ? this.PageDataGrid.FieldLayouts[0].SortedFields : null
                    };
            }
        }

        /// <summary>
        /// Gets or sets the data strategy.
        /// </summary>
        /// <value>
        /// The data strategy.
        /// </value>
        public ICommonGridServiceStrategy<IEnumerable<ICommonGridDataItem>> ServiceStrategy
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is check box persistence enabled.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is check box persistence enabled; otherwise, <c>false</c>.
        /// </value>
        public bool IsCheckBoxPersistenceEnabled
        {
            get { return (bool)GetValue(IsCheckBoxPersistenceEnabledProperty); }
            set { SetValue(IsCheckBoxPersistenceEnabledProperty, value); }
        }

        /// <summary>
        /// Called when [is check box persistence enabled property changed].
        /// </summary>
        /// <param name="o">The o.</param>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void OnIsCheckBoxPersistenceEnabledPropertyChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            GALDALINCommonPaginationControl PaginationControl = o as GALDALINCommonPaginationControl;
            bool IsCheckBoxPersistenceEnabled = (bool)e.NewValue;
            if (PaginationControl != null)
            {
                // This callback runs only when the value actually changes, so setting true twice
                // cannot attach the handlers twice. PageDataGrid is dereferenced without a check
                // and must already exist.
                if (IsCheckBoxPersistenceEnabled)
                {
                    PaginationControl.RefreshDataInvoked += new RefreshDataInvokedHandler(PaginationControl.CurrentControl_RefreshDataInvoked);
                    PaginationControl.PageDataGrid.CheckStatusChanged += new GALDALINCommonGrid.CheckStatusChangedHandler(PaginationControl.PageDataGrid_CheckStatusChanged);
                }
                else
                {
                    // Removal with a new delegate instance works because delegates compare by
                    // target and method.
                    PaginationControl.RefreshDataInvoked -= new RefreshDataInvokedHandler(PaginationControl.CurrentControl_RefreshDataInvoked);
                    PaginationControl.PageDataGrid.CheckStatusChanged -= new GALDALINCommonGrid.CheckStatusChangedHandler(PaginationControl.PageDataGrid_CheckStatusChanged);
                }

                // Checked IDs are dropped on every toggle in either direction, so ticks from an
                // earlier enabled period never come back.
                PaginationControl.CheckedDataItemIDList.Clear();
                PaginationControl.RefreshData();
            }
        }
        #endregion
        #region member

        /// <summary>
        /// Stores the list of the checked data item IDs
        /// </summary>
        private List<Guid> CheckedDataItemIDList = new List<Guid>();
        #endregion


        #region Constructor

        public GALDALINCommonPaginationControl()
        {
            InitializeComponent();
            // The named grid only exists after InitializeComponent, so this check must follow it.
            if (PageDataGrid != null && PageDataGrid.IsCheckedField != null && PageDataGrid.IsCheckedField != null && PageDataGrid.IsCheckedField.HasSettings)
            {
                PageDataGrid.IsCheckedField.Settings.LabelPresenterStyle = null;
            }
            RecordsPerPageOptions = new List<int>() {15, 20, DEFAULT_RECORDS_PER_PAGE,30,40,50,60,80,100 };
            // Must follow the options assignment, which selects index 0 (15); this line moves the
            // selection to 25.
            RecordsPerPage = DEFAULT_RECORDS_PER_PAGE;
            CurrentPage = 1;
            // A zero total makes RefreshUI hide navigation and show the empty label until the
            // first RefreshData.
            TotalRecordCount = 0;
            RefreshUI();

        }

        #endregion

        #region Events
        [SuppressMessage("Microsoft.Design", "CA1009:DeclareEventHandlersCorrectly", Justification = "TODO: Review suppression.")]
        public delegate void RefreshDataInvokedHandler(object sender, DataRefreshedEventArgs e);
        [SuppressMessage("Microsoft.Design", "CA1009:DeclareEventHandlersCorrectly", Justification = "TODO: Review suppression.")]
        public event RefreshDataInvokedHandler RefreshDataInvoked;

        /// <summary>
        /// Called when [refresh data invoked].
        /// </summary>
        /// <param name="DataList">The data list.</param>
        private void OnRefreshDataInvoked(IEnumerable<ICommonGridDataItem> DataList)
        {
            if (RefreshDataInvoked != null)
            {
                RefreshDataInvoked(this, new DataRefreshedEventArgs(DataList));
            }
        }

        /// <summary>
        /// Currents the control_ refresh data invoked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="MELRILIX.CommonUIFramework.Controls.DataRefreshedEventArgs"/> instance containing the event data.</param>
        private void CurrentControl_RefreshDataInvoked(object sender, DataRefreshedEventArgs e)
        {
            // Only ticks items whose ID was recorded and never unticks any; a null or empty list
            // does nothing.
            if (e != null && e.DataList != null && e.DataList.Count() > 0)
            {
                foreach (ICommonGridDataItem DataItem in e.DataList)
                {
                    if (this.CheckedDataItemIDList.Contains(DataItem.ID))
                    {
                        DataItem.IsChecked.Value = true;
                    }
                }
            }
        }

        /// <summary>
        /// Handles the CheckStatusChanged event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PageDataGrid_CheckStatusChanged(object sender, CheckStatusChangedEventArgs e)
        {
            // A status that is neither true nor false leaves the list unchanged. The Contains
            // check keeps each ID at most once, so a single Remove clears it fully.
            if (e.CheckStatus == true)
            {
                if (!CheckedDataItemIDList.Contains(e.DataItem.ID))
                {
                    CheckedDataItemIDList.Add(e.DataItem.ID);
                }
            }
            else if (e.CheckStatus == false)
            {
                if (CheckedDataItemIDList.Contains(e.DataItem.ID))
                {
                    CheckedDataItemIDList.Remove(e.DataItem.ID);
                }
            }
        }

        /// <summary>
        /// Handles the Click event of the btnFirstPage control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void btnFirstPage_Click(object sender, RoutedEventArgs e)
        {
            GotoPage(1);
        }

        /// <summary>
        /// Handles the Click event of the btnPreviousPage control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void btnPreviousPage_Click(object sender, RoutedEventArgs e)
        {
            // Previous on page 1 does nothing instead of requesting page 0.
            if (CurrentPage - 1 <= 0)
            {
                return;
            }
            GotoPage(CurrentPage - 1);
        }

        /// <summary>
        /// Handles the Click event of the btnNextPage control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void btnNextPage_Click(object sender, RoutedEventArgs e)
        {
            // Next on the last page reloads that page rather than going past it.
            GotoPage(CurrentPage == TotalPages ? TotalPages : CurrentPage + 1);
        }

        /// <summary>
        /// Handles the Click event of the btnLastPage control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void btnLastPage_Click(object sender, RoutedEventArgs e)
        {
            GotoPage(TotalPages);
        }


        /// <summary>
        /// Handles the SelectionChanged event of the cmbRecordsPerPage control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Controls.SelectionChangedEventArgs"/> instance containing the event data.</param>
        private void cmbRecordsPerPage_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            RefreshData();
        }

        /// <summary>
        /// Handles the SelectionChanged event of the cmbCurrentPage control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Controls.SelectionChangedEventArgs"/> instance containing the event data.</param>
        private void cmbCurrentPage_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            RefreshData();
        }

        /// <summary>
        /// Handles the Sorted event of the PageDataGrid control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="Infragistics.Windows.DataPresenter.Events.SortedEventArgs"/> instance containing the event data.</param>
        private void PageDataGrid_Sorted(object sender, SortedEventArgs e)
        {
            RefreshData();
        }

        #endregion

        #region Methods
        /// <summary>
        /// Recomputes this instance.
        /// </summary>
        private void Recompute()
        {
            // Ceiling division: 101 records at 25 per page give 101 / 25 = 4 with remainder 1, so
            // 5 pages; 100 records give exactly 4; 0 records give 0 pages and an empty page list.
            // RecordsPerPage must be non-zero or the modulo throws, and Convert.ToInt32 throws
            // OverflowException if the page count exceeds the int range.
            this.TotalPages = Convert.ToInt32((TotalRecordCount % RecordsPerPage == 0)
                ? TotalRecordCount / RecordsPerPage : (TotalRecordCount / RecordsPerPage) + 1);
            // The handler is detached while ItemsSource and SelectedValue are replaced; otherwise
            // that selection change would call RefreshData, which calls Recompute again and
            // fetches data more than once.
            this.cmbCurrentPage.SelectionChanged -= new SelectionChangedEventHandler(cmbCurrentPage_SelectionChanged);
            var list = new List<int>();
            for (var i = 1; i <= this.TotalPages; i++)
            {
                list.Add(i);
            }
            this.cmbCurrentPage.ItemsSource = list;
            if (this.cmbCurrentPage.SelectedValue == null)
            {
                this.cmbCurrentPage.SelectedValue = 1;
            }
            this.lblTotPages.Content = this.TotalPages;
            this.cmbCurrentPage.SelectionChanged += new SelectionChangedEventHandler(cmbCurrentPage_SelectionChanged);
            this.RefreshUI();
        }

        /// <summary>
        /// 	Populate the data grid by calling the data strategy's getdata method
        /// 	and setting data grid's datasource to the output result.
        /// 	If the output result is null in case of get data request failed at the
        /// 	data strategy level, then the data grid will be cleared out.
        /// </summary>
        public void RefreshData()
        {
            // The first Recompute rebuilds the page list with the current page size and the
            // previous total, so a current page outside the new range falls back to 1 before
            // PaginationParameter reads it. The second Recompute runs after GetData has updated
            // the total and sizes the page list and buttons for the new result.
            Recompute();
            PageDataGrid.ClearValue(GALDALINCommonGrid.DataSourceProperty);
            // GetData writes the new total straight into _totalRecordCount through the out
            // argument, because a property cannot be passed by out, so the private
            // TotalRecordCount setter is bypassed. With no ServiceStrategy the grid gets null and
            // the total keeps its previous value.
            var Data = (ServiceStrategy != null) ? ServiceStrategy.GetData(this.PaginationParameter, out _totalRecordCount) : null;
            PageDataGrid.DataSource = Data;
            ClearSelectedItems(true);
            Recompute();
            // Raised only after the grid holds the new page, so the check persistence handler
            // re-ticks items that are actually shown.
            OnRefreshDataInvoked(Data);
        }

        /// <summary>
        /// Gotoes the page.
        /// </summary>
        /// <param name="pageNumber">The page number.</param>
        public void GotoPage(int pageNumber)
        {
            // Detached so that setting CurrentPage does not fire cmbCurrentPage_SelectionChanged;
            // the single RefreshData below then fetches the page once.
            cmbCurrentPage.SelectionChanged -= new SelectionChangedEventHandler(cmbCurrentPage_SelectionChanged);
            CurrentPage = pageNumber;
            cmbCurrentPage.SelectionChanged += new SelectionChangedEventHandler(cmbCurrentPage_SelectionChanged);
            RefreshData();
        }

        /// <summary>
        /// Clear all selected items in the grid and optionally auto select the first one.
        /// </summary>
        /// <param name="selectFirstItem">if set to <c>true</c> [select first item].</param>
        public void ClearSelectedItems(bool selectFirstItem)
        {
            if (PageDataGrid != null)
            {
                if ((PageDataGrid.SelectedItems.Records).Count > 0)
                {
                    PageDataGrid.SelectedItems.Records.Clear();
                }

                // The first record is made active whenever it is not already selected;
                // selectFirstItem only decides whether it also becomes selected. Selections are
                // cleared above, so at most the first record stays selected.
                if (PageDataGrid.Records != null && PageDataGrid.Records.Count > 0 && !PageDataGrid.Records[0].IsSelected)
                {
                    PageDataGrid.Records[0].IsSelected = selectFirstItem;
                    PageDataGrid.Records[0].IsActive = true;
                }
            }
        }

        /// <summary>
        /// Shows the no record found label.
        /// </summary>
        private void ShowNoRecordFoundLabel(bool visibility)
        {
            if (visibility)
            {
                PageDataGrid.AutoFit = true;
                // While the label shows, the grid row shrinks to 50 pixels and the label row sizes
                // to the label's fixed 1100 by 900 size.
                GridLayout.RowDefinitions[0].Height = new GridLength(50);
                GridLayout.RowDefinitions[1].Height = GridLength.Auto;
                NoRecordFoundLbl.Visibility = Visibility.Visible;
                NoRecordFoundLbl.Width = 1100;
                NoRecordFoundLbl.Height = 900;

                if (PageDataGrid.ScrollInfo != null)
                {
                    PageDataGrid.ScrollInfo.CanHorizontallyScroll = false;
                }
            }
            else
            {
                _pageDataGrid.AutoFit = false;
                // Restores the row sizes declared in the markup: the grid row takes all space and
                // the label row is 1 pixel.
                GridLayout.RowDefinitions[0].Height = new GridLength(1, GridUnitType.Star);
                GridLayout.RowDefinitions[1].Height = new GridLength(1);
                NoRecordFoundLbl.Visibility = Visibility.Collapsed;

                if (PageDataGrid.ScrollInfo != null)
                {
                    PageDataGrid.ScrollInfo.CanHorizontallyScroll = true;
                }
            }

        }

        /// <summary>
        /// Shows the no record found label.
        /// </summary>
        public void ShowNoRecordFoundLabel(bool visibility, string labelText)
        {
            // A null text is shown as an empty label.
            if (labelText == null)
            {
                labelText = string.Empty;
            }
            NoRecordFoundLbl.Content = labelText;
            this.ShowNoRecordFoundLabel(visibility);
        }


        /// <summary>
        /// Refreshes the UI.
        /// </summary>
        private void RefreshUI()
        {
            // A zero total hides navigation and shows the empty label; the buttons keep whatever
            // state they had.
            if (TotalRecordCount == 0)
            {
                PageNavigationVisibility = System.Windows.Visibility.Collapsed;
                if (PageDataGrid != null)
                {
                    PageDataGrid.AutoFit = true;
                }
                ShowNoRecordFoundLabel(true);
            }
            else
            {
                PageNavigationVisibility = System.Windows.Visibility.Visible;
                if (PageDataGrid != null)
                {
                    PageDataGrid.AutoFit = false;
                }
                ShowNoRecordFoundLabel(false); btnFirstPage.IsEnabled = true; btnPreviousPage.IsEnabled = true;
                btnNextPage.IsEnabled = true;
                btnLastPage.IsEnabled = true;
                // The buttons are first all enabled and then disabled by position: page 1 disables
                // first and previous, the last page disables next and last, and a single page
                // disables all four.
                if (CurrentPage == 1)
                {
                    btnFirstPage.IsEnabled = false; btnPreviousPage.IsEnabled = false;
                }
                if (CurrentPage == TotalPages)
                {
                    btnLastPage.IsEnabled = false;
                    btnNextPage.IsEnabled = false;
                }
                if (CurrentPage == 1 && CurrentPage == TotalPages)
                {
                    btnFirstPage.IsEnabled = false; btnPreviousPage.IsEnabled = false;
                    btnLastPage.IsEnabled = false;
                    btnNextPage.IsEnabled = false;
                }
            }
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Perform tasks defined by the Dispose method and clean up resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Perform tasks defined by the Dispose method and clean up resources.
        /// </summary>
        /// <param name="disposing">
        /// <c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Remove all static objects from resources and command bindings
                // to save memory.
                if (this.Resources != null)
                    this.Resources.Clear();
                if (this.CommandBindings != null)
                    this.CommandBindings.Clear();

                // Clear all bindings.
                BindingOperations.ClearAllBindings(this);
                // Unregister from events.
                if (RefreshDataInvoked != null)
                {
                    RefreshDataInvoked -= new RefreshDataInvokedHandler(CurrentControl_RefreshDataInvoked);
                    RefreshDataInvoked = null;
                }

                #region RecordsPerPage Options
                // After disposal RecordsPerPageOptions returns null.
                if (_recordsPerPageOptions != null)
                {
                    _recordsPerPageOptions.Clear();
                    _recordsPerPageOptions = null;
                }
                #endregion

                #region cmbRecordsPerPage
                if (cmbRecordsPerPage != null)
                {
                    cmbRecordsPerPage.SelectionChanged -= new SelectionChangedEventHandler(cmbRecordsPerPage_SelectionChanged);
                    cmbRecordsPerPage.DataContext = null;
                    cmbRecordsPerPage.ItemsSource = null;
                }
                #endregion

                #region _cmbCurrentPage
                if (cmbCurrentPage != null)
                {
                    cmbCurrentPage.SelectionChanged -= new SelectionChangedEventHandler(cmbCurrentPage_SelectionChanged);
                    cmbCurrentPage.DataContext = null;
                    cmbCurrentPage.ItemsSource = null;
                }
                #endregion

                #region btnFirstPage
                if (btnFirstPage != null)
                {
                    btnFirstPage.Click -= new RoutedEventHandler(btnFirstPage_Click);
                }
                #endregion
                #region BtnLastPage
                if (btnLastPage != null)
                {
                    btnLastPage.Click -= new RoutedEventHandler(btnLastPage_Click);
                }
                #endregion
                #region btnNextPage
                if (btnNextPage != null)
                {
                    btnNextPage.Click -= new RoutedEventHandler(btnNextPage_Click);
                }
                #endregion
                #region btnPreviousPage
                if (btnPreviousPage != null)
                {
                    btnPreviousPage.Click -= new RoutedEventHandler(btnPreviousPage_Click);
                }
                #endregion

                #region _pageDataGrid
                // After disposal PageDataGrid returns null, so RefreshData and the check
                // persistence callback must not run on a disposed control.
                if (_pageDataGrid != null)
                {
                    _pageDataGrid.CheckStatusChanged -= new GALDALINCommonGrid.CheckStatusChangedHandler(PageDataGrid_CheckStatusChanged);
                    _pageDataGrid.Sorted -= new EventHandler<SortedEventArgs>(PageDataGrid_Sorted);
                    _pageDataGrid.DataContext = null;
                    _pageDataGrid.DataSource = null;
                    _pageDataGrid.Dispose();
                    _pageDataGrid = null;
                }
                #endregion
            }
        }

        #endregion


    }
}
