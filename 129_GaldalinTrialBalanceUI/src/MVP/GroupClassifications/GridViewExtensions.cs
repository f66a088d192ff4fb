using System.Collections.Generic;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Galdalin.TrialBalance.BL.Models.GroupClassifications;

namespace Galdalin.TrialBalance.UI.MVP.GroupClassifications
{
    /// <summary>
    /// Contains extension methods and properties for grid views.
    /// </summary>
    public static class GridViewExtensions
    {
        #region Methods

        /// <summary>
        /// Gets the <see cref="GroupViewModel"/> for a given row handle.
        /// </summary>
        /// <param name="columnView"> The column view.</param>
        /// <param name="rowHandle">The row handle.</param>
        /// <returns>Returns a <see cref="GroupViewModel"/> instance.</returns>
        public static GroupViewModel GetGroup(this GridView columnView, int rowHandle)
        {
            // InvalidRowHandle is rejected before the view is touched, so it returns null even
            // when the view is not null.
            if (rowHandle == GridControl.InvalidRowHandle)
            {
                return null;
            }

            // This is null for a null view, or for a row that is not a group row.
            return columnView?.GetRow(rowHandle) as GroupViewModel;
        }

        /// <summary>
        /// Gets the focused  <see cref="GroupViewModel" />.
        /// </summary>
        /// <param name="columnView">The column view.</param>
        /// <returns>Returns a <see cref="GroupViewModel"/> instance.</returns>
        public static GroupViewModel GetFocusedGroup(this GridView columnView)
        {
            // This is null when no row is focused, when the view is null, or when the focused row
            // is not a group.
            return columnView?.GetFocusedRow() as GroupViewModel;
        }

        /// <summary>
        /// Gets the <see cref="SubGroupViewModel"/> for a given row handle.
        /// </summary>
        /// <param name="columnView"> The column view.</param>
        /// <param name="rowHandle">The row handle.</param>
        /// <returns>Returns a <see cref="SubGroupViewModel"/> instance.</returns>
        public static SubGroupViewModel GetSubGroup(this GridView columnView, int rowHandle)
        {
            if (rowHandle == GridControl.InvalidRowHandle)
            {
                return null;
            }

            // The cast yields null when the handle points at a row of another type.
            return columnView?.GetRow(rowHandle) as SubGroupViewModel;
        }

        /// <summary>
        /// Gets the focused  <see cref="SubGroupViewModel" />.
        /// </summary>
        /// <param name="columnView">The column view.</param>
        /// <returns>Returns a <see cref="SubGroupViewModel"/> instance.</returns>
        public static SubGroupViewModel GetFocusedSubGroup(this GridView columnView)
        {
            return columnView?.GetFocusedRow() as SubGroupViewModel;
        }

        /// <summary>
        /// Gets the selected subgroups.
        /// </summary>
        /// <param name="columnView">The column view.</param>
        /// <returns>Returns a list of <see cref="SubGroupViewModel"/> instances.</returns>
        public static IEnumerable<SubGroupViewModel> GetSelectedSubGroups(this GridView columnView)
        {
            // A null view yields null rather than an empty list, so callers must check for both.
            if (columnView == null)
            {
                return null;
            }

            // Row handles come back in selection order; an empty selection yields an empty list.
            int[] rowHandles = columnView.GetSelectedRows();
            var subGroups = new List<SubGroupViewModel>();

            foreach (int  t in rowHandles)
            {
                // A handle that does not map to a SubGroupViewModel adds a null entry; it is not
                // skipped, so the result count always equals the number of selected rows.
                SubGroupViewModel subGroup = columnView.GetSubGroup(t);
                subGroups.Add(subGroup);
            }

            return subGroups;
        }
        #endregion
    }
}
