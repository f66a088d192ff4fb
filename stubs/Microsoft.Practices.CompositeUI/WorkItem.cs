// Stands in for Microsoft.Practices.CompositeUI (Composite UI Application Block): WorkItem (with Run), its service and item
// collections, ModuleInit and ServiceDependencyAttribute.
using System;
using System.Collections.Generic;

namespace Microsoft.Practices.CompositeUI
{
    /// <summary>A container of services and named items; a child work item sees its parent's services.</summary>
    public partial class WorkItem
    {
        private WorkItem parent;

        public WorkItem()
        {
            Services = new ServiceCollection(this);
            Items = new ManagedObjectCollection<object>();
        }

        public ServiceCollection Services { get; private set; }

        public ManagedObjectCollection<object> Items { get; private set; }

        public WorkItem Parent
        {
            get { return parent; }
            set { parent = value; }
        }

        /// <summary>The top of the parent chain (this work item when it has no parent).</summary>
        public WorkItem RootWorkItem
        {
            get { return parent == null ? this : parent.RootWorkItem; }
        }

        /// <summary>Starts the work item: runs OnRunStarted.</summary>
        public void Run()
        {
            OnRunStarted();
        }

        /// <summary>Called when the work item starts running.</summary>
        protected virtual void OnRunStarted()
        {
        }
    }

    public partial class ServiceCollection
    {
        private readonly WorkItem owner;
        private readonly Dictionary<Type, object> services = new Dictionary<Type, object>();

        internal ServiceCollection(WorkItem owner)
        {
            this.owner = owner;
        }

        public void Add<TService>(TService serviceInstance)
        {
            Add(typeof(TService), serviceInstance);
        }

        public void Add(Type serviceType, object serviceInstance)
        {
            if (serviceType == null) throw new ArgumentNullException("serviceType");
            if (serviceInstance == null) throw new ArgumentNullException("serviceInstance");
            if (services.ContainsKey(serviceType))
                throw new ArgumentException("A service of this type is already registered: " + serviceType.FullName);
            services[serviceType] = serviceInstance;
        }

        public bool Contains<TService>()
        {
            return Contains(typeof(TService));
        }

        /// <summary>True when this work item or one of its parents holds the service.</summary>
        public bool Contains(Type serviceType)
        {
            return Get(serviceType) != null;
        }

        public TService Get<TService>()
        {
            return (TService)Get(typeof(TService));
        }

        /// <summary>The service registered here, else in the nearest parent that has one, else null.</summary>
        public object Get(Type serviceType)
        {
            object service;
            if (services.TryGetValue(serviceType, out service))
                return service;
            return owner.Parent == null ? null : owner.Parent.Services.Get(serviceType);
        }

        public void Remove<TService>()
        {
            services.Remove(typeof(TService));
        }
    }

    /// <summary>Objects kept by id.</summary>
    public partial class ManagedObjectCollection<TItem>
    {
        private readonly Dictionary<string, TItem> items = new Dictionary<string, TItem>();

        public int Count
        {
            get { return items.Count; }
        }

        /// <summary>The object with this id, or the type's default when there is none.</summary>
        public TItem this[string id]
        {
            get { return Get(id); }
        }

        public void Add(TItem item, string id)
        {
            if (item == null) throw new ArgumentNullException("item");
            if (id == null) throw new ArgumentNullException("id");
            if (items.ContainsKey(id))
                throw new ArgumentException("An object with this id is already in the collection: " + id);
            items.Add(id, item);
        }

        public bool Contains(string id)
        {
            return id != null && items.ContainsKey(id);
        }

        /// <summary>The object with this id, or the type's default when there is none.</summary>
        public TItem Get(string id)
        {
            TItem item;
            return id != null && items.TryGetValue(id, out item) ? item : default(TItem);
        }

        public TTypeToGet Get<TTypeToGet>(string id) where TTypeToGet : TItem
        {
            return (TTypeToGet)Get(id);
        }

        public void Remove(TItem item)
        {
            string key = null;
            foreach (KeyValuePair<string, TItem> pair in items)
            {
                if (ReferenceEquals(pair.Value, item))
                {
                    key = pair.Key;
                    break;
                }
            }
            if (key != null)
                items.Remove(key);
        }
    }

    /// <summary>Base class of a module's initializer; the shell calls AddServices and then Load.</summary>
    public abstract class ModuleInit
    {
        public virtual void AddServices()
        {
        }

        public virtual void Load()
        {
        }
    }

    /// <summary>Marks a property or parameter the container fills with a service of its type.</summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Parameter)]
    public class ServiceDependencyAttribute : Attribute
    {
        public ServiceDependencyAttribute()
        {
            Required = true;
        }

        public bool Required { get; set; }

        public Type Type { get; set; }
    }
}
