/*
 * A WPF user control offering ten combo box filters for a client quick search. When the control
 * loads, it reads the properties of the object given to its constructor by reflection and fills
 * each matching combo box, putting an "All" entry at index 0. getFilters turns the current
 * selections into a Conditions XML element with one child per filter, left empty while "All" is
 * chosen. Each selection change checks whether any box is off index 0 and raises
 * OnComboBoxSelectionChange with that flag. clearAllFilterCriteria sets every box back to index 0.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Xml;
using System.Windows;
using System.Windows.Controls;
using MELRILIX.CommonUIFramework.Controls;

namespace MELRILIX.CommonUIFramework.Controls.Lookups
{
    /// <summary>
    /// Interaction logic for ClientMultiSelectFields.xaml
    /// </summary>
    public partial class ClientMultiSelectFields : System.Windows.Controls.UserControl, IModuleMultiSelect
    {
        #region Member Variables       
        #region Form Level Variables
        /// <summary>
        /// Source of the combo box items; populateComboBoxes calls GetType on it, so it must be
        /// non-null before the control loads.
        /// </summary>
        private Object m_QuickSearchData;
        #endregion
        #endregion

        #region Constructors
        /// <summary>
        /// Private, so callers must use the constructor that takes the quick search data, which
        /// chains here to build the XAML content first.
        /// </summary>
        private ClientMultiSelectFields()
        {
            InitializeComponent();
        }

        public ClientMultiSelectFields(Object quickSearchData)
            : this()
        {
            m_QuickSearchData = quickSearchData;
        }
        #endregion

        #region Public Methods

        #region getFilters
        /// <summary>
        /// This method get the filterbox options as XMLElement
        /// </summary>
        /// <returns>XmlElement</returns>
        public XmlElement getFilters()
        {
            XmlDocument xDoc = new XmlDocument();
            // The root is also the document element of xDoc, so the returned element keeps xDoc as
            // its owner document.
            XmlElement filters = xDoc.CreateElement(@"Conditions");
            xDoc.AppendChild(filters);
            // Each call appends one child even when nothing is chosen, so the result always has
            // ten children in this order.
            setFitlers(xDoc, filters, "ClientID", cmbClientID);
            setFitlers(xDoc, filters, "ClientSortName", cmbClientSortName);
            setFitlers(xDoc, filters, "ClientType", cmbClientType);
            setFitlers(xDoc, filters, "Office", cmbOffice);
            setFitlers(xDoc, filters, "Status", cmbStatus);
            setFitlers(xDoc, filters, "Class", cmbClass);
            setFitlers(xDoc, filters, "YearEnd", cmbYearEnd);
            setFitlers(xDoc, filters, "CRSPerson", cmbStaffPerson);
            setFitlers(xDoc, filters, "CRSPosition", cmbStaffPosition);
            setFitlers(xDoc, filters, "TaxType", cmbTaxType);
            return filters;
        }

        #region setFitlers
        /// <summary>
        /// This method set the filter options as XMLElement
        /// </summary>
        /// <param name="xDoc"></param>
        /// <param name="filters"></param>
        /// <param name="elementName"></param>
        /// <param name="comboBox"></param>
        private void setFitlers(XmlDocument xDoc, XmlElement filters, string elementName, ComboBox comboBox)
        {
            XmlElement element = xDoc.CreateElement(elementName);
            // Index 0 is the "All" entry and -1 means no selection, so both leave the element
            // empty. An Int64-keyed item such as (42, "North") writes "42"; other items write
            // SelectedValue, which is the string itself for string lists and the key for
            // string-keyed dictionaries.
            if (comboBox.SelectedIndex > 0 && comboBox.Name != "cmbClientType")
            {
                element.InnerText = comboBox.SelectedItem is KeyValuePair<Int64, string > ? ((KeyValuePair<Int64, string>)(comboBox.SelectedItem)).Key.ToString() : comboBox.SelectedValue as string;
            }
            // The client type box writes the display text instead of the key, so (3, "Corporate")
            // writes "Corporate".
            if (comboBox.SelectedIndex > 0 && comboBox.Name == "cmbClientType")
            {
                element.InnerText = comboBox.SelectedItem is KeyValuePair<Int64, string> ? ((KeyValuePair<Int64, string>)(comboBox.SelectedItem)).Value.ToString() : comboBox.SelectedValue as string;
            }
            filters.AppendChild(element);
        }
        #endregion

        #endregion

        #endregion
        #region Events

        #region UserControl_Loaded
        /// <summary>
        /// This event fires while loading the user control.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // populateComboBoxes replaces every matched ItemsSource, so items are rebuilt each
            // time this handler runs.
            populateComboBoxes();
        }
        #endregion

        #region populateComboBoxes
        /// <summary>
        /// This method populate all the comboBoxes with the customized quick search filter data.
        /// </summary>
        private void populateComboBoxes()
        {
            // Only public instance properties are read; names not listed below are ignored, and a
            // box whose property is absent stays unfilled.
            foreach (PropertyInfo PropInfo in m_QuickSearchData.GetType().GetProperties())
            {
                switch (PropInfo.Name)
                {
                    case "ClientIdList":
                        populateComboBox(cmbClientID, PropInfo);
                        break;
                    case "ClientSortNameList":
                        populateComboBox(cmbClientSortName, PropInfo);
                        break;
                    case "ClientTypeList":
                        populateComboBox(cmbClientType, PropInfo);
                        break;
                    case "OfficeNameList":
                        populateComboBox(cmbOffice, PropInfo);
                        break;
                    case "StatusList":
                        populateComboBox(cmbStatus, PropInfo);
                        break;
                    case "ClassTypeList":
                        populateComboBox(cmbClass, PropInfo);
                        break;
                    case "YearEndList":
                        populateComboBox(cmbYearEnd, PropInfo);
                        break;
                    case "ClientResponsibleStaffPerson":
                        populateComboBox(cmbStaffPerson, PropInfo);
                        break;
                    case "ClientResponsibleStaffPosition":
                        populateComboBox(cmbStaffPosition, PropInfo);
                        break;
                    case "TaxTypeList":
                        populateComboBox(cmbTaxType, PropInfo);
                        break;
                }
            }
        }
        #endregion

        #region populateComboBox
        /// <summary>
        /// This method populate combobox with the given property data.
        /// </summary>
        /// <param name="comboBox">GALDALINComboBox</param>
        /// <param name="property">PropertyInfo</param>
        private void populateComboBox(GALDALINComboBox comboBox, PropertyInfo property)
        {
            // A value that is null or of any other type matches no branch and leaves the box as it
            // was.
            if (property.GetValue(m_QuickSearchData, null) is List<string>)
            {
                List<string> lst_datasource = (property.GetValue(m_QuickSearchData, null) as List<string>);
                if (lst_datasource == null)
                    lst_datasource = new List<string>();
                // Copying first means inserting "All" does not change the list held by the data
                // object.
                lst_datasource = new List<string>(lst_datasource);
                lst_datasource.Insert(0, "All");
                comboBox.ItemsSource = lst_datasource;
            }
            else if (property.GetValue(m_QuickSearchData, null) is Dictionary<Int64, string>)
            {
                Dictionary<Int64, string> lst_datasource = (property.GetValue(m_QuickSearchData, null) as Dictionary<Int64, string>);
                if (lst_datasource == null)
                    lst_datasource = new Dictionary<Int64, string>();
                // Copying the pairs into a list lets "All" go first, with the rest in the
                // dictionary's enumeration order.
                List<KeyValuePair<Int64, string>> listSource = new List<KeyValuePair<Int64, string>>(lst_datasource);
                // The key 0 for "All" is never written out, because getFilters skips index 0.
                listSource.Insert(0, new KeyValuePair<Int64, string>(0, "All"));
                // The box shows each pair's Value while SelectedValue yields its Key.
                comboBox.DisplayMemberPath = "Value";
                comboBox.SelectedValuePath = "Key";
                comboBox.ItemsSource = listSource;
            }
            else if (property.GetValue(m_QuickSearchData, null) is Dictionary<string, string>)
            {
                Dictionary<string, string> lst_datasource = (property.GetValue(m_QuickSearchData, null) as Dictionary<string, string>);
                if (lst_datasource == null)
                    lst_datasource = new Dictionary<string, string>();
                List<KeyValuePair<string, string>> listSource = new List<KeyValuePair<string, string>>(lst_datasource);
                // Same layout as the Int64 branch, with the string "0" as the key of the "All"
                // entry.
                listSource.Insert(0, new KeyValuePair<string, string>("0", "All"));
                comboBox.DisplayMemberPath = "Value";
                comboBox.SelectedValuePath = "Key";
                comboBox.ItemsSource = listSource;
            }
        }
        #endregion

        #region clearAllFilterCriteria
        /// <summary>
        /// This method clears all the filter criteria
        /// </summary>
        public void clearAllFilterCriteria()
        {
            // Index 0 is the "All" entry inserted by populateComboBox, so every box goes back to
            // no filter.
            cmbClientID.SelectedIndex = 0;
            cmbClientType.SelectedIndex = 0;
            cmbOffice.SelectedIndex = 0;
            cmbStatus.SelectedIndex = 0;
            cmbClass.SelectedIndex = 0;
            cmbYearEnd.SelectedIndex = 0;
            cmbStaffPerson.SelectedIndex = 0;
            cmbStaffPosition.SelectedIndex = 0;
            cmbClientSortName.SelectedIndex = 0;
            cmbTaxType.SelectedIndex = 0;
        }
        #endregion

        #region checkCmbSelectionStatus
        /// <summary>
        /// This method checks the selection property of the combobox's 
        /// </summary>
        /// <returns></returns>
        private bool checkCmbSelectionStatus()
        {
            bool isTrue = true;
            // Returns false only when all ten boxes are on index 0; a box at -1 with nothing
            // selected still counts as a selection and gives true.
            if (cmbClientID.SelectedIndex == 0 && cmbClientType.SelectedIndex == 0 && cmbOffice.SelectedIndex == 0 && cmbStatus.SelectedIndex == 0 && cmbClass.SelectedIndex == 0 && cmbYearEnd.SelectedIndex == 0 && cmbStaffPerson.SelectedIndex == 0 && cmbStaffPosition.SelectedIndex == 0 && cmbClientSortName.SelectedIndex == 0 && cmbTaxType.SelectedIndex == 0)
                isTrue = false;
            return isTrue;
        }
        #endregion
        #endregion

        #region Delegate
        /// <summary>
        /// Receives the result of checkCmbSelectionStatus: true when at least one filter is off
        /// "All".
        /// </summary>
        public delegate void ComboBoxSelectionChange(bool isRunEnabled);
        #endregion

        #region Events
        #region grdQuickFilter_SelectionChanged
        /// <summary>
        /// This Event fires, when the any selection changed in the user control
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">SelectionChangedEventArgs</param>
        private void grdQuickFilter_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            bool isTrue = checkCmbSelectionStatus();
            // Checked first so that raising the event with no subscribers is skipped.
            if (OnComboBoxSelectionChange != null)
            {
                OnComboBoxSelectionChange(isTrue);
            }
        }
        #endregion

        /// <summary>
        /// Raised from grdQuickFilter_SelectionChanged after each selection change; for example,
        /// picking an office while the rest stay on "All" passes true.
        /// </summary>
        public event ComboBoxSelectionChange OnComboBoxSelectionChange;
        #endregion
    }
}
