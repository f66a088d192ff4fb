using System.ComponentModel;

namespace MELRILIX.CommonUIFramework.Controls.MultipleSelection
{
    /// <summary>
    /// Bindable item for small lists (no meta-item properties, unlike IBindableItemLargeLists).
    /// </summary>
    public interface IBindableItemSmallLists : IBindableItem, INotifyPropertyChanged
    {
    }
}
