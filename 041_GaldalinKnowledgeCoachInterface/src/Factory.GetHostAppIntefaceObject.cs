// Factory.GetHostAppIntefaceObject, called by the DataObjects part (073) and the services part (036): the host
// application's binder functions, named like the other factory objects by the configuration's <assembly> entries.
using Galdalin.CommonLibrary;

namespace Galdalin.KnowledgeCoach.Interface
{
    public static partial class Factory
    {
        /// <summary>
        /// The host application's binder functions the configuration names under "HostAppInterface", or null when it
        /// names none (no host application).
        /// </summary>
        public static IBinderFunctionsForKC GetHostAppIntefaceObject()
        {
            return (IBinderFunctionsForKC)GetConfiguredObject("HostAppInterface");
        }
    }
}
