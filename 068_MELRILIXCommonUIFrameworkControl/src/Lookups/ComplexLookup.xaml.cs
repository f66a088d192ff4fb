/*
 * Extends the base Lookup with three kinds of row filtering, all driven from the filter button's
 * context menu and the column header icons: office and status menus, per-column auto filters
 * picked from a popup, and an advanced filter dialog. In synchronous mode the choices become a
 * filter expression through CreateFilterString and the grid is rebound with BindData. When
 * LoadAsync is set, reloading is handed to the LoadComplexLookupGrid handlers, and office and
 * status choices hide grid records instead. The state these paths share is m_AutoFilters,
 * m_AdvanceFilters, officeStatusFilterData and m_OfficeStatusFilterString. Stored copies are read
 * and written through static methods found by reflection on GetHelperType, under keys from
 * GetPersistenceKey, either on load and unload or on every change.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Xml;
using Melrilix.Galdalin.ResourceLibrary;
using MELRILIX.CommonUIFramework.Controls.Lookups.Helper;
using Infragistics.Windows.DataPresenter;
using Infragistics.Windows.DataPresenter.Events;
using Infragistics.Windows.Controls;
using Infragistics.Windows.Editors;
using System.Security;
using System.Diagnostics.CodeAnalysis;
using System.Text;

#region ComplexLookup

namespace MELRILIX.CommonUIFramework.Controls.Lookups
{
    /// <summary>
    /// Interaction logic for ComplexLookup.xaml
    /// </summary>
    public partial class ComplexLookup : Lookup
    {
        #region Declarations

        /// <summary>
        /// Selects which part of the state SaveFiltersPersistence writes. None writes every part:
        /// office/status, advanced criteria when changed, column criteria and sort.
        /// OfficeStatusFilter, AdvanceFilter and AutoFilter each write only their own part. The
        /// sort field is written only for None.
        /// </summary>
        private enum m_FilterType
        {
            None = 0,
            OfficeStatusFilter,
            AdvanceFilter,
            AutoFilter
        }

        public delegate void OfficeStatusEventHandler(object sender, OfficeStatusSelectionChangedEventArgs e);
        public delegate void LoadGridEventHandler();
        /// <summary>
        /// The flag of this delegate is passed as true by AdvanceFilterApply_Click when the
        /// advanced filter is switched off in async mode.
        /// </summary>
        public delegate void LoadGridOnConditionEventHandler(bool HasFilter);
        public delegate void SaveViewEventHander(XmlElement element);

        /// <summary>
        /// Column the auto filter popup is working on. AutoFilterIcon_Click fills its caption,
        /// column name and data type from the clicked header icon. AutoFilter_SelectionChanged and
        /// DisplayCustomFilterDialog read it, so it must be set before the popup list is used.
        /// </summary>
        private ListColumn m_AutoFilterField = new ListColumn();
        /// <summary>
        /// Trailing " AND column in (...)" clauses for the office and status choice, rebuilt from
        /// empty on each ChangeFilterSelection call. CreateFilterString appends it after the auto
        /// filter group, so it also narrows the value list that GetFieldItems offers in the auto
        /// filter popup.
        /// </summary>
        private string m_OfficeStatusFilterString = string.Empty;
        /// <summary>
        /// Current office and status choice: the lists of selected headers and the two all-selected
        /// flags. ChangeFilterSelection replaces both lists on every change, and
        /// LoadFiltersPersisted may swap the whole object for the stored copy. The object itself is
        /// what RefreshDataSource and OfficeStatusFilterSelectionChanged receive.
        /// </summary>
        private OfficeStatusSelectionChangedEventArgs officeStatusFilterData = new OfficeStatusSelectionChangedEventArgs();
        /// <summary>
        /// Column criteria whose FieldName holds the column caption, not the column name;
        /// CreateFilterString maps the caption back through Columns. Entries for one caption stay
        /// next to each other, because every change removes that caption's entries and appends the
        /// new ones at the end. CreateFilterString joins only adjacent entries of the same caption
        /// into one group.
        /// </summary>
        internal List<FilterCriteria> m_AutoFilters = new List<FilterCriteria>();
        /// <summary>
        /// Advanced filter criteria. They are replaced as a whole when the synchronous dialog
        /// returns and when stored state is loaded. The dialog itself edits deep copies, so
        /// cancelling it leaves this list untouched.
        /// </summary>
        internal List<AdvanceFilterCriteria> m_AdvanceFilters = new List<AdvanceFilterCriteria>();
        /// <summary>
        /// This class reads it only as the guard in AdvanceFilterApply_Click. While it is empty,
        /// toggling the apply item in synchronous mode changes the check mark but does not rebind.
        /// </summary>
        internal string m_AdvanceFiltersString = string.Empty;

        #endregion

        #region Dependency properties

        /// <summary>
        /// Each boolean property with a coerce callback here returns UnsetValue when the new value
        /// equals the current one. Assigning the same value again is therefore rejected, and the
        /// changed callback, which inserts or removes context menu items, runs only on a real
        /// change.
        /// </summary>
        private static readonly DependencyProperty IsOfficeFilterEnabledProperty =
       DependencyProperty.Register("IsOfficeFilterEnabled",
            typeof(bool), typeof(ComplexLookup),
            new FrameworkPropertyMetadata(
                false, new PropertyChangedCallback(OnOfficeFilterEnabledChanged),
                new CoerceValueCallback(CoerceOfficeFilterEnabled)));

        private static readonly DependencyProperty IsStatusFilterEnabledProperty =
       DependencyProperty.Register("IsStatusFilterEnabled",
            typeof(bool), typeof(ComplexLookup),
            new FrameworkPropertyMetadata(
                false, new PropertyChangedCallback(OnStatusFilterEnabledChanged),
                new CoerceValueCallback(CoerceStatusFilterEnabled)));

        private static readonly DependencyProperty IsAddItemEnabledProperty =
       DependencyProperty.Register("IsAddItemEnabled",
            typeof(bool), typeof(ComplexLookup),
            new FrameworkPropertyMetadata(
                false, new PropertyChangedCallback(OnAddItemEnabledChanged),
                new CoerceValueCallback(CoerceAddItemEnabled)));

        private static readonly DependencyProperty IsEditItemEnabledProperty =
       DependencyProperty.Register("IsEditItemEnabled",
            typeof(bool), typeof(ComplexLookup),
            new FrameworkPropertyMetadata(
                false, new PropertyChangedCallback(OnEditItemEnabledChanged),
                new CoerceValueCallback(CoerceEditItemEnabled)));

        /// <summary>
        /// Both list properties coerce null to a new empty list. The getters used by the changed
        /// callbacks and by the enable callbacks therefore hand AddSubMenuItems a list rather than
        /// null.
        /// </summary>
        private static readonly DependencyProperty OfficeListProperty =
            DependencyProperty.Register("OfficeList",
                typeof(List<string>), typeof(ComplexLookup),
                new FrameworkPropertyMetadata(
                    null, new PropertyChangedCallback(OnOfficeListChanged),
                    new CoerceValueCallback(CoerceOfficeList)));

        private static readonly DependencyProperty StatusListProperty =
           DependencyProperty.Register("StatusList",
               typeof(List<string>), typeof(ComplexLookup),
               new FrameworkPropertyMetadata(
                   null, new PropertyChangedCallback(OnStatusListChanged),
                   new CoerceValueCallback(CoerceStatusList)));

        /// <summary>
        /// Defaults to true. When false, LoadFiltersPersisted and SaveFiltersPersistence do
        /// nothing; DeletePersistedFilters does not check it.
        /// </summary>
        private static readonly DependencyProperty IsFilterPersistenceEnabledProperty =
          DependencyProperty.Register("IsFilterPersistenceEnabled",
               typeof(bool), typeof(ComplexLookup), new FrameworkPropertyMetadata(true));

        /// <summary>
        /// Defaults to false: state is saved on Unloaded, on disabling and when the data source is
        /// replaced, and loaded on Loaded and when a new data source arrives. When true, each
        /// filter change saves only its own part at once, and stored state is reloaded when the
        /// filter button is clicked, through OnChangeFilterPersistence.
        /// </summary>
        private static readonly DependencyProperty IsFilterPersistedOnChangeProperty =
        DependencyProperty.Register("IsFilterPersistedOnChange",
             typeof(bool), typeof(ComplexLookup), new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Column used by the office filter. It is matched as a column name in m_DataSource and as
        /// a field key in the grid's first field layout. FilterContextMemu matches the same value
        /// against column captions, so in async mode the name and the caption both have to match
        /// it.
        /// </summary>
        private static readonly DependencyProperty OfficeMemberProperty =
            DependencyProperty.Register("OfficeMember",
                typeof(string), typeof(ComplexLookup));

        /// <summary>
        /// Status counterpart of OfficeMember, matched in the same three ways.
        /// </summary>
        private static readonly DependencyProperty StatusMemberProperty =
            DependencyProperty.Register("StatusMember",
                typeof(string), typeof(ComplexLookup));

        public static readonly DependencyProperty InplaceErrorMessageProperty =
          DependencyProperty.Register("InplaceErrorMessage", typeof(string),
          typeof(ComplexLookup));

        /// <summary>
        /// Changing this runs SetErrorMessage, which attaches InplaceErrorMessage to the find box
        /// and validates it at once.
        /// </summary>
        public static readonly DependencyProperty ShowInplaceErrorProperty =
          DependencyProperty.Register("ShowInplaceError",
                          typeof(bool), typeof(ComplexLookup),
                          new FrameworkPropertyMetadata(
                              new PropertyChangedCallback(SetErrorMessage)));

        public string InplaceErrorMessage
        {
            get { return (string)GetValue(InplaceErrorMessageProperty); }
            set { SetValue(InplaceErrorMessageProperty, value); }
        }

        public bool ShowInplaceError
        {
            get { return (bool)GetValue(ShowInplaceErrorProperty); }
            set { SetValue(ShowInplaceErrorProperty, value); }
        }

        #endregion

        #region Public properties    

        public LookupHelper.CollectionType CollectionType { get; set; }
        /// <summary>
        /// Set by LoadFiltersPersisted once its conditions pass. SaveFiltersPersistence writes
        /// nothing until it is true, so a control that never read its stored state cannot overwrite
        /// that state with defaults.
        /// </summary>
        private bool m_isFilterLoaded = false;

        public bool IsFilterPersistenceEnabled
        {
            get { return ((bool)GetValue(IsFilterPersistenceEnabledProperty)); }
            set { SetValue(IsFilterPersistenceEnabledProperty, value); }
        }

        public string OfficeMember
        {
            get { return ((string)GetValue(OfficeMemberProperty)); }
            set { SetValue(OfficeMemberProperty, value); }
        }

        public string StatusMember
        {
            get { return ((string)GetValue(StatusMemberProperty)); }
            set { SetValue(StatusMemberProperty, value); }
        }

        public bool IsFilterPersistedOnChange
        {
            get { return ((bool)GetValue(IsFilterPersistedOnChangeProperty)); }
            set { SetValue(IsFilterPersistedOnChangeProperty, value); }
        }

        public bool IsAddItemEnabled
        {
            get { return ((bool)GetValue(IsAddItemEnabledProperty)); }
            set { SetValue(IsAddItemEnabledProperty, value); }
        }

        public bool IsEditItemEnabled
        {
            get { return ((bool)GetValue(IsEditItemEnabledProperty)); }
            set { SetValue(IsEditItemEnabledProperty, value); }
        }

        public bool IsOfficeFilterEnabled
        {
            get { return ((bool)GetValue(IsOfficeFilterEnabledProperty)); }
            set { SetValue(IsOfficeFilterEnabledProperty, value); }
        }

        public bool IsStatusFilterEnabled
        {
            get { return ((bool)GetValue(IsStatusFilterEnabledProperty)); }
            set { SetValue(IsStatusFilterEnabledProperty, value); }
        }

        public List<string> OfficeList
        {
            get { return ((List<string>)GetValue(OfficeListProperty)); }
            set { SetValue(OfficeListProperty, value); }
        }

        public List<string> StatusList
        {
            get { return ((List<string>)GetValue(StatusListProperty)); }
            set { SetValue(StatusListProperty, value); }
        }

        private bool m_LoadAsync;
        /// <summary>
        /// Switches the control between its two modes. When false, filters are applied to
        /// m_DataSource by rebinding. When true, loading is left to the LoadComplexLookupGrid
        /// events and office/status choices only hide grid records. Setting it true also enables
        /// the filter button and anchors its menu; setting it false leaves the button as it was.
        /// </summary>
        public bool LoadAsync
        {
            get
            {
                return m_LoadAsync;
            }
            set
            {
                m_LoadAsync = value;
                if (value)
                {
                    btnFilter.IsEnabled = true;                    
                    btnFilter.ContextMenu.PlacementTarget = btnFilter;
                }
            }
        }

        /// <summary>
        /// Passed as is to the AdvanceFilterN constructor in async mode; this class reads it
        /// nowhere else.
        /// </summary>
        private Dictionary<int, List<string>> m_DataDictionary;
        public Dictionary<int, List<string>> DataDictionary
        {
            get { return m_DataDictionary; }
            set { m_DataDictionary = value; }
        }

        /// <summary>
        /// Write-only delegate, held until OpenAdvanceFilterDialog hooks it onto a new
        /// AdvanceFilterN dialog in async mode. The two delegates below are handled the same way.
        /// </summary>
        private AdvanceFilterN.GetPopUpValueByReferenceEventHandler m_GetPopupValueByReference;

        public AdvanceFilterN.GetPopUpValueByReferenceEventHandler GetPopupValueByReference
        {
            set { m_GetPopupValueByReference = value; }
        }

        private AdvanceFilterN.GetConditionsHandler m_GetConditionsOnDemand;
        public AdvanceFilterN.GetConditionsHandler GetConditionsOnDemand
        {
            set { m_GetConditionsOnDemand = value; }
        }

        /// <summary>
        /// Set when the synchronous advanced dialog returns criteria, and cleared after stored
        /// state is loaded for a new data source. SaveFiltersPersistence writes the advanced
        /// criteria only while it is true, so stored criteria nobody touched are not rewritten.
        /// </summary>
        private bool m_IsAdvanceFilterChanged = false;

        private AdvanceFilterN.GetRecordCount m_GetRecordCountOnDemand;
        public AdvanceFilterN.GetRecordCount GetRecordCountOnDemand
        {
            set { m_GetRecordCountOnDemand = value; }
        }

        /// <summary>
        /// Exposes the LookupGrid part under a public name; the setter replaces the part reference
        /// itself.
        /// </summary>
        public GALDALINDataGrid ComplexLookupGrid
        {
            get { return LookupGrid; }
            set { LookupGrid = value; }
        }

        #endregion

        #region Events
        // Event raised when a change the filter occurs.
        public event OfficeStatusEventHandler OfficeStatusFilterSelectionChanged;
        // Event raised when a Add/Edit operation (in receiver application) is completed and when the datasource needs to be refreshed.
        public event OfficeStatusEventHandler RefreshDataSource;
        /// <summary>
        /// Async-mode hook, raised to reload the grid with the saved advanced filter applied: on
        /// Loaded, after the async dialog returns, and when the apply item is checked.
        /// </summary>
        public event LoadGridEventHandler LoadComplexLookupGrid;
        /// <summary>
        /// Raised with true when the apply item is unchecked in async mode.
        /// </summary>
        public event LoadGridOnConditionEventHandler LoadComplexLookupGridNoConditions;

        /// <summary>
        /// Receives the XmlElement from AdvanceFilterN.GetFilterCriteria before the grid is
        /// reloaded. The async callback does nothing unless this event and LoadComplexLookupGrid
        /// both have handlers.
        /// </summary>
        public event SaveViewEventHander SaveComplexLookupView;

        #endregion

        #region constructor

        /// <summary>
        /// InitializeComponent must run first, because the named parts it creates are then copied
        /// into the fields the base Lookup works with: textboxFind, buttonDown, popData,
        /// LookupDataGrid and Rectngle. Alt+Down and Alt+Up become gestures for NewRoutedCommand.
        /// Handlers for loading, unloading, enabling, the grid and the find box are attached here,
        /// once per instance.
        /// </summary>
        public ComplexLookup()
        {
            try
            {
                InitializeComponent();
                NewRoutedCommand.InputGestures.Add(new KeyGesture(Key.Down, ModifierKeys.Alt));
                NewRoutedCommand.InputGestures.Add(new KeyGesture(Key.Up, ModifierKeys.Alt));
                textboxFind = txtFind;
                buttonDown = btnDown;
                popData = popupData;
                LookupDataGrid = LookupGrid;
                Rectngle = Rectangle;
                Loaded += ComplexLookup_Loaded;
                Unloaded += ComplexLookup_Unloaded;
                IsEnabledChanged += ComplexLookup_IsEnabledChanged;
                LookupGrid.ContextMenu = null;
                LookupGrid.FieldLayoutSettings.FilterUIType = FilterUIType.LabelIcons; //to hide the advance window

                //Remove select all column filter 
                LookupGrid.FieldSettings.AllowRecordFiltering = true;
                // Every record filter drop-down loses its first entry before it is shown. This
                // relies on the list always having at least one item.
                LookupGrid.RecordFilterDropDownPopulating += new EventHandler<RecordFilterDropDownPopulatingEventArgs>(LookupGrid_RecordFilterDropDownPopulating);
                LookupGrid.Loaded += new RoutedEventHandler(LookupGrid_Loaded);
                LookupGrid.RecordActivated += new EventHandler<Infragistics.Windows.DataPresenter.Events.RecordActivatedEventArgs>(LookupGrid_RecordActivated);
                LookupGrid.PreviewMouseDown += new MouseButtonEventHandler(LookupGrid_PreviewMouseDown);
                LookupGrid.Sorted += new EventHandler<Infragistics.Windows.DataPresenter.Events.SortedEventArgs>(LookupGrid_Sorted);
                txtFind.KeyUp += new KeyEventHandler(TxtFind_KeyUp);
                txtFind.PreviewKeyDown += new KeyEventHandler(TextBox_PreviewKeyDown);
                txtFind.TextChanged += new TextChangedEventHandler(TxtFind_TextChanged);
                LookupGrid.FieldSettings.CellClickAction = Infragistics.Windows.DataPresenter.CellClickAction.Default;
                txtFind.GotKeyboardFocus += new KeyboardFocusChangedEventHandler(TextBox_GotKeyboardFocus);
                PreviewLostKeyboardFocus += new KeyboardFocusChangedEventHandler(Lookup_PreviewLostKeyboardFocus);                                
                txtFind.GotMouseCapture += new MouseEventHandler(txtFind_GotMouseCapture);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Selecting the whole text when the find box captures the mouse lets a click start a fresh
        /// search instead of placing the caret.
        /// </summary>
        void txtFind_GotMouseCapture(object sender, MouseEventArgs e)
        {
            ((GALDALINTextBox)sender).SelectAll();
        }

        private void LookupGrid_RecordFilterDropDownPopulating(object sender, RecordFilterDropDownPopulatingEventArgs e)
        {
            e.DropDownItems.RemoveAt(0);
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// ComplexLookup loaded event event handler
        /// </summary>
        private void ComplexLookup_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // The data popup is kept at least 20 units narrower than the control. When Width
                // is unset it is NaN, so ActualWidth is used instead. Example: ActualWidth 300
                // gives MinWidth 280.
                popData.MinWidth = (double.IsNaN(this.Width) ? this.ActualWidth : this.Width) - 20;
                Load();
                // In synchronous mode, stored filters are loaded here only if a data source
                // already exists and saving is not per change; otherwise OnDataSourceChanged or
                // OnChangeFilterPersistence does the load. In async mode the apply item is checked
                // first, so the menu matches the filter that LoadComplexLookupGrid applies.
                if (!m_LoadAsync)
                {
                    // Load the office and status filter and complex lookup filter values from the persistence, if before the datasource is loaded.
                    if (DataSource != null && !IsFilterPersistedOnChange)
                    {
                        LoadFiltersPersisted();
                    }
                }
                else
                {
                    if (LoadComplexLookupGrid != null)
                    {
                        AdvanceFilterApply.IsChecked = true;
                        LoadComplexLookupGrid();
                    }
                }

                // Any top-level menu entry whose header text is exactly "Advanced Filter" is taken
                // out of the filter menu on load.
                if (btnFilter.ContextMenu.Items.Count > 0)
                {                    
                    for (int count = 0; count < btnFilter.ContextMenu.Items.Count; count++)
                    {
                        if (((MenuItem)btnFilter.ContextMenu.Items[count]).Header.ToString() == "Advanced Filter")
                        {
                            btnFilter.ContextMenu.Items.RemoveAt(count);
                        }
                    }
                }

                // With no items left the button would open an empty menu, so it is collapsed; it
                // stays visible while at least one item remains.
                if (btnFilter.ContextMenu.Items.Count == 0)
                {
                    btnFilter.Visibility = Visibility.Collapsed;
                }
                else
                {
                    btnFilter.Visibility = Visibility.Visible;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// ComplexLookup unloaded event handler
        /// </summary>
        private void ComplexLookup_Unloaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Save the office and status filter and complex lookup filter values to the persistence.
                if (!IsFilterPersistedOnChange)
                {
                    SaveFiltersPersistence(m_FilterType.None);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// IsEnabled already holds the new value when this runs, which LoadFiltersPersisted
        /// requires. Disabling saves the whole state whatever IsFilterPersistedOnChange says.
        /// Enabling reloads it, which also reapplies the filters and the sort.
        /// </summary>
        private void ComplexLookup_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if ((bool)e.NewValue)
            {
                LoadFiltersPersisted();
            }
            else
            {
                SaveFiltersPersistence(m_FilterType.None);
            }
        }

        /// <summary>
        /// Handler for click event anywhare in lookup grid.
        /// </summary>
        /// <param name="sender">Lookup grid</param>
        /// <param name="e">Mouse event</param>
        protected internal override void LookupGrid_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                base.LookupGrid_PreviewMouseDown(sender, e);
                // The column filter icons are Images, and AutoFilterIcon_Click toggles the
                // criteria popup itself. Clicks on an Image therefore leave the popup alone, while
                // any other click in the grid closes it.
                DependencyObject original = e.OriginalSource as DependencyObject;
                if (original != null && !(original is Image))
                {
                    popupAutoCriterias.IsOpen = false;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void BtnFilter_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // In per-change mode the stored filters are reloaded before the menu opens, so the
                // check marks match what was last saved.
                OnChangeFilterPersistence();
                btnFilter.ContextMenu.PlacementTarget = btnFilter;
                btnFilter.ContextMenu.IsOpen = true;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Event handler raised when advance filter dialog has a callback.
        /// </summary>
        private void AdvanceFilterDialog_CallBackEvent(object sender, EventArgs e)
        {
            try
            {
                // Synchronous dialog: its criteria replace m_AdvanceFilters, the changed flag lets
                // later saves include them, and the grid is rebound. In per-change mode only the
                // advanced part is saved.
                if (!m_LoadAsync)
                {
                    if (e != null && sender != null && ((AdvanceFilter)sender).FilterCriterias != null)
                    {
                        m_IsAdvanceFilterChanged = true;
                        m_AdvanceFilters.Clear();
                        m_AdvanceFilters.AddRange(((AdvanceFilter)sender).FilterCriterias);
                        BindData(true);
                        if (IsFilterPersistedOnChange)
                        {
                            SaveFiltersPersistence(m_FilterType.AdvanceFilter);
                        }
                    }
                }
                else
                {
                    // Async dialog: the criteria go to the host as XML, the host reloads the grid,
                    // and FilterContextMemu hides records again for the current office/status
                    // choice. The check mark then goes on the second child of the first top-level
                    // menu item, so that menu layout is assumed here.
                    if (SaveComplexLookupView != null && LoadComplexLookupGrid != null)
                    {
                        if (e != null && sender != null && sender is AdvanceFilterN)
                        {
                            AdvanceFilterN filterDialog = (AdvanceFilterN)sender;

                            //below lines for saving the filter content in database
                            SaveComplexLookupView(filterDialog.GetFilterCriteria());
                            LoadComplexLookupGrid();
                            FilterContextMemu();

                            //select the advance filter
                            var filterGroupItem = (MenuItem)((MenuItem)btnFilter.ContextMenu.Items[0]).Items[1];
                            filterGroupItem.IsChecked = true;
                        }
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void AdvanceFilterDialog_ShowHelpEvent(object sender, AdvanceFilter.HelpLink helpLinkClicked)
        {
            // Runs the static ShowHelp method found by reflection on GetHelperType, passing
            // WorkItem and one of two fixed help ids. The id is chosen by whether the clicked
            // link's value is zero. Nothing happens when the helper type or the method is missing.
            var strHelpId = string.Empty;
            if (GetHelperType != null)
            {
                if ((int)helpLinkClicked == 0)
                {
                    strHelpId = "10504";
                }
                else
                {
                    strHelpId = "10200";
                }

                var method = GetHelperType.GetMethod("ShowHelp");
                if (method != null)
                {
                    object[] parameters = { WorkItem, strHelpId };
                    method.Invoke(null, parameters);
                }
            }
        }

        private void AdvanceFilterDialog_ShowHelpEvent(object sender, AdvanceFilterN.HelpLink helpLinkClicked)
        {
            // Same lookup for the AdvanceFilterN dialog, whose HelpLink is a separate enum type.
            var strHelpId = string.Empty;
            if (GetHelperType != null)
            {
                if ((int)helpLinkClicked == 0)
                {
                    strHelpId = "10504";
                }
                else
                {
                    strHelpId = "10200";
                }

                var method = GetHelperType.GetMethod("ShowHelp");
                if (method != null)
                {
                    object[] parameters = { WorkItem, strHelpId };
                    method.Invoke(null, parameters);
                }
            }
        }

        private void AdvanceFilterDefine_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                OpenAdvanceFilterDialog();
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void AdvanceFilterApply_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (sender != null)
                {
                    // The menu item's check mark is toggled here by hand, and the new state
                    // decides what is loaded.
                    MenuItem item = sender as MenuItem;
                    if (item.IsChecked)
                    {
                        item.IsChecked = false;
                    }
                    else
                    {
                        item.IsChecked = true;
                    }
                    if (!m_LoadAsync)
                    {
                        // Synchronous mode rebinds only when an advanced filter string exists;
                        // this path does not read the check state.
                        if (!string.IsNullOrEmpty(m_AdvanceFiltersString))
                        {
                            BindData(true);
                        }
                    }
                    else
                    {
                        // Async mode: unchecking reloads without conditions and checking reloads
                        // with the saved filter. In both cases FilterContextMemu then applies the
                        // office/status hiding to the new records.
                        if ((!item.IsChecked) && (LoadComplexLookupGridNoConditions != null))
                        {
                            LoadComplexLookupGridNoConditions(true);
                        }
                        else if (item.IsChecked && LoadComplexLookupGrid != null)
                        {
                            LoadComplexLookupGrid();
                        }
                        FilterContextMemu();
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void OfficeStatusFilter_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (sender != null)
                {
                    MenuItem item = sender as MenuItem;
                    // The item's current state is flipped and passed on; ChangeFilterSelection
                    // sets the check mark itself.
                    if (!item.IsChecked)
                    {
                        ChangeFilterSelection(item, true);
                    }
                    else
                    {
                        ChangeFilterSelection(item, false);
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void ChangeFilterSelection(MenuItem menu, bool IsChecked)
        {
            // Each office/status submenu holds "All" at index 0, the separator added by
            // AddSubMenuItems at index 1, and its entries from index 2 on, which is why the loops
            // here start at 2. Choosing "All" unchecks every entry, and choosing an entry unchecks
            // "All". Both selection lists are then rebuilt from the menus, and a filter string is
            // built for the active mode.
            MenuItem parentItem = (MenuItem)menu.Parent;
            bool isAllSelected = false;

            //Handle 'All' menu item 
            if (menu.Header.Equals(CommonUIStrings.AllHeader))
            {
                //Mark all other items as not checked.
                for (int i = 2; i < parentItem.Items.Count; i++)
                {
                    ((MenuItem)parentItem.Items[i]).IsChecked = false;
                }
                isAllSelected = true;
            }
            else
            {
                if (((MenuItem)parentItem.Items.GetItemAt(0)).IsChecked)
                {
                    ((MenuItem)parentItem.Items.GetItemAt(0)).IsChecked = false;
                }
            }

            // The parent's Name decides whether the offices or the statuses all-selected flag is
            // set; the other flag keeps its old value.
            if (parentItem.Name.ToString().Equals("Office"))
            {
                officeStatusFilterData.IsAllOfficeSelected = isAllSelected;
            }
            else if (parentItem.Name.ToString().Equals("Status"))
            {
                officeStatusFilterData.IsAllStatusSelected = isAllSelected;
            }
            menu.IsChecked = IsChecked;

            //Populate the selected list
            officeStatusFilterData.SelectedOffices = new List<string>();
            officeStatusFilterData.SelectedStatuses = new List<string>();
            List<string> selectedItemsList = new List<string>();
            foreach (MenuItem item in btnFilter.ContextMenu.Items)
            {
                if (item.Name.ToString().Equals("Office") || item.Name.ToString().Equals("Status"))
                {
                    MenuItem subItem;
                    for (int i = 2; i < item.Items.Count; i++)
                    {
                        subItem = item.Items[i] as MenuItem;
                        if (((MenuItem)item.Items[0]).IsChecked)
                        {
                            selectedItemsList.Add(subItem.Header.ToString());
                        }
                        else if (subItem.IsChecked)
                        {
                            // Checked status headers are matched ignoring case and stored in one
                            // fixed spelling, which the status clause below switches on. A checked
                            // status with any other header is left out. Example: a header "ACTIVE"
                            // is stored as "Active".
                            if (item.Name.ToString().Equals("Status"))
                            {
                                switch (subItem.Header.ToString().ToUpper())
                                {
                                    case "ACTIVE":
                                        {
                                            selectedItemsList.Add("Active");
                                            break;
                                        }
                                    case "INACTIVE":
                                        {
                                            selectedItemsList.Add("Inactive");
                                            break;
                                        }
                                    case "TERMINATED":
                                        {
                                            selectedItemsList.Add("Terminated");
                                            break;
                                        }
                                    default:
                                        {
                                            break;
                                        }
                                }
                            }
                            else
                            {
                                selectedItemsList.Add(subItem.Header.ToString());
                            }
                        }
                    }
                    // The shared buffer is moved into the list for this menu and then cleared, so
                    // the next menu starts empty.
                    switch (item.Name.ToString())
                    {
                        case "Office":
                            {
                                officeStatusFilterData.SelectedOffices.AddRange(selectedItemsList);
                                selectedItemsList.Clear();
                                break;
                            }
                        case "Status":
                            {
                                officeStatusFilterData.SelectedStatuses.AddRange(selectedItemsList);
                                selectedItemsList.Clear();
                                break;
                            }
                    }
                }
            }
            // Rebuilt from empty, so clauses from an earlier selection never pile up.
            m_OfficeStatusFilterString = string.Empty;
            if (!m_LoadAsync)
            {
                // The office clause is added only when the office filter is on, the member names a
                // column of m_DataSource, "All" is not selected and at least one office is.
                // Example: OfficeMember "Region" with "North" and "South" checked gives " AND
                // Region in ('North','South')".
                if (IsOfficeFilterEnabled && !string.IsNullOrEmpty(this.OfficeMember) && m_DataSource.Columns.Contains(this.OfficeMember) && !officeStatusFilterData.IsAllOfficeSelected && officeStatusFilterData.SelectedOffices.Count > 0)
                {
                    m_OfficeStatusFilterString += " AND " + this.OfficeMember + " in (";
                    for (int i = 0; i < officeStatusFilterData.SelectedOffices.Count; i++)
                    {
                        if (officeStatusFilterData.SelectedOffices[i].Contains("'"))
                        {
                            // Any single quote in an office name is doubled before the name is
                            // put inside the quoted IN list. Without this, the quote would end the
                            // literal early and break the filter expression.
                            officeStatusFilterData.SelectedOffices[i] = officeStatusFilterData.SelectedOffices[i].Replace("'", "''");
                        }
                        // The last value closes the list with ")" and every earlier one ends with
                        // ",", so the list is well formed for any count from one up.
                        if (i.Equals(officeStatusFilterData.SelectedOffices.Count - 1))
                        {
                            m_OfficeStatusFilterString += "'" + officeStatusFilterData.SelectedOffices[i] + "')";
                        }
                        else
                        {
                            m_OfficeStatusFilterString += "'" + officeStatusFilterData.SelectedOffices[i] + "',";
                        }
                    }
                }
                // Same rule for statuses. Each known status turns into two quoted values, so one
                // checked status widens the IN list by two items.
                if (IsStatusFilterEnabled && !string.IsNullOrEmpty(this.StatusMember) && m_DataSource.Columns.Contains(this.StatusMember) && !officeStatusFilterData.IsAllStatusSelected && officeStatusFilterData.SelectedStatuses.Count > 0)
                {
                    m_OfficeStatusFilterString += " AND " + this.StatusMember + " in (";
                    for (int i = 0; i < officeStatusFilterData.SelectedStatuses.Count; i++)
                    {
                        string status = officeStatusFilterData.SelectedStatuses[i];
                        switch (status)
                        {
                            case "Active":
                                {
                                    // Each known status adds a second quoted value inside the same
                                    // list item. For example, "Active" becomes 'Active','A', so
                                    // one selection matches either stored form. Only the clause
                                    // gets the suffix; the entry in SelectedStatuses is kept as is.
                                    status += "','A";
                                    break;
                                }
                            case "Inactive":
                                {
                                    status += "','U";
                                    break;
                                }
                            case "Terminated":
                                {
                                    status += "','T";
                                    break;
                                }
                        }
                        if (i.Equals(officeStatusFilterData.SelectedStatuses.Count - 1))
                        {
                            m_OfficeStatusFilterString += "'" + status + "')";
                        }
                        else
                        {
                            m_OfficeStatusFilterString += "'" + status + "',";
                        }
                    }
                }
                // Rebinding is skipped when neither member is set, since then no clause could have
                // been added.
                if (!string.IsNullOrEmpty(this.OfficeMember) || !string.IsNullOrEmpty(this.StatusMember))
                {
                    BindData(true);
                }
            }
            else
            {
                // Async mode checks the member against the fields of the grid's first field layout
                // instead of the DataTable's columns. The string is still built, but here records
                // are narrowed by FilterContextMemu below, not by rebinding.
                if (IsOfficeFilterEnabled && !string.IsNullOrEmpty(this.OfficeMember) && 
                    LookupGrid.FieldLayouts[0].Fields.ContainsKey(this.OfficeMember) && 
                    !officeStatusFilterData.IsAllOfficeSelected && officeStatusFilterData.SelectedOffices.Count > 0)
                {
                    m_OfficeStatusFilterString += " AND " + this.OfficeMember + " in (";
                    for (int i = 0; i < officeStatusFilterData.SelectedOffices.Count; i++)
                    {
                        if (i.Equals(officeStatusFilterData.SelectedOffices.Count - 1))
                        {
                            m_OfficeStatusFilterString += "'" + officeStatusFilterData.SelectedOffices[i] + "')";
                        }
                        else
                        {
                            m_OfficeStatusFilterString += "'" + officeStatusFilterData.SelectedOffices[i] + "',";
                        }
                    }
                }
                if (IsStatusFilterEnabled && !string.IsNullOrEmpty(this.StatusMember) && LookupGrid.FieldLayouts[0].Fields.ContainsKey(this.StatusMember) && !officeStatusFilterData.IsAllStatusSelected && officeStatusFilterData.SelectedStatuses.Count > 0)
                {
                    m_OfficeStatusFilterString += " AND " + this.StatusMember + " in (";
                    for (int i = 0; i < officeStatusFilterData.SelectedStatuses.Count; i++)
                    {
                        string status = officeStatusFilterData.SelectedStatuses[i];
                        switch (status)
                        {
                            case "Active":
                                {
                                    status += "','A";
                                    break;
                                }
                            case "Inactive":
                                {
                                    status += "','U";
                                    break;
                                }
                            case "Terminated":
                                {
                                    status += "','T";
                                    break;
                                }
                        }
                        if (i.Equals(officeStatusFilterData.SelectedStatuses.Count - 1))
                        {
                            m_OfficeStatusFilterString += "'" + status + "')";
                        }
                        else
                        {
                            m_OfficeStatusFilterString += "'" + status + "',";
                        }
                    }
                }
                FilterContextMemu();
              
            }
        }

        private void AddEditItem_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                //Handle the Add/Edit Item
                if (sender != null && GetHelperType != null && WorkItem != null)
                {
                    // Calls the static LaunchAddEditOnFly method on GetHelperType with the lookup
                    // Type, the clicked item's Name ("Add" or "Edit"), WorkItem and the current
                    // text. Nothing happens when the helper type, WorkItem or the method is
                    // missing.
                    MethodInfo method = GetHelperType.GetMethod("LaunchAddEditOnFly");
                    if (method != null)
                    {
                        MenuItem item = sender as MenuItem;
                        object[] parameters;
                        //An empty or 'no selection' value is passed as empty text so that no duplicate entry is created.
                        if (SelectedValue != null)
                        {
                            if (SelectedValue.Equals(Guid.Empty) || Text.ToLower().Trim().Equals("no selection"))
                            {
                                parameters = new object[] { Type, item.Name, WorkItem, string.Empty };
                            }
                            else
                            {
                                parameters = new object[] { Type, item.Name, WorkItem, Text };
                            }
                        }
                        else
                        {
                            parameters = new object[] { Type, item.Name, WorkItem, Text };
                        }

                        // The reflected method's result is cast straight to string, so it must
                        // return a string or null.
                        var returnVal = (string)method.Invoke(null, parameters);

                        //Call refresh only the returns value (this means there is a new item and source needs a refresh)
                        if (!string.IsNullOrEmpty(returnVal) && RefreshDataSource != null)
                        {
                            RefreshDataSource(this, this.officeStatusFilterData);
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Any failure in the add/edit flow shows an error message box to the user and is
                // then rethrown to the caller.
                GALDALINMessageBox.Show(GALDALINMessageBoxType.Error, Melrilix.Galdalin.ResourceLibrary.CommonUIStrings.ErrorCaption, CommonMessages.GaldalinCustom231, null, false, GALDALINMessageBoxImage.Error);
                throw;
            }
        }

        /// <summary>
        /// Event Handler for RightClick for Filter
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">Mouse Event argument e.</param>
        private void FilterButton_RightClick(object sender, MouseButtonEventArgs e)
        {
            // Marking the event handled stops the right button press from being processed any
            // further.
            e.Handled = true;
        }

        /// <summary>
        /// Event Handler for Filter.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">Mouse Event argument e.</param>
        private void AutoFilterIcon_Click(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (e != null && sender != null)
                {
                    //Prevent the same click from firing Column Sorting (or will sort twice). 
                    e.Handled = true;
                    // The clicked icon sits in a DockPanel whose second child is a
                    // ContentPresenter holding the column caption. The caption is mapped to a
                    // column name through Columns, and a caption with no match leaves the popup
                    // closed.
                    var dockPanel = ((DockPanel)((Image)sender).Parent);
                    m_AutoFilterField.Caption = ((ContentPresenter)dockPanel.Children[1]).Content.ToString();
                    m_AutoFilterField.ColumnName = DataManipulation.GetFieldNameByCaption(Columns, m_AutoFilterField.Caption);
                    if (!string.IsNullOrEmpty(m_AutoFilterField.ColumnName))
                    {
                        // The data type comes from the grid's first field layout. It decides
                        // whether (Blank) and (Non-Blank) are offered, and it is stored with any
                        // criterion added for this column.
                        m_AutoFilterField.DataType = LookupGrid.FieldLayouts[0].Fields[m_AutoFilterField.ColumnName].DataType;
                        popupAutoCriterias.PlacementTarget = (Image)sender;
                        DisplayAutoFilters(m_AutoFilterField.ColumnName, m_AutoFilterField.DataType, m_AutoFilterField.Caption);
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Event Handler for AutoFilter SelectionChanged.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">Selection Changed Event argument e.</param>
        private void AutoFilter_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            bool isAutoFilterChanged = false;
            try
            {
                object m_SelectedValue = lstCriterias.SelectedValue;
                // GetFieldItems puts the special entries first. String and DateTime columns start
                // with (All), (Blank), (Non-Blank), (Custom); other columns start with (All),
                // (Custom). min is the index of (Custom) in either layout, so only selections at
                // or below it count as commands. A data value that reads "(All)" further down is
                // still filtered on as a value.
                int min = 3;
                // DisplayAutoFilters resets SelectedIndex to -1, which raises this event with a
                // null value; the null check ignores that case.
                if (m_SelectedValue != null)
                {
                    if (lstCriterias.Items[1].Equals("(Custom)"))
                    {
                        min = 1;
                    }
                    if (lstCriterias.SelectedIndex <= min)
                    {
                        switch (m_SelectedValue.ToString())
                        {
                            case "(All)":
                                RemoveCustomFilter(m_AutoFilterField.Caption);
                                isAutoFilterChanged = true;
                                break;

                            case "(Blank)":
                                RemoveCustomFilter(m_AutoFilterField.Caption);
                                AddCustomFilter(m_AutoFilterField.Caption, ComparisonOperators.Equals, string.Empty, m_AutoFilterField.DataType);
                                isAutoFilterChanged = true;
                                break;

                            case "(Non-Blank)":
                                RemoveCustomFilter(m_AutoFilterField.Caption);
                                AddCustomFilter(m_AutoFilterField.Caption, ComparisonOperators.DoesNotEqual, string.Empty, m_AutoFilterField.DataType);
                                isAutoFilterChanged = true;
                                break;

                            // (Custom) only opens the custom dialog. Nothing is rebound until
                            // CustomFilter_CallBackEvent returns criteria.
                            case "(Custom)":
                                DisplayCustomFilterDialog();
                                break;
                        }
                    }
                    else
                    {
                        // Any real value replaces this column's criteria with a single equality
                        // test. Example: choosing "Smith" for column "Name" leaves m_AutoFilters
                        // with one Name Equals "Smith" entry plus the criteria of the other
                        // columns.
                        RemoveCustomFilter(m_AutoFilterField.Caption);
                        AddCustomFilter(m_AutoFilterField.Caption, ComparisonOperators.Equals, lstCriterias.SelectedValue.ToString(), m_AutoFilterField.DataType);
                        isAutoFilterChanged = true;
                    }
                    // The popup closes after any non-null selection, including (Custom), whose own
                    // popup opens at the same target.
                    popupAutoCriterias.IsOpen = false;
                    if (isAutoFilterChanged)
                    {
                        BindData(true);
                        if (IsFilterPersistedOnChange)
                        {
                            SaveFiltersPersistence(m_FilterType.AutoFilter);
                        }
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Event handler raised when custom filter dialog has a callback.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">Callback event argument e.</param>
        private void CustomFilter_CallBackEvent(object sender, EventArgs e)
        {
            try
            {
                if (sender != null)
                {
                    ((Popup)((CustomFilter)sender).Parent).IsOpen = false;
                    List<FilterCriteria> filterCriterias = ((CustomFilter)sender).FilterCriterias;
                    if (filterCriterias != null)
                    {
                        RemoveCustomFilter(filterCriterias[0].FieldName);
                        m_AutoFilters.AddRange(filterCriterias);

                        BindData(true);
                        if (IsFilterPersistedOnChange)
                        {
                            SaveFiltersPersistence(m_FilterType.AutoFilter);
                        }
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        #region Lookup OfficeDPs/StatusDPs callback

        /// <summary>
        /// Returning UnsetValue for an unchanged value rejects the assignment, so
        /// OnOfficeFilterEnabledChanged never adds a second Office menu.
        /// </summary>
        private static object CoerceOfficeFilterEnabled(DependencyObject obj, object value)
        {
            ComplexLookup lookup = (ComplexLookup)obj;
            if ((bool)value == lookup.IsOfficeFilterEnabled)
            {
                return DependencyProperty.UnsetValue;
            }

            return value;
        }

        /// <summary>
        /// Same rule as CoerceOfficeFilterEnabled, guarding the Status menu.
        /// </summary>
        private static object CoerceStatusFilterEnabled(DependencyObject obj, object value)
        {
            ComplexLookup lookup = (ComplexLookup)obj;
            if ((bool)value == lookup.IsStatusFilterEnabled)
            {
                return DependencyProperty.UnsetValue;
            }

            return value;
        }

        /// <summary>
        /// Null becomes a fresh empty list. The changed callback still runs and clears the Office
        /// entries.
        /// </summary>
        private static object CoerceOfficeList(DependencyObject obj, object value)
        {
            if (value == null)
            {
                value = new List<string>();
            }
            return value;
        }

        private static object CoerceStatusList(DependencyObject obj, object value)
        {
            if (value == null)
            {
                value = new List<string>();
            }
            return value;
        }

        /// <summary>
        /// Same rule, guarding against a second Add item.
        /// </summary>
        private static object CoerceAddItemEnabled(DependencyObject obj, object value)
        {
            ComplexLookup lookup = (ComplexLookup)obj;
            if ((bool)value == lookup.IsAddItemEnabled)
            {
                return DependencyProperty.UnsetValue;
            }

            return value;
        }

        /// <summary>
        /// Same rule, guarding against a second Edit item.
        /// </summary>
        private static object CoerceEditItemEnabled(DependencyObject obj, object value)
        {
            ComplexLookup lookup = (ComplexLookup)obj;
            if ((bool)value == lookup.IsEditItemEnabled)
            {
                return DependencyProperty.UnsetValue;
            }

            return value;
        }

        private static void OnOfficeFilterEnabledChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            // Turning the filter on inserts an Office menu at index 1, after the first top-level
            // item, or appends it to an empty menu. The menu gets a checked "All" entry, then a
            // separator and the office entries. Turning the filter off removes the first top-level
            // item named "Office".
            ComplexLookup lookup = (ComplexLookup)sender;
            if ((bool)e.NewValue)
            {
                MenuItem officeItem = new MenuItem();
                officeItem.Name = "Office";
                officeItem.Header = CommonUIStrings.OfficeFilterHeader;
                //Insert always after 'All' option
                if (lookup.btnFilter.ContextMenu.Items.Count > 0)
                {
                    lookup.btnFilter.ContextMenu.Items.Insert(1, officeItem);
                }
                else
                {
                    lookup.btnFilter.ContextMenu.Items.Add(officeItem);
                }                

                MenuItem subItem = new MenuItem();
                subItem.Header = CommonUIStrings.AllHeader;
                subItem.IsChecked = true;
                subItem.Click += new RoutedEventHandler(lookup.OfficeStatusFilter_Click);
                officeItem.Items.Add(subItem);
                //add sub-menu items for the filters.
                lookup.AddSubMenuItems(officeItem, lookup.OfficeList);
            }
            else
            {
                for (int i = 0; i < lookup.btnFilter.ContextMenu.Items.Count; i++)
                {
                    if (((MenuItem)lookup.btnFilter.ContextMenu.Items.GetItemAt(i)).Name.Equals("Office"))
                    {
                        lookup.btnFilter.ContextMenu.Items.RemoveAt(i);
                        break;
                    }
                }
            }
        }

        private static void OnStatusFilterEnabledChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            // Status goes at index 2 when index 1 already holds the Office menu, and at index 1
            // otherwise, so Office always comes before Status.
            ComplexLookup lookup = (ComplexLookup)sender;
            if ((bool)e.NewValue)
            {
                MenuItem statusMenu = new MenuItem();
                statusMenu.Name = "Status";
                statusMenu.Header = CommonUIStrings.StatusFilterHeader;
                //Insert always after 'All' option and option after 'OfficeFilter'
                if (lookup.btnFilter.ContextMenu.Items.Count > 1)
                {
                    if (((MenuItem)lookup.btnFilter.ContextMenu.Items[1]).Name == "Office")
                    {
                        lookup.btnFilter.ContextMenu.Items.Insert(2, statusMenu);
                    }
                    else
                    {
                        lookup.btnFilter.ContextMenu.Items.Insert(1, statusMenu);
                    }
                }
                else
                {
                    lookup.btnFilter.ContextMenu.Items.Add(statusMenu);
                }
                
                MenuItem subItem = new MenuItem();
                subItem.Header = CommonUIStrings.AllHeader;
                subItem.IsChecked = true;
                subItem.Click += new RoutedEventHandler(lookup.OfficeStatusFilter_Click);
                statusMenu.Items.Add(subItem);
                //add sub-menu items for the filters.
                lookup.AddSubMenuItems(statusMenu, lookup.StatusList);
            }
            else
            {
                for (int i = 0; i < lookup.btnFilter.ContextMenu.Items.Count; i++)
                {
                    if (((MenuItem)lookup.btnFilter.ContextMenu.Items.GetItemAt(i)).Name.Equals("Status"))
                    {
                        lookup.btnFilter.ContextMenu.Items.RemoveAt(i);
                        break;
                    }
                }
            }
        }

        private static void OnOfficeListChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            // A new office list rebuilds the entries below "All". An empty list checks "All" again
            // and removes everything after it, the separator included. Once the control is loaded,
            // the previous selection is applied to the new entries, so offices still present stay
            // checked.
            ComplexLookup lookup = (ComplexLookup)sender;
            MenuItem officeItem = null;
            foreach (MenuItem item in lookup.btnFilter.ContextMenu.Items)
            {
                if (item.Name.Equals("Office"))
                {
                    officeItem = item;
                    break;
                }
            }
            if (officeItem != null)
            {
                if (lookup.OfficeList == null || lookup.OfficeList.Count == 0)
                {
                    //Determine the count and remove all sub-menu items except 'All' menu item.
                    int count = officeItem.Items.Count;
                    if (count > 0)
                    {
                        ((MenuItem)officeItem.Items[0]).IsChecked = true;
                        for (int i = 1; i < count; i++)
                        {
                            officeItem.Items.RemoveAt(1);
                        }
                    }
                }
                else
                {
                    lookup.AddSubMenuItems(officeItem, lookup.OfficeList);
                }

                if (lookup.IsLoaded)
                {
                    lookup.SelectOfficeStatus(officeItem, lookup.officeStatusFilterData.SelectedOffices);
                }
            }
        }

        private static void OnStatusListChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            // Status counterpart of OnOfficeListChanged, working on the Status menu and the
            // selected statuses.
            ComplexLookup lookup = (ComplexLookup)sender;
            MenuItem statusItem = null;
            foreach (MenuItem item in lookup.btnFilter.ContextMenu.Items)
            {
                if (item.Name.Equals("Status"))
                {
                    statusItem = item;
                    break;
                }
            }
            if (statusItem != null)
            {
                if (lookup.StatusList == null || lookup.StatusList.Count == 0)
                {
                    //Determine the count and remove all sub-menu items except 'All' menu item.
                    int count = statusItem.Items.Count;
                    if (count > 0)
                    {
                        ((MenuItem)statusItem.Items[0]).IsChecked = true;
                        for (int i = 1; i < count; i++)
                        {
                            statusItem.Items.RemoveAt(1);
                        }
                    }
                }
                else
                {
                    lookup.AddSubMenuItems(statusItem, lookup.StatusList);
                }
                if (lookup.IsLoaded)
                {
                    lookup.SelectOfficeStatus(statusItem, lookup.officeStatusFilterData.SelectedStatuses);
                }
            }
        }

        /// <summary>
        /// Selects the items in the filter sub menu items 
        /// </summary>
        /// <param name="menuItem"></param>
        /// <param name="selectedList"></param>
        private void SelectOfficeStatus(MenuItem menuItem, List<string> selectedList)
        {
            // "All" is checked first, then unchecked as soon as one entry's header is found in
            // selectedList; the last such entry is remembered. If any entry matched, it is
            // unchecked and passed to OfficeStatusFilter_Click. That checks it again through
            // ChangeFilterSelection, which rebuilds the selection lists and the filter from the
            // menus. Example: list ["B"] over entries A and B checks B, unchecks "All", then
            // rebuilds with B. With no match "All" stays checked and nothing is rebuilt.
            object subMenuItem = null;
            if (menuItem.Items.Count > 0)
            {
                ((MenuItem)menuItem.Items[0]).IsChecked = true;
                if (selectedList != null)
                {
                    for (int i = 2; i < menuItem.Items.Count; i++)
                    {
                        if (selectedList.Contains(((MenuItem)menuItem.Items[i]).Header.ToString()))
                        {
                            ((MenuItem)menuItem.Items[i]).IsChecked = true;
                            subMenuItem = menuItem.Items[i];
                            ((MenuItem)menuItem.Items[0]).IsChecked = false;
                        }
                        else
                        {
                            ((MenuItem)menuItem.Items[i]).IsChecked = false;
                        }
                    }
                }
                if (!((MenuItem)menuItem.Items[0]).IsChecked)
                {
                    ((MenuItem)subMenuItem).IsChecked = false;
                    OfficeStatusFilter_Click(subMenuItem, null);
                }
            }
        }

        private static void OnAddItemEnabledChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            ComplexLookup lookup = (ComplexLookup)sender;
            // The Add header is the shared template with "{0}" replaced by the lookup Type. It
            // goes before a trailing Edit item, so the menu reads Add then Edit whichever property
            // was set first.
            if ((bool)e.NewValue)
            {
                MenuItem addScheduleItem = new MenuItem();
                addScheduleItem.Name = "Add";
                addScheduleItem.Header = CommonUIStrings.AddHeader.Replace("{0}", lookup.Type.ToString());
                addScheduleItem.Click += new RoutedEventHandler(lookup.AddEditItem_Click);

                //for alignment of menuitems add Add->EDIT rather than EDIT->Add
                if (lookup.btnFilter.ContextMenu != null && lookup.btnFilter.ContextMenu.Items.Count > 0 &&
                    ((MenuItem) lookup.btnFilter.ContextMenu.Items[lookup.btnFilter.ContextMenu.Items.Count - 1]).Name ==
                    "Edit")
                {
                    lookup.btnFilter.ContextMenu.Items.Insert(lookup.btnFilter.ContextMenu.Items.Count - 1,
                        addScheduleItem);
                }
                else
                {
                    lookup.btnFilter.ContextMenu.Items.Add(addScheduleItem);
                }                
            }
            else
            {
                for (int i = 0; i < lookup.btnFilter.ContextMenu.Items.Count; i++)
                {
                    if (((MenuItem)lookup.btnFilter.ContextMenu.Items.GetItemAt(i)).Name.Equals("Add"))
                    {
                        lookup.btnFilter.ContextMenu.Items.RemoveAt(i);
                        break;
                    }
                }
            }
        }

        private static void OnEditItemEnabledChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            ComplexLookup lookup = (ComplexLookup)sender;
            // Edit is always appended at the end, which is the position OnAddItemEnabledChanged
            // checks for.
            if ((bool)e.NewValue)
            {
                MenuItem editScheduleItem = new MenuItem();
                editScheduleItem.Name = "Edit";
                editScheduleItem.Header = CommonUIStrings.EditHeader.Replace("{0}", lookup.Type.ToString());
                editScheduleItem.Click += new RoutedEventHandler(lookup.AddEditItem_Click);
                lookup.btnFilter.ContextMenu.Items.Add(editScheduleItem);
            }
            else
            {
                for (int i = 0; i < lookup.btnFilter.ContextMenu.Items.Count; i++)
                {
                    if (((MenuItem)lookup.btnFilter.ContextMenu.Items.GetItemAt(i)).Name.Equals("Edit"))
                    {
                        lookup.btnFilter.ContextMenu.Items.RemoveAt(i);
                        break;
                    }
                }
            }
        }
        #endregion

        #endregion

        #region Private methods

        /// <summary>
        /// Get the office or status filters from the data table
        /// </summary>
        /// <param name="table">data table.</param>
        /// <returns>List of filters.</returns>
        private List<string> GetFilters(DataTable table)
        {
            // Collects the first column of every row, skips null and empty values, and sorts the
            // result with the default string comparison.
            List<string> returnValues = new List<string>();
            foreach (DataRow row in table.Rows)
            {
                string filterVal = row[0].ToString();
                if (!string.IsNullOrEmpty(filterVal))
                {
                    returnValues.Add(filterVal);
                }
            }
            returnValues.Sort();

            return returnValues;
        }

        //Set the visibility of the records in the lookup grid on downmenu selection
        private void FilterContextMemu()
        {
            //Show all the records
            foreach (Record record in LookupGrid.RecordManager.Current)
            {
                // Every current record is made visible first, so records hidden by an earlier
                // choice come back. The office pass and the status pass then each hide what they
                // exclude, and a record hidden by either pass stays hidden.
                record.Visibility = Visibility.Visible;
            }
            
            FilterContextMemu(OfficeMember, officeStatusFilterData.SelectedOffices);
            FilterContextMemu(StatusMember, officeStatusFilterData.SelectedStatuses);
        }

        private void FilterContextMemu(string FilterString, List<string> EntityList)
        {
            // FilterString is compared with column captions, first in Columns and then in
            // AdditionalColumns. With no match, or with no data source, nothing is hidden.
            if (LookupGrid.DataSource == null)
            {
                return;
            }
            int i = 0;
            List<int> recordIndex = new List<int>();
            string fieldName = string.Empty;

            //Office List
            var column = Columns.Find(col => col.Caption == FilterString);
            if (column != null)
            {
                fieldName = column.ColumnName;
            }

            //Required for OfficeFilter
            if (string.IsNullOrEmpty(fieldName))
            {
                column = AdditionalColumns.Find(col => col.Caption == FilterString);
                if (column != null)
                {
                    fieldName = column.ColumnName;
                }
            }            

            if (string.IsNullOrEmpty(fieldName))
            {
                return;
            }

            //Office Not Selected list to identify the records
            foreach (var currentItem in LookupGrid.DataSource)
            {
                bool isRecord = false;
                //For row record of complex lookup, take the actual data object and get the property value for the field name.
                PropertyInfo[] itemProperties = null;                
                // Public properties are read by reflection, so items of any type work as long as
                // they expose a property named like the column.
                itemProperties = currentItem.GetType().GetProperties();               
                if (itemProperties != null)
                {
                    foreach (PropertyInfo pInfo in itemProperties)
                    {
                        if (pInfo.Name == fieldName)
                        {
                            //field found hence compare value.                          
                            string propertyVal = pInfo.GetValue(currentItem, null) as string;
                            // A record is hidden only when its property is a non-empty string that
                            // is not "select" in any case and not in EntityList. Items without the
                            // property, or with a non-string value, stay visible. Example: with
                            // EntityList ["North"], a "South" row is hidden, while a "North" row
                            // and an empty one stay. When "All" is checked the list holds every
                            // menu header, so only values missing from the menu are hidden.
                            if (string.IsNullOrEmpty(propertyVal) || propertyVal.ToLower().Equals("select") || (EntityList.Contains(propertyVal)))
                            {
                                isRecord = false;
                                break;
                            }
                            else
                            {
                                isRecord = true;
                                break;
                            }
                        }
                    }
                }
                if (isRecord)
                {
                    recordIndex.Add(i);
                    isRecord = false;
                }
                i += 1;
            }

            //Set the record visibility
            if (recordIndex != null && recordIndex.Count > 0)
            {
                foreach (int index in recordIndex)
                {
                    LookupGrid.RecordManager.Current[index].Visibility = Visibility.Collapsed;
                }
            }            
        }

        /// <summary>
        /// This method loads the offices and status selected from previous session.
        /// </summary>
        private void LoadFiltersPersisted()
        {
            // Runs only when persistence is on, the control is enabled, and both the helper type
            // and WorkItem exist. Each part is read by the reflected LoadComplexLookupData under
            // "part,key" together with the expected type, and a null result means nothing was
            // stored.
            if (IsFilterPersistenceEnabled && this.IsEnabled && GetHelperType != null && WorkItem != null)
            {
                m_isFilterLoaded = true;
                object[] parameters = null;
                object persistedData = null;
                // Save the initial selecteditem
                object initialSelectedItem = SelectedItem;
                MethodInfo loadMethod = GetHelperType.GetMethod("LoadComplexLookupData");
                string persistenceKey = GetPersistenceKey();

                //Get the office and status filters if present.
                parameters = new object[] { WorkItem, "officeStatusFilterData," + persistenceKey, typeof(OfficeStatusSelectionChangedEventArgs) };
                persistedData = loadMethod.Invoke(null, parameters);
                if (persistedData != null)
                {
                    officeStatusFilterData = (OfficeStatusSelectionChangedEventArgs)persistedData;
                    // The menus are brought in line with the stored choice; SelectOfficeStatus may
                    // then rebuild the lists from those menus.
                    CheckOfficeStatusFilters((OfficeStatusSelectionChangedEventArgs)persistedData);
                }
                else if (!officeStatusFilterData.IsAllOfficeSelected || !officeStatusFilterData.IsAllStatusSelected)
                {
                    this.officeStatusFilterData = new OfficeStatusSelectionChangedEventArgs();
                    CheckOfficeStatusFilters(officeStatusFilterData);
                    RaiseFilterChangeEvent();
                }

                //Get the advanced filters if present.
                parameters = new object[] { WorkItem, "AdvanceFilters," + persistenceKey, typeof(List<AdvanceFilterCriteria>) };
                persistedData = loadMethod.Invoke(null, parameters);
                if (persistedData != null)
                {
                    m_AdvanceFilters = (List<AdvanceFilterCriteria>)persistedData;                    
                    // Stored advanced criteria are checked against the current data source,
                    // columns and additional columns before use.
                    DataManipulation.CheckAdvanceFilterCriterias(m_DataSource, Columns, AdditionalColumns, m_AdvanceFilters);
                }
                else
                {
                    m_AdvanceFilters = new List<AdvanceFilterCriteria>();
                }
                
                //Get the Auto-Filter(Complex Lookup column filter) if present.
                parameters = new object[] { WorkItem, "AutoFilters," + persistenceKey, typeof(List<FilterCriteria>) };
                persistedData = loadMethod.Invoke(null, parameters);
                if (persistedData != null)
                {
                    m_AutoFilters = (List<FilterCriteria>)persistedData;                    
                    // Stored column criteria get their data types refreshed, and any value that no
                    // longer fits its type is dropped.
                    CheckAutoFilterCriterias();
                }
                else
                {
                    m_AutoFilters = new List<FilterCriteria>();
                }

                // All three filter parts are in place before this single rebind.
                BindData(true);

                // The rebind can change the selection, so the item held before loading is put back
                // afterwards.
                if (initialSelectedItem != null)
                {
                    SelectedItem = initialSelectedItem;
                }

                //Get the Sort Filter if present
                parameters = new object[] { WorkItem, "SortField," + persistenceKey, typeof(string) };
                persistedData = loadMethod.Invoke(null, parameters);
                if (persistedData != null)
                {
                    SetSortField(persistedData.ToString());
                }
            }
        }

        private void SetSortField(string sortField)
        {
            // The value is "caption,direction", split at the last comma so a caption that contains
            // commas survives. Example: "Name, First,Descending" gives caption "Name, First" and
            // direction "Descending". Any direction other than "Ascending" sorts descending. A
            // value with no comma, or a caption not found in Columns, is ignored.
            if (sortField.IndexOf(",") > -1)
            {
                var fieldCaption = sortField.Substring(0, sortField.LastIndexOf(","));
                var fieldSortDirection = sortField.Substring(sortField.LastIndexOf(",") + 1);
                var fieldName = DataManipulation.GetFieldNameByCaption(Columns, fieldCaption);
                if (!string.IsNullOrEmpty(fieldName))
                {
                    if (fieldSortDirection.Equals("Ascending"))
                    {
                        ApplySorting(fieldName, ListSortDirection.Ascending);
                    }
                    else
                    {
                        ApplySorting(fieldName, ListSortDirection.Descending);
                    }
                }
            }
        }

        private void CheckOfficeStatusFilters(OfficeStatusSelectionChangedEventArgs data)
        {
            // The statuses are copied before the Office menu is processed, because that step can
            // run ChangeFilterSelection, which replaces officeStatusFilterData.SelectedStatuses
            // with a list read from the Status menu. When data is that same object, the copy keeps
            // the stored statuses for the Status step.
            OfficeStatusSelectionChangedEventArgs copyStatusData = new OfficeStatusSelectionChangedEventArgs();
            copyStatusData.SelectedStatuses = new List<string>();
            copyStatusData.SelectedStatuses.AddRange(data.SelectedStatuses);
            MenuItem menuItem = null;
            menuItem = GetMenu("Office");
            if (menuItem != null)
            {
                SelectOfficeStatus(menuItem, data.SelectedOffices);
            }
            menuItem = GetMenu("Status");
            if (menuItem != null)
            {
                SelectOfficeStatus(menuItem, copyStatusData.SelectedStatuses);
            }
        }

        private MenuItem GetMenu(string name)
        {
            // Returns the first top-level item with this Name, or null when none has it.
            MenuItem requiredMenu = null;
            foreach (MenuItem item in btnFilter.ContextMenu.Items)
            {
                if (item.Name.Equals(name))
                {
                    requiredMenu = item;
                    break;
                }
            }
            return requiredMenu;
        }

        /// <summary>
        /// Checks the auto filter criteria data types change and removes the invalid filters.
        /// </summary>
        private void CheckAutoFilterCriterias()
        {
            // Walks backwards so removing an entry does not skip the next one. Criteria whose
            // caption is no longer in Columns are kept unchanged.
            for (int i = m_AutoFilters.Count - 1; i >= 0; i--)
            {
                FilterCriteria criteria = m_AutoFilters[i];
                var list = Columns.Find(col => col.Caption == criteria.FieldName);
                if (list != null)
                {
                    criteria.DataType = list.DataType;
                    if (!DataManipulation.CheckValueForDataType(criteria.FieldValue, criteria.DataType, false))
                    {
                        m_AutoFilters.Remove(criteria);
                    }
                }
            }
        }

        /// <summary>
        /// Persist the office status filters
        /// </summary>
        private void SaveFiltersPersistence(m_FilterType filterType)
        {
            // Runs under the same conditions as loading, and only after a load has happened. The
            // reflected PersistComplexLookupData and RemoveComplexLookupData are invoked without a
            // null check, so the helper type has to provide both.
            if (IsFilterPersistenceEnabled && m_isFilterLoaded && GetHelperType != null && WorkItem != null)
            {
                MethodInfo method = null;
                var fltrKey = GetPersistenceKey();
                object[] fltrParams = null;
                //Persist office and status id bound to complex filter

                if (filterType == m_FilterType.None || filterType == m_FilterType.OfficeStatusFilter)
                {
                    // The office/status entry is written while either list is narrowed, and
                    // removed once both are "All", so a full selection leaves nothing stored.
                    if (!officeStatusFilterData.IsAllOfficeSelected || !officeStatusFilterData.IsAllStatusSelected)
                    {
                        method = GetHelperType.GetMethod("PersistComplexLookupData");
                        fltrParams = new object[] { WorkItem, "officeStatusFilterData," + fltrKey, officeStatusFilterData};
                    }
                    else
                    {
                        method = GetHelperType.GetMethod("RemoveComplexLookupData");
                        fltrParams = new object[] { WorkItem, "officeStatusFilterData," + fltrKey };
                    }
                    method.Invoke(null, fltrParams);
                }

                if (m_IsAdvanceFilterChanged)
                {
                    if (filterType == m_FilterType.None || filterType == m_FilterType.AdvanceFilter)
                    {
                        method = GetHelperType.GetMethod("PersistComplexLookupData");
                        fltrParams = new object[] { WorkItem, "AdvanceFilters," + fltrKey, m_AdvanceFilters };
                        method.Invoke(null, fltrParams);
                    }
                }

                //Save the Complex Lookup filter criterias                
                if (filterType == m_FilterType.None || filterType == m_FilterType.AutoFilter)
                {
                    // An empty list removes the stored entry rather than saving an empty one.
                    if (m_AutoFilters.Count > 0)
                    {
                        method = GetHelperType.GetMethod("PersistComplexLookupData");
                        fltrParams = new object[] { WorkItem, "AutoFilters," + fltrKey, m_AutoFilters };
                    }
                    else
                    {
                        method = GetHelperType.GetMethod("RemoveComplexLookupData");
                        fltrParams = new object[] { WorkItem, "AutoFilters," + fltrKey };
                    }
                    method.Invoke(null, fltrParams);
                }

                //Save the Sort Filter if present
                if (m_SortFieldChanged && filterType == m_FilterType.None && LookupGrid.FieldLayouts[0].SortedFields.Count > 0)
                {
                    var fieldCaption = LookupGrid.FieldLayouts[0].Fields[LookupGrid.FieldLayouts[0].SortedFields[0].FieldName].Label.ToString();
                    fieldCaption = fieldCaption + "," + LookupGrid.FieldLayouts[0].SortedFields[0].Direction.ToString();
                   
                    method = GetHelperType.GetMethod("PersistComplexLookupData");
                    fltrParams = new object[] { WorkItem, "SortField," + fltrKey, fieldCaption };
                    method.Invoke(null, fltrParams);
                }
            }
        }

        /// <summary>
        /// Event raised when there is a change in the office/status filter, so persistence logic can be implemented.
        /// </summary>
        private void RaiseFilterChangeEvent()
        {
            //Event raised when a change the filter occurs.
            if (OfficeStatusFilterSelectionChanged != null)
            {
                OfficeStatusFilterSelectionChanged(this, officeStatusFilterData);
            }
        }

        /// <summary>
        /// Gets the unique key for the complex lookup workspace data.
        /// </summary>
        /// <returns></returns>
        private string GetPersistenceKey()
        {
            string thisKey = string.Empty;
            // With no lookup Type, the key is the control's Name followed by up to five column
            // names, because the loop stops after index 4. Example: Name "lk" over columns A to F
            // gives "lk,A,B,C,D,E". Otherwise the key is the Type name, so every lookup of one
            // Type shares the stored state.
            if (Type == LookupType.None)
            {
                thisKey = this.Name;

                //append underline property names.
                if (m_DataSource != null)
                {
                    for (int i = 0; i < m_DataSource.Columns.Count; i++)
                    {
                        thisKey = thisKey + "," + m_DataSource.Columns[i].ColumnName;
                        if (i > 3)
                        {
                            break;
                        }
                    }
                }
            }
            else
            {
                thisKey = Type.ToString();
            }

            return thisKey;
        }

        #region Handle the lookup Datasource Changed

        /// <summary>
        /// Event raised when the underlying datasource changes.
        /// </summary>
        internal void OnDataSourceChanged(bool isOldValueNull, bool isNewValueNull)
        {
            // Only synchronous mode reacts. The state for the old source is saved before the state
            // for the new one is loaded. The advanced-changed flag is then cleared, so a later
            // save rewrites the advanced criteria only after a new change.
            if (!m_LoadAsync)
            {
                // Save the changes w.r.t filters.
                if (!isOldValueNull && !IsFilterPersistedOnChange)
                {
                    SaveFiltersPersistence(m_FilterType.None);
                }

                // Load the data source with filters if any persisted.
                if (!isNewValueNull && !IsFilterPersistedOnChange)
                {
                    LoadFiltersPersisted();
                    m_IsAdvanceFilterChanged = false;
                }
            }
        }

        #endregion

        #region Complex Lookup Autofilter Dialogs

        private ArrayList GetFieldItems(string fieldName, Type dataType, string fieldCaption)
        {
            // The value list is taken from m_DataSource filtered by every other column's criteria
            // and by the office/status clauses, so only values that can still appear are offered.
            // The inserts build the order (Custom), then (Blank) and (Non-Blank) in front for
            // string and DateTime columns, then (All) at the very front. Example: a string column
            // with values x and y gives (All), (Blank), (Non-Blank), (Custom), x, y.
            List<FilterCriteria> otherFilters = m_AutoFilters.FindAll(filters => filters.FieldName != fieldCaption);

            ArrayList filterItems = DataManipulation.GetFieldValueList(m_DataSource, fieldName, CreateFilterString(otherFilters));
            filterItems.Insert(0, "(Custom)");
            if (dataType != null)
            {
                if (dataType.Equals(typeof(string)) || dataType.Equals(typeof(DateTime)))
                {
                    filterItems.Insert(0, "(Blank)");
                    filterItems.Insert(1, "(Non-Blank)");
                }
            }
            filterItems.Insert(0, "(All)");
            return filterItems;
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "TODO: Review suppression.")]
        private void OpenAdvanceFilterDialog()
        {   
            if (!m_LoadAsync)
            {
                // Synchronous dialog: it is given only the visible valid columns, deep copies of
                // the current criteria and a copy of the data source, so nothing changes here
                // until its callback fires.
                AdvanceFilter filterDialog = new AdvanceFilter();

                List<ListColumn> fields = DataManipulation.GetValidColumnList(Columns, AdditionalColumns, m_DataSource);
                filterDialog.Fields = fields.FindAll(column => column.Visible);

                foreach (AdvanceFilterCriteria filter in m_AdvanceFilters)
                {
                    filterDialog.FilterCriterias.Add(filter.DeepCopy());
                }
                filterDialog.DataSource = m_DataSource.Copy();

                filterDialog.CallBackEvent += AdvanceFilterDialog_CallBackEvent;
                filterDialog.ShowHelpEvent += AdvanceFilterDialog_ShowHelpEvent;
                filterDialog.ShowInTaskbar = true;
                filterDialog.WindowStartupLocation = WindowStartupLocation.Manual;
                // The dialog opens 40 units below and 400 left of the mouse. The second screen is
                // used when the mouse lies right of the first screen's right edge. The dialog is
                // then shifted left so it ends at the screen's right edge, and shifted up when its
                // bottom comes within 20 of the screen bottom. Example: Top 900, Height 300,
                // Bottom 1080 gives 1200 > 1060, so Top becomes 900 - (1200 - 1080 + 30) = 750.
                filterDialog.Top = PointToScreen(Mouse.GetPosition(this)).Y + 40;
                filterDialog.Left = PointToScreen(Mouse.GetPosition(this)).X - 400;

                System.Windows.Forms.Screen[] screenInfo = System.Windows.Forms.Screen.AllScreens;
                System.Windows.Forms.Screen screen = screenInfo[0];
                if (screenInfo.Length > 1)
                {
                    if (PointToScreen(Mouse.GetPosition(this)).X > screenInfo[0].Bounds.Right)
                    {
                        screen = screenInfo[1];
                    }
                }
                if ((filterDialog.Left + filterDialog.Width) > screen.Bounds.Right)
                {
                    filterDialog.Left = filterDialog.Left - ((filterDialog.Left + filterDialog.Width) - screen.Bounds.Right);
                }
                if ((filterDialog.Top + filterDialog.Height) > (screen.Bounds.Bottom - 20))
                {
                    filterDialog.Top = filterDialog.Top - ((filterDialog.Top + filterDialog.Height) - screen.Bounds.Bottom + 30);
                }
                // ShowDialog is modal, so the callback has already run when this returns.
                filterDialog.ShowDialog();
            }
            else
            {
                // Async dialog: built from DataDictionary, the conditions delegate and a fixed
                // text argument. The record-count and popup-value delegates are hooked on, and it
                // is placed by the same rules as the synchronous one.
                AdvanceFilterN filterDialog = new AdvanceFilterN(m_DataDictionary, m_GetConditionsOnDemand, "Keyword(s)");                
                filterDialog.CallBackEvent += AdvanceFilterDialog_CallBackEvent;
                filterDialog.ShowHelpEvent +=AdvanceFilterDialog_ShowHelpEvent;
                filterDialog.GetRecordCountOnDemand += m_GetRecordCountOnDemand;
                filterDialog.GetPopupValueByReference += m_GetPopupValueByReference;
                filterDialog.ShowInTaskbar = true;
                filterDialog.WindowStartupLocation = WindowStartupLocation.Manual;
                filterDialog.Top = PointToScreen(Mouse.GetPosition(this)).Y + 40;
                filterDialog.Left = PointToScreen(Mouse.GetPosition(this)).X - 400;

                System.Windows.Forms.Screen[] screenInfo = System.Windows.Forms.Screen.AllScreens;
                System.Windows.Forms.Screen screen = screenInfo[0];
                if (screenInfo.Length > 1)
                {
                    if (PointToScreen(Mouse.GetPosition(this)).X > screenInfo[0].Bounds.Right)
                    {
                        screen = screenInfo[1];
                    }
                }
                if ((filterDialog.Left + filterDialog.Width) > screen.Bounds.Right)
                {
                    filterDialog.Left = filterDialog.Left - ((filterDialog.Left + filterDialog.Width) - screen.Bounds.Right);
                }
                if ((filterDialog.Top + filterDialog.Height) > (screen.Bounds.Bottom - 20))
                {
                    filterDialog.Top = filterDialog.Top - ((filterDialog.Top + filterDialog.Height) - screen.Bounds.Bottom + 30);
                }
                filterDialog.ShowDialog();
            }            
        }

        internal string GetFilterString()
        {
            // Combined string for the current column criteria plus the office/status clauses, for
            // other code in this assembly.
            return CreateFilterString(m_AutoFilters);
        }

        internal void DeletePersistedFilters()
        {
            // Removes the three filter entries under the current key; the SortField entry is left
            // in place. It does not check IsFilterPersistenceEnabled.
            if (GetHelperType != null && WorkItem != null)
            {
                MethodInfo method = null;
                var fltrKey = GetPersistenceKey();
                object[] fltrParams = null;
                method = GetHelperType.GetMethod("RemoveComplexLookupData");

                //Remove office and status id bound to complex filter                
                fltrParams = new object[] { WorkItem, "officeStatusFilterData," + fltrKey };
                method.Invoke(null, fltrParams);

                //Remove the advance filter criterias
                fltrParams = new object[] { WorkItem, "AdvanceFilters," + fltrKey };
                method.Invoke(null, fltrParams);      

                //Remove the Complex Lookup filter criterias
                fltrParams = new object[] { WorkItem, "AutoFilters," + fltrKey };
                method.Invoke(null, fltrParams);
            }
        }

        private void DisplayAutoFilters(string fieldName, Type dataType, string fieldCaption)
        {
            // Acts as a toggle: if either popup is open, both close and nothing else happens.
            // Otherwise the selection is cleared before the new list is set, so a leftover
            // selection cannot apply a filter, and the popup opens.
            if (popupAutoCriterias.IsOpen || popupCustomFilter.IsOpen)
            {
                popupAutoCriterias.IsOpen = false;
                popupCustomFilter.IsOpen = false;
            }
            else
            {
                lstCriterias.SelectedIndex = -1;
                if (!string.IsNullOrEmpty(fieldName))
                {
                    lstCriterias.ItemsSource = GetFieldItems(fieldName, dataType, fieldCaption);
                }
                popupAutoCriterias.IsOpen = true;
            }
        }

        private void DisplayCustomFilterDialog()
        {
            // Drops entries from the front up to and including "(Custom)", leaving only data
            // values for the dialog. Example: (All), (Blank), (Non-Blank), (Custom), x, y leaves
            // x, y. If "(Custom)" is absent, the loop empties the list.
            string currentFilter = string.Empty;
            ArrayList criteriaValues = new ArrayList();
            criteriaValues.AddRange(lstCriterias.Items);
            if (criteriaValues.Count > 0)
            {
                do
                {
                    currentFilter = criteriaValues[0].ToString();
                    criteriaValues.RemoveAt(0);
                }
                while (criteriaValues.Count > 0 && !currentFilter.Equals("(Custom)"));
            }

            CustomFilter customFilter = new CustomFilter();
            customFilter.FieldCaption = m_AutoFilterField.Caption;
            customFilter.FieldType = m_AutoFilterField.DataType;
            customFilter.CriteriaValues = criteriaValues;
            // The dialog gets this column's existing criteria, so it opens showing the current
            // custom filter.
            customFilter.FilterCriterias = m_AutoFilters.FindAll(filters => filters.FieldName == m_AutoFilterField.Caption);
            customFilter.CallBackEvent += CustomFilter_CallBackEvent;
            popupCustomFilter.Child = customFilter;
            popupCustomFilter.PlacementTarget = popupAutoCriterias.PlacementTarget;
            popupCustomFilter.IsOpen = true;
        }

        private string CreateFilterString(List<FilterCriteria> autoFilters)
        {
            // Builds "(" group ")" AND "(" group ")" ... followed by the office/status clauses.
            // Adjacent criteria with the same caption share one group, joined by the logical
            // operator of the earlier criterion. A caption that no longer maps to a column adds "
            // 1=1 ", and an empty list gives "(1=1)". Example: A>5 Or, A<2, B=x gives ( A>5 Or
            // A<2) AND ( B=x), with each test written by CreateFilterCondition.
            string logicalOperatorString = string.Empty;
            string prev = string.Empty;
            StringBuilder filterString = new StringBuilder("(");
            if (autoFilters != null)
            {
                foreach (FilterCriteria filter in autoFilters)
                {
                    if (prev.Equals(filter.FieldName))
                    {
                        filterString.Append(" " + logicalOperatorString + " ");
                    }
                    else if (!string.IsNullOrEmpty(prev))
                    {
                        filterString.Append(") AND (");
                    }

                    string fieldName = DataManipulation.GetFieldNameByCaption(Columns, filter.FieldName);
                    if (string.IsNullOrEmpty(fieldName))
                    {
                        filterString.Append(" 1=1 ");
                    }
                    else
                    {
                        filterString.Append(" " + DataManipulation.CreateFilterCondition(fieldName, filter.ComparisonOperatorString, filter.FieldValue, filter.DataType));
                    }
                    prev = filter.FieldName;
                    logicalOperatorString = filter.LogicalOperator.ToString();
                }
            }
            if (filterString.ToString().Equals("("))
            {
                filterString.Append("1=1");
            }
            filterString.Append(")");
            filterString.Append(m_OfficeStatusFilterString);
            return filterString.ToString();
        }

        private void RemoveCustomFilter(string fieldName)
        {
            // Criteria are matched by caption, which is what FieldName holds.
            m_AutoFilters.RemoveAll(filters => filters.FieldName == fieldName);
        }

        private void AddCustomFilter(string fieldName, ComparisonOperators comparisonOperator, string fieldValue, Type dataType)
        {
            // Every criterion added here uses And, which only matters when a later criterion for
            // the same column follows it.
            FilterCriteria criteria = new FilterCriteria(fieldName, comparisonOperator, fieldValue, LogicalOperators.And);
            criteria.DataType = dataType;
            m_AutoFilters.Add(criteria);
        }

        private void AddSubMenuItems(MenuItem menuItem, List<string> subMenuList)
        {
            //Remove all submenuitem except the 'All' menu item.
            for (int index = menuItem.Items.Count - 1; index > 0; index--)
            {
                menuItem.Items.RemoveAt(index);
            }
            if (subMenuList != null && subMenuList.Count > 0)
            {
                //Add separator
                Separator separator = new Separator();
                menuItem.Items.Add(separator);

                //Office submenu items
                MenuItem subItem;
                foreach (string item in subMenuList)
                {
                    subItem = new MenuItem();
                    if (item == null)
                    {
                        subItem.Header = string.Empty;
                    }
                    else
                    {
                        subItem.Header = item;
                    }
                    subItem.Click += new RoutedEventHandler(OfficeStatusFilter_Click);
                    menuItem.Items.Add(subItem);
                }
            } 
        }

        public void OnChangeFilterPersistence()
        {
            // Does something only in synchronous per-change mode, where it reloads stored filters;
            // BtnFilter_Click calls it before opening the menu.
            if (!m_LoadAsync)
            {
                if (IsFilterPersistedOnChange)
                {
                    LoadFiltersPersisted();
                }
            }            
        }

        #endregion

        private static void SetErrorMessage(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Both branches attach InplaceErrorMessage and validate at once; only the validator
            // differs. ValidateThisTextBox always returns false, and ValidateTextBox always
            // returns true.
            var crtl = d as ComplexLookup;
            if (crtl.ShowInplaceError)
            {
                ValidationHelper.SetValidation(crtl.txtFind, crtl.InplaceErrorMessage, ValidateThisTextBox);
                crtl.txtFind.Validate();
            }
            else
            {
                ValidationHelper.SetValidation(crtl.txtFind, crtl.InplaceErrorMessage, ValidateTextBox);
                crtl.txtFind.Validate();
            }
        }

        private static bool ValidateThisTextBox(string strErrCode)
        {
            return false;
        }

        private static bool ValidateTextBox(string strErrCode)
        {
            return true;
        }

        #endregion

        #region Construct dynamically defined grid

        /// <summary>
        /// This method constructs the field layout for the data grid columns defined.
        /// </summary>
        public void ConstructFieldLayout()
        {
            // Replaces every field layout with one built from Columns and AdditionalColumns;
            // AutoGenerateFields is off, so the grid shows only these fields. Columns become
            // visible, read-only fields, with their set width or a 20-unit minimum.
            // AdditionalColumns become hidden fields. A hidden GUID field comes last. Other code
            // here reads FieldLayouts[0], which is this layout.
            LookupGrid.FieldLayouts.Clear();
            LookupGrid.FieldLayoutSettings.AutoGenerateFields = false;
            FieldLayout layout = new FieldLayout();
            Field field = null;
            foreach (ListColumn cols in Columns)
            {
                field = new Field();
                field.Name = cols.ColumnName;
                field.Label = cols.Caption;
                if (cols.ColumnWidth != null)
                {
                    field.Settings.CellWidth = (double)cols.ColumnWidth;
                }
                else
                {
                    field.Settings.CellMinWidth = 20;
                }
                field.Settings.AllowEdit = false;
                field.Visibility = Visibility.Visible;
                layout.Fields.Add(field);
            }
            foreach (ListColumn cols in AdditionalColumns)
            {
                field = new Field();
                field.Name = cols.ColumnName;
                field.Label = cols.Caption;              
                field.Settings.AllowEdit = false;
                field.Visibility = Visibility.Collapsed;
                layout.Fields.Add(field);
            }

            //Added the guid field to store unique ids.
            field = new Field();
            field.Name = "GUID";
            field.Settings.AllowEdit = false;
            field.Visibility = Visibility.Collapsed;
            layout.Fields.Add(field);

            LookupGrid.FieldLayouts.Add(layout);
            LookupGrid.DefaultFieldLayout = layout;
        }

        #endregion

        #region Dispose Code

        protected override void Dispose(bool disposing)
        {
            // Client should call this Dispose method.  This Dispose method should only perform a certain type of
            // memory cleanup but not all that is important. Either C# "using" keyword block should be used by
            // client or Finalize method (which internally calls Dispose) should be called.

            if (m_AdvanceFilters != null)
            {
                // Both filter lists are emptied and dropped, so any later filter call on this
                // instance fails.
                m_AdvanceFilters.Clear();
                m_AdvanceFilters = null;
            }

            if (m_AutoFilters != null)
            {
                m_AutoFilters.Clear();
                m_AutoFilters = null;
            }

            if (m_AutoFilterField != null)
            {
                m_AutoFilterField = null;
            }
            // Unloaded is detached here because its save handler reads the fields that are being
            // cleared.
            Unloaded -= ComplexLookup_Unloaded;

            m_OfficeStatusFilterString = string.Empty;

            this.CommandBindings.Clear();
            this.Resources.Clear();
            if (grdMain != null)
            {
                // Every child of the main grid is detached before the part references are cleared.
                // The filter menu's items are emptied, the find box is disposed, and the popups
                // are unhooked from their children before base.Dispose runs.
                grdMain.Children.RemoveRange(0, grdMain.Children.Count);
                btnDown = null;

                if (btnFilter != null)
                {
                    btnFilter.ContextMenu.Items.Clear();
                    btnFilter.Content = null;
                    btnFilter = null;
                }
                if (txtFind != null)
                {
                    txtFind.Dispose();
                    txtFind = null;
                }
                if (popupData != null && brdcomplex != null && stkcomplex != null)
                {
                    stkcomplex.Children.RemoveRange(0, stkcomplex.Children.Count);                    
                    if (popupAutoCriterias != null && lstCriterias != null)
                    {
                        lstCriterias.ItemsSource = null;
                        lstCriterias.ItemContainerStyle = null;
                        lstCriterias = null;                        
                        popupAutoCriterias.Child = null;
                        popupAutoCriterias = null;
                        stkcomplex = null;
                        brdcomplex.Child = null;
                        brdcomplex = null;
                        popupData.Child = null;
                        popupData = null;
                    }
                }
            }

            base.Dispose(true);
        }


        #endregion
    }
}
#endregion
