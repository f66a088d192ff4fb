/*
 * Loads the GAC assemblies found for a file name, reflection-only, by forwarding to
 * ReflectedAssemblyLoader.LoadGacAssembliesReflectionOnly.
 */
using System.Collections.Generic;
using System.Reflection;

namespace Hotfix.Infrastructure.Helpers
{
    public class GacHelper
    {
        public static List<Assembly> GetAllGacAssembliesByName(string assemblyFileName)
        {
            return ReflectedAssemblyLoader.LoadGacAssembliesReflectionOnly(assemblyFileName);
        }
    }
}
