using System;
using System.Reflection;
using PostSharp.Patterns.Diagnostics;

namespace Galdalin.CommonLibrary.Instrumentation
{
	public static class ReflectionHelper
	{

		[Log]
		public static string GetReflectionString(object arg, bool fullName)
		{
			try
			{
				// is the object an instance of MethodBase (MethodInfo and ConstructorInfo derive from MethodBase)?
				var mi = arg as MethodBase;
				if (mi != null)
				{
					return	fullName &&
								mi.ReflectedType != null
								? string.Concat(mi.ReflectedType.FullName, ".", mi.Name)
								: mi.Name;
				}

				// is the arg simply a string?
				var s = arg as string;
				if (s != null)
				{
					return s;
				}

				// all other cases, return the full name or just the type name of the arg
				return fullName
					? arg.GetType().FullName
					: arg.GetType().Name;
			}

			// empty string in exception case
			catch
			{
				return string.Empty;
			}
		}

		[Log]
		public static string GetMethodFullName(MethodBase method)
		{
			// A null method gives an empty string.
			var fullName = string.Empty;

			if (method != null)
			{
				fullName =	method.ReflectedType != null
								? string.Format("{0}.{1}", method.ReflectedType.FullName, method.Name)
								: method.Name;
			}

			return fullName;
		}

		[Log]
		public static T CreateInstance<T>(string typeName) where T : class
		{
			var instance = default(T);
			if (!string.IsNullOrEmpty(typeName))
			{
				// Type.GetType returns null when the type is not found. Types outside the calling
				// assembly and mscorlib need an assembly-qualified name.
				var instanceType = Type.GetType(typeName);
				if (instanceType != null)
				{
					// Needs a public parameterless constructor, or Activator throws. An instance
					// that is not a T becomes null and reaches the exception below.
					instance = Activator.CreateInstance(instanceType) as T;
				}
			}

			if (instance == null)
			{
				throw new ApplicationException("Cannot instantiate " + typeName);
			}

			return instance;
		}

	}
}
