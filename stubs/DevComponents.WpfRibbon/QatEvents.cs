// Stands in for the quick access toolbar events of DevComponents.WpfRibbon (DevComponents WPF ribbon): the event data
// and handlers of adding to, removing from and customizing the toolbar.
using System.Windows;

namespace DevComponents.WpfRibbon
{
    public class QatOperationEventArgs : RoutedEventArgs
    {
        public QatOperationEventArgs(RoutedEvent routedEvent, object source)
            : base(routedEvent, source)
        {
        }

        public bool Cancel { get; set; }
    }

    public class QatOperationAddEventArgs : QatOperationEventArgs
    {
        public QatOperationAddEventArgs(RoutedEvent routedEvent, object source, object itemCopy)
            : base(routedEvent, source)
        {
            ItemCopy = itemCopy;
        }

        /// <summary>The copy of the ribbon item that the toolbar shows.</summary>
        public object ItemCopy { get; set; }
    }

    public class QatDialogEventArgs : RoutedEventArgs
    {
        public QatDialogEventArgs(RoutedEvent routedEvent, object source)
            : base(routedEvent, source)
        {
        }

        public bool Cancel { get; set; }
    }

    public delegate void QatOperationEventHandler(object sender, QatOperationEventArgs e);

    public delegate void QatOperationAddEventHandler(object sender, QatOperationAddEventArgs e);

    public delegate void QatDialogEventHandler(object sender, QatDialogEventArgs e);
}
