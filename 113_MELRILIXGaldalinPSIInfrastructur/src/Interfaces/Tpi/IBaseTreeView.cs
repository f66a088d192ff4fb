using System;
using System.Collections.Generic;
using MELRILIX.Galdalin.PSI.Infrastructure.Consumer.Tpi;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi
{
    /// <summary>
    /// Tree view contract with typed selection and search.
    /// </summary>
    public interface IBaseTreeView
    {
        /// <summary>
        /// Gets the specified selected row
        /// </summary>
        T SelectedRow<T>();

        /// <summary>
        /// Gets the specified selected row with child items
        /// </summary>
        List<T> SelectedRowsWithChildItems<T>();

        /// <summary>
        /// Finds the specified node
        /// </summary>
        void Find();

        /// <summary>
        /// Event raised when any text matches the search criteria
        /// </summary>
        event EventHandler<TreeViewSearchEventArgs> SearchTextFound;
    }
}
