using System;
using System.Reflection;

namespace CFRBinderCleanUp.Helper
{
    /// <summary>
    /// Provides a factory for loading and instantiating objects that are not loaded at compile time.
    /// </summary>
    /// <seealso cref="System.Reflection">
    /// </seealso>
    public static class ReflectionFactory
    {
        /// <summary>
        /// Returns a <see cref="T:System.Type">Type</see> from an <see cref="Assembly"/> and a className
        /// </summary>
        /// <param name="assembly">
        /// The assembly that contains the class.
        /// </param>
        /// <param name="className">
        /// The fully qualified namespace and class name.
        /// </param>
        public static Type GetType(Assembly assembly, string className)
        {
            // Rejects a null assembly explicitly. Assembly.GetType returns null rather than
            // throwing for an unknown name, so that case is turned into an ArgumentException that
            // names the class and the assembly.
            if (assembly == null)
            {
                throw new ArgumentNullException("assembly");
            }
            Type returnType = assembly.GetType(className);
            if (returnType == null)
            {
                throw new ArgumentException(className + " does not exist in " + assembly.FullName + ".", "className");
            }
            return returnType;
        }

        /// <summary>
        /// Returns an instantiated class.
        /// </summary>
        /// <param name="assembly">
        /// </param>
        /// <param name="className">
        /// </param>
        public static Object CreateObject(Assembly assembly, string className)
        {
            // Needs a public parameterless constructor. Activator throws otherwise.
            return Activator.CreateInstance(GetType(assembly, className));
        }
    }
}
