// Stands in for more of Infragistics.Windows.Editors (InfragisticsWPF4.Editors.v11.2), as the portal SDK (082)
// calls it: the value and text change events of the value editors and their edit-mode validation error.
using System.Windows;
using Infragistics.Windows.Editors.Events;

namespace Infragistics.Windows.Editors
{
    public partial class ValueEditor
    {
        public static readonly RoutedEvent ValueChangedEvent = EventManager.RegisterRoutedEvent(
            "ValueChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<object>), typeof(ValueEditor));

        /// <summary>
        /// This stub registers the event but never raises it, because it does no validation. The
        /// library raises it when a value fails validation in edit mode.
        /// </summary>
        public static readonly RoutedEvent EditModeValidationErrorEvent = EventManager.RegisterRoutedEvent(
            "EditModeValidationError", RoutingStrategy.Bubble, typeof(System.EventHandler<EditModeValidationErrorEventArgs>), typeof(ValueEditor));

        public event RoutedPropertyChangedEventHandler<object> ValueChanged
        {
            add { AddHandler(ValueChangedEvent, value); }
            remove { RemoveHandler(ValueChangedEvent, value); }
        }

        public event System.EventHandler<EditModeValidationErrorEventArgs> EditModeValidationError
        {
            add { AddHandler(EditModeValidationErrorEvent, value); }
            remove { RemoveHandler(EditModeValidationErrorEvent, value); }
        }

        private void OnValueChanged(object oldValue, object newValue)
        {
            RaiseEvent(new RoutedPropertyChangedEventArgs<object>(oldValue, newValue, ValueChangedEvent));
        }

        private void OnTextChanged(string oldText, string newText)
        {
            if (this is TextEditorBase)
            {
                RaiseEvent(new RoutedPropertyChangedEventArgs<string>(oldText, newText, TextEditorBase.TextChangedEvent));
            }
        }
    }

    public partial class TextEditorBase
    {
        public static readonly RoutedEvent TextChangedEvent = EventManager.RegisterRoutedEvent(
            "TextChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<string>), typeof(TextEditorBase));

        public event RoutedPropertyChangedEventHandler<string> TextChanged
        {
            add { AddHandler(TextChangedEvent, value); }
            remove { RemoveHandler(TextChangedEvent, value); }
        }
    }

    /// <summary>What an editor does with a value that failed validation when it leaves edit mode.</summary>
    public enum InvalidValueBehavior
    {
        Default,
        DisplayErrorMessage,
        RetainValue,
        RevertValue,
    }
}

namespace Infragistics.Windows.Editors.Events
{
    public partial class EditModeValidationErrorEventArgs : RoutedEventArgs
    {
        public InvalidValueBehavior InvalidValueBehavior { get; set; }
    }
}
