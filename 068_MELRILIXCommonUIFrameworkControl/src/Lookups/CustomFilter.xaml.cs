/*
 * Lets a user build up to two comparison conditions on one field, joined by And or Or, and writes
 * them into a caller-supplied FilterCriteria list. The caller sets FieldCaption, FieldType,
 * CriteriaValues and FilterCriterias before Loaded fires, because the Loaded handler reads them to
 * fill the operator and value boxes and to restore earlier conditions. Typing in either value box
 * is checked against the field type on each keystroke: KeyDown records the text and caret, and
 * TextChanged puts that snapshot back when the new text fails the check. OK validates, rewrites
 * the list in place and raises CallBackEvent, while Cancel nulls FilterCriterias before raising
 * it.
 */
#define CODE_ANALYSIS
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Melrilix.Galdalin.ResourceLibrary;
using System.Diagnostics.CodeAnalysis;

namespace MELRILIX.CommonUIFramework.Controls.Lookups
{
    /// <summary>
    /// This class will display the Custom Filters
    /// </summary>
    internal partial class CustomFilter : UserControl
    {
        #region Private Members

        /// <summary>
        /// Copied from m_FieldType at the end of LoadComboBoxData; the keystroke check, validation
        /// and saved criteria all use this copy.
        /// </summary>
        private Type m_FieldDataType;
        /// <summary>
        /// Caret position taken on KeyDown, restored when TextChanged rejects the new text; both
        /// value boxes share it.
        /// </summary>
        private int m_FieldValueCursorLocation;
        /// <summary>
        /// Last accepted text of whichever value box is being typed in, shared by both boxes.
        /// </summary>
        private string m_FieldValueText = string.Empty;

        #endregion

        #region Internal Members
        /// <summary>
        /// The caller's list is filled in place by SaveData; when it is null, Loaded restores
        /// nothing and SaveData writes nothing.
        /// </summary>
        internal List<FilterCriteria> FilterCriterias
        {
            get { return m_FilterCriterias; }
            set { m_FilterCriterias = value; }
        }
        /// <summary>
        /// Replaces "{0}" in the heading and becomes FieldName on every saved criterion.
        /// </summary>
        internal string FieldCaption
        {
            set { m_FieldCaption = value; }
        }
        /// <summary>
        /// Chooses the comparison operators offered and the type that typed values must fit.
        /// </summary>
        internal Type FieldType
        {
            set { m_FieldType = value; }
        }
        /// <summary>
        /// The same list is the drop-down source for both value boxes.
        /// </summary>
        internal ArrayList CriteriaValues
        {
            set { m_CriteriaValues = value; }
        }
        /// <summary>
        /// Raised after a successful OK and on Cancel; a null FilterCriterias tells the handler the
        /// dialog was cancelled.
        /// </summary>
        internal event EventHandler CallBackEvent;

        #endregion

        #region Private Members

        private List<FilterCriteria> m_FilterCriterias;
        private string m_FieldCaption;
        private Type m_FieldType;
        private ArrayList m_CriteriaValues;

        #endregion

        #region Constructor
        internal CustomFilter()
        {
            InitializeComponent();
            // Data is loaded on Loaded rather than here, so properties set after construction
            // still take effect.
            this.Loaded += new RoutedEventHandler(CustomFilter_Loaded);
            cboFirstCriteriaOperator.SelectionChanged += new SelectionChangedEventHandler(FirstCriteriaOperator_SelectionChanged);
            cboSecondCriteriaOperator.SelectionChanged += new SelectionChangedEventHandler(SecondCriteriaOperator_SelectionChanged);
            // Focusing a value box clears its error mark and hooks the typing checks again.
            cboFirstCriteriaValue.GotFocus += new RoutedEventHandler(CriteriaValue_GotFocus);
            cboSecondCriteriaValue.GotFocus += new RoutedEventHandler(CriteriaValue_GotFocus);
        }
        #endregion

        #region Events

        #region CustomFilter_Loaded
        private void CustomFilter_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Must run before LoadCustomFilters so the operator boxes already hold items when
                // their Text is set from stored criteria.
                LoadComboBoxData();
                if (m_FilterCriterias != null)
                {
                    LoadCustomFilters();
                }
            }
            catch (Exception)
            {

                throw;
            }
        }
        #endregion

        #region FirstCriteriaOperator_SelectionChanged

        private void FirstCriteriaOperator_SelectionChanged(object sender, RoutedEventArgs e)
        {
            // Index 0 is the blank entry added in LoadComboBoxData, so any higher index is a real
            // operator and clears the required-operator error.
            if (cboFirstCriteriaOperator.SelectedIndex > 0)
            {
                ValidationHelper.SetHasError(cboFirstCriteriaOperator, false);
            }
            // Going back to blank, or to no selection, also drops any error shown on the first
            // value box.
            if (cboFirstCriteriaOperator.SelectedIndex < 1)
            {
                ValidationHelper.SetHasError(cboFirstCriteriaValue, false);
            }
            // Blank tests need no value, so the text is cleared and the box disabled; ValidateData
            // skips value checks on disabled boxes.
            if (Equals(cboFirstCriteriaOperator.SelectedValue, CommonUIStrings.IsBlank) || Equals(cboFirstCriteriaOperator.SelectedValue, CommonUIStrings.IsNotBlank))
            {
                cboFirstCriteriaValue.Text = string.Empty;
                cboFirstCriteriaValue.IsEnabled = false;
            }
            else
            {
                cboFirstCriteriaValue.IsEnabled = true;
            }
        }


        #endregion

        #region SecondCriteriaOperator_SelectionChanged

        private void SecondCriteriaOperator_SelectionChanged(object sender, RoutedEventArgs e)
        {
            // Only the value error is cleared here, because ValidateData never marks the second
            // operator box.
            if (cboSecondCriteriaOperator.SelectedIndex < 1)
            {
                ValidationHelper.SetHasError(cboSecondCriteriaValue, false);
            }
            if (Equals(cboSecondCriteriaOperator.SelectedValue, CommonUIStrings.IsBlank) || Equals(cboSecondCriteriaOperator.SelectedValue, CommonUIStrings.IsNotBlank))
            {
                cboSecondCriteriaValue.Text = string.Empty;
                cboSecondCriteriaValue.IsEnabled = false;
            }
            else
            {
                cboSecondCriteriaValue.IsEnabled = true;
            }
        }

        #endregion

        #region CriteriaValue_KeyDown
        private void CriteriaValue_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (sender != null)
                {
                    m_FieldValueText = (sender as TextBox).Text;
                    m_FieldValueCursorLocation = (sender as TextBox).SelectionStart;
                    if (!string.IsNullOrEmpty((sender as TextBox).SelectedText))
                    {
                        // Removes the selected range from the snapshot, so a rejected key leaves
                        // the text as if the selection had been deleted. Example: "12345" with
                        // SelectionStart 1 and SelectionLength 2 gives "1" + Substring(3, 2) =
                        // "145", caret at 1.
                        m_FieldValueText = m_FieldValueText.Substring(0, (sender as TextBox).SelectionStart) + m_FieldValueText.Substring((sender as TextBox).SelectionStart + (sender as TextBox).SelectionLength, m_FieldValueText.Length - (sender as TextBox).SelectionStart - (sender as TextBox).SelectionLength);
                    }
                }
            }
            catch (Exception)
            {

                throw;
            }
        }
        #endregion

        #region CriteriaValue_TextChanged
        private void CriteriaValue_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (sender != null)
                {
                    TextBox txtCriteriaValue = sender as TextBox;

                    // Empty text is not checked and not recorded, so clearing a box is always
                    // allowed.
                    if (!string.IsNullOrEmpty(txtCriteriaValue.Text))
                    {

                        if (DataManipulation.CheckValueForDataType(txtCriteriaValue.Text, m_FieldDataType, false))
                        {
                            m_FieldValueText = txtCriteriaValue.Text;
                        }
                        else
                        {
                            // Rejected input is replaced by the snapshot and the caret is put back
                            // at its pre-keystroke position with nothing selected.
                            txtCriteriaValue.Text = m_FieldValueText;
                            txtCriteriaValue.Select(m_FieldValueCursorLocation, 0);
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

        #region OK_Click
        private void OK_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // On failure no data is saved and no event is raised; the error marks set by
                // ValidateData stay visible.
                if (ValidateData())
                {
                    SaveData();
                    if (CallBackEvent != null)
                    {
                        CallBackEvent(this, new EventArgs());
                    }
                }
            }
            catch (Exception)
            {

                throw;
            }
        }
        #endregion

        #region Cancel_Click
        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (CallBackEvent != null)
                {
                    // Only the reference is dropped; the list object the caller passed in is left
                    // unchanged.
                    FilterCriterias = null;
                    CallBackEvent(this, new EventArgs());
                }
            }
            catch (Exception)
            {

                throw;
            }
        }
        #endregion

        #endregion

        #region Private Methods

        #region LoadComboBoxData

        /// <summary>
        /// Method will load data into First and Second ComboBoxes 
        /// </summary>
        private void LoadComboBoxData()
        {
            ArrayList comparisonOperators = DataManipulation.GetComparisonOperators(m_FieldType);
            // A blank entry at index 0 means "no operator"; both operator boxes share this one
            // list.
            comparisonOperators.Insert(0, string.Empty);

            // Hooks the per-keystroke type checks onto the text boxes inside both editable value
            // combos.
            SubscribeFieldValueEvents(cboFirstCriteriaValue);
            SubscribeFieldValueEvents(cboSecondCriteriaValue);

            cboFirstCriteriaOperator.ItemsSource = comparisonOperators;
            cboSecondCriteriaOperator.ItemsSource = comparisonOperators;

            cboFirstCriteriaValue.ItemsSource = m_CriteriaValues;
            cboSecondCriteriaValue.ItemsSource = m_CriteriaValues;

            //Select the first block
            if (m_FilterCriterias != null && m_FilterCriterias.Count == 0)
            {
                //Select first block in Operators
                cboFirstCriteriaOperator.SelectedIndex = 1;
                // With an empty list both rows start on the first real operator, so the second row
                // is saved too unless the user blanks it.
                cboSecondCriteriaOperator.SelectedIndex = 1;
            }

            // Inserts the field caption into the heading text in place of "{0}".
            txtHeading.Text = CommonUIStrings.ShowRowsHeading.Replace("{0}", m_FieldCaption);

            m_FieldDataType = m_FieldType;
        }
        #endregion

        #region SubscribeFieldValueEvents

        private void SubscribeFieldValueEvents(ComboBox combo)
        {
            // Looks up the editable text part by its template name, falling back to the third
            // child of the template's root Grid; if neither is a GALDALINTextBox nothing is
            // hooked.
            GALDALINTextBox txtCriteriaValue = combo.Template.FindName("PART_EditableTextBox", combo) as GALDALINTextBox;
            if (txtCriteriaValue == null)
            {
                txtCriteriaValue = ((Grid)combo.Template.LoadContent()).Children[2] as GALDALINTextBox;
            }
            if (txtCriteriaValue != null)
            {
                txtCriteriaValue.KeyDown += new KeyEventHandler(CriteriaValue_KeyDown);
                txtCriteriaValue.TextChanged += new TextChangedEventHandler(CriteriaValue_TextChanged);
            }
        }

        #endregion

        #region LoadCustomFilters

        /// <summary>
        /// This method will load the combo boxes with the last filter selection done by user
        /// </summary>
        private void LoadCustomFilters()
        {
            if (m_FilterCriterias != null)
            {
                // Logical operator is read from the first criterion only, since SaveData writes
                // the same one to both; And leaves the radio buttons as they are.
                if (m_FilterCriterias.Count > 0)
                {
                    cboFirstCriteriaValue.Text = m_FilterCriterias[0].FieldValue;
                    cboFirstCriteriaOperator.Text = m_FilterCriterias[0].ComparisonOperatorString;

                    if (m_FilterCriterias[0].LogicalOperator.Equals(LogicalOperators.Or))
                    {
                        logicalOr.IsChecked = true;
                    }
                }
                // A second stored criterion fills the second row; without one that row keeps
                // whatever LoadComboBoxData selected.
                if (m_FilterCriterias.Count > 1)
                {
                    cboSecondCriteriaValue.Text = m_FilterCriterias[1].FieldValue;
                    cboSecondCriteriaOperator.Text = m_FilterCriterias[1].ComparisonOperatorString;
                }
            }
        }
        #endregion

        #region ValidateData

        private bool ValidateData()
        {
            bool returnValue = true;

            // The operator error is reset before rechecking; value errors are cleared instead by
            // GotFocus or by operator changes.
            ValidationHelper.SetHasError(cboFirstCriteriaOperator, false);

            // Index 0 (blank) or -1 (nothing selected) means the required first operator is
            // missing.
            if (cboFirstCriteriaOperator.SelectedIndex < 1)
            {
                ValidationHelper.SetHasError(cboFirstCriteriaOperator, true);
                ValidationHelper.SetValidationErrorMessage(cboFirstCriteriaOperator, CommonMessages.GaldalinCustom229);
                returnValue = false;
            }
            else
            {
                // A value error is raised only when the value box is enabled, the text is empty
                // and empty text also fails the type check. Non-empty text has already passed the
                // check while typing.
                if (cboFirstCriteriaValue.IsEnabled && cboFirstCriteriaValue.Text == string.Empty && !DataManipulation.CheckValueForDataType(cboFirstCriteriaValue.Text, m_FieldDataType, false))
                {
                    ValidationHelper.SetHasError(cboFirstCriteriaValue, true);
                    ValidationHelper.SetValidationErrorMessage(cboFirstCriteriaValue, CommonMessages.GaldalinCustom230);
                    returnValue = false;
                }
            }
            // The second row is optional and its value is checked only when a real operator is
            // chosen.
            if (cboSecondCriteriaOperator.SelectedIndex > 0)
            {
                if (cboSecondCriteriaValue.IsEnabled && cboSecondCriteriaValue.Text == string.Empty && !DataManipulation.CheckValueForDataType(cboSecondCriteriaValue.Text, m_FieldDataType, false))
                {
                    ValidationHelper.SetHasError(cboSecondCriteriaValue, true);
                    ValidationHelper.SetValidationErrorMessage(cboSecondCriteriaValue, CommonMessages.GaldalinCustom230);
                    returnValue = false;
                }
            }
            return returnValue;
        }

        #endregion

        #region CriteriaValue_GotFocus

        private void CriteriaValue_GotFocus(object sender, RoutedEventArgs e)
        {
            GALDALINComboBox cboCriteriaValue = sender as GALDALINComboBox;
            // Entering a value box removes its error mark so the user can correct it.
            ValidationHelper.SetHasError(cboCriteriaValue, false);
            cboCriteriaValue = sender as GALDALINComboBox;
            SubscribeFieldValueEvents(cboCriteriaValue);
        }

        #endregion

        #region SaveData
        private void SaveData()
        {
            if (m_FilterCriterias != null)
            {
                // Clearing in place lets a caller holding the same list see the new criteria.
                m_FilterCriterias.Clear();

                // Or is used only when a second row exists and Or is checked, so a single
                // condition is always saved as And.
                LogicalOperators logicalOperator = LogicalOperators.And;

                if (cboSecondCriteriaOperator.SelectedIndex > 0)
                {
                    if (logicalOr.IsChecked.Value)
                    {
                        logicalOperator = LogicalOperators.Or;
                    }
                }
                FilterCriteria filterCriteria1 = new FilterCriteria();
                filterCriteria1.FieldName = m_FieldCaption;
                filterCriteria1.ComparisonOperatorString = cboFirstCriteriaOperator.Text;
                // Surrounding spaces are trimmed from the saved value but not from the text in the
                // box.
                filterCriteria1.FieldValue = cboFirstCriteriaValue.Text.Trim();
                filterCriteria1.DataType = m_FieldDataType;
                filterCriteria1.LogicalOperator = logicalOperator;
                m_FilterCriterias.Add(filterCriteria1);
                // A second criterion is added only when its operator is not the blank entry,
                // matching the check in ValidateData.
                if (cboSecondCriteriaOperator.SelectedIndex > 0)
                {
                    FilterCriteria filterCriteria2 = new FilterCriteria();
                    filterCriteria2.FieldName = m_FieldCaption;
                    filterCriteria2.ComparisonOperatorString = cboSecondCriteriaOperator.Text;
                    filterCriteria2.FieldValue = cboSecondCriteriaValue.Text.Trim();
                    filterCriteria2.DataType = m_FieldDataType;
                    filterCriteria2.LogicalOperator = logicalOperator;
                    m_FilterCriterias.Add(filterCriteria2);
                }
            }
        }
        #endregion
        #endregion
    }
}
