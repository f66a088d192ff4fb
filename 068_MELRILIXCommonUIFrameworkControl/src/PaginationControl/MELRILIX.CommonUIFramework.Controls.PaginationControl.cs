/*
 * Wraps a paging component whose data grid shows one page of items, each with an IsIncluded flag,
 * and turns clicks, Shift+arrow keys, Space and grid selection changes into changes of that flag.
 * After each change it raises its own events carrying the model's list of included items. Sort and
 * page changes are copied into one shared GridDataParameter, which is handed to column-sorted
 * listeners so they can fetch the matching page. In the assigned mode set up by AddAssignedField,
 * a checkbox column moves clicked rows between AssignedData and UnAssignedData. The flags
 * isKeySelected and highlightOnly let the selection handler tell grid-driven selection apart from
 * user selection. The constructor wires every handler, LoadData fills the grid, and Dispose
 * detaches handlers before releasing the grid, paging component and model.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Infragistics.Windows;
using Infragistics.Windows.Controls;
using Infragistics.Windows.DataPresenter;
using Infragistics.Windows.Editors;
using Infragistics.Windows.DataPresenter.Events;
using System.Configuration;

using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Melrilix.CommonUIFramework.Controls.Interface;
using Melrilix.Galdalin.ResourceLibrary;

namespace MELRILIX.CommonUIFramework.Controls.PaginationControl
{
    public partial class SelectAcrossPagesControl : UserControl, IDisposable
    {

        #region Member Variables

        //Grid
        GALDALINDataGrid _pageGrid;
        //Sort direction
        private System.ComponentModel.ListSortDirection _sortDirection;
        //If true , request for grid sorting
        private Boolean _isRequestFromSort = false;

        //GridDataParameter
        GridDataParameter _gridDataParameter;
        //GaldalinPaginationModel
        GaldalinPaginationMultiSelectModel _paginationMultiSelectModel;

        /// <summary>
        /// Created when the field is initialised and placed into PaginationGridContainer by
        /// InitializePageControl, which also takes its PageDataGrid as _pageGrid. CheckBoxClicked
        /// and CheckUncheckRecord reach that same grid again through
        /// PaginationControl.PageDataGrid.
        /// </summary>
        private GaldalinPaginationControl _pageControl = new GaldalinPaginationControl();
        //IF True we will show include checkbox in grid
        private Boolean _showIncludeCheckBox = true;

        /// <summary>
        /// Set to true by left and right clicks, plain Up, Down and Tab, and selectionChange. The
        /// next SelectedItemsChanged reads it, resets it to false and returns early, so the grid's
        /// own selection of a clicked or navigated row does not re-apply inclusion that a preview
        /// handler has already set.
        /// </summary>
        private Boolean isKeySelected = false;

        /// <summary>
        /// Column name used by both AddIncludeField and AddAssignedField;
        /// _pageGrid_FieldPositionChanging compares against it to keep this column from being
        /// dragged to another position.
        /// </summary>
        private const string isIncludedFieldName = "IsIncluded";

        /// <summary>
        /// True only while HighlightFirstRecord or HighlightOnlyFirstRecord sets IsSelected on the
        /// first record, so the SelectedItemsChanged raised by that assignment highlights the row
        /// without changing its IsIncluded flag.
        /// </summary>
        private bool highlightOnly = false;
        #endregion Member Variables

        #region Public Variables

        /// <summary>
        /// Rows ticked in the assigned checkbox column; CheckBoxClicked and CheckUncheckRecord
        /// create the list on first use, so it is null until then unless a caller assigns it.
        /// Entries are matched by the string form of Identifier.
        /// </summary>
        private List<GaldalinPaginationForMultiSelectSource> assignedData;
        public List<GaldalinPaginationForMultiSelectSource> AssignedData
        {
            get
            {
                return assignedData;
            }
            set
            {
                assignedData = value;
            }

       }

        /// <summary>
        /// Rows unticked in the assigned checkbox column; CheckBoxClicked creates it on the first
        /// untick and removes a row from it again when that row is ticked.
        /// </summary>
        private List<GaldalinPaginationForMultiSelectSource> unAssignedData;
        public List<GaldalinPaginationForMultiSelectSource> UnAssignedData
        {
            get
            {
                return unAssignedData;
            }
            set
            {
                unAssignedData = value;
            }
        }

        /// <summary>
        /// Gets or sets GaldalinPaginationMultiSelectModel to store the Pagination 
        /// the selected record details.That can directly bind to the Grid or ItemList or ListBox.
        /// </summary>
        public GaldalinPaginationMultiSelectModel PaginationMultiSelectModel
        {
            get { return this._paginationMultiSelectModel; }
            set { this._paginationMultiSelectModel = value; }
        }
        /// <summary>
        /// Gets or Sets SortDirection for the Data Grid.
        /// </summary>
        public ListSortDirection SortDirection
        {
            get
            {
                return this._sortDirection;
            }
            set
            {
                this._sortDirection = value;
            }
        }

        /// <summary>
        /// To set whether should display include field in Page Grid.
        /// </summary>
        public bool ShowIncludeCheckBox
        {
            get
            {
                // The setter below changes only column visibility and does not write this field,
                // so the getter returns the field's current value, which starts as true.
                return 
                    _showIncludeCheckBox;
            }
            set
            {
                // Both branches act on Fields[1], the second field of the first field layout, and
                // do nothing when the grid has no layout yet or fewer than two fields. The
                // property therefore only has a visible effect once the fields are in place.
                if (value == false)
                {
                    if (this._pageGrid != null && this._pageGrid.FieldLayouts != null && this._pageGrid.FieldLayouts.Count > 0 && this._pageGrid.FieldLayouts[0].Fields != null && this._pageGrid.FieldLayouts[0].Fields.Count > 1)
                    {

                        this._pageGrid.FieldLayouts[0].Fields[1].Visibility = System.Windows.Visibility.Collapsed;
                    }

                }
                else
                {
                    if (this._pageGrid != null && this._pageGrid.FieldLayouts != null && this._pageGrid.FieldLayouts.Count > 0 && this._pageGrid.FieldLayouts[0].Fields != null && this._pageGrid.FieldLayouts[0].Fields.Count > 1)
                    {

                        this._pageGrid.FieldLayouts[0].Fields[1].Visibility = System.Windows.Visibility.Visible;
                    }
                }
            }
        }

        /// <summary>
        /// Set to false by AddIncludeField and to true by AddAssignedField; while true,
        /// _pageGrid_MouseDoubleClick marks the double click as handled after its own work.
        /// </summary>
        bool _supressSelectAcrossPagesOption = false;
        /// <summary>
        /// To set whether the select across pages option is suppressed.
        /// </summary>
        public bool SupressSelectAcrossPagesOption
        {
            get
            {
                return
                    _supressSelectAcrossPagesOption;
            }
            set
            {
                this._supressSelectAcrossPagesOption = value;
            }
        }
        /// <summary>
        /// Sets the data source of the page grid.
        /// </summary>
        private List<GaldalinPaginationForMultiSelectSource> DataGridSource
        {
            set
            {
                // The model stores the list first, and the grid is then bound to whatever the
                // model exposes as ListAllDataItems, not to the argument itself.
                _paginationMultiSelectModel.SetDataItemsSource(value);
                _pageGrid.DataSource = _paginationMultiSelectModel.ListAllDataItems;
            }
        }
        
        /// <summary>
        /// To get the list of selected entities.
        /// </summary>
        public List<GaldalinPaginationForMultiSelectSource> SelectedEntities
        {
            get
            {
                // Null once DisposeVariables has released the model; the Enter, double-click and
                // selection events pass this value through unchanged, so listeners may receive
                // null.
                if (_paginationMultiSelectModel != null)
                {
                    return _paginationMultiSelectModel.ListIncludedDataItems;
                }
                return null;
            }
        }
        
        /// <summary>
        /// Pagination control
        /// </summary>
        public GaldalinPaginationControl PaginationControl
        {
            get
            {
                return this._pageControl;
            }
        }

        /// <summary>
        /// Default Page Size
        /// </summary>
        public int DefaultPageSize
        {
            get
            {
                if (this == null)
                {
                    return 20;
                }
                else
                {
                    // Reads the paging component's RecordsPerPage; the setter writes straight
                    // through to it, so the component is the single holder of the page size.
                    return this._pageControl.RecordsPerPage;
                }
            }
            set
            {
                this._pageControl.RecordsPerPage = value;
            }
        }

        //GALDALINDataGrid
        public GALDALINDataGrid PageDataGrid
        {
            get { return this._pageGrid; }
        }

        /// <summary>
        /// Event Handler for the PageChanged event of the PaginationControl.
        /// </summary>
        /// <param name="sender">Event source.</param>
        /// <param name="e">Event data.</param>
        void pageControl_PageChanged(object sender, PageChangedEventArgs e)
        {
            // The first page change creates the shared parameter with the event's page and size.
            // For example, if the parameter holds page 3 at size 20 and a sort has just happened,
            // an event for page 1 at size 20 leaves it at page 3, while an event for page 1 at
            // size 50 sets page 1 and size 50 regardless of the sort flag.
            if (this._gridDataParameter == null)
            {
                _gridDataParameter = new GridDataParameter();
                _gridDataParameter.PageIndex = e.Page;
                _gridDataParameter.PageSize = e.RecordsPerPage;
            }
            else
            {
                if ((e.Page != this._gridDataParameter.PageIndex && _isRequestFromSort == false) || e.RecordsPerPage != this._gridDataParameter.PageSize)
                {
                    _gridDataParameter.PageIndex = e.Page;
                    _gridDataParameter.PageSize = e.RecordsPerPage;
                }
            }
            // Cleared after every page change, so a sort suppresses the page-index update only for
            // the first page change that follows it.
            _isRequestFromSort = false;
        }

        void PageGrid_Loaded(object sender, RoutedEventArgs e)
        {
            if (this._gridDataParameter == null)
            {
                _gridDataParameter = new GridDataParameter();
            }
            // The grid may load after page changes have already happened, so the parameter is
            // synced to the component's current page and size here, and the first row is then
            // highlighted without touching inclusion.
            _gridDataParameter.PageIndex = _pageControl.CurrentPage;
            _gridDataParameter.PageSize = _pageControl.RecordsPerPage;
            HighlightFirstRecord();
        }

        void PageGrid_Sorted(object sender, Infragistics.Windows.DataPresenter.Events.SortedEventArgs e)
        {            
            // The re-sort runs only when the page has rows; the sort flag and Handled are set even
            // for an empty grid.
            if (this._pageGrid.Records.Count > 0)
            {
                // The field's Label is passed as the column header and its Name as the field to
                // sort on; the two branches differ only in the direction they pass to
                // SortOnColumn.
                if (e.SortDescription.Direction == System.ComponentModel.ListSortDirection.Ascending) { SortOnColumn(e.SortDescription.Field.Label.ToString(), e.SortDescription.Field.Name, System.ComponentModel.ListSortDirection.Ascending); }
                else
                {
                    SortOnColumn(e.SortDescription.Field.Label.ToString(), e.SortDescription.Field.Name, System.ComponentModel.ListSortDirection.Descending);
                }
            }


            //Will Call the Pagination timer method inside the pagination Change Event.
            _isRequestFromSort = true;
            e.Handled = true;
        }


        public Field AddIncludeField()
        {
            // Makes the grid use the plain include mode by turning suppression off; the returned
            // field still has to be added to a field layout by the caller. FindResource throws if
            // the IncludeFieldLabelCell style cannot be found from PaginationGridContainer.
            this._supressSelectAcrossPagesOption = false;
            // Create include field below using Include checkbox
            Field fieldIncluded = new Field { Name = isIncludedFieldName, Label = "" };
            //Set settings
            FieldSettings settingsInclude = new FieldSettings();
            settingsInclude.CellWidth = 50;
            settingsInclude.LabelWidth = 50;
            settingsInclude.CellContentAlignment = CellContentAlignment.LabelAboveValueStretch;
            settingsInclude.LabelPresenterStyle = (Style)(this.PaginationGridContainer.FindResource("IncludeFieldLabelCell"));
            settingsInclude.AllowResize = false;
            fieldIncluded.Settings = settingsInclude;
            return fieldIncluded;
        }

        public Field AddAssignedField(string columnHeader, string bindingPathEnabled,string bindingPathChecked)
        {
            // Turns on the assigned mode, which makes double clicks handled. The column reuses the
            // IsIncluded name, is editable and 65 wide, and shows a checkbox in place of the
            // normal cell content.
            this._supressSelectAcrossPagesOption = true;
            // Create include field below using Include checkbox
            Field fieldIncluded = new Field { Name = isIncludedFieldName, Label = columnHeader, Settings = { AllowEdit = true, LabelWidth = 65, CellWidth = 65 }, Visibility = System.Windows.Visibility.Visible };
                        
            //Set settings
            Style CellValuePresenterStyle = new Style(typeof(Infragistics.Windows.DataPresenter.CellValuePresenter));

            // The template's visual tree is a single checkbox, so each cell gets its own checkbox
            // instance with the bindings and handlers below when the template is applied.
            ControlTemplate customMenuControlTemplate = new ControlTemplate();
            customMenuControlTemplate.TargetType = typeof(CellValuePresenter);

            FrameworkElementFactory containerFactory2 = new FrameworkElementFactory(typeof(GALDALINCheckBox));

            // Set the Binding for the IsEnabled and IsChecked properties, this will make the DataRecord property to be updated accordingly
            Binding binIsEnabled = new Binding(bindingPathEnabled);
            binIsEnabled.BindsDirectlyToSource = true;
            binIsEnabled.Mode = BindingMode.TwoWay;
            binIsEnabled.BindsDirectlyToSource = true;            
            // Both paths are resolved against the data context that the checkbox inherits inside
            // the cell, and TwoWay lets clicks flow back to the bound property.
            containerFactory2.SetBinding(CheckBox.IsEnabledProperty, binIsEnabled);

            Binding bin = new Binding(bindingPathChecked);
            bin.BindsDirectlyToSource = true;
            bin.Mode = BindingMode.TwoWay;
            bin.BindsDirectlyToSource = true;            
            containerFactory2.SetBinding(CheckBox.IsCheckedProperty, bin);

            // Align the checkbox center in the cell area
            containerFactory2.SetValue(FrameworkElement.HorizontalAlignmentProperty, HorizontalAlignment.Center);
            containerFactory2.SetValue(FrameworkElement.VerticalAlignmentProperty, VerticalAlignment.Center);

            // Loaded copies each checkbox's initial state into the record's first cell as the cell
            // is built; Click updates AssignedData and UnAssignedData and raises
            // OnCheckBoxClicked.
            containerFactory2.AddHandler(FrameworkElement.LoadedEvent, new RoutedEventHandler(CheckboxLoaded));
            containerFactory2.AddHandler(GALDALINCheckBox.ClickEvent, new RoutedEventHandler(CheckBoxClicked));

            customMenuControlTemplate.VisualTree = containerFactory2;

            // Associate the template to the style
            Setter customMenuTemplate = new Setter(CellValuePresenter.TemplateProperty, customMenuControlTemplate);
            CellValuePresenterStyle.Setters.Add(customMenuTemplate);

            fieldIncluded.Settings.CellValuePresenterStyle = CellValuePresenterStyle;
            
            // Clicking this column's header does nothing, so the checkbox column cannot start a
            // sort.
            fieldIncluded.Settings.LabelClickAction = LabelClickAction.Nothing;
            return fieldIncluded;
        }

        private void CheckboxLoaded(object sender, RoutedEventArgs e)
        {
            // Walks up from the loaded checkbox to the enclosing CellValuePresenter; checkboxes
            // outside a grid cell are ignored. The state is stored as the presenter's AutomationId
            // text, for example "True", and written into Cells[0], the first field of the record.
            DependencyObject source = e.OriginalSource as DependencyObject;

            // Find the parent cell value presenter of the sender
            CellValuePresenter presenter = Utilities.GetAncestorFromType(source, typeof(CellValuePresenter), true) as CellValuePresenter;
            if (presenter != null)
            {
                GALDALINCheckBox clickedChkbx = (GALDALINCheckBox)source;
                if (clickedChkbx != null)
                {
                    // Track the toggle operation
                    AutomationProperties.SetAutomationId(presenter, clickedChkbx.IsChecked.ToString());
                    presenter.Record.Cells[0].Value = (bool)clickedChkbx.IsChecked;

                }
            }
        }

        public void CheckUncheckRecord(RoutedEventArgs e, Boolean isSelected)
        {
            // Forces a checkbox to isSelected from outside a click, for example from a caller's
            // own handler; unlike CheckBoxClicked it raises no event and never touches
            // UnAssignedData.
            DependencyObject source = e.OriginalSource as DependencyObject;

            // Find the parent cell value presenter of the sender
            CellValuePresenter presenter = null;
            presenter = Utilities.GetAncestorFromType(source, typeof(CellValuePresenter), true) as CellValuePresenter;

            // Get the corresponding record of the cell of the checkbox
            DataRecord record = presenter.Record;
            GALDALINCheckBox clickedChkbx = (GALDALINCheckBox)source;
            if (clickedChkbx != null)
            {
                //Track the toggle operation
                AutomationProperties.SetAutomationId(presenter, isSelected.ToString());
                // Cells[0] of the record and the checkbox are both set to isSelected, so the cell
                // value and the visible tick agree.
                presenter.Record.Cells[0].Value = isSelected;
                clickedChkbx.IsChecked = isSelected;

            }

            GaldalinPaginationForMultiSelectSource updatedItem = (GaldalinPaginationForMultiSelectSource)record.DataItem;

            // Finds the grid's own source entry for the row by comparing Identifier strings, so an
            // item whose Identifier is the integer 5 matches one whose Identifier is the string
            // "5".
            GaldalinPaginationForMultiSelectSource dataSorceItem = (this.PaginationControl.PageDataGrid.DataSource as List<GaldalinPaginationForMultiSelectSource>).Find(s => s.Identifier.ToString() == updatedItem.Identifier.ToString());

            // Whatever isSelected is, a matched row ends up in assignedData once; a row not found
            // in the grid's source changes nothing.
            if (dataSorceItem != null)
            {
                if (assignedData == null)
                {
                    assignedData = new List<GaldalinPaginationForMultiSelectSource>();
                }
                // A row already in assignedData is not added again.
                if (!assignedData.Exists(s => s.Identifier.ToString() == dataSorceItem.Identifier.ToString()))
                {
                    assignedData.Add(dataSorceItem);
                }
            }
        }

        private void CheckBoxClicked(object sender, RoutedEventArgs e)
        {
            // By the time Click fires, IsChecked already holds the new state, so isUnChecked is
            // true when the box has just been cleared.
            DependencyObject source = e.OriginalSource as DependencyObject;

            // Find the parent cell value presenter of the sender
            CellValuePresenter presenter=null;            
                presenter = Utilities.GetAncestorFromType(source, typeof(CellValuePresenter), true) as CellValuePresenter;
            
            // Get the corresponding record of the cell of the checkbox
            DataRecord record = presenter.Record;
            GALDALINCheckBox clickedChkbx = (GALDALINCheckBox)source;
            if (clickedChkbx != null)
            {
                // Track the toggle operation
                AutomationProperties.SetAutomationId(presenter, clickedChkbx.IsChecked.ToString());
                // Mirrors the new tick into the record's first cell and the presenter's
                // AutomationId, as CheckboxLoaded does when the cell is built.
                presenter.Record.Cells[0].Value = (bool)clickedChkbx.IsChecked;

            }
            var isUnChecked = !clickedChkbx.IsChecked.Value;

            GaldalinPaginationForMultiSelectSource updatedItem = (GaldalinPaginationForMultiSelectSource)record.DataItem;

            // Looks up the row in the grid's data source by Identifier string, so the list entries
            // are the source objects rather than the record's DataItem.
            GaldalinPaginationForMultiSelectSource dataSorceItem = (this.PaginationControl.PageDataGrid.DataSource as List<GaldalinPaginationForMultiSelectSource>).Find(s => s.Identifier.ToString() == updatedItem.Identifier.ToString());

            if (dataSorceItem != null)
            {
                // A row ticked on this page goes into assignedData, and an unticked row goes into
                // unAssignedData; each row is kept in at most one of the two lists.
                if (!isUnChecked)
                {
                    // Example: ticking the row with Identifier 7 adds it to assignedData unless it
                    // is there already and removes every entry with Identifier 7 from
                    // unAssignedData; unticking it does the reverse.
                    if (assignedData == null)
                    {
                        assignedData = new List<GaldalinPaginationForMultiSelectSource>();
                    }
                    if (!assignedData.Exists(s => s.Identifier.ToString() == dataSorceItem.Identifier.ToString()))
                    {
                        assignedData.Add(dataSorceItem);
                    }
                    if (unAssignedData != null)
                    {
                        unAssignedData.RemoveAll(s => s.Identifier.ToString() == dataSorceItem.Identifier.ToString());
                    }
                }
                else
                {
                    if (unAssignedData == null)
                    {
                        unAssignedData = new List<GaldalinPaginationForMultiSelectSource>();
                    }
                    if (!unAssignedData.Exists(s => s.Identifier.ToString() == dataSorceItem.Identifier.ToString()))
                    {
                        unAssignedData.Add(dataSorceItem);
                    }
                    if (assignedData != null)
                    {
                        assignedData.RemoveAll(s => s.Identifier.ToString() == dataSorceItem.Identifier.ToString());
                    }
                }
            }
            else
            {
                // A row not found in the grid's source can only be removed from assignedData, and
                // only on an untick; ticking such a row changes neither list.
                GaldalinPaginationForMultiSelectSource temp = assignedData.Find(s => s.Identifier.ToString() == updatedItem.Identifier.ToString());
                if (temp != null)
                {
                    if (isUnChecked)
                    {
                        if (assignedData == null)
                        {
                            assignedData = new List<GaldalinPaginationForMultiSelectSource>();
                        }
                        assignedData.Remove(temp);
                    }
                }
            }
            // Raised after the lists are updated, with the record's data item and the new tick,
            // whether or not either list changed.
            if (OnCheckBoxClicked != null)
            {
                OnCheckBoxClicked(this, new CheckBoxChangedArgs(e, updatedItem, clickedChkbx.IsChecked.Value));
            }
        }

        private void selectionChange(object sender, EventArgs r)
        {
            // Works on a CheckBox whose DataContext is a grid DataRecord; for any other context
            // nothing is toggled, but the default events are still raised with a null item.
            CheckBox _chk = sender as CheckBox;            
            GaldalinPaginationForMultiSelectSource _record = null;
            if (_chk.DataContext != null && _chk.DataContext is DataRecord)
            {
                DataRecord recd = _chk.DataContext as DataRecord;
                if (recd.DataItem is GaldalinPaginationForMultiSelectSource)
                {
                    _record = (GaldalinPaginationForMultiSelectSource)recd.DataItem;
                    // Only notifies listeners of the item's current IsIncluded value; the grid
                    // row's selection is then set to match that value.
                    _record.OnIsIncludedChanged(new GaldalinPaginationMultiSelectEventArgs(_record));

                    if (!_record.IsIncluded)
                    {
                        recd.IsSelected = false;
                    }
                    else
                    {
                        // Set before selecting the row so the SelectedItemsChanged it raises
                        // returns early instead of copying inclusion across the selection; the
                        // deselect branch leaves the flag alone.
                        isKeySelected = true;
                        recd.IsSelected = true;
                    }
                }
            }

            RaiseDefaultPaginationEvents(_record);
        }
        #endregion Public Variables

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the SelectAcrossPagesControl class.
        /// </summary>
        public SelectAcrossPagesControl()
        {
            // InitializeComponent must run first because InitializePageControl adds the paging
            // component to PaginationGridContainer, which the markup creates.
            InitializeComponent();
            InitializePageControl();
        }
     

        #endregion

        /// <summary>
        /// Member variables for the Event
        /// </summary>
        /// 
        public event GridPageChangeColumnSortedEvent OnPageGridColumnSorted;

        public event PaginationSelectedItemsChanged OnPaginationSelectedItemsChanged;

        public event PaginationItemsSelected OnPaginationItemsSelected;

        public event PageGridItemSelected OnPageGridItemSelected;

        public event PaginationEnterClicked OnPaginationEnterClicked;

        public event PaginationRecordCheckboxClicked OnCheckBoxClicked;


        public event PaginationRowMouseDoubleClicked OnPaginationRowMouseDoubleClicked;


        #region Methods

        /// <summary>
        /// Intialize The PageControl
        /// </summary>
        private void InitializePageControl()
        {
            // Adding the paging component comes first because everything after it configures the
            // grid obtained from that component.
            PaginationGridContainer.Children.Add(_pageControl);

            this._pageGrid = this._pageControl.PageDataGrid;

            //TO HIDE THE GROUP BY AREA
            this._pageGrid.GroupByArea.Visibility = System.Windows.Visibility.Hidden;
            //Change Field settings for page Grid.
            this._pageGrid.FieldSettings.AllowEdit = false;
            //TO HOOK THE SORT EVENT
            this._pageGrid.Sorted += new EventHandler<Infragistics.Windows.DataPresenter.Events.SortedEventArgs>(PageGrid_Sorted);
            //Page Control
            _pageControl.PageChanged += new EventHandler<PageChangedEventArgs>(pageControl_PageChanged);
            // Loaded syncs the shared parameter and highlights the first row each time the grid
            // loads.
            this._pageGrid.Loaded += new RoutedEventHandler(PageGrid_Loaded);
            this._pageGrid.KeyDown += new System.Windows.Input.KeyEventHandler(_pageGrid_KeyDown);
            _pageGrid.SelectedItemsChanged += new EventHandler<SelectedItemsChangedEventArgs>(_pageGrid_SelectedItemsChanged); 
            this._pageGrid.FieldPositionChanging += new EventHandler<FieldPositionChangingEventArgs>(_pageGrid_FieldPositionChanging);
            // The two preview mouse handlers run before the grid changes its own selection, so
            // they can toggle inclusion and set isKeySelected ahead of the SelectedItemsChanged
            // that follows.
            this._pageGrid.PreviewMouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(_pageGrid_PreviewMouseLeftButtonDown);
            this._pageGrid.PreviewMouseRightButtonDown += new System.Windows.Input.MouseButtonEventHandler(_pageGrid_PreviewMouseRightButtonDown);
            this._pageGrid.MouseDoubleClick += new System.Windows.Input.MouseButtonEventHandler(_pageGrid_MouseDoubleClick);
            this._pageGrid.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(_pageGrid_PreviewKeyDown);            
            // The model starts with no list; LoadData later fills it.
            this._paginationMultiSelectModel = new GaldalinPaginationMultiSelectModel((List<GaldalinPaginationForMultiSelectSource>)null);
        }

        void _pageGrid_FieldPositionChanging(object sender, FieldPositionChangingEventArgs e)
        {
            // Only the include or assigned column is pinned; other columns may still be reordered.
            if (e.Field.Name == isIncludedFieldName)
            {
                e.Cancel = true;
            }

        }

        void _pageGrid_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Left click: only a press inside a data cell toggles inclusion; presses on headers or
            // empty space fall through to the Shift check.
            DependencyObject source = e.OriginalSource as DependencyObject;
            if (source == null)
            {
                return;
            }

            Field field = null;
            CellValuePresenter presenter = Utilities.GetAncestorFromType(source, typeof(CellValuePresenter), true) as CellValuePresenter;

            if (presenter != null)
            {
                field = presenter.Field;

                if (presenter.Record != null)
                {
                    // The clicked row is activated first so that ActiveRecord below refers to it
                    // rather than to the previously active row.
                    presenter.Record.IsActive = true;                    
                }
            }

            if (field != null)
            {
                if (this._pageGrid.ActiveRecord != null)
                {
                    GaldalinPaginationForMultiSelectSource data = null;

                    DataRecord _record = this._pageGrid.ActiveRecord as DataRecord;

                    if (_record.DataItem is GaldalinPaginationForMultiSelectSource)
                    {
                        data = (GaldalinPaginationForMultiSelectSource)_record.DataItem;

                        // Flips the flag, for example false to true, and then notifies listeners
                        // through OnIsIncludedChanged with the item.
                        if (data.IsIncluded == false)
                        {
                            data.IsIncluded = true;
                        }
                        else
                        {
                            data.IsIncluded = false;
                        }
                        data.OnIsIncludedChanged(new GaldalinPaginationMultiSelectEventArgs(data));
                    }

                    // Raised even when the active row's item is not a multi-select item, in which
                    // case listeners get a null item.
                    RaiseDefaultPaginationEvents(data);
                }
            }

            // A plain click sets the flag so the grid's resulting single-row selection does not
            // touch inclusion; a Shift click clears it so the range selection goes through
            // SelectedItemsChanged, which copies the first selected row's state onto the range.
            if (Keyboard.Modifiers != ModifierKeys.Shift)
            {
                isKeySelected = true;
                return;
            }

            isKeySelected = false;
        }

        /// <summary>
        /// Right click mirrors the left-click lookup, but it only ever includes the row and always
        /// sets isKeySelected, so Shift makes no difference.
        /// </summary>
        void _pageGrid_PreviewMouseRightButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            DependencyObject source = e.OriginalSource as DependencyObject;
            if (source == null)
            {
                return;
            }

            Field field = null;
            CellValuePresenter presenter = Utilities.GetAncestorFromType(source, typeof(CellValuePresenter), true) as CellValuePresenter;

            if (presenter != null)
            {
                field = presenter.Field;

                if (presenter.Record != null)
                {
                    presenter.Record.IsActive = true;
                }
            }

            if (field != null)
            {
                if (this._pageGrid.ActiveRecord != null)
                {
                    GaldalinPaginationForMultiSelectSource data = null;

                    DataRecord _record = this._pageGrid.ActiveRecord as DataRecord;

                    if (_record.DataItem is GaldalinPaginationForMultiSelectSource)
                    {
                        data = (GaldalinPaginationForMultiSelectSource)_record.DataItem;
                       data.IsIncluded = true;
                       data.OnIsIncludedChanged(new GaldalinPaginationMultiSelectEventArgs(data));
                        
                    }

                    RaiseDefaultPaginationEvents(data);
                }
            }

            isKeySelected = true;
        }

        /// <summary>
        /// Fires if user hits enter key
        /// </summary>
        void _pageGrid_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Enter hands the included items to OnPaginationEnterClicked, and Handled stops the
            // key from reaching later KeyDown handlers.
            if (e.Key == System.Windows.Input.Key.Return)
            {
                if (this.OnPaginationEnterClicked != null)
                {
                    OnPaginationEnterClicked(this.SelectedEntities);
                }
                e.Handled = true;
            }
        }
        
        void _pageGrid_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Runs before the grid moves, so ActiveRecord is still the row being left. Example:
            // rows A and B, A active and excluded; Shift+Down includes A, then the grid extends
            // the selection to A and B and SelectedItemsChanged copies A's included state to B.
            if (Keyboard.Modifiers == ModifierKeys.Shift)
            {
                if (e.Key == System.Windows.Input.Key.Up || e.Key == System.Windows.Input.Key.Down)
                {
                    if (this._pageGrid.ActiveRecord == null)
                    {                        
                        return;
                    }

                    GaldalinPaginationForMultiSelectSource _record = null;
                    DataRecord recd = this._pageGrid.ActiveRecord as DataRecord;
                    if (!(recd.DataItem is GaldalinPaginationForMultiSelectSource))
                    {
                        return;
                    }
                    _record = (GaldalinPaginationForMultiSelectSource)recd.DataItem;
                    // An already included row is left as it is, so Shift+arrows only ever add rows
                    // and never remove them.
                    if (_record.IsIncluded)
                    {
                        return;
                    }
                    _record.IsIncluded = true;
                    _record.OnIsIncludedChanged(new GaldalinPaginationMultiSelectEventArgs(_record));

                    RaiseDefaultPaginationEvents(_record);
                    // Returns without setting isKeySelected so that the selection change which
                    // follows runs the copy-across loop.
                    return;
                }
            }

            // Plain navigation keys set the flag so moving the highlight does not change
            // inclusion; Space toggles the active row and is marked handled so the grid does not
            // also act on it; any other key clears the flag.
            if (e.Key == System.Windows.Input.Key.Up || e.Key == System.Windows.Input.Key.Down || e.Key == System.Windows.Input.Key.Tab)
            {
                isKeySelected = true;
            }
            else if (e.Key == System.Windows.Input.Key.Space)
            {
                ToggleSelection();
                e.Handled = true;
            }
            else
            {
                isKeySelected = false;
            }
        }

        void RaiseDefaultPaginationEvents(GaldalinPaginationForMultiSelectSource pItem)
        {
            // Three events in a fixed order, each only when it has subscribers: the included list,
            // then the list with the item that changed, then the item alone, which may be null.
            if (this.OnPaginationSelectedItemsChanged != null)
            {
                OnPaginationSelectedItemsChanged(this.SelectedEntities);
            }

            if (this.OnPaginationItemsSelected != null)
            {
                OnPaginationItemsSelected(this.SelectedEntities, pItem);
            }

               // Raised only for the selected record, not for all included records
               if (OnPageGridItemSelected != null)
               {
                   OnPageGridItemSelected(pItem);
               }
        }

        void ToggleSelection()
        {
            // Shared by the Space key: flips IsIncluded of the active row, notifies the item and
            // raises the default events; nothing happens when no row is active or its item is
            // another type.
            if (this._pageGrid.ActiveRecord == null)
            {
                return;
            }

            DataRecord recd = this._pageGrid.ActiveRecord as DataRecord;
            if (recd.DataItem is GaldalinPaginationForMultiSelectSource)
            {
                GaldalinPaginationForMultiSelectSource _record = (GaldalinPaginationForMultiSelectSource)recd.DataItem;
                if (_record.IsIncluded)
                {
                   _record.IsIncluded = false;
                   _record.OnIsIncludedChanged(new GaldalinPaginationMultiSelectEventArgs(_record));
                }
                else
                {
                    _record.IsIncluded = true;
                    _record.OnIsIncludedChanged(new GaldalinPaginationMultiSelectEventArgs(_record));
                }
                RaiseDefaultPaginationEvents(_record);
            }
        }

        /// <summary>
        /// Fire when user double clicks on a row on page grid
        /// </summary>
        void _pageGrid_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Double click inside a cell clears every inclusion on the page and in the model,
            // includes only the clicked row, and then hands SelectedEntities as read after that
            // reset to OnPaginationRowMouseDoubleClicked.
            DependencyObject source = e.OriginalSource as DependencyObject;
            if (source == null)
            {
                return;
            }

            Field field = null;
            CellValuePresenter presenter = Utilities.GetAncestorFromType(source, typeof(CellValuePresenter), true) as CellValuePresenter;

            if (presenter != null)
            {
                field = presenter.Field;

                if (presenter.Record != null)
                {
                    presenter.Record.IsActive = true;
                }
            }

            if (field != null)
            {
                if (this._pageGrid.ActiveRecord != null)
                {
                    ClearAllSelection();
                    SelectOnlySingleRow();
                    if (this.OnPaginationRowMouseDoubleClicked != null)
                    {
                        OnPaginationRowMouseDoubleClicked(this.SelectedEntities);
                    }
                }
            }

            // In assigned mode the double click is marked handled after the work above, so
            // handlers further along the route do not see it.
            if (this._supressSelectAcrossPagesOption)
            {
                //In Assigned mode, need to suppress the double click event
                e.Handled = true;
            }
        }

        /// <summary>
        /// FIRES IF USER DO MULTIPLE SELECTION
        /// FOR SHIFT-UP , SHIFT-DOWN
        /// </summary>
        void _pageGrid_SelectedItemsChanged(object sender, SelectedItemsChangedEventArgs e)
        {            
            // A pending flag from a click or navigation key is consumed here, and the grid is
            // refocused without changing any inclusion.
            if (isKeySelected)
            {
                _pageGrid.Focus();
                e.Handled = true;
                isKeySelected = false;
                return;
            }
            
            // Skipped while a first-row highlight is being applied, so that highlighting never
            // includes a row.
            if(!highlightOnly)
            {
            if (this._pageGrid.ActiveRecord != null)
            {                             
                GaldalinPaginationForMultiSelectSource data = null;
                GaldalinPaginationForMultiSelectSource firstItem = null;

                if (this._pageGrid.SelectedItems != null && this._pageGrid.SelectedItems.Records != null && this._pageGrid.SelectedItems.Records.Count > 0 )
                {
                    // Every selected row is matched to the first entry of SelectedItems.Records.
                    // Example: with A included, B excluded and C included, B becomes included; if
                    // A were excluded, C would become excluded instead. The first row always
                    // matches itself and is never changed.
                    for (int i = 0; i < this._pageGrid.SelectedItems.Records.Count; i++)
                    {
                        DataRecord _record = this._pageGrid.SelectedItems.Records[i] as DataRecord;

                        if (_record.DataItem is GaldalinPaginationForMultiSelectSource)
                        {
                            data = (GaldalinPaginationForMultiSelectSource)_record.DataItem;
                            
                            _record = this._pageGrid.SelectedItems.Records[0] as DataRecord;
                            firstItem = (GaldalinPaginationForMultiSelectSource)_record.DataItem;

                            if (data.IsIncluded == false && firstItem.IsIncluded == true)
                            {
                                data.IsIncluded = true;
                               data.OnIsIncludedChanged(new GaldalinPaginationMultiSelectEventArgs(data));
                            }
                            else if (data.IsIncluded == true && firstItem.IsIncluded == false)
                            {
                                data.IsIncluded = false;
                                data.OnIsIncludedChanged(new GaldalinPaginationMultiSelectEventArgs(data));
                            }
                        }
                    }
                }

                // Raised once after the loop with the last item processed, not once per row; the
                // item is null when no selected record held a multi-select item.
                RaiseDefaultPaginationEvents(data);                
            }
            }
        }

        /// <summary>
        /// Sorts the page grid on the given field and raises the column sorted event.
        /// </summary>
        /// <param name="strColumnHeader">Label of the sorted column.</param>
        /// <param name="strColumnLabel">Name of the sorted field.</param>
        /// <param name="_sortOrder">Sort direction.</param>
        private void SortOnColumn(string strColumnHeader, string strColumnLabel, ListSortDirection _sortOrder)
        {
            // Replaces any existing sort in the first field layout with a single non-grouping sort
            // on the given field name.
            if (this._pageGrid.FieldLayouts.Count > 0)
            {
                this._pageGrid.FieldLayouts[0].SortedFields.Clear();
                FieldSortDescription fsd = new FieldSortDescription();
                fsd.FieldName = strColumnLabel;
                fsd.Direction = _sortOrder;
                fsd.IsGroupBy = false;
                this._pageGrid.FieldLayouts[0].SortedFields.Add(fsd);

            }
            //Setting the global sort direction
            this._sortDirection = _sortOrder;
            // The parameter records the component's current page and size, the column label and
            // the direction text, "Ascending" or "Descending", for listeners to use when fetching
            // the sorted page.
            _gridDataParameter.PageIndex = _pageControl.CurrentPage;
            _gridDataParameter.PageSize = _pageControl.RecordsPerPage;
            _gridDataParameter.SortColumn = strColumnHeader;
            _gridDataParameter.SortOrder = _sortOrder.ToString();

            //Need to call the event for Grid sorting.
            if (OnPageGridColumnSorted != null)
            {
                // Listeners receive the shared parameter object itself, along with the header,
                // field name and direction.
                OnPageGridColumnSorted(_gridDataParameter, strColumnHeader, strColumnLabel, _sortOrder);
            }

        }

        bool CheckUnCheckInclude()
        {
            // True when no item is excluded, meaning every item is included; an empty
            // ListAllDataItems also gives true because Exists finds nothing.
            return !this._paginationMultiSelectModel.ListAllDataItems.Exists(d => d.IsIncluded == false);            
        }
        #endregion Methods

        #region Public Methods

        /// <summary>
        /// To Load Data into Pageing Control 
        /// </summary>
        /// <param name="DataSource">Full object model List</param>
        /// <param name="TotalRecordCount">TotalRecordCount</param>
        public void LoadData(List<GaldalinPaginationForMultiSelectSource> DataSource, Int32 TotalRecordCount)
        {
            //Here we can clear datasource then we can set the data based on the total record count
            _pageGrid.ClearValue(GALDALINDataGrid.DataSourceProperty);
            // The list is one page and cannot hold more rows than the total: 25 items with a total
            // of 20 throws, while 20 items with a total of 300 pass, and a null list skips the
            // check. This constructor takes the parameter name first and the message second, so
            // the first string becomes ParamName.
            if (DataSource != null && DataSource.Count > TotalRecordCount)
            {
                string strMessage = CommonMessages.GaldalinCustom271;
                string strCaption = CommonMessages.GaldalinCustom273;
                throw new ArgumentOutOfRangeException(strMessage, strCaption);
            }
            // The grid is bound through the model first; ListAllDataItems is then assigned the
            // same list directly.
            this.DataGridSource = DataSource;
            //Set the GaldalinPaginationMultiSelectModel
            _paginationMultiSelectModel.ListAllDataItems = DataSource;

            // The paging component receives the overall total, not the number of rows on this
            // page.
            _pageControl.RecordCount = TotalRecordCount;

        }

        /// <summary>
        /// To Clear All Previous Selection
        /// </summary>
        public void ClearAllSelection()
        {
            //Loop through the page grid (child models)
            //Set IsIncluded = false;

            foreach (Record _record in this._pageGrid.Records)
            {
                // Clears the flag on every row of the current page with a change notice for each,
                // then clears the model's included items, which can include rows from other pages;
                // only OnPaginationSelectedItemsChanged is raised.
                DataRecord recd = _record as DataRecord;
                if (recd.DataItem is GaldalinPaginationForMultiSelectSource)
                {
                    GaldalinPaginationForMultiSelectSource _item = (GaldalinPaginationForMultiSelectSource)recd.DataItem;
                    _item.IsIncluded = false;
                    _item.OnIsIncludedChanged(new GaldalinPaginationMultiSelectEventArgs(_item));
                }
            }

            if (this._paginationMultiSelectModel != null)
            {
                //Call the clearAll method to clear Whole Pagination Model .
                _paginationMultiSelectModel.ClearAllIncludedItems();
            }
            if (this.OnPaginationSelectedItemsChanged != null)
            {
                OnPaginationSelectedItemsChanged(this.SelectedEntities);
            }
        }

        public void ClearSelection()
        {
            // Clears only the model's included items; the IsIncluded flags on the rows shown on
            // this page are left as they are.
            if (this._paginationMultiSelectModel != null)
            {
                //Call the clearAll method to clear Whole Pagination Model .
                _paginationMultiSelectModel.ClearAllIncludedItems();
            }
            if (this.OnPaginationSelectedItemsChanged != null)
            {
                OnPaginationSelectedItemsChanged(this.SelectedEntities);
            }
        }

        /// <summary>
        /// Select Single Row
        /// </summary>
        public void SelectOnlySingleRow()
        {
            // Includes the active row without clearing any other rows and raises none of the
            // control's events; the double-click handler calls ClearAllSelection first to make it
            // the only row.
            if (this._pageGrid.ActiveRecord != null)
            {
                GaldalinPaginationForMultiSelectSource data = null;

                DataRecord _record = this._pageGrid.ActiveRecord as DataRecord;

                if (_record.DataItem is GaldalinPaginationForMultiSelectSource)
                {
                    data = (GaldalinPaginationForMultiSelectSource)_record.DataItem;
                    data.IsIncluded = true;
                    data.OnIsIncludedChanged(new GaldalinPaginationMultiSelectEventArgs(data));
                }
            }
        }

        /// <summary>
        /// Focus on first record
        /// </summary>
        public void FocusOnFirstRecord()
        {
            // Focuses the grid, drops its current row selection and highlights the first row;
            // inclusion is not touched because the highlight runs with highlightOnly set.
            _pageGrid.Focus();
            if ((_pageGrid.Records != null) && (_pageGrid.Records.Count > 0))
            {
                if (this._pageGrid.SelectedItems != null && this._pageGrid.SelectedItems.Records != null)
                {
                    this._pageGrid.SelectedItems.Records.Clear();
                }
                HighlightFirstRecord();
            }
        }

        public void HighlightFirstRecord()
        {
            if (_pageGrid.Records.Count > 0)
            {
                // highlightOnly brackets only the IsSelected assignment, so the
                // SelectedItemsChanged it raises is skipped by the selection handler; activating
                // the row afterwards does not change selection.
                highlightOnly = true;
                _pageGrid.Records[0].IsSelected = true;
                _pageGrid.Records[0].IsActive = true;
                highlightOnly = false;
            }
        }

        public void HighlightOnlyFirstRecord()
        {
            if (_pageGrid.Records.Count > 0)
            {
                // Resetting isKeySelected first means the selection change reaches the
                // highlightOnly check rather than the early return, which would refocus the grid;
                // unlike HighlightFirstRecord this does not activate the row.
                isKeySelected = false;
                highlightOnly = true;
                _pageGrid.Records[0].IsSelected = true;
                highlightOnly = false;
            }
        }

        public void FocusRecordPreservePreviousSelections(GaldalinPaginationForMultiSelectSource record)
        {
            // Activates the first row on this page whose Identifier equals the given one using
            // Equals on the values, not their strings; earlier inclusions and selections stay, and
            // nothing happens when the row is on another page.
            _pageGrid.Focus();
            foreach (Record _record in _pageGrid.Records)
            {
                if (((_record as DataRecord).DataItem as GaldalinPaginationForMultiSelectSource).Identifier.Equals(record.Identifier))
                {
                    _record.IsActive = true;
                    break;
                }
            }
        }

        public void FocusRecord(GaldalinPaginationForMultiSelectSource record)
        {
            // Clearing all inclusion first, with its change event, leaves the activated row as the
            // focus with nothing included.
            ClearAllSelection();
            _pageGrid.Focus();
            foreach (Record _record in _pageGrid.Records)
            {
                if (((_record as DataRecord).DataItem as GaldalinPaginationForMultiSelectSource).Identifier.Equals(record.Identifier))
                {
                    _record.IsActive = true;
                    break;
                }
            }
        }

        public void FocusAndSelectRecord(GaldalinPaginationForMultiSelectSource record)
        {
            // Checks each row's item type before comparing, then both activates and selects the
            // first match; any exception is swallowed, so a failure can leave focus set without a
            // selected row.
            try
            {
                _pageGrid.Focus();
                foreach (Record _record in _pageGrid.Records)
                {
                    if ((_record as DataRecord).DataItem is GaldalinPaginationForMultiSelectSource
                         && ((GaldalinPaginationForMultiSelectSource)(_record as DataRecord).DataItem).Identifier.Equals(record.Identifier))
                    {
                        _record.IsActive = true;
                        _record.IsSelected = true;
                        break;
                    }
                }
            }
            catch
            {
                 
            }
        }

        /// <summary>
        /// Clear Data Source and set Record count to Zero
        /// </summary>
        public void ClearDataSource()
        {
            // Removes the grid's binding and sets the total to zero; the model, AssignedData and
            // UnAssignedData keep their contents.
            _pageGrid.ClearValue(GALDALINDataGrid.DataSourceProperty);            
            _pageControl.RecordCount = 0;
        }

        #endregion Public Methods

        #region IDisposable Implementation

        /// <summary>
        ///Free resources claimed. All the GC referenced variables should be freed here.
        /// </summary>
        private void DisposeVariables()
        {
            // The paging component and model are disposed and nulled, while _pageGrid is disposed
            // but keeps its reference.
            if (_pageControl != null)
            {
                _pageControl.Dispose();
                _pageControl = null;
            }

            if (_pageGrid != null)
            {
                _pageGrid.Dispose();
            }

            _gridDataParameter = null;
            if (_paginationMultiSelectModel != null)
            {
                _paginationMultiSelectModel.Dispose();
                _paginationMultiSelectModel = null;
            }
        }

        /// <summary>
        /// Releasing all the events from the listener so that the objects are cleared when its not used.
        /// </summary>
        private void DisposePublicEvents()
        {
            // Setting the events to null drops the subscribers of these events held by this
            // control.
            this.OnPageGridColumnSorted = null;
            this.OnPaginationSelectedItemsChanged = null;
            this.OnPaginationItemsSelected = null;
            this.OnPageGridItemSelected = null;
            this.OnPaginationEnterClicked = null;
            this.OnPaginationRowMouseDoubleClicked = null;

        }

        /// <summary>
        /// Generic method for handling private events clean-up.
        /// </summary>
        private void DisposePrivateEvents()
        {
            if (_pageGrid != null)
            {
                // New delegate instances can remove the earlier ones because delegates compare
                // equal when their target and method match.
                this._pageGrid.Sorted -= new EventHandler<Infragistics.Windows.DataPresenter.Events.SortedEventArgs>(PageGrid_Sorted);
                this._pageGrid.Loaded -= new RoutedEventHandler(PageGrid_Loaded);
                this._pageGrid.KeyDown -= new System.Windows.Input.KeyEventHandler(_pageGrid_KeyDown);
                this._pageGrid.FieldPositionChanging -= new EventHandler<FieldPositionChangingEventArgs>(_pageGrid_FieldPositionChanging);
                _pageGrid.SelectedItemsChanged -= new EventHandler<SelectedItemsChangedEventArgs>(_pageGrid_SelectedItemsChanged);
                this._pageGrid.MouseDoubleClick -= new System.Windows.Input.MouseButtonEventHandler(_pageGrid_MouseDoubleClick);
                this._pageGrid.PreviewKeyDown -= new System.Windows.Input.KeyEventHandler(_pageGrid_PreviewKeyDown);
            }

            if (_pageControl != null)
            {
                _pageControl.PageChanged -= new EventHandler<PageChangedEventArgs>(pageControl_PageChanged);
            }
        }

        /// <summary>
        /// Dispose unused assets
        /// </summary>
        public void Dispose()
        {
            // Dispose(true) runs the three clean-up steps; SuppressFinalize skips finalization,
            // and a call with false does nothing.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose unused assets
        /// </summary>
        /// <param name="disposing">True when called from Dispose.</param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Handlers are detached while _pageGrid and _pageControl still exist, because
                // DisposeVariables then disposes them and nulls _pageControl.
                DisposePrivateEvents();
                DisposePublicEvents();
                DisposeVariables();
            }
        }

        #endregion IDisposable Implementation


    }
}
