using System;
using System.Windows;
using System.Windows.Data;

namespace MELRILIX.CommonUIFramework.WeakEvents
{
    /// <summary>
    /// Calls a handler (with the watched element as sender) whenever a dependency property of the element changes,
    /// through a one-way binding to the property; Dispose ends the watch.
    /// </summary>
    public sealed class PropertyChangeNotifier : DependencyObject, IDisposable
    {
        /// <summary>
        /// The binding target. Its change callback is the only path to the handler, so this
        /// property must keep OnValueChanged as its callback.
        /// </summary>
        private static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            "Value", typeof(object), typeof(PropertyChangeNotifier), new FrameworkPropertyMetadata(null, OnValueChanged));

        private readonly WeakReference _propertySource;
        private EventHandler _handler;

        public PropertyChangeNotifier(DependencyObject propertySource, DependencyProperty property, EventHandler handler)
        {
            if (propertySource == null)
                throw new ArgumentNullException("propertySource");
            if (property == null)
                throw new ArgumentNullException("property");
            // Held weakly, so this field alone does not keep the element alive. PropertySource
            // turns null once the element is collected.
            _propertySource = new WeakReference(propertySource);
            Binding binding = new Binding();
            binding.Path = new PropertyPath(property);
            binding.Mode = BindingMode.OneWay;
            binding.Source = propertySource;
            BindingOperations.SetBinding(this, ValueProperty, binding);
            _handler = handler;
        }

        public DependencyObject PropertySource
        {
            get { return _propertySource.IsAlive ? (DependencyObject)_propertySource.Target : null; }
        }

        public void Dispose()
        {
            // The handler is cleared first. Clearing the binding can drop Value back to null and
            // fire OnValueChanged, and that change then reaches no handler.
            _handler = null;
            BindingOperations.ClearBinding(this, ValueProperty);
        }

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            PropertyChangeNotifier notifier = (PropertyChangeNotifier)d;
            // Read once into a local, so the null check and the call see the same handler.
            EventHandler handler = notifier._handler;
            if (handler != null)
                handler(notifier.PropertySource, EventArgs.Empty);
        }
    }
}
