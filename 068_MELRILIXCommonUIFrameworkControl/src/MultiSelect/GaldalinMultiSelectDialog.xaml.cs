using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.ComponentModel;
using MELRILIX.CommonUIFramework.Controls.PaginationControl;
using Melrilix.CommonUIFramework.Controls.Interface;
using Melrilix.Galdalin.ResourceLibrary;
using MELRILIX.CommonUIFramework.Controls;

namespace MELRILIX.CommonUIFramework.Controls.MultiSelect
{
    /// <summary>
    /// This class displays the dialog box when "Add More" button is clicked.
    /// This is a reusable component for multiselect across all the products write using CMFFramework dll.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable", Justification = "TODO: Review suppression.")]
    public partial class GaldalinMultiSelectDialog : Window, IGaldalinMultiSelectDialog
    {
        #region Private Members

        private GaldalinPaginationControl pageControl;
        private GALDALINDataGrid _pageGrid;
        private ListSortDirection _sortDirection;                //Stores the current sort order
        private bool _isRequestFromSort;                        //Flag is used for preventing inconsistant behavior between PageIndex and RecrodPerPage
        private GridDataParameter _gridDataParameter;           //To store gridDataParameter for search data grid
        private CheckBox lblChbxInclude;                        //For storing reference of check box object written through Xaml

        private ISearchCriteriaView leftContainerView;          //Stores the reference for passing left side search criteria 
        private GaldalinPaginationMultiSelectModel _objPaginationMultiSelectModel;

        //To know why we have closed the dialog like Export, Add, Replace.
        public ResultType eResultType;
        private bool isPaginationControlHidden;
        private string helpContextID;
        private bool isHelpIconHidden;
        private bool isAddButtonHidden;
        private bool isAddButtonEnabled;
        private bool isReplaceButtonHidden;

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets DefaultPageSize
        /// </summary>
        public int DefaultPageSize
        {
            get
            {
                if (this != null)
                    return pageControl.RecordsPerPage;
                else return 20;
            }
            set { pageControl.RecordsPerPage = value; }
        }

        /// <summary>
        /// Gets or sets LeftContainerView
        /// </summary>
        public ISearchCriteriaView LeftContainerView
        {
            get { return leftContainerView; }
            set
            {
                leftContainerView = value;
                scrlLeftContainer.Content = value;
            }
        }

        /// <summary>
        /// Gets or sets PageGrid
        /// </summary>
        public GALDALINDataGrid PageGrid
        {
            get { return _pageGrid; }
            set { _pageGrid = value; }
        }

        /// <summary>
        /// Gets of sets DataGridFieldLayoutCollection
        /// </summary>
        public Infragistics.Windows.DataPresenter.FieldLayoutCollection DataGridFieldLayoutCollection
        {
            get { return PageGrid.FieldLayouts; }
        }

        /// <summary>
        /// Property to set myGridData parameter for search data grid
        /// </summary>
        public GridDataParameter GridDataParameter    //MyGridData Parameter for search data grid
        {
            get { return _gridDataParameter; }
            set { _gridDataParameter = value; }
        }

        /// <summary>
        /// Gets of sets ObjPaginationMultiSelectModel
        /// </summary>
        public GaldalinPaginationMultiSelectModel objPaginationMultiSelectModel
        {
            get { return _objPaginationMultiSelectModel; }
            // Requires a non-null model. The grid binds to the model's full item list, and the
            // record count becomes that list's count rather than the view's total.
            set
            {
                _objPaginationMultiSelectModel = value;
                PageGrid.DataSource = _objPaginationMultiSelectModel.ListAllDataItems;
                pageControl.RecordCount = _objPaginationMultiSelectModel.ListAllDataItems.Count;
            }
        }

        /// <summary>
        /// Gets or sets SelectedEntities
        /// </summary>
        public List<GaldalinPaginationForMultiSelectSource> SelectedEntities
        {
            get
            {
                // Null until a model exists and again after Clear All, so callers get null rather
                // than an empty list.
                if (_objPaginationMultiSelectModel != null)
                    return _objPaginationMultiSelectModel.ListIncludedDataItems;
                else return null;
            }
        }

        /// <summary>
        /// Gets or sets DataGridSource
        /// </summary>
        public List<GaldalinPaginationForMultiSelectSource> DataGridSource
        {
            // Requires the model to exist already. Unlike the model setter, the record count comes
            // from the view's total, so it can exceed the items bound, e.g. 20 items bound with a
            // total of 95.
            set
            {
                //assigned rebind the data in gridData from temp list (all records list)
                _objPaginationMultiSelectModel.ListAllDataItems = value;
                PageGrid.DataSource = _objPaginationMultiSelectModel.ListAllDataItems;
                pageControl.RecordCount = leftContainerView.TotalRecordCount;
            }
        }

        /// <summary>
        /// Gets or set IsPaginationControlHidden 
        /// </summary>
        public bool IsPaginationControlHidden
        {
            get
            {
                return isPaginationControlHidden;
            }
            set
            {
                if (value)
                {
                    pageControl.Visibility = Visibility.Collapsed;
                }
                else
                {
                    pageControl.Visibility = Visibility.Visible;
                }
                this.isPaginationControlHidden = value;
            }
        }

        /// <summary>
        /// Gets or sets LeftPaneHorizontalScrollBarWidth
        /// </summary>
        public double LeftPaneHorizontalScrollBarWidth
        {
            get
            {
                return this.scrlLeftContainer.Width;
            }
            set
            {
                this.scrlLeftContainer.Width = value;
            }
        }

        /// <summary>
        /// Gets or sets LeftPanelLabel
        /// </summary>
        public string LeftPanelLabel
        {
            get
            {
                return this.lblQuickSearchCriteria.Content.ToString();
            }
            set
            {
                this.lblQuickSearchCriteria.Content = value;
            }
        }

        /// <summary>
        /// Gets or sets RightPanelLabel
        /// </summary>
        public string RightPanelLabel
        {
            get
            {
                return this.lblCriteriaResult.Content.ToString();
            }
            set
            {
                this.lblCriteriaResult.Content = value;
            }
        }

        /// <summary>
        /// Gets or sets TitleBarText
        /// </summary>
        public string TitleBarText
        {
            get
            {
                return this.Title;
            }
            set
            {
                this.Title = value;
            }
        }

        /// <summary>
        /// Gets or sets MainInstructionText
        /// </summary>
        public string MainInstructionText
        {
            get
            {
                return this.txtMainInstruction.Text;
            }
            set
            {
                // An empty or null text zeroes the height so the line takes no room in the header.
                if (string.IsNullOrEmpty(value))
                {
                    this.txtMainInstruction.Height = 0;
                }
                this.txtMainInstruction.Text = value;
            }
        }


        /// <summary>
        /// Gets or sets SecondaryInstructionText
        /// </summary>
        public string SecondaryInstructionText
        {
            get
            {
                return this.txtSecondaryInstruction.Text;
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    this.txtSecondaryInstruction.Height = 0;
                }
                this.txtSecondaryInstruction.Text = value;
            }
        }

        /// <summary>
        /// Gets or sets InlineSecondaryInstructionText
        /// </summary>
        public List<Inline> InlineSecondaryInstructionText
        {
            set
            {
                // A null list only zeroes the height and leaves the current text alone.
                if (value == null)
                {
                    this.txtSecondaryInstruction.Height = 0;
                }
                else
                {
                    // Setting Text replaces the block's inlines, so the given inlines replace
                    // earlier content rather than follow it.
                    this.txtSecondaryInstruction.Text = String.Empty;
                    foreach (Inline inl in value)
                    {
                        this.txtSecondaryInstruction.Inlines.Add(inl);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets HelpContextID
        /// </summary>
        public string HelpContextID
        {
            get
            {
                return this.helpContextID;
            }
            set
            {
                this.helpContextID = value;
            }
        }

        /// <summary>
        /// Gets or sets IsHelpIconHidden
        /// </summary>
        public bool IsHelpIconHidden
        {
            get
            {
                return isHelpIconHidden;
            }
            set
            {
                if (value)
                {
                    this.imgHelpIcon.Visibility = Visibility.Collapsed;
                }
                else
                {
                    this.imgHelpIcon.Visibility = Visibility.Visible;
                }
                this.isHelpIconHidden = value;
            }
        }

        /// <summary>
        /// Gets or sets IsAddButtonHidden
        /// </summary>
        public bool IsAddButtonHidden
        {
            get
            {
                return isAddButtonHidden;
            }
            set
            {
                if (value)
                {
                    this.btnAddResults.Visibility = Visibility.Hidden;
                    this.btnAddResults.Width = 0.0;
                }
                else
                {
                    this.btnAddResults.Visibility = Visibility.Visible;
                }
                this.isAddButtonHidden = value;
            }
        }

        /// <summary>
        /// Gets or sets IsAddButtonEnabled
        /// </summary>
        public bool IsAddButtonEnabled
        {
            get
            {
                return isAddButtonEnabled;
            }
            set
            {
                if (value)
                {
                    this.btnAddResults.IsEnabled = true;
                }
                else
                {
                    this.btnAddResults.IsEnabled = false;
                }
                this.isAddButtonEnabled = value;
            }
        }

        /// <summary>
        /// Gets or sets IsReplaceButtonHidden
        /// </summary>
        public bool IsReplaceButtonHidden
        {
            get
            {
                return isReplaceButtonHidden;
            }
            set
            {
                if (value)
                {
                    this.btnReplaceAll.Visibility = Visibility.Hidden;
                    this.btnReplaceAll.Width = 0.0;
                }
                else
                {
                    this.btnReplaceAll.Visibility = Visibility.Visible;
                }
                this.isReplaceButtonHidden = value;
            }
        }

        /// <summary>
        /// Gets or sets AddButtonContent
        /// </summary>
        public string AddButtonContent
        {
            get
            {
                return this.btnAddResults.Content.ToString();
            }
            set
            {
                this.btnAddResults.Content = value;
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="view"></param>
        public GaldalinMultiSelectDialog(ISearchCriteriaView view)
        {
            // Must run first: the LeftContainerView setter writes to scrlLeftContainer, and
            // AddFieldLayout looks up the Include styles in the window resources.
            InitializeComponent();

            //Initialise the PaginationControl and add column to grid
            LeftContainerView = view;
            pageControl = new GaldalinPaginationControl();
            pageControl.Name = "PageControl";
            pageControl.Width = Double.NaN;
            pageControl.Height = Double.NaN;
            pageControl.Margin = new Thickness(0, 0, 0, 0);
            grdPageGrid.Children.Add(pageControl);
            // PageGrid is the grid owned by the pagination control, so every grid setting below
            // applies to that grid. This must follow creating pageControl.
            PageGrid = pageControl.PageDataGrid;
            PageGrid.GroupByArea.Visibility = Visibility.Hidden;     //column sorting should not be done 
            PageGrid.FieldSettings.AllowEdit = false;   // Set By Default all the fields are not editable.
            PageGrid.Sorted += new EventHandler<Infragistics.Windows.DataPresenter.Events.SortedEventArgs>(OnPageGridSorted);
            pageControl.PageChanged += new EventHandler<PageChangedEventArgs>(OnPageControlPageChanged);
            PageGrid.Loaded += new RoutedEventHandler(OnPageGridLoaded);
            // With auto-generation off, only the Include column and the view's Fields appear.
            // AddFieldLayout reads LeftContainerView, so the view must be assigned before it.
            PageGrid.FieldLayoutSettings.AutoGenerateFields = false;
            AddFieldLayout();

            //Attach events
            //---------------------------------------------------------
            btnRun.Click += new RoutedEventHandler(OnGoClick);
            btnAddResults.Click += new RoutedEventHandler(OnAddResultsClick);
            btnReplaceAll.Click += new RoutedEventHandler(OnReplaceAllClick);
            btnCancel.Click += new RoutedEventHandler(OnCancelClick);
            btnClearAll.Click += new RoutedEventHandler(OnClearAllClick);
            this.KeyDown += new KeyEventHandler(GaldalinMultiSelectDialog_KeyDown);

            //Populated pagination control with empty data source in the begining to avoid dislocated ui at first time dialog load.
            List<GaldalinPaginationForMultiSelectSource> blankpaginationobject = new List<GaldalinPaginationForMultiSelectSource>();
            // Nothing has assigned the model yet, so this creates one. Its setter binds the grid
            // to the empty list and sets the record count to 0.
            if (objPaginationMultiSelectModel == null)
                objPaginationMultiSelectModel = new GaldalinPaginationMultiSelectModel(blankpaginationobject);
            objPaginationMultiSelectModel.ListAllDataItems = blankpaginationobject;
            pageControl.RecordCount = 0;
            // The view's placeholder replaces the empty list as the grid source, while the model
            // keeps the empty list.
            PageGrid.DataSource = view.EmptyRecord;

            //Multiselect dialog title-bar icon
            Icon = Utility.GetIcon("pack://application:,,," + BrandingMessages.AlphaSmartClientImagePath);
        }

        private void GaldalinMultiSelectDialog_KeyDown(object sender, KeyEventArgs e)
        {
            // F1 anywhere in the dialog goes to the view's help.
            if (e.Key == Key.F1)
                leftContainerView.InvokeHelp();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Adds Include field layout to the page grid
        /// </summary>
        private void AddFieldLayout()
        {
            // Builds the single layout: the Include column first, then the view's fields in their
            // order. Both styles must exist in the window resources, or FindResource throws.
            Infragistics.Windows.DataPresenter.FieldLayout fLayout = new Infragistics.Windows.DataPresenter.FieldLayout();
            Infragistics.Windows.DataPresenter.Field field = new Infragistics.Windows.DataPresenter.Field();
            field.Name = "IsIncluded";
            field.Label = CommonUIStrings.Include;
            Infragistics.Windows.DataPresenter.FieldSettings settings = new Infragistics.Windows.DataPresenter.FieldSettings();
            settings.CellValuePresenterStyle = (Style)this.FindResource("IncludeFieldCell");
            settings.LabelPresenterStyle = (Style)this.FindResource("IncludeFieldLabelCell");
            field.Settings = settings;
            fLayout.Fields.Add(field);
            // The view's Field objects are added as they are, so their settings carry over to this
            // grid.
            foreach (Infragistics.Windows.DataPresenter.Field item in LeftContainerView.Fields)
            {
                fLayout.Fields.Add(item);
            }
            PageGrid.FieldLayouts.Add(fLayout);
        }

        /// <summary>
        /// Event handler for Clear All button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnClearAllClick(object sender, RoutedEventArgs e)
        {
            if (leftContainerView != null)
                leftContainerView.ClearAll();

            // Dropping the model makes SelectedEntities return null, and the next Go creates a
            // fresh model.
            _objPaginationMultiSelectModel = null;

            //Clear all available records
            PageGrid.ClearValue(Infragistics.Windows.DataPresenter.DataPresenterBase.DataSourceProperty);
            pageControl.RecordCount = 0;
            //Display empty record and hide no records found label message
            PageGrid.DataSource = LeftContainerView.EmptyRecord;
            NoRecordFoundLbl.Visibility = Visibility.Collapsed;

            // In export mode nothing is included after clearing, so the button that exports is
            // disabled.
            if (eResultType == ResultType.Export)
            {
                IsAddButtonEnabled = false; 
            }
        }

        /// <summary>
        /// Event handler for Pagination control page change event
        /// Handles events fired due to change in Record per page
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnPageControlPageChanged(object sender, PageChangedEventArgs e)
        {
            // Reloads unless the page size is unchanged and either the page index matches the
            // stored one or the event follows a sort. Example: with stored page 3 of size 20, an
            // event for page 1, size 20 reloads page 1 unless the sort flag is set. Any size
            // change always reloads. Requires GridDataParameter, which OnPageGridLoaded creates if
            // the caller has not.
            if (!(((e.Page == GridDataParameter.PageIndex) || _isRequestFromSort)
                && (e.RecordsPerPage == GridDataParameter.PageSize)))
            {
                // The parameter is updated before RefreshData because the reload reads it.
                GridDataParameter.PageIndex = e.Page;
                GridDataParameter.PageSize = e.RecordsPerPage;
                RefreshData();
            }
            // Cleared on every page event, so a sort suppresses at most one.
            _isRequestFromSort = false;
        }

        /// <summary>
        /// Event handler for Page grid load event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnPageGridLoaded(object sender, RoutedEventArgs e)
        {
            // Seeds the parameter from the pager so the first page event compares against the
            // pager's own page and size.
            if (GridDataParameter == null)
                GridDataParameter = new GridDataParameter();
            GridDataParameter.PageIndex = pageControl.CurrentPage;
            GridDataParameter.PageSize = pageControl.RecordsPerPage;
        }

        /// <summary>
        /// Event handler for page grid sorting
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnPageGridSorted(object sender, Infragistics.Windows.DataPresenter.Events.SortedEventArgs e)
        {
            // With no records the sort is neither applied nor reloaded, but the event is still
            // handled. The sort flag covers only the page reset the sort itself raises.
            _isRequestFromSort = true;
            if (PageGrid.Records.Count > 0)
            {
                // The direction toggles from the stored one, not from the sort the grid reports.
                // The stored value starts as Ascending, the enum default, so the first sort goes
                // Descending. One toggle is shared by all columns.
                if (_sortDirection == ListSortDirection.Ascending)
                    SortOnColumn(e.SortDescription.Field.Label.ToString(), e.SortDescription.Field.Name,
                        ListSortDirection.Descending);
                else
                    SortOnColumn(e.SortDescription.Field.Label.ToString(), e.SortDescription.Field.Name,
                        ListSortDirection.Ascending);
            }
            _isRequestFromSort = false;
            e.Handled = true;
        }

        /// <summary>
        /// Select or Deselect all records in the data grid
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="r"></param>
        [SuppressMessage("Microsoft.Usage", "CA2200:RethrowToPreserveStackDetails", Justification = "TODO: Review suppression.")]
        private void SelectAll(object sender, EventArgs r)
        {
            try
            {
                CheckBox chbx = sender as CheckBox;
                // Covers only the records the grid currently holds. The change notification is
                // raised for every record, changed or not.
                foreach (var item in PageGrid.Records)
                {
                    var args = (GaldalinPaginationForMultiSelectSource)(item as Infragistics.Windows.DataPresenter.DataRecord).DataItem;
                    if (chbx.IsChecked.Value)
                    {
                        args.IsIncluded = true;
                        args.OnIsIncludedChanged(new GaldalinPaginationMultiSelectEventArgs(args));
                    }
                    else
                    {
                        args.IsIncluded = false;
                        args.OnIsIncludedChanged(new GaldalinPaginationMultiSelectEventArgs(args));
                    }
                }
                //Handling Export for validation no data to export.
                if (eResultType == ResultType.Export)
                {
                    if (SelectedEntities != null && SelectedEntities.Count > 0)
                    {
                        IsAddButtonEnabled = true;
                    }
                    else
                    {
                        IsAddButtonEnabled = false;
                    }
                }

            }
            catch (Exception error)
            {
                throw error;
            }
        }

        /// <summary>
        /// Event handler for checkboxes in each of the rows for data grid
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="r"></param>
        private void selectionChange(object sender, EventArgs r)
        {
            //Find out the data item from sender and invoke OnIsIncludedChanged
            CheckBox chboxAll = sender as CheckBox;
            // By the time Click fires, the TwoWay binding has already written IsIncluded, so only
            // the change notification is raised here. Rows without a DataRecord context are
            // skipped.
            if (chboxAll.DataContext != null && chboxAll.DataContext is Infragistics.Windows.DataPresenter.DataRecord)
            {
                GaldalinPaginationForMultiSelectSource item = (GaldalinPaginationForMultiSelectSource)(chboxAll.DataContext as Infragistics.Windows.DataPresenter.DataRecord).DataItem;
                item.OnIsIncludedChanged(new GaldalinPaginationMultiSelectEventArgs(item));
            }

            // Requires the header check box to have loaded, since lblChbxInclude is set only by
            // its Loaded handler.
            lblChbxInclude.IsChecked = CheckUnCheckInclude();
            //Handling Export for validation no data to export.
            if (eResultType == ResultType.Export)
            {
                if (SelectedEntities != null && SelectedEntities.Count > 0)
                {
                    IsAddButtonEnabled = true;
                }
                else
                {
                    IsAddButtonEnabled = false;
                }
            }
        }

        /// <summary>
        /// To keep the referance of the "Include" check box into lblChbxInclude variable
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnlblChbxIncludeLoaded(Object sender, RoutedEventArgs e)
        {
            // The header check box comes from a template, so it is caught when it loads. The last
            // one loaded is the one kept.
            lblChbxInclude = sender as CheckBox;
        }


        /// <summary>
        /// Event handler for cancel button - "Cancel"
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnCancelClick(object sender, RoutedEventArgs e)
        {
            // Callers read eResultType after close; None marks a cancel.
            eResultType = ResultType.None;
            Close();
        }

        /// <summary>
        /// Event handler for Replace all button - "Replace All"
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnReplaceAllClick(object sender, RoutedEventArgs e)
        {
            eResultType = ResultType.Replace;
            Close();
        }

        /// <summary>
        /// Event handler for Add button - "Add"
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnAddResultsClick(object sender, RoutedEventArgs e)
        {
            // In export mode the Add button exports the included entities and leaves the dialog
            // open with eResultType still Export. Otherwise it records Add and closes.
            if (eResultType == ResultType.Export)
            {
                this.leftContainerView.ExportData(SelectedEntities);
            }
            else
            {
                eResultType = ResultType.Add;
                // Close the form
                Close();
            }
        }

        /// <summary>
        /// Event hanlder for the "Go" button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnGoClick(object sender, RoutedEventArgs e)
        {
            // The list from Run may not hold more items than the view's total. If it does, an
            // exception is thrown before anything is bound.
            List<GaldalinPaginationForMultiSelectSource> objlist = leftContainerView.Run();
            if (objlist != null)
                if (objlist.Count > leftContainerView.TotalRecordCount)
                {
                    string exceptionmessage  = CommonMessages.GaldalinCustom271;
                    string message = CommonMessages.GaldalinCustom272;
                    throw new ArgumentOutOfRangeException(exceptionmessage, message);
                }
            //Bind when run is clicked
            if (objPaginationMultiSelectModel == null)
            {
                // After Clear All the model is null, so Go builds a new one. An existing model is
                // rebound through DataGridSource instead.
                objPaginationMultiSelectModel = new GaldalinPaginationMultiSelectModel(objlist);
            }
            else
            {
                DataGridSource = objlist;
            }
            // Both branches leave the model holding this list.
            objPaginationMultiSelectModel.ListAllDataItems = objlist;

            // An empty result binds the view's placeholder row and shows the no-records label.
            if (objlist.Count == 0)
            {
                PageGrid.DataSource = LeftContainerView.EmptyRecord;
                ShowOrHideMessageLabel(true);
            }
            else { ShowOrHideMessageLabel(false); }
            // The pager count is the view's total, which overrides the list count set by the model
            // setter. Paging then restarts at page 1.
            pageControl.RecordCount = leftContainerView.TotalRecordCount;
            pageControl.CurrentPage = 1;
        }

        /// <summary>
        /// Shows or hides the no records found label
        /// </summary>
        /// <param name="isVisible"></param>
        public void ShowOrHideMessageLabel(bool isVisible)
        {
            if (isVisible)
                NoRecordFoundLbl.Visibility = Visibility.Visible;
            else NoRecordFoundLbl.Visibility = Visibility.Collapsed;
        }
        
        /// <summary>
        /// Event handler for Help icon button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnHelpIconClick(object sender, RoutedEventArgs e)
        {
            this.leftContainerView.InvokeHelp();
        }

        /// <summary>
        /// Sorts the grid on the given column and reloads the data
        /// </summary>
        /// <param name="strColumnHeader"></param>
        /// <param name="strColumnLabel"></param>
        /// <param name="_sortOrder"></param>
        private void SortOnColumn(string strColumnHeader, string strColumnLabel, ListSortDirection _sortOrder)
        {
            if (PageGrid.FieldLayouts.Count > 0)
            {
                // Only the first layout is sorted, and clearing it first keeps a single sort
                // column.
                PageGrid.FieldLayouts[0].SortedFields.Clear();
                Infragistics.Windows.DataPresenter.FieldSortDescription sortingDescription = new Infragistics.Windows.DataPresenter.FieldSortDescription();
                sortingDescription.FieldName = strColumnLabel;  //Sort by this field Name
                sortingDescription.Direction = _sortOrder;
                sortingDescription.IsGroupBy = false;   //Disable column grouping
                PageGrid.FieldLayouts[0].SortedFields.Add(sortingDescription);
            }
            // A new sort always starts again at page 1.
            pageControl.CurrentPage = 1;
            GridDataParameter.PageIndex = pageControl.CurrentPage;
            // Stored so the next sort event can toggle from it.
            _sortDirection = _sortOrder;
            RefreshData();
        }

        /// <summary>
        /// Refreshes data grid data
        /// </summary>
        protected virtual void RefreshData()
        {
            // The old source is cleared before the view loads, so the grid is empty while it
            // loads.
            PageGrid.ClearValue(Infragistics.Windows.DataPresenter.DataPresenterBase.DataSourceProperty);
            List<GaldalinPaginationForMultiSelectSource> objlist = null;

            // Call search function, pass parameter GridDataParameter
            objlist = leftContainerView.LoadSortOrPagingData(GridDataParameter);

            // A page longer than the view's total is rejected before anything is bound.
            if (objlist != null)
                if (objlist.Count > leftContainerView.TotalRecordCount)
                {
                    String exceptionmessage = CommonMessages.GaldalinCustom271;
                    String message = CommonMessages.GaldalinCustom273;
                    throw new ArgumentOutOfRangeException(exceptionmessage, message);
                }
            //Show empty collection on Sort or Paging
            DataGridSource = objlist;

            if (PageGrid != null && PageGrid.SelectedItems.Records.Count > 0)
            {
                // The selection is cleared first so that afterwards only the first record is
                // selected.
                PageGrid.SelectedItems.Records.Clear();
            }

            // To ensure that atleast one record is selecetd.
            // if record count is greater than 0 then first record must be selcted.
            if (PageGrid.Records != null && PageGrid.Records.Count > 0 && !PageGrid.Records[0].IsSelected)
            {
                PageGrid.Records[0].IsActive = true;//Pins or makes the active record
                PageGrid.Records[0].IsSelected = true;
            }

            // Requires the header check box to have loaded.
            lblChbxInclude.IsChecked = CheckUnCheckInclude();
        }

        /// <summary>
        ///  This method is used to set header Include/Exclude check box.
        /// </summary>
        /// <returns></returns>
        private bool CheckUnCheckInclude()
        {
            // True when no item in the full list is unticked, so an empty list gives true. Two
            // ticked items and one unticked item give false. Requires the model and its list to be
            // set.
            bool chkAll = !objPaginationMultiSelectModel.ListAllDataItems.Exists(
                delegate(GaldalinPaginationForMultiSelectSource d)
                {
                    return d.IsIncluded == false;
                });

            return chkAll;
        }

        #endregion
    }
}
