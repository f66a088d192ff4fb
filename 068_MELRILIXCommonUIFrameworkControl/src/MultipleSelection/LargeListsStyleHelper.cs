/*
 * Prepares a large-list combo editor for display by swapping in its application-wide style and
 * adding a leading selection column whose cells use a second application resource style. The
 * owning control creates this helper with itself and calls ApplyModifiedSyle and then
 * AddCheckBoxColumn from InitializeControl. Dispose later clears the style set here.
 */
using System;
using System.Linq;
using System.Windows;
using Infragistics.Controls.Editors;

namespace MELRILIX.CommonUIFramework.Controls.MultipleSelection
{
    /// <summary>
    /// Helper to apply the style for large lists
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly", Justification = "TODO: Review suppression.")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations", Justification = "TODO: Review suppression.")]
    public class LargeListsStyleHelper : IDisposable
    {
        /// <summary>
        /// The control this helper styles; it is set once by the constructor and never replaced.
        /// </summary>
        GALDALINMultiColumnComboEditorLargeLists _LargeListsInstance;
        
        #region Constructor
        /// <summary>
        /// Parameterized constructor for the LargeListsStyleHelper
        /// </summary>
        /// <param name="LargeListsControl"></param>
        public LargeListsStyleHelper(GALDALINMultiColumnComboEditorLargeLists LargeListsControl)
        {
            // A null control is rejected here with ApplicationException, so every other member can
            // use the field without a null check.
            if (LargeListsControl == null)
            {
                throw new ApplicationException("The parent small lists control cannot be null.");
            }

            _LargeListsInstance = LargeListsControl;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Apply the modified style to the current GALDALINMultiColumnComboEditorLargeLists control
        /// </summary>
        public void ApplyModifiedSyle()
        {
            // The resource is looked up by key in the application resources; if the entry is
            // absent or is not a Style, the cast gives null and the control is left with no
            // explicit style.
            _LargeListsInstance.Style = Application.Current.Resources["GALDALINMultiColumnComboEditorStyleLargeLists"] as Style;
        }

        /// <summary>
        /// Add the check box column for large lists control
        /// </summary>
        public void AddCheckBoxColumn()
        {
            // The column is added only when no column already has the key IsSelected, so calling
            // this more than once, for example through repeated InitializeControl calls, still
            // leaves a single selection column.
            if (_LargeListsInstance.Columns.FirstOrDefault(c => c.Key.Equals("IsSelected")) == null)
            {
                TextComboColumn checkBoxColumn = new TextComboColumn();
                checkBoxColumn.Key = "IsSelected";
                checkBoxColumn.HeaderText = " ";
                checkBoxColumn.MinimumWidth = 30;
                checkBoxColumn.CellStyle = GetStyle();

                // Index 0 places the selection column first, ahead of any columns the caller
                // defined.
                _LargeListsInstance.Columns.Insert(0, checkBoxColumn);
            }
        }
        #endregion
        #region Private Methods
        /// <summary>
        /// Gets the style for the check box.
        /// </summary>
        /// <returns></returns>
        private Style GetStyle()
        {
            // Same lookup rule as ApplyModifiedSyle: a missing or non-Style resource yields null,
            // which leaves CellStyle unset.
            return Application.Current.Resources["LargeListsSelectionCellStyle"] as Style;
        }
        #endregion

        #region IDisposable Members
        /// <summary>
        /// Dispose the reference of LargeListsControl
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly", Justification = "TODO: Review suppression.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations", Justification = "TODO: Review suppression.")]
        public void Dispose()
        {
            if (_LargeListsInstance != null)
            {
                if (_LargeListsInstance.Style != null)
                {
                    // Only the style is cleared; the column added by AddCheckBoxColumn and the
                    // reference to the control both remain.
                    _LargeListsInstance.Style = null;
                }
            }
        }
        #endregion
    }

}
