/*
 * Wires three routed commands of GALDALINMultiColumnComboEditorLargeLists to static handlers:
 * ticking an item's check box, clearing a text box and removing a selected item. The constructor
 * stores the control, and each Add method registers one CommandBinding only if Window.GetWindow
 * finds a host window, so these calls do nothing until the control sits in a window. The
 * item-selected binding goes on the control's own CommandBindings, while the clear-text and
 * remove-item bindings go on the host window. The static handlers find the target control from the
 * event source's Tag, not from the stored field, and pass the item to UpdateSelectedItems.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace MELRILIX.CommonUIFramework.Controls.MultipleSelection
{
    /// <summary>
    /// Defines a helper class that encapuslates commands used in conjunction with
    /// the GALDALINMultiColumnComboEditorLargeLists type.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly", Justification = "TODO: Review suppression.")]
    public class LargeListsCommandsHelper : System.IDisposable
    {
        #region Private Members

        private GALDALINMultiColumnComboEditorLargeLists _largeListsInstance;
        #endregion

        #region Constructors

        public LargeListsCommandsHelper(GALDALINMultiColumnComboEditorLargeLists largeListsControl)
        {
            // A null control fails at once with ApplicationException, so every later GetWindow
            // call has a control to look up.
            if (largeListsControl == null)
                throw new System.ApplicationException("The parent large lists control cannot be null.");

            _largeListsInstance = largeListsControl;
        }
        #endregion

        #region Public Methods

        public void AddItemSelectedCommandToParentWindow()
        {
            if (System.Windows.Window.GetWindow(_largeListsInstance) != null)
            {
                // add command binding for item selected event on the large lists control
                _largeListsInstance.CommandBindings.Add(new CommandBinding(
                    GALDALINMultiColumnComboEditorLargeLists.ItemSelectedCommand,
                    ItemSelectedCommand_Executed,
                    ItemSelectedCommand_CanExecute));
            }
        }

        private static void ItemSelectedCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            CheckBox chkBox = e.OriginalSource as CheckBox;
            // The control is found only when the check box's direct parent is a Border whose Tag
            // holds it; for any other layout parentControl stays null and the command does
            // nothing.
            GALDALINMultiColumnComboEditorLargeLists parentControl =
                chkBox != null && chkBox.Parent is System.Windows.Controls.Border ?
                (chkBox.Parent as Border).Tag as GALDALINMultiColumnComboEditorLargeLists : null;

            if (e.OriginalSource is CheckBox && parentControl != null)
            {
                // The check box's DataContext must be the bound item; any other type is ignored.
                IBindableItemLargeLists bindingItem = chkBox.DataContext as IBindableItemLargeLists;
                if (bindingItem != null)
                    GALDALINMultiColumnComboEditorLargeLists.UpdateSelectedItems(bindingItem, parentControl);
            }
        }

        private static void ItemSelectedCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Returning true keeps the command enabled at all times; the Executed handlers do
            // their own type checks.
            e.CanExecute = true;
        }

        public void AddClearTextCommandToParentWindow()
        {
            Window parentWindow = System.Windows.Window.GetWindow(_largeListsInstance);
            if (parentWindow != null)
            {
                parentWindow.CommandBindings.Add(new CommandBinding(
                    GALDALINMultiColumnComboEditorLargeLists.ClearTextCommand,
                    ClearTextCommand_Executed,
                    ClearTextCommand_CanExecute));
            }
        }

        private static void ClearTextCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // The command parameter must be the TextBox to clear; any other parameter is ignored.
            TextBox textBoxSelectedItems = e.Parameter as TextBox;
            if (textBoxSelectedItems != null)
                textBoxSelectedItems.Clear();
        }

        private static void ClearTextCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        public void AddRemoveItemCommandToParentWindow()
        {
            Window parentWindow = System.Windows.Window.GetWindow(_largeListsInstance);
            if (parentWindow != null)
            {
                parentWindow.CommandBindings.Add(new CommandBinding(
                    GALDALINMultiColumnComboEditorLargeLists.RemoveItemCommand,
                    RemoveItemCommand_Executed,
                    RemoveItemCommand_CanExecute));
            }
        }

        private static void RemoveItemCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Runs only when the source is a Button tagged with its control and the parameter is
            // the item, so other sources let the command keep routing.
            if (e.OriginalSource is Button &&
                (e.OriginalSource as Button).Tag is GALDALINMultiColumnComboEditorLargeLists &&
                e.Parameter is IBindableItemLargeLists) {

                GALDALINMultiColumnComboEditorLargeLists parent = (e.OriginalSource as Button).Tag as GALDALINMultiColumnComboEditorLargeLists;
                IBindableItemLargeLists relatedItemBinding = e.Parameter as IBindableItemLargeLists;

                // IsSelected is cleared before UpdateSelectedItems runs, so the update sees the
                // item as already deselected.
                relatedItemBinding.IsSelected = false;
                GALDALINMultiColumnComboEditorLargeLists.UpdateSelectedItems(relatedItemBinding, parent);

                // Marking the event handled stops the command from routing to other bindings.
                e.Handled = true;
            }
        }

        private static void RemoveItemCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
        #endregion

        #region IDisposable

        [SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly", Justification = "TODO: Review suppression.")]
        public void Dispose()
        {
        }
        #endregion
    }
}
