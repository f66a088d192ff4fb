/*
 * Loads assemblies reflection-only and locates an assembly's file in the v4.0 GAC layout under the
 * Windows folder, working from its processor architecture, name, version and public key token. The
 * GAC list load passes AssemblySelector's path lookup into its reflection-only loader.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Hotfix.Infrastructure.AssemblyMetadata;

namespace Hotfix.Infrastructure.Helpers
{
    public class ReflectedAssemblyLoader
    {
        public void TempLoadAssembly()
        {
            // Runs LoaderCallback, which only writes a line to the console, in a throwaway domain
            // and then unloads that domain.
            AppDomain tempAppDomain = AppDomain.CreateDomain("TemporaryAppDomain");
            tempAppDomain.DoCallBack(LoaderCallback);
            AppDomain.Unload(tempAppDomain);
        }

        static void LoaderCallback()
        {
            Console.WriteLine("LoaderCallback");
        }

        public static Assembly ReflectionOnlyLoadFromSafely(string filePath)
        {
            try
            {
                return Assembly.ReflectionOnlyLoadFrom(filePath);
            }
            catch
            {
                // Any load failure gives null instead of an exception; ReflectionOnlyLoadFrom
                // below lets exceptions through.
                return null;
            }
        }

        public static Assembly ReflectionOnlyLoadFrom(string filePath)
        {
            return Assembly.ReflectionOnlyLoadFrom(filePath);
        }

        public static string GetGacSubFolder(AssemblyName assemblyName)
        {
            // X86 maps to GAC_32, Amd64 and IA64 to GAC_64, and MSIL to GAC_MSIL; None or any
            // other architecture throws with the assembly's full name.
            switch (assemblyName.ProcessorArchitecture)
            {
                case ProcessorArchitecture.X86:
                    return "GAC_32";
                case ProcessorArchitecture.Amd64:
                case ProcessorArchitecture.IA64:
                    return "GAC_64";
                case ProcessorArchitecture.MSIL:
                    return "GAC_MSIL";
                default:
                    throw new System.ArgumentException(assemblyName.FullName);
            }
        }

        public static string GetGacAssemblyPath(AssemblyName assemblyName, string publicKeyToken)
        {
            var path = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.Windows),
                "Microsoft.NET", "assembly",
                GetGacSubFolder(assemblyName),
                Path.GetFileNameWithoutExtension(assemblyName.Name),
                string.Format("v4.0_{0}__{1}", assemblyName.Version, publicKeyToken),
                assemblyName.Name);
            return path;
        }

        public static System.Collections.Generic.List<Assembly> LoadGacAssembliesReflectionOnly(string assemblyFileName)
        {
            var paths = AssemblySelector.GetGacAssemblyFilePaths(assemblyFileName);
            return AssemblySelector.LoadAssembliesReflectionOnly(paths.ToList());
        }
    }
}
