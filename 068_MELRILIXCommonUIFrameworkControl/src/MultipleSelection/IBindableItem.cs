using System;
using System.ComponentModel;

namespace MELRILIX.CommonUIFramework.Controls.MultipleSelection
{
    /// <summary>
    /// This interface used to return the IBindableItemsCollection Class in MultiSelectionControl
    /// </summary>
    public interface IBindableItem : INotifyPropertyChanged
    {
        /// <summary>
        /// Text shown for the item.
        /// </summary>
        string DisplayName { get; set; }

        /// <summary>
        /// Nullable, so besides true and false the selection can be null, for example an undecided
        /// or mixed state.
        /// </summary>
        Nullable<bool> IsSelected { get; set; }

        object ID { get; set; }

        /// <summary>
        /// Marks a meta-data item as opposed to a plain data item.
        /// </summary>
        bool IsMetaDataItem { get; set; }

        /// <summary>
        /// Extra object attached to the item.
        /// </summary>
        object ExtensionObject { get; set; }
        
    }
}
