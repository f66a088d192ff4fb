using System;

namespace MELRILIX.CommonUIFramework.Controls
{
    /// <summary>
    /// Class that is used for event arguments when CommonGrid's data item's check status is changed.
    /// </summary>
    public class CheckStatusChangedEventArgs
    {
        #region Public Fields
        /// <summary>
        /// The data item.
        /// </summary>
        public ICommonGridDataItem DataItem;
        /// <summary>
        /// The check status.
        /// </summary>
        public Nullable<Boolean> CheckStatus;
        #endregion Public Fields

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="CheckStatusChangedEventArgs"/> class.
        /// </summary>
        /// <param name="dataItem">The data item.</param>
        /// <param name="checkStatus">The check status.</param>
        public CheckStatusChangedEventArgs(ICommonGridDataItem dataItem, Nullable<Boolean> checkStatus)
        {
            // CheckStatus is nullable, so null is a third, indeterminate state besides checked and
            // unchecked.
            DataItem = dataItem;
            CheckStatus = checkStatus;
        }
        #endregion Constructor
    }

}
