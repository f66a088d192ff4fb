/*
 * Runs a find dialog over either a XamDataGrid or a GALDALINDataPresenter, selecting and scrolling
 * to the next visible data record whose visible cell text contains the typed text, ignoring case.
 * While open it forces single-record selection on the target and disables the owner window;
 * closing restores both. Each search flattens the grid's viewable records into allDataRecordColl,
 * rotates that list so it starts after the active record, and scans it in order. Entered search
 * texts are kept most recent first in searchTextList, which also fills the combobox. The template
 * must supply the parts named in the TemplatePart attributes before OnApplyTemplate wires them up.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using Melrilix.Galdalin.ResourceLibrary;
using Infragistics.Windows.Controls;
using Infragistics.Windows.DataPresenter;
using Infragistics.Windows.Editors;

namespace MELRILIX.CommonUIFramework.Controls
{
    /// <summary>
    /// Summary description for GALDALINFindDialog.
    /// </summary>
    [TemplatePart(Name = "PART_FindNext", Type = typeof(GALDALINButton))]
    [TemplatePart(Name = "PART_Cancel", Type = typeof(GALDALINButton))]
    [TemplatePart(Name = "PART_Combobox", Type = typeof(GALDALINComboBox))]
    public class GALDALINFindDialog : Window, IDisposable
    {
        #region Fields
        private GALDALINButton findNextButton;
        private GALDALINButton cancelButton;
        private const string findNextButtonName = "PART_FindNext";
        private const string cancelButtonName = "PART_Cancel";
        private const string comboboxName = "PART_Combobox";
        private int currentGroupIndex;
        /// <summary>
        /// Search history, most recent first; when passed to a constructor or the SearchTextList
        /// setter it is the caller's own list object, so new entries show up in the caller's list
        /// too.
        /// </summary>
        private List<string> searchTextList = null;
        /// <summary>
        /// Flat, depth-first list of visible data records, rebuilt by GetAllDataRecordsofGrid
        /// before every search.
        /// </summary>
        private IList<Record> allDataRecordColl = new List<Record>();
        /// <summary>
        /// True until a search runs for the current text; shuffleRecords uses it to decide where
        /// the rotated record list starts. Editing or picking a different text sets it back to
        /// true.
        /// </summary>
        private bool firstClick = true;
        /// <summary>
        /// Last text seen by the KeyUp and SelectionChanged handlers, used to detect that the
        /// search text changed.
        /// </summary>
        private string cboPreviousText = string.Empty;
        /// <summary>
        /// Starts as a placeholder instance; AttachToVisualTree replaces it with the template's
        /// PART_Combobox, so items added earlier must be added again.
        /// </summary>
        private GALDALINComboBox combobox = new GALDALINComboBox();
        /// <summary>
        /// Record selection type the target had before the dialog forced Single; OnCloseWindow puts
        /// it back.
        /// </summary>
        private SelectionType initialSelectionType;
        XamDataGrid datagrid;
        GALDALINDataPresenter dataPresenter;
        #endregion Fields

        #region Constructor

        /// <summary>
        /// Points the default style key at this type so the template that supplies PART_FindNext,
        /// PART_Cancel and PART_Combobox is looked up for GALDALINFindDialog.
        /// </summary>
        static GALDALINFindDialog()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof (GALDALINFindDialog),
                new FrameworkPropertyMetadata(typeof (GALDALINFindDialog)));
        }

        /// <summary>
        /// Initializes a new instance of the FindDialog class.
        /// </summary>
        public GALDALINFindDialog()
        {
            // Non-resizable tool window sized to its content and centered on screen.
            this.Title = "Find";
            this.WindowStyle = WindowStyle.ToolWindow;
            this.SizeToContent = SizeToContent.WidthAndHeight;
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            this.Closing += GALDALINFindDialog_Closing;
            this.KeyDown += GALDALINFindDialog_KeyDown;
            this.ResizeMode = ResizeMode.NoResize;

            // Loaded is raised after the template has been applied, so combobox is already the
            // template part. This hooks its inner editable TextBox, so the Find Next button tracks
            // every keystroke, including paste.
            this.Loaded += (a, c) =>
                {
                    var txtBox =
                        combobox.Template.FindName("PART_EditableTextBox", combobox) as System.Windows.Controls.TextBox;
                    if (txtBox != null)
                    {
                        // Whitespace-only text leaves Find Next disabled.
                        txtBox.TextChanged += (e, f) => { findNextButton.IsEnabled = combobox.Text.Trim() != ""; };
                    }
                };        
        }

        private void GALDALINFindDialog_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Compares the modifiers for equality, so only Ctrl+F with no other modifier moves
                // focus to the combobox.
                if (Keyboard.Modifiers == ModifierKeys.Control && e.Key == Key.F)
                {
                    combobox.Focusable = true;
                    combobox.Focus();
                }
            }
            catch (Exception)
            {
                throw;
            }
            
        }

        /// <summary>
        /// Initializes a new instance of the FindDialog class.
        /// </summary>
        /// <param name="datagrid">Instance of the XamGrid.</param>
        public GALDALINFindDialog(XamDataGrid datagrid)
            : this()
        {
            this.datagrid = datagrid;
            // Saves the grid's selection type so it can be restored, then forces single selection,
            // because each search selects exactly one record.
            initialSelectionType = datagrid.FieldLayoutSettings.SelectionTypeRecord;
            datagrid.FieldLayoutSettings.SelectionTypeRecord = SelectionType.Single;
            datagrid.SelectedItems.Records.Clear();
            // Only the grid constructors subscribe this handler, which sets the owner and disables
            // it.
            this.Loaded += GALDALINFindDialog_Loaded;
        }

        /// <summary>
        /// Makes the host window the owner and disables it, so the dialog acts modally even when
        /// shown with Show.
        /// </summary>
        private void GALDALINFindDialog_Loaded(object sender, RoutedEventArgs e)
        {
            Window wnd;
            if (datagrid != null)
            {
                // Finds the window that hosts the target grid or presenter.
                wnd = Utility.GetParetntWindow(datagrid) as Window;
            }
            else
            {
                wnd = Utility.GetParetntWindow(dataPresenter) as Window;
            }

            if (wnd != null)
            {
                this.Owner = wnd;
                //enable/disable hook
                System.Windows.Interop.WindowInteropHelper objUIHandle = new System.Windows.Interop.WindowInteropHelper(wnd);
                Utility.EnableWindow(objUIHandle.Handle, false);
            }
        }

        /// <summary>
         /// Initializes a new instance of the FindDialog class.
         /// </summary>
         /// <param name="datagrid">Instance of the XamGrid.</param>
        /// <param name="findDialogList">List to which find text will be added.</param>
        public GALDALINFindDialog(XamDataGrid datagrid, List<string> findDialogList)
            : this(datagrid)
        {
            // Items added here go to the placeholder combobox; OnApplyTemplate fills the
            // template's combobox again from the same list.
            this.searchTextList = findDialogList;
            combobox.Items.Clear();
            for (int i = 0; i < this.searchTextList.Count; i++)
               {
                combobox.Items.Add(searchTextList[i]);
               }
        }

        /// <summary>
        /// Initializes a new instance of FindDialog.
        /// </summary>
        /// <param name="dataPresenter">Instance of DataPresenter.</param>
        public GALDALINFindDialog(GALDALINDataPresenter dataPresenter)
            : this()
        {
            this.dataPresenter = dataPresenter;
            initialSelectionType = dataPresenter.FieldLayoutSettings.SelectionTypeRecord;
            dataPresenter.FieldLayoutSettings.SelectionTypeRecord = SelectionType.Single;
            dataPresenter.SelectedItems.Records.Clear();
        }

        /// <summary>
        /// Initializes a new instance of FindDialog.
        /// </summary>
        /// <param name="dataPresenter">Instance of Infragistics DataPresenter</param>
        /// <param name="findDialogList">List to which find text will be added.</param>
        public GALDALINFindDialog(GALDALINDataPresenter dataPresenter, List<string> findDialogList)
            : this(dataPresenter)
        {
            // Goes through the property, so OnApplyTemplate loads this list into the combobox.
            this.SearchTextList = findDialogList;
        }
        #endregion Constructor

        #region Event Handlers
        void GALDALINFindDialog_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Restores the selection type before anything else, including when the window has no
            // owner.
            OnCloseWindow();
         
            if (Owner == null)
            {
                return;
            }

            // enable hook
            System.Windows.Interop.WindowInteropHelper objUIHandle = new System.Windows.Interop.WindowInteropHelper(Owner);
            // Re-enables the owner that GALDALINFindDialog_Loaded disabled. Without this the parent
            // window would stay unresponsive after the dialog closes.
            Utility.EnableWindow(objUIHandle.Handle, true);
        
            if (datagrid != null)
            {
                datagrid.Focus();
            }
            Owner.Focus();
        }
        #endregion Event Handlers

        #region Overridden Methods
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Must run first; the lines below use findNextButton and the template's combobox.
            this.AttachToVisualTree();

            combobox.ToolTip = "Find specific text values within the grid";

            // Rebuilds the items from searchTextList, creating an empty list so FindText can
            // insert into it.
            combobox.Items.Clear();

            if (searchTextList == null)
            {
                searchTextList = new List<string>();
            }

            for (int i = 0; i < searchTextList.Count; i++)
            {
                combobox.Items.Add(searchTextList[i]);
            }
     
            // Focusing at ApplicationIdle priority waits until loading and layout finish, so the
            // focus stays on the combobox.
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle, new SimpleDelegate(DoFocus));
            // Disabled until non-blank text is entered; the TextChanged, KeyUp and
            // SelectionChanged handlers enable it.
            findNextButton.IsEnabled = false;

            combobox.KeyUp += combobox_KeyUp;
            combobox.SelectionChanged += combobox_SelectionChanged;
      
        }

        void combobox_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Picking a different history entry starts a fresh search cycle from the record after
            // the active one.
            if (cboPreviousText != combobox.Text)
            {
                firstClick = true;
            }

           cboPreviousText = combobox.Text;
           findNextButton.IsEnabled = true;

            // Unlike KeyUp, this checks only for exactly empty text, not whitespace.
            if (combobox.Text == string.Empty)
                findNextButton.IsEnabled = false;
           
        }

        /// <summary>
        /// Looks up the named template parts, wires their Click handlers, and makes Enter trigger
        /// Find Next and Escape trigger Cancel.
        /// </summary>
        private void AttachToVisualTree()
        {
            findNextButton = this.GetTemplateChild(findNextButtonName) as GALDALINButton;
            cancelButton = this.GetTemplateChild(cancelButtonName) as GALDALINButton;
            combobox = this.GetTemplateChild(comboboxName) as GALDALINComboBox;
            // Caps search text at 64 characters.
            combobox.MaxLength = 64;

            if (findNextButton != null)
            {
                findNextButton.Click += findNextButton_Click;
                findNextButton.IsDefault = true;
            }
          
            if (cancelButton != null)
            {
                cancelButton.Click += cancelButton_Click;
                cancelButton.IsCancel = true;
            }

            if (combobox != null)
            {
                combobox.IsEditable = true;
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void combobox_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                // Blank or whitespace text disables Find Next. Otherwise, a change since the last
                // key sets firstClick back so the next search starts afresh.
                if (combobox.Text.Trim() == string.Empty)
                {
                    findNextButton.IsEnabled = false;
                }
                else
                {
                    if (cboPreviousText != combobox.Text)
                    {
                        firstClick = true;
                    }
                
                    findNextButton.IsEnabled = true;
                }
              
                cboPreviousText = combobox.Text;
            }
            catch (Exception ex)
            {
                string exceptionMsg = ex.Message;
                //Suppressed the message
            }
        }

        private void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            // Close also raises Closing, which calls OnCloseWindow again and sets the same saved
            // value.
            OnCloseWindow();
            // Close the window
            Close();
        }

        /// <summary>
        /// Restores the saved record selection type on the XamDataGrid or on the presenter,
        /// whichever the dialog was opened with.
        /// </summary>
        private void OnCloseWindow()
        {
            if (datagrid != null)
            {
                datagrid.FieldLayoutSettings.SelectionTypeRecord = initialSelectionType;
            }
            else if (dataPresenter != null)
            {
                dataPresenter.FieldLayoutSettings.SelectionTypeRecord = initialSelectionType;
            }
        }
        
    
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void findNextButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Blank text runs no search.
                if (combobox.Text.Trim() != string.Empty)
                {
                    FindText();
                    // Cleared after the first search for a text, so later clicks move past the
                    // match instead of landing on it again.
                    firstClick = false;
                    DoFocus();
                }
            }
            catch (Exception ex)
            {
               string exceptionMsg = ex.Message;
               //Suppressed the message
            }
        }

        private void FindText()
        {
             // Captured before FindNextOccurance clears every record's active state, so a failed
             // grid search can restore the previously active row.
             DataRecord rowBeforeSearch = null;
             try
            {
                if (datagrid != null && datagrid.ActiveRecord != null
                    && datagrid.ActiveRecord is DataRecord)
                {
                   rowBeforeSearch = datagrid.ActiveRecord as DataRecord;
                }

                if (searchTextList == null)
                {
                    searchTextList = new List<string>();
                }

                // Compares case-sensitively, so "Abc" and "abc" are stored as separate entries.
                if (!searchTextList.Exists(
                     s => s.Equals(combobox.Text)))
                {
                    // New texts go to the front, and the combobox is refilled and set to that
                    // entry.
                    searchTextList.Insert(0, combobox.Text);

                    combobox.Items.Clear();

                    for (int i = 0; i < searchTextList.Count; i++)
                    {
                        combobox.Items.Add(searchTextList[i]);
                    }
                    combobox.SelectedIndex = 0;
                }

                if (datagrid != null)
                {
                    allDataRecordColl.Clear();
                    // The return value is ignored; the records collect in allDataRecordColl.
                    GetAllDataRecordsofGrid(datagrid.ViewableRecords);

                    // Rotates the records so the scan starts just after the active record and
                    // wraps to the top.
                    IList<Record> ShuffledAllDataRecordColl = shuffleRecords(
                        allDataRecordColl, datagrid.ActiveRecord);

                    if (!FindNextOccurance(combobox.Text, ShuffledAllDataRecordColl))
                    {
                        // Only the grid branch restores the prior active row when nothing matches;
                        // the presenter branch only shows the message.
                        if (rowBeforeSearch != null)
                        {
                            datagrid.ActiveRecord = rowBeforeSearch;
                        }

                        GALDALINMessageBox.Show(CommonMessages.GaldalinCommon100, GALDALINMessageBoxType.Error);
                    }
                }
                else if (dataPresenter != null)
                {
                    allDataRecordColl.Clear();
                    GetAllDataRecordsofGrid(dataPresenter.ViewableRecords);

                    IList<Record> ShuffledAllDataRecordColl = shuffleRecords(
                        allDataRecordColl, dataPresenter.ActiveRecord);

                    if (!FindNextOccurance(combobox.Text, ShuffledAllDataRecordColl))
                    {
                        GALDALINMessageBox.Show(CommonMessages.GaldalinCommon100, GALDALINMessageBoxType.Error);
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Walks records depth first and appends visible data records to allDataRecordColl in
        /// display order. Group-by and expandable-field records add only their descendants. A
        /// visible data record is added before its children. Hidden data records are skipped
        /// together with their children.
        /// </summary>
        [SuppressMessage("MELRILIX.NextGen.Correctness", "NG1002:DirectRecursion", Justification = "TODO: Review suppression.")]
        private IList<Record> GetAllDataRecordsofGrid(IList<Record> records)
        {
            currentGroupIndex = 0;
            IList<Record> rList = records;
            if (rList != null)
            {
                foreach (Record rec in rList)
                {
                    if (rec is GroupByRecord)
                    {
                        GetAllDataRecordsofGrid((rec as GroupByRecord).ChildRecords);
                    }
                    else if (rec is ExpandableFieldRecord)
                    {
                        GetAllDataRecordsofGrid((rec as ExpandableFieldRecord).ChildRecords);
                    }
                    else if ((rec is DataRecord) && ((rec as DataRecord).Visibility == Visibility.Visible))
                    {
                        // Parents come before their children, so a search goes down into child
                        // rows before it moves on to the next sibling.
                        allDataRecordColl.Add(rec);
                      
                        if ((rec as DataRecord).HasChildren)
                        {
                            GetAllDataRecordsofGrid((rec as DataRecord).ChildRecords);
                        }
                    }
                }
            }
            return allDataRecordColl;
        }

        /// <summary>
        /// Returns a rotated copy of records whose start depends on the current record and
        /// firstClick. Example with 5 records and the current record at index 2: with firstClick
        /// true, the index becomes 3. With firstClick false, it stays 2 in the first branch, then
        /// becomes 3 below. Either way the order is 3,4,0,1,2.
        /// </summary>
        private IList<Record> shuffleRecords(IList<Record> records, Record currentRecord)
        {
            IList<Record> ShuffledRecordColl = new List<Record>();
            int initialIndex = 0;

            if (currentRecord != null)
            {
                // IndexOf gives -1 when the current record is not in the list. The current record
                // at index 0 on a first click is not incremented, so the scan includes it.
                initialIndex = records.IndexOf(currentRecord);
                //if it s a case where second time click has to return same record ,
                //then dont increment,if not increment initialIndex
                if (initialIndex != 0 && firstClick)
                {
                    initialIndex = initialIndex + 1;
                }
            }

            // An unknown record with firstClick false gives -1, which is clamped to 0 and then
            // moved to 1. With firstClick true, -1+1 already gives 0.
            if (initialIndex < 0)
            {
                initialIndex = 0;
            }

            // On repeated clicks the scan starts past the previous match, which is the active
            // record after FindNextOccurance.
            if (!firstClick)
            {
                initialIndex = initialIndex + 1;
            }


            // initialIndex can equal records.Count when the current record is last. This loop then
            // adds nothing and the second loop adds the whole list from the top.
            for (int i = initialIndex; i <= records.Count - 1; i++)
            {
                ShuffledRecordColl.Add(records[i]);
            }

            for (int j = 0; j < initialIndex; j++)
            {
                ShuffledRecordColl.Add(records[j]);
            }

            return ShuffledRecordColl;
        }

        [SuppressMessage("MELRILIX.NextGen.Correctness", "NG1002:DirectRecursion", Justification = "TODO: Review suppression.")]
        private void ExpandRecord(Record recordToExpand)
        {
            // Recurses up to the root first and expands each ancestor on the way back, outermost
            // first, so the matched record becomes visible.
            if (recordToExpand.ParentRecord != null)
            {
                ExpandRecord(recordToExpand.ParentRecord);
                recordToExpand.ParentRecord.IsExpanded = true;
            }
        }
 
        /// <summary>
        /// Clears selection and active state on every scanned record, then marks the first record
        /// in list order with a matching cell. A cell matches when its value is not null and is not
        /// an IList, its field is visible, and its text contains searchText ignoring case. The
        /// match is selected, activated, expanded into view and scrolled to, and the
        /// SearchTextFound event is raised. Returns whether a match was found.
        /// </summary>
        private bool FindNextOccurance(string searchText, IList<Record> records)
        {
            bool IsTextMatched = false;

            //Clear the selection
            foreach (Record rec in records)
            {
                // Leaves no record active, so the matched record becomes the only active one and
                // the next search starts after it.
                rec.IsSelected = rec.IsActive = false;
            }

            //Search for the text
            foreach (Record rec in records)
            {
                if (rec is DataRecord)
                {
                    DataRecord dr = rec as DataRecord;

                    if (dr != null)
                    {
                        for (int i = 0; i < dr.Cells.Count; i++)
                        {
                            // Cell i is compared with FieldLayout.Fields[i], which assumes cells
                            // and fields share indexes. Values that are lists are skipped.
                            if (dr.Cells.Count > 0
                                && dr.Cells[i].Value != null
                                && dr.Cells[i].Value.ToString()
                                .ToUpperInvariant().Contains(searchText.ToUpperInvariant())
                                && dr.FieldLayout.Fields[i].Visibility == Visibility.Visible
                                //To exclude Recurrence Pane or Gridlines Cell while finding text ,check
                                && !(dr.Cells[i].Value is System.Collections.IList))
                            {
                                dr.IsSelected = true;
                                // EventsFilter_No 366 DataRecord was not activated ,so set IsActive = true
                                dr.IsActive = true;
                                IsTextMatched = true;

                                // Ancestors must be expanded before the record and cell can be
                                // brought into view.
                                ExpandRecord(dr);

                                dr.DataPresenter.BringRecordIntoView(dr);
                                dr.DataPresenter.BringCellIntoView(dr.Cells[i]);

                                // Only a GALDALINDataGrid or a presenter gets the event; a plain
                                // XamDataGrid still gets the selection but no event.
                                var args = new SearchTextFoundEventArgs(dr, rec.FieldLayout.Fields[i]);
                                if (datagrid != null)
                                {
                                    if (datagrid is GALDALINDataGrid)
                                    {
                                        ((GALDALINDataGrid)datagrid).RaiseSearchTextFoundEvent(args);
                                    }
                                }
                                else
                                {
                                    if (dataPresenter != null)
                                    {
                                         dataPresenter.RaiseSearchTextFoundEvent(args);
                                    }
                                  }
                                // Stops at the first matching cell. The check below then ends the
                                // record loop.
                                break;
                            }
                        }

                        if (IsTextMatched)
                        {
                            break;
                        }
                    }
                }
            }

            return IsTextMatched;
        }

      
        #endregion Overridden Methods

        #region Properties

        public List<string> SearchTextList
        {
            get { return searchTextList; }
            set { searchTextList = value; }
        }

        /// <summary>
        /// Focuses the combobox. It is called at idle after the template is applied and again after
        /// each search, so typing can continue.
        /// </summary>
        private void DoFocus()
        {
            if (combobox != null)
            {
                combobox.Focus();
            }
        }
        #endregion   Properties

        #region Delegates
        /// <summary>
        /// Signature used to queue DoFocus through the Dispatcher.
        /// </summary>
        private delegate void SimpleDelegate();
        #endregion  Delegates

        #region Dispose
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// With disposing true, disposes the template parts and drops references to them, the
        /// target, and the history list. It does not close the window.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                //release managed resources
                if (findNextButton != null)
                {
                    findNextButton.Dispose();
                    findNextButton = null;
                }
                if (cancelButton != null)
                {
                    cancelButton.Dispose();
                    cancelButton = null;
                }
                if (combobox != null)
                {
                    combobox.Dispose();
                    combobox = null;
                }
                if (datagrid != null)
                {
                    datagrid = null;
                }
                if (dataPresenter != null)
                {
                    dataPresenter = null;
                }
                if (this.SearchTextList != null)
                {
                    this.SearchTextList = null;
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Event data for the SearchTextFound event: the data record that matched and the field of the
    /// first matching cell.
    /// </summary>
    public class SearchTextFoundEventArgs : RoutedEventArgs
    {
        private DataRecord record;
        private Field field;

        public SearchTextFoundEventArgs(DataRecord record, Field field)
        {
            this.record = record;
            this.field = field;
        }

        public DataRecord Record
        {
            get { return record; }
            set { record = value; }
        }

        public Field Field
        {
            get { return field; }
            set { field = value; }
        }
    }

}
