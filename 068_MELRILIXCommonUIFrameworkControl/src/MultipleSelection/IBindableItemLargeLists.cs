/*
 * Extends IBindableItem, which already brings change notification, with a MetaItemProperties
 * property for meta-data items.
 */
using System.ComponentModel;

namespace MELRILIX.CommonUIFramework.Controls.MultipleSelection
{
    public interface IBindableItemLargeLists : IBindableItem, INotifyPropertyChanged
    {
        MetaItemProperties MetaDataItemProperties
        {
            get;
            set;
        }
    }
}
