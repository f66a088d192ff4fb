/*
 * Passes one ILookUpDataItem to a handler that formats its display name. The item is set by the
 * constructor and can be swapped through DataItem.
 */
using System;

namespace MELRILIX.CommonUIFramework.Controls.MultiSelection
{
    public class FormatDisplayNameEventArgs : EventArgs
    {
        ILookUpDataItem _dataItem;

        public ILookUpDataItem DataItem
        {
            get { return _dataItem; }
            set { _dataItem = value; }
        }

        public FormatDisplayNameEventArgs(ILookUpDataItem dataItem)
        {
            _dataItem = dataItem;
        }


    }
}
