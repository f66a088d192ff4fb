/*
 * Lets the user build filter criteria in two editable grids and pick result rows by check box. The
 * quick selection grid holds FilterCriteria rows and the additional grid holds
 * AdvanceFilterCriteria rows, which end with a template row. BindData turns the grids into XML
 * conditions for the owner's LoadDataOnFilter handler, and the owner fills CriteriaResultsGrid.
 * The order is: the dictionary constructor, then the Loaded handler (binding, persisted filters,
 * validation, keywords, first data load), then the close buttons set m_ButtonClicked, then the
 * Unloaded handler saves filters and raises DialogClosedEvent with the checked items. Many cell
 * handlers read m_CriteriaGrid, which only CriteriaGrid_Click sets, and they share the values list
 * that GetValueData fills.
 */
#region Namespace Declarations

using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Controls.Primitives;
using Infragistics.Windows.DataPresenter;
using Infragistics.Windows.DataPresenter.Events;
using Infragistics.Windows.Editors;
using Infragistics.Windows.Selection;
using System.Windows.Documents;
using System.Windows.Threading;

using Melrilix.Galdalin.ResourceLibrary;
using GALDALIN = Melrilix.Galdalin.ResourceLibrary;

#endregion Namespace Declarations

namespace MELRILIX.CommonUIFramework.Controls.Lookups
{
    /// <summary>
    /// MultiSelectDialog window contains logic for Multi Select Dialog.
    /// </summary>
    public partial class MultiSelectDialogN : Window
    {
        #region Event Handler Declarations

        /// <summary>
        /// LoadDataOnFilter event delegate used to inform the parent for loading the data.
        /// </summary>
        /// <param name="conditions"></param>
        public delegate void LoadDataOnFilterHandler(System.Xml.XmlElement conditions);

        /// <summary>
        /// DialogClosedEvent event delegate used to inform parent for the result.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void DialogClosedEventHandler(Object sender, DialogClosedEventArgs e);
    
        /// <summary>
        /// GetPopupValueByReference event delegate used for get Popup value by reference.
        /// </summary>
        /// <param name="firmId"></param>
        /// <param name="referenceName"></param>
        /// <returns></returns>
        public delegate List<string> GetPopUpValueByReferenceEventHandler(int firmId, string referenceName);

        #endregion Event Handler Declarations

	    #region fields

        /// <summary>
        /// Dependency property reference for DataSource property
        /// </summary>
        static readonly DependencyProperty DataSourceProperty = DependencyProperty.Register("DataSource", typeof(IEnumerable), typeof(MultiSelectDialog), new FrameworkPropertyMetadata(new PropertyChangedCallback(OnDataSourceChanged)));

        /// <summary>
        /// Dependency property reference for Type property
        /// </summary>
        static readonly DependencyProperty TypeProperty = DependencyProperty.Register("Type", typeof(LookupType), typeof(MultiSelectDialog), new FrameworkPropertyMetadata(LookupType.None));

        /// <summary>
        /// ColumnHeader CheckBox reference
        /// </summary>
        CheckBox headerCheckBox = null;
        
        /// <summary>
        ///text of the template row used to add new criteria
        /// </summary>
        private const string addCriteriaText = "Click here to add criteria";
        
        /// <summary>
        ///stores Fields in a list of FilterCreiteria (Quick selection criteria)
        /// </summary>
        private List<FilterCriteria> m_QuickSelectionCriteria;

        /// <summary>
        ///stores the searching fields in a list of AdvanceFilterCriteria(Additional Criteria) 
        /// </summary>
        private List<AdvanceFilterCriteria> m_AdditionalCriteria;

        /// <summary>
        /// stores the list of obsolete pesisted search filters
        /// </summary>
        private List<AdvanceFilterCriteria> m_ObsoleteAdditionalCriteria;

        /// <summary>
        /// stores the grid where cursor is active
        /// </summary>
        private XamDataGrid m_CriteriaGrid;

        /// <summary>
        /// returns the result from the additional criteria.
        /// </summary>
        private string m_AdditionalCriteriaString = string.Empty;

        /// <summary>
        /// stores the cursor location
        /// </summary>
        private int m_FieldValueCursorLocation = 0;

        /// <summary>
        /// stores the field value.
        /// </summary>
        private string m_FieldValueText = string.Empty;

        /// <summary>
        ///stores the data loaded in grid
        /// </summary>
        private DataTable m_DataSource;
        
        /// <summary>
        ///stores the column that are going to be displayed in the grid
        /// </summary>
        private List<ListColumn> m_Columns;
        
        /// <summary>
        ///stores all the columns of the list 
        /// </summary>
        private List<ListColumn> m_AdditionalColumns;

        /// <summary>
        /// denotes the button clicked by the user of the dialog
        /// </summary>
        private MultiSelectDialog.Buttons m_ButtonClicked;
        
        /// <summary>
        ///returns or sets the column that would be initailly sorted 
        /// </summary>
        private string m_SortMember = string.Empty;

        /// <summary>
        ///returns or sets direction of sort
        /// </summary>
        private ListSortDirection m_SortDirection;

        /// <summary>
        /// This variable is used to save the decision whether we have to persisst the user
        /// filters 
        /// </summary>
        private bool m_IsFilterPersistenceEnabled = true;

        /// <summary>
        /// holds the list of Date(Short) keywords
        /// </summary>
        private ObservableCollection<KeywordData> keywordList = new ObservableCollection<KeywordData>();

        /// <summary>
        /// holds the list of Date Keywords with its UI label
        /// </summary>
        private Dictionary<string, string> keywordUIList = new Dictionary<string, string>();
        #endregion fields

        #region private declarations


        /// <summary>
        /// AdvanceFilterHelper class object. 
        /// </summary>
        private AdvanceFilterHelper advanceFilterHelper;
        //Constant for validation of the CRS Field
        private string _selectedFieldName = string.Empty;
        /// <summary>
        /// Group name that marks the restricted staff fields. It is compared both with tree item
        /// headers and with the GroupName cell of criteria records.
        /// </summary>
        private const string CLIENT_RESPONSIBLE_STAFF = "Client Responsible Staff";
        /// <summary>
        /// Number of additional criteria rows in the restricted group.
        /// AdditionalCriteriaGrid_CellActivating recomputes it each time a cell is activated, and
        /// HandleCRSMAX reads it.
        /// </summary>
        private int CRSFieldCount;
        //Constant for validation of the Assigned Field
        private const int MAX_CRITERIA_ALLOWED = 15;
        /// <summary>
        /// Limit on rows in the restricted group. HandleCRSMAX blocks a new selection in that group
        /// once CRSFieldCount reaches this value, and the value is also put into the warning text.
        /// </summary>
        private const int MAX_CRS_CRITERIA_ALLOWED = 10;
        //To handle CRS MAX validation we have this flag
        private bool isCRSHandled;
        /// <summary>
        /// Field metadata keyed by an integer. Each value list is read by position: 1 is the
        /// display caption, 2 is the reference key name, 3 is the SQL type name, 4 is the group
        /// name and 5 is an "H" flag that hides the field. Keys of zero or less form the general
        /// group in GetAvailableFields.
        /// </summary>
        Dictionary<int, List<string>> m_DataDictionary=null;
        /// <summary>
        /// Group whose fields GetAvailableFields lists last and for which LoadDropdown adds the
        /// extra bold item to the value list.
        /// </summary>
        private string _uiKeywordGroupName;
        /// <summary>
        /// Group of the criterion being edited. FieldName_SelectionChanged sets it from the
        /// GroupName cell and SetSelectedItemForFieldNameOnLoad sets it from a matched tree item's
        /// parent.
        /// </summary>
        string _groupName;
        //values of the field value dropdown
        private List<string> values;

        #endregion private declarations

        #region Constructors

        /// <summary>
        /// Base constructor, which the dictionary constructor calls first. It wires the grid and
        /// window events and creates the column and quick-criteria lists, so Columns,
        /// AdditionalColumns and QuickSelectionCriteria are not null before Loaded.
        /// m_AdditionalCriteria is not created here; MultiSelectDialog_Loaded creates it.
        /// </summary>
        public MultiSelectDialogN()
        {
            try
            {
                // The grids are created by InitializeComponent, so it has to run before any of the
                // subscriptions below touch AdditionalCriteriaGrid or QuickSelectionCriteriaGrid.
                this.InitializeComponent();

                this.Loaded += new RoutedEventHandler(this.MultiSelectDialog_Loaded);
                this.Unloaded += new RoutedEventHandler(this.MultiSelectDialog_Unloaded);
                this.AdditionalCriteriaGrid.EditModeStarting += new EventHandler<EditModeStartingEventArgs>(this.AdditionalCriteriaGrid_EditModeStarting);
                this.AdditionalCriteriaGrid.EditModeEnded += new EventHandler<EditModeEndedEventArgs>(this.AdditionalCriteriaGrid_EditModeEnded);
                // Both criteria grids share one CellChanged handler, which only turns off pixel
                // snapping on the changed cell's text editor.
                this.QuickSelectionCriteriaGrid.CellChanged += new EventHandler<CellChangedEventArgs>(CriteriaGrid_CellChanged);
                this.AdditionalCriteriaGrid.CellChanged += new EventHandler<CellChangedEventArgs>(CriteriaGrid_CellChanged);
                // Cell activation counts the restricted-group rows and cell deactivation clears
                // isCRSHandled. Together they frame each field-name edit in the additional grid.
                this.AdditionalCriteriaGrid.CellDeactivating += AdditionalCriteriaGrid_CellDeactivating;
                this.AdditionalCriteriaGrid.CellActivating += AdditionalCriteriaGrid_CellActivating;
                this.m_Columns = new List<ListColumn>();
                this.m_AdditionalColumns = new List<ListColumn>();
                this.m_QuickSelectionCriteria = new List<FilterCriteria>();
            }
            catch (Exception)
            {
                throw;
            }
        }


        /// <summary>
        /// Create new instance of the MultiSelectDialog.
        /// </summary>
        /// <param name="lstFields"></param>
        /// <param name="LoadDataOnFilter"></param>
        /// <param name="uiKeywordGroupName"></param>
        public MultiSelectDialogN(Dictionary<int, List<string>> lstFields, LoadDataOnFilterHandler LoadDataOnFilter, string uiKeywordGroupName)
            : this()
        {
            // m_DataDictionary has to be set before GetAvailableFields runs, because that method
            // returns null when the dictionary is null, which would leave Fields empty for the
            // tree combos.
            _uiKeywordGroupName = uiKeywordGroupName;
            this.m_DataDictionary = lstFields;
            //To load the data on the filter first time with no conditions
            this.LoadDataOnFilter = LoadDataOnFilter;
            this.Fields = GetAvailableFields();
            // The filter helper gets the same dictionary, so the conditions it builds from the
            // grids use the same field definitions as the field tree.
            advanceFilterHelper = new AdvanceFilterHelper(m_DataDictionary);
        }
        #endregion Constructors

        #region Events

        /// <summary>
        /// Raised from the Unloaded handler on every close, cancel included. It carries
        /// m_ButtonClicked and the result rows whose check box is ticked.
        /// </summary>
        public event DialogClosedEventHandler DialogClosedEvent;

        /// <summary>
        /// To inform parent for loading new set of data.
        /// </summary>
        public event LoadDataOnFilterHandler LoadDataOnFilter;

        /// <summary>
        /// To get the popup values of a reference from the parent.
        /// </summary>
        public event GetPopUpValueByReferenceEventHandler GetPopupValueByReference;
        
        #endregion Events

        #region PROPERTIES

        /// <summary>
        /// Passes straight through to the result grid's layout settings. AddColumns reads its
        /// Value, so the grid needs a non-null setting there before a data source is assigned.
        /// </summary>
        private bool? AutoGenerateFields
        {
            get
            {
                return CriteriaResultsGrid.FieldLayoutSettings.AutoGenerateFields;
            }
            set
            {
                CriteriaResultsGrid.FieldLayoutSettings.AutoGenerateFields = value;
            }
        }

        /// <summary>
        /// Defines whether to persist the senches the user made or not
        /// </summary>
        public bool IsFilterPersistenceEnabled
        {
            get
            {
                return m_IsFilterPersistenceEnabled;
            }
            set
            {
                m_IsFilterPersistenceEnabled = value;
            }
        }

        /// <summary>
        /// Returns or sets Type of this control.
        /// </summary>
        /// The Type of this control.
        /// <value>Type</value>
               
        public LookupType Type
        {
            get
            {
                // When this is LookupType.None, GetPersistenceKey builds the saved-filter key from
                // the title and column names; any other value uses its own enum name as the key.
                return (LookupType)this.GetValue(TypeProperty);
            }
            set
            {
                this.SetValue(TypeProperty, value);
            }
        }

        /// <summary>
        ///to make the filter data persistence
        /// </summary>
        public Type GetHelperType { get; set; }


        /// <summary>
        ///Gets and Sets the workitem for the filter data persistence
        /// </summary>
        public object WorkItem { get; set; }
        
        /// <summary>
        /// Returns or sets DataSource of this control.
        /// </summary>
        /// 
        public IEnumerable DataSource
        {
            get
            {
                return (IEnumerable)this.GetValue(DataSourceProperty);
            }
            set
            {
                // Setting this runs OnDataSourceChanged, which rebuilds the DataTable and the
                // result grid layout.
                this.SetValue(DataSourceProperty, value);
            }
        }

        /// <summary>
        /// returns or sets the column that would be intially sorted 
        /// </summary>
        public string SortMember
        {
            get
            {
                // FieldLayouts[0] must exist. When no sort member was set, the second field is
                // used, because AddColumns makes the first field the check box column.
                if (CriteriaResultsGrid.FieldLayouts[0].Fields.Count > 0)
                {
                    if (string.IsNullOrEmpty(m_SortMember))
                        return CriteriaResultsGrid.FieldLayouts[0].Fields[1].Name.ToString();
                    else
                        return FetchSortMemberValue();
                }
                return string.Empty;
            }
            set
            {
                m_SortMember = value;
            }
        }

        /// <summary>
        ///returns or sets direction of sort
        /// </summary>
        public ListSortDirection SortDirection
        {
            set
            {
                // Only stored here; ApplyDefaultSorting reads it together with the SortMember
                // getter.
                m_SortDirection = value;
            }
        }

        /// <summary>
        /// returns or sets whether quick selection is enabled or not.
        /// </summary>
        public bool IsQuickSelectionEnabled
        {
            get
            {
                return this.QuickSelectionCriteriaGrid.IsEnabled;
            }
            set
            {
                // Switching quick selection also switches ReplaceCriteria and AddToCriteria.
                // AddToCriteria's check state decides in BindData whether quick criteria are
                // merged into the request.
                this.QuickSelectionCriteriaGrid.IsEnabled = value;

                ReplaceCriteria.IsEnabled = value;
                AddToCriteria.IsEnabled = value;
            }
        }

        /// <summary>
        ///returns or sets the list of Columns.
        /// The columns that are going to be displayed in the grid.
        /// </summary>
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

        /// <summary>
        ///returns or sets the list of additional Columns.
        /// The Additional Columns that are not going to be displayed in the grid
        /// </summary>
        public List<ListColumn> AdditionalColumns
        {
            get
            {
                return m_AdditionalColumns;
            }
            set
            {
                m_AdditionalColumns = value;
            }
        }

        /// <summary>
        /// returns or sets the quick selection criteria.
        /// </summary>
        public List<FilterCriteria> QuickSelectionCriteria
        {
            get
            {
                return m_QuickSelectionCriteria;
            }
            set
            {
                m_QuickSelectionCriteria = value;
            }
        }

        /// <summary>
        /// returns or sets the result grid.
        /// </summary>
        public GALDALINDataGrid CriteriaGrid
        {
            get
            {
                // Exposes the result grid itself, so the owner can replace or configure it. The
                // layout methods here write into CriteriaResultsGrid directly.
                return CriteriaResultsGrid;
            }
            set
            {
                CriteriaResultsGrid = value;
            }
        }

        /// <summary>
        /// Handles the CellChanged event of the CriteriaGrid control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="Infragistics.Windows.DataPresenter.Events.CellChangedEventArgs"/> instance containing the event data.</param>
        ///  <remarks></remarks>
        void CriteriaGrid_CellChanged(object sender, CellChangedEventArgs e)
        {
            // The presenter is null when the cell is not realized on screen, in which case nothing
            // is changed.
            CellValuePresenter cvp = CellValuePresenter.FromRecordAndField(e.Cell.Record, e.Cell.Field);
            //Change the value of antialiasing in the DataEntry Cell only when it is not null
            if (cvp != null)
            {
                ((cvp.Editor as XamTextEditor) as UIElement).SnapsToDevicePixels = false;

            }
        }

        /// <summary>
        /// Field captions grouped by group name, built by GetAvailableFields. FieldName_Loaded uses
        /// it as the tree data source and BindAdditionalCriteria uses it to hide rows. Get on a
        /// NameValueCollection returns all values of a key joined by commas, so the Contains checks
        /// against it are substring tests on that joined text.
        /// </summary>
        public NameValueCollection Fields { get; set; }
       
        #endregion PROPERTIES

        #region Internal Methods

        /// <summary>
        /// EditMode modification event handler for the AdditionalCriteriaGrid
        ///  This event is fired when we make any modification in the values in the grid.
        ///  We avoid any modifiction for the default templated row made available.
        /// </summary>
        private void AdditionalCriteriaGrid_EditModeStarting(object sender, EditModeStartingEventArgs e)
        {
            // On the template row only the FieldName cell may enter edit mode. Picking a field
            // there turns it into a real criterion, and FieldName_SelectionChanged then appends a
            // new template row.
            if (!(e.Cell.Field.Name.Equals("FieldName")))
            {
                if (((AdvanceFilterCriteria)e.Cell.Record.DataItem).FieldName.Equals(addCriteriaText))
                {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// ToolTipOpening event handler for the criteria cells.
        /// The tooltip is suppressed.
        /// </summary>
        private void Field_ToolTipOpening(object sender, ToolTipEventArgs e)
        {
            // Marking the event handled keeps the tooltip from opening.
            e.Handled = true;
        }

        /// <summary>
        /// Property Changed event handler for the datasource used in the passive view
        /// </summary>
        /// <param name="sender">referce contianing the event source</param>
        /// <param name="e">contains the event data</param>
        private static void OnDataSourceChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            // A non-null value is turned into m_DataSource using the configured Columns, then
            // AddColumns rebuilds the result layout. AddColumns throws ArgumentException when no
            // columns are known.
            IEnumerable ie = (IEnumerable)e.NewValue;

            MultiSelectDialogN multiSelectDialog = (MultiSelectDialogN)sender;
            if (ie != null)
            {
                multiSelectDialog.m_DataSource = DataManipulation.GetDataTableFromIEnumerable(ie, true, multiSelectDialog.Columns);
                multiSelectDialog.AddColumns();
                // Additional columns do not appear in the grid but still need the DataTable's type
                // for criteria on them. Only names present in the table get a type.
                foreach (ListColumn additionalColumn in multiSelectDialog.m_AdditionalColumns)
                {
                    if (multiSelectDialog.m_DataSource.Columns.Contains(additionalColumn.ColumnName))
                    {
                        additionalColumn.DataType = multiSelectDialog.m_DataSource.Columns[additionalColumn.ColumnName].DataType;
                    }
                }
            }
            else
            {
                // A null source empties the grid, the table and the field list of the first
                // layout, so FieldLayouts[0] must already exist.
                multiSelectDialog.CriteriaResultsGrid.DataSource = null;
                multiSelectDialog.m_DataSource = null;
                multiSelectDialog.CriteriaResultsGrid.FieldLayouts[0].Fields.Clear();
            }
        }

        /// <summary>
        /// Load event handler for the MultiSelectDialog
        /// </summary>
        private void MultiSelectDialog_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Cancel is the default, so closing the window by any route other than the
                // AddResults or ReplaceAll buttons reports Cancel and skips persistence in the
                // Unloaded handler.
                m_ButtonClicked = MultiSelectDialog.Buttons.Cancel;
                // A fresh list is created before LoadFiltersPersisted, which may replace it with
                // the saved one.
                m_AdditionalCriteria = new List<AdvanceFilterCriteria>();
                // When QuickSelectionCriteria already holds entries, this reads
                // m_DataSource.Columns, so DataSource must be set before the window loads.
                BindQuickSelectionCriteria();
                LoadFiltersPersisted();
                // The template row is appended after the persisted filters, which keeps it last.
                // The move and delete code relies on that position.
                AddDefaultRowAdditionalCriteria();

                // Both results are ignored here. The calls still remove blank additional rows,
                // build m_AdditionalCriteriaString and show an error box for invalid saved
                // criteria.
                ValidateAdditionalCriteria();
                ValidateQuickSelectionCriteria();

                //Loading the Date(Short) keywords
                List<string> result = GetPopupValueByReference != null ? GetPopupValueByReference(1, "DateKeywords") : null; //Here 1 is the firmid
                if (result != null)
                {
                    foreach (string s in result)
                    {
                        if ((s.Length > 0) && (s == "Today"))
                        {
                            keywordList.Add(new KeywordData("Date(Short) " + s, DateTime.Now));
                            keywordUIList.Add("Date(Short) " + s, s);
                        }
                    }
                }

                //Load the data on Filter with the initial conditions
                if (LoadDataOnFilter != null)
                {
                    // A null conditions element asks the owner for an unfiltered load. BindData
                    // then asks again with the conditions taken from both grids.
                    LoadDataOnFilter(null);
                }

                BindData();
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// UnLoad event handler for the MultiSelectDialog
        /// </summary>
        private void MultiSelectDialog_Unloaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Criteria are cleaned and saved only after AddResults or ReplaceAll. Saving also
                // requires that validation returns no invalid values, so a broken filter set is
                // not persisted.
                if (m_ButtonClicked != MultiSelectDialog.Buttons.Cancel)
                {
                    if (RemoveBlankRecords())
                    {
                        BindAdditionalCriteria();
                    }
                    if (string.IsNullOrEmpty(DataManipulation.ValidateData(AdditionalCriteriaGrid, keywordUIList, true)))
                    {
                        SaveFiltersPersistence();
                    }
                }

                // The event fires for every close, and GetSelectedItems collects the ticked rows
                // even when the button was Cancel.
                if (DialogClosedEvent != null)
                {
                    DialogClosedEvent(this, new DialogClosedEventArgs(m_ButtonClicked, GetSelectedItems()));
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Click event handler for Left parenthesis
        /// </summary>
        private void LeftParenthesis_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Each click adds one parenthesis. Once the text has three characters the next
                // click empties it, so the cycle is "", "(", "((", "(((" and then "" again.
                if (sender != null)
                {
                    if (((sender as Button).Content).ToString().Length >= 3)
                    {
                        (sender as Button).Content = "";
                    }
                    else
                    {
                        (sender as Button).Content += "(";
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Click event handler for Right parenthesis
        /// </summary>
        private void RightParenthesis_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Same cycle as the left button: "", ")", "))", ")))", then empty.
                if (sender != null)
                {
                    if (((sender as Button).Content).ToString().Length >= 3)
                    {
                        (sender as Button).Content = "";
                    }
                    else
                    {
                        (sender as Button).Content += ")";
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        ///FieldOperator Initializing event handler
        /// </summary>
        private void FieldOperator_Initialized(object sender, EventArgs e)
        {
            try
            {
                // The operator list depends on the DataType cell of the active record in
                // m_CriteriaGrid, which CriteriaGrid_Click must have set. With no active record
                // the combo keeps its items.
                if (sender != null && m_CriteriaGrid.ActiveRecord != null)
                {
                    (sender as ComboBox).ItemsSource = DataManipulation.GetComparisonOperators(((DataRecord)m_CriteriaGrid.ActiveRecord).Cells["DataType"].Value as Type);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// SelectionChanged event handler for Field Operator
        /// </summary>
        private void FieldOperator_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (e != null)
                {
                    DataRecord dr = (DataRecord)m_CriteriaGrid.ActiveRecord;
                    // The cell still holds the old operator when the event fires, so it can be
                    // compared with the new choice.
                    string oldOperatorValue = dr.Cells["ComparisonOperatorString"].Value.ToString();

                    if (e.AddedItems.Count > 0)
                    {
                        // A blank test takes no value, and any real change of operator also
                        // empties the value. For example, "Equal (=)" changed to "Is blank" clears
                        // FieldValue, while reselecting "Equal (=)" leaves it alone.
                        if (e.AddedItems[0].ToString().Equals("Is blank") || e.AddedItems[0].ToString().Equals("Is not blank"))
                        {
                            dr.Cells["FieldValue"].Value = string.Empty;                          
                        }
                        if (!(oldOperatorValue.Equals(e.AddedItems[0].ToString())))
                        {
                            dr.Cells["FieldValue"].Value = string.Empty;                           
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
        ///LogicalOperator Initializing event handler
        /// </summary>
        private void LogicalOperator_Initialized(object sender, EventArgs e)
        {
            try
            {
                if (sender != null)
                {
                    ComboBox cmb = sender as ComboBox;
                    // The additional grid's logical operators are the plain strings "And" and
                    // "Or". The quick grid uses the LogicalOperators enum instead.
                    cmb.Items.Add("And");
                    cmb.Items.Add("Or");
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Loaded event handler for Field Name
        /// </summary>
        private void QuickSelectionFieldName_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                if (sender != null)
                {
                    ComboBox cmbColumnNames = sender as ComboBox;
                    // The quick grid offers the displayed column list. A stored "Client Sort Name"
                    // is shown as "Sort Name", the same mapping that
                    // QuickSelectionFieldName_SelectionChanged applies when a column is picked.
                    cmbColumnNames.ItemsSource = m_Columns;
                    string val = ((FilterCriteria)(((DataRecord)cmbColumnNames.DataContext).DataItem)).FieldName;

                    if (string.IsNullOrEmpty(val) == false)
                    {
                        cmbColumnNames.SelectedValue = val == "Client Sort Name" ? "Sort Name" : val;
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// SelectionChanged event handler for Field Name
        /// </summary>
        private void QuickSelectionFieldName_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (sender != null)
                {
                    GALDALINComboBox cmb = sender as GALDALINComboBox;
                    FilterCriteria filterCriteria = (FilterCriteria)(((DataRecord)cmb.DataContext).DataItem);
                    // A change with no added item leaves the row untouched. Otherwise the
                    // criterion takes the column's type and caption before the operator and value
                    // cells are adjusted.
                    if (e.AddedItems.Count > 0)
                    {
                        ValidationHelper.SetHasError(cmb, false);
                        filterCriteria.DataType = ((ListColumn)e.AddedItems[0]).DataType;
                        filterCriteria.FieldName = ((ListColumn)e.AddedItems[0]).Caption == "Client Sort Name" ? "Sort Name" : ((ListColumn)e.AddedItems[0]).Caption;

                        //FieldOperator Cell
                        CellValuePresenter cvp = CellValuePresenter.FromRecordAndField((DataRecord)cmb.DataContext, ((Record)((DataRecord)cmb.DataContext)).FieldLayout.Fields["ComparisonOperatorString"]);
                        // The operator and value combos sit inside cell templates and are reached
                        // through their presenters. A presenter is null when that cell is not
                        // realized, and that cell is then skipped.
                        if (cvp != null)
                        {
                            //Update the ItemsSource
                            GALDALINComboBox cmbOperator = (GALDALINComboBox)cvp.Template.FindName("cmb", cvp);
                            // The operator choices are reloaded for the new type, and the stored
                            // operator is selected again so the row keeps its operator if the new
                            // list offers it.
                            cmbOperator.ItemsSource = DataManipulation.GetComparisonOperators(filterCriteria.DataType);

                            if (cmbOperator.SelectedItem == null || cmbOperator.SelectedItem.ToString() != filterCriteria.ComparisonOperatorString)
                            {
                                cmbOperator.SelectedItem = filterCriteria.ComparisonOperatorString;
                            }
                        }

                        //ComparisonValue Cell
                        cvp = CellValuePresenter.FromRecordAndField((DataRecord)cmb.DataContext, ((Record)((DataRecord)cmb.DataContext)).FieldLayout.Fields["FieldValue"]);
                        if (cvp != null)
                        {
                            //Update the ItemsSource
                            GALDALINComboBox cmbValue = (GALDALINComboBox)cvp.Template.FindName("cmb", cvp);

                            //We need to avoid the event for Field Name datatype change
                            cmbValue.SelectionChanged -= new SelectionChangedEventHandler(QuickSelectionFieldValue_SelectionChanged);
                            // The old value survives only if it still parses as the new type. For
                            // example, text in a column that becomes int is emptied, and the error
                            // mark is cleared only when the value is kept.
                            if (!DataManipulation.CheckValueForDataType(filterCriteria.FieldValue, filterCriteria.DataType, true))
                            {
                                filterCriteria.FieldValue = string.Empty;
                            }
                            else
                            {

                                ValidationHelper.SetHasError(cmbValue, false);
                            }
                            ((DataRecord)cmb.DataContext).Cells["FieldName"].Value = filterCriteria.FieldName;
                            ((DataRecord)cmb.DataContext).Cells["GroupName"].Value = filterCriteria.GroupName;
                            cmbValue.Text = filterCriteria.FieldValue;
                            ((DataRecord)cmb.DataContext).Cells["FieldValue"].Value = filterCriteria.FieldValue;
                            cmbValue.SelectionChanged += new SelectionChangedEventHandler(QuickSelectionFieldValue_SelectionChanged);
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
        /// SelectionChanged event handler for Field Operator
        /// </summary>
        private void QuickSelectionFieldOperator_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (sender != null)
                {
                    GALDALINComboBox cmbOperator = sender as GALDALINComboBox;
                    // The operator combo's error mark is cleared on every change, and the value
                    // combo is re-enabled first so that leaving a blank test makes it editable
                    // again.
                    ValidationHelper.SetHasError(cmbOperator, false);
                    FilterCriteria filterCriteria = ((FilterCriteria)(((DataRecord)cmbOperator.DataContext).DataItem));
                    CellValuePresenter cvp = CellValuePresenter.FromRecordAndField((DataRecord)cmbOperator.DataContext, ((Record)((DataRecord)cmbOperator.DataContext)).FieldLayout.Fields["FieldValue"]);
                    GALDALINComboBox cmbValue = (GALDALINComboBox)cvp.Template.FindName("cmb", cvp);
                    cmbValue.IsEnabled = true;

                    if (cmbOperator.SelectedItem != null)
                    {
                        filterCriteria.ComparisonOperatorString = cmbOperator.SelectedItem.ToString();
                        ((DataRecord)cmbOperator.DataContext).Cells["ComparisonOperatorString"].Value = cmbOperator.SelectedItem.ToString();

                        // Blank tests take no value, so the value combo is emptied and disabled
                        // and the FieldValue cell is blanked.
                        if (filterCriteria.ComparisonOperatorString.Equals("Is blank") || filterCriteria.ComparisonOperatorString.Equals("Is not blank"))
                        {
                            cmbValue.SelectedValue = null;
                            cmbValue.IsEnabled = false;
                            ((DataRecord)cmbOperator.DataContext).Cells["FieldValue"].Value = string.Empty;
                        }
                       
                    }
                    else
                    {
                        // With no selection, the operator is blanked both in the criterion and in
                        // the grid cell, so validation sees it as missing.
                        cmbOperator.SelectedItem = null;
                        filterCriteria.ComparisonOperatorString = string.Empty;
                        ((DataRecord)cmbOperator.DataContext).Cells["ComparisonOperatorString"].Value = string.Empty;
                    }
 
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// SelectionChanged event handler for Field Value
        /// </summary>
        private void QuickSelectionFieldValue_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (sender != null)
                {
                    GALDALINComboBox cmbValue = sender as GALDALINComboBox;
                    ValidationHelper.SetHasError(cmbValue, false);
                    // A cleared selection writes an empty string rather than null into the
                    // FieldValue cell.
                    if (cmbValue.SelectedItem != null)
                    {
                        ((DataRecord)cmbValue.DataContext).Cells["FieldValue"].Value = cmbValue.SelectedItem.ToString();
                    }
                    else
                    {
                        ((DataRecord)cmbValue.DataContext).Cells["FieldValue"].Value = string.Empty;
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// View = LogicalOperator
        /// Loaded event handler for Logical Operator
        /// </summary>
        private void QuickSelectionFieldLogicalOperator_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                if (sender != null)
                {
                    ComboBox cmbLogicalOperator = sender as ComboBox;
                    FilterCriteria filterCriteria = (FilterCriteria)(((DataRecord)cmbLogicalOperator.DataContext).DataItem);
                    // Items are added on every load of the combo, and the criterion's current
                    // operator is then selected.
                    cmbLogicalOperator.Items.Add(LogicalOperators.And);
                    cmbLogicalOperator.Items.Add(LogicalOperators.Or);

                    cmbLogicalOperator.SelectedItem = filterCriteria.LogicalOperator;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// View = LogicalOperator
        /// SelectionChanged event handler for Logical Operator
        /// </summary>
        private void QuickSelectionFieldLogicalOperator_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (sender != null)
                {
                    GALDALINComboBox cmbLogicalOperator = sender as GALDALINComboBox;

                    ((DataRecord)cmbLogicalOperator.DataContext).Cells["LogicalOperator"].Value = cmbLogicalOperator.SelectedItem;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// SelectionChanged event handler for FieldName
        /// </summary>
        private void FieldName_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Taken before the new choice is applied, so _selectedFieldName holds the previous
                // field. The limit check, the reset of operator and value, and the template-row
                // handling all compare against it.
                DataRecord dr = (DataRecord)m_CriteriaGrid.ActiveRecord;
                _selectedFieldName = dr.Cells["FieldName"].Value.ToString();
                //Get old field name in the cell just before the user change the combobox value
                if (e != null)
                {
                  
                    if (e.AddedItems.Count > 0)
                    {
					
					_groupName = dr.Cells["GroupName"].Value.ToString();
                    // The limit check runs only when the group of the new tree item differs from
                    // the row's current group, or when the previous name equals the resource text
                    // GaldalinCustom269. The new item must sit under a group item, because its
                    // parent is cast to a tree item.
                    if (_groupName != ((GALDALINTreeViewItem)((GALDALINTreeViewItem)((GALDALINComboTreeView)sender).SelectedItem).Parent).Header.ToString() ||  _selectedFieldName == CommonMessages.GaldalinCustom269  )
                   
                    {
                        // When HandleCRSMAX refuses the choice, the handler returns without
                        // touching the row. isCRSHandled stops repeated warnings until the cell
                        // loses focus or is deactivated.
                        if(HandleCRSMAX(sender,_selectedFieldName,_groupName,isCRSHandled)){
                            isCRSHandled = true;
                            if (m_CriteriaGrid.ActiveCell != null)
                            {
                                m_CriteriaGrid.ActiveCell.IsSelected = true;
                            }
                            return;
                        }
                    }
                    dr.Cells["FieldName"].Value = ((GALDALINTreeViewItem)e.AddedItems[0]).Header.ToString();

                        // Choosing a different field resets the operator to "Equal (=)" and
                        // empties the value, since the old pair may not fit the new field.
                        if (!_selectedFieldName.Equals(((GALDALINTreeViewItem)e.AddedItems[0]).Header.ToString()))
                        {
                            dr.Cells["ComparisonOperatorString"].Value = "Equal (=)";
                            dr.Cells["FieldValue"].Value = string.Empty;
                        }
                        dr.Cells["GroupName"].Value = ((GALDALINTreeViewItem)((GALDALINTreeViewItem)((GALDALINComboTreeView)sender).SelectedItem).Parent).Header.ToString();

                        //Update the DataType property
                        Type dataType;

                        // GetValueData also fills the shared values list. The DataType it returns
                        // is what the operator and value controls use to restrict input.
                        GetValueData(dr.Cells["FieldName"].Value.ToString(), dr.Cells["ComparisonOperatorString"].Value.ToString(), out dataType, dr.Cells["GroupName"].Value.ToString());

                        dr.Cells["DataType"].Value = dataType;
                        // When the row being edited was the template row, it has just become a
                        // real criterion, so a new template row is appended to keep one at the
                        // end.
                        if (_selectedFieldName.Equals(addCriteriaText))
                        {
                            AddDefaultRowAdditionalCriteria();
                        }

                        //On Load of additional critia with CRS MAX we handled this way) so that exceeded CRS row 
                        //will get delete, need this false to prevent row getting delete on change of comboitem 
                        isCRSHandled = false;
                        if (m_CriteriaGrid.ActiveCell != null)

                        {
                            m_CriteriaGrid.ActiveCell.IsSelected = true;

                        }
                    }
                    else
                    {
                        e.Handled = true;
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        private bool HandleCRSMAX(object sender, string columnName,string _groupName, bool isCRSHandedBefore)
        {
            // A refusal already handled for this cell answers true again with no second warning.
            if (isCRSHandedBefore)
            {
                return true;  
            }
            
            GALDALINComboTreeView cmb = sender as GALDALINComboTreeView;
            bool returnResult = false;
            // The selected tree item is reached through the control's visual parts: a Grid
            // content, whose first child is a combo box, whose first item is a tree view. If any
            // step is missing, or the selection is not a child of a group item, the method returns
            // false and the change is allowed.
            if (!(cmb.Content is Grid ))
            {
                return returnResult;  
            }
            GALDALINComboBox content = (cmb.Content as Grid).Children[0] as GALDALINComboBox;
            if ((content == null))
            {
                return returnResult;
            }
            GALDALINTreeView tView = content.Items[0] as GALDALINTreeView;
            if ((tView == null))
            {
                return returnResult;
            }
            
            if (tView.SelectedItem == null )
            {
                return returnResult;
            }
            
            if (!(tView.SelectedItem is GALDALINTreeViewItem))
            {
                return returnResult;
            }

            if ((tView.SelectedItem is GALDALINTreeViewItem) && !((tView.SelectedItem as GALDALINTreeViewItem).Parent is GALDALINTreeViewItem))
            {
                return returnResult;
            }

            // The change is refused only when the limit is reached, the new item belongs to the
            // restricted group and it differs from the row's previous field. For example, with
            // CRSFieldCount 10, a staff field in that group that differs from the old name
            // triggers the refusal.
            if (CRSFieldCount >= MAX_CRS_CRITERIA_ALLOWED && tView.SelectedValue != null && ((tView.SelectedItem as GALDALINTreeViewItem).Parent as GALDALINTreeViewItem).Header.Equals(CLIENT_RESPONSIBLE_STAFF) && !(tView.SelectedItem as GALDALINTreeViewItem).Header.Equals(columnName))
            {
                // The tree selection is put back on the previous field: a matching top-level item
                // is selected directly, and otherwise nested items are searched. Only a nested
                // match sets the result to true here.
                foreach (GALDALINTreeViewItem item in tView.Items)
                {
                    if (item.Header.ToString() == columnName)
                    {
                        item.IsSelected = true;
                        break;
                    }
                    if (item.HasItems)
                    {
                        if (SetSelectedItemForFieldNameOnLoad(item, columnName))
                        {
                            returnResult = true;
                            break;
                        }
                    }
                }
                int recordIndex = m_CriteriaGrid.ActiveRecord.Index;
                // The warning text gets the limit value in place of "{0}".
                GALDALINMessageBoxN.Show(GALDALIN.CommonMessages.GaldalinCustom259.Replace("{0}",MAX_CRS_CRITERIA_ALLOWED.ToString()), GALDALIN.CommonMessages.GaldalinCustom260);
                // When the row previously held the field named by GaldalinCustom269 under the
                // restricted group, the row itself is removed and a template row is appended
                // instead.
                if (columnName == GALDALIN.CommonMessages.GaldalinCustom269 && ((tView.SelectedItem as GALDALINTreeViewItem).Parent as GALDALINTreeViewItem).Header.Equals(CLIENT_RESPONSIBLE_STAFF))
                {
                    DeleteRow(recordIndex);
                    returnResult = true;
                }
            }
            return returnResult;
        }

        /// <summary>
        /// Loaded event handler for FieldValue
        /// </summary>
        private void FieldValue_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox cmbFieldValue = sender as ComboBox;
            // Reads the active record of m_CriteriaGrid, so a criteria grid must have been clicked
            // before this cell loads.
            string FieldOperatorValue = ((DataRecord)m_CriteriaGrid.ActiveRecord).Cells["ComparisonOperatorString"].Value.ToString();

            //Clear the text if the Operator is "Is Blank" or "Is not blank"
            if (FieldOperatorValue.Equals("Is blank") || FieldOperatorValue.Equals("Is not blank"))
            {
                cmbFieldValue.Text = string.Empty;
                cmbFieldValue.IsEnabled = false;
                return;
            }
            else
            {
                string fieldCaption = ((DataRecord)m_CriteriaGrid.ActiveRecord).Cells["FieldName"].Value.ToString();
                string fieldName = string.Empty;

                //get the field name from the caption
                //The latest requirements is to have display names in the dropdowns 
                //and get the actual field names from those display names in the listview columns.
                ListColumn selectedColumn = m_Columns.Find(delegate(ListColumn col) { return col.Caption == fieldCaption; });
                if (selectedColumn != null)
                {
                    fieldName = selectedColumn.ColumnName;
                }

                // The filter "1=1" matches every row, so the list takes its values from the whole
                // loaded table.
                cmbFieldValue.ItemsSource = DataManipulation.GetFieldValueList(this.m_DataSource, fieldName, "1=1");
            }
            // The editable text part of the combo is reached by its template name. KeyDown takes a
            // snapshot and TextChanged checks the new text against it, which lets invalid typing
            // be undone.
            TextBox txt = cmbFieldValue.Template.FindName("PART_EditableTextBox", cmbFieldValue) as TextBox;
            if (txt != null)
            {
                txt.KeyDown += new KeyEventHandler(FieldValue_KeyDown);
                txt.TextChanged += new TextChangedEventHandler(FieldValue_TextChanged);
            }
        }

        /// <summary>
        /// KeyDown event handler for FieldValue
        /// To store the character inputed
        /// </summary>
        private void FieldValue_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (sender != null)
                {
                    // Snapshot taken before the key is applied, with any selected text cut out as
                    // the key would replace it. For example, "1234" with "23" selected from index
                    // 1 is stored as "14" with caret 1.
                    m_FieldValueText = (sender as TextBox).Text;
                    m_FieldValueCursorLocation = (sender as TextBox).SelectionStart;

                    if (string.IsNullOrEmpty((sender as TextBox).SelectedText) == false)
                    {
                        //remove selected text if any
                        m_FieldValueText = m_FieldValueText.Substring(0, (sender as TextBox).SelectionStart) + m_FieldValueText.Substring((sender as TextBox).SelectionStart + (sender as TextBox).SelectionLength, m_FieldValueText.Length - (sender as TextBox).SelectionStart - (sender as TextBox).SelectionLength);
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// TextChanged event handler for the FieldValue
        /// </summary>
        private void FieldValue_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (sender != null)
                {
                    TextBox txt = sender as TextBox;
                    // Empty text is always accepted. Other text is checked against the active
                    // record's DataType as a partial entry.
                    if (!string.IsNullOrEmpty(txt.Text))
                    {
                        Type datatype = ((DataRecord)m_CriteriaGrid.ActiveRecord).Cells["DataType"].Value as Type;
                        if (!DataManipulation.CheckValueForDataType(txt.Text, datatype, false))
                        {
                            // Invalid text is replaced by the snapshot and the caret is put back
                            // where it was, so a letter typed into a number field disappears.
                            // Valid text becomes the new snapshot.
                            txt.Text = m_FieldValueText;
                            txt.Select(m_FieldValueCursorLocation, 0);

                        }
                        else
                        {
                            m_FieldValueText = txt.Text;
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
        /// Sorting event handler for the Criteria Grid
        /// we need to cancel the event
        /// </summary>
        private void CriteriaGrid_Sorting(object sender, SortingEventArgs e)
        {
            try
            {
                if (e != null)
                {
                    // Sorting is cancelled in the criteria grids, because the row order there is
                    // part of the filter expression.
                    e.Cancel = true;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// RecordsDeleting event handler for AdditionalCriteriaGrid
        /// </summary>
        private void AdditionalCriteriaGrid_RecordsDeleting(object sender, RecordsDeletingEventArgs e)
        {
            try
            {
                if (e != null)
                {
                    // Deleting with the grid's own command is always cancelled. Rows are removed
                    // only through the delete buttons, which honour the Deletable flag.
                    e.Cancel = true;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        ///Click event handler for AdditionalCriteriaMoveUp
        /// </summary>
        private void AdditionalCriteriaMoveUp_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (IsAdditionalCriteriaRecordExists())
                {
                    // The indexes come back sorted ascending and never include the template row.
                    // Nothing moves when the first selected row is already the first viewable
                    // record.
                    List<int> selectedList = GetSelectedRowIndex(GALDALIN.CommonMessages.GaldalinCustom241);

                    if (selectedList.Count > 0 && selectedList[0] > AdditionalCriteriaGrid.ViewableRecords[0].Index)
                    {
                        MoveAdditionalCriteria(selectedList, -1);
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        ///Click event handler for AdditionalCriteriaMoveDown
        /// </summary>
        private void AdditionalCriteriaMoveDown_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (IsAdditionalCriteriaRecordExists())
                {
                    List<int> selectedList = GetSelectedRowIndex(GALDALIN.CommonMessages.GaldalinCustom242);

                    //sort reverse
                    selectedList.Reverse();


                    // The second-to-last viewable record is the last real criterion, because the
                    // template row is last. For example, with records 0 to 4 and the template at
                    // 4, row 3 cannot move down.
                    if (selectedList.Count > 0 && selectedList[0] < AdditionalCriteriaGrid.ViewableRecords[AdditionalCriteriaGrid.ViewableRecords.Count - 2].Index)
                    {
                        MoveAdditionalCriteria(selectedList, 1);
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        ///Click event handler for AdditionalCriteriaDelete
        /// </summary>
        private void AdditionalCriteriaDelete_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (IsAdditionalCriteriaRecordExists())
                {
                    List<int> selectedList = GetSelectedRowIndex(GALDALIN.CommonMessages.GaldalinCustom243);

                    if (selectedList.Count > 0)
                    {
                        // A single protected row is refused with a message. In a multiple
                        // selection, protected rows are removed from the list without a message.
                        // Record indexes equal list indexes, since the grid is bound to
                        // m_AdditionalCriteria.
                        if (selectedList.Count == 1 && (!(m_AdditionalCriteria[selectedList[0]].Deletable)))
                        {
                            GALDALINMessageBox.Show(GALDALINMessageBoxType.Information, Melrilix.Galdalin.ResourceLibrary.CommonUIStrings.Delete, GALDALIN.CommonMessages.GaldalinCustom244, string.Empty, true, GALDALINMessageBoxImage.Error);
                            return;
                        }
                        else
                        {
                            for (int i = selectedList.Count - 1; i >= 0; i--)
                            {
                                if (!(m_AdditionalCriteria[selectedList[i]].Deletable))
                                {
                                    selectedList.RemoveAt(i);
                                }
                            }
                        }
                        // Deletion runs only after the user confirms with the Delete result.
                        if (GALDALINMessageBoxResult.Delete == GALDALINMessageBox.Show(GALDALINMessageBoxType.DeleteConfirmation, GALDALIN.CommonMessages.GaldalinCustom245, GALDALIN.CommonMessages.GaldalinCustom246, false))
                        {
                            DeleteAdditionalCriterias(selectedList);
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
        ///Click event handler for AdditionalCriteriaInsert
        /// </summary>
        private void AdditionalCriteriaInsert_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // With criteria present, an active row is required to know where to insert. An
                // empty list inserts at 0.
                if (m_AdditionalCriteria.Count > 0 && AdditionalCriteriaGrid.ActiveRecord == null)
                {
                    GALDALINMessageBox.Show(GALDALINMessageBoxType.Error, Melrilix.Galdalin.ResourceLibrary.CommonUIStrings.ErrorCaption, GALDALIN.CommonMessages.GaldalinCustom247, null, false, GALDALINMessageBoxImage.Error);
                }
                else
                {
                    //add to the list
                    int index = 0;
                    if (AdditionalCriteriaGrid.ActiveRecord != null)
                    {
                        if (AdditionalCriteriaGrid.ActiveRecord.Index != -1)
                        {
                            index = AdditionalCriteriaGrid.ActiveRecord.Index;
                        }
                    }
                    // The new row has empty texts, so RemoveBlankRecords drops it later if the
                    // user leaves it unfilled.
                    m_AdditionalCriteria.Insert(index, new AdvanceFilterCriteria(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, LogicalOperators.And, typeof(string)));
                    BindAdditionalCriteria();
                    // Rebinding recreates the records, so the inserted row is fetched again by
                    // index to make it active.
                    AdditionalCriteriaGrid.ActiveRecord = AdditionalCriteriaGrid.Records[index];
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        ///Click event handler for AdditionalCriteriaClearAll
        /// </summary>
        private void AdditionalCriteriaClearAll_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (IsAdditionalCriteriaRecordExists())
                {
                    DeleteAllAdditionalCriteria();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        ///Click event handler for AdditionalCriteriaRun
        /// </summary>
        private void AdditionalCriteriaRun_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Data is only requested after validation passes. Validation also refreshes
                // m_AdditionalCriteriaString.
                if (ValidateAdditionalCriteria())
                {
                    BindData();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }


        /// <summary>
        ///Click event handler for QuickSelectionCriteriaGrid.RecordsDeleted 
        /// </summary>
        private void QuickSelectionCriteriaGrid_RecordsDeleted(object sender, RecordsDeletedEventArgs e)
        {
            try
            {
                // Rebinding after a deletion pads the quick grid back to four rows.
                BindQuickSelectionCriteria();
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        ///Click event handler for QuickSelectionCriteriaClearAll
        /// </summary>
        private void QuickSelectionCriteriaClearAll_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                DeleteAllQuickSelectionCriteria();
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        ///Click event handler for QuickSelectionCriteriaRun
        /// </summary>
        private void QuickSelectionCriteriaRun_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The quick rows are validated on their own here, but BindData merges them only
                // when AddToCriteria is checked.
                if (ValidateQuickSelectionCriteria())
                {
                    BindData();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void AddResults_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Close raises the Unloaded handler, which reads this value to decide on
                // persistence and passes it to DialogClosedEvent.
                m_ButtonClicked = MELRILIX.CommonUIFramework.Controls.MultiSelectDialog.Buttons.AddResults;
                this.Close();
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void ReplaceAll_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                m_ButtonClicked = MELRILIX.CommonUIFramework.Controls.MultiSelectDialog.Buttons.ReplaceAll;
                this.Close();
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                m_ButtonClicked = MELRILIX.CommonUIFramework.Controls.MultiSelectDialog.Buttons.Cancel;
                this.Close();
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        ///MouseClick event handler for CriteriaGrid
        /// </summary>
        private void CriteriaGrid_Click(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Stores the grid that was clicked last. The operator, field and value handlers
                // read their active record from m_CriteriaGrid, so they depend on a click having
                // set it first.
                m_CriteriaGrid = sender as XamDataGrid;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        ///Checkbox loaded event handler for CreatedBy checkbox
        /// </summary>
        private void HeaderCheckbox_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                if (sender != null)
                {
                    // The header template can be loaded again, so a new check box takes the
                    // previous one's state before it becomes the tracked instance.
                    if (headerCheckBox != null)
                        (sender as CheckBox).IsChecked = headerCheckBox.IsChecked;
                    headerCheckBox = (sender as CheckBox);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        ///Checkbox loaded event handler for Header Checkbox
        /// </summary>
        private void HeaderCheckBox_Changed(object sender, RoutedEventArgs e)
        {
            try
            {
                if (sender != null)
                {
                    // A null (indeterminate) state converts to false, and the strings "True" or
                    // "False" are written into every CreatedBy cell. GetSelectedItems looks for
                    // "True".
                    bool val = Convert.ToBoolean((sender as CheckBox).IsChecked);
                    foreach (DataRecord dr in CriteriaResultsGrid.Records)
                    {
                        dr.Cells["CreatedBy"].Value = val.ToString();
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }


        /// <summary>
        ///Checkbox Clickd event handler for cell Checkbox
        /// </summary>
        private void CellCheckBox_Changed(object sender, RoutedEventArgs e)
        {
            try
            {
                if (sender != null)
                {
                    bool val = Convert.ToBoolean((sender as CheckBox).IsChecked);
                    // Only a record with a real index is updated, then the header is recalculated
                    // from all records.
                    if (CriteriaResultsGrid.ActiveRecord != null)
                    {
                        if (CriteriaResultsGrid.ActiveRecord.Index > -1)
                        {
                            ((DataRecord)CriteriaResultsGrid.ActiveRecord).Cells["CreatedBy"].Value = val.ToString();
                        }
                    }

                    int checkCount = 0;
                    if (headerCheckBox != null)
                    {
                        //Count the number of boolean values are true, and make the header check box appropriately checked.
                        foreach (Record dr in CriteriaResultsGrid.Records)
                        {
                            // Counts the records whose CreatedBy text is exactly "True".
                            checkCount += (((dr as DataRecord).Cells["CreatedBy"].Value != null && (dr as DataRecord).Cells["CreatedBy"].Value.ToString().Equals("True") ? 1 : 0) == 1 ? 1 : 0);
                        }

                        // The header is true when all rows are ticked, indeterminate (null) when
                        // some are, and false when none are. For example, 3 of 5 ticked gives
                        // null.
                        if (checkCount > 0)
                        {
                            //if some are selected
                            if (checkCount == CriteriaResultsGrid.Records.Count)
                            {
                                headerCheckBox.IsChecked = true;
                            }
                            else
                            {
                                headerCheckBox.IsChecked = null;
                            }
                        }
                        else //None are selected.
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

        /// <summary>
        ///Click event handler for Radio Check boxes
        /// </summary>
        private void AddToCriteria_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Changing the merge option reloads at once, so the results match whether quick
                // criteria are included.
                BindData();
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Adds the blank filter as default least row of additional criteria
        /// </summary>
        private void AddDefaultRowAdditionalCriteria()
        {
            // The template row carries addCriteriaText as its field name. Other code recognizes it
            // by that text and skips it in moves, deletes, persistence and row hiding.
            AdvanceFilterCriteria defaultCriteria = new AdvanceFilterCriteria("", addCriteriaText, "", "", "", LogicalOperators.And, typeof(string));

            m_AdditionalCriteria.Add(defaultCriteria);

            BindAdditionalCriteria();

            // The row before the template, the last real criterion, is made active. With only the
            // template row nothing is activated.
            if (AdditionalCriteriaGrid.Records.Count > 1)
            {
                this.AdditionalCriteriaGrid.ActiveRecord = this.AdditionalCriteriaGrid.Records[this.AdditionalCriteriaGrid.Records.Count - 2];
            }
        }

        /// <summary>
        /// loads the saved filter criteria
        /// </summary>
        private void LoadFiltersPersisted()
        {
            // Loading needs persistence enabled, a helper type and a work item. The helper's
            // static LoadComplexLookupData is called by reflection with the work item, the key and
            // the expected list type.
            if (IsFilterPersistenceEnabled == true
            && GetHelperType != null && WorkItem != null)
            {
                object[] parameters = new object[] { WorkItem, "UserFilters," + GetPersistenceKey(), typeof(List<AdvanceFilterCriteria>) };
                object returnvalue = (GetHelperType.GetMethod("LoadComplexLookupData").Invoke(null, parameters));
                if (returnvalue != null)
                {
                    m_AdditionalCriteria = (List<AdvanceFilterCriteria>)returnvalue;
                }
                else
                {
                    m_AdditionalCriteria = new List<AdvanceFilterCriteria>();
                }
                //Remove the additional criteria which is the template row for new search
                m_AdditionalCriteria.RemoveAll(filter => filter.FieldName.Equals(addCriteriaText));
                //Check whether the Values in the advance Filter Criteria is still exist in the List collection.
                DataManipulation.CheckAdvanceFilterCriterias(m_DataSource, m_Columns, new List<ListColumn>(), m_AdditionalCriteria);
            }
        }

        /// <summary>
        /// Combination of the dialog title and the first column names,
        /// or the lookup type when one is set
        /// </summary>
        /// <returns></returns>
        private string GetPersistenceKey()
        {
            string persistenceKey = string.Empty;

            // The key must come out the same at load and at save, so Title and the data columns
            // must not change in between. The loop adds at most five column names, because it
            // stops after index 4. For example, "Lookup" with columns A to F gives
            // "Lookup,A,B,C,D,E".
            if (Type == LookupType.None)
            {
                persistenceKey = Title;
                if (m_DataSource != null)
                {
                    for (int i = 0; i < m_DataSource.Columns.Count; i++)
                    {
                        persistenceKey += "," + m_DataSource.Columns[i].ColumnName;
                        if (i > 3)
                        {
                            break;
                        }
                    }
                }
            }
            else
            {
                persistenceKey = Type.ToString();
            }
            return persistenceKey;
        }
        /// <summary>
        /// saves the user inputed filter criterias
        /// </summary>
        private void SaveFiltersPersistence()
        {
            if (IsFilterPersistenceEnabled == true
            && GetHelperType != null && WorkItem != null)
            {
                MethodInfo methodInfo = null;
                string persistenceKey = GetPersistenceKey();

                object[] parameters = null;
                // Template rows are removed before saving, which also changes the live list while
                // the window is closing.
                m_AdditionalCriteria.RemoveAll(filter => filter.FieldName.Equals(addCriteriaText));

                if (m_ObsoleteAdditionalCriteria != null)
                {
                    // Any obsolete saved criteria are appended, so they are written back with the
                    // current ones.
                    m_AdditionalCriteria.AddRange(m_ObsoleteAdditionalCriteria);
                }
              
                // Saving uses the helper's static PersistComplexLookupData under the same
                // "UserFilters," key that LoadFiltersPersisted reads.
                methodInfo = GetHelperType.GetMethod("PersistComplexLookupData");
                parameters = new object[] { WorkItem, "UserFilters," + persistenceKey, m_AdditionalCriteria };
                methodInfo.Invoke(null, parameters);
            }
        }

        /// <summary>
        ///Gererates the grid columns to display the data
        /// </summary>
        private void AddColumns()
        {
            // if the grid auto creates the columns then add those columns to the columnlist with default settings
            if (AutoGenerateFields.Value)
            {
                m_Columns.Clear();
                foreach (DataColumn dataColumn in m_DataSource.Columns)
                {
                    m_Columns.Add(new ListColumn(dataColumn.Caption));
                }
            }
            //if columns has been pre-defined of them
            if (m_Columns.Count > 0)
            {
                Field field = null;
                FieldLayout fieldLayout = new FieldLayout();

                Style headerCheckboxStyle = (Style)(CriteriaResultsGrid.FindResource("HeaderCheckboxStyle"));
                Style cellCheckboxStyle = (Style)(CriteriaResultsGrid.FindResource("CellCheckboxStyle"));

                // The first data column becomes the check box column, 40 wide for the label and 10
                // for the cell, with the header and cell check box styles.
                if (headerCheckboxStyle != null)
                {
                    field = new Field();
                    field.Name = m_DataSource.Columns[0].ColumnName;
                    field.Settings.LabelWidth = 40;
                    field.Settings.CellWidth = 10;
                    field.Settings.LabelPresenterStyle = headerCheckboxStyle;
                    field.Settings.EditorStyle = cellCheckboxStyle;
                    fieldLayout.Fields.Add(field);
                }

                foreach (ListColumn column in Columns)
                {
                    // DataColumnCollection matches names without regard to case, so the configured
                    // name is replaced by the table's own spelling and type. Configured columns
                    // missing from the table get no field.
                    if (m_DataSource.Columns.Contains(column.ColumnName))
                    {
                        column.ColumnName = m_DataSource.Columns[column.ColumnName].ColumnName;
                        column.DataType = m_DataSource.Columns[column.ColumnName].DataType;

                        field = new Field();
                        field.Name = column.ColumnName;
                        field.Label = column.Caption;
                        field.Settings.AllowEdit = false;
                        field.Settings.EditorType = typeof(XamTextEditor);
                        if (column.Visible)
                        {
                            if (column.ColumnWidth.HasValue)
                            {
                                field.Settings.LabelWidth = Convert.ToDouble(column.ColumnWidth);
                                field.Settings.CellWidth = Convert.ToDouble(column.ColumnWidth);
                            }
                            else
                            {
                                // Without a set width, the caption is measured with unlimited
                                // space and its desired width is used for both label and cell, so
                                // the column fits its header.
                                LabelPresenter labelPresenter = new LabelPresenter
                                {
                                    Content = field.Label
                                };

                                labelPresenter.Measure(new System.Windows.Size(Double.PositiveInfinity, Double.PositiveInfinity));

                                field.Settings.LabelWidth = Double.NaN;

                                double maxWidth = labelPresenter.DesiredSize.Width;

                                field.Settings.LabelWidth = maxWidth;
                                field.Settings.CellWidth = maxWidth;
                            }
                            field.Settings.LabelHeight = 32;
                        }
                        else
                        {
                            field.Visibility = Visibility.Collapsed;
                        }
                        fieldLayout.Fields.Add(field);
                    }
                }

                // The last data column is added as a hidden field, so it is part of the layout but
                // never shown.
                field = new Field();
                field.Name = m_DataSource.Columns[m_DataSource.Columns.Count - 1].ColumnName;
                field.Visibility = Visibility.Collapsed;
                fieldLayout.Fields.Add(field);

                // The new layout replaces every existing layout, which resets any previous sorting
                // on the result grid.
                CriteriaResultsGrid.FieldLayouts.Clear();
                CriteriaResultsGrid.FieldLayouts.Add(fieldLayout);
            }
            else
            {
                // Reached when there are no configured columns and auto-generation did not supply
                // any.
                throw new System.ArgumentException(GALDALIN.CommonMessages.GaldalinCustom248);
            }
        }

        /// <summary>
        /// applies the default sorting for the resutl grid
        /// </summary>
        private void ApplyDefaultSorting()
        {
            if (CriteriaResultsGrid.FieldLayouts.Count > 0)
            {
                FieldSortDescription sortDescription = new FieldSortDescription();
                // The field name comes from the SortMember getter, which can throw when an
                // explicit member is not a field.
                sortDescription.FieldName = SortMember;
                sortDescription.Direction = m_SortDirection;
                CriteriaResultsGrid.FieldLayouts[0].SortedFields.Add(sortDescription);
            }
        }

        /// <summary>
        ///Cheks whether there are any recods in the AdditionalCriteriaGrid Grid
        /// </summary>
        /// <returns>true if a record exixts</returns>
        private bool IsAdditionalCriteriaRecordExists()
        {
            bool recordExists = true;
            // Collapsed records still count here, because the check uses ViewableRecords only to
            // see whether the grid has any records at all.
            if (AdditionalCriteriaGrid.ViewableRecords.Count <= 0)
            {
                GALDALINMessageBox.Show(GALDALINMessageBoxType.Error, Melrilix.Galdalin.ResourceLibrary.CommonUIStrings.ErrorCaption, GALDALIN.CommonMessages.GaldalinCustom249, null, false, GALDALINMessageBoxImage.Error);
                recordExists = false;
            }

            return recordExists;
        }

        /// <summary>
        /// returns the selected rows from the AdditionalCriteriaGrid dgrid
        /// </summary>
        /// <returns>selected rows list of indexes</returns>
        private List<int> GetSelectedRowIndex(string errorMessage)
        {
            List<int> selectedList = new List<int>();

            if (this.AdditionalCriteriaGrid.ActiveRecord != null)
            {
                if (this.AdditionalCriteriaGrid.ActiveRecord.Index != -1)
                {
                    // The active row is marked selected so a row that was only focused still
                    // counts as chosen.
                    this.AdditionalCriteriaGrid.ActiveRecord.IsSelected = true;
                }
            }

            foreach (ISelectableItem item in AdditionalCriteriaGrid.SelectedItems)
            {
                Record dr = (Record)item;
                // Hidden rows and the template row are left out, so only visible real criteria are
                // moved or deleted.
                if (dr.Index >= 0 && dr.Visibility == Visibility.Visible)
                {
                    if (!((DataRecord)dr).Cells["FieldName"].Value.ToString().Equals(addCriteriaText))
                    {
                        selectedList.Add(dr.Index);
                    }
                }
            }

            selectedList.Sort();
            if (selectedList.Count <= 0)
            {
                // The caller's text is appended to the common prefix message to name the action
                // that needed a selection.
                GALDALINMessageBox.Show(GALDALINMessageBoxType.Error, Melrilix.Galdalin.ResourceLibrary.CommonUIStrings.ErrorCaption, GALDALIN.CommonMessages.GaldalinCustom250 + errorMessage, null, false, GALDALINMessageBoxImage.Error);
            }

            return selectedList;
        }

        /// <summary>
        ///validates the additional criteria entered, and gives the message if any mately exists
        /// </summary>
        /// <returns> success(true)/fail(false)</returns>
        private bool ValidateAdditionalCriteria()
        {
            bool valid = true;
            //for blank added newly
            if (RemoveBlankRecords())
            {
                BindAdditionalCriteria();
            }
            // keywordUIList lets date keyword labels pass as valid values. Only after a clean
            // check is the filter string rebuilt.
            string invalidValues = DataManipulation.ValidateData(AdditionalCriteriaGrid, keywordUIList, true);
            if (!string.IsNullOrEmpty(invalidValues))
            {
                invalidValues = GALDALIN.CommonMessages.GaldalinCustom252.Replace("{0}", invalidValues);
                GALDALINMessageBox.Show(GALDALINMessageBoxType.Error, GALDALIN.CommonMessages.GaldalinCustom251, invalidValues, null, false, GALDALINMessageBoxImage.Error);
                valid = false;
            }
            else
            {
                m_AdditionalCriteriaString = DataManipulation.CreateFilterString(m_AdditionalCriteria, m_Columns);
            }
            return valid;
        }

        /// <summary>
        /// returns the values of the the rows selected by the user
        /// </summary>
        /// <returns>resutl</returns>
        private ArrayList GetSelectedItems()
        {
            ArrayList boolSelectedItemIndices = new ArrayList();
            ArrayList selectedItems = new ArrayList();

            int index = 0;
            // The first pass collects the record indexes whose CreatedBy cell reads "True".
            foreach (Record r in CriteriaResultsGrid.Records)
            {
                if ((r as DataRecord).Cells["CreatedBy"].Value != null && (r as DataRecord).Cells["CreatedBy"].Value.ToString() == "True")
                {
                    boolSelectedItemIndices.Add((r as DataRecord).Index);
                }
            }

            if (boolSelectedItemIndices.Count > 0)
            {
                // The second pass walks the grid's data source in order and keeps the items at
                // those positions, so record index and source position must match.
                foreach (object x in CriteriaResultsGrid.DataSource)
                {
                    if (boolSelectedItemIndices.Contains(index))
                    {
                        selectedItems.Add(x);
                    }
                    index++;

                }
            }

            return selectedItems;
        }

        /// <summary>
        ///Binds the Quick selcetion criteria to the grid
        /// </summary>
        private void BindQuickSelectionCriteria()
        {
            if (m_QuickSelectionCriteria != null)
            {
                // Each criterion takes its type from the DataTable column of the same name, and
                // its stored column name is replaced by the matching caption, compared without
                // case.
                m_QuickSelectionCriteria.ForEach(filterCriteria =>
                {
                    if (m_DataSource.Columns.Contains(filterCriteria.FieldName))
                    {
                        filterCriteria.DataType = m_DataSource.Columns[filterCriteria.FieldName].DataType;
                    }

                    // This is added for the replacing column captions.
                    ListColumn selectedColumn = m_Columns.Find(delegate(ListColumn f) { return f.ColumnName.ToUpper().Equals(filterCriteria.FieldName.ToUpper()); });

                    if (selectedColumn != null)
                    {
                        filterCriteria.FieldName = selectedColumn.Caption;
                    }
                });
            }

            // The source is set to null first because the same list instance is assigned again,
            // and that forces the grid to rebuild its records.
            this.QuickSelectionCriteriaGrid.DataSource = null;

            // The grid always shows at least four rows: one saved criterion gets three empty rows
            // in the "General" group.
            for (int i = m_QuickSelectionCriteria.Count; i < 4; i++)
            {
                m_QuickSelectionCriteria.Add(new FilterCriteria() { GroupName = "General" });
            }

            this.QuickSelectionCriteriaGrid.DataSource = m_QuickSelectionCriteria;
        }

        /// <summary>
        ///Bind the Additional criterias to the grid
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void BindAdditionalCriteria()
        {
            // Rebinding by clearing and reassigning the same list recreates the records. That also
            // makes every record visible again, so the hiding pass below must follow.
            this.AdditionalCriteriaGrid.DataSource = null;
            this.AdditionalCriteriaGrid.DataSource = m_AdditionalCriteria;

            //by default if you refresh the grid the records collapsed visibility will be brought back to visible state. so we need change those.
            foreach (DataRecord r in this.AdditionalCriteriaGrid.Records)
            {
                // Rows that are not blank or the template are checked against Fields. A field
                // missing from its group's captions is hidden but stays in the list.
                if (r.Cells["FieldName"].Value != null
                    && !string.IsNullOrEmpty(r.Cells["FieldName"].Value.ToString())
                    && r.Cells["FieldName"].Value.ToString() != addCriteriaText)
                {
                    try
                    {
                        // The empty catch covers rows whose group is not in Fields, where Get
                        // returns null.
                        if (!Fields.Get(r.Cells["GroupName"].Value.ToString()).Contains(r.Cells["FieldName"].Value.ToString()))
                        {
                            r.Visibility = Visibility.Collapsed;
                        }
                    }

                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        ///Binds the resutl data to the grid
        /// </summary>
        private void BindData()
        {
            if (LoadDataOnFilter != null)
            {
                // Quick criteria are merged only when AddToCriteria is checked. In every other
                // case the owner receives just the additional grid's conditions.
                if (AddToCriteria.IsChecked == true)
                {
                    if (QuickSelectionCriteria.Count > 0)
                    {
                        System.Xml.XmlElement conditionalXml = advanceFilterHelper.GetData(QuickSelectionCriteriaGrid);

                        System.Xml.XmlNodeList conditions = conditionalXml.SelectNodes("Condition");
                        if (conditions.Count > 0)
                        {
                            // The last quick condition gets the "And" tag so it joins the first
                            // additional condition.
                            conditions[conditions.Count - 1].SelectSingleNode("AndOR").Attributes["Tag"].Value = "And";
                            // The XML is spliced as text. Any closing Conditions tag is removed
                            // from the quick part, and the additional part's inner XML is appended
                            // with its opening Conditions tag removed.
                            conditionalXml.InnerXml = conditionalXml.InnerXml.Replace("</Conditions>", "");
                            conditionalXml.InnerXml = conditionalXml.InnerXml + advanceFilterHelper.GetData(AdditionalCriteriaGrid).InnerXml.Replace("<Conditions>", "");
                            conditions = conditionalXml.SelectNodes("Condition");

                            if (conditions.Count > 0)
                            {
                                // The final merged condition's tag is emptied, so no operator is
                                // left dangling at the end.
                                conditions[conditions.Count - 1].SelectSingleNode("AndOR").Attributes["Tag"].Value = "";
                            }

                            if (LoadDataOnFilter != null)
                            {
                                LoadDataOnFilter(conditionalXml);
                            }
                        }
                        else
                        {
                            if (LoadDataOnFilter != null)
                            {
                                LoadDataOnFilter(advanceFilterHelper.GetData(AdditionalCriteriaGrid));
                            }
                        }
                    }
                    else
                    {
                        if (LoadDataOnFilter != null)
                        {
                            LoadDataOnFilter(advanceFilterHelper.GetData(AdditionalCriteriaGrid));
                        }
                    }
                }
                else
                {
                    if (LoadDataOnFilter != null)
                    {
                        LoadDataOnFilter(advanceFilterHelper.GetData(AdditionalCriteriaGrid));
                    }
                }
            }
            // Needs a ClientID column. A single record with an empty ClientID is collapsed, so a
            // result with no data shows no row.
            if (CriteriaResultsGrid.Records.Count == 1 && string.IsNullOrEmpty(((CriteriaResultsGrid.Records[0] as DataRecord).Cells["ClientID"].Value).ToString()))
            {
                this.CriteriaResultsGrid.Records[0].Visibility = Visibility.Collapsed;
            }

            if (headerCheckBox != null)
            {
                // New results start with nothing ticked, so the header check box is reset.
                headerCheckBox.IsChecked = false;
            }
        }

        /// <summary>
        ///removes all the blank recoeds in the result criteria
        /// </summary>
        /// <returns>true if exists,false otherwise</returns>
        private bool RemoveBlankRecords()
        {
            bool recordsFound = false;
            // Walks backwards, so removing an entry does not shift the entries still to be
            // checked.
            for (int i = m_AdditionalCriteria.Count - 1; i >= 0; i--)
            {
                AdvanceFilterCriteria criteria = m_AdditionalCriteria[i];

                // A row counts as blank only when both parentheses, the field, the operator and
                // the value are all empty. The template row is never blank, since its field name
                // is set.
                if (string.IsNullOrEmpty(criteria.OpenParenthesis) &&
                    string.IsNullOrEmpty(criteria.FieldName) &&
                    string.IsNullOrEmpty(criteria.ComparisonOperatorString) &&
                    string.IsNullOrEmpty(criteria.FieldValue) &&
                    string.IsNullOrEmpty(criteria.CloseParenthesis)
                    )
                {
                    m_AdditionalCriteria.Remove(criteria);
                    recordsFound = true;
                }
            }

            return recordsFound;
        }

        /// <summary>
        /// validates the entered quick selection Criteria(field name should not be null,comparison valu shuld match)
        /// </summary>
        /// <returns>success(true)/fail(false)</returns>
        private bool ValidateQuickSelectionCriteria()
        {
            bool valid = true;
            // Validation of the quick grid takes no keyword list, so date keywords are not
            // accepted there.
            string invalidValues = DataManipulation.ValidateData(QuickSelectionCriteriaGrid, false);

            if (!string.IsNullOrEmpty(invalidValues))
            {
                // "{0}" in the message is replaced by the invalid values that the validator
                // reported.
                invalidValues = GALDALIN.CommonMessages.GaldalinCustom252.Replace("{0}", invalidValues);
                GALDALINMessageBox.Show(GALDALINMessageBoxType.Error, GALDALIN.CommonMessages.GaldalinCustom253, invalidValues, null, false, GALDALINMessageBoxImage.Error);
                valid = false;
            }
            return valid;
        }

        ///<summary>
        /// moves the additional criterias selected by user up or down

        /// </summary>
        /// <param name="selectedList">selected list</param>
        /// <param name="moveIndex">-1(up) or 1(down)</param>
        private void MoveAdditionalCriteria(List<int> selectedList, int moveIndex)
        {
            List<int> newSelectedList = new List<int>();
            //this is to get the indexes which are not visible, considering them also while moving up/down
            foreach (int index in selectedList)
            {
                int oldRecordIndex = index + moveIndex;
                AdvanceFilterCriteria advTemp = m_AdditionalCriteria[index];

                //While the record in the visiblity is not visible, increment/decrement it by the move index
                while (AdditionalCriteriaGrid.Records[oldRecordIndex].Visibility == Visibility.Collapsed)
                {
                    if (oldRecordIndex > 0 && oldRecordIndex < m_AdditionalCriteria.Count - 2)
                    {
                        //loop increment/decrement
                        oldRecordIndex += moveIndex;
                    }
                    else
                    {
                        break;
                    }
                }

                // The criterion is taken out and reinserted at its target, which shifts the rows
                // in between by one.
                m_AdditionalCriteria.Remove(advTemp);
                m_AdditionalCriteria.Insert(oldRecordIndex, advTemp);

                newSelectedList.Add(oldRecordIndex);
            }

            BindAdditionalCriteria();

            // Rebinding clears the selection, so the moved rows are selected again at their new
            // indexes.
            foreach (int index in newSelectedList)
            {
                this.AdditionalCriteriaGrid.Records[index].IsSelected = true;
            }
        }

        /// <summary>
        ///deletes an additional criteria
        /// </summary>
        /// <param name="selectedList"></param>
        private void DeleteAdditionalCriterias(List<int> selectedList)
        {
            // Removing from the highest index down keeps the remaining ascending indexes valid.
            for (int i = selectedList.Count - 1; i >= 0; i--)
            {
                m_AdditionalCriteria.RemoveAt(selectedList[i]);
            }

            BindAdditionalCriteria();
        }

        /// <summary>
        ///deletes all the additional criteria
        /// </summary>
        private void DeleteAllAdditionalCriteria()
        {
            string confirmationMessage = CommonMessages.GaldalinCustom254;

            if (m_AdditionalCriteria != null && m_AdditionalCriteria.Count > 0)
            {
                // After confirmation, only visible, deletable, non-template rows are removed.
                // Hidden and protected criteria stay in the filter.
                if (GALDALINMessageBox.Show(GALDALINMessageBoxType.DefaultConfirmtion, "Warning", confirmationMessage, null, true, GALDALINMessageBoxImage.Question).Equals(GALDALINMessageBoxResult.Yes))
                {
                    foreach (DataRecord dc in this.AdditionalCriteriaGrid.Records)
                    {
                        if (dc.Cells["FieldName"].Value.ToString() != addCriteriaText && dc.Visibility == Visibility.Visible)
                        {
                            if (((AdvanceFilterCriteria)dc.DataItem).Deletable == true)
                            {
                                m_AdditionalCriteria.Remove((AdvanceFilterCriteria)dc.DataItem);
                            }
                        }
                    }
                    BindAdditionalCriteria();
                    // The filter runs again at once with what remains. Passing null is safe
                    // because the Run handler ignores its arguments.
                    AdditionalCriteriaRun_Click(null, null);
                }
            }
        }

        /// <summary>
        ///deletes all the quiick selection criteria
        /// </summary>
        private void DeleteAllQuickSelectionCriteria()
        {
            //if there are no rows, notifies the user and exits this function
            if (m_QuickSelectionCriteria == null || m_QuickSelectionCriteria.Count == 0)
            {
                GALDALINMessageBox.Show(GALDALINMessageBoxType.Error, Melrilix.Galdalin.ResourceLibrary.CommonUIStrings.ErrorCaption, GALDALIN.CommonMessages.GaldalinCustom256, null, false, GALDALINMessageBoxImage.Error);
                return;
            }

            // Clearing needs quick selection enabled. Otherwise an error is shown and the rows
            // stay.
            if (IsQuickSelectionEnabled)
            {
                string confirmationMessage = GALDALIN.CommonMessages.GaldalinCustom257.Replace("{0}", "\n");

                if (GALDALINMessageBox.Show(GALDALINMessageBoxType.DefaultConfirmtion,
                    GALDALIN.CommonMessages.GaldalinCustom255,
                    confirmationMessage,
                    null,
                    true,
                    GALDALINMessageBoxImage.Question).Equals(GALDALINMessageBoxResult.Yes))
                {
                    // After clearing, the grid is padded back to four empty rows and the search
                    // runs again.
                    m_QuickSelectionCriteria.Clear();
                    BindQuickSelectionCriteria();
                    QuickSelectionCriteriaRun_Click(null, null);

                }
            }
            else
            {
                GALDALINMessageBox.Show(GALDALINMessageBoxType.Error, Melrilix.Galdalin.ResourceLibrary.CommonUIStrings.ErrorCaption, GALDALIN.CommonMessages.GaldalinCustom258, null, false, GALDALINMessageBoxImage.Error);
            }
        }

        /// <summary>
        ///joins the quick seleciton criterias to return a SqL string
        /// </summary>
        /// <param name="quickSelectionCriteria"></param>
        /// <returns>SQL string</returns>
        private string CreateFilterString(List<FilterCriteria> quickSelectionCriteria)
        {
            string strLogicalOperator = string.Empty;
            StringBuilder strData = new StringBuilder("(");

            // Each criterion's logical operator joins it to the next one, and captions that map to
            // no table column are skipped. For example, A with Or followed by B gives "(  (A) Or
            // (B))".
            foreach (FilterCriteria singleData in quickSelectionCriteria)
            {
                string fieldName = DataManipulation.GetFieldNameByCaption(m_Columns, singleData.FieldName);
                if (m_DataSource.Columns.Contains(fieldName))
                {
                    strData.Append(" " + strLogicalOperator + " ");
                    strData.Append("(" + DataManipulation.CreateFilterCondition(fieldName, singleData.ComparisonOperatorString, singleData.FieldValue, singleData.DataType) + ")");
                    strLogicalOperator = singleData.LogicalOperator.ToString();
                }
            }
            // When no criterion applies, the result is "(1=1)", a condition that matches every
            // row.
            if (strData.ToString().Equals("("))
            {
                strData.Append("1=1");
            }

            strData.Append(")");
            return strData.ToString();
        }

        private string FetchSortMemberValue()
        {
            try
            {
                FieldLayout fieldLayout = this.CriteriaResultsGrid.FieldLayouts[0];
                // The lookup is only a check: the indexer throws for an unknown name, and that is
                // turned into ArgumentException with the resource message.
                Field field = fieldLayout.Fields[m_SortMember];
            }
            catch (Exception)
            {
                throw new System.ArgumentException(GALDALIN.CommonMessages.GaldalinCustom240);
            }
            return m_SortMember;
        }


        /// <summary>
        /// Loaded event handler for Field Name
        /// </summary>
        private void FieldName_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                if (sender is GALDALINComboTreeView)
                {
                    GALDALINComboTreeView treeCombo = sender as GALDALINComboTreeView;
                    // The tree is filled from the grouped captions in Fields.
                    treeCombo.DataSource = Fields;
                    if (treeCombo.Content is GALDALINComboBox)
                    {
                        GALDALINComboBox cmb = treeCombo.cmbSelect;
                        if (m_CriteriaGrid.ActiveRecord != null)
                        {
                            // A criterion whose Deletable cell is false gets a disabled field
                            // combo, so protected criteria keep their field.
                            if (!System.Convert.ToBoolean((((DataRecord)m_CriteriaGrid.ActiveRecord).Cells["Deletable"].Value)))
                            {
                                cmb.IsEnabled = false;
                            }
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
        /// To populate the Field Value dropdown
        /// </summary>
        /// <param name="fieldName">Field Name</param>
        /// <param name="attributeName">Comparision Operator</param>
        /// <param name="dataType">get type</param>
        private void GetValueData(string fieldName, string attributeName, out Type dataType, string groupName)
        {
            // The type defaults to string, and the shared values list is emptied before any new
            // lookup.
            dataType = typeof(string);

            string dataTypeFromDictionary = string.Empty;
            if (values != null)
                values.Clear();

            if (fieldName != null && !string.IsNullOrEmpty(fieldName))
            {
                string keyName = string.Empty;

                // "All Roles" always uses the StaffID reference, whatever the dictionary holds.
                if (fieldName == "All Roles")
                {
                    keyName = "StaffID";
                    dataTypeFromDictionary = "varchar";
                }
                else
                {
                    foreach (int key in m_DataDictionary.Keys)
                    {
                        //To check if the field names from added helpers match.
                        if (fieldName.Equals(m_DataDictionary[key][1]) && groupName == m_DataDictionary[key][4])
                        {
                            keyName = m_DataDictionary[key][2];
                            dataTypeFromDictionary = m_DataDictionary[key][3];
                            break;
                        }
                    }
                }
                // A field with a reference key gets its choices from the owner's
                // GetPopupValueByReference handler, called with firm id 1. That handler must then
                // be subscribed. ListColumn is returned as the type to mark the field as a pick
                // list.
                if (!string.IsNullOrEmpty(keyName))
                {
                    values = GetPopupValueByReference(1, keyName);
                    dataType = typeof(ListColumn);
                    return;
                }

                // Without a key, the SQL type name, compared without case, sets the type. For
                // example, "bigint" gives int and an unknown name gives string.
                switch (dataTypeFromDictionary.ToLower())
                {
                    case "varchar":
                        dataType = typeof(string);
                        break;
                    case "int":
                    case "bigint":
                        dataType = typeof(int);
                        break;
                    case "datetime":
                        dataType = typeof(DateTime);
                        break;
                    case "money":
                        dataType = typeof(DbType);
                        break;
                    default:
                        dataType = typeof(string);
                        break;
                }

            }
        }

        /// <summary>
        /// Builds the grouped list of fields that are not hidden
        /// </summary>
        /// <returns></returns>
        private NameValueCollection GetAvailableFields()
        {
            if (m_DataDictionary == null)
                return null;
            NameValueCollection nameValues = new NameValueCollection();

            NameValueCollection generalNameValues = new NameValueCollection();
            NameValueCollection keywordNameValues = new NameValueCollection();
            foreach (int key in m_DataDictionary.Keys)
            {
                // Entries flagged "H", in either case, are left out of the tree.
                if (!m_DataDictionary[key][5].ToUpper().Equals("H"))
                {
                    if (m_DataDictionary[key][4] == _uiKeywordGroupName)
                    {
                        keywordNameValues.Add(m_DataDictionary[key][4], m_DataDictionary[key][1]);
                    }
                    else
                    {
                        // Positive keys keep their own groups in dictionary order. Keys of zero or
                        // less and the keyword group are collected apart and added after them, so
                        // they appear last.
                        if (key > 0)
                        {
                            nameValues.Add(m_DataDictionary[key][4], m_DataDictionary[key][1]);
                        }
                        else
                        {
                            generalNameValues.Add(m_DataDictionary[key][4], m_DataDictionary[key][1]);
                        }
                    }
                }
            }
            if (generalNameValues.Count > 0)
            {
                nameValues.Add(generalNameValues);
            }
            if (keywordNameValues.Count > 0)
            {
                nameValues.Add(keywordNameValues);
            }

            return nameValues;
        }


        private void fieldValueComboBox_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The value list is rebuilt every time the combo becomes visible, with the old source
            // cleared before loading.
            if ((sender as UIElement).Visibility == Visibility.Visible)
            {
                GALDALINComboBox fieldValueComboBox = sender as GALDALINComboBox;
                if (fieldValueComboBox != null)
                {
                    if (fieldValueComboBox.IsVisible)
                    {
                        fieldValueComboBox.ItemsSource = null;
                        LoadDropdown(fieldValueComboBox);
                    }
                }
            }
        }

        /// <summary>
        /// Load field values for a given field.
        /// </summary>
        /// <param name="fieldValueComboBox">Combobox to load.</param>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "TODO: Review suppression.")]
        private void LoadDropdown(ComboBox fieldValueComboBox)
        {
            DataRecord dr = (DataRecord)m_CriteriaGrid.ActiveRecord;
            string fieldName = dr.Cells["FieldName"].Value.ToString();
            string groupName = dr.Cells["GroupName"].Value.ToString();
            string oldOperatorValue = dr.Cells["ComparisonOperatorString"].Value.ToString();
            // A blank test disables the value combo. Otherwise the combo is disabled only for a
            // protected criterion.
            if (oldOperatorValue.Equals("Is blank") || oldOperatorValue.Equals("Is not blank"))
            {
                fieldValueComboBox.Text = string.Empty;
                fieldValueComboBox.IsEnabled = false;
            }
            else
            {
                if (!System.Convert.ToBoolean((((DataRecord)m_CriteriaGrid.ActiveRecord).Cells["Deletable"].Value)))
                {
                    fieldValueComboBox.IsEnabled = false;
                }
            }

            //Update the datatype.
            Type dataType;
            // Recomputes the row's type and fills the shared values list for the chosen field.
            GetValueData(dr.Cells["FieldName"].Value.ToString(), dr.Cells["ComparisonOperatorString"].Value.ToString(), out dataType, dr.Cells["GroupName"].Value.ToString());
            ((DataRecord)m_CriteriaGrid.ActiveRecord).Cells["DataType"].Value = dataType;

            // get the values for field based on firmid and referance name

            if (values != null && values.Count > 0)
            {
                // adding current user to the specific fields
                if (fieldName == "Staff ID" || fieldName == "Assigned" || fieldName == "Recipient" || fieldName == "Staff Assigned" || fieldName == "Surcharge Assignee" || fieldName == "Created By" || fieldName == "Modified By" || fieldName == "Assignee" || fieldName == "Created by" || fieldName == "Modified By" || fieldName == "All Roles" || fieldName == "Bill Manager" || fieldName == "File Holder" || groupName == CLIENT_RESPONSIBLE_STAFF || groupName == _uiKeywordGroupName)
                {
                    List<System.Windows.Controls.ComboBoxItem> itemSource = new List<System.Windows.Controls.ComboBoxItem>(); foreach (string value in values)
                    {
                        ComboBoxItem item = new ComboBoxItem();
                        item.Content = value;
                        itemSource.Add(item);

                    }
                    Run run = new Run("Current User");
                    run.FontWeight = FontWeights.Bold;
                    GALDALINTextBlock txtBlock = new GALDALINTextBlock();
                    txtBlock.Inlines.Add(run);
                    ComboBoxItem currentUserItem = new ComboBoxItem();
                    currentUserItem.Content = txtBlock;
                    itemSource.Add(currentUserItem);
                    fieldValueComboBox.ItemsSource = itemSource;
                }
                else
                {
                    fieldValueComboBox.ItemsSource = values;
                }
            }
            // When no values were found, ItemsSource is left as it was, which after the visibility
            // handler means empty.
            fieldValueComboBox.UpdateLayout();
        }

        public void GenerateFieldLayoutForResultCriteriaGrid()
        {
            // Builds the result layout straight from m_Columns, without checking the DataTable.
            // The check box column here is named "CreatedBy", the same column the check box
            // handlers and GetSelectedItems read.
            if (m_Columns.Count > 0)
            {
                FieldLayout fieldLayout = new FieldLayout();

                Field field = null;

                Style headerCheckboxStyle = (Style)(CriteriaResultsGrid.FindResource("HeaderCheckboxStyle"));
                Style cellCheckboxStyle = (Style)(CriteriaResultsGrid.FindResource("CellCheckboxStyle"));

                if (headerCheckboxStyle != null)
                {
                    field = new Field();
                    field.Name = "CreatedBy";
                    field.Settings.LabelWidth = 40;
                    field.Settings.CellWidth = 10;
                    field.Settings.LabelPresenterStyle = headerCheckboxStyle;
                    field.Settings.EditorStyle = cellCheckboxStyle;
                    fieldLayout.Fields.Add(field);
                }

                foreach (ListColumn column in m_Columns)
                {
                    field = new Field();
                    if (column.ColumnWidth.HasValue)
                    {
                        field.Settings.CellWidth = column.ColumnWidth.Value;
                    }

                    field.Name = column.ColumnName;
                    field.Label = column.Caption;
                    field.Settings.CellClickAction = CellClickAction.SelectCell;
                    field.Settings.AllowEdit = false;
                    // Hidden columns are collapsed but kept in the layout, and widths are set only
                    // for cells with an explicit width.
                    field.Visibility = column.Visible == true ? Visibility.Visible : Visibility.Collapsed;
                    fieldLayout.Fields.Add(field);
                }

                CriteriaResultsGrid.FieldLayouts.Clear();
                CriteriaResultsGrid.FieldLayouts.Add(fieldLayout);
            }
        }

        private void GALDALINComboTreeView_LostFocus(object sender, RoutedEventArgs e)
        {
            // Acts only once the dropdown is closed and nothing is selected. An untouched template
            // row is removed and replaced by a fresh one, and any other row gets its previous
            // field name back.
            if ((sender is GALDALINComboTreeView) && !(sender as GALDALINComboTreeView).cmbSelect.IsDropDownOpen)
            {
                if ((sender as GALDALINComboTreeView).SelectedValue == null || (sender as GALDALINComboTreeView).SelectedValue.ToString() == System.String.Empty)
                {
                    if (_selectedFieldName == addCriteriaText)
                    {
                        DeleteRow(m_CriteriaGrid.ActiveRecord.Index);
                    }
                    else if (!string.IsNullOrEmpty(_selectedFieldName))
                    {
                        (m_CriteriaGrid.ActiveRecord as DataRecord).Cells["FieldName"].Value = _selectedFieldName;
                    }
                }
            }
            // Leaving the control ends the current edit, so the next field change is checked
            // against the limit again.
            isCRSHandled = false;// making false to accept changes for next One
        }

        /// <summary>
        /// Helper method to find the selected item
        /// </summary>
        /// <param name="item">TreeViewItem</param>
        /// <param name="fieldName">FieldName that has to be selected</param>
        /// <returns>Is Matched</returns>
        [SuppressMessage("MELRILIX.NextGen.Correctness", "NG1002:DirectRecursion", Justification = "TODO: Review suppression.")]
        private bool SetSelectedItemForFieldNameOnLoad(GALDALINTreeViewItem item, String fieldName)
        {
            // Depth-first search of the tree. A match among the item's direct children is
            // selected, and the item's header becomes _groupName. The method returns true for such
            // a direct match.
            foreach (GALDALINTreeViewItem f in item.Items)
            {
                if (f.Header.ToString() == fieldName)
                {
                    f.IsSelected = true;
                    _groupName = item.Header.ToString();
                    return true;
                }
                if (f.HasItems)
                {
                   SetSelectedItemForFieldNameOnLoad(f, fieldName);
                }
            }
            return false;
        }

        /// <summary>
        /// Function to delete the added CRS More than allowed
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void DeleteRow(int recordIndex)
        {
            try
            {
                // Removing the row and appending a new template row keeps one template at the end.
                // Failures such as an out-of-range index are swallowed, and the list is then left
                // as it was.
                m_AdditionalCriteria.RemoveAt(recordIndex);
                AddDefaultRowAdditionalCriteria();
            }
            catch 
            {
            }
        }

        private void AdditionalCriteriaGrid_CellDeactivating(object sender, CellDeactivatingEventArgs e)
        {
            isCRSHandled = false;
        }
        private void AdditionalCriteriaGrid_CellActivating(object sender, CellActivatingEventArgs e)
        {
            DataRecord dr = e.Cell.Record;
            // The count is reset and recomputed only when the grid holds at least
            // MAX_CRS_CRITERIA_ALLOWED records. For example, with 9 rows it stays 0, so the limit
            // cannot trigger, while 12 rows with 10 in the restricted group give 10.
            CRSFieldCount = 0;
            if (dr !=null && dr.ParentCollection != null && dr.ParentCollection.Count >= MAX_CRS_CRITERIA_ALLOWED)
            {
                foreach (Record r in dr.ParentCollection)
                {
                    if ((r as DataRecord).Cells["GroupName"].Value != null && ((r as DataRecord).Cells["GroupName"].Value).Equals(CLIENT_RESPONSIBLE_STAFF))
                    {
                        CRSFieldCount++;
                    }
                }
            }
            }
        private void AdditionalCriteriaGrid_EditModeEnded(object sender, EditModeEndedEventArgs e)
        {
        }

        private void cmb_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
        }

        private void cmb_DropDownOpened(object sender, EventArgs e)
        {
            // Used by the quick grid's value combo: the criterion's field and group select the
            // reference list. A field without a reference key leaves values empty or null.
            GALDALINComboBox cmb = sender as GALDALINComboBox;
            FilterCriteria fc = (FilterCriteria)(((DataRecord)cmb.DataContext).DataItem);
            Type type = null;
            GetValueData(fc.FieldName, fc.ComparisonOperatorString, out type, fc.GroupName);
            cmb.ItemsSource = values;
        }

        /// <summary>
        /// Build the data for field operator based on the field value.
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">No parameter passed here.</param>
        private void cbValue_Initialized(object sender, EventArgs e)
        {
            // Only a combo that is visible when initialized loads its values. Hidden ones are
            // loaded later by the visibility handler.
            if ((sender as UIElement).Visibility == Visibility.Visible)
            {
                GALDALINComboBox fieldValueComboBox = sender as GALDALINComboBox;
                if (fieldValueComboBox != null)
                {
                    LoadDropdown(fieldValueComboBox);
                }
            }
        }

        /// <summary>
        /// DatePickerKeywordControl Loaded Event
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">No parameter passed here.</param>
        private void DatePickerKeywordControl_Loaded(object sender, RoutedEventArgs e)
        {
            //Assigning the keyword list to the DatePickerKeyword control
            if (sender is DatePickerKeywordControl)
            {
                ((DatePickerKeywordControl)sender).KeyWordsList = keywordList;
            }
        }

        /// <summary>
        /// GALDALINTextBox_TextChanged
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">No parameter passed here.</param>
        private void GALDALINTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            //Synchronizing the keyword text box and the combo BOx
            if (((GALDALINTextBox)sender).TemplatedParent is XamTextEditor)
            {
                (((XamTextEditor)((GALDALINTextBox)sender).TemplatedParent)).Text = ((GALDALINTextBox)sender).Text;
            }
        }

        /// <summary>
        /// rangeControlValue_Loaded
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">No parameter passed here.</param>
        private void rangeControlValue_Loaded(object sender, RoutedEventArgs e)
        {
            //Passing the keyword list to the range control
            if (sender is GALDALINRangeControl)
            {
                ((GALDALINRangeControl)sender).SelectedRangeType = RangeType.Date;
                ((GALDALINRangeControl)sender).KeyWordsListdata = keywordList;
            }
        }

        #endregion Internal Methods
    }
}
