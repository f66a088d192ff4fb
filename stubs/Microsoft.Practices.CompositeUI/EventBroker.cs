// Stands in for Microsoft.Practices.CompositeUI.EventBroker and Microsoft.Practices.CompositeUI.Utility
// (Composite UI Application Block): the event publication attribute and DataEventArgs.
using System;

namespace Microsoft.Practices.CompositeUI.EventBroker
{
    public enum PublicationScope
    {
        Global,
        WorkItem,
        Descendants
    }

    /// <summary>Marks an event the event broker publishes under a topic.</summary>
    [AttributeUsage(AttributeTargets.Event, AllowMultiple = true)]
    public sealed class EventPublicationAttribute : Attribute
    {
        public EventPublicationAttribute(string topic)
            : this(topic, PublicationScope.Global)
        {
        }

        public EventPublicationAttribute(string topic, PublicationScope scope)
        {
            Topic = topic;
            Scope = scope;
        }

        public string Topic { get; private set; }

        public PublicationScope Scope { get; private set; }
    }
}

namespace Microsoft.Practices.CompositeUI.Utility
{
    public class DataEventArgs<TData> : EventArgs
    {
        public DataEventArgs(TData data)
        {
            if (data == null) throw new ArgumentNullException("data");
            Data = data;
        }

        public TData Data { get; private set; }

        public override string ToString()
        {
            return Data.ToString();
        }
    }
}
