// Stands in for more of Microsoft.Practices.CompositeUI (Composite UI Application Block): child work items, smart
// parts, workspaces and UI extension sites of a work item, building objects with their injected dependencies
// (ObjectBuilder's constructor, [ServiceDependency] and [CreateNew] injection), and services added by type.
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.UIElements;
using Microsoft.Practices.ObjectBuilder;

namespace Microsoft.Practices.CompositeUI
{
    public partial class WorkItem
    {
        private ManagedObjectCollection<WorkItem> workItems;
        private ManagedObjectCollection<object> smartParts;
        private WorkspaceCollection workspaces;
        private UIExtensionSiteCollection uiExtensionSites;

        /// <summary>The child work items.</summary>
        public ManagedObjectCollection<WorkItem> WorkItems
        {
            get { return workItems ?? (workItems = new ManagedObjectCollection<WorkItem> { owner = this }); }
        }

        public ManagedObjectCollection<object> SmartParts
        {
            get { return smartParts ?? (smartParts = new ManagedObjectCollection<object> { owner = this }); }
        }

        /// <summary>Workspaces by name; a child work item sees its parents' workspaces.</summary>
        public WorkspaceCollection Workspaces
        {
            get { return workspaces ?? (workspaces = new WorkspaceCollection(this)); }
        }

        /// <summary>UI extension sites by name; a child work item sees its parents' sites.</summary>
        public UIExtensionSiteCollection UIExtensionSites
        {
            get { return uiExtensionSites ?? (uiExtensionSites = new UIExtensionSiteCollection(this)); }
        }

        /// <summary>Called once the work item is built and placed under its parent.</summary>
        public virtual void OnBuiltUp(string id)
        {
        }
    }

    public partial class ManagedObjectCollection<TItem>
    {
        internal WorkItem owner;

        /// <summary>Builds a new object of the type in the owning work item and adds it under a new id.</summary>
        public TTypeToBuild AddNew<TTypeToBuild>() where TTypeToBuild : TItem
        {
            return AddNew<TTypeToBuild>(Guid.NewGuid().ToString());
        }

        /// <summary>Builds a new object of the type in the owning work item and adds it under the id.</summary>
        public TTypeToBuild AddNew<TTypeToBuild>(string id) where TTypeToBuild : TItem
        {
            if (id == null) throw new ArgumentNullException("id");
            if (Contains(id))
                throw new ArgumentException("An object with this id is already in the collection: " + id);
            TTypeToBuild item = (TTypeToBuild)ObjectFactory.BuildNew(typeof(TTypeToBuild), owner, id);
            Add(item, id);
            return item;
        }
    }

    public partial class ServiceCollection
    {
        /// <summary>Builds a TService implementation of type TImpl in the owning work item and registers it.</summary>
        public TService AddNew<TImpl, TService>() where TImpl : TService
        {
            TService service = (TService)ObjectFactory.BuildNew(typeof(TImpl), owner, null);
            Add(typeof(TService), service);
            return service;
        }
    }

    /// <summary>Builds objects as ObjectBuilder does: the [InjectionConstructor] (else the only or the parameterless
    /// constructor), then [CreateNew] and [ServiceDependency] properties. A WorkItem dependency is the work item
    /// the object is built in; other dependencies are its services.</summary>
    public static class ObjectFactory
    {
        public static object BuildNew(Type type, WorkItem workItem, string id)
        {
            if (type == null) throw new ArgumentNullException("type");
            if (workItem == null) throw new ArgumentNullException("workItem");

            ConstructorInfo[] constructors = type.GetConstructors();
            ConstructorInfo constructor = null;
            foreach (ConstructorInfo candidate in constructors)
            {
                if (candidate.IsDefined(typeof(InjectionConstructorAttribute), false))
                    constructor = candidate;
            }
            if (constructor == null)
                constructor = constructors.Length == 1 ? constructors[0] : type.GetConstructor(Type.EmptyTypes);
            if (constructor == null)
                throw new InvalidOperationException("No constructor to build " + type.FullName);

            ParameterInfo[] parameters = constructor.GetParameters();
            object[] arguments = new object[parameters.Length];
            for (int i = 0; i < parameters.Length; i++)
            {
                arguments[i] = parameters[i].IsDefined(typeof(CreateNewAttribute), false)
                    ? BuildNew(parameters[i].ParameterType, workItem, null)
                    : Resolve(parameters[i].ParameterType,
                        (ServiceDependencyAttribute)Attribute.GetCustomAttribute(parameters[i], typeof(ServiceDependencyAttribute)),
                        workItem, type);
            }
            object built = constructor.Invoke(arguments);

            WorkItem builtWorkItem = built as WorkItem;
            if (builtWorkItem != null)
                builtWorkItem.Parent = workItem;
            WorkItem context = builtWorkItem ?? workItem;

            foreach (PropertyInfo property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!property.CanWrite || property.GetIndexParameters().Length != 0)
                    continue;
                if (property.IsDefined(typeof(CreateNewAttribute), true))
                {
                    property.SetValue(built, BuildNew(property.PropertyType, context, null), null);
                    continue;
                }
                ServiceDependencyAttribute dependency =
                    (ServiceDependencyAttribute)Attribute.GetCustomAttribute(property, typeof(ServiceDependencyAttribute), true);
                if (dependency != null)
                    property.SetValue(built, Resolve(property.PropertyType, dependency, context, type), null);
            }

            if (builtWorkItem != null)
                builtWorkItem.OnBuiltUp(id);
            return built;
        }

        private static object Resolve(Type dependencyType, ServiceDependencyAttribute dependency, WorkItem workItem, Type builtType)
        {
            Type serviceType = dependency != null && dependency.Type != null ? dependency.Type : dependencyType;
            if (serviceType.IsAssignableFrom(workItem.GetType()))
                return workItem;
            object service = workItem.Services.Get(serviceType);
            if (service == null && dependency != null && dependency.Required)
                throw new InvalidOperationException(
                    "Service " + serviceType.FullName + " needed by " + builtType.FullName + " is not registered.");
            return service;
        }
    }

    /// <summary>Workspaces by name.</summary>
    public class WorkspaceCollection
    {
        private readonly WorkItem owner;
        private readonly Dictionary<string, IWorkspace> workspaces = new Dictionary<string, IWorkspace>();

        internal WorkspaceCollection(WorkItem owner)
        {
            this.owner = owner;
        }

        public void Add(IWorkspace workspace, string name)
        {
            workspaces.Add(name, workspace);
        }

        /// <summary>The workspace of that name here or in the nearest parent that has one, else null.</summary>
        public IWorkspace this[string name]
        {
            get
            {
                IWorkspace workspace;
                if (workspaces.TryGetValue(name, out workspace))
                    return workspace;
                return owner.Parent == null ? null : owner.Parent.Workspaces[name];
            }
        }
    }

    /// <summary>UI extension sites by name.</summary>
    public class UIExtensionSiteCollection
    {
        private readonly WorkItem owner;
        private readonly Dictionary<string, UIExtensionSite> sites = new Dictionary<string, UIExtensionSite>();

        internal UIExtensionSiteCollection(WorkItem owner)
        {
            this.owner = owner;
        }

        public void RegisterSite(string siteName, IUIElementAdapter adapter)
        {
            sites.Add(siteName, new UIExtensionSite(adapter));
        }

        public bool Contains(string siteName)
        {
            return sites.ContainsKey(siteName) || (owner.Parent != null && owner.Parent.UIExtensionSites.Contains(siteName));
        }

        /// <summary>The site of that name here or in the nearest parent that has one.</summary>
        public UIExtensionSite this[string siteName]
        {
            get
            {
                UIExtensionSite site;
                if (sites.TryGetValue(siteName, out site))
                    return site;
                if (owner.Parent == null)
                    throw new KeyNotFoundException("No UI extension site is registered as " + siteName);
                return owner.Parent.UIExtensionSites[siteName];
            }
        }
    }

    /// <summary>A place in the shell UI that modules add elements to through its adapter.</summary>
    public class UIExtensionSite
    {
        private readonly IUIElementAdapter adapter;

        internal UIExtensionSite(IUIElementAdapter adapter)
        {
            this.adapter = adapter;
        }

        public TElement Add<TElement>(TElement uiElement)
        {
            return (TElement)adapter.Add(uiElement);
        }
    }
}

namespace Microsoft.Practices.CompositeUI.UIElements
{
    /// <summary>Adds elements to a UI site.</summary>
    public interface IUIElementAdapter
    {
        object Add(object uiElement);

        void Remove(object uiElement);
    }
}

namespace Microsoft.Practices.CompositeUI.SmartParts
{
    /// <summary>A place in the shell that shows smart parts.</summary>
    public interface IWorkspace
    {
        object ActiveSmartPart { get; }

        void Show(object smartPart);
    }

    /// <summary>Marks a view class as a smart part.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class SmartPartAttribute : Attribute
    {
    }
}

namespace Microsoft.Practices.CompositeUI.EventBroker
{
    public enum ThreadOption
    {
        Publisher,
        Background,
        UserInterface
    }

    /// <summary>Marks a method the event broker calls when the topic is published.</summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class EventSubscriptionAttribute : Attribute
    {
        public EventSubscriptionAttribute(string topic)
        {
            Topic = topic;
        }

        public string Topic { get; private set; }

        public ThreadOption Thread { get; set; }
    }
}
