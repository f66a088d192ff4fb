using Infragistics.Windows.DataPresenter;

namespace MELRILIX.CommonUIFramework.Controls
{
    /// <summary>
    /// Class that is used for processing fetching service for external data retrieval.
    /// </summary>
    public class CommonGridPaginationParameter
    {
        #region Public Properties
        /// <summary>
        /// Gets or sets the index of the page.
        /// </summary>
        /// <value>The index of the page.</value>
        public int PageIndex { get; set; }
        /// <summary>
        /// Gets or sets the size of the page.
        /// </summary>
        /// <value>The size of the page.</value>
        public int PageSize { get; set; }

        /// <summary>
        /// Gets or sets the sorted fields.
        /// </summary>
        /// <value>The sorted fields.</value>
        public FieldSortDescriptionCollection SortedFields { get; set; }
        #endregion Public Properties
    }
}
