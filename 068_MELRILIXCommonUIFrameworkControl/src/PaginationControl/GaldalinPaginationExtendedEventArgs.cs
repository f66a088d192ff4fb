using System;

namespace MELRILIX.CommonUIFramework.Controls.PaginationControl
{
    /// <summary>
    /// Provides data for events related to the inclusion and exclusion of pages.
    /// </summary>
    public class GaldalinPaginationExtendedEventArgs : EventArgs
    {
        private GaldalinPaginationExtendedDataSource pageDataItem;

        /// <summary>
        /// The page that is included or excluded.
        /// </summary>
        /// <remarks>
        /// <para>
        /// This property returns the page that is included or excluded. If the <b>PageDataItem</b> property
        /// returns a value of <b>null</b>, no page was returned by the event.
        /// </para>
        /// </remarks>
        public GaldalinPaginationExtendedDataSource PageDataItem
        {
            get
            {
                return pageDataItem;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <b>GaldalinPaginationExtendedEventArgs</b> class.
        /// </summary>
        /// <param name="d">The <see cref="GaldalinPaginationExtendedDataSource"/> to include in the event argument.</param>
        public GaldalinPaginationExtendedEventArgs(GaldalinPaginationExtendedDataSource d)
        {
            pageDataItem = d;
        }
    }
}
