/*
 * Builds the hover tooltip for a large-list combo: a list 150 wide, bound to the control's
 * SelectedItems and rendered with an application template. The control calls
 * SetToolTipFromSelectedItems from InitializeControl and OnApplyTemplate. Because the list binds
 * to the observable collection, its rows follow later changes, but whether a tooltip is shown at
 * all is decided only at each call. Dispose removes the tooltip.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace MELRILIX.CommonUIFramework.Controls.MultipleSelection
{
    /// <summary>
    /// Helper to create a tool tip for the multi select control.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly", Justification = "TODO: Review suppression.")]
    public class LargeListsTooltipHelper : IDisposable
    {
        /// <summary>
        /// The control whose ToolTip is replaced; it is set once by the constructor.
        /// </summary>
        GALDALINMultiColumnComboEditorLargeLists _LargeListsInstance;

        /// <summary>
        /// Initializes a new instance of the <see cref="LargeListsTooltipHelper"/> class.
        /// </summary>
        /// <param name="LargeListsControl">The control.</param>
        /// <exception cref="System.ApplicationException">The parent small lists control cannot be null.</exception>
        public LargeListsTooltipHelper(GALDALINMultiColumnComboEditorLargeLists LargeListsControl)
        {
            // Null is rejected with ApplicationException, so later calls can dereference the field
            // directly.
            if (LargeListsControl == null)
            {
                throw new ApplicationException("The parent small lists control cannot be null.");
            }

            _LargeListsInstance = LargeListsControl;
        }

        /// <summary>
        /// Sets the tool tip from selected items.
        /// </summary>
        public void SetToolTipFromSelectedItems()
        {
            ItemsControl selectedItemsList = new ItemsControl()
            {
                Width = 150
            };

            Binding bind = new Binding();
            bind.Source = _LargeListsInstance.SelectedItems;
            // Binding the collection itself as Source, with no path, makes the list show
            // SelectedItems and refresh when items are added or removed.
            selectedItemsList.SetBinding(ItemsControl.ItemsSourceProperty, bind);

            DataTemplate dataTemplate = new DataTemplate();
            // TryFindResource returns null rather than throwing when the template is missing; the
            // items are then shown with the ItemsControl's default rendering.
            selectedItemsList.ItemTemplate = Application.Current.TryFindResource("ListsToolTipTemplate") as DataTemplate;

            // No tooltip is shown when nothing is selected, or when the only selection is the
            // single-selectable metadata item. For example, one ordinary selected item gives a
            // tooltip, while the metadata row alone does not.
            if (_LargeListsInstance.SelectedItems.Count == 0 ||
               (_LargeListsInstance.SelectedItems.Count == 1 &&
                _LargeListsInstance.SelectedItems[0] is IBindableItemLargeLists &&
                (_LargeListsInstance.SelectedItems[0] as IBindableItemLargeLists).IsMetaDataItem &&
                (_LargeListsInstance.SelectedItems[0] as IBindableItemLargeLists).MetaDataItemProperties != null &&
                (_LargeListsInstance.SelectedItems[0] as IBindableItemLargeLists).MetaDataItemProperties.IsSingleSelectableItem))
            {
                _LargeListsInstance.ToolTip = null;
            }
            else
            {
                // A new ItemsControl is built on every call and replaces the previous tooltip.
                _LargeListsInstance.ToolTip = selectedItemsList;
            }
        }


        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly", Justification = "TODO: Review suppression.")]
        public void Dispose()
        {
            // Only the tooltip is dropped; the reference to the control stays.
            if (_LargeListsInstance != null)
            {
                if (_LargeListsInstance.ToolTip != null)
                {
                    _LargeListsInstance.ToolTip = null;
                }
            }
        }
    }
}
