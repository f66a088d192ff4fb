using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace MELRILIX.CommonUIFramework.Controls.MultipleSelection
{
    /// <summary>
    /// Wires the item selected command of the small lists control to its selection update.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly", Justification = "TODO: Review suppression.")]
    public class SmallListsCommandsHelper : IDisposable
    {
     
        GALDALINMultiColumnComboEditorSmallLists _smallListsInstance;

        /// <summary>
        /// Initializes a new instance of the <see cref="SmallListsCommandsHelper"/> class.
        /// </summary>
        /// <param name="smallListsControl">The control.</param>
        /// <exception cref="System.ApplicationException">The parent small lists control cannot be null.</exception>
        public SmallListsCommandsHelper(GALDALINMultiColumnComboEditorSmallLists smallListsControl)
        {
            // A null control is rejected, so later methods can use the field without null checks.
            if (smallListsControl == null)
            {
                throw new ApplicationException("The parent small lists control cannot be null.");
            }

            _smallListsInstance = smallListsControl;
        }

        /// <summary>
        /// Adds the item selected command to parent window.
        /// </summary>
        public void AddItemSelectedCommandToParentWindow()
        {
            // The binding is added only after the control is in a window; an earlier call adds
            // nothing and has to be repeated.
            if (Window.GetWindow(_smallListsInstance) != null)
            {
                _smallListsInstance.CommandBindings.Add(new CommandBinding(GALDALINMultiColumnComboEditorSmallLists.ItemSelectedCommand, ItemSelectedCommand_Executed, ItemSelectedCommand_CanExecute));
            }
        }

        /// <summary>
        /// Handles the Executed event of the ItemSelectedCommand control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.ExecutedRoutedEventArgs"/> instance containing the event data.</param>
        private static void ItemSelectedCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            CheckBox checkBox = e.OriginalSource as CheckBox;
            // The owning control is taken from the Tag of the Border around the check box, so the
            // item template must set that Tag.
            GALDALINMultiColumnComboEditorSmallLists currentInstance = checkBox != null && checkBox.Parent is Border ? (checkBox.Parent as Border).Tag as GALDALINMultiColumnComboEditorSmallLists : null;
            if (e.OriginalSource is CheckBox && currentInstance != null)
            {
                IBindableItemSmallLists item = checkBox.DataContext as IBindableItemSmallLists;
                // A check box whose data context is not a small lists item is ignored.
                if (item != null)
                {
                    GALDALINMultiColumnComboEditorSmallLists.UpdateSelectedItems(item, currentInstance);
                }
            }
        }

        /// <summary>
        /// Handles the CanExecute event of the ItemSelectedCommand control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.CanExecuteRoutedEventArgs"/> instance containing the event data.</param>
        private static void ItemSelectedCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Always enabled, so ticking a box always routes to the selection update.
            e.CanExecute = true;
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly", Justification = "TODO: Review suppression.")]
        public void Dispose()
        {
        }
    }
}
