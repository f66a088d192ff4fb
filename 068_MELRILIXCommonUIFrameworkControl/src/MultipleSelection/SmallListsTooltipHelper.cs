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
    public class SmallListsTooltipHelper : IDisposable
    {
        /// <summary>
        /// The control whose tooltip this helper sets and later clears.
        /// </summary>
        GALDALINMultiColumnComboEditorSmallLists _smallListsInstance;

        /// <summary>
        /// Initializes a new instance of the <see cref="SmallListsTooltipHelper"/> class.
        /// </summary>
        /// <param name="smallListsControl">The control.</param>
        /// <exception cref="System.ApplicationException">The parent small lists control cannot be null.</exception>
        public SmallListsTooltipHelper(GALDALINMultiColumnComboEditorSmallLists smallListsControl)
        {
            if (smallListsControl == null)
            {
                throw new ApplicationException("The parent small lists control cannot be null.");
            }

            _smallListsInstance = smallListsControl;
        }

        /// <summary>
        /// Sets the tool tip from selected items.
        /// </summary>
        public void SetToolTipFromSelectedItems()
        {
            // A new list is built on each call and bound to the live SelectedItems, so later picks
            // appear without rebuilding it.
            ItemsControl selectedItemsList = new ItemsControl()
            {
                Width = 150
            };

            Binding bind = new Binding();
            bind.Source = _smallListsInstance.SelectedItems;
            selectedItemsList.SetBinding(ItemsControl.ItemsSourceProperty, bind);

            DataTemplate dataTemplate = new DataTemplate();
            selectedItemsList.ItemTemplate = Application.Current.TryFindResource("ListsToolTipTemplate") as DataTemplate ;

            // Unlike the large lists version, there is no metadata item rule here: any pick at all
            // shows the tooltip.
            _smallListsInstance.ToolTip = _smallListsInstance.SelectedItems.Count > 0 ? selectedItemsList : null;
        }


        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly", Justification = "TODO: Review suppression.")]
        public void Dispose()
        {
            if (_smallListsInstance != null)
            {
                if (_smallListsInstance.ToolTip != null)
                {
                    // Dispose only clears the tooltip; the control reference itself is kept.
                    _smallListsInstance.ToolTip = null;
                }
            }
        }
    }
}
