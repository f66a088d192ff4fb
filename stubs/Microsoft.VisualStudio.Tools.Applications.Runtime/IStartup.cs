// Stands in for the VSTO 2005 runtime's entry contracts (Microsoft.VisualStudio.Tools.Applications.Runtime v8): what
// the Office host calls on a document customization's entry class (IStartup), the host's service provider
// (IRuntimeServiceProvider), the document's data cache (ICachedDataProvider) and the string-typed host item lookup
// of IHostItemProvider, as the generated code of 011 (TorreZa Excel) and 118 (TorreZa Word) calls them.
using System;
using System.Linq;

namespace Microsoft.VisualStudio.Tools.Applications.Runtime
{
    public interface IStartup
    {
        void Initialize();
        void FinishInitialization();
        void InitializeDataBindings();
        void OnShutdown();
    }

    public interface IRuntimeServiceProvider : IServiceProvider
    {
    }

    public interface ICachedDataProvider
    {
        bool IsCacheInitialized { get; }
        void FillCachedData(object component);
        void StartCaching(object component, string memberName);
        void StopCaching(object component, string memberName);
        bool IsCached(object component, string memberName);
        bool NeedsFill(object component, string memberName);
    }

    public static class HostItemProviderExtensions
    {
        /// <summary>
        /// The VSTO 2005 form of the lookup: the host object of the type named by its full name (found among the
        /// loaded assemblies), for the cookie. Null when no loaded assembly declares that type.
        /// </summary>
        public static void GetHostObject(this IHostItemProvider provider, string primaryType, string primaryCookie, out object hostObject)
        {
            Type type = AppDomain.CurrentDomain.GetAssemblies()
                .Select(a => a.GetType(primaryType, false))
                .FirstOrDefault(t => t != null);
            hostObject = type == null ? null : provider.GetHostObject(type, primaryCookie);
        }
    }
}
