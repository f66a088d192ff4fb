/*
 * Builds a two-column grid of editable custom fields from a CustomFieldList, with one row per
 * field: a label in column 0 and, in column 1, an editor chosen by the field's two-letter type
 * code. CustomFieldValues later reads the edited values back into a new CustomFieldList. To do
 * that it walks the grid rows, finds each row's controls by element type and row number, and
 * recovers each type code by matching the label text against the list given to the constructor.
 * The constructor takes six ArrayLists that fill the combo boxes for the list-type fields. Reading
 * values back appends combo items to those same lists, which the public properties expose.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Infragistics.Windows.DataPresenter;
using System.Windows.Documents;
using System.Linq;
using System.Collections;
using System.Windows.Media;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;

namespace MELRILIX.CommonUIFramework.Controls
{
    /// <summary>
    /// Interaction logic for GALDALINCustomFieldGeneratorControl.xaml
    /// </summary>
    public partial class GALDALINCustomFieldGeneratorControl
    {
        #region Variables
        /// <summary>
        /// Index of the row most recently added by the constructor; it also sizes the splitter's
        /// row span once the loop ends.
        /// </summary>
        int _rowcount;
        /// <summary>
        /// Rebuilt on every CustomFieldValues call, so each call returns a fresh list and never one
        /// returned earlier.
        /// </summary>
        CustomFieldList _customFiledList;
        /// <summary>
        /// Working entry for the row currently being read in CustomFieldValues; it is replaced for
        /// every row, so no entry is shared between rows.
        /// </summary>
        CustomeList _customeList;
        /// <summary>
        /// The list passed to the constructor, kept only so GetType can map a label's text back to
        /// its field type; it stays null after the parameterless constructor.
        /// </summary>
        CustomFieldList _parentList;
        /// <summary>
        /// Item sources for the combo boxes; the constructor stores the caller's references, and
        /// CreateList appends to these same lists.
        /// </summary>
        private ArrayList staffNewList;
        private ArrayList clientNewList;
        private ArrayList dropdownNewList;
        private ArrayList barNewList;
        private ArrayList officeNewList;
        private ArrayList departmentList;
        /// <summary>
        /// Two-letter type codes matched against FieldType with ordinal, case-sensitive string
        /// equality; a field whose code matches none of them gets a label but no editor.
        /// </summary>
        const string TEXT = "ST";
        const string DATE = "DT";
        const string CHECK_BOX = "CB";
        const string NUMERICS_ONLY = "NU";
        const string RATE = "RT";
        const string CURRENCY = "CU";
        const string DROP_DOWN_BOX = "DD";
        const string STAFF_LIST = "SL";
        const string CLIENT_LIST = "CL";
        const string OFFICE_LIST = "OL";
        const string DEPARTMENT_LIST = "DL";
        const string CLIENT_ASSOCIATE = "CA";
        /// <summary>
        /// Besides Boolean.TrueString, this stored value also makes CreateCheckBox start the box
        /// checked.
        /// </summary>
        const string CHECK_BOX_DEFAULT = "T";
        #endregion
        #region Properties

        /// <summary>
        /// These properties hand out the stored list references, so items that CustomFieldValues
        /// appends are visible to callers; replacing a list affects later CreateList calls, not
        /// combos already built.
        /// </summary>
        public ArrayList StaffFieldList
        {
            get { return staffNewList; }
            set { staffNewList = value; }
        }

        public ArrayList ClientFieldList
        {
            get { return clientNewList; }
            set { clientNewList = value; }
        }

        public ArrayList OfficeFiledList
        {
            get { return officeNewList; }
            set { officeNewList = value; }
        }

        public ArrayList DepartmentFieldList
        {
            get { return departmentList; }
            set { departmentList = value; }
        }

        public ArrayList DropDownFieldList
        {
            get { return dropdownNewList; }
            set { dropdownNewList = value; }
        } 

        public ArrayList BarFieldList
        {
            get { return barNewList; }
            set { barNewList = value; }
        }
        #endregion
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="GALDALINCustomFieldGeneratorControl"/> class.
        /// </summary>
        public GALDALINCustomFieldGeneratorControl()
        {
            InitializeComponent();
        }        
        /// <summary>
        /// Initializes a new instance of the <see cref="GALDALINCustomFieldGeneratorControl"/> class.
        /// </summary>
        /// <param name="customFieldList">The custom field list.</param>
        public GALDALINCustomFieldGeneratorControl(CustomFieldList customFieldList, ArrayList dropdownList, ArrayList stafflist, ArrayList clientlist, ArrayList businesslist, ArrayList deptlist, ArrayList officelist)
        {
            InitializeComponent();
            dropdownNewList = dropdownList;
            staffNewList = stafflist;
            clientNewList = clientlist;
            barNewList = businesslist;
            departmentList = deptlist;
            officeNewList = officelist;
            // With a null list no rows are added, _rowcount stays 0, and the splitter gets a span
            // of 1.
            if (customFieldList != null)
            {
                _parentList = customFieldList; 
                for (int i = 0; i < customFieldList.Count; i++)
                {
                    // The count is read before AddRow, so it equals the index the new row will
                    // have; label and editor are both placed at that index.
                    _rowcount = grdcustomFiled.RowDefinitions.Count;
                    AddRow();
                    string type = customFieldList[i].FieldType;
                    CreateLabel(customFieldList[i].FieldLabel, _rowcount);
                    // The checks are independent ifs, not else-ifs, but the codes are distinct, so
                    // at most one editor is created per row.
                    if (type == TEXT || type == NUMERICS_ONLY || type == RATE || type == CURRENCY)
                    {
                        CreateTextBox(customFieldList[i].FieldValue, type, customFieldList[i].MaxLenght, _rowcount);
                    }
                    if (type == DATE)
                    {
                        CreateDateControl(customFieldList[i].FieldValue, _rowcount);
                    }
                    if (type == CHECK_BOX)
                    {
                        CreateCheckBox(customFieldList[i].FieldValue, _rowcount);
                    }
                    // The six list-type codes all build a combo box and differ only in the item
                    // list; CLIENT_ASSOCIATE takes its items from the business list.
                    if (type == DROP_DOWN_BOX)
                    {
                        CreateComboBox(customFieldList[i].FieldValue,dropdownNewList, _rowcount); 
                     }
                    if (type == CLIENT_LIST)
                    {
                        CreateComboBox(customFieldList[i].FieldValue, clientNewList, _rowcount); 
                     }
                    if (type == STAFF_LIST)
                    {
                        CreateComboBox(customFieldList[i].FieldValue, staffNewList, _rowcount); 
                     }
                    if (type == OFFICE_LIST)
                    {
                        CreateComboBox(customFieldList[i].FieldValue, officeNewList, _rowcount);
                    }
                    if (type == DEPARTMENT_LIST)
                    {
                        CreateComboBox(customFieldList[i].FieldValue, departmentList, _rowcount);
                    }
                    if (type == CLIENT_ASSOCIATE)
                    {
                        CreateComboBox(customFieldList[i].FieldValue, barNewList, _rowcount); 
                     }

                }
            }
            // _rowcount holds the last row's index, so adding 1 makes the splitter span every row
            // up to it; for example, three fields added to an empty grid end at index 2, giving a
            // span of 3.
            Grid.SetRowSpan(grdspliter, _rowcount + 1);
        }               
        #endregion
        #region Events
        /// <summary>
        /// Returns one entry per grid row from index 1 upward, so a row-0 element is never read;
        /// rows whose label or type cannot be found still add an entry carrying whatever fields
        /// were set.
        /// </summary>
        public CustomFieldList CustomFieldValues()
        {
            _customFiledList = new CustomFieldList();
            for (int j = 1; j < grdcustomFiled.RowDefinitions.Count; j++)
            {
                _customeList = new CustomeList();
                GALDALINLabel lbl = GetLabel(j);
                // Without a label in the row, the entry is added with all its fields unset.
                if (lbl != null)
                {
                    string fieldName = lbl.Content.ToString();
                    _customeList.FieldLabel = fieldName;
                    // The type comes from the first constructor entry with the same label text, so
                    // two fields sharing a label both take the first one's type.
                    string fieldType = GetType(fieldName);
                    if (fieldType != null)
                    {
                        _customeList.FieldType = fieldType;
                        if (fieldType == TEXT || fieldType == NUMERICS_ONLY || fieldType == CURRENCY || fieldType == RATE)
                        {
                            GALDALINTextBox pfxtxtbox = GetGALDALINTextBox(j);
                            if (pfxtxtbox != null)
                            {
                                _customeList.FieldValue = pfxtxtbox.Text;
                                _customeList.MaxLenght = pfxtxtbox.MaxLength;
                            }
                        }
                        // The value is written as IsChecked.ToString(), so a checked box is stored
                        // as "True", which CreateCheckBox reads back as checked.
                        if (fieldType == CHECK_BOX)
                        {
                            GALDALINCheckBox pfxchek = GetGALDALINCheckBox(j);
                            if (pfxchek != null)
                            {
                                _customeList.FieldValue = pfxchek.IsChecked.ToString();
                            }
                        }
                        if (fieldType == DATE)
                        {
                            GALDALINDatePicker galdalinDate = GetDatePicker(j);
                            if (galdalinDate != null)
                            {
                                _customeList.FieldValue = galdalinDate.Text;
                            }
                        }
                        // For list types the stored value is the combo's displayed text, and the
                        // combo's items are merged back into the matching shared list.
                        if (fieldType == DROP_DOWN_BOX || fieldType == STAFF_LIST || fieldType == CLIENT_LIST || fieldType == CLIENT_ASSOCIATE || fieldType == DEPARTMENT_LIST || fieldType == OFFICE_LIST)
                        {
                            GALDALINComboBox pfcbox = GetComboBox(j);
                            if (pfcbox != null)
                            {                                
                                _customeList.FieldValue = pfcbox.Text;                                
                                CreateList(fieldType, pfcbox);

                            }
                        }
                    }

                }             
                // Rows are added in row order, so the result follows the grid layout rather than
                // the constructor's list order.
                _customFiledList.Add(_customeList);
            }

            return _customFiledList;
        }
        /// <summary>
        /// Creates the list.
        /// </summary>
        /// <param name="fieldType">Type of the field.</param>
        /// <param name="combobox">The combobox.</param>
        private void CreateList(string fieldType, GALDALINComboBox combobox)
        {
            // Uses the same type-to-list mapping as the constructor, so items return to the list
            // they came from.
            if (fieldType != null && combobox != null)
            {
                if (fieldType == DROP_DOWN_BOX)
                {
                    AddToList(combobox, dropdownNewList);

                }
                if (fieldType == STAFF_LIST)
                {
                    AddToList(combobox, staffNewList);
                }
                if (fieldType == CLIENT_LIST)
                {
                    AddToList(combobox, clientNewList);
                }
                if (fieldType == CLIENT_ASSOCIATE)
                {
                    AddToList(combobox, barNewList);
                }
                if (fieldType == DEPARTMENT_LIST)
                {
                    AddToList(combobox, departmentList);
                }
                if (fieldType == OFFICE_LIST)
                {
                    AddToList(combobox, officeNewList);
                }
            }

        }
        /// <summary>
        /// Adds the item to list.
        /// </summary>
        /// <param name="cmbBox">The BMB box.</param>
        /// <param name="list">The list.</param>
        private void AddToList(GALDALINComboBox cmbBox, ArrayList list)
        {
            // Stops at the first item already in the list, so only items before it are added; for
            // example, list [A] and items [X, A, Y] add X, then stop at A, leaving Y out. With
            // zero items nothing changes.
            for (int j = 0; j < cmbBox.Items.Count; j++)
            {
                if (list.Contains(cmbBox.Items[j]) == true)
                {
                    break;
                }
                list.Add(cmbBox.Items[j]);
            }
        }
        /// <summary>
        /// Gets the label.
        /// </summary>
        /// <param name="rowId">The row id.</param>
        private GALDALINLabel GetLabel(int rowId)
        {
            foreach (UIElement elem in grdcustomFiled.Children)
            {
                // IsAssignableFrom is tested from the element's runtime type, so this matches a
                // GALDALINLabel or a base type of it, not a subclass of GALDALINLabel. The same pattern
                // applies in the other row lookups below.
                if (elem.GetType().IsAssignableFrom(typeof(GALDALINLabel)))
                {
                    GALDALINLabel lblElement = (GALDALINLabel)elem;
                    if (Grid.GetRow(lblElement) == rowId)
                    {
                        return lblElement;                     // return the GALDALINLabel
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Gets the GALDALIN check box.
        /// </summary>
        /// <param name="rowId">The row id.</param>
        private GALDALINCheckBox GetGALDALINCheckBox(int rowId)
        {
            // Each lookup scans all grid children and returns the first element of its type in the
            // given row, whatever its column; it returns null when the row has none.
            foreach (UIElement elem in grdcustomFiled.Children)
            {
                if (elem.GetType().IsAssignableFrom(typeof(GALDALINCheckBox)))
                {
                    GALDALINCheckBox chkElement = (GALDALINCheckBox)elem;
                    if (Grid.GetRow(chkElement) == rowId)
                    {
                        return chkElement;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Gets the GALDALIN text box.
        /// </summary>
        /// <param name="rowId">The row id.</param>
        private GALDALINTextBox GetGALDALINTextBox(int rowId)
        {
            foreach (UIElement elem in grdcustomFiled.Children)
            {
                if (elem.GetType().IsAssignableFrom(typeof(GALDALINTextBox)))
                {
                    GALDALINTextBox txtElement = (GALDALINTextBox)elem;
                    if (Grid.GetRow(txtElement) == rowId)
                    {
                        return txtElement;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Gets the date picker.
        /// </summary>
        /// <param name="rowId">The row id.</param>
        private GALDALINDatePicker GetDatePicker(int rowId)
        {
            foreach (UIElement elem in grdcustomFiled.Children)
            {
                if (elem.GetType().IsAssignableFrom(typeof(GALDALINDatePicker)))
                {
                    GALDALINDatePicker dtmElement = (GALDALINDatePicker)elem;
                    if (Grid.GetRow(dtmElement) == rowId)
                    {
                        return dtmElement;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Gets the combo box.
        /// </summary>
        /// <param name="rowId">The row id.</param>
        private GALDALINComboBox GetComboBox(int rowId)
        {
            foreach (UIElement elem in grdcustomFiled.Children)
            {
                if (elem.GetType().IsAssignableFrom(typeof(GALDALINComboBox)))
                {
                    GALDALINComboBox combo = (GALDALINComboBox)elem;
                    if (Grid.GetRow(combo) == rowId)
                    {
                        return combo;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Gets the type.
        /// </summary>
        /// <param name="fieldName">Name of the field.</param>
        private string GetType(string fieldName)
        {
            // This overload takes a string, so the elem.GetType() calls in the lookups still
            // resolve to Object.GetType. It returns null when the constructor got no list or no
            // label matches.
            if (_parentList != null)
            {
                for (int i = 0; i < _parentList.Count; i++)
                {
                    // Label text is compared by ordinal equality, so any change to a label's
                    // content after construction breaks this match.
                    if (_parentList[i].FieldLabel == fieldName)
                    {
                        return _parentList[i].FieldType;
                    }
                }
                return null;
            }
            return null;
        }

        #endregion

        #region Private Functions
        /// <summary>
        /// Adds the row.
        /// </summary>
        private void AddRow()
        {
            // Every field row has a fixed height of 25 device-independent units.
            RowDefinition rd = new RowDefinition();
            rd.Height = new GridLength(25);
            grdcustomFiled.RowDefinitions.Add(rd);
        }

      
        /// <summary>
        /// Creates the label.
        /// </summary>
        /// <param name="content">The content.</param>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "TODO: Review suppression.")]
        private void CreateLabel(string content, int rowid)
        {
            GALDALINLabel galdalinLabel = new GALDALINLabel();
            galdalinLabel.Content = content;
            galdalinLabel.BorderThickness = new Thickness(1, 1, 1, 1);
            galdalinLabel.BorderBrush = Brushes.Black;
            galdalinLabel.Background = new SolidColorBrush(Color.FromArgb(244, 215, 231, 244));

            AddToGrid(galdalinLabel, rowid, 0);
        }
        /// <summary>
        /// Creates the text box.
        /// </summary>
        /// <param name="text">The text.</param>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "TODO: Review suppression.")]
        private void CreateTextBox(string text, string type, int maxlenth, int rowid)
        {
            GALDALINTextBox galdalinTextBox = new GALDALINTextBox();
            galdalinTextBox.Margin = new Thickness(2, 0, 0, 0);
            // MaxLength is set from the stored value, and CustomFieldValues reads it back into
            // MaxLenght, so the limit survives a round trip.
            galdalinTextBox.MaxLength = maxlenth;
            galdalinTextBox.Text = text;
            AddToGrid(galdalinTextBox, rowid, 1);
            // Empty or null values get a typed zero default before the input type is set: "0" for
            // numbers, "0.00" for currency, "0.0000" for rate. Text fields keep their value, empty
            // or not.
            if (type == NUMERICS_ONLY)
            {
                if (text == "" || text == null)
                {
                    galdalinTextBox.Text = "0";
                }
                galdalinTextBox.TextBoxType = TextBoxTypes.Number;
            }
            else if (type == CURRENCY)
            {
                if (text == "" || text == null)
                {
                    galdalinTextBox.Text = "0.00";
                }
                galdalinTextBox.TextBoxType = TextBoxTypes.Currency;              
            }
            else if (type == RATE)
            {
                if (text == "" || text == null)
                {
                    galdalinTextBox.Text = "0.0000";
                }
                galdalinTextBox.TextBoxType = TextBoxTypes.Rate;                    
            }
            else
            {
                galdalinTextBox.Text = text;
            }
        }
        /// <summary>
        /// Adds to grid.
        /// </summary>
        /// <param name="uielement">The uielement.</param>
        /// <param name="rowid">The rowid.</param>
        /// <param name="columnid">The columnid.</param>
        private void AddToGrid(UIElement uielement, int rowid, int columnid)
        {

            Grid.SetColumn(uielement, columnid);
            Grid.SetRow(uielement, rowid);           
            grdcustomFiled.Children.Add(uielement);

        }
        /// <summary>
        /// Creates the check box.
        /// </summary>
        /// <param name="ischecked">if set to <c>true</c> [ischecked].</param>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "TODO: Review suppression.")]
        private void CreateCheckBox(string ischecked, int rowid)
        {
            GALDALINCheckBox galdalinCheckBox = new GALDALINCheckBox();
            galdalinCheckBox.VerticalAlignment = VerticalAlignment.Center;
            galdalinCheckBox.Margin = new Thickness(4, 0, 0, 0);
            // The comparison is case-sensitive: "True" and "T" check the box, while "true",
            // "False", null and any other value leave it unchecked.
            if (ischecked == Boolean.TrueString || ischecked == CHECK_BOX_DEFAULT)
            {
                galdalinCheckBox.IsChecked = true;
            }
            else
            {
                galdalinCheckBox.IsChecked = false;
            }
            AddToGrid(galdalinCheckBox, rowid, 1);
        }
        /// <summary>
        /// Creates the combo box.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="itemList">The item list.</param>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "TODO: Review suppression.")]
        private void CreateComboBox(string text, ArrayList itemList, int rowid)
        {
            GALDALINComboBox galdalinComboBox = new GALDALINComboBox();
            galdalinComboBox.Margin = new Thickness(2, 0, 0, 0);
            // A combo is made non-editable only when a value was supplied. With a null value it
            // keeps GALDALINComboBox's default.
            if (text != null)
            {
                galdalinComboBox.IsEditable = false;
            }
            if (itemList != null)
            {
                // Items are added in list order; every match against the value's text sets
                // SelectedIndex, so with duplicate matches the last one wins. With no match,
                // nothing is selected.
                for (int i = 0; i < itemList.Count; i++)
                {
                    galdalinComboBox.Items.Add(itemList[i]);
                    // Matching goes through each item's ToString, so the stored value must equal
                    // the item's text exactly.
                    if (text == itemList[i].ToString())
                    {
                        galdalinComboBox.SelectedIndex = i;
                    }
                }
            }
            AddToGrid(galdalinComboBox, rowid, 1);
        }

        /// <summary>
        /// Creates the date control.
        /// </summary>
        /// <param name="text">The text.</param>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "TODO: Review suppression.")]
        private void CreateDateControl(string text, int rowid)
        {
            GALDALINDatePicker galdalinDatePicker = new GALDALINDatePicker();
            galdalinDatePicker.Margin = new Thickness(2, 0, 0, 0);
            galdalinDatePicker.CanEdit = true;
            // Convert.ToDateTime parses with the current culture and throws FormatException on
            // text it cannot parse; empty or null text leaves the picker without a value.
            if (!string.IsNullOrEmpty(text))
            {
            galdalinDatePicker.Value = Convert.ToDateTime(text);
            }
            AddToGrid(galdalinDatePicker, rowid, 1);
        }

        #endregion
    }
    /// <summary>
    /// A named List&lt;CustomeList&gt;; it carries both the fields given to the control and the
    /// values read back from it.
    /// </summary>
    public class CustomFieldList : System.Collections.Generic.List<CustomeList>
    {

    }
    /// <summary>
    /// A plain holder for one field's label, type code, value text and maximum length, with no
    /// checks on any of them.
    /// </summary>
    public class CustomeList
    {
        #region Private Variables
        private string _label;
        private string _type;
        private string _value;
        private int _maxLength;
        #endregion

        #region Properties

        public string FieldLabel
        {
            get
            {
                return _label;
            }
            set
            {
                _label = value;
            }
        }
        public string FieldType
        {
            get
            {
                return _type;
            }

            set
            {
                _type = value;
            }
        }
        public string FieldValue
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
            }
        }
        /// <summary>
        /// Defaults to 0; it is applied only to text-style editors and read back only from them.
        /// </summary>
        public int MaxLenght
        {
            get { return _maxLength; }
            set { _maxLength = value; }
        }
        #endregion
    }
}
