using DevExpress.XtraGrid;
using Galdalin.TrialBalance.BL.Models.GroupClassifications;

namespace Galdalin.TrialBalance.UI.MVP.GroupClassifications
{
    /// <summary>
    /// Contains extension methods and properties for grid controls.
    /// </summary>
    public static class GridControlExtensions
    {
        #region Methods

        /// <summary>
        /// Gets the data source as a <see cref="GroupViewModelBindingList"/> instance.
        /// </summary>
        /// <param name="grid">The grid.</param>
        /// <returns>Returns an instance of <see cref="GroupViewModelBindingList" /> type.</returns>
        public static GroupViewModelBindingList GroupBindingList(this GridControl grid)
        {
            // This returns null when the grid is null or when its data source is not a group
            // binding list, so callers must check for null.
            return grid?.DataSource as GroupViewModelBindingList;
        }

        /// <summary>
        /// Gets the data source as a <see cref="SubGroupViewModelBindingList"/> instance.
        /// </summary>
        /// <param name="grid">The grid.</param>
        public static SubGroupViewModelBindingList SubGroupBindingList(this GridControl grid)
        {
            // This returns null when the grid is null or when its data source is some other type.
            return grid?.DataSource as SubGroupViewModelBindingList;
        }
        #endregion
    }
}
