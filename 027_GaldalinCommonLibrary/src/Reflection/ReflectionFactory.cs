/*
 * Looks up a type by its simple name in an assembly and instantiates it through Activator, with or
 * without constructor arguments.
 */
using System;
using System.Linq;
using System.Reflection;

namespace Galdalin.CommonLibrary.Reflection
{
    public static class ReflectionFactory
    {
        public static Type GetType(Assembly assembly, string className)
        {
            if (assembly == null)
            {
                throw new ArgumentNullException(nameof(assembly));
            }

            // Matches on Name only and ignores the namespace; when several types share that name,
            // the first one returned by GetTypes is used.
            var type = assembly.GetTypes().FirstOrDefault(t => t.Name == className);

            if (type == null)
            {
                // A missing type throws instead of returning null, so CreateObject never receives
                // null.
                throw new ArgumentException($"{className} does not exist in {assembly.FullName}.", nameof(className));
            }

            return type;
        }

        public static object CreateObject(Assembly assembly, string className)
        {
            return Activator.CreateInstance(GetType(assembly, className));
        }

        public static object CreateObject(Assembly assembly, string className, params object[] constructorArgs)
        {
            return Activator.CreateInstance(GetType(assembly, className), constructorArgs);
        }
    }
}
