using System.Windows.Controls;

namespace MELRILIX.CommonUIFramework.Controls.MultiSelection
{
    /// <summary>
    /// ComboBoxItem-derived type that holds member GALDALINComboItemGrid instance;
    /// For use with the GALDALINMultiColumnComboEditor;
    /// </summary>
    public class GALDALINComboGridItem : ComboBoxItem, System.IDisposable
    {
        #region Public Members

        /// <summary>
        /// internal Instance of the data grid
        /// </summary>
        public GALDALINComboItemGrid dataGrid = new GALDALINComboItemGrid();
        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public GALDALINComboGridItem()
        {
            // The grid is the item's content, so the dropdown row shows the checkbox grid itself.
            this.Content = dataGrid;
        }
        #endregion

        #region Public and EET

        /// <summary>
        /// Returning an empty string keeps the default type name from appearing wherever this item
        /// is rendered as text.
        /// </summary>
        public override string ToString()
        {
            return "";
        }
        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // dataGrid is set to null after disposal, so a second Dispose does nothing, and later
            // readers of the field must expect null.
            if (disposing && this.dataGrid != null)
            {
                this.dataGrid.Dispose();
                this.dataGrid = null;
            }
        }
        #endregion
    }
}
