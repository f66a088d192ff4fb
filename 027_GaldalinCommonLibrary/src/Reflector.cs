using System;
using System.Diagnostics;
using System.Reflection;

namespace Galdalin.CommonLibrary
{
    /// <summary>
    /// DebuggerStepThrough and DebuggerHidden keep the debugger out of these helpers. The frame
    /// counts below assume each public method is called directly by the method being named.
    /// </summary>
    [DebuggerStepThrough]
    public static class Reflector
    {
        /// <summary>
        /// Reflects out the function name with or without full name.
        /// </summary>
        /// <param name="fullName">Defines if the method simple name or the method full name should be returned.</param>
        /// <returns>The function name.</returns>
        [DebuggerHidden]
        public static string GetFunctionName(bool fullName = true)
        {
            // Reflection declaring type 
            try
            {
                // Frame 0 is this method, so frame 1 is its caller. If the JIT inlines the caller,
                // this may name a different method.
                return GetMethodName(new StackFrame(1, false).GetMethod(), fullName);
            }
            catch (Exception)
            {
                return $"UnknownNamespace.UnknownClass.UnknownMethod";
            }
        }

        /// <summary>
        /// Reflects out the function name with or without full name.
        /// </summary>
        /// <param name="skipFrames">The frame to skip ahead in (primarily used if you use this method in the method of interest to log information about).</param>
        /// <param name="fullName">Defines if the method simple name or the method full name should be returned.</param>
        /// <returns>The function name.</returns>
        [DebuggerHidden]
        public static string GetFunctionName(int skipFrames, bool fullName = true)
        {
            // Reflection declaring type
            try
            {
                // The +1 skips this method itself, so skipFrames 0 behaves like the overload
                // without it. A negative or too large value leaves no method, and the null is
                // turned into the fallback name by GetMethodName.
                return GetMethodName(new StackFrame(skipFrames + 1, false).GetMethod(), fullName);
            }
            catch (Exception)
            {
                return $"UnknownNamespace.UnknownClass.UnknownMethod";
            }
        }

        /// <summary>
        /// Gets the method name. Primarily backup method for GetFunctionName(...)
        /// </summary>
        /// <returns>Name of the method the is the declaring type.</returns>
        [DebuggerHidden]
        private static string GetMethodName(MethodBase method, bool fullName)
        {
            try
            {
                // Reflection declaring type 
                var declaringType = method.ReflectedType;

                // The name comes from ReflectedType.FullName. A method with no reflected type
                // gives an empty string, not the fallback name. With fullName false only the bare
                // method name is returned.
                return declaringType is null ? string.Empty : fullName ? $"{declaringType.FullName}.{method.Name}" : method.Name;
            }
            catch (Exception)
            {
                // A null method throws NullReferenceException above, and this catch turns it into
                // the same fallback text used by the public overloads.
                return $"UnknownNamespace.UnknownClass.UnknownMethod";
            }
        }
    }
}
