/*
 * Extends the lookup item with a list of string key-value pairs so several fields can be searched.
 */
using System.Collections.Generic;

namespace MELRILIX.CommonUIFramework.Controls.MultiSelection
{
    public interface IMultiColSearchLookUpDataItem : ILookUpDataItem
    {
        List<KeyValuePair<string, string>> SearchFieldValueList { get; set; }
    }
}
