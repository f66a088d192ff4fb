using System.Collections.Generic;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi
{
    /// <summary>
    /// Provides common methods for ValueMapView
    /// </summary>
    public interface IValueMapView : IView
    {
        /// <summary>
        /// Gets or Sets MappedColumn
        /// </summary>
        IMappedColumns MappedColumn { get; set; }

        /// <summary>
        /// Gets the ValueMapGrid
        /// </summary>
        IBaseDataGrid ValueMapGrid { get; }

        /// <summary>
        /// Gets/Sets Target Columns
        /// </summary>
        List<IColumn> TargetColumns { get; set; }

        /// <summary>
        /// Returns false when initialization does not succeed, so callers check the result before
        /// showing the grid.
        /// </summary>
        bool Initialize();
    }
}
