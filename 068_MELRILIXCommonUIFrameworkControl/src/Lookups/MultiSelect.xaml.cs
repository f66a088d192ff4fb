/*
 * Shows a WPF selection dialog whose Infragistics XamDataGrid is filled by the host, and reports
 * which rows the user checked when the window closes. Window_Loaded builds a
 * ClientMultiSelectFields filter panel for the Client and Project modules. It then raises
 * LoadDataOnFilter with null, and the Run button raises it again with that panel's filters. Rows
 * count as selected when their AdditionalColumn cell holds the string "True", kept in step by the
 * header and row checkbox handlers. Record 0 is collapsed as an empty placeholder, so the result
 * buttons enable only when more than one record exists. Each closing button stores its choice in
 * m_ButtonClicked before Close, and Closing passes that choice and GetSelectedItems to
 * DialogClosedEvent.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Xml;
using Melrilix.Galdalin.ResourceLibrary;
using Infragistics.Windows.DataPresenter;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;

namespace MELRILIX.CommonUIFramework.Controls.Lookups
{
    /// <summary>
    /// Interaction logic for MultiSelect.xaml
    /// </summary>
    public partial class MultiSelect : Window, IDisposable
    {
        #region IDispose Members

        /// <summary>
        /// Makes Dispose(bool) run its detach logic only once.
        /// </summary>
        private bool _disposed;
        
        #endregion

        #region Member Variables

        /// <summary>
        /// Only Client and Project cause Window_Loaded to build a filter panel; for other modules
        /// moduleUserControl stays null and the Run click does nothing.
        /// </summary>
        private MultiSelectModule m_ModuleName;

        /// <summary>
        /// Passed unchanged to the ClientMultiSelectFields constructor in Window_Loaded.
        /// </summary>
        private object m_QuickSearchData;
        // Holds columns
        private List<ListColumn> m_Columns;
        // Holds Reference to the Module User Control which forms part of Quick Selction Criteria
        IModuleMultiSelect moduleUserControl;

        /// <summary>
        /// Written by the SortDirection setter and read only by ApplyDefaultSorting.
        /// </summary>
        private ListSortDirection m_SortDirection;

        /// <summary>
        /// Name of the first, collapsed checkbox field added by
        /// GenerateFieldLayoutForResultCriteriaGrid.
        /// </summary>
        private string m_ExtraColumnName = string.Empty;

        private string m_SortMember = string.Empty;

        /// <summary>
        /// Name of the visible checkbox field; its cell text "True" marks a selected row in
        /// HeaderCheckBox_Changed, CellCheckBox_Changed and GetSelectedItems.
        /// </summary>
        private string m_AdditionalColumn = string.Empty;

        public bool _dataLoadInProgress = false;
        /// <summary>
        /// True from a Run click until DataLoadCompleted or MultiSelect_EnableRun clears it; it
        /// blocks a second run and keeps criteriaRun disabled through criteriaRun_IsEnabledChanged.
        /// </summary>
        private bool isRun;

        /// <summary>
        /// Reset to Cancel on Loaded, so closing the window by any means other than the three
        /// buttons reports Cancel.
        /// </summary>
        private MultiSelectDialog.Buttons m_ButtonClicked;

        private ClientMultiSelectFields clientMultiSelectFields;
        #endregion

        #region Properties
        public List<ListColumn> Columns
        {
            get
            {
                return m_Columns;
            }
            set
            {
                m_Columns = value;
            }
        }

        public bool DataLoadInProgress
        {
            get { return _dataLoadInProgress; }
            // True shows the WinForms wait cursor and turns off header clicks on the first field
            // layout; false restores both. The grid needs at least one field layout, or indexing
            // FieldLayouts[0] throws.
            set
            {
                if (value == true)
                {
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                    CriteriaResultsGrid.FieldLayouts[0].FieldSettings.LabelClickAction = LabelClickAction.Nothing;
                }
                else if (value == false)
                {
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                    CriteriaResultsGrid.FieldLayouts[0].FieldSettings.LabelClickAction = LabelClickAction.Default;
                }
            }
        }

        public string ExtraColumnName
        {
            get { return m_ExtraColumnName; }
            set { m_ExtraColumnName = value; }
        }

        /// <summary>
        /// Write-only; the value goes straight to the grid, and the window keeps no copy.
        /// </summary>
        public IEnumerable DataSource
        {
            set
            {
                CriteriaResultsGrid.DataSource = value;
            }
        }

        public ListSortDirection SortDirection
        {
            set
            {
                m_SortDirection = value;
            }
        }

        public string SortMember
        {
            // With no member set, index 1 is returned; in a layout that has both checkbox fields
            // that is the AdditionalColumn field. The layout needs at least two fields, and a set
            // member is checked by FetchSortMemberValue.
            get
            {
                if (CriteriaResultsGrid.FieldLayouts[0].Fields.Count > 0)
                {
                    if (string.IsNullOrEmpty(m_SortMember))
                    {
                        return CriteriaResultsGrid.FieldLayouts[0].Fields[1].Name.ToString();
                    }
                    return FetchSortMemberValue();
                }
                return string.Empty;
            }
            set
            {
                m_SortMember = value;
            }
        }

        private bool? AutoGenerateFields
        {
            get { return CriteriaResultsGrid.FieldLayoutSettings.AutoGenerateFields; }
            set { CriteriaResultsGrid.FieldLayoutSettings.AutoGenerateFields = value; }
        }

        public string AdditionalColumn
        {
            get { return m_AdditionalColumn; }
            set { m_AdditionalColumn = value; }
        }

        #endregion

        #region Handler Area
        /// <summary>
        /// Raised with null from Window_Loaded, Clear All and filter deselection, and with
        /// moduleUserControl.getFilters() from the Run click.
        /// </summary>
        public delegate void LoadDataOnFilterHandler(XmlElement conditions);

        public delegate void MultiSelectDlgClosedEventHandler(object sender, MultiSelectDlgClosedEventArgs e);

        public delegate void ShowHelpEventHandler(object sender, EventArgs e);
        #endregion
        #region Events
        public event MultiSelectDlgClosedEventHandler DialogClosedEvent;

        public event LoadDataOnFilterHandler LoadDataOnFilter;

        public event ShowHelpEventHandler ShowHelpEvent;
        #endregion

        #region Private Methods

        /// <summary>
        /// Reached only through the public constructor, which chains here before storing the module
        /// and search data.
        /// </summary>
        private MultiSelect()
        {
            InitializeComponent();
            // Initialize list of columns for result grid
            m_Columns = new List<ListColumn>();
            btnHelp.Click += new RoutedEventHandler(btnHelp_Click);
            this.Loaded += new RoutedEventHandler(MultiSelect_Loaded);
            this.Closing += new System.ComponentModel.CancelEventHandler(MultiSelect_Closing);
            KeyDown += new KeyEventHandler(MultiSelect_KeyDown);
            this.criteriaRun.IsEnabledChanged += new DependencyPropertyChangedEventHandler(criteriaRun_IsEnabledChanged);
        }

        /// <summary>
        /// Forces IsEnabled back to !isRun whenever it changes. For example, enabling Run during a
        /// load is reverted to false. The re-set raises this event once more, but the value then
        /// already matches, so the loop stops.
        /// </summary>
        void criteriaRun_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            this.criteriaRun.IsEnabled = isRun == false ? true : false;
        }

        /// <summary>
        /// isRun must be cleared before IsEnabled is set to true; otherwise
        /// criteriaRun_IsEnabledChanged would switch the button straight back off.
        /// </summary>
        public void DataLoadCompleted()
        {
            isRun = false;
            criteriaRun.IsEnabled = true;
        }

        /// <summary>
        /// F1 goes through the same path as the Help button, so both raise ShowHelpEvent with this
        /// window as sender.
        /// </summary>
        private void MultiSelect_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.F1)
            {
                this.btnHelp_Click(sender, e);
            }
        }

        private void btnHelp_Click(object sender, RoutedEventArgs e)
        {
            if (ShowHelpEvent != null)
            {
                ShowHelpEvent(this, new EventArgs());
            }
        }

        /// <summary>
        /// MultiSelect_Unloaded raises the same event with the same arguments, so a subscriber may
        /// be called from both.
        /// </summary>
        private void MultiSelect_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (DialogClosedEvent != null)
                DialogClosedEvent(this, new MultiSelectDlgClosedEventArgs(m_ButtonClicked, GetSelectedItems()));
        }

        public MultiSelect(MultiSelectModule moduleName, object quickSearchData)
            : this()
        {
            m_ModuleName = moduleName;
            m_QuickSearchData = quickSearchData;
        }

        /// <summary>
        /// The filter panel is created and hooked before the first load. The initial load passes no
        /// conditions, then the placeholder row is hidden and the result buttons start disabled
        /// whatever the record count.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if (m_ModuleName.Equals(MultiSelectModule.Client) || m_ModuleName.Equals(MultiSelectModule.Project))
            {
                // Loads Client Multi Select Fields User Control
                clientMultiSelectFields = new ClientMultiSelectFields(m_QuickSearchData);
                skpQuickFilterControl.Children.Add(clientMultiSelectFields);
                clientMultiSelectFields.HorizontalAlignment = HorizontalAlignment.Left;
                clientMultiSelectFields.OnComboBoxSelectionChange += new ClientMultiSelectFields.ComboBoxSelectionChange(clientMultiSelectFields_OnComboBoxSelectionChange);
                // Assigns to Module User control reference
                moduleUserControl = clientMultiSelectFields;
            }

            if (LoadDataOnFilter != null)
            {
                LoadDataOnFilter(null);
            }
            HideEmptyRow();
            this.btnAddResults.IsEnabled = false;
            this.btnReplaceAll.IsEnabled = false;

        }

        #region Result Criteria Grid Events

        private void Field_ToolTipOpening(object sender, ToolTipEventArgs e)
        {
            //Suppress the default tool-tip
            e.Handled = true;
        }
        /// <summary>
        /// Holds the most recently loaded header checkbox. Both checkbox fields use the same header
        /// style, so more than one may load; each new one first copies the previous one's state.
        /// </summary>
        private CheckBox headerCheckBox;
        /// <summary>
        /// attaches checkbox to the column header
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HeaderCheckbox_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                if (sender != null)
                {
                    if (headerCheckBox != null)
                    {
                        (sender as CheckBox).IsChecked = headerCheckBox.IsChecked;
                    }
                    headerCheckBox = sender as CheckBox;
                }

            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Trigger when the header is checked 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HeaderCheckBox_Changed(object sender, RoutedEventArgs e)
        {
            // A null IsChecked (the indeterminate state) converts to false, so indeterminate
            // unchecks every row. The value is written as "True"/"False" into every record, the
            // collapsed placeholder included, and each record is cast to DataRecord.
            try
            {
                if (sender != null)
                {
                    bool value = Convert.ToBoolean((sender as CheckBox).IsChecked);
                    foreach (var item in CriteriaResultsGrid.Records)
                    {
                        (item as DataRecord).Cells[m_AdditionalColumn].Value = value.ToString();
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Triggers when row check is checked 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CellCheckBox_Changed(object sender, RoutedEventArgs e)
        {
            try
            {
                if (sender != null)
                {
                    bool value = Convert.ToBoolean((sender as CheckBox).IsChecked);

                    // The value goes to the grid's active record, not to a record looked up from
                    // the sender checkbox.
                    if (CriteriaResultsGrid.ActiveRecord != null && CriteriaResultsGrid.ActiveRecord.Index > -1)
                    {
                        (CriteriaResultsGrid.ActiveRecord as DataRecord).Cells[m_AdditionalColumn].Value = value.ToString();
                    }
                    // Recomputes the header's three states from the row cells. With 5 records and
                    // 2 reading "True" the header becomes null (indeterminate), with 5 it becomes
                    // true, and with 0 false. Records.Count includes the placeholder row.
                    int checkedRecords = 0;
                    // To check whether the header check box status should be made check
                    if (headerCheckBox != null)
                    {
                        foreach (var item in CriteriaResultsGrid.Records)
                        {
                            if (((item as DataRecord).Cells[m_AdditionalColumn].Value != null)
                              && (((item as DataRecord).Cells[m_AdditionalColumn].Value.ToString()).Equals("True")) == true)
                            {
                                checkedRecords = checkedRecords + 1;
                            }
                        }

                        if (checkedRecords > 0)
                        {
                            if (checkedRecords == CriteriaResultsGrid.Records.Count)
                            {
                                headerCheckBox.IsChecked = true;
                            }
                            else
                            {
                                headerCheckBox.IsChecked = null;
                            }
                        }
                        else
                        {
                            headerCheckBox.IsChecked = false;
                        }
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion

        /// <summary>
        /// Click event of the Run Button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void QuickSelectionCriteriaRun_Click(object sender, RoutedEventArgs e)
        {
            // Both a subscriber and a filter panel are required, so the Run click is ignored for
            // modules without a panel.
            e.Handled = true;
            if (LoadDataOnFilter != null && moduleUserControl != null)
            {
                if (isRun == false)
                {
                    // The flag is set before disabling so the IsEnabledChanged handler keeps the
                    // button off. LoadDataOnFilter runs synchronously, and the button checks below
                    // use the record count at its return.
                    isRun = true;
                    criteriaRun.IsEnabled = false;
                    LoadDataOnFilter(moduleUserControl.getFilters());
                    HideEmptyRow();
                    // Record 0 is the hidden placeholder. For example, 3 records mean 2 real rows
                    // and enable the buttons, while 1 record means none and disables them.
                    if (CriteriaResultsGrid.Records.Count > 1)
                    {
                        this.btnAddResults.IsEnabled = true;
                        this.btnReplaceAll.IsEnabled = true;
                    }
                    else
                    {
                        this.btnAddResults.IsEnabled = false;
                        this.btnReplaceAll.IsEnabled = false;
                    }
                }
            }
        }
        /// <summary>
        /// Data loaded completed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MultiSelect_EnableRun(object sender, EventArgs e)
        {
            // Only the flag is cleared here; criteriaRun.IsEnabled is not set, unlike in
            // DataLoadCompleted.
            isRun = false;
            HideEmptyRow();
            if (CriteriaResultsGrid.Records.Count > 1)
            {
                this.btnAddResults.IsEnabled = true;
                this.btnReplaceAll.IsEnabled = true;
            }
            else
            {
                this.btnAddResults.IsEnabled = false;
                this.btnReplaceAll.IsEnabled = false;
            }

        }
        /// <summary>
        /// Click event of the Clear All Button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void QuickSelectionCriteriaClearAll_Click(object sender, RoutedEventArgs e)
        {
            // Needs the Client/Project filter panel and a LoadDataOnFilter subscriber, since
            // neither is null-checked here.
            clientMultiSelectFields.clearAllFilterCriteria();
            // Invokes parent event to clear all the filtered data
            LoadDataOnFilter(null);
            HideEmptyRow();
            this.btnAddResults.IsEnabled = false;
            this.btnReplaceAll.IsEnabled = false;
        }

        private void MultiSelect_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // The default result stays Cancel unless a result button overwrites it before
                // Close.
                m_ButtonClicked = MultiSelectDialog.Buttons.Cancel;

            }
            catch (Exception)
            {
                throw;
            }
        }
        private void MultiSelect_Unloaded(object sender, RoutedEventArgs e)
        {
            try
            {
                if (DialogClosedEvent != null)
                    DialogClosedEvent(this, new MultiSelectDlgClosedEventArgs(m_ButtonClicked, GetSelectedItems()));

            }
            catch (Exception)
            {
                throw;
            }
        }

        #region XamDataGrid [Result Criteria Grid]

        /// <summary>
        /// Does nothing while Columns is empty. Otherwise the fields are ordered as the collapsed
        /// ExtraColumnName field, the AdditionalColumn checkbox field, then one field per
        /// ListColumn. The checkbox pair is added only when the header style resolves to non-null.
        /// </summary>
        public void GenerateFieldLayoutForResultCriteriaGrid()
        {
            if (m_Columns.Count > 0)
            {
                Infragistics.Windows.DataPresenter.FieldLayout fieldLayoutNames = new Infragistics.Windows.DataPresenter.FieldLayout();
                Infragistics.Windows.DataPresenter.Field newField = null;

                Style headerCheckBoxStyle = (Style)CriteriaResultsGrid.FindResource("HeaderCheckboxStyle");
                Style cellCheckBoxStyle = (Style)CriteriaResultsGrid.FindResource("CellCheckboxStyle");
                if (headerCheckBoxStyle != null)
                {
                    // Adds hidden and display check box columns for tracking check/uncheck actions
                    newField = new Field();
                    newField.Name = m_ExtraColumnName;

                    // Both checkbox fields get a 40-wide label and a 10-wide cell; only the first
                    // is collapsed.
                    newField.Settings.LabelWidth = 40;
                    newField.Settings.CellWidth = 10;
                    newField.Visibility = Visibility.Collapsed;
                    newField.Settings.LabelPresenterStyle = headerCheckBoxStyle;
                    newField.Settings.EditorStyle = cellCheckBoxStyle;
                    fieldLayoutNames.Fields.Add(newField);
                    // Adds the column check box
                    newField = new Field();
                    newField.Name = m_AdditionalColumn;

                    newField.Settings.LabelWidth = 40;
                    newField.Settings.CellWidth = 10;
                    newField.Settings.LabelPresenterStyle = headerCheckBoxStyle;
                    newField.Settings.EditorStyle = cellCheckBoxStyle;
                    fieldLayoutNames.Fields.Add(newField);
                }

                foreach (ListColumn column in m_Columns)
                {
                    newField = new Infragistics.Windows.DataPresenter.Field();
                    // ColumnWidth is nullable; null leaves the grid's default cell width.
                    if (column.ColumnWidth != null)
                    {
                        newField.Settings.CellWidth = (double)column.ColumnWidth;
                    }
                    newField.Name = column.ColumnName;
                    newField.Label = column.Caption;
                    // List columns are read-only, and a click selects the cell; only the checkbox
                    // fields take edits.
                    newField.Settings.CellClickAction = CellClickAction.SelectCell;
                    newField.Settings.AllowEdit = false;
                    newField.Visibility = column.Visible ? Visibility.Visible : Visibility.Collapsed;
                    fieldLayoutNames.Fields.Add(newField);
                }

                // Clearing first makes the new layout index 0, which DataLoadInProgress,
                // SortMember and ApplyDefaultSorting all read.
                CriteriaResultsGrid.FieldLayouts.Clear();
                CriteriaResultsGrid.FieldLayouts.Add(fieldLayoutNames);
            }
        }

        private void ApplyDefaultSorting()
        {
            // Adds a sort description instead of replacing SortedFields, so each call appends one
            // more sort on the first layout.
            if (CriteriaResultsGrid.FieldLayouts.Count > 0)
            {
                Infragistics.Windows.DataPresenter.FieldSortDescription sort = new Infragistics.Windows.DataPresenter.FieldSortDescription();
                sort.FieldName = SortMember;
                sort.Direction = m_SortDirection;
                CriteriaResultsGrid.FieldLayouts[0].SortedFields.Add(sort);
            }
        }

        /// <summary>
        /// Each record is cast to DataRecord. Results keep grid record order.
        /// </summary>
        private ArrayList GetSelectedItems()
        {
            ArrayList arlist = new ArrayList();
            ArrayList selectedItems = new ArrayList();
            // Every record is scanned except the hidden empty row. Only rows whose
            // AdditionalColumn cell reads "True" are returned as DataRecord objects.
            foreach (var item in CriteriaResultsGrid.Records)
            {
                if ((item as DataRecord).Visibility != Visibility.Collapsed
                  && (((item as DataRecord).Cells[m_AdditionalColumn].Value) != null)
                  && (((item as DataRecord).Cells[m_AdditionalColumn].Value.ToString()).Equals("True")) == true)
                {
                    arlist.Add((item as DataRecord).Index);
                    selectedItems.Add((item as DataRecord));
                }
            }
            return selectedItems;
        }

        #endregion

        private void clientMultiSelectFields_OnComboBoxSelectionChange(bool isRunEnabled)
        {
            // Both settings pass through the IsEnabledChanged handler, which resets criteriaRun to
            // !isRun. For example, false while no run is pending is turned back to true, while
            // criteriaClearAll keeps the passed value.
            criteriaRun.IsEnabled = isRunEnabled;
            criteriaClearAll.IsEnabled = isRunEnabled;
            // No filter selected turns both buttons off. The grid is reloaded with no
            // conditions and the result buttons are disabled.
            if (!isRunEnabled)
            {
                LoadDataOnFilter(null);
                HideEmptyRow();
                this.btnAddResults.IsEnabled = false;
                this.btnReplaceAll.IsEnabled = false;
            }
        }

        private void btnReplaceAll_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Close raises Closing, which sends ReplaceAll and the checked rows to
                // DialogClosedEvent.
                m_ButtonClicked = MultiSelectDialog.Buttons.ReplaceAll;
                this.Close();
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Same close path as the other buttons, but it reports Cancel.
                m_ButtonClicked = MultiSelectDialog.Buttons.Cancel;
                this.Close();
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void btnAddResults_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Close raises Closing, which sends AddResults and the checked rows to
                // DialogClosedEvent.
                m_ButtonClicked = MultiSelectDialog.Buttons.AddResults;
                this.Close();
            }

            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Hides the empty row of the criteria result grid when there is data to be shown
        /// </summary>
        private void HideEmptyRow()
        {
            // Record 0 is not checked for emptiness; it is collapsed whenever any record exists,
            // and GetSelectedItems then skips it.
            if (CriteriaResultsGrid.Records != null && CriteriaResultsGrid.Records.Count > 0)
            {
                CriteriaResultsGrid.Records[0].Visibility = Visibility.Collapsed;

            }
        }
        /// <summary>
        /// Fetches the sort member available in the data source
        /// </summary>
        /// <returns>Sort member value</returns>
        private string FetchSortMemberValue()
        {
            try
            {
                // The lookup is used only as a check; any exception from it becomes an
                // ArgumentException with CommonMessages.GaldalinCustom240, and on success the
                // stored name is returned.
                Field testmember = CriteriaResultsGrid.FieldLayouts[0].Fields[m_SortMember];
                return m_SortMember;
            }
            catch (Exception)
            {
                throw new ArgumentException(CommonMessages.GaldalinCustom240);
            }
        }

        #endregion

        #region IDispose Implementation

        /// <summary>
        /// Public implementation of Dispose pattern callable by consumers. 
        /// </summary>
        public void Dispose()
        {
            // Finalization is suppressed because Dispose(true) has already done the cleanup.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Protected implementation of Dispose pattern. 
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // With disposing false no handlers are detached, but the flag is still set. Each -=
            // with a new delegate works because delegates compare equal by target and method,
            // which removes the four handlers attached in the constructor.
            if (!_disposed)
            {
                if (disposing)
                {
                    // Free any other managed objects here. 
                    btnHelp.Click -= new RoutedEventHandler(btnHelp_Click);
                    this.Loaded -= new RoutedEventHandler(MultiSelect_Loaded);
                    this.Closing -= new System.ComponentModel.CancelEventHandler(MultiSelect_Closing);
                    this.KeyDown -= new KeyEventHandler(MultiSelect_KeyDown);

                }

                _disposed = true;
            }
        }

        #endregion 
    }
}
