using Infragistics.Windows.DataPresenter;
using Infragistics.Windows.OutlookBar;
using Infragistics.Windows;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace MELRILIX.CommonUIFramework.Controls
{
    /// <summary>
    /// A class to house all the RoutedCommands used to link the 
    /// grid's commands with the input commands on its input controls.
    /// </summary>
    public class DataGridCommands
    {
        private static RoutedCommand _exportToExcel;
        private static RoutedCommand _exportToPDF;
        private static RoutedCommand _exportToXPS;
        private static RoutedCommand _print;
        private static RoutedCommand _quickPrint;
        private static RoutedCommand _printPreview;
        private static RoutedCommand _selectColumns;
        private static RoutedCommand _find;
        private static RoutedCommand _groupByField;
        private static RoutedCommand _unGroupField;
        private static RoutedCommand _UnGroupAll;
        private static RoutedCommand _hideColumn;
        private static RoutedCommand _unhideColumns;
        private static RoutedCommand _sortColumnAsc;
        private static RoutedCommand _sortColumnDesc;
        private static RoutedCommand _selectAll;

        static DataGridCommands()
        {
            // Ctrl+G is bound to Excel export. Ctrl+P, Ctrl+F2, Ctrl+F and Ctrl+A below are each
            // bound once. These gestures fire wherever a command binding for them is in scope, so
            // they can shadow the same keys in host windows.
            KeyGesture exportExcelGesture = new KeyGesture(Key.G, ModifierKeys.Control);
            InputGestureCollection exportExcelGestureinputGestures = new InputGestureCollection();
            exportExcelGestureinputGestures.Add(exportExcelGesture);

            // setup export to excel command
            _exportToExcel = new RoutedCommand("ExportToExcel", typeof(DataGridCommands), exportExcelGestureinputGestures);            

            KeyGesture printGesture = new KeyGesture(Key.P, ModifierKeys.Control);
            InputGestureCollection printInputGestures = new InputGestureCollection();
            printInputGestures.Add(printGesture);
            // setup print command
            _print = new RoutedCommand("Print", typeof(DataGridCommands), printInputGestures);

            // setup quick print command
            _quickPrint = new RoutedCommand("QuickPrint", typeof(DataGridCommands));

            KeyGesture PrintgridGesture = new KeyGesture(Key.F2, ModifierKeys.Control);
            InputGestureCollection printgridGestureCollection = new InputGestureCollection();
            printgridGestureCollection.Add(PrintgridGesture);

            // setup print preview command
            _printPreview = new RoutedCommand("PrintPerview", typeof(DataGridCommands), printgridGestureCollection);

            // setup select columns command
            _selectColumns = new RoutedCommand("SelectColumns", typeof(DataGridCommands));

            KeyGesture findGesture = new KeyGesture(Key.F, ModifierKeys.Control);
            InputGestureCollection findGestureColl = new InputGestureCollection();
            findGestureColl.Add(findGesture);

            // setup find command
            _find = new RoutedCommand("Find", typeof(DataGridCommands), findGestureColl);

            // Setup groups
            _groupByField = new RoutedCommand("GroupbythisField", typeof(DataGridCommands));
            
            // setup remove all group 
            _unGroupField = new RoutedCommand("UnGroupbythisField", typeof(DataGridCommands));
            // Setup ungroup field
            _UnGroupAll = new RoutedCommand("UngroupAll", typeof(DataGridCommands));

            _hideColumn = new RoutedCommand("HideColumn", typeof(DataGridCommands));

            _unhideColumns = new RoutedCommand("UnhideColumns", typeof(DataGridCommands));

            _sortColumnAsc = new RoutedCommand("SortAscColumns", typeof(DataGridCommands));

            _sortColumnDesc = new RoutedCommand("SortDescColumns", typeof(DataGridCommands));

            // Ctrl+A is taken by the grid's SelectAll command, so it can override text-box
            // select-all where this binding is in scope.
            KeyGesture selectAllToggleGesture = new KeyGesture(Key.A, ModifierKeys.Control);
            InputGestureCollection selectAllToggleGestureInputColl = new InputGestureCollection();
            selectAllToggleGestureInputColl.Add(selectAllToggleGesture);
            _selectAll = new RoutedCommand("SelectAll", typeof(DataGridCommands), selectAllToggleGestureInputColl);

            _exportToPDF = new RoutedCommand("ExportToPDF", typeof(DataGridCommands));

            _exportToXPS = new RoutedCommand("ExportToXPS", typeof(DataGridCommands));

        }

        /// <summary>
        /// Gets the RoutedCommand used to export data in data grid to Excel  sheet.
        /// </summary>
        public static RoutedCommand ExportToExcel
        {
            get
            {
                return _exportToExcel;
            }
        }

        /// <summary>
        /// Gets the RoutedCommand used to export to xps.
        /// </summary>
        public static RoutedCommand ExportToXPS
        {
            get
            {
                return _exportToXPS;
            }
        }

        /// <summary>
        /// Gets the RoutedCommand used to export to Pdf.
        /// </summary>
        public static RoutedCommand ExportToPDF
        {
            get
            {
                return _exportToPDF;
            }
        }

        /// <summary>
        /// Gets the RoutedCommand used to print data.
        /// </summary>
        public static RoutedCommand Print
        {
            get
            {
                return _print;
            }
        }

        /// <summary>
        /// Gets the RoutedCommand used to quickly print data
        /// </summary>
        public static RoutedCommand QuickPrint
        {
            get
            {
                return _quickPrint;
            }
        }

        /// <summary>
        /// Gets the RoutedCommand used to preview data for print.
        /// </summary>
        public static RoutedCommand PrintPreview
        {
            get
            {
                return _printPreview;
            }
        }

        /// <summary>
        /// Gets the RoutedCommand used to setup columns to display.
        /// </summary>
        public static RoutedCommand SelectColumns
        {
            get
            {
                return _selectColumns;
            }
        }

        /// <summary>
        /// Gets the RoutedCommand used to find data.
        /// </summary>
        public static RoutedCommand Find
        {
            get
            {
                return _find;
            }
        }

        /// <summary>
        /// Used to Group data by particular field.
        /// </summary>
        public static RoutedCommand GroupByField
        {
            get
            {
                return _groupByField;
            }
        }

        /// <summary>
        /// used to UnGroup a particular field data.
        /// </summary>
        public static RoutedCommand UnGroupField
        {
            get
            {
                return _unGroupField;
            }
        }

        /// <summary>
        /// Used to UnGroup All data-
        /// </summary>
        public static RoutedCommand UnGroupAll
        {
            get
            {
                return _UnGroupAll;
            }
        }

        /// <summary>
        /// Used to hide a specified Column field
        /// </summary>
        public static RoutedCommand HideColumn
        {
            get
            {
                return _hideColumn;
            }
        }

        /// <summary>
        /// Used to unhide any hidden columns.
        /// </summary>
        public static RoutedCommand UnhideColumns
        {
            get
            {
                return _unhideColumns;
            }
        }

        /// <summary>
        /// Used to sort columns in ascending order
        /// </summary>
        public static RoutedCommand SortColumnAsc
        {
            get
            {
                return _sortColumnAsc;
            }
        }

        /// <summary>
        /// Used to sort columns in descending order
        /// </summary>
        public static RoutedCommand SortColumnDesc
        {
            get
            {
                return _sortColumnDesc;
            }
        }


        public static RoutedCommand SelectAll
        {
            get
            {
                return _selectAll;
            }
        }

        /// <summary>
        /// Used to add a field that contains select all check box
        /// into datagrid's field layout
        /// </summary>
        /// <param name="datagrid">the datagrid in which the field must be added</param>
        /// <param name="header">Header caption value for the column</param>
        /// <param name="bindingPath">Path used from the datasource, to which the checkbox must bind property to</param>
        /// <param name="index">Index position in the field layout</param>
        public static void AddSelectAllCheckBoxField(GALDALINDataGrid datagrid, string header, string bindingPath, int index)
        {
            // The cellMaxWidth, cellWidth, allowResize, allowEdit and visibility values passed
            // here are ignored by the overload below, so the checkbox field keeps its default
            // settings.
            AddSelectAllCheckBoxField(datagrid, header, bindingPath, index, 200, 200, true, true,System.Windows.Visibility.Visible);
        }


        /// <summary>
        /// Used to add a field that contains select all check box
        /// into datagrid's field layout
        /// </summary>
        /// <param name="datagrid">the datagrid in which the field must be added</param>
        /// <param name="header">Header caption value for the column</param>
        /// <param name="bindingPath">Path used from the datasource, to which the checkbox must bind property to</param>
        /// <param name="index">Index position in the field layout</param>
        /// <param name="cellMaxWidth">The max width the cell of this field can occupy</param>
        /// <param name="cellWidth">The width the cell of this field must occupy</param>
        /// <param name="allowResize">Specifies whether the column is resizable. <Para>Type: Boolean</Para></param>
        /// <param name="allowEdit">Specifies whether the column is editable.<Para>Type: Boolean</Para></param>
        public static void AddSelectAllCheckBoxField(GALDALINDataGrid datagrid, string header, string bindingPath, int index,
            int cellMaxWidth, int cellWidth, Boolean allowResize, Boolean allowEdit,System.Windows.Visibility objVisibility)
        {

            // With a null bindingPath nothing is added.
            if (bindingPath != null)
            {
                Field field = new Field();

                // Unbound, because the value comes from the checkbox's own binding inside the
                // template, not from the field.
                field = new UnboundField();

                field.Settings.CellValuePresenterStyle = GetCheckBoxField(bindingPath, index);

                field.Settings.LabelPresenterStyle = GetCheckBoxLabel(header, index);

                field.Name = bindingPath;
                field.Label = GetTitleCaseOfString(header);

                field.Settings.CellContentAlignment = Infragistics.Windows.DataPresenter.CellContentAlignment.LabelBelowValueStretch;

                // if there is no field layout then add new field layout as default
                if (datagrid.FieldLayouts.Count == 0)
                {
                    FieldLayout fieldLayout = new FieldLayout();
                    fieldLayout.IsDefault = true;
                    datagrid.FieldLayouts.Add(fieldLayout);
                }

                // The field goes into every layout marked IsDefault. If more than one layout is
                // default, the same Field object is inserted into each.
                for (int i = 0; i < datagrid.FieldLayouts.Count; i++)
                {
                    if (datagrid.FieldLayouts[i].IsDefault)
                    {
                        // An index past the end puts the checkbox column first rather than last.
                        // An index equal to the count appends.
                        if (index <= datagrid.FieldLayouts[i].Fields.Count)
                        {
                            datagrid.FieldLayouts[i].Fields.Insert(index, field);
                        }
                        else
                        {
                            datagrid.FieldLayouts[i].Fields.Insert(0, field);
                        }

                    }
                }
            }
        }

        // toggles header checkbox selection
        public static void ToggleHeaderCheckBoxSelection(GALDALINDataGrid datagrid, int fieldIndex, Boolean isSelected)
        {
            // Looks the header up by name in the grid's visual tree. If the header is not
            // realized, nothing happens.
            GALDALINCheckBox headerCheckBox = Utilities.GetDescendantFromName(datagrid, "SelectAll" + fieldIndex) as GALDALINCheckBox;

            if (headerCheckBox != null)
            {
                headerCheckBox.IsChecked = isSelected;
            }
        }

        // gets the checked records for a field index
        public static List<DataRecord> GetCheckedRecordsForFieldIndex(GALDALINDataGrid datagrid, Int32 fieldIndex)
        {
            List<DataRecord> checkedRecords = new List<DataRecord>();

            for (int i = 0; i < datagrid.Records.Count; i++)
            {

                // Every top-level data record must have more than fieldIndex fields. A group-by
                // record is skipped; a short layout throws here.
                if (!(datagrid.Records[i] is DataRecord))
                    continue;

                Field field = ((DataRecord)datagrid.Records[i]).FieldLayout.Fields[fieldIndex];


                DataRecord record = datagrid.Records[i] as DataRecord;

                // Returns null for rows that are not realized, such as rows scrolled out of view.
                // Those rows count as unchecked even if their bound value is true.
                CellValuePresenter cell = CellValuePresenter.FromRecordAndField(record, field);

                if (cell != null)
                {
                    // Only direct children of the cell are inspected. This matches the template
                    // from GetCheckBoxField, where the checkbox is the template root.
                    for (int j = 0; j < VisualTreeHelper.GetChildrenCount(cell); j++)
                    {
                        DependencyObject checkBoxObject = VisualTreeHelper.GetChild(cell, j);

                        if (checkBoxObject is GALDALINCheckBox)
                        {
                            GALDALINCheckBox cBox = checkBoxObject as GALDALINCheckBox;

                            // An indeterminate (null) state is not counted as checked.
                            if (cBox.IsChecked.HasValue)
                            {
                                if (cBox.IsChecked.Value)
                                {
                                    checkedRecords.Add(record);
                                }
                            }
                        }
                    }
                }

            }

            return checkedRecords;
        }

        // toggles the check box in a cell at a particular index
        public static void ToggleCheckBoxSelectionAtIndex(GALDALINDataGrid datagrid, Int32 fieldIndex, Int32 recordIndex, Boolean isSelected)
        {
            // If Records is null, this test passes and the next line throws.
            if ((datagrid.Records != null) && (datagrid.Records.Count == 0))
                return;

            if (recordIndex >= datagrid.Records.Count)
                return;

            // A group-by record has no cells to toggle.
            if (!(datagrid.Records[recordIndex] is DataRecord))
                return;

            // Out-of-range indexes return quietly. Negative indexes are not checked and throw.
            if (fieldIndex >= ((DataRecord)datagrid.Records[recordIndex]).FieldLayout.Fields.Count)
                return;

            Field field = ((DataRecord)datagrid.Records[recordIndex]).FieldLayout.Fields[fieldIndex];

            CellValuePresenter cell = CellValuePresenter.FromRecordAndField(datagrid.Records[recordIndex] as DataRecord, field);

            if (cell != null)
            {
                for (int j = 0; j < VisualTreeHelper.GetChildrenCount(cell); j++)
                {
                    DependencyObject checkBoxObject = VisualTreeHelper.GetChild(cell, j);

                    if (checkBoxObject is GALDALINCheckBox)
                    {
                        (checkBoxObject as GALDALINCheckBox).IsChecked = isSelected;
                    }
                }
            }
        }

        // toggles the select all check box selections
        public static void ToggleAllCheckBoxSelection(GALDALINDataGrid datagrid, Int32 fieldIndex, Boolean isSelected)
        {
            // Only realized cells are changed. Rows without a presenter keep their bound value and
            // pick up no change.
            for (int i = 0; i < datagrid.Records.Count; i++)
            {
                if (!(datagrid.Records[i] is DataRecord))
                    continue;

                Field field = ((DataRecord)datagrid.Records[i]).FieldLayout.Fields[fieldIndex];


                CellValuePresenter cell = CellValuePresenter.FromRecordAndField(datagrid.Records[i] as DataRecord, field);

                if (cell != null)
                {
                    for (int j = 0; j < VisualTreeHelper.GetChildrenCount(cell); j++)
                    {
                        DependencyObject checkBoxObject = VisualTreeHelper.GetChild(cell, j);

                        if (checkBoxObject is GALDALINCheckBox)
                        {
                            (checkBoxObject as GALDALINCheckBox).IsChecked = isSelected;
                        }
                    }
                }

            }
        }


        // Adds a field to the datagrid
        public static void AddField(GALDALINDataGrid datagrid, string fieldName, string labelName, int cellMaxWidth, int cellWidth,
            Boolean allowResize, Boolean allowEdit, System.Windows.Visibility objVisibility, int fieldLayoutIndex, int fieldIndex)
        {
            labelName = GetTitleCaseOfString(labelName);
            Field field = new Field();

            field.Name = fieldName;
            field.Label = labelName;

            field.Settings.AllowResize = allowResize;
            field.Settings.AllowEdit = allowEdit;
            field.Visibility = objVisibility;

            // if there is no field layout then add new field layout as default
            if (datagrid.FieldLayouts.Count == 0)
            {
                FieldLayout fieldLayout = new FieldLayout();
                fieldLayout.IsDefault = true;
                datagrid.FieldLayouts.Add(fieldLayout);
            }

            // A layout index past the end silently adds nothing.
            if (datagrid.FieldLayouts.Count > fieldLayoutIndex)
            {
                if (fieldIndex <= datagrid.FieldLayouts[fieldLayoutIndex].Fields.Count)
                {
                    datagrid.FieldLayouts[fieldLayoutIndex].Fields.Insert(fieldIndex, field);
                }
                else
                {
                    // Unlike the checkbox column, an index past the end appends here.
                    datagrid.FieldLayouts[fieldLayoutIndex].Fields.Add(field);
                }
            }

         }

        /// <summary>
        /// AddExpandableField must be used to add a field with show expandable button 
        /// </summary>
        public static void AddExpandableFieldToField(GALDALINDataGrid datagrid, string fieldName, string labelName, int cellMaxWidth, int cellWidth,
            Boolean allowResize, Boolean allowEdit, System.Windows.Visibility objVisibility, int fieldLayoutIndex, int fieldIndex)
        {
            Field field = new Field();

            field.Name = fieldName;
            field.Label = labelName;

            field.Settings.AllowResize = allowResize;
            field.Settings.AllowEdit = allowEdit;
            field.Visibility = objVisibility;

            // When the only layout is the default one, a second layout is added. The field is then
            // inserted at position 0 of FieldLayouts[fieldLayoutIndex], which is only the new
            // layout when fieldLayoutIndex is 1. fieldIndex is ignored here.
            if (datagrid.FieldLayouts.Count == 1 && datagrid.FieldLayouts[0].IsDefault)
            {
                datagrid.FieldLayouts.Add(new FieldLayout());
                datagrid.FieldLayouts[fieldLayoutIndex].Fields.Insert(0, field);
            }
            else if ((fieldLayoutIndex < datagrid.FieldLayouts.Count) && !datagrid.FieldLayouts[fieldLayoutIndex].IsDefault)
            {
                if (fieldIndex <= datagrid.FieldLayouts[fieldLayoutIndex].Fields.Count)
                {
                    datagrid.FieldLayouts[fieldLayoutIndex].Fields.Insert(fieldIndex, field);
                }

            }
        }

        public static string GetTitleCaseOfString(string value)
        {
            string retTextInfo = string.Empty;
            // Uses the current thread's culture, so the casing rules follow the user's locale.
            TextInfo ti = Thread.CurrentThread.CurrentCulture.TextInfo;

            // A null value gives an empty string, not null.
            if (ti != null && value !=null)
            {
                // ToTitleCase does not lower-case words that are all capitals, so "TAX ID" stays
                // "TAX ID" and "net income" becomes "Net Income".
                retTextInfo = ti.ToTitleCase(value);
            }

            return retTextInfo;
        }

        // --- Helper methods used for creating fields ---
        private static int GetFirstColumnIndex(GALDALINDataGrid datagrid, int fieldIndex)
        {
            int cIndex = fieldIndex;

            // Scans from fieldIndex - 1 down to 0 and keeps the last index whose "SelectAll" + i
            // header is found. The result is the lowest checkbox column before fieldIndex, or
            // fieldIndex itself when there is none. With fieldIndex 0 the loop does not run and 0
            // is returned, so field 0 is always its own first column.
            for (int i = fieldIndex - 1; i >= 0; i--)
            {
                if (Utilities.GetDescendantFromName(datagrid, "SelectAll" + i) != null)
                {
                    cIndex = i;
                }
            }

            return cIndex;
        }


        private static Style GetCheckBoxField(string bindingPath, int index)
        {
            Style retCheckBoxField = new Style(typeof(CellValuePresenter));

            ControlTemplate checkBoxTemplate = new ControlTemplate();
            checkBoxTemplate.TargetType = typeof(CellValuePresenter);

            FrameworkElementFactory itemPresenterFactory = new FrameworkElementFactory(typeof(GALDALINCheckBox));


            Binding myBinding = new Binding(bindingPath);


            // Two-way binding pushes the checkbox state into the bound source property named by
            // bindingPath.
            myBinding.BindsDirectlyToSource = true;
            myBinding.Mode = BindingMode.TwoWay;
            myBinding.BindsDirectlyToSource = true;
            
            itemPresenterFactory.SetValue(GALDALINCheckBox.HorizontalAlignmentProperty,HorizontalAlignment.Center);
            itemPresenterFactory.SetValue(GALDALINCheckBox.VerticalAlignmentProperty,VerticalAlignment.Center);
            itemPresenterFactory.SetBinding(GALDALINCheckBox.IsCheckedProperty, myBinding);
            // Every row checkbox routes Checked and Unchecked to the shared static CheckChanged.
            // State is tracked per grid only through CheckedRecords, but the two lock flags are
            // shared by all grids.
            itemPresenterFactory.AddHandler(GALDALINCheckBox.CheckedEvent, new RoutedEventHandler(CheckChanged));
            itemPresenterFactory.AddHandler(GALDALINCheckBox.UncheckedEvent, new RoutedEventHandler(CheckChanged));


            checkBoxTemplate.VisualTree = itemPresenterFactory;

            
            // The Style targets CellValuePresenter. The setter replaces the cell's template with
            // one that holds only the checkbox, so the cell shows no other content.
            Setter retSetter = new Setter(GALDALINCheckBox.TemplateProperty, checkBoxTemplate);

            retCheckBoxField.Setters.Add(retSetter);

            return retCheckBoxField;
        }


        private static Style GetCheckBoxLabel(string label, int index)
        {
            Style retCBLabel = new Style(typeof(LabelPresenter));


            ControlTemplate labelTemplate = new ControlTemplate();
            labelTemplate.TargetType = typeof(LabelPresenter);


            FrameworkElementFactory itemPresenterFactory = new FrameworkElementFactory(typeof(GALDALINCheckBox));
            label = GetTitleCaseOfString(label);
            itemPresenterFactory.SetValue(GALDALINCheckBox.ContentProperty, label);
            // The header checkbox is named "SelectAll" + index. ToggleHeaderCheckBoxSelection and
            // GetFirstColumnIndex look it up by this name with the field index, so the index
            // passed in must match the field's position in the layout.
            itemPresenterFactory.SetValue(GALDALINCheckBox.NameProperty, "SelectAll" + index);
        
            itemPresenterFactory.SetValue(GALDALINCheckBox.HorizontalAlignmentProperty, HorizontalAlignment.Center);
            itemPresenterFactory.SetValue(GALDALINCheckBox.VerticalAlignmentProperty, VerticalAlignment.Center);
            itemPresenterFactory.AddHandler(GALDALINCheckBox.CheckedEvent, new RoutedEventHandler(LabelCheckChanged));
            itemPresenterFactory.AddHandler(GALDALINCheckBox.UncheckedEvent, new RoutedEventHandler(LabelCheckChanged));

            labelTemplate.VisualTree = itemPresenterFactory;


            // The setter replaces the label's template, so the header shows the checkbox carrying
            // the caption instead of the default label.
            Setter retSetter = new Setter(GALDALINCheckBox.TemplateProperty, labelTemplate);

            retCBLabel.Setters.Add(retSetter);

            return retCBLabel;
        }



        private static void LabelCheckChanged(object sender, RoutedEventArgs e)
        {
            // Runs only while isSelectAllClicked is true. CheckChanged clears it around
            // ToggleHeaderCheckBoxSelection, so setting the header from a row change does not come
            // back here and re-toggle every row.
            if (isSelectAllClicked)
            {
                DependencyObject eventOrigin = e.OriginalSource as DependencyObject;

                GALDALINCheckBox cBox = (GALDALINCheckBox)eventOrigin;

                LabelPresenter cell = null;

                GALDALINDataGrid datagrid = null;

                cell = Utilities.GetAncestorFromType(eventOrigin,
                    typeof(LabelPresenter), true) as LabelPresenter;
                if (cell != null)
                {
                    datagrid = cell.DataPresenter as GALDALINDataGrid;

                    
                    List<DataRecord> checkedRecords;
                    Int32 fieldIndex = cell.Field.Index;

                    Int32 firstColumnIndex = GetFirstColumnIndex(datagrid, fieldIndex);

                    if (datagrid != null)
                    {
                        if (cBox.IsChecked.HasValue)
                        {
                            // Locks CheckChanged while every row checkbox is set in bulk. Without
                            // it, each row's Checked or Unchecked event would rebuild the list and
                            // set the header back, once per row. It is released before
                            // CheckedRecords is stored.
                            isItemCheckBoxesLocked = true;

                            if (firstColumnIndex == fieldIndex)
                                checkedRecords = datagrid.CheckedRecords;
                            else
                                checkedRecords = GetCheckedRecordsForFieldIndex(datagrid, fieldIndex);

                            if (checkedRecords == null)
                                checkedRecords = new System.Collections.Generic.List<DataRecord>();
                            
                            // checkedRecords now holds the list that the loop below fills when
                            // the header is checked.

                            // ToggleAllCheckBoxSelection walks every record, and it is called once
                            // per record here. The work grows with the square of the row count:
                            // 100 rows give 100 passes over 100 cells.
                            foreach (Record record in datagrid.Records)
                            {
                                if (cBox.IsChecked.HasValue)
                                {
                                    if (cBox.IsChecked.Value)
                                    {
                                        if (firstColumnIndex == fieldIndex)
                                        {
                                            if (checkedRecords != null && record is DataRecord)
                                            {
                                                if (!checkedRecords.Exists(d => d.Equals(record)))
                                                {
                                                    checkedRecords.Add(record as DataRecord);
                                                }
                                            }
                                        }
                                        // After a checked header, the rest of the loop body is
                                        // skipped, so the unchecked branch below only runs when
                                        // the header is unchecked or indeterminate.
                                        ToggleAllCheckBoxSelection(datagrid, fieldIndex, cBox.IsChecked.Value);
                                        continue;
                                    }
                                }

                                // When the header is unchecked, only the first checkbox column
                                // clears the grid's shared CheckedRecords. Other checkbox columns
                                // just clear their own cells.
                                if (firstColumnIndex == fieldIndex)
                                    checkedRecords = null;

                                ToggleAllCheckBoxSelection(datagrid, fieldIndex, false);
                            }

                            isItemCheckBoxesLocked = false;
                            // only set it after choosing checked records - only applies to first CheckBoxField
                            if (firstColumnIndex == fieldIndex)
                                datagrid.CheckedRecords = checkedRecords;
                        }
                    }


                    // The header event carries a null record and isHeaderCheckBox true. Handlers
                    // can use this to tell a select-all change from a single row change.
                    CheckChangedEventArgs eventArgs = new CheckChangedEventArgs(null, cell.Field, cBox.IsChecked, true);

                    datagrid.RaiseCheckChangedEvent(cBox, eventArgs);
                }
            }
        }

        static Boolean isSelectAllClicked = true;
        static Boolean isItemCheckBoxesLocked = false;
        private static void CheckChanged(object sender, RoutedEventArgs e)
        {
            // Skips all bookkeeping while LabelCheckChanged sets every row. Those bulk changes
            // neither change CheckedRecords nor raise CheckChanged for each row.
            if (!isItemCheckBoxesLocked)
            {
                DataRecord record = null;
                DependencyObject eventOrigin = e.OriginalSource as DependencyObject;

                GALDALINCheckBox cBox = (GALDALINCheckBox)eventOrigin;

                CellValuePresenter cell = null;

                GALDALINDataGrid datagrid = null;

                cell = Utilities.GetAncestorFromType(eventOrigin,
                    typeof(CellValuePresenter), true) as CellValuePresenter;
                if (cell != null)
                {
                    datagrid = cell.DataPresenter as GALDALINDataGrid;
                    record = cell.Record;

                    Int32 fieldIndex = cell.Field.Index;

                    // Only the column that GetFirstColumnIndex resolves to its own index keeps
                    // datagrid.CheckedRecords. Any other checkbox column recounts its checked
                    // cells from the visual tree each time.
                    Int32 firstColumnIndex = GetFirstColumnIndex(datagrid, fieldIndex);

                    if (datagrid != null)
                    {
                        List<DataRecord> checkedRecords;

                        if (firstColumnIndex == fieldIndex)
                            checkedRecords = datagrid.CheckedRecords;
                        else
                            checkedRecords = GetCheckedRecordsForFieldIndex(datagrid, fieldIndex);

                        // A missing list is treated as empty, so the count checks below never
                        // dereference null.
                        if (checkedRecords == null)
                            checkedRecords = new List<DataRecord>();

                        if (cBox.IsChecked.HasValue)
                        {
                            if (cBox.IsChecked.Value)
                            {
                                // check and add
                                if (firstColumnIndex == fieldIndex)
                                {
                                    if (record != null)
                                    {
                                        if (checkedRecords != null)
                                        {
                                            if (!checkedRecords.Exists(d => d.Equals(record)))
                                            {
                                                checkedRecords.Add(record);
                                            }
                                        }
                                    }
                                }

                                // check for completeness based on all records count.
                                if (checkedRecords.Count == datagrid.Records.Count)
                                {
                                    // The flag is restored right after the call. An exception
                                    // thrown in between would leave select-all handling off for
                                    // every grid.
                                    isSelectAllClicked = false;
                                    ToggleHeaderCheckBoxSelection(datagrid, fieldIndex, true);
                                    isSelectAllClicked = true;
                                }
                            }
                            else
                            {
                                // check and remove
                                if (firstColumnIndex == fieldIndex)
                                {
                                    if (record != null)
                                    {
                                        if (checkedRecords != null)
                                        {
                                            if (checkedRecords.Exists(d => d.Equals(record)))
                                            {
                                                checkedRecords.Remove(record);
                                            }
                                        }
                                    }
                                }

                                // check for completeness based on selected rows counts.
                                if (checkedRecords.Count != datagrid.Records.Count)
                                {
                                    isSelectAllClicked = false;
                                    ToggleHeaderCheckBoxSelection(datagrid, cell.Field.Index, false);
                                    isSelectAllClicked = true;
                                }
                            }

                            // Take the secondary list assigned and assign it to the first column.
                            // i.e. always the first field will contain the selected records.
                            // Since, it is really analogous to selected rows count, based on which 
                            // action will be taken.
                            if (firstColumnIndex == fieldIndex)
                            {
                                // Stores the possibly newly created list. This is how a grid whose
                                // CheckedRecords was null gets its first list.
                                datagrid.CheckedRecords = checkedRecords;
                            }
                        }
                    }


                    CheckChangedEventArgs eventArgs = new CheckChangedEventArgs(record, cell.Field, cBox.IsChecked, false);

                    datagrid.RaiseCheckChangedEvent(cBox, eventArgs);
                }
            }
        }
    }


    /// <summary>
    /// My implementation of the RoutedEventArgs for 
    /// SelectChangedEvents.
    /// </summary>
    public class CheckChangedEventArgs : RoutedEventArgs
    {
        // Members
        private DataRecord record;
        private Field field;

        private bool? isChecked;
        private bool? isHeaderCheckBox;

        /// <summary>
        /// Gets/Sets the record whose selection state
        /// has been changed.
        /// </summary>
        public DataRecord Record
        {
            get
            {
                return this.record;
            }
            set
            {
                this.record = value;
            }
        }

        /// <summary>
        /// Gets/Sets the field of the record in the grid
        /// that has been changed.
        /// </summary>
        public Field Field
        {
            get
            {
                return this.field;
            }
            set
            {
                this.field = value;
            }
        }

        /// <summary>
        /// Gets the value whose state has been changed
        /// ie the value representing whether or not the
        /// checkbox is checked or not.
        /// </summary>
        public bool? IsChecked
        {
            get
            {
                return this.isChecked;
            }
        }
        public bool? IsHeaderCheckBox
        {
            get
            {
                return this.isHeaderCheckBox;
            }
        }
        /// <summary>
        /// Creates a new instance of the CheckChangedEventArgs class.
        /// </summary>
        /// <param name="record">
        /// The record whose selection has changed.
        /// </param>
        /// <param name="isChecked">
        /// The new state of the selected record.
        /// </param>
        public CheckChangedEventArgs(DataRecord record, Field field, bool? isChecked, bool isHeaderCheckBox)
        {
            // IsHeaderCheckBox is nullable but is always set from a non-null bool here.
            this.record = record;
            this.field = field;
            this.isChecked = isChecked;
            this.isHeaderCheckBox = isHeaderCheckBox;
        }
    }

    public class DragDropHelper
    {
        // Variables
        private int _initialIndex;
        private int _finalIndex;

        // Parameters
        public int InitialIndex
        {
            get
            {
                return _initialIndex;
            }
        }

        public int FinalIndex
        {
            get
            {
                return _finalIndex;
            }
        }

        /// <summary>
        /// The constructor is internal, so only this assembly creates instances and both indexes
        /// stay fixed after construction.
        /// </summary>
        internal DragDropHelper(int initial, int final)
        {
            _initialIndex = initial;
            _finalIndex = final;
        }
    }
}
