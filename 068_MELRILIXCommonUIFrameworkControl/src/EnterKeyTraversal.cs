using System.Windows;
using System.Windows.Input;

namespace MELRILIX.CommonUIFramework.Controls
{
    /// <summary>
    /// Class which handles the EnterKeyTraversal for grid
    /// </summary>
    public class EnterKeyTraversal
    {
        /// <summary>
        /// Function to check is it enabled or not
        /// </summary>
        /// <param name="dependencyObject"></param>
        /// <returns></returns>
        public static bool GetIsEnabled(DependencyObject dependencyObject)
        {
            // Unboxing is safe because the property is registered as bool with a default of false.
            return (bool)(dependencyObject.GetValue(IsEnabledProperty));
        }

        /// <summary>
        /// Function to set IsEnabled
        /// </summary>
        /// <param name="dependencyObject"></param>
        /// <param name="value"></param>
        public static void SetIsEnabled(DependencyObject dependencyObject, bool value)
        {
            dependencyObject.SetValue(IsEnabledProperty, value);
        }

        /// <summary>
        /// Function to assign IsEnabledProperty
        /// </summary>
        public static readonly DependencyProperty IsEnabledProperty =
            DependencyProperty.RegisterAttached("IsEnabled", typeof(bool),
            typeof(EnterKeyTraversal), new UIPropertyMetadata(false, IsEnabledChanged));

        /// <summary>
        /// Function to handle KeyDown event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void frameworkElement_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // OriginalSource is the element that has focus, which may not be a FrameworkElement;
            // the cast then gives null.
            var uiElement = e.OriginalSource as FrameworkElement;

            // Enter inside a grid cell area is left to the grid so that it can end edit mode
            // itself.
            if (e.Key == Key.Return && !(uiElement is Infragistics.Windows.DataPresenter.DataRecordCellArea))
            {
                // The key is marked handled before focus moves so the Enter press does not reach
                // the focused control.
                e.Handled = true;
                uiElement.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));                
                
            }
        }

        /// <summary>
        /// Function to handle IsEnabled property change
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        private static void IsEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var frameworkElement = d as FrameworkElement;

            //don't attach if not a framework element
            if (frameworkElement == null)
                return;

            // Subscribing on tunnelling PreviewKeyDown catches Enter before child controls handle
            // it.
            if ((bool)e.NewValue)
                frameworkElement.PreviewKeyDown += frameworkElement_PreviewKeyDown;
            else
                frameworkElement.PreviewKeyDown -= frameworkElement_PreviewKeyDown;

        }
    }   
}
