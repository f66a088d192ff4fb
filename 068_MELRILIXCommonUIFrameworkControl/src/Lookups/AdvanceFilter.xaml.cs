/*
 * A dialog window for building a list of filter criteria in an Infragistics grid and applying them
 * to a DataTable. Each row holds parentheses, a field, a comparison operator, a value and a
 * logical operator, and the grid is bound to m_FilterCriterias. AddDefaultRow appends a trailing
 * row whose FieldName is CommonMessages.GaldalinCustom269. Picking a field on that row appends a
 * new trailing row. The record count comes from turning the criteria into a RowFilter on the
 * table's DefaultView. OK validates and closes with non-null args, Cancel closes with null, and in
 * both cases the trailing row is dropped before CallBackEvent is raised. Editors on rows whose
 * Deletable is false are disabled.
 */
namespace MELRILIX.CommonUIFramework.Controls.Lookups
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using Melrilix.Galdalin.ResourceLibrary;
    using Infragistics.Windows.DataPresenter;
    using Infragistics.Windows.DataPresenter.Events;
    using Infragistics.Windows.Editors;

    #endregion Using Directives

    /// <summary>
    /// Interaction logic for AdvanceFilter.xaml
    /// </summary>
#pragma warning disable 1591
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses")]
	public partial class AdvanceFilter : Window, IDisposable
    {
        /// <summary>
        /// The table the criteria filter. It can only be set through the write-only DataSource
        /// property. RecordCount_Click overwrites its DefaultView.RowFilter, so the caller's
        /// default view is left filtered by the last count.
        /// </summary>
        private DataTable m_DataSource;

        // Commands
        public static RoutedCommand HelpCommand = new RoutedCommand();

        // Event Handlers
        public event EventHandler CallBackEvent;
        /// <summary>
        /// Raised by RaiseShowHelpEvent with the HelpLink topic that was asked for. Nothing is
        /// raised when no handler is attached.
        /// </summary>
        public event ShowHelpEventHandler ShowHelpEvent;

        // Private members
        private string m_FieldValueText = string.Empty;
        /// <summary>
        /// Together with m_FieldValueText, this holds the last accepted value text and caret
        /// position. FieldValue_KeyDown records them and FieldValue_TextChanged restores them when
        /// typed text does not fit the field's data type.
        /// </summary>
        private int m_FieldValueCursorLocation = 0;

        /// <summary>
        /// Cross reference Fields
        /// </summary>
        public List<ListColumn> Fields { get; set; }

        /// <summary>
        /// Private member variable
        /// </summary>
        private List<AdvanceFilterCriteria> m_FilterCriterias = new List<AdvanceFilterCriteria>();

        /// <summary>
        /// Gets or Sets the m_FilterCriterias variable
        /// </summary>
        public List<AdvanceFilterCriteria> FilterCriterias
        {
            get { return m_FilterCriterias; }
            set { m_FilterCriterias = value; }
        }

        /// <summary>
        /// Write-only. It must be set before the window loads, because the Loaded handler and the
        /// field editors read m_DataSource.
        /// </summary>
        public DataTable DataSource
        {
            set { this.m_DataSource = value; }
        }

        public AdvanceFilter()
        {
            try
            {
                InitializeComponent();

                this.Loaded += new RoutedEventHandler(AdvanceFilter_Loaded);
                lnkHowDoISetUp.LostKeyboardFocus += new KeyboardFocusChangedEventHandler(lnkHowDoISetUp_LostKeyboardFocus);
                // Grid-level record deletion is routed to DeleteCriteria_Click, which always
                // cancels it. Rows therefore leave the list only through Delete_Click, which
                // protects the trailing row and rows that are not Deletable.
                this.AdvanceCriteriaGrid.RecordsDeleting += new EventHandler<Infragistics.Windows.DataPresenter.Events.RecordsDeletingEventArgs>(DeleteCriteria_Click);
                this.AdvanceCriteriaGrid.EditModeStarting += new EventHandler<Infragistics.Windows.DataPresenter.Events.EditModeStartingEventArgs>(AdvanceCriteriaGrid_EditModeStarting);
                this.AdvanceCriteriaGrid.CellChanged += new EventHandler<Infragistics.Windows.DataPresenter.Events.CellChangedEventArgs>(AdvanceCriteriaGrid_CellChanged);
                this.AdvanceCriteriaGrid.RecordActivated += new EventHandler<RecordActivatedEventArgs>(AdvanceCriteriaGrid_RecordActivated);
                this.AdvanceCriteriaGrid.MouseRightButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.AdvanceCriteriaGrid_MouseRightButtonUp);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Marks the right-button release as handled so the grid does not act on it.
        /// </summary>
        void AdvanceCriteriaGrid_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// The Delete button is enabled only for a row that is Deletable and is not the trailing
        /// row. For example, activating the trailing row disables the button even though that row
        /// is Deletable.
        /// </summary>
        private void AdvanceCriteriaGrid_RecordActivated(object sender, RecordActivatedEventArgs e)
        {
            var advanceFilterCriteria = (AdvanceFilterCriteria)((DataRecord)e.Record).DataItem;
            if (advanceFilterCriteria.Deletable && advanceFilterCriteria.FieldName != CommonMessages.GaldalinCustom269)
            {
                this.btnDelete.IsEnabled = true;
            }
            else
            {
                this.btnDelete.IsEnabled = false;
            }
        }

        private void Field_ToolTipOpening(object sender, ToolTipEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// After a cell value changes, SnapsToDevicePixels is turned off on that cell's text
        /// editor, when the cell has a presenter.
        /// </summary>
        private void AdvanceCriteriaGrid_CellChanged(object sender, Infragistics.Windows.DataPresenter.Events.CellChangedEventArgs e)
        {
            CellValuePresenter cell = CellValuePresenter.FromRecordAndField(e.Cell.Record, e.Cell.Field);
            if (cell != null)
            {
                XamTextEditor editor = cell.Editor as XamTextEditor;
                editor.SnapsToDevicePixels = false;
            }
        }

        public void ExecutedHelpCommand(object sender, ExecutedRoutedEventArgs e)
        {
            RaiseShowHelpEvent(HelpLink.HelpIcon);
        }

        private void HelpButton_Click(object sender, RoutedEventArgs e)
        {
            RaiseShowHelpEvent(HelpLink.HelpIcon);
        }

        private void HowDoISetUp_Click(object sender, RoutedEventArgs e)
        {
            RaiseShowHelpEvent(HelpLink.HowDoISetupMyCriteria);
        }

        private void RaiseShowHelpEvent(HelpLink helpId)
        {
            if (ShowHelpEvent != null)
                ShowHelpEvent(this, helpId);
        }

        /// <summary>
        /// On the trailing row, only the FieldName cell can be edited, so a field must be picked
        /// before operator, value or parentheses.
        /// </summary>
        private void AdvanceCriteriaGrid_EditModeStarting(object sender, Infragistics.Windows.DataPresenter.Events.EditModeStartingEventArgs e)
        {
            if (!e.Cell.Field.Name.Equals("FieldName") && ((AdvanceFilterCriteria)(e.Cell.Record.DataItem)).FieldName.Equals(CommonMessages.GaldalinCustom269))
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Adds the trailing row and computes the record count once, so the label is filled as soon
        /// as the window shows. DataSource must already be set at this point.
        /// </summary>
        private void AdvanceFilter_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                AddDefaultRow();
                RecordCount_Click(null, null);
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void lnkHowDoISetUp_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // When the help link loses keyboard focus, focus moves to the OpenParenthesis cell of
            // the first record in sorted order. The Loaded handler has already added the trailing
            // row, so a first record exists.
            this.AdvanceCriteriaGrid.ActiveCell = this.AdvanceCriteriaGrid.RecordManager.Sorted[0].Cells["OpenParenthesis"];
        }

        /// <summary>
        /// Cancelling every sort keeps the grid in list order. This keeps the trailing row last,
        /// which Delete_Click and CloseDialog depend on.
        /// </summary>
        private void AdvanceCriteriaGrid_Sorting(object sender, Infragistics.Windows.DataPresenter.Events.SortingEventArgs e)
        {
            try
            {
                if (e != null)
                {
                    e.Cancel = true;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void DeleteCriteria_Click(object sender, Infragistics.Windows.DataPresenter.Events.RecordsDeletingEventArgs e)
        {
            try
            {
                if (e != null)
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
        /// The active record is added to the selection first. If the selection is only the trailing
        /// row, nothing happens. Otherwise, after the user confirms, each selected item that is
        /// Deletable and is not the trailing row is removed from the list. Every selected item is
        /// then deselected, and the grid is rebound. For example, with rows 1 and 3 selected out of
        /// 3, only row 1 is removed.
        /// </summary>
        private void Delete_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (this.AdvanceCriteriaGrid.ActiveRecord != null)
                {
                    if (this.AdvanceCriteriaGrid.ActiveRecord.Index > -1)
                    {
                        this.AdvanceCriteriaGrid.ActiveRecord.IsSelected = true;
                    }
                }

                if (this.AdvanceCriteriaGrid.SelectedItems.Records.Count > 0)
                {
                    // Because sorting is cancelled and AddDefaultRow appends, the last grid record
                    // is the trailing row.
                    Record lastRecord = this.AdvanceCriteriaGrid.Records[this.AdvanceCriteriaGrid.Records.Count - 1];
                    if (this.AdvanceCriteriaGrid.SelectedItems.Records.Count != 1 || this.AdvanceCriteriaGrid.SelectedItems.Records[0] != lastRecord)
                    {
                        if (GALDALINMessageBoxResult.Delete == GALDALINMessageBox.Show(
                                        GALDALINMessageBoxType.DeleteConfirmation,
                                        "Delete filter criteria", "Are you sure you want to delete the selected filter(s)?",
                                        false))
                        {
                            foreach (DataRecord item in this.AdvanceCriteriaGrid.SelectedItems.Records)
                            {
                                if (item != lastRecord)
                                {
                                    if (((AdvanceFilterCriteria)(item.DataItem)).Deletable)
                                    {
                                        this.m_FilterCriterias.Remove((AdvanceFilterCriteria)(item.DataItem));
                                    }
                                }

                                item.IsSelected = false;
                            }
                            BindData();
                            this.btnDelete.IsEnabled = false;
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
        /// Each click appends one "(" until the content reaches three characters, and the next
        /// click clears it. The content cycles "", "(", "((", "(((", "".
        /// </summary>
        private void LeftParenthesis_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (sender != null)
                {
                    if (((Button)sender).Content.ToString().Length >= 3)
                    {
                        ((Button)sender).Content = "";
                    }
                    else
                    {
                        Button btn = (Button)sender;
                        btn.Content += "(";
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Same cycle as LeftParenthesis_Click but with ")". For example, "))" becomes ")))", and a
        /// further click resets it to "".
        /// </summary>
        private void RightParenthesis_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (sender != null)
                {
                    if (((Button)sender).Content.ToString().Length >= 3)
                    {
                        ((Button)sender).Content = "";
                    }
                    else
                    {
                        Button btn = (Button)sender;
                        btn.Content += ")";
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Fills the field picker with Fields. It relies on the active record being the row whose
        /// editor is being built, and disables the picker when that row is not Deletable.
        /// </summary>
        private void FieldName_Initialized(object sender, EventArgs e)
        {
            try
            {
                if (sender != null)
                {
                    ComboBox cb = sender as ComboBox;
                    cb.ItemsSource = Fields;

                    if (this.AdvanceCriteriaGrid.ActiveRecord != null)
                    {
                        if (!Convert.ToBoolean(((DataRecord)this.AdvanceCriteriaGrid.ActiveRecord).Cells["Deletable"].Value))
                        {
                            cb.IsEnabled = false;
                        }
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void FieldOperator_Initialized(object sender, EventArgs e)
        {
            try
            {
                if (sender != null)
                {
                    ComboBox cb = sender as ComboBox;

                    if (this.AdvanceCriteriaGrid.ActiveRecord != null)
                    {
                        // The operator choices depend on the DataType cell of the active row,
                        // which FieldName_SelectionChanged sets from the chosen column.
                        cb.ItemsSource = DataManipulation.GetComparisonOperatorsForAdvanceFilter(
                            ((DataRecord)this.AdvanceCriteriaGrid.ActiveRecord).Cells["DataType"].Value as Type);

                        if (!Convert.ToBoolean(((DataRecord)this.AdvanceCriteriaGrid.ActiveRecord).Cells["Deletable"].Value))
                        {
                            cb.IsEnabled = false;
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
        /// "Is blank" and "Is not blank" take no value, so choosing either clears the FieldValue
        /// cell of the active row.
        /// </summary>
        private void FieldOperator_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (e != null)
                {
                    if (e.AddedItems.Count > 0)
                    {
                        if (e.AddedItems[0].ToString().Equals("Is blank") || e.AddedItems[0].ToString().Equals("Is not blank"))
                        {
                            DataRecord activeRecord = this.AdvanceCriteriaGrid.ActiveRecord as DataRecord;
                            ((activeRecord != null) ? activeRecord.Cells["FieldValue"] : null).Value = string.Empty;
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
        /// Adds the two logical choices to each new combo instance. It is disabled when the active
        /// row is not Deletable.
        /// </summary>
        private void LogicalOperator_Initialized(object sender, EventArgs e)
        {
            try
            {
                if (sender != null)
                {
                    ComboBox cb = sender as ComboBox;
                    cb.Items.Add("And");
                    cb.Items.Add("Or");

                    if (this.AdvanceCriteriaGrid.ActiveRecord != null)
                    {
                        if (!Convert.ToBoolean(((DataRecord)this.AdvanceCriteriaGrid.ActiveRecord).Cells["Deletable"].Value))
                        {
                            cb.IsEnabled = false;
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
        /// Parenthesis buttons on rows that are not Deletable are disabled, so their grouping
        /// cannot change.
        /// </summary>
        private void Parenthesis_Initialized(object sender, EventArgs e)
        {
            try
            {
                if (sender != null)
                {
                    Button btnParenthesis = sender as Button;
                    if (this.AdvanceCriteriaGrid.ActiveRecord != null)
                    {
                        if (!Convert.ToBoolean(((DataRecord)this.AdvanceCriteriaGrid.ActiveRecord).Cells["Deletable"].Value))
                        {
                            btnParenthesis.IsEnabled = false;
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
        /// Handles a field choice on the active row. If the row is still the trailing row, a new
        /// trailing row is added first. The DataType is taken from the matching DataSource column,
        /// or is string when there is none. The row stores the field's Caption, not its ColumnName.
        /// When the data type differs from the previous choice, the operator and value are cleared.
        /// </summary>
        private void FieldName_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (e != null)
                {
                    if (e.AddedItems.Count > 0)
                    {
                        DataRecord activeRecord = this.AdvanceCriteriaGrid.ActiveRecord as DataRecord;

                        // This compares the FieldName held before the new caption is written
                        // below. AddDefaultRow rebinds and reactivates the row before the new one,
                        // so ActiveRecord still points at the row being edited.
                        if (((activeRecord != null) ? activeRecord.Cells["FieldName"] : null).Value.ToString().Equals(CommonMessages.GaldalinCustom269))
                        {
                            AddDefaultRow();
                            this.btnDelete.IsEnabled = true;
                        }

                        // The ColumnName is looked up in the table to find the real column type. A
                        // field without a matching column is treated as text.
                        if (this.m_DataSource.Columns.Contains(((ListColumn)e.AddedItems[0]).ColumnName))
                        {
                            (this.AdvanceCriteriaGrid.ActiveRecord as DataRecord).Cells["DataType"].Value =
                                this.m_DataSource.Columns[((ListColumn)e.AddedItems[0]).ColumnName].DataType;
                        }
                        else
                        {
                            (this.AdvanceCriteriaGrid.ActiveRecord as DataRecord).Cells["DataType"].Value = typeof(string);
                        }

                        (this.AdvanceCriteriaGrid.ActiveRecord as DataRecord).Cells["FieldName"].Value = ((ListColumn)e.AddedItems[0]).Caption;

                        // A type change clears the operator and value, because the operator list
                        // and value checks depend on the type. For example, switching from a
                        // numeric field to a text field empties both.
                        if (string.IsNullOrEmpty((this.AdvanceCriteriaGrid.ActiveRecord as DataRecord).Cells["FieldName"].Value.ToString()) ||
                            (e.RemovedItems.Count > 0 && ((ListColumn)((object[])e.AddedItems)[0]).DataType != ((ListColumn)((object[])e.RemovedItems)[0]).DataType))
                        {
                            (this.AdvanceCriteriaGrid.ActiveRecord as DataRecord).Cells["ComparisonOperatorString"].Value = string.Empty;
                            (this.AdvanceCriteriaGrid.ActiveRecord as DataRecord).Cells["FieldValue"].Value = string.Empty;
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
        /// Appends a criterion with the marker FieldName, string type and an And logical operator,
        /// then rebinds. It activates the record before the new one among the viewable records, or
        /// the first record when only one is viewable. For example, with 3 viewable records after
        /// the append, index 1 becomes active.
        /// </summary>
        private void AddDefaultRow()
        {
            AdvanceFilterCriteria advanceFilterCriteria = new AdvanceFilterCriteria(string.Empty, CommonMessages.GaldalinCustom269,
                string.Empty, string.Empty, string.Empty, LogicalOperators.And, typeof(System.String));
            this.m_FilterCriterias.Add(advanceFilterCriteria);
            BindData();

			if (this.AdvanceCriteriaGrid.ViewableRecords.Count > 1)
			{
				this.AdvanceCriteriaGrid.ViewableRecords[this.AdvanceCriteriaGrid.ViewableRecords.Count - 2].IsActive = true;
			}
			else if (this.AdvanceCriteriaGrid.ViewableRecords.Count > 0)
			{
				this.AdvanceCriteriaGrid.Records[0].IsActive = true;
			}

        }

        /// <summary>
        /// Closes only when validation passes. The non-null args let the callback tell OK apart
        /// from Cancel.
        /// </summary>
        private void OK_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (ValidateAdvanceFilters())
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
        /// DataManipulation.ValidateData checks the grid and returns an empty string when nothing
        /// is wrong. Any message is shown with a heading, and false blocks the caller.
        /// </summary>
        private bool ValidateAdvanceFilters()
        {
            bool isValid = true;
            string validationMessage = DataManipulation.ValidateData(this.AdvanceCriteriaGrid, true);

            if (!string.IsNullOrEmpty(validationMessage))
            {
                validationMessage = "Following are the validation errors:" + validationMessage;
                MessageBox.Show(validationMessage, "Advance Filter Validation", MessageBoxButton.OK, MessageBoxImage.Hand);
                isValid = false;
            }
            return isValid;
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                CloseDialog(null);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Runs only after validation. "(1=1)" is always true, so with no criteria text every row
        /// is counted, and any criteria text is appended to it. The count shown is the filtered
        /// DefaultView row count.
        /// </summary>
        private void RecordCount_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (ValidateAdvanceFilters())
                {
                    string filterExpression = "(1=1)" + DataManipulation.CreateFilterString(this.m_FilterCriterias, Fields);
                    this.m_DataSource.DefaultView.RowFilter = filterExpression;

                    this.lblRecordCount.Content = "Record Count: " + this.m_DataSource.DefaultView.Count.ToString();
                }

            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Prepares the value combo for the active row. For blank operators it is emptied and
        /// disabled, and it is also disabled on rows that are not Deletable. The stored caption is
        /// mapped back to a ColumnName through Fields, with an empty name when no caption matches.
        /// The suggestions come from GetFieldValueList. The template text box is then hooked so
        /// typing can be checked against the data type.
        /// </summary>
        private void FieldValue_Loaded(object sender, RoutedEventArgs e)
        {
            System.Windows.Controls.ComboBox cboEditor = sender as ComboBox;

            string comparisonOperator = ((DataRecord)this.AdvanceCriteriaGrid.ActiveRecord).Cells["ComparisonOperatorString"].Value.ToString();
            if (comparisonOperator.Equals("Is blank") || comparisonOperator.Equals("Is not blank"))
            {
                cboEditor.Text = string.Empty;
                cboEditor.IsEnabled = false;
                return;
            }

            if (!Convert.ToBoolean(((DataRecord)this.AdvanceCriteriaGrid.ActiveRecord).Cells["Deletable"].Value))
            {
                cboEditor.IsEnabled = false;
            }

            string fieldCaption = ((DataRecord)this.AdvanceCriteriaGrid.ActiveRecord).Cells["FieldName"].Value.ToString();
            string fieldName = string.Empty;
            ListColumn column = this.Fields.Find(col => col.Caption == fieldCaption);

            if (column != null)
                fieldName = column.ColumnName;

            cboEditor.ItemsSource = DataManipulation.GetFieldValueList(this.m_DataSource, fieldName, "1=1");

            TextBox txtbox = cboEditor.Template.FindName("PART_EditableTextBox", cboEditor) as TextBox;
            if (txtbox != null)
            {
                txtbox.KeyDown += new System.Windows.Input.KeyEventHandler(FieldValue_KeyDown);
                txtbox.TextChanged += new TextChangedEventHandler(FieldValue_TextChanged);
            }
        }

        /// <summary>
        /// Records the text and caret as they will be after the key replaces any selection, for use
        /// as the fallback value. For example, text "12345" with selection start 1 and length 2
        /// gives "1" + "45" = "145" and caret 1.
        /// </summary>
        private void FieldValue_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            try
            {
                if (sender != null)
                {
                    this.m_FieldValueText = (sender as TextBox).Text;
                    this.m_FieldValueCursorLocation = (sender as TextBox).SelectionStart;
                    if (!string.IsNullOrEmpty((sender as TextBox).SelectedText))
                    {
                        this.m_FieldValueText = this.m_FieldValueText.Substring(0, (sender as TextBox).SelectionStart)
                            + this.m_FieldValueText.Substring((sender as TextBox).SelectionStart + (sender as TextBox).SelectionLength,
                                (this.m_FieldValueText.Length - (sender as TextBox).SelectionStart - (sender as TextBox).SelectionLength));
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Empty text is always allowed. Otherwise, text that CheckValueForDataType rejects for the
        /// row's DataType is replaced by the fallback from FieldValue_KeyDown with the caret
        /// restored, and accepted text becomes the new fallback.
        /// </summary>
        private void FieldValue_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (sender != null)
                {
                    TextBox txtbox = sender as TextBox;
                    if (!string.IsNullOrEmpty(txtbox.Text))
                    {
                        Type fielddataType = ((DataRecord)this.AdvanceCriteriaGrid.ActiveRecord).Cells["DataType"].Value as Type;
                        if (!DataManipulation.CheckValueForDataType(txtbox.Text, fielddataType, false))
                        {
                            txtbox.Text = this.m_FieldValueText;
                            txtbox.Select(m_FieldValueCursorLocation, 0);
                        }
                        else
                        {
                            this.m_FieldValueText = txtbox.Text;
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
        /// The Delete button is enabled as soon as one selected row is Deletable and is not the
        /// trailing row, and is disabled otherwise.
        /// </summary>
        private void EnableDeleteButton()
        {
            this.btnDelete.IsEnabled = false;
            foreach (DataRecord record in this.AdvanceCriteriaGrid.SelectedItems.Records)
            {
                var advanceFilterCriteria = (AdvanceFilterCriteria)record.DataItem;
                if (advanceFilterCriteria.Deletable && advanceFilterCriteria.FieldName != CommonMessages.GaldalinCustom269)
                {
                    this.btnDelete.IsEnabled = true;
                    break;
                }
            }
        }

        /// <summary>
        /// Close runs first, and OnClosed then disposes the window. The trailing row is removed
        /// from the list only when a CallBackEvent handler is attached, so the caller receives only
        /// real criteria. A null e means Cancel.
        /// </summary>
        private void CloseDialog(EventArgs e)
        {
            this.Close();

            if (this.CallBackEvent != null)
            {
                if (this.m_FilterCriterias.Count > 0)
                {
                    this.m_FilterCriterias.RemoveAt(this.m_FilterCriterias.Count - 1);
                }
                this.CallBackEvent(this, e);
            }
        }

        private void BindData()
        {
            // Clearing the source before assigning the same list instance makes the grid see a
            // change and rebuild its records from the current list.
            this.AdvanceCriteriaGrid.DataSource = (IEnumerable<AdvanceFilterCriteria>)null;
            this.AdvanceCriteriaGrid.DataSource = m_FilterCriterias;

            foreach (DataRecord record in this.AdvanceCriteriaGrid.Records)
            {
                // A row stays visible when its FieldName is empty, is the trailing-row marker, or
                // matches a caption in Fields. A row with any other caption is collapsed rather
                // than removed from the list.
                if ((record.Cells["FieldName"].Value != null) &&
                    !string.IsNullOrEmpty((record.Cells["FieldName"].Value).ToString()) &&
                    (record.Cells["FieldName"].Value).ToString() != CommonMessages.GaldalinCustom269 &&
                    this.Fields.Find(col => col.Caption == (record.Cells["FieldName"].Value).ToString()) == null)
                {
                    record.Visibility = Visibility.Collapsed;
                }
            }
        }

        #region IDisposable

        /// <summary>
        /// Fired when the window is closed.
        /// </summary>
        /// <param name="e">An EventArgs that contains no event data.</param>
        protected override void OnClosed(EventArgs e)
        {
            // Closing the window also disposes it, so it cannot be shown again after Close.
            base.OnClosed(e);
            this.Dispose();
        }

        /// <summary>
        /// Dispose this instance.
        /// </summary>
        public void Dispose()
        {
            // Cleanup is done in Dispose(bool). SuppressFinalize keeps the runtime from also
            // running a finalizer for this instance.
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Performs tasks associated with freeing, releasing, or
        /// resetting unmanaged resources.
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            // Empties the layout, bindings and resources, disposes the named controls and nulls
            // their fields. When grdroot is present, grdMain is set to null at the end, so a
            // repeat call skips the whole block.
            if (disposing && this.grdMain != null)
            {
                this.grdMain.Children.RemoveRange(0, this.grdMain.Children.Count);
                this.CommandBindings.Clear();
                this.InputBindings.Clear();
                this.Resources.Clear();

                if (this.lnkHowDoISetUp != null)
                {
                    this.lnkHowDoISetUp.Dispose();
                    this.lnkHowDoISetUp = null;
                }
                
                if (this.lblHowDoISetUp != null)
                {
                    this.lblHowDoISetUp.Dispose();
                    this.lblHowDoISetUp = null;
                }

                if (this.lblRecordCount != null)
                {
                    this.lblRecordCount.Dispose();
                    this.lblRecordCount = null;
                }

                if (this.AdvanceCriteriaGrid != null)
                {
                    this.AdvanceCriteriaGrid.Dispose();
                    this.AdvanceCriteriaGrid = null;
                }

                if (this.grdroot != null)
                {
                    this.grdroot.Children.RemoveRange(0, this.grdroot.Children.Count);
                    this.btnDelete.Dispose();
                    this.btnDelete = null;

                    this.btnRecordCount.Dispose();
                    this.btnRecordCount = null;

                    this.btnok.Dispose(); this.btncancel.Dispose();
                    this.btnok = null; this.btncancel = null;

                    this.btnhelp.Dispose();
                    this.btnhelp = null;

                    this.grdroot = null;
                    this.grdMain = null;
                }
            }
        }
        #endregion IDisposable

        #region HelpLink

        /// <summary>
        /// Tells ShowHelpEvent handlers which help topic was requested: the set-up link or the help
        /// button and command.
        /// </summary>
        public enum HelpLink
        {
            HowDoISetupMyCriteria,
            HelpIcon
        }

        #endregion HelpLink

        #region ShowHelpEventHandler

        /// <summary>
        /// Signature for ShowHelpEvent. The sender is the dialog and helpId is the requested topic.
        /// </summary>
        public delegate void ShowHelpEventHandler(object sender, HelpLink helpId);

        #endregion ShowHelpEventHandler
    }
}
#pragma warning restore 1591
