using System.Collections.Generic;

namespace MELRILIX.CommonUIFramework.Controls
{
    /// <summary>
    /// Class that is used for event arguments when CommonGrid's data is refreshed.
    /// </summary>
    public class DataRefreshedEventArgs
    {
        #region Public Fields
        /// <summary>
        /// The data list.
        /// </summary>
        public IEnumerable<ICommonGridDataItem> DataList;
        #endregion Public Fields

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="DataRefreshedEventArgs"/> class.
        /// </summary>
        /// <param name="newDataList">The data list.</param>
        public DataRefreshedEventArgs(IEnumerable<ICommonGridDataItem> newDataList)
        {
            // The sequence is stored as given, neither copied nor checked for null, so any lazy
            // query runs again on each enumeration.
            DataList = newDataList;
        }
        #endregion Constructor
    }

}
