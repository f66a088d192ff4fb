namespace MELRILIX.CommonUIFramework.Controls.Lookups
{
    #region Namespaces

    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.Data;
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Input;
    using System.Windows.Threading;
    using System.Xml;

    using Infragistics.Windows.DataPresenter;
    using Infragistics.Windows.DataPresenter.Events;
    using Infragistics.Windows.Editors;

    using Melrilix.Galdalin.ResourceLibrary;
    #endregion

    /// <summary>
    /// Advance Filter.xaml Of Smart Client.
    /// </summary>
    public partial class AdvanceFilterN : Window, IDisposable
    {
        public delegate void ShowHelpEventHandler(object sender, HelpLink helpId);
        public delegate List<string> GetPopUpValueByReferenceEventHandler(int firmId, string referenceName);
        public delegate XmlElement GetConditionsHandler();
        public delegate int GetRecordCount(XmlElement conditions);

        /// <summary>
        /// Help topics that can be requested from the advance filter.
        /// </summary>
        public enum HelpLink
        {
            HowDoISetupMyCriteria = 0,
            HelpIcon = 1
        }

        #region Private  members
        
        /// <summary>
        /// Used to Collect Dropdown values 
        /// </summary>
        private DataTable m_DataSource;
        private AdvanceFilterHelper advanceFilterHelper;

        /// <summary>
        /// Advance Filter.xaml Of Smart Client.
        /// Set the DataDictionary
        /// </summary>
        private Dictionary<int, List<string>> m_DataDictionary;
        private string m_FieldValueText = String.Empty;

        /// <summary>
        /// Used to store the filter criteria shown in the grid.
        /// </summary>
        private List<AdvanceFilterCriteria> m_FilterCriterias = new List<AdvanceFilterCriteria>();

        /// <summary>
        /// Used to store the keyword group from UI 
        /// </summary>
        private string _uiKeywordGroupName;

        /// <summary>
        ///  Used to track the CRS grouping.
        /// </summary>
        private const string CLIENT_RESPONSIBLE_STAFF = "Client Responsible Staff";

        /// <summary>
        /// Used to track the group name.
        /// </summary>
        private string _groupName;

        /// <summary>
        /// Used to track the CRS error.
        /// </summary>
        private bool isCRSHandled;


        /// <summary>
        /// Used to track the CRS count.
        /// </summary>
        private int CRSFieldCount;

        /// <summary>
        /// Used to track the max message count.
        /// </summary>
        private const int MAX_CRITERIA_ALLOWED = 15;

        /// <summary>
        /// Used to initialize the MAX message count.
        /// </summary>
        private const int MAX_CRS_CRITERIA_ALLOWED = 10;

        /// <summary>
        /// Used to initialize the value array.
        /// </summary>
        private List<string> values;

        /// <summary>
        /// Used to initialize the date keywords list.
        /// </summary>
        private ObservableCollection<KeywordData> keywordList = new ObservableCollection<KeywordData>();

        /// <summary>
        /// Used to initialize keyword UI list.
        /// </summary>
        private Dictionary<string, string> keywordUIList = new Dictionary<string, string>();

        /// <summary>
        /// Used to initialize the filter conditions.
        /// </summary>
        private XmlElement filterConditions;
        #endregion

        #region Properties and events
        /// <summary>
        /// Gets or sets the available fields grouped by group name.
        /// </summary>
        public NameValueCollection Fields { get; set; }

        /// <summary>
        /// Gets or sets the filter criteria.
        /// </summary>
        public List<AdvanceFilterCriteria> FilterCriterias
        {
            get { return m_FilterCriterias; }
            set { m_FilterCriterias = value; }
        }

        /// <summary>
        /// Sets the data source.
        /// </summary>
        public DataTable DataSource
        {
            set { m_DataSource = value; }
        }

        /// <summary>
        /// Sets the data dictionary.
        /// </summary>
        public Dictionary<int, List<string>> DataDictionary
        {
            set { m_DataDictionary = value; }
        }

        /// <summary>
        /// Raised when the dialog is closed.
        /// </summary>
        public event EventHandler CallBackEvent;

        /// <summary>
        /// Raised when help is requested.
        /// </summary>
        public event ShowHelpEventHandler ShowHelpEvent;

        /// <summary>
        /// Raised to get the predefined values of a reference.
        /// </summary>
        public event GetPopUpValueByReferenceEventHandler GetPopupValueByReference;

        /// <summary>
        /// Raised to get the existing conditions.
        /// </summary>
        public event GetConditionsHandler GetConditionsOnDemand;

        /// <summary>
        /// Raised to get the record count for the conditions.
        /// </summary>
        public event GetRecordCount GetRecordCountOnDemand;
        #endregion

        #region Advance filter Initialization
        /// <summary>
        /// Defining the Command for Help.
        /// </summary>
        /// 
        public static RoutedCommand HelpCommand = new RoutedCommand();

        /// <summary>
        /// Initializes a new instance of the AdvanceFilter class. Advance Filter.xaml Of Smart Client.
        /// </summary>
        /// <param name="lstAvailableColumns">Gets the available columns for selecting in the AdvanceFilter</param>
        /// <param name="GetConditionsOnDemand">Gets the Helper File to select the query and view records.</param>
        /// <param name="uiKeywordGroupName">The UI keyword group name for Advance filter.</param>
        public AdvanceFilterN(Dictionary<int, List<string>> lstAvailableColumns, GetConditionsHandler GetConditionsOnDemand, string uiKeywordGroupName)
        {
            try
            {
                // The InitializeComponent() call is required to initialize
                // the WPF application under Visual Studio.
                // It is generated by the XAML file's Build Action property
                // being equal to 'Page'.
                InitializeComponent();

                this.DataDictionary = lstAvailableColumns;
                _uiKeywordGroupName = uiKeywordGroupName;
                this.Fields = this.GetAvailableFields(lstAvailableColumns);
                this.GetConditionsOnDemand = GetConditionsOnDemand;
                this.advanceFilterHelper = new AdvanceFilterHelper(m_DataDictionary);
                this.GetFilterCriteriaList();
                this.InitializeEvents();
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Initialize the event.
        /// </summary>
        private void InitializeEvents()
        {
            this.Loaded += new RoutedEventHandler(this.AdvanceFilter_Loaded);
            this.lnkHowDoISetUp.LostKeyboardFocus += new KeyboardFocusChangedEventHandler(this.lnkHowDoISetUp_LostKeyboardFocus);
            this.AdvanceCriteriaGrid.RecordsDeleting += new EventHandler<Infragistics.Windows.DataPresenter.Events.RecordsDeletingEventArgs>(this.DeleteCriteria_Click);
            this.AdvanceCriteriaGrid.EditModeStarting += new EventHandler<EditModeStartingEventArgs>(this.AdvanceCriteriaGrid_EditModeStarting);
            this.AdvanceCriteriaGrid.CellChanged += new EventHandler<CellChangedEventArgs>(this.AdvanceCriteriaGrid_CellChanged);
            this.AdvanceCriteriaGrid.RecordActivated += new EventHandler<RecordActivatedEventArgs>(this.AdvanceCriteriaGrid_RecordActivated);
            this.AdvanceCriteriaGrid.MouseRightButtonUp += new MouseButtonEventHandler(this.AdvanceCriteriaGrid_MouseRightButtonUp);
            this.AdvanceCriteriaGrid.CellDeactivating += new EventHandler<CellDeactivatingEventArgs>(this.AdvanceCriteriaGrid_CellDeactivating);
            this.AdvanceCriteriaGrid.CellActivating += new EventHandler<CellActivatingEventArgs>(this.AdvanceCriteriaGrid_CellActivating);
        }

        /// <summary>
        /// Initialize the mouse right button event.
        /// </summary>
        /// <param name="sender">The event sender object.</param>
        /// <param name="e">The event argument object.</param>
        private void AdvanceCriteriaGrid_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// Initialize the record activated event.
        /// </summary>
        /// <param name="sender">The event sender object.</param>
        /// <param name="e">The event argument object.</param>
        private void AdvanceCriteriaGrid_RecordActivated(object sender, RecordActivatedEventArgs e)
        {
            // to disable delete button for a default row the criteria not added by the user.
            AdvanceFilterCriteria activeRow = ((DataRecord)e.Record).DataItem as AdvanceFilterCriteria;
            if (activeRow.Deletable && activeRow.FieldName != CommonMessages.GaldalinCustom269)
            {
                this.btnDelete.IsEnabled = true;
            }
            else
            {
                this.btnDelete.IsEnabled = false;
            }
        }

        /// <summary>
        /// Initialize the Field tool tip opening.
        /// </summary>
        /// <param name="sender">The event sender object.</param>
        /// <param name="e">The event argument object.</param>
        private void Field_ToolTipOpening(object sender, ToolTipEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// Initialize the advance filter initialization cell changed event.
        /// </summary>
        /// <param name="sender">The event sender object.</param>
        /// <param name="e">The event argument object.</param>
        private void AdvanceCriteriaGrid_CellChanged(object sender, CellChangedEventArgs e)
        {
           
        }

        /// <summary>
        /// Initialize the help button click event.
        /// </summary>
        /// <param name="sender">The event sender object.</param>
        /// <param name="e">The RoutedEventHandler class is used to handle the routed event.</param>
        private void HelpButton_Click(object sender, RoutedEventArgs e)
        {
            this.RaiseShowHelpEvent(HelpLink.HelpIcon);
        }

        /// <summary>
        /// Initialize the how do i setup click event.
        /// </summary>
        /// <param name="sender">The event sender object.</param>
        /// <param name="e">The RoutedEventHandler class is used to handle the routed event.</param>
        private void HowDoISetUp_Click(object sender, RoutedEventArgs e)
        {
            this.RaiseShowHelpEvent(HelpLink.HowDoISetupMyCriteria);
        }
        
        /// <summary>
        /// Initialize the executed help command.
        /// </summary>
        /// <param name="sender">The event sender object.</param>
        /// <param name="e">The ExecutedRoutedEventArgs class provides data for the routed event.</param>
        public void ExecutedHelpCommand(object sender, ExecutedRoutedEventArgs e)
        {
            this.RaiseShowHelpEvent(HelpLink.HelpIcon);
        }
        
        /// <summary>
        /// Raised the help command.
        /// </summary>
        /// <param name="helpId">The help id.</param>
        private void RaiseShowHelpEvent(HelpLink helpId)
        {
            if (this.ShowHelpEvent != null)
            {
                this.ShowHelpEvent(this, helpId);
            }
        }
        #endregion

        #region Field Name event handlers
        /// <summary>
        /// Initialize the advance grid edit mode event.
        /// </summary>
        /// <summary>
        /// Initialize the advance filter data grid.
        /// </summary>
        /// <param name="sender">The event sender object.</param>
        /// <param name="e">The EditModeStartingEventArgs provides context for the event.</param>
        private void AdvanceCriteriaGrid_EditModeStarting(object sender, EditModeStartingEventArgs e)
        {
            //// Disable edit mode if the default row is selected by the User.
            if (e.Cell.Field.Name != "FieldName" && (e.Cell.Record.DataItem as AdvanceFilterCriteria).FieldName.Equals(CommonMessages.GaldalinCustom269))
            {
                e.Cancel = true;
            }
        }        
        #endregion

        #region Advance filter Initialization
        
        /// <summary>
        /// Initialize the advance filter data loaded event.
        /// </summary>
        /// <param name="sender">The event sender object.</param>
        /// <param name="e">The RoutedEventHandler class is used to handle the routed event.</param>
        private void AdvanceFilter_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                this.AddDefaultRow();

                #region UI Keywords
                List<string> dateKeywords = this.GetPopupValueByReference != null ? this.GetPopupValueByReference(1, "DateKeywords") : null;
                if(dateKeywords != null)
                {
                    foreach (string dataItemKeyword in dateKeywords)
                    {
                        if (dataItemKeyword.Length > 0 && dataItemKeyword == "Today")
                        {
                            this.keywordList.Add(new KeywordData("Date(Short) Today", System.DateTime.Now ));
                            this.keywordUIList.Add("Date(Short) Today", dataItemKeyword);
                        }
                    }
                }

                foreach (FilterCriteria criteria in this.m_FilterCriterias)
                {
                    if (criteria.DataType == typeof(DateTime) && this.keywordUIList.ContainsValue(criteria.FieldValue))
                    {
                        foreach (KeyValuePair<string, string> keywordItem in this.keywordUIList)
                        {
                            if (keywordItem.Value == criteria.FieldValue)
                            {
                                criteria.FieldValue = keywordItem.Key; break;
                            }
                        }
                    }
                }

                this.RecordCount_Click(null, null);
                #endregion
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Initialize the link how do i setup keyboard focus event.
        /// </summary>
        /// <param name="sender">The event sender object.</param>
        /// <param name="e">The KeyboardFocusChangedEventArgs provides context for the event.</param>
        private void lnkHowDoISetUp_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            AdvanceCriteriaGrid.ActiveCell = AdvanceCriteriaGrid.RecordManager.Sorted[0].Cells["OpenParenthesis"];
        }

        /// <summary>
        /// Initialize the advance filter sorting event.
        /// </summary>
        /// <param name="sender">The event sender object.</param>
        /// <param name="e">The SortingEventArgs provides data for the sorting event.</param>
        private void AdvanceCriteriaGrid_Sorting(object sender, SortingEventArgs e)
        {
            try
            {
                if (null != e)
                {
                    e.Cancel = true;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Initialize the advance filter record deleted event.
        /// </summary>
        /// <param name="sender">The event sender object.</param>
        /// <param name="e">The RecordsDeletingEventArgs provides data for the event.</param>
        private void DeleteCriteria_Click(object sender, RecordsDeletingEventArgs e)
        {
            try
            {
                if (null != e)
                {
                    e.Cancel = true;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion

        #region Methods for Delete, Parenthesis and Logical Operations
        /// <summary>
        /// Fire when the delete button click.
        /// </summary>
        /// <param name="sender">The event sender object.</param>
        /// <param name="e">The RoutedEventHandler class is used to handle the routed event.</param>
        private void Delete_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (null != this.AdvanceCriteriaGrid.ActiveRecord && this.AdvanceCriteriaGrid.ActiveRecord.Index > -1)
                {
                    this.AdvanceCriteriaGrid.ActiveRecord.IsSelected = true;
                }

                if (this.AdvanceCriteriaGrid.SelectedItems.Records.Count > 0)
                {
                    ////Before deleting the row, perform validations for the below case
                    ////AND Name < “Sample” AND Name = “Test” -> If the user deletes the // first incomplete record with AND opearator, the whole management query will // become invalid. Hence restrict deleting if more than 1 rows are left or the last row is the incomplete row      
                    Record lastRecord = this.AdvanceCriteriaGrid.Records[this.AdvanceCriteriaGrid.Records.Count - 1];
                    if (this.AdvanceCriteriaGrid.SelectedItems.Records.Count == 1)
                    {
                        if (this.AdvanceCriteriaGrid.SelectedItems.Records[0] == lastRecord)
                        {
                            return;
                        }
                    }

                    if (GALDALINMessageBox.Show(GALDALINMessageBoxType.DeleteConfirmation, "Delete filter criteria", "Are you sure you want to delete the selected filter(s)?", false) == GALDALINMessageBoxResult.Delete)
                    {
                        foreach (DataRecord selectedRecord in this.AdvanceCriteriaGrid.SelectedItems.Records)
                        {
                            if (selectedRecord != lastRecord && (selectedRecord.DataItem as AdvanceFilterCriteria).Deletable)
                            {
                                this.m_FilterCriterias.Remove(selectedRecord.DataItem as AdvanceFilterCriteria);
                            }

                            selectedRecord.IsSelected = false;
                        }

                        this.BindData();
                        this.btnDelete.IsEnabled = false;
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the index of the Record at the Top
        /// </summary>
        /// <param name="sender">The event sender object.</param>
        /// <param name="e">The RoutedEventHandler class is used to handle the routed event.</param>
        private void LeftParenthesis_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (sender != null)
                {
                    if (((Button)sender).Content.ToString().Length >= 3)
                    {
                        ((Button)sender).Content = string.Empty;
                    }
                    else
                    {
                        Button leftParenthesis = (Button)sender;
                        leftParenthesis.Content += "(";
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the index of the Record at the Top.
        /// </summary>
        /// <param name="sender">The event sender object.</param>
        /// <param name="e">The RoutedEventHandler class is used to handle the routed event.</param>
        private void RightParenthesis_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (sender != null)
                {
                    if (((Button)sender).Content.ToString().Length >= 3)
                    {
                        ((Button)sender).Content = string.Empty;
                    }
                    else
                    {
                        Button rightParenthesis = (Button)sender;
                        rightParenthesis.Content += ")";
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion

        #region Methods for Control Intialization and Events
        /// <summary>
        /// Initialized template for Field Name control Data.
        /// </summary>
        /// <param name="sender">The event sender object.</param>
        /// <param name="e">The EventArgs is the base class for classes containing event data.</param>
        private void FieldName_Initialized(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Initialized template for FieldOperator Data.
        /// </summary>
        /// <param name="sender">The event sender object.</param>
        /// <param name="e">The EventArgs is the base class for classes containing event data.</param>
        private void FieldOperator_Initialized(object sender, EventArgs e)
        {
            try
            {
                if (sender != null)
                {
                    ComboBox c = sender as ComboBox;

                    if (null != this.AdvanceCriteriaGrid.ActiveRecord)
                    {
                        c.ItemsSource = DataManipulation.GetComparisonOperators(((DataRecord)this.AdvanceCriteriaGrid.ActiveRecord).Cells["DataType"].Value as Type);

                        //// To diable the combobox in the default row
                        if (Convert.ToBoolean(((DataRecord)this.AdvanceCriteriaGrid.ActiveRecord).Cells["Deletable"].Value) == false)
                        {
                            c.IsEnabled = false;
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
        /// Event Fires when a user selects different options for Field Operator Control.
        /// </summary>
        /// <param name="sender">The event sender object.</param>
        /// <param name="e">The SelectionChangedEventArgs provides context for the event.</param>
        private void FieldOperator_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (null != e && e.AddedItems.Count > 0)
                {
                    DataRecord CurrentRecord = this.AdvanceCriteriaGrid.ActiveRecord as DataRecord;

                    if (!string.IsNullOrEmpty(((DataRecord)this.AdvanceCriteriaGrid.ActiveRecord).Cells["FieldName"].Value.ToString())
                                                        && e.AddedItems[0].ToString().Equals("Is blank")
                                                        || e.AddedItems[0].ToString().Equals("Is not blank"))
                    {
                        CurrentRecord.Cells["FieldValue"].Value = string.Empty;
                    }

                    if (e.RemovedItems.Count > 0)
                    {
                        CurrentRecord.Cells["FieldValue"].Value = string.Empty;
                    }
                }                
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Initilized Template for Logical Operator Control for And/Or operations.
        /// </summary>
        /// <param name="sender">The event sender object.</param>
        /// <param name="e">The EventArgs is the base class for classes containing event data.</param>
        private void LogicalOperator_Initialized(object sender, EventArgs e)
        {
            try
            {
                if (sender != null)
                {
                    ComboBox c = sender as ComboBox;
                    c.Items.Add("And");
                    c.Items.Add("Or");

                    if (null != this.AdvanceCriteriaGrid.ActiveRecord)
                    {
                        if (Convert.ToBoolean(((DataRecord)this.AdvanceCriteriaGrid.ActiveRecord).Cells["Deletable"].Value) == false)
                        {
                            c.IsEnabled = false;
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
        /// Initilized Template for Open and Closing Parenthesis Controls.
        /// </summary>
        /// <param name="sender">The event sender object.</param>
        /// <param name="e">The EventArgs is the base class for classes containing event data.</param>
        private void Parenthesis_Initialized(object sender, EventArgs e)
        {
            try
            {
                if (sender != null)
                {
                    Button b = sender as Button;

                    if (null != this.AdvanceCriteriaGrid.ActiveRecord)
                    {
                        if (Convert.ToBoolean(((DataRecord)this.AdvanceCriteriaGrid.ActiveRecord).Cells["Deletable"].Value) == false)
                        {
                            b.IsEnabled = false;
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
        /// Initilized Template for Field Name Control
        /// </summary>
        /// <param name="sender">The event sender object.</param>
        /// <param name="e">The SelectionChangedEventArgs provides context for the event.</param>
        private void FieldName_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if ((null != e) && (e.AddedItems.Count > 0))
                {
                    DataRecord CurrentRecord = this.AdvanceCriteriaGrid.ActiveRecord as DataRecord;
                    string previousColumnName = CurrentRecord.Cells["FieldName"].Value.ToString();

                    this._groupName = CurrentRecord.Cells["GroupName"].Value.ToString();

                    if ((this._groupName != (((GALDALINTreeViewItem)((GALDALINComboTreeView)sender).SelectedItem).Parent as GALDALINTreeViewItem).Header.ToString()) || (previousColumnName == "Click here to add criteria"))
                    {
                        if (HandleCRSMAX(sender, previousColumnName, _groupName,isCRSHandled))
                        {
                            this.isCRSHandled = true;
                            if (this.AdvanceCriteriaGrid.ActiveCell != null)
                            {
                                this.AdvanceCriteriaGrid.ActiveCell.IsSelected = true;
                            }

                            return;
                        }
                    }

                    CurrentRecord.Cells["FieldName"].Value = ((GALDALINTreeViewItem)e.AddedItems[0]).Header.ToString();

                    // This check is required as initialized methods get fired after cell value changed event.
                    if (!previousColumnName.Equals((e.AddedItems[0] as GALDALINTreeViewItem).Header.ToString()))
                    {
                        CurrentRecord.Cells["ComparisonOperatorString"].Value = "Equal (=)";

                        /////Field names to be reset need to reset the FildValue if user
                        /////Selects a different columns Other than of previous selection
                        CurrentRecord.Cells["FieldValue"].Value = string.Empty;
                    }

                    CurrentRecord.Cells["GroupName"].Value = (((GALDALINTreeViewItem)((GALDALINComboTreeView)sender).SelectedItem).Parent as GALDALINTreeViewItem).Header.ToString();

                    Type valueDataType;
                    this.GetValueData(CurrentRecord.Cells["FieldName"].Value.ToString(), CurrentRecord.Cells["ComparisonOperatorString"].Value.ToString(), out valueDataType, CurrentRecord.Cells["GroupName"].Value.ToString());

                    CurrentRecord.Cells["DataType"].Value = valueDataType;

                    if (previousColumnName.Equals(CommonMessages.GaldalinCustom269))
                    {
                        this.AddDefaultRow();
                        this.btnDelete.IsEnabled = true;
                    }

                    //// capturing the CRS criteria so that max count(10)
                    //// to be handled.
                    this.isCRSHandled = false;

                    if (this.AdvanceCriteriaGrid.ActiveCell != null)
                    {
                        this.AdvanceCriteriaGrid.ActiveCell.IsSelected = true;
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        private bool HandleCRSMAX(object sender, string columnName, string _groupName, bool isCRSHandedBefore)
        {
            if (isCRSHandedBefore)
            {
                return true;
            }

            GALDALINComboTreeView comboTree = (GALDALINComboTreeView)sender;

            bool retVal = false;

            if (!(comboTree.Content is Grid))
            {
                return retVal;
            }

            GALDALINComboBox cmbBox = (((comboTree.Content as Grid).Children[0]) as GALDALINComboBox);
            if (cmbBox == null)
            {
                return retVal;
            }

            GALDALINTreeView ptree = cmbBox.Items[0] as GALDALINTreeView;
            if (ptree == null)
            {
                return retVal;
            }

            if (ptree.SelectedItem == null)
            {
                return retVal;
            }

            if (!(ptree.SelectedItem is GALDALINTreeViewItem))
            {
                return retVal;
            }

            if (ptree.SelectedItem is GALDALINTreeViewItem && !((ptree.SelectedItem as GALDALINTreeViewItem).Parent is GALDALINTreeViewItem))
            {
                return retVal;
            }

            if ((CRSFieldCount >= MAX_CRS_CRITERIA_ALLOWED)
                && (ptree.SelectedValue != null)
                && ((((ptree.SelectedItem as GALDALINTreeViewItem).Parent as GALDALINTreeViewItem).Header.Equals(CLIENT_RESPONSIBLE_STAFF)))
                && !(ptree.SelectedItem as GALDALINTreeViewItem).Header.Equals(columnName))
            {
                foreach (GALDALINTreeViewItem item in ptree.Items)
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
                            retVal = true;
                            break;
                        }
                    }
                }

                int recordIndexValue = this.AdvanceCriteriaGrid.ActiveRecord.Index;
                GALDALINMessageBoxN.Show("Cannot add more than " + MAX_CRS_CRITERIA_ALLOWED.ToString() + " Client Responsible Staff Conditions in Selection Criteria", "Client Responsible Staff Limit");

                if (columnName == "Click here to add criteria" && (((ptree.SelectedItem as GALDALINTreeViewItem).Parent as GALDALINTreeViewItem).Header.Equals(CLIENT_RESPONSIBLE_STAFF)))
                {
                    this.DeleteRow(recordIndexValue);
                    retVal = true;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Initialize the advance GALDALIN combo tree view lost focus.
        /// </summary>
        /// <param name="sender">The event sender object.</param>
        /// <param name="e">The RoutedEventHandler class is used to handle the routed event.</param>
        private void GALDALINComboTreeView_LostFocus(object sender, RoutedEventArgs e)
        {
            this.isCRSHandled = false;
        }

        [SuppressMessage("MELRILIX.NextGen.Correctness", "NG1002:DirectRecursion", Justification = "TODO: Review suppression.")]
        [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        private bool SetSelectedItemForFieldNameOnLoad(GALDALINTreeViewItem item, string fieldName)
        {
            foreach (GALDALINTreeViewItem subItem in item.Items)
            {
                if (subItem.Header.ToString() == fieldName)
                {
                    subItem.IsSelected = true;
                    this._groupName = item.Header.ToString();
                    return true;
                }

                if (subItem.HasItems)
                {
                    SetSelectedItemForFieldNameOnLoad(subItem, fieldName);
                }
            }

            return false;
        }

        /// <summary>
        /// Delete a row based on the parameter.
        /// </summary>
        /// <param name="recordIndex">The data record index.</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void DeleteRow(int recordIndex)
        {
            try
            {
                this.m_FilterCriterias.RemoveAt(recordIndex);
                this.AddDefaultRow();
            }
            catch
            {
                //// Exceptions are to be ignored.
            }
        }

        /// <summary>
        /// Initialize the advance GALDALIN combo tree view cell de activating event.
        /// </summary>
        /// <param name="sender">The event sender object.</param>
        /// <param name="e">The CellDeactivatingEventArgs provides data for the event.</param>
        private void AdvanceCriteriaGrid_CellDeactivating(object sender, CellDeactivatingEventArgs e)
        {
            this.isCRSHandled = false;
        }

        /// <summary>
        /// Initialize the advance GALDALIN combo tree view cell activating event.
        /// </summary>
        /// <param name="sender">The event sender object.</param>
        /// <param name="e">The CellActivatingEventArgs provides data for the event.</param>
        private void AdvanceCriteriaGrid_CellActivating(object sender, CellActivatingEventArgs e)
        {
            DataRecord CurrentRecord = this.AdvanceCriteriaGrid.ActiveRecord as DataRecord;

            CurrentRecord = e.Cell.Record as DataRecord;

            this.CRSFieldCount = 0;
            if ((null != CurrentRecord) && (null != CurrentRecord.ParentCollection) && (CurrentRecord.ParentCollection.Count >= MAX_CRS_CRITERIA_ALLOWED))
            {
                foreach (Record tempRecord in CurrentRecord.ParentCollection)
                {
                    if (((tempRecord as DataRecord).Cells["GroupName"].Value != null) && (tempRecord as DataRecord).Cells["GroupName"].Value.Equals(CLIENT_RESPONSIBLE_STAFF))
                    {
                        this.CRSFieldCount++;
                    }
                }
            }
        }

        /// <summary>
        /// Add a default row to the grid.
        /// </summary>
        private void AddDefaultRow()
        {
            AdvanceFilterCriteria header = new AdvanceFilterCriteria(string.Empty, CommonMessages.GaldalinCustom269, string.Empty, string.Empty, string.Empty, LogicalOperators.And, typeof(string), string.Empty);
            this.m_FilterCriterias.Add(header);
            this.BindData();

            if (this.AdvanceCriteriaGrid.ViewableRecords.Count > 1)
            {
                this.AdvanceCriteriaGrid.ViewableRecords[this.AdvanceCriteriaGrid.ViewableRecords.Count - 2].IsActive = true;
            }
            else if (this.AdvanceCriteriaGrid.ViewableRecords.Count > 0)
            {
                this.AdvanceCriteriaGrid.Records[0].IsActive = true;
            }
        }

        #region Used to capture events of OK, CANCEL and REFRESH RECORD COUNT Buttons
        /// <summary>
        /// Raises Call Back events.Used to Fire an Event when Ok Button is clicked.
        /// </summary>
        /// <param name="sender">The event sender object.</param>
        /// <param name="e">The RoutedEventArgs class is used for the basic routed event arguments</param>
        private void OK_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (this.ValidateAdvanceFilters())
                {
                    this.CloseDialog(new EventArgs());
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Validate the data and show the error if user entered invalid queries.
        /// </summary>
        /// <returns>Returns the advanced filter validator result.</returns>
        private bool ValidateAdvanceFilters()
        {
            bool isValidated = true;

            string strErrorStr = DataManipulation.ValidateData(this.AdvanceCriteriaGrid, this.keywordUIList, true);
            if (!string.IsNullOrEmpty(strErrorStr))
            {
                strErrorStr = "Following are the validation errors:" + strErrorStr;
                MessageBox.Show(strErrorStr, "Advance Filter Validation", MessageBoxButton.OK, MessageBoxImage.Error);
                isValidated = false;
            }

            return isValidated;
        }
        
        /// <summary>
        /// Raises Call Back events.Used to Fire an Event when Cancel button is clicked.
        /// </summary>
        /// <param name="sender">The event sender object.</param>
        /// <param name="e">The RoutedEventArgs class is used for the basic routed event arguments</param>
        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.CloseDialog(null);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Used to Refresh the Record Count.
        /// </summary>
        /// <param name="sender">The event sender object.</param>
        /// <param name="e">The RoutedEventArgs class is used for the basic routed event arguments</param>
        private void RecordCount_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (this.ValidateAdvanceFilters() && this.GetRecordCountOnDemand != null)
                {
                    int recordCount = this.GetRecordCountOnDemand(this.GetFilterCriteria());
                    this.lblRecordCount.Content = "Record Count: " + recordCount; 
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion

        /// <summary>
        /// Function to Diable the Delete Button, if the user has not selected any row to delete.
        /// </summary>
        private void EnableDeleteButton()
        {
            this.btnDelete.IsEnabled = false;
            foreach (DataRecord selectedRecord in this.AdvanceCriteriaGrid.SelectedItems.Records)
            {
                if (((AdvanceFilterCriteria)selectedRecord.DataItem).Deletable && ((AdvanceFilterCriteria)selectedRecord.DataItem).FieldName != CommonMessages.GaldalinCustom269)
                {
                    this.btnDelete.IsEnabled = true;
                    break;
                }
            }
        }

        /// <summary>
        /// Function to close the Dialog
        /// </summary>
        /// <param name="e">Passes the EventArgs as a Event Parameter</param>
        private void CloseDialog(EventArgs e)
        {
            if (this.CallBackEvent != null)
            {
                if (this.m_FilterCriterias.Count > 0)
                {
                    // to hide the default row before save in advance filter.
                    this.m_FilterCriterias.RemoveAt(this.m_FilterCriterias.Count - 1);
                }

                CallBackEvent(this, e);
            }

            this.Close();
        }

        /// <summary>
        /// Function to Bind the Data to DataGrid.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void BindData()
        {
            this.AdvanceCriteriaGrid.DataSource = null;
            this.AdvanceCriteriaGrid.DataSource = this.m_FilterCriterias;

            foreach (DataRecord rec in this.AdvanceCriteriaGrid.Records)
            {
                if ((rec.Cells["FieldName"].Value != null
                    && !String.IsNullOrEmpty(rec.Cells["FieldName"].Value.ToString())
                    && rec.Cells["FieldName"].Value.ToString() != CommonMessages.GaldalinCustom269))
                {
                    try
                    {
                        if (!(Fields.Get(rec.Cells["GroupName"].Value.ToString()).Contains(rec.Cells["FieldName"].Value.ToString())))
                        {
                            rec.Visibility = Visibility.Collapsed;
                        }
                    }
                    catch
                    {
                        //hiding collapsed tables
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Returns the Available Fileds from Datatable As name value pair.Make it visible.
        /// </summary>
        /// <param name="lstAvailableColumns">The available columns from which the fields are extracted.</param>
        /// <returns>Name Value Collection with all Fields.</returns>
        private NameValueCollection GetAvailableFields(Dictionary<int, List<string>> lstAvailableColumns)
        {
            NameValueCollection availableFieldsCollection = new NameValueCollection();
            
            NameValueCollection availableFieldsCollectionWithoutSubBrand = new NameValueCollection();
            
            NameValueCollection availableFieldsCollectionWithOnlySubBrand = new NameValueCollection();

            foreach (KeyValuePair<int, List<string>> keyValItem in lstAvailableColumns)
            {                
                if (!keyValItem.Value[5].ToUpper().Equals("H"))
                {
                    if (keyValItem.Value[4] == this._uiKeywordGroupName)
                    {
                        availableFieldsCollectionWithOnlySubBrand.Add(keyValItem.Value[4], keyValItem.Value[1]);
                    }
                    else
                    {
                        if (keyValItem.Key > 0)
                        {
                            availableFieldsCollection.Add(keyValItem.Value[4], keyValItem.Value[1]);
                        }
                        else
                        {
                            availableFieldsCollectionWithoutSubBrand.Add(keyValItem.Value[4], keyValItem.Value[1]);
                        }
                    }
                }
            }

            if (availableFieldsCollectionWithoutSubBrand.Count > 0)
            {
                availableFieldsCollection.Add(availableFieldsCollectionWithoutSubBrand);
            }

            ////add users defined sub brand first and then system defined sub brands.
            if (availableFieldsCollectionWithOnlySubBrand.Count > 0)
            {
                availableFieldsCollection.Add(availableFieldsCollectionWithOnlySubBrand);
            }

            return availableFieldsCollection;
        }

        private void FieldName_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                if (null != sender)
                {
                    if (sender is GALDALINComboTreeView)
                    {
                        GALDALINComboTreeView c = sender as GALDALINComboTreeView;
                        c.DataSource = this.Fields;
                        if (c.Content is GALDALINComboBox)
                        {
                            GALDALINComboBox pc = c.cmbSelect;

                            // To diable the combobox in the default row
                            if (null != this.AdvanceCriteriaGrid.ActiveRecord)
                            {
                                if (Convert.ToBoolean(((DataRecord)this.AdvanceCriteriaGrid.ActiveRecord).Cells["Deletable"].Value) == false)
                                {
                                    pc.IsEnabled = false;
                                }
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
        /// Used to Initialize the Data Object to Value Control in UI
        /// </summary>
        /// <param name="fieldName">Name of the Column</param>
        /// <param name="attributeName">Value of the Column</param>
        /// <param name="dataType">Data Type of the Column</param>
        /// <param name="groupName">The column group name.</param>
        private void GetValueData(string fieldName, string attributeName, out Type dataType, string groupName)
        {
            dataType = typeof(string);

            // default data type is text
            string dataTypeString = string.Empty;

            if (fieldName != null && !String.IsNullOrEmpty(fieldName))
            {
                string referenceName = string.Empty;
                if (fieldName == "All Roles")
                {
                    referenceName = "StaffID";
                    dataTypeString = "varchar";
                }
                else
                {
                    // search for requested column among columns fetched from datamapping table
                    foreach (KeyValuePair<int, List<string>> keyValueItem in this.m_DataDictionary)
                    {
                        if (fieldName.Equals(keyValueItem.Value[1]) && groupName == keyValueItem.Value[4])
                        {
                            referenceName = keyValueItem.Value[2];
                            dataTypeString = keyValueItem.Value[3];
                            break;
                        }
                    }
                }
    
                // if column has predefined values that needs ot be shown in value control 
                if (!String.IsNullOrEmpty(referenceName) && this.GetPopupValueByReference != null)
                {
                    this.values = this.GetPopupValueByReference(1, referenceName);
                    dataType = typeof(ListColumn);
                }
                else  // else set value control according to data type.
                {
                    switch (dataTypeString.ToLower())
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
        }

        /// <summary>
        /// Used to Get Existing Filter Criteria, if the user is trying to change the existing condition
        /// </summary>
        private void GetFilterCriteriaList()
        {
            if(this.GetConditionsOnDemand != null)
            {
                this.filterConditions = this.GetConditionsOnDemand();
                if(this.filterConditions!= null)
                {
                    XmlNodeList conditions = this.filterConditions.SelectNodes("Condition");
                    
                    if (conditions != null && conditions.Count > 0)
                    {
                        string logicalOperator = string.Empty;
                        foreach (XmlNode condition in conditions)
                        {
                            if (condition.SelectSingleNode("Field") != null &&
                                !string.IsNullOrEmpty(condition.SelectSingleNode("Field").Attributes["FieldName"].Value))
                            {
                                AdvanceFilterCriteria filter = new AdvanceFilterCriteria();

                                filter.OpenParenthesis = condition.SelectSingleNode("OpeningBrackets") == null ? String.Empty
                                : condition.SelectSingleNode("OpeningBrackets").Attributes["Value"].Value;

                                filter.CloseParenthesis = condition.SelectSingleNode("ClosingBrackets") == null ? String.Empty
                                : condition.SelectSingleNode("ClosingBrackets").Attributes["Value"].Value;

                                filter.FieldValue = condition.SelectSingleNode("Value") == null ? string.Empty
                                : condition.SelectSingleNode("Value").Attributes["Val"].Value;

                                filter.ComparisonOperatorString = condition.SelectSingleNode("Operator") == null ? string.Empty
                                : this.advanceFilterHelper.GetOperatorUIValue(condition.SelectSingleNode("Operator").Attributes["Tag"].Value);

                                filter.FieldName = condition.SelectSingleNode("Field") == null ? string.Empty
                                : this.GetColumnAliasName(condition.SelectSingleNode("Field").Attributes["FieldName"].Value);

                                logicalOperator = condition.SelectSingleNode("AndOR") == null ? string.Empty
                                : condition.SelectSingleNode("AndOR").Attributes["Tag"].Value;

                                if (!string.IsNullOrEmpty(logicalOperator) && logicalOperator.ToUpper() == "AND")
                                {
                                    filter.LogicalOperator = LogicalOperators.And;
                                }
                                else if (!string.IsNullOrEmpty(logicalOperator) && logicalOperator.ToUpper() == "OR")
                                {
                                    filter.LogicalOperator = LogicalOperators.Or;
                                }

                                foreach (int key in this.m_DataDictionary.Keys)
                                {
                                    if (this.m_DataDictionary[key][0] == condition.SelectSingleNode("Field").Attributes["FieldName"].Value)
                                    {
                                        filter.GroupName = this.m_DataDictionary[key][4];
                                        break;
                                    }
                                }

                                string dataTypeString = condition.SelectSingleNode("Field") == null ? string.Empty
                                : condition.SelectSingleNode("Field").Attributes["DataType"].Value;

                                switch (dataTypeString)
                                {
                                    case "varchar":
                                        filter.DataType = typeof(string);
                                        break;
                                    case "int":
                                    case "bigint":
                                        filter.DataType = typeof(int);
                                        break;
                                    case "datetime":
                                        filter.DataType = typeof(DateTime);
                                        break;
                                    case "money":
                                        filter.DataType = typeof(DbType);
                                        break;
                                    default:
                                        filter.DataType = typeof(string);
                                        break;
                                }

                                this.m_FilterCriterias.Add(filter);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Used to get the AliasName for the Particular Column.
        /// </summary>
        /// <param name="fieldName">Name of the Column</param>
        /// <returns>An Alias Name</returns>
        private string GetColumnAliasName(string fieldName)
        {
            string aliasName = string.Empty;

            foreach (int key in this.m_DataDictionary.Keys)
            {
                if (this.m_DataDictionary[key][0] == fieldName)
                {
                    aliasName = this.m_DataDictionary[key][1];
                }
            }

            return aliasName;
        }

        /// <summary>
        /// Initialized template for fieldValue combo box.
        /// </summary>
        /// <param name="sender">The event sender object.</param>
        /// <param name="e">The RoutedEventArgs class is used for the basic routed event arguments</param>
        private void cbValue_Loaded(object sender, RoutedEventArgs e)
        {
            GALDALINComboBox fieldValueComboBox = sender as GALDALINComboBox;
            if (fieldValueComboBox != null)
            {
                this.LoadDropdown(fieldValueComboBox);
            }
        }

        /// <summary>
        /// visibility property of fieldValueComboBox is changed based on operator selected.
        /// </summary>
        /// <param name="sender">The event sender object.</param>
        /// <param name="e">The visibility property object.</param>
        private void fieldValueComboBox_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            GALDALINComboBox fieldValueComboBox = sender as GALDALINComboBox;
            if ((fieldValueComboBox != null && fieldValueComboBox.IsVisible))
            {
                fieldValueComboBox.ItemsSource = null;

                this.LoadDropdown(fieldValueComboBox);
            }
        }

        /// <summary>
        /// Initialize the GALDALIN text box on text changed event.
        /// </summary>
        /// <param name="sender">The event sender object.</param>
        /// <param name="e">The  TextChangedEventArgs class is used for the text changed event arguments</param>
        private void GALDALINTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if ((sender as GALDALINTextBox).TemplatedParent is XamTextEditor)
            {
                ((ValueEditor)((sender as GALDALINTextBox).TemplatedParent as XamTextEditor)).Text = (sender as GALDALINTextBox).Text;
            }
        }

        /// <summary>
        /// Used to Load the Dorpdown with Values Fetched from Key Pair List created bsed on column name.
        /// </summary>
        /// <param name="fieldValueComboBox">fieldValueComboBox is the parameter passed to the method.</param>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "TODO: Review suppression.")]
        private void LoadDropdown(ComboBox fieldValueComboBox)
        {
            DataRecord dr = this.AdvanceCriteriaGrid.ActiveRecord as DataRecord;
            string comparisionOperator = dr.Cells["ComparisonOperatorString"].Value.ToString();
            string columnName = dr.Cells["FieldName"].Value.ToString();
            string groupName = dr.Cells["GroupName"].Value.ToString();

            if (comparisionOperator.Equals("Is blank") || comparisionOperator.Equals("Is not blank"))
            {
                fieldValueComboBox.Text = string.Empty;
                fieldValueComboBox.IsEnabled = false;
            }
            else if (Convert.ToBoolean(((DataRecord)this.AdvanceCriteriaGrid.ActiveRecord).Cells["Deletable"].Value) == false)
            {
                //// To disable the fieldvalue combo if the 
                //// selected record is the default record
                fieldValueComboBox.IsEnabled = false;
            }
                
            Type valueDataType;
            this.GetValueData(dr.Cells["FieldName"].Value.ToString(), dr.Cells["ComparisonOperatorString"].Value.ToString(), out valueDataType, dr.Cells["GroupName"].Value.ToString());

            dr.Cells["DataType"].Value = valueDataType;

            if (this.values != null && this.values.Count > 0)
            {
                FrameworkElementFactory factory = new FrameworkElementFactory(typeof(GALDALINComboBox));

                if (columnName == "Staff ID" || columnName == "Assigned" || columnName == "Recipient"
                    || columnName == "Staff Assigned" || columnName == "Surcharge Assignee" || columnName == "Created By"
                    || columnName == "Modified By" || columnName == "Assignee" || columnName == "Created by"
                    || columnName == "Modified By" || columnName == "All Roles" || columnName == "Bill Manager"
                    || columnName == "File Holder" || groupName == CLIENT_RESPONSIBLE_STAFF || groupName == this._uiKeywordGroupName)
                {
                    List<ComboBoxItem> listWithCCM = new List<ComboBoxItem>();

                    foreach (string colVal in this.values)
                    {
                        ComboBoxItem tempItem = new ComboBoxItem();
                        tempItem.Content = colVal;
                        listWithCCM.Add(tempItem);
                    }

                    Run runUser = new Run("Current User");
                    runUser.FontWeight = FontWeights.Bold;
                    GALDALINTextBlock ccmName = new GALDALINTextBlock();
                    ccmName.Inlines.Add(runUser);

                    ComboBoxItem tempItemCCM = new ComboBoxItem();
                    tempItemCCM.Content = ccmName;
                    listWithCCM.Add(tempItemCCM);

                    fieldValueComboBox.ItemsSource = listWithCCM;
                }
                else
                {
                    fieldValueComboBox.ItemsSource = this.values;
                }
            }

            fieldValueComboBox.UpdateLayout();
        }

        /// <summary>
        /// Helper method that gets called when the current instance is closed.
        /// </summary>
        /// <param name="e">Event arguments associated with the closed event.</param>
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            this.Dispose();
        }

        public XmlElement GetFilterCriteria()
        {
            return this.advanceFilterHelper.GetData(this.AdvanceCriteriaGrid);
        }

        /// <summary>
        /// Initialize the date picker keyword control load.
        /// </summary>
        /// <param name="sender">The event sender object.</param>
        /// <param name="e">The RoutedEventHandler class is used to handle the routed event.</param>
        private void DatePickerKeywordControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (sender is DatePickerKeywordControl)
            {
                (sender as DatePickerKeywordControl).KeyWordsList = this.keywordList;
            }
        }
        #region IDisposable Implementations
        /// <summary>
        /// Call the Unmanaged and Managed resources clean up.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose of child objects of griditem.
        /// </summary>
        /// <param name="disposing">Always TRUE, collect all unmanaged resources.</param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Handeling the IDisposable for each of the controls defined that needs to be collected. 
                if (null != this.grdMain)
                {
                    this.grdMain.Children.RemoveRange(0, this.grdMain.Children.Count);
                    this.grdMain = null;
                }

                this.CommandBindings.Clear();
                this.InputBindings.Clear();
                this.Resources.Clear();

                if (null != this.lnkHowDoISetUp)
                {
                    this.lnkHowDoISetUp.Dispose();
                    this.lnkHowDoISetUp = null;
                }

                if (null != this.lblHowDoISetUp)
                {
                    this.lblHowDoISetUp.Dispose();
                    this.lblHowDoISetUp = null;
                }

                if (null != this.lblRecordCount)
                {
                    this.lblRecordCount.Dispose();
                    this.lblRecordCount = null;
                }

                if (null != this.AdvanceCriteriaGrid)
                {
                    this.AdvanceCriteriaGrid.Dispose();
                    this.AdvanceCriteriaGrid = null;
                }

                if (null != this.grdroot)
                {
                    this.grdroot.Children.RemoveRange(0, this.grdroot.Children.Count);
                    this.grdroot = null;
                }

                if (null != this.btnDelete)
                {
                    this.btnDelete.Dispose();
                    this.btnDelete = null;
                }

                if (null != this.btnRecordCount)
                {
                    this.btnRecordCount.Dispose();
                    this.btnRecordCount = null;
                }

                if (null != this.btnok)
                {
                    this.btnok.Dispose();
                }

                if (null != this.btncancel)
                {
                    this.btncancel.Dispose();
                    this.btncancel = null;
                }

                if (null != this.btnok)
                {
                    this.btnok = null;
                }
                if (null != this.btnhelp)
                {
                    this.btnhelp.Dispose();
                    this.btnhelp = null;
                }
            }
        }
        #endregion
    }
}
