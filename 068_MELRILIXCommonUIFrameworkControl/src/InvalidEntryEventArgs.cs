using System;
using System.Windows;

namespace MELRILIX.CommonUIFramework.Controls
{
    /// <summary>
    /// Containts data about an invalid input attempt
    /// </summary>
    public class InvalidEntryEventArgs : RoutedEventArgs
    {
        /// <summary>
        /// The invalid input. Typically this is string.Emtpy in the case of
        /// an attempt to delete from a fully filled mask.
        /// </summary>
        private string _entry;

        /// <summary>
        /// Constructor for the event handler. Note that we need to tell the event
        /// about itself so that it knows what bucket to throw itself in!
        /// </summary>
        /// <param name="id">Id of the routedEvent.</param>
        /// <param name="entry">Entry.</param>
        public InvalidEntryEventArgs(RoutedEvent id, string entry)
        {
            // Without the routed event, WPF could not route these args, so a null id is rejected
            // early.
            if (id == null)
            {
                throw new ArgumentNullException("id");
            }

            RoutedEvent = id;
            // May be null or empty; handlers must not assume text is present.
            _entry = entry;
        }

        /// <summary>
        /// Gets the invalid entry for this event.
        /// </summary>
        public string Entry
        {
            get
            {
                return _entry;
            }
        }

        /// <summary>
        /// Filler. This would typically be implemented as
        /// EventHandler genericHandler = (EventHandler) genericTarget;
        /// genericHandler(genericTarget, this);
        /// but there's no such thing as routed events with custom delegates
        /// </summary>
        /// <param name="genericHandler">Represents the method to handle the invalid entry event.</param>
        /// <param name="genericTarget">The target invalid entry event.</param>
        protected override void InvokeEventHandler(Delegate genericHandler, object genericTarget)
        {
            ((InvalidEntryEventHandler)genericHandler)(genericTarget, this);
        }
    }
}
