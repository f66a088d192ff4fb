using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Controls.Primitives;
using Melrilix.Galdalin.ResourceLibrary;
using Infragistics.Windows.DataPresenter;
using Infragistics.Windows.DataPresenter.Events;
using Infragistics.Windows.Editors;
using Infragistics.Windows.Selection;
using System.Threading;


namespace MELRILIX.CommonUIFramework.Controls.Lookups
{
    /// <summary>
    /// Class Lookup.
    /// </summary>
    public abstract class Lookup : UserControl, IDisposable
    {
        #region Command Routing
        /// <summary>
        /// The new routed command
        /// </summary>
        public static RoutedCommand NewRoutedCommand = new RoutedCommand();
        #endregion

        #region Controls
        /// <summary>
        /// The find text box
        /// </summary>
        protected GALDALINTextBox textboxFind = new GALDALINTextBox();

        /// <summary>
        /// The focus rectangle
        /// </summary>
        protected System.Windows.Shapes.Rectangle Rectngle = new System.Windows.Shapes.Rectangle();

        /// <summary>
        /// The drop down button
        /// </summary>
        protected ToggleButton buttonDown = new ToggleButton();

        /// <summary>
        /// The drop down popup
        /// </summary>
        protected Popup popData = new Popup();

        /// <summary>
        /// The lookup data grid
        /// </summary>
        protected GALDALINDataGrid LookupDataGrid = new GALDALINDataGrid();

        /// <summary>
        /// Initializes a new instance of the <see cref="Lookup"/> class.
        /// </summary>
        protected Lookup()
        {
        }
        #endregion

        #region Property
        /// <summary>
        /// Gets or sets the type of the get helper.
        /// </summary>
        /// <value>The type of the get helper.</value>
        public Type GetHelperType { get; set; }

        /// <summary>
        /// Gets or sets the work item.
        /// </summary>
        /// <value>The work item.</value>
        public object WorkItem { get; set; }

        /// <summary>
        /// The m_ columns
        /// </summary>
        private List<ListColumn> m_Columns = new List<ListColumn>();
        /// <summary>
        /// Gets or sets the columns.
        /// </summary>
        /// <value>The columns.</value>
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
        /// The m_ additional columns
        /// </summary>
        private List<ListColumn> m_AdditionalColumns = new List<ListColumn>();

        /// <summary>
        /// Gets or sets the additional columns.
        /// </summary>
        /// <value>The additional columns.</value>
        public List<ListColumn> AdditionalColumns
        {
            get { return m_AdditionalColumns; }
            set { m_AdditionalColumns = value; }
        }

        /// <summary>
        /// Gets the items count.
        /// </summary>
        /// <value>The items count.</value>
        public int ItemsCount
        {
            get
            {
                int count = 0;
                if (this.m_DataSource != null)
                {
                    count = this.m_DataSource.Rows.Count;
                }
                return count;
            }
        }

        ///<summary>
        ///The Background Property for this control. This is a DependencyProperty. This property acts as the background for list - box portion of the combobox control after the drop - down is displays.
        ///</summary>
        public Brush ListBackground
        {
            get { return (Brush)GetValue(ListBackgroundProperty); }
            set { SetValue(ListBackgroundProperty, value); }
        }

        /// <summary>
        /// The background property of the control.
        /// </summary>
        private static readonly DependencyProperty ListBackgroundProperty =
           DependencyProperty.Register("ListBackground", typeof(Brush), typeof(Lookup),
           new PropertyMetadata(System.Windows.Media.Brushes.White));

        /// <summary>
        /// Gets or sets the source of the data.
        /// </summary>
        /// <value>The data source.</value>
        public IEnumerable DataSource
        {
            get { return (IEnumerable)this.GetValue(DataSourceProperty); }
            set { this.SetValue(DataSourceProperty, value); }
        }

        /// <summary>
        /// The source property.
        /// </summary>
        private static readonly DependencyProperty DataSourceProperty =
            DependencyProperty.Register("DataSource", typeof(IEnumerable), typeof(Lookup),
                new FrameworkPropertyMetadata( OnDataSourceChanged));

        ///<summary>
        ///The NumberOfRecordsFixedOnTop Property for this control.The number of records fixed on top property.This is a DependencyProperty. The number of records is specified by this property which will be fixed on the top.
        ///</summary>
        public int NumberOfRecordsFixedOnTop
        {
            get { return (int)GetValue(NumberOfRecordsFixedOnTopProperty); }
            set { SetValue(NumberOfRecordsFixedOnTopProperty, value); }
        }

        /// <summary>
        /// The number of records fixed on top property.
        /// </summary>
        private static readonly DependencyProperty NumberOfRecordsFixedOnTopProperty =
            DependencyProperty.Register("NumberOfRecordsFixedOnTop", typeof(int), typeof(Lookup),
            new FrameworkPropertyMetadata(0));

        /// <summary>
        /// The m_ selected index
        /// </summary>
        private int m_SelectedIndex = -1;
        ///<summary>
        ///The SelectedIndex Property for this control. Gets or sets the current Index of the combobox . This is a DependencyProperty. The SelectedIndex is the index of the selected item , i.e. the row which has been selected in the combobox.
        ///</summary>
        public int SelectedIndex
        {
            get { return (int)this.GetValue(SelectedIndexProperty); }
            set { this.SetValue(SelectedIndexProperty, value); }
        }

        /// <summary>
        /// The  SelectedIndex  property.
        /// </summary>
        private static readonly DependencyProperty SelectedIndexProperty =
            DependencyProperty.Register("SelectedIndex", typeof(int), typeof(Lookup),
                new FrameworkPropertyMetadata(-1, new PropertyChangedCallback(OnSelectedIndexChanged),
                new CoerceValueCallback(CoerceSelectedIndex)));


        ///<summary>
        ///The SelectedValue Property for this control. Gets or sets the SelectedValue of this combobox. This is a DependencyProperty. The selected value is the one which is fetched from the ValueMember property.
        ///</summary>
        public object SelectedValue
        {
            get { return this.GetValue(SelectedValueProperty); }
            set { this.SetValue(SelectedValueProperty, value); }
        }

        /// <summary>
        /// The selected value property.
        /// </summary>
        private static readonly DependencyProperty SelectedValueProperty =
            DependencyProperty.Register("SelectedValue", typeof(object), typeof(Lookup),
                new FrameworkPropertyMetadata(new PropertyChangedCallback(OnSelectedValueChanged),
                new CoerceValueCallback(CoerceSelectedValue)));

        ///<summary>
        ///The SelectedItem Property for this control. Gets or sets the SelectedItem of the combobox. This is a DependencyProperty. This actually makes space for the other members to be set as selected , which resides on the same row.
        ///</summary>
        public object SelectedItem
        {
            get { return this.GetValue(SelectedItemProperty); }
            set { this.SetValue(SelectedItemProperty, value); }
        }

        /// <summary>
        /// The  SelectedItem  property.
        /// </summary>
        private static readonly DependencyProperty SelectedItemProperty =
            DependencyProperty.Register("SelectedItem", typeof(object), typeof(Lookup),
                new FrameworkPropertyMetadata(new PropertyChangedCallback(OnSelectedItemChanged),
                new CoerceValueCallback(CoerceSelectedItem)));

        /// <summary>
        /// The m_ previous selected item
        /// </summary>
        private object m_PreviousSelectedItem;

        /// <summary>
        /// The m_ selected item
        /// </summary>
        private object m_SelectedItem;

        /// <summary>
        /// The m_ selected value
        /// </summary>
        private object m_SelectedValue;

        /// <summary>
        /// The grid data source kept while searching
        /// </summary>
        private IEnumerable localdatasource;

        /// <summary>
        /// The m_ display member
        /// </summary>
        private string m_DisplayMember = string.Empty;

        ///<summary>
        ///The DisplayMember Property for this portion. is the display text for this rich combobox. This is a DependencyProperty. This actually makes space for the other members to be set as active , which resides on the same row.
        ///This is the member which will be displayed in the dropdown portion of the combobox.
        ///</summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations")]
        public string DisplayMember
        {
            get
            {
                // With no DisplayMember set, the first field of the first layout is used and
                // cached in m_DisplayMember.
                if (GetValue(DisplayMemberProperty) == null)
                {
                    if (LookupDataGrid.FieldLayouts.Count > 0 && LookupDataGrid.FieldLayouts[0].Fields.Count > 0)
                    {
                        m_DisplayMember = LookupDataGrid.FieldLayouts[0].Fields[0].Name;
                    }
                }
                else
                {
                    // The indexer lookup is only there to throw for an unknown field name; any
                    // failure is reported as an ArgumentException.
                    try
                    {
                        // ReSharper disable UnusedVariable
                        Field field = LookupDataGrid.FieldLayouts[0].Fields[(string)GetValue(DisplayMemberProperty)];
                        // ReSharper restore UnusedVariable

                        m_DisplayMember = (string)GetValue(DisplayMemberProperty);

                    }
                    catch

                    {
                        throw new ArgumentException(CommonMessages.GaldalinCustom237);

                    }
                }
                return m_DisplayMember;
            }
            set
            {
                SetValue(DisplayMemberProperty, value);
            }
        }

        /// <summary>
        /// The  DisplayMember  property.
        /// </summary>
        private static readonly DependencyProperty DisplayMemberProperty =
            DependencyProperty.Register("DisplayMember", typeof(string), typeof(Lookup),
            new FrameworkPropertyMetadata(new PropertyChangedCallback(OnDisplayMemberChanged),
            new CoerceValueCallback(CoerceDisplayMember))
            );


        ///<summary>
        ///The Value Member Property for this control.. This is a DependencyProperty. This actually contains the actual value corrsponding to display member.
        ///</summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations")]
        public string ValueMember
        {
            get
            {
                // An unset ValueMember falls back to DisplayMember, so the display column also
                // serves as the value.
                if (GetValue(ValueMemberProperty) != null)
                {
                    try
                    {
                        // ReSharper disable UnusedVariable
                        Field field;
                        // ReSharper restore UnusedVariable
                        if (LookupDataGrid.FieldLayouts[0].Fields.Count > 0)
                        {
                            field = LookupDataGrid.FieldLayouts[0].Fields[(string)GetValue(ValueMemberProperty)];
                        }
                    }
                    catch
                    {
                        throw new ArgumentException(CommonMessages.GaldalinCustom238);
                    }
                }
                else
                {
                    return DisplayMember;
                }
                return (string)GetValue(ValueMemberProperty);
            }

            set
            {
                SetValue(ValueMemberProperty, value);
            }
        }

        /// <summary>
        /// The  ValueMember  property.
        /// </summary>
        private static readonly DependencyProperty ValueMemberProperty =
            DependencyProperty.Register("ValueMember", typeof(string), typeof(Lookup));


        /// <summary>
        /// The  IsEditable  property.
        /// </summary>
        private static readonly DependencyProperty IsEditableProperty =
            DependencyProperty.Register("IsEditable", typeof(bool), typeof(Lookup),
                new FrameworkPropertyMetadata(true, new PropertyChangedCallback(OnIsEditableChanged)));

        ///<summary>
        ///The IsEditable Property for this control. This determines whether the combo can be editable.
        ///</summary>
        public bool IsEditable
        {
            get { return (bool)GetValue(IsEditableProperty); }
            set { SetValue(IsEditableProperty, value); }
        }

        /// <summary>
        /// The  IsReadOnly  property.
        /// </summary>
        private static readonly DependencyProperty IsReadOnlyProperty =
            DependencyProperty.Register("IsReadOnly", typeof(bool), typeof(Lookup),
            new FrameworkPropertyMetadata(false, new PropertyChangedCallback(OnIsReadOnlyChanged)));

        ///<summary>
        ///The IsReadOnly Property for this control. This determines whether the combo can be readonly.
        ///</summary>
        public bool IsReadOnly
        {
            get { return (bool)GetValue(IsReadOnlyProperty); }
            set { SetValue(IsReadOnlyProperty, value); }
        }
        ///<summary>
        ///The IsDropDownOpen Property for this control. Sets or Gets the value that whether the dropdown is open. This is a DependencyProperty.
        ///</summary>
        public bool IsDropDownOpen
        {
            get { return (bool)GetValue(IsDropDownOpenProperty); }
            set { SetValue(IsDropDownOpenProperty, value); }
        }

        /// <summary>
        /// The  IsDropDownOpen  property.
        /// </summary>
        private static readonly DependencyProperty IsDropDownOpenProperty =
            DependencyProperty.Register("IsDropDownOpen", typeof(bool), typeof(Lookup),
                new FrameworkPropertyMetadata(false, new PropertyChangedCallback(OnIsDropDownOpenChanged)));

        ///<summary>
        ///The Text Property for this control.Sets or Gets the Text associated with the combobox. This is a DependencyProperty.
        ///</summary>
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        /// <summary>
        /// The  Text  property.
        /// </summary>
        private static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(Lookup),
            new FrameworkPropertyMetadata(string.Empty, new PropertyChangedCallback(OnTextChanged)));

        /// <summary>
        /// The sort memeber property of the control.
        /// </summary>
        private static readonly DependencyProperty SortMemberProperty =
            DependencyProperty.Register("SortMember", typeof(string), typeof(Lookup));

        ///<summary>
        ///The SortMember Property for this control. This is the member which will be Sorted in the dropdown portion of the combobox. This is a DependencyProperty.
        ///</summary>
        public string SortMember
        {
            // An unset SortMember sorts by the display column.
            get { if (GetValue(SortMemberProperty) == null) return DisplayMember; else return (string)GetValue(SortMemberProperty); }
            set { SetValue(SortMemberProperty, value); }
        }

        /// <summary>
        /// The  SortDirection  property.
        /// </summary>
        private static readonly DependencyProperty SortDirectionProperty =
           DependencyProperty.Register("SortDirection", typeof(ListSortDirection), typeof(Lookup),
            new PropertyMetadata(ListSortDirection.Ascending));

        ///<summary>
        ///The SortDirection Property for this control. This is the direction in which the member will be Sorted in the dropdown portion of the combobox. This is a DependencyProperty.
        ///</summary>
        public ListSortDirection SortDirection
        {
            get { return (ListSortDirection)GetValue(SortDirectionProperty); }
            set { SetValue(SortDirectionProperty, value); }
        }

        /// <summary>
        /// The  ListWidth  property.
        /// </summary>
        private static readonly DependencyProperty ListWidthProperty =
            DependencyProperty.Register("ListWidth", typeof(double?), typeof(Lookup),
            new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnListWidthChanged)));

        ///<summary>
        ///The ListWidth Property for this control. This is the width of the dropdown portion of the combobox. This is a DependencyProperty.
        ///</summary>  
        public double? ListWidth
        {
            get { return (double?)GetValue(ListWidthProperty); }
            set { SetValue(ListWidthProperty, value); }
        }

        /// <summary>
        /// The  ListHeight  property.
        /// </summary>
        private static readonly DependencyProperty ListHeightProperty =
            DependencyProperty.Register("ListHeight", typeof(double), typeof(Lookup),
            new FrameworkPropertyMetadata(new PropertyChangedCallback(OnListHeightChanged)));

        ///<summary>
        ///The ListHeight Property for this control. This is the Height of the dropdown portion of the combobox. This is a DependencyProperty.
        ///</summary>
        public double ListHeight
        {
            get { return (double)GetValue(ListHeightProperty); }
            set { SetValue(ListHeightProperty, value); }
        }

        /// <summary>
        /// The m_ data source
        /// </summary>
        protected DataTable m_DataSource;
        /// <summary>
        /// The m_ fixed records
        /// </summary>
        private DataTable m_FixedRecords;


        /// <summary>
        /// The is HasError  property.
        /// </summary>
        private static readonly DependencyProperty HasErrorProperty =
            DependencyProperty.Register("HasError", typeof(bool), typeof(Lookup),
            new FrameworkPropertyMetadata(false, new PropertyChangedCallback(OnHasErrorChanged)));

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="T:Infragistics.Windows.Editors.XamComboEditor" /> 
        /// has failed validation.
        /// </summary>
        public bool HasError
        {
            get { return (bool)GetValue(HasErrorProperty); }
            set { SetValue(HasErrorProperty, value); }
        }


        /// <summary>
        /// The  validation error message property.
        /// </summary>
        private static readonly DependencyProperty ValidationErrorMessageProperty =
            DependencyProperty.Register("ValidationErrorMessage", typeof(string), typeof(Lookup),
            new FrameworkPropertyMetadata(string.Empty, new PropertyChangedCallback(OnValidationErrorMessageChanged)));

        /// <summary>
        /// Gets or sets the validation error message.
        /// </summary>
        public string ValidationErrorMessage
        {
            get { return (string)GetValue(ValidationErrorMessageProperty); }
            set { SetValue(ValidationErrorMessageProperty, value); }
        }

        /// <summary>
        /// The m_ is already updated
        /// </summary>
        internal bool m_IsAlreadyUpdated;

        /// <summary>
        /// The m_ sort field changed
        /// </summary>
        internal bool m_SortFieldChanged;


        /// <summary>
        /// The m_ is key up or down clicked
        /// </summary>
        internal bool m_IsKeyUpOrDownClicked;

        /// <summary>
        /// Gets or sets the validate error style.
        /// </summary>
        /// <value>The validate error style.</value>
        public Style ValidateErrorStyle
        {
            get { return (Style)GetValue(ValidateErrorStyleProperty); }
            set { SetValue(ValidateErrorStyleProperty, value); }
        }


        /// <summary>
        /// Validates the error style property.
        /// </summary>
        private static readonly DependencyProperty ValidateErrorStyleProperty =
            DependencyProperty.Register("ValidateErrorStyle", typeof(Style), typeof(Lookup),
            new FrameworkPropertyMetadata(new PropertyChangedCallback(OnValidateErrorStyleChanged)));


        /// <summary>
        /// The m_ current active record
        /// </summary>
        private DataRecord m_CurrentActiveRecord;

        /// <summary>
        /// The  Type  property.
        /// </summary>
        private static readonly DependencyProperty TypeProperty =
            DependencyProperty.Register("Type", typeof(LookupType), typeof(Lookup),
                new FrameworkPropertyMetadata(LookupType.None));

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>The type.</value>
        public LookupType Type
        {
            get { return (LookupType)GetValue(TypeProperty); }
            set { SetValue(TypeProperty, value); }
        }

        #endregion

        #region Event Declaration
        /// <summary>
        /// Occurs when [selection changed].
        /// </summary>
        public event SelectionChangedEventHandler SelectionChanged;

        #endregion

        #region Xam Grid Events
        /// <summary>
        /// Handles the Sorted event of the LookupGrid control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="SortedEventArgs" /> instance containing the event data.</param>
        protected internal void LookupGrid_Sorted(object sender, SortedEventArgs e)
        {
            SortMember = e.SortDescription.FieldName;
            SortDirection = e.SortDescription.Direction;
            m_SortFieldChanged = true;
        }

        /// <summary>
        /// Galdalin Lookup lost focus
        /// </summary>
        /// <param name="sender">source of the event</param>
        /// <param name="e">Arguments for the event</param>
        protected internal void Lookup_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            Rectngle.Visibility = Visibility.Hidden;
            if (e.NewFocus is DataPresenterBase && e.OldFocus is ComboBoxItem)
            {
                e.Handled = true;
            }

            // Focus moving to an outside text box closes the popup.
            if (e.NewFocus is TextBox && e.OldFocus is TextBox && popData.IsOpen && !(((TextBox)e.NewFocus).Name.Equals(textboxFind.Name)))
            {
                popData.IsOpen = false;
            }
        }

        /// <summary>
        /// Handles the GotKeyboardFocus event of the TextBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="KeyboardFocusChangedEventArgs"/> instance containing the event data.</param>
        protected internal void TextBox_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            if (!IsEditable)
            {
                Rectngle.Visibility = Visibility.Visible;
                textboxFind.SelectAll();
            }
        }

        /// <summary>
        /// Called when [preview got keyboard focus].
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="KeyboardFocusChangedEventArgs"/> instance containing the event data.</param>
        protected internal void OnPreviewGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // Focus given to the control itself is forwarded to the text box.
            if (e.NewFocus == this)
            {
                textboxFind.Focus();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Handles the Loaded event of the LookupGrid control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs" /> instance containing the event data.</param>
        protected internal void LookupGrid_Loaded(object sender, RoutedEventArgs e)
        {
            var myCellValuePresenterStyle = new Style(typeof(CellValuePresenter));
            myCellValuePresenterStyle.Setters.Add(new Setter(ForegroundProperty, Foreground));
            LookupDataGrid.FieldSettings.CellValuePresenterStyle = myCellValuePresenterStyle;
        }

        /// <summary>
        /// Executeds the new command.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ExecutedRoutedEventArgs"/> instance containing the event data.</param>
        public void ExecutedNewCommand(object sender, ExecutedRoutedEventArgs e)
        {
            // ReSharper disable RedundantArgumentName
            BtnDown_Click(null, null);
            // ReSharper restore RedundantArgumentName
        }

        /// <summary>
        /// Handles record activation event of the xam grid.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RecordActivatedEventArgs"/> instance containing the event data.</param>
        protected internal void LookupGrid_RecordActivated(object sender, RecordActivatedEventArgs e)
        {
            try
            {
                // m_IsKeyUpOrDownClicked suppresses selection while arrow keys or type-ahead only
                // move the highlight. A negative DataItemIndex rules out non-data rows.
                if (e != null && !m_IsKeyUpOrDownClicked && ((DataRecord)e.Record).DataItemIndex >= 0)
                {
                    var recordActivated = LookupDataGrid.ActiveRecord as DataRecord;
                    if (!recordActivated.IsSelected && (e.Record.RecordType) == RecordType.DataRecord)
                    {
                        IsDropDownOpen = false;
                        popData.IsOpen = false;
                    }
                    if (recordActivated != null)
                    {
                        DeselectAllRecords(LookupDataGrid);
                        if (LookupDataGrid.FieldLayouts[0].Fields.IndexOf(m_DisplayMember) >= 0 && recordActivated.Cells[m_DisplayMember].Value != null)
                        {
                            Text = recordActivated.Cells[m_DisplayMember].Value.ToString();
                        }

                        SelectAll();
                    }
                    // The selection is written with m_IsAlreadyUpdated set, so the coerce
                    // callbacks do not re-activate grid rows. The flag is cleared before
                    // SelectionChanged is raised.
                    if (recordActivated.IsActive)
                    {
                        m_IsAlreadyUpdated = true;
                        SelectedIndex = e.Record.Index;
                        SelectedValue = ((DataRecord)e.Record).Cells[ValueMember].Value;
                        
                        int index = 0;
                        bool found = false;
                        // In async mode the grid source is walked by record index. Otherwise the
                        // item comes from DataSource at the position held in the hidden last cell,
                        // which still holds after sorting or filtering.
                        if (this is ComplexLookup && ((ComplexLookup)this).LoadAsync)
                        {
                            foreach (object item in (IEnumerable)LookupDataGrid.DataSource)
                            {
                                if (index == e.Record.Index)
                                {
                                    SelectedItem = item;
                                    found = true;
                                    break;
                                }
                                index++;
                            }
                        }
                        else
                        {
                            foreach (object item in (IEnumerable)DataSource)
                            {
                                if (index.Equals(((DataRecord)e.Record).Cells[LookupDataGrid.FieldLayouts[0].Fields.Count - 1].Value))
                                {
                                    SelectedItem = item;
                                    found = true;
                                    break;
                                }
                                index++;
                            }
                            if (!found)
                            {
                                SelectedItem = null;
                            }
                        }
                        
                        m_IsAlreadyUpdated = false;
                        RaiseSelectionChangeEvent();
                        popData.IsOpen = false;
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Handles the click event of the xam grid.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="MouseButtonEventArgs"/> instance containing the event data.</param>
        protected virtual internal void LookupGrid_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (e != null)
                {
                    var element = e.OriginalSource as DependencyObject;
                    if (element == null)
                    {
                        return;
                    }

                    var recordPresenter = Infragistics.Windows.Utilities.GetAncestorFromType(element, typeof(DataRecordPresenter), true, LookupDataGrid) as DataRecordPresenter;
                    if (recordPresenter != null && recordPresenter.IsActive && recordPresenter.Record.RecordType == RecordType.DataRecord)
                    {
                        // Clicking the record that is already chosen only closes the popup. Any
                        // other active record is toggled off and on again so that RecordActivated
                        // fires.
                        if (recordPresenter.DataRecord.Cells[m_DisplayMember].Value.ToString().Equals(Text))
                        {
                            e.Handled = true;
                            if (popData.IsOpen)
                            {
                                popData.IsOpen = false;
                            }
                        }
                        else
                        {
                            recordPresenter.IsActive = false;
                            recordPresenter.IsActive = true;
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
        /// Handles the TextChanged event of the TxtFind control.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="TextChangedEventArgs"/> instance containing the event data.</param>
        protected internal void TxtFind_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                Text = (sender as TextBox).Text;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Handles the PreviewKeyDown event of the TextBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="KeyEventArgs"/> instance containing the event data.</param>
        protected internal void TextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (!IsEditable)
            {
                // A non-editable lookup swallows every key except modifiers and Escape.
                var k = e.Key;
                if (!(k.Equals(Key.LeftShift) || k.Equals(Key.LeftCtrl) || k.Equals(Key.LeftAlt) || k.Equals(Key.System) ||

                      k.Equals(Key.RightShift) || k.Equals(Key.RightCtrl) || k.Equals(Key.RightAlt) || k.Equals(Key.Escape)))
                {
                    e.Handled = true;
                }
                else
                {
                    return;
                }
            }

            if (e.Key.Equals(Key.Tab))
            {
                if (!string.IsNullOrWhiteSpace(Text))
                {
                    if (!popData.IsOpen)
                    {
                        // Tab or Enter with the popup closed selects directly when the text still
                        // equals the remembered record; otherwise it first searches for a record
                        // that starts with the text.
                        if (m_CurrentActiveRecord == null || !Text.Equals(m_CurrentActiveRecord.Cells[m_DisplayMember].Value.ToString()))
                        {
                            SetActiveRecord(Text);
                        }
                        else
                        {
                            SelectRecordOnEnterOrTab();
                        }
                    }
                    else
                    {
                        SelectRecordOnEnterOrTab();
                    }
                }
                // With the popup open, Tab is consumed so focus stays in the control.
                if (popData.IsOpen)
                {
                    e.Handled = true;
                }
            }
            else if (e.Key.Equals(Key.Escape))
            {
                if (popData.IsOpen)
                {
                    popData.IsOpen = false;
                    e.Handled = true;
                }
                else
                    e.Handled = false;
            }
        }

        /// <summary>
        /// Selects the record on enter or tab.
        /// </summary>
        private void SelectRecordOnEnterOrTab()
        {
            if (LookupDataGrid.ActiveRecord is FilterRecord)
            {
                return;
            }

            if (LookupDataGrid.Records.Count > 0)
            {
                if (LookupDataGrid.ActiveRecord == null)
                {
                    LookupDataGrid.ActiveRecord = (m_CurrentActiveRecord);
                }
                if (LookupDataGrid.ActiveRecord == null)
                {
                    return;
                }

                Text = ((DataRecord)LookupDataGrid.ActiveRecord).Cells[m_DisplayMember].Value.ToString();
                SetSelectedRecord(LookupDataGrid.ActiveRecord as DataRecord);
                popData.IsOpen = false;
            }
        }

        /// <summary>
        /// Sets the selectedRecord.
        /// </summary>
        /// <param name="ActiveRecord">The Current Row</param>
        private void SetSelectedRecord(DataRecord ActiveRecord)
        {
            if (ActiveRecord != null)
            {
                DataRecord recordActivated = ActiveRecord;
                if (!recordActivated.IsSelected)
                {
                    IsDropDownOpen = false;
                }
                if (recordActivated != null)
                {
                    SelectAll();
                }
                if (recordActivated.IsActive)
                {
                    m_IsAlreadyUpdated = true;
                    SelectedIndex = recordActivated.Index;
                    SelectedValue = recordActivated.Cells[ValueMember].Value;
                    int index = 0;
                    bool found = false;
                    if (this is ComplexLookup && ((ComplexLookup)this).LoadAsync)
                    {
                        foreach (object item in (IEnumerable)LookupDataGrid.DataSource)
                        {
                            if (index == recordActivated.Index)
                            {
                                SelectedItem = item;
                                found = true;
                                break;
                            }
                            index++;
                        }
                    }
                    else
                    {
                        foreach (object item in (IEnumerable)DataSource)
                        {
                            if (index.Equals(recordActivated.Cells[LookupDataGrid.FieldLayouts[0].Fields.Count - 1].Value))
                            {
                                SelectedItem = item;
                                found = true;
                                SelectedIndex = index;
                                break;
                            }
                            index++;
                        }
                        if (!found)
                        {
                            SelectedItem = null;
                        }
                    }

                    m_IsAlreadyUpdated = false;
                    RaiseSelectionChangeEvent();
                }
            }
        }

        /// <summary>
        /// Handles the KeyUp event of the TxtFind control.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="KeyEventArgs"/> instance containing the event data.</param>
        protected internal void TxtFind_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                if (LookupDataGrid.ActiveRecord is FilterRecord)
                {
                    return;
                }

                if (e != null)
                {
                    var k = e.Key;
                    if (k.Equals(Key.Tab))
                    {
                        return;
                    }

                    if (k.Equals(Key.Return) && !string.IsNullOrWhiteSpace(Text))
                    {
                        if (!popData.IsOpen)
                        {
                            if (m_CurrentActiveRecord == null || !Text.Equals(m_CurrentActiveRecord.Cells[m_DisplayMember].Value.ToString()))
                            {
                                SetActiveRecord(Text);
                            }
                            else
                            {
                                SelectRecordOnEnterOrTab();
                            }
                        }
                        else
                        {
                            SelectRecordOnEnterOrTab();
                        }
                        return;
                    }
                    // The first key-up captures the full grid source. Later non-arrow keys restore
                    // it before filtering again, so each search runs over all the rows.
                    if (localdatasource == null)
                    { localdatasource = LookupDataGrid.DataSource; }
                    else if (!k.Equals(Key.Down) && !k.Equals(Key.Up))
                    {
                        if (!k.Equals(Key.LeftShift) || !k.Equals(Key.LeftShift))
                            LookupDataGrid.DataSource = localdatasource;
                    }

                    if (LookupDataGrid.Records.Count <= 0)
                    {
                        return;
                    }
                    else if (k.Equals(Key.LeftShift) || k.Equals(Key.LeftCtrl) || k.Equals(Key.LeftAlt) || k.Equals(Key.RightShift) ||
                              k.Equals(Key.RightCtrl) || k.Equals(Key.RightAlt) || k.Equals(Key.Escape))
                    {
                        return;
                    }

                    // With the box empty, Down opens the popup and highlights the first row
                    // without selecting it; any other key except Up clears the selection.
                    if (textboxFind.Text.Length <= 0)
                    {
                        if (k.Equals(Key.Down))
                        {
                            popData.IsOpen = true;
                            if (LookupDataGrid.Records != null && LookupDataGrid.Records.Count > 0 && LookupDataGrid.ActiveRecord == null)
                            {
                                m_IsKeyUpOrDownClicked = true;
                                // The flag is set around the activation so RecordActivated does
                                // not commit it. ActiveRecord is then set back to null, and only
                                // the remembered record and the selection highlight remain.
                                LookupDataGrid.Records[0].IsActive = true;
                                m_CurrentActiveRecord = LookupDataGrid.Records[0] as DataRecord;
                                LookupDataGrid.ActiveRecord = null;
                                m_IsKeyUpOrDownClicked = false;
                                LookupDataGrid.Records[0].IsSelected = true;
                                return;
                            }
                        }
                        else if (!k.Equals(Key.Up))
                        {

                            DeactivateRecord();
                            return;
                        }
                    }

                    if (!k.Equals(Key.Down) && !k.Equals(Key.Up))
                    {

                        // Typing filters the rows to those with a visible cell that contains the
                        // text, then activates the first record whose cell starts with it. If none
                        // does, the first row is activated.
                        SearchXamDataGrid(LookupDataGrid, textboxFind.Text);
                        if (LookupDataGrid.Records != null && LookupDataGrid.Records.Count > 0)
                        {
                            m_IsKeyUpOrDownClicked = true;

                            if (!SetActiveRecord(textboxFind.Text))
                            {
                                if (LookupDataGrid.Records != null && LookupDataGrid.Records.Count > 0 && LookupDataGrid.ActiveRecord == null)
                                {
                                    m_CurrentActiveRecord = LookupDataGrid.Records[0] as DataRecord;
                                    LookupDataGrid.ActiveRecord = LookupDataGrid.Records[0] as DataRecord;
                                }
                            }

                            m_IsKeyUpOrDownClicked = false;
                        }
                    }

                    RecordMove(k);
                    if (k.Equals(Key.Down) || k.Equals(Key.Up))
                    {
                        m_IsKeyUpOrDownClicked = false;
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Sets the active record.
        /// </summary>
        /// <param name="searchText">Text to find in the DataGrid</param>
        /// <returns>If Match Found then True, else False</returns>
        private bool SetActiveRecord(string searchText)
        {
            foreach (DataRecord record in LookupDataGrid.Records)
            {
                for (int j = 0; j < record.Cells.Count; j++)
                {
                    var value = record.Cells[j].Value;

                    // A match is a case-insensitive prefix on any cell, including hidden ones, not
                    // only the display column.
                    if (value != null && value.ToString().ToUpperInvariant().StartsWith(searchText.ToUpperInvariant(), StringComparison.Ordinal))
                    {
                        record.IsActive = true;
                        m_CurrentActiveRecord = record;
                        LookupDataGrid.BringRecordIntoView(record);
                        return true;
                    }
                }
            }

            return false;
        }

        #endregion

        #region Button Event
        /// <summary>
        /// Handles the Click event of the BtnDown control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs" /> instance containing the event data.</param>
        protected internal void BtnDown_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (IsDropDownOpen)
                {
                    IsDropDownOpen = false;
                }
                else
                {
                    if (this is ComplexLookup)
                    {
                        ((ComplexLookup)this).OnChangeFilterPersistence();
                    }

                    IsDropDownOpen = true;

                    if (m_DataSource != null)
                    {
                        FindFirstMatchRecord();
                    }
                }
                if (ListWidth != null)
                {
                    // 17 pixels are added for the vertical scroll bar when the rows do not all
                    // fit.
                    if (LookupDataGrid.ScrollInfo != null && LookupDataGrid.ScrollInfo.ViewportHeight < LookupDataGrid.ScrollInfo.ExtentHeight)
                    {
                        // Only the width is adjusted, after the popup has been opened.
                        LookupDataGrid.Width = ((double)ListWidth + 17);
                    }
                    else
                    {
                        LookupDataGrid.Width = (double)ListWidth;
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion

        #region Set Property value Events

        /// <summary>
        /// Called when [is editable changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs" /> instance containing the event data.</param>
        private static void OnIsEditableChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var isEditable = (bool)e.NewValue;
            var textbox = ((Lookup)sender).textboxFind;
            var btndown = ((Lookup)sender).buttonDown;

            if (isEditable)
            {
                Grid.SetColumn(btndown, 1);
                Grid.SetColumnSpan(btndown, 1);
                textbox.Visibility = Visibility.Visible;
                btndown.Content = string.Empty;
                btndown.Background = Brushes.Transparent;
                if (!string.IsNullOrEmpty(((Lookup)sender).Text))
                {
                    textbox.Text = ((Lookup)sender).Text;
                }
            }
            else
            {
                Grid.SetColumn(btndown, 0);
                Grid.SetColumnSpan(btndown, 2);
                btndown.Background = Brushes.LightGray;
                if (!string.IsNullOrEmpty(((Lookup)sender).Text) && (((Lookup)sender).GetValue(DisplayMemberProperty) != null) && (((Lookup)sender).GetValue(DataSourceProperty) != null))
                {
                    // In non-editable mode the button shows the first matching record's text.
                    btndown.Content = ((Lookup)sender).FindFirstMatchRecord(((Lookup)sender).Text, false);
                }
            }
        }

        /// <summary>
        /// Called when [is read only changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs" /> instance containing the event data.</param>
        private static void OnIsReadOnlyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var isReadOnly = (bool)e.NewValue;
            ((Lookup)sender).textboxFind.IsReadOnly = isReadOnly;
        }

        /// <summary>
        /// Called when [is drop down open changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs" /> instance containing the event data.</param>
        private static void OnIsDropDownOpenChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var isDropDownOpen = (bool)e.NewValue;
            ((Lookup)sender).popData.IsOpen = isDropDownOpen;
            ((Lookup)sender).buttonDown.IsChecked = isDropDownOpen;
        }

        /// <summary>
        /// Pops up data value being closed
        /// </summary>
        /// <param name="sender">Object raising the event</param>
        /// <param name="e">Event argument</param>
        protected void Popup_Closed(object sender, EventArgs e)
        {
            if (IsDropDownOpen)
            {
                if (!buttonDown.IsPressed)
                {
                    IsDropDownOpen = false;
                }
            }
            // Focus returns to the text box after the popup closes. Leaving IsDropDownOpen alone
            // while the button is pressed lets the button's own click toggle it.
            Focus();
        }


        /// <summary>
        /// Called when [text changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs" /> instance containing the event data.</param>
        private static void OnTextChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var text = (string)e.NewValue;
            ((Lookup)sender).textboxFind.Text = text;
            ((Lookup)sender).buttonDown.Content = text;
        }

        /// <summary>
        /// Called when [list width changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void OnListWidthChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var width = (double?)e.NewValue;
            ((Lookup) sender).LookupDataGrid.Width = width ?? double.NaN;
        }

        /// <summary>
        /// Called when [list height changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs" /> instance containing the event data.</param>
        private static void OnListHeightChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var height = (double)e.NewValue;
            if (sender is SimpleLookup)
                ((SimpleLookup)sender).LookupGrid.MaxHeight = height;

            if (sender is ComplexLookup)
            {
                ((ComplexLookup) sender).LookupGrid.Height = height;

                // The criteria list is kept 20 pixels shorter than the grid, with a floor of 20.
                if (height > 20)
                    ((ComplexLookup)sender).lstCriterias.MaxHeight = height - 20;
                else
                    ((ComplexLookup)sender).lstCriterias.MaxHeight = 20;
            }
        }

        /// <summary>
        /// Bind Grid and db on the basis of Datasouce property
        /// </summary>
        /// <param name="sender">source of the event</param>
        /// <param name="e">Arguments for the event</param>
        private static void OnDataSourceChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var isDataSource = (IEnumerable)e.NewValue;
            var lookup = (Lookup)sender;

            // A loaded ComplexLookup is notified before and after the rebuild; the arguments
            // differ between the two calls.
            if (sender is ComplexLookup)
            {
                if ((sender as ComplexLookup).IsLoaded)
                {
                    ((ComplexLookup)sender).OnDataSourceChanged(e.OldValue == null, true);
                }
            }

            if (isDataSource != null)
            {
                // The source is copied into a DataTable built from the configured Columns; every
                // lookup, sort and filter below works on this table, never on the caller's
                // objects.
                lookup.m_DataSource = DataManipulation.GetDataTableFromIEnumerable(isDataSource, false, lookup.Columns);
                if (lookup.NumberOfRecordsFixedOnTop > 0)
                {
                    // Clone copies the schema only, so ImportRow below can take rows of the same
                    // shape.
                    lookup.m_FixedRecords = lookup.m_DataSource.Clone();
                }
                else
                    lookup.m_FixedRecords = null;
                // Pinned rows are the first NumberOfRecordsFixedOnTop rows of the source, moved
                // out of m_DataSource so sorting cannot move them. Example: with 2 pinned and 10
                // rows, m_FixedRecords gets rows 0 and 1 and m_DataSource keeps the other 8. If
                // the source has fewer rows than requested, the loop simply stops moving rows once
                // the table is empty.
                for (int index = 0; index < lookup.NumberOfRecordsFixedOnTop; index++)
                {
                    if (lookup.m_DataSource.Rows.Count > 0)
                    {
                        lookup.m_FixedRecords.ImportRow(lookup.m_DataSource.Rows[0]);
                        lookup.m_DataSource.Rows.RemoveAt(0);
                    }
                }
                lookup.AddColumns();
                if (sender is ComplexLookup)
                {
                    var ComplexLookupobj = (ComplexLookup)sender;
                    ComplexLookupobj.btnFilter.IsEnabled = true;
                    foreach (var columns in ComplexLookupobj.AdditionalColumns)
                    {
                        if (ComplexLookupobj.m_DataSource.Columns.Contains(columns.ColumnName))
                        {
                            columns.DataType = ComplexLookupobj.m_DataSource.Columns[columns.ColumnName].DataType;
                        }
                    }
                }

                // BindData(true) clears the text and the active record; that happens only when an
                // earlier source is replaced, not on the first assignment.
                if (e.OldValue != null)
                {
                    lookup.BindData(true);
                }
                else
                {
                    lookup.BindData(false);
                }
            }
            else
            {
                // A null source empties the grid, the text and all field definitions; a
                // ComplexLookup also loses its filters and its filter button.
                lookup.LookupDataGrid.DataSource = null;
                lookup.m_DataSource = null;
                lookup.Text = string.Empty;
                lookup.LookupDataGrid.FieldLayouts[0].Fields.Clear();
                if (sender is ComplexLookup)
                {
                    var ComplexLookupobj = (ComplexLookup)sender;
                    ComplexLookupobj.btnFilter.IsEnabled = false;
                    ComplexLookupobj.m_AdvanceFilters.Clear();
                    ComplexLookupobj.m_AutoFilters.Clear();
                }
            }
            if (sender is ComplexLookup)
            {
                if ((sender as ComplexLookup).IsLoaded)
                {
                    ((ComplexLookup)sender).OnDataSourceChanged(true, e.NewValue == null);
                }
            }
            // Dropping the cached grid source makes the next key-up re-capture the grid source
            // built from the new data.
            lookup.localdatasource = null;
        }

        /// <summary>
        /// Coerces the selected index.
        /// </summary>
        /// <param name="obj">The lookup.</param>
        /// <param name="value">The new value.</param>
        private static object CoerceSelectedIndex(DependencyObject obj, object value)
        {
            var combo = (Lookup)obj;
            var index = (int)value;
            combo.m_SelectedIndex = index;

            // Returning UnsetValue keeps the current value. This covers no data, an unchanged
            // index and an index past the records. m_SelectedIndex is stored first, so Load can
            // apply it again later.
            if (combo.m_DataSource == null || combo.SelectedIndex.Equals(index) || index >= combo.LookupDataGrid.Records.Count)
                return DependencyProperty.UnsetValue;

            // m_IsAlreadyUpdated is set while the control writes the selection itself; the grid is
            // left alone then, which prevents re-entry from RecordActivated.
            if (!combo.m_IsAlreadyUpdated)
            {
                if (index < -1)
                {
                    throw new ArgumentException("'" + index + "' is not a valid value for property 'SelectedIndex'.");
                }
                else if (index == -1)
                {
                    RemoveSelection(combo);
                    combo.RaiseSelectionChangeEvent();

                }
                else if (index < combo.LookupDataGrid.Records.Count)
                {
                    combo.LookupDataGrid.Records[index].IsActive = true;
                }
            }
            return value;
        }

        /// <summary>
        /// Coerces the selected item.
        /// </summary>
        /// <param name="obj">The lookup.</param>
        /// <param name="value">The new value.</param>
        private static object CoerceSelectedItem(DependencyObject obj, object value)
        {
            var combo = (Lookup)obj;
            combo.m_SelectedItem = value;

            int index = 0;
            bool found = false;
            int RecordIndex = -1;

            // For an asynchronously loading ComplexLookup the early exit is skipped, so items are
            // matched even when the value looks unchanged.
            if ((combo.m_DataSource == null || (combo.SelectedItem != null && combo.SelectedItem.Equals(value))) && !(combo is ComplexLookup && ((ComplexLookup)combo).LoadAsync))
                return DependencyProperty.UnsetValue;

            if (!combo.m_IsAlreadyUpdated)
            {
                if (value != null && combo.LookupDataGrid.Records != null)
                {
                    // The item's position in DataSource is compared with the hidden last cell of
                    // each record to find the matching grid row.
                    foreach (object item in combo.DataSource)
                    {
                        if (value.Equals(item))
                        {
                            foreach (DataRecord record in combo.LookupDataGrid.Records)
                            {
                                // A record's cells can be null while the grid is populating; each
                                // read is tried up to 6 times, 100 ms apart, on the calling
                                // thread.
                                for (int innerCounter = 0; innerCounter <= 5; innerCounter++)
                                {
                                    try
                                    {
                                        RecordIndex = (int)record.Cells[combo.LookupDataGrid.FieldLayouts[0].Fields.Count - 1].Value;
                                    }
                                    catch (NullReferenceException)
                                    {
                                        Thread.Sleep(100);
                                    }
                                    if (RecordIndex != -1)
                                    {
                                        break;
                                    }
                                }
                                if (index.Equals(RecordIndex))
                                {
                                    record.IsActive = true;
                                    found = true;
                                    break;
                                }
                            }
                            break;
                        }
                        index++;
                    }
                }

                // An unmatched item clears the whole selection and raises SelectionChanged, unless
                // no value is selected, in which case nothing changes.
                if (!found)
                {
                    if (combo.SelectedValue == null)
                        return DependencyProperty.UnsetValue;

                    RemoveSelection(combo);
                    combo.RaiseSelectionChangeEvent();
                    value = null;
                }
            }

            return value;
        }

        /// <summary>
        /// Coerces the selected value.
        /// </summary>
        /// <param name="obj">The lookup.</param>
        /// <param name="value">The new value.</param>
        private static object CoerceSelectedValue(DependencyObject obj, object value)
        {
            var combo = (Lookup)obj;
            var recordvalue = string.Empty;
            var recordIndex = string.Empty;

            recordvalue = combo.ValueMember;

            bool found = false;

            if (value != null)
            {
                // Guids and non-System types are compared as strings. Values are then converted to
                // the ValueMember column type, so 5 and "5" can match an Int32 column.
                if (value is Guid || !value.GetType().FullName.StartsWith("System.", StringComparison.Ordinal))
                {
                    value = value.ToString();
                }
                if (combo.m_DataSource != null && !string.IsNullOrEmpty(recordvalue)
                    && combo.m_DataSource.Columns.Contains(recordvalue))
                {
                    value = Convert.ChangeType(value, combo.m_DataSource.Columns[recordvalue].DataType);
                }
            }
            combo.m_SelectedValue = value;

            if (combo.m_DataSource == null || (combo.SelectedValue != null && combo.SelectedValue.Equals(value)))
                return DependencyProperty.UnsetValue;

            if (!combo.m_IsAlreadyUpdated)
            {

                if (value != null && !string.IsNullOrEmpty(recordvalue) && combo.LookupDataGrid.Records != null)
                {
                    foreach (DataRecord record in combo.LookupDataGrid.Records)
                    {
                        for (int innerCounter = 0; innerCounter <= 5; innerCounter++)
                        {
                            try
                            {
                                recordIndex = record.Cells[recordvalue].Value.ToString();
                            }
                            catch (NullReferenceException)
                            {
                                Thread.Sleep(100);
                            }

                            // recordIndex keeps the previous record's text when a read fails, so
                            // the retry ends once any earlier value exists.
                            if (recordIndex != string.Empty)
                            {
                                break;
                            }
                        }
                        // Matching is case-insensitive on the string form of the ValueMember cell.
                        if (value.ToString().ToUpperInvariant().Equals(recordIndex.ToUpperInvariant()))
                        {
                            record.IsActive = true;
                            found = true;
                            break;
                        }
                    }
                }

                if (!found)
                {
                    if (combo.SelectedValue == null)
                        return DependencyProperty.UnsetValue;

                    RemoveSelection(combo);
                    combo.RaiseSelectionChangeEvent();
                    value = null;
                }
            }

            return value;
        }

        /// <summary>
        /// Coerces the display member.
        /// </summary>
        /// <param name="obj">The lookup.</param>
        /// <param name="value">The new value.</param>
        private static object CoerceDisplayMember(DependencyObject obj, object value)
        {
            if (value == null)
            {
                // Unset value means that the current value does not change. 
                return DependencyProperty.UnsetValue;
            }

            return value;
        }

        /// <summary>
        /// Called when [display member changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs" /> instance containing the event data.</param>
        private static void OnDisplayMemberChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var lkup = (sender as Lookup);
            lkup.m_DisplayMember = e.NewValue.ToString();
            if (lkup.DataSource != null)
            {
                Field oldField = null;

                if (e.OldValue == null)
                {
                    if (lkup.LookupDataGrid.FieldLayouts.Count > 0 && lkup.LookupDataGrid.FieldLayouts[0].Fields.Count > 0)
                    {
                        oldField = lkup.LookupDataGrid.FieldLayouts[0].Fields[0];
                    }
                }
                else
                {
                    if (lkup.LookupDataGrid.FieldLayouts[0].Fields.IndexOf(e.OldValue.ToString()) != -1)
                    {
                        oldField = lkup.LookupDataGrid.FieldLayouts[0].Fields[e.OldValue.ToString()];
                    }
                }
                Field newField = null;
                if (lkup.LookupDataGrid.FieldLayouts[0].Fields.IndexOf(e.NewValue.ToString()) != -1)
                {
                    newField = lkup.LookupDataGrid.FieldLayouts[0].Fields[e.NewValue.ToString()];
                }
                // The display column is 15 pixels wider than its automatic size. Moving the role
                // to another field shrinks the old field and widens the new one, except for fields
                // whose width was set explicitly.
                if (oldField != newField)
                {
                    if ((oldField != null))
                    {
                        // Tag holds the header's LabelPresenter, stored in FieldHeader_Loaded;
                        // SnapsToDevicePixels is used here as the display-column marker for the
                        // header.
                        if (oldField.Tag != null)
                        {
                            ((LabelPresenter)oldField.Tag).SnapsToDevicePixels = false;
                        }
                        var col1 = lkup.Columns.Find(col => col.ColumnName == oldField.Name);
                        if (col1 != null)
                        {
                            if (!col1.ColumnWidth.HasValue)
                            {
                                oldField.Settings.CellWidth -= 15.0;
                                oldField.Settings.LabelWidth -= 15.0;
                            }
                        }
                    }
                    if (newField != null)
                    {
                        if (newField.Tag != null)
                        {
                            ((LabelPresenter)newField.Tag).SnapsToDevicePixels = true;
                        }
                        var col1 = lkup.Columns.Find(col => col.ColumnName == newField.Name);
                        if (col1 != null)
                        {
                            if (!col1.ColumnWidth.HasValue)
                            {
                                newField.Settings.CellWidth += 15.0;
                                newField.Settings.LabelWidth += 15.0;
                            }
                        }
                    }
                }
               
                // Changing the display column refreshes the text from the active record. If the
                // new name is not a field, the text is cleared.
                if (newField != null)
                {
                    if (lkup.LookupDataGrid.ActiveRecord != null)
                    {
                        lkup.Text = ((DataRecord)lkup.LookupDataGrid.ActiveRecord).Cells[lkup.m_DisplayMember].Value.ToString();
                        lkup.SelectAll();
                    }
                }
                else
                {
                    lkup.Text = string.Empty;
                }
            }
        }

        /// <summary>
        /// Called when [selected value changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs" /> instance containing the event data.</param>
        private static void OnSelectedValueChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Called when [selected item changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs" /> instance containing the event data.</param>
        private static void OnSelectedItemChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Called when [selected index changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs" /> instance containing the event data.</param>
        private static void OnSelectedIndexChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Callback invoked when this combo's <see cref="P:Infragistics.Windows.Editors.XamComboEditor.ValidateErrorStyle" /> 
        /// property value changes.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void OnValidateErrorStyleChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var newStyle = (Style)e.NewValue;
            ((Lookup)sender).textboxFind.ValidateErrorStyle = newStyle;
        }

        /// <summary>
        /// Raised when this combo's <see cref="P:Infragistics.Windows.Editors.XamComboEditor.ValidationErrorMessage" /> 
        /// property value changes.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void OnValidationErrorMessageChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var update = e.NewValue.ToString();
            ValidationHelper.SetValidationErrorMessage(((Lookup)sender).textboxFind, update);
            ((Lookup)sender).buttonDown.Tag = update;
        }

        /// <summary>
        /// Raised when this combo's <see cref="P:Infragistics.Windows.Editors.XamComboEditor.HasError" /> 
        /// property value changes.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void OnHasErrorChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var update = (bool)e.NewValue;
            ValidationHelper.SetHasError(((Lookup)sender).textboxFind, update);
            ((Lookup)sender).buttonDown.SnapsToDevicePixels = update;
        }
        #endregion

        /// <summary>
        /// Called when [header context menu opening].
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs" /> instance containing the event data.</param>
        protected void OnHeaderContextMenuOpening(object sender, MouseButtonEventArgs e)
        {
            var header = sender as LabelPresenter;
            var col = m_Columns.Find(col1 => col1.ColumnName == header.Field.Name);

            // The "set as find column" menu is offered only on find columns other than the current
            // display column.
            if (col != null && col.IsFindColumn && header.Field.Name != m_DisplayMember)
            {
                header.ContextMenu = (ContextMenu)LookupDataGrid.Resources["MyContextMenuKey"];
            }
            else
            {
                header.ContextMenu = null;
            }
        }

        /// <summary>
        /// Fixes the snapping issue for displaymember field.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs" /> instance containing the event data.</param>
        protected void FieldHeader_Loaded(object sender, RoutedEventArgs e)
        {
            LabelPresenter header = sender as LabelPresenter;
            if (((DataItemPresenter)header).Field.Name == m_DisplayMember)
            {
                header.SnapsToDevicePixels = true;
            }

            ((DataItemPresenter)header).Field.Tag = header;
        }

        #region ContextMenu Event

        /// <summary>
        /// Menus the find column_ click.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs" /> instance containing the event data.</param>
        protected void MenuFindColumn_Click(object sender, RoutedEventArgs e)
        {
            DisplayMember = ((LabelPresenter)((ContextMenu)((MenuItem)sender).Parent).PlacementTarget).Field.Name;
        }
        #endregion

        #region Helper Method
        /// <summary>
        /// Set Control Default value
        /// </summary>
        protected void Load()
        {
            textboxFind.Height = Height;
            if (Background != null)
            {
                buttonDown.Background = Background;
                textboxFind.Background = Background;
            }
            textboxFind.Foreground = Foreground;
            textboxFind.TabIndex = TabIndex;
            LookupDataGrid.Background = ListBackground;
            // Selection values set before the data was bound are kept in the backing fields and
            // applied again on load.
            if (SelectedItem != m_SelectedItem)
            {
                SelectedItem = m_SelectedItem;
            }
            if (SelectedIndex != m_SelectedIndex)
            {
                SelectedIndex = m_SelectedIndex;
            }
            if (SelectedValue != m_SelectedValue)
            {
                SelectedValue = m_SelectedValue;
            }
            if (!LookupDataGrid.Resources.Contains("MyContextMenuKey"))
            {
                LookupDataGrid.Resources.Add("MyContextMenuKey", GetContextMenu());
            }
        }

        /// <summary>
        /// Search DataBase for the data selected.
        /// </summary>
        protected internal void FindFirstMatchRecord()
        {
            if (IsEditable)
            {
                if (!string.IsNullOrEmpty(textboxFind.Text) && LookupDataGrid.ActiveRecord == null)
                {
                    DeselectAllRecords(LookupDataGrid);
                    FindFirstMatchRecord(textboxFind.Text, false);
                }
                Focus();
                SelectAll();
            }
            else
            {

                DeselectAllRecords(LookupDataGrid);
                FindFirstMatchRecord(Text, true);
            }
        }

        /// <summary>
        /// Deselects all records in a data grid.
        /// </summary>
        /// <param name="grid">The XamDatagrid object of the Rich Combobox.</param>
        protected internal void DeselectAllRecords(GALDALINDataGrid grid)
        {
            foreach (ISelectableItem item in grid.SelectedItems)
            {
                ((Record)item).IsSelected = false;
            }
        }

        /// <summary>
        /// Binds the data.
        /// </summary>
        protected void BindData(bool isReloaded)
        {
            if (isReloaded)
            {
                Text = string.Empty;
                DeactivateRecord();
            }

            if (m_DataSource != null)
            {
                if (!string.IsNullOrEmpty(SortMember) && m_DataSource.Columns.Contains(SortMember)
                    && LookupDataGrid.FieldLayouts[0].Fields.IndexOf(SortMember) > -1)
                {
                    if (SortDirection.Equals(ListSortDirection.Ascending))
                    {
                        m_DataSource.DefaultView.Sort = SortMember + " asc";
                    }
                    else
                    {
                        m_DataSource.DefaultView.Sort = SortMember + " desc";
                    }
                }
                if (this is ComplexLookup)
                {
                    var lkup = (ComplexLookup)this;
                    // A persisted filter string that no longer evaluates against this table is
                    // deleted instead of failing the bind.
                    try
                    {
                        lkup.m_DataSource.DefaultView.RowFilter = lkup.GetFilterString();
                    }
                    catch (EvaluateException)
                    {
                        lkup.DeletePersistedFilters();
                    }
                }
                // The grid source is cleared before a new one is assigned, so the grid rebuilds
                // its records from the new view.
                LookupDataGrid.DataSource = null;
                FieldSortDescription lastsortDesc = null;
                if (m_FixedRecords != null && NumberOfRecordsFixedOnTop > 0)
                {
                    if (LookupDataGrid.FieldLayouts[0].SortedFields.Count > 0)
                    {
                        lastsortDesc = LookupDataGrid.FieldLayouts[0].SortedFields[0];
                    }
                    // ToTable materialises the sorted and filtered view, so the pinned rows can be
                    // put in front of the sorted rows.
                    var temp = m_DataSource.DefaultView.ToTable();

                    // Rows are walked from last to first and each is inserted at position 0, which
                    // keeps the pinned rows in their original order. Example: for pinned A, B, B
                    // is inserted first, then A goes in front of it, giving A, B, rest.
                    for (int rowcounter = m_FixedRecords.Rows.Count - 1; rowcounter >= 0; rowcounter--)
                    {
                        DataRow rowVal = m_FixedRecords.Rows[rowcounter];
                        temp.ImportRow(rowVal);
                        DataRow rowimported = temp.Rows[temp.Rows.Count - 1];

                        // An imported row cannot be moved with InsertAt, so its values are copied
                        // into a fresh row, the imported row is removed and the fresh row is
                        // inserted at the top.
                        DataRow newRow = temp.NewRow();
                        newRow.ItemArray = rowimported.ItemArray;
                        temp.Rows.Remove(rowimported);
                        temp.Rows.InsertAt(newRow, 0);

                    }
                    // Grid sorting is cleared so the pinned rows stay at indexes 0..n-1 when
                    // IsFixed is set below; the saved sort is put back afterwards.
                    LookupDataGrid.FieldLayouts[0].SortedFields.Clear();
                    LookupDataGrid.DataSource = temp.DefaultView;
                }
                else
                {
                    LookupDataGrid.FieldLayouts[0].SortedFields.Clear();
                    LookupDataGrid.DataSource = m_DataSource.DefaultView;
                }
                // IsFixed goes by grid position, so it relies on the pinned rows having been
                // inserted at the top. A count larger than the number of records is clipped.
                for (int row = 0; row < NumberOfRecordsFixedOnTop; row++)
                {
                    if (row < LookupDataGrid.Records.Count)
                        LookupDataGrid.Records[row].IsFixed = true;
                }
                if (lastsortDesc != null)
                {
                    LookupDataGrid.FieldLayouts[0].SortedFields.Add(lastsortDesc);
                }
                RemoveSelection(this);
                ApplySorting(SortMember, SortDirection);
            }
        }

        /// <summary>
        /// Moves the active record according to the key pressed.
        /// </summary>
        /// <param name="key">The key.</param>
        private void RecordMove(Key key)
        {
            if (key.Equals(Key.Down))
            {
                m_IsKeyUpOrDownClicked = true;
                ActivateBelowRecord(true);
            }
            else if (key.Equals(Key.Up))
            {
                m_IsKeyUpOrDownClicked = true;
                ActivateAboveRecord(true);
            }
            else if (key.Equals(Key.Return))
            {
                IsDropDownOpen = false;
            }
        }

        /// <summary>
        /// Gets the header context menu.
        /// </summary>
        /// <returns>The context menu.</returns>
        private GALDALINContextMenu GetContextMenu()
        {
            var contextMenu = new GALDALINContextMenu { Focusable = false };
            var menuFindColumn = new MenuItem();
            menuFindColumn.Focusable = false;
            menuFindColumn.Header = CommonUIStrings.SetAsFindColumn;
            menuFindColumn.Click += MenuFindColumn_Click;
            contextMenu.Items.Add(menuFindColumn);
            return contextMenu;
        }

        /// <summary>
        /// Adds the columns to the grid.
        /// </summary>
        private void AddColumns()
        {
            double totalWidth = 0;
            if (Columns.Count > 0)
            {
                Field field = null;
                FieldLayout fieldLayout = LookupDataGrid.FieldLayouts[0];
                fieldLayout.Fields.Clear();
                foreach (ListColumn column in Columns)
                {
                    // Configured columns that are missing from the source are skipped silently.
                    // Names and types are taken from the DataTable, which also normalises the
                    // spelling of a column name.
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
                                totalWidth += Convert.ToDouble(column.ColumnWidth);
                            }
                            else
                            {
                                // An automatic width is the measured header width plus padding: 20
                                // for ComplexLookup and 15 more for the display column. Example: a
                                // 60-pixel header on a ComplexLookup display column gets 95.
                                int padding = 0;
                                if (GetType() == typeof(ComplexLookup))
                                {
                                    padding = 20;
                                }
                                if (GetValue(DisplayMemberProperty) != null)
                                {
                                    if (column.ColumnName.ToUpperInvariant().Equals(GetValue(DisplayMemberProperty).ToString().ToUpperInvariant()))
                                    {
                                        padding += 15;
                                    }
                                }
                                else if (LookupDataGrid.FieldLayouts[0].Fields.Count == 0)
                                {
                                    padding += 15;
                                }
                                var labelPresenter = new LabelPresenter { Content = (string)field.Label };
                                labelPresenter.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                                field.Settings.LabelWidth = double.NaN;
                                double width = labelPresenter.DesiredSize.Width + padding;
                                field.Settings.LabelWidth = width;
                                field.Settings.CellWidth = width;
                                totalWidth += width;
                            }
                        }
                        else
                        {
                            field.Visibility = Visibility.Collapsed;
                        }
                        fieldLayout.Fields.Add(field);
                    }
                }
                // A hidden field for the last DataTable column is always appended after the
                // configured fields. Other code reads that last cell as the row's position in
                // DataSource, so this field must stay last in the layout.
                field = new Field();
                field.Name = m_DataSource.Columns[m_DataSource.Columns.Count - 1].ColumnName;
                field.Visibility = Visibility.Collapsed;
                fieldLayout.Fields.Add(field);
            }
            // When ListWidth is not set, it becomes the sum of the visible column widths; columns
            // with an explicit width count at that width.
            if (!ListWidth.HasValue)
            {
                ListWidth = totalWidth;
            }
        }

        /// <summary>
        /// Applies the sorting to the grid.
        /// </summary>
        /// <param name="sortMember">The sort member.</param>
        /// <param name="sortDirection">The sort direction.</param>
        public void ApplySorting(string sortMember, ListSortDirection sortDirection)
        {
            if (LookupDataGrid.DataSource != null && LookupDataGrid.FieldLayouts[0].Fields.IndexOf(sortMember) > -1)
            {
                var sortDescription = new FieldSortDescription();
                sortDescription.FieldName = sortMember;
                sortDescription.Direction = sortDirection;
                LookupDataGrid.FieldLayouts[0].SortedFields.Clear();
                LookupDataGrid.FieldLayouts[0].SortedFields.Add(sortDescription);
            }
        }

        /// <summary>
        /// Deactivates the active record and clears the selection.
        /// </summary>
        private void DeactivateRecord()
        {
            if (LookupDataGrid.ActiveRecord != null)
            {
                LookupDataGrid.ActiveRecord = null;
                DeselectAllRecords(LookupDataGrid);
                // The selection is cleared without the coerce callbacks touching the grid, and
                // then a single change event is raised.
                m_IsAlreadyUpdated = true;
                SelectedIndex = -1;
                SelectedValue = null;
                SelectedItem = null;
                m_IsAlreadyUpdated = false;
                RaiseSelectionChangeEvent();
            }
        }

        /// <summary>
        /// Raises the selection change event.
        /// </summary>
        private void RaiseSelectionChangeEvent()
        {
            // The previous selection is reported as removed and the current one as added. The
            // event is raised only after the control has loaded, though the previous item is
            // updated either way.
            var removedItems = new List<object>();
            if (m_PreviousSelectedItem != null)
            {
                removedItems.Add(m_PreviousSelectedItem);
            }
            var addedItems = new List<object>();
            if (SelectedItem != null)
            {
                addedItems.Add(SelectedItem);
            }
            m_PreviousSelectedItem = SelectedItem;
            if (SelectionChanged != null && IsLoaded)
            {
                SelectionChanged(this, new SelectionChangedEventArgs(Selector.SelectedEvent, removedItems, addedItems));
            }
        }

        /// <summary>
        /// Finds and activates the first record whose display member starts with the given text.
        /// </summary>
        /// <param name="matchString">The text to match.</param>
        /// <param name="checkFullMatch">if set to <c>true</c> the text is not completed.</param>
        /// <returns>The text of the matched record.</returns>
        private string FindFirstMatchRecord(string matchString, bool checkFullMatch)
        {
            string matchedText = string.Empty;
            string cellText = string.Empty;
            bool found = false;
            // Culture-sensitive ToUpper is used here, unlike the invariant comparisons in the
            // search methods.
            string upperMatch = matchString.ToUpper();
            int matchLength = upperMatch.Length;
            if (LookupDataGrid.Records != null && LookupDataGrid.FieldLayouts[0].Fields.IndexOf(m_DisplayMember) >= 0)
            {
                foreach (DataRecord record in LookupDataGrid.Records)
                {
                    cellText = record.Cells[m_DisplayMember].Value.ToString();
                    // An empty search string matches only a record whose display text is empty.
                    if ((matchLength > 0 && cellText.ToUpper().StartsWith(upperMatch, StringComparison.Ordinal)) || (matchLength == 0 && cellText == ""))
                    {
                        ToggleRecordActivation(record, true);
                        record.IsSelected = true;
                        // In editable mode a partial match completes the text and selects the
                        // completed tail. Example: typing "ab" with "Abcd" gives "Abcd" with "cd"
                        // selected.
                        if (!checkFullMatch && upperMatch != cellText.ToUpper())
                        {
                            Text = cellText;
                            textboxFind.Select(matchLength, textboxFind.Text.Trim().Length);
                        }
                        matchedText = Text;
                        found = true;
                        break;
                    }
                }
            }
            if (!found)
            {
                DeactivateRecord();
            }
            return matchedText;
        }

        /// <summary>
        /// Search in theXam grid
        /// </summary>
        /// <param name="xamdataGrid">XamDataGrid</param>
        /// <param name="searchText">Text to search</param>
        private void SearchXamDataGrid(XamDataGrid xamdataGrid, string searchText)
        {
            // Text that contains "no selection" only opens the popup and never filters.
            if (searchText.ToUpperInvariant().Contains("no selection".ToUpperInvariant()))
            {
                popData.IsOpen = true;
                return;
            }

            if (string.IsNullOrEmpty(searchText))
            {
                //ALready Filled, no need furthe. CAlling Binddata() will cause new list to be genearted
                //and hence code will hit performance.
                return;
            }

            IList<object> list = new List<object>();
            if (xamdataGrid.Records != null)
            {
                int rowID = -1;
                foreach (DataRecord record in xamdataGrid.Records)
                {
                    for (int j = 0; j < record.Cells.Count; j++)
                    {
                        object value = record.Cells[j].Value;
                        if (value != null && value.ToString().ToUpperInvariant().Contains(searchText.ToUpperInvariant()))
                        {
                            // An exact cell match records the row's position. When it is the only
                            // row left, that item becomes SelectedItem at once.
                            if (value.ToString().ToUpperInvariant().Equals(searchText.ToUpperInvariant()))
                            {
                                rowID = (int)record.Cells[xamdataGrid.FieldLayouts[0].Fields.Count - 1].Value;
                            }
                            if (record.FieldLayout.Fields[j].Visibility == Visibility.Visible)
                            {
                                list.Add(record.DataItem);
                                break;
                            }
                        }
                    }
                }
                if (list.Count > 0)
                {
                    xamdataGrid.DataSource = list;
                    if (rowID > -1 && list.Count == 1)
                    {
                        int index = 0;
                        foreach (object item in DataSource)
                        {
                            if (index.Equals(rowID))
                            {
                                SelectedItem = item;
                                popData.IsOpen = true;
                                return;
                            }
                            index++;
                        }
                    }
                }

                else
                {
                    // No match shows an empty list rather than the full data.
                    xamdataGrid.DataSource = new List<DataRowView>();

                }
            }

            if (list.Count > 0)
            {
                popData.IsOpen = true;
            }
        }

        /// <summary>
        /// Removes the selection.
        /// </summary>
        /// <param name="lookup">The lookup object.</param>
        private static void RemoveSelection(Lookup lookup)
        {
            lookup.DeselectAllRecords(lookup.LookupDataGrid);
            lookup.LookupDataGrid.ActiveRecord = null;
            lookup.Text = string.Empty;
            // The writes run with m_IsAlreadyUpdated set, so the coerce callbacks do not recurse
            // back into RemoveSelection.
            lookup.m_IsAlreadyUpdated = true;
            lookup.SelectedIndex = -1;
            lookup.SelectedItem = null;
            lookup.SelectedValue = null;
            lookup.m_IsAlreadyUpdated = false;
        }

        /// <summary>
        /// Activate above record
        /// </summary>
        private void ActivateAboveRecord(bool deactivateAllOtherRecords = false)
        {
            var currentRecord = LookupDataGrid.ActiveRecord as DataRecord;
            DataRecord newRecord = null;

            if (currentRecord == null)
            {
                if (LookupDataGrid.Records != null && LookupDataGrid.Records.Count > 0)
                {
                    if (deactivateAllOtherRecords)
                    {
                        LookupDataGrid.SelectedItems.Records.Clear();
                        LookupDataGrid.ActiveRecord = null;
                    }
                    ToggleRecordActivation(LookupDataGrid.Records[0] as DataRecord, true);
                }
            }
            else
            {
                if (currentRecord.Index != 0)
                {
                    // Moving up stops at index 0; moving down stops at the last record.
                    newRecord = LookupDataGrid.Records[LookupDataGrid.ActiveRecord.Index - 1] as DataRecord;
                    if (deactivateAllOtherRecords)
                    {
                        LookupDataGrid.SelectedItems.Records.Clear();
                        LookupDataGrid.ActiveRecord = null;
                    }
                    ToggleRecordActivation(currentRecord, false);
                    ToggleRecordActivation(newRecord, true);
                }
            }
            if (LookupDataGrid.ActiveRecord != null)
            {
                LookupDataGrid.BringRecordIntoView(LookupDataGrid.ActiveRecord);
            }
        }

        /// <summary>
        /// Activate below record
        /// </summary>
        private void ActivateBelowRecord(bool deactivateAllOtherRecords = false)
        {
            var currentRecord = LookupDataGrid.ActiveRecord as DataRecord;
            DataRecord newRecord = null;

            if (currentRecord == null)
            {
                if (LookupDataGrid.Records != null && LookupDataGrid.Records.Count > 0)
                {
                    if (deactivateAllOtherRecords)
                    {
                        LookupDataGrid.SelectedItems.Records.Clear();
                        LookupDataGrid.ActiveRecord = null;
                    }
                    ToggleRecordActivation(LookupDataGrid.Records[0] as DataRecord, true);
                }
            }
            else
            {
                if (LookupDataGrid.Records != null && LookupDataGrid.Records.Count > currentRecord.Index + 1)
                {
                    newRecord = LookupDataGrid.Records[LookupDataGrid.ActiveRecord.Index + 1] as DataRecord;
                    if (deactivateAllOtherRecords)
                    {
                        LookupDataGrid.SelectedItems.Records.Clear();
                        LookupDataGrid.ActiveRecord = null;
                    }
                    ToggleRecordActivation(currentRecord, false);
                    ToggleRecordActivation(newRecord, true);
                }
            }
            if (LookupDataGrid.ActiveRecord != null)
            {
                LookupDataGrid.BringRecordIntoView(LookupDataGrid.ActiveRecord);
            }
        }

        /// <summary>
        /// Toggle Record Activation
        /// </summary>
        /// <param name="dataRecord">Data Record</param>
        /// <param name="selected">Activate or De-Activated</param>
        private void ToggleRecordActivation(DataRecord dataRecord, bool selected)
        {
            if (dataRecord != null)
            {
                dataRecord.IsActive = selected;
            }
        }

        /// <summary>
        /// Gets the  new row.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns>DataRow.</returns>
        private DataRow GetNewRow(object item)
        {
            DataRow newdataRow = m_DataSource.NewRow();
            if (item is DataRow)
            {
                for (int outercounter = 0; outercounter < m_DataSource.Columns.Count; outercounter++)
                {
                    newdataRow[outercounter] = (item as DataRow)[outercounter];
                }
            }
            else
            {
                foreach (PropertyInfo prop in item.GetType().GetProperties())
                {
                    if (m_DataSource.Columns.Contains(prop.Name))
                    {
                        newdataRow[prop.Name] = prop.GetValue(item, null);
                    }
                }
            }
            return newdataRow;
        }
        /// <summary>
        /// Selects all data of  the text box.
        /// </summary>
        public void SelectAll()
        {
            textboxFind.SelectAll();
        }

        /// <summary>
        /// Focuses on the text box
        /// </summary>
        public new void Focus()
        {
            textboxFind.Focus();
        }

        /// <summary>
        /// Itemses the clear all.
        /// </summary>
        public void ItemsClearAll()
        {
            if (m_DataSource != null)
            {
                m_DataSource.Rows.Clear();
            }
        }
        #endregion

        #region Dispose
        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        /// <param name="disposing">disposing</param>
        protected virtual void Dispose(bool disposing)
        {
            if (m_AdditionalColumns != null)
            {
                m_AdditionalColumns.Clear();
                m_AdditionalColumns = null;
            }
            if (m_Columns != null)
            {
                m_Columns.Clear();
                m_Columns = null;
            }
            if (m_DataSource != null)
            {
                if (m_DataSource.Rows != null)
                {
                    m_DataSource.Rows.Clear();
                }
                m_DataSource.Clear();
                m_DataSource = null;
            }
            if (m_FixedRecords != null)
            {
                if (m_FixedRecords.Rows != null)
                {
                    m_FixedRecords.Rows.Clear();
                }
                m_FixedRecords.Clear();
                m_FixedRecords = null;
            }
            m_DisplayMember = string.Empty;
            m_SelectedItem = null;
            m_PreviousSelectedItem = null;
            m_SelectedValue = null;

            if (textboxFind != null)
            {
                textboxFind.Dispose();
                textboxFind = null;
            }
            if (buttonDown != null)
            {
                buttonDown = null;
            }
            if (LookupDataGrid != null)
            {
                LookupDataGrid.DataSource = null;
                LookupDataGrid.Dispose();
                LookupDataGrid = null;
            }
        }
        #endregion
    }
}
