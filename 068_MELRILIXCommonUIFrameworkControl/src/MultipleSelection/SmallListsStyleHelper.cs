/*
 * Applies the small-lists look to the combo by replacing the control's Style with an application
 * resource. It also inserts a leading checkbox column keyed to IsSelected, styled by a second
 * resource. A missing key or a resource that is not a Style yields null through the "as" casts.
 */
using Infragistics.Controls.Editors;
using System;
using System.Linq;
using System.Windows;

namespace MELRILIX.CommonUIFramework.Controls.MultipleSelection
{
    public class SmallListsStyleHelper : IDisposable
    {
        private GALDALINMultiColumnComboEditorSmallLists _smallListsInstance;

        public SmallListsStyleHelper(GALDALINMultiColumnComboEditorSmallLists smallListsControl)
        {
            if (smallListsControl == null)
            {
                throw new ApplicationException("The parent small lists control cannot be null.");
            }
            this._smallListsInstance = smallListsControl;
        }

        public void ApplyModifiedSyle()
        {
            _smallListsInstance.Style = Application.Current.Resources["GALDALINMultiColumnComboEditorStyleSmallLists"] as Style;
        }
        
        /// <summary>
        /// The key check keeps a single checkbox column when the control is loaded more than once.
        /// </summary>
        public void AddCheckBoxColumn()
        {
            // If the SmallLists checkbox column is not already present in the incoming set of columns, then add it to the front.
            if (_smallListsInstance.Columns.FirstOrDefault(c => c.Key.Equals("IsSelected")) == null)
            {
                TextComboColumn _checkBoxColumn = new TextComboColumn();
                _checkBoxColumn.Key = "IsSelected";
                _checkBoxColumn.HeaderText = " ";
                _checkBoxColumn.MinimumWidth = 30;
                _checkBoxColumn.CellStyle = GetStyle();
                // Inserted at index 0 so the checkbox comes before every existing column.
                _smallListsInstance.Columns.Insert(0, _checkBoxColumn);
            }
        }

        private Style GetStyle()
        {
            return Application.Current.Resources["SmallListsSelectionCellStyle"] as Style;
        }

        public void Dispose()
        {
            if (this._smallListsInstance != null)
            {
                // Clearing Style on dispose drops the style that ApplyModifiedSyle set.
                if (this._smallListsInstance.Style != null)
                {
                    this._smallListsInstance.Style = null;
                }
            }
        }
    }
}
