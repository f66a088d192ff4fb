/*
 * Pairs a hotfix spec with the path of its unpacked file and runs the spec's facade in an isolated
 * AppDomain. InstallHotfixes stores the arguments, file path, spec type name and facade type name
 * in the new domain's data. It then schedules the static InstallHotFixesFromOneAssembly, which
 * reads them back there, loads the infrastructure assembly from the same folder, creates the
 * facade by type name and calls its InstallHotFixes late-bound. The domain is unloaded afterwards,
 * even on failure.
 */
namespace Hotfix.Installer
{
    using System;
    using System.IO;
    using System.Reflection;

    using Hotfix.Infrastructure.Helpers;

    public class HotfixAssemblyLoader
    {
        public HotfixAssemblySpec Spec { get; private set; }

        public string AssemblyFilePath { get; private set; }

        public static HotfixAssemblyLoader Create(HotfixAssemblySpec spec, string localFolderPath)
        {
            return new HotfixAssemblyLoader { Spec = spec, AssemblyFilePath = Path.Combine(localFolderPath, spec.AssemblyFileName) };
        }

        /// <summary>
        /// Each failed step throws: a missing file gives ArgumentException, while an absent type or
        /// a null instance gives TypeLoadException. Activator needs a public parameterless
        /// constructor on the facade type.
        /// </summary>
        private static dynamic LoadFacadeInstance(string domainAssemblyFilePath, string domainFacadeTypeName, string domainFullName)
        {
            if (!File.Exists(domainAssemblyFilePath))
            {
                throw new ArgumentException(string.Format("{0} does not exist", domainAssemblyFilePath), "domainAssemblyFilePath");
            }

            Assembly assemblyFacade = Assembly.LoadFrom(domainAssemblyFilePath);
            if (assemblyFacade == null)
            {
                throw new TypeLoadException(string.Format("Unable to load {0}", domainAssemblyFilePath));
            }

            Type typeFacade = assemblyFacade.GetType(domainFacadeTypeName);
            if (typeFacade == null)
            {
                throw new TypeLoadException(string.Format("Unable to load {0}.{1} {2}", domainFullName, "domainFacadeTypeName", domainFacadeTypeName));
            }

            // dynamic binding lets the InstallHotFixes call compile without a reference to the
            // facade type.
            dynamic instanceFacade = Activator.CreateInstance(typeFacade);
            if (instanceFacade == null)
            {
                throw new TypeLoadException(domainFacadeTypeName);
            }

            return instanceFacade;
        }

        private static void LoadInfrastructureDll(string directory)
        {
            // Expects Hotfix.Infrastructure.dll beside the facade assembly, which
            // HotfixAssemblies.Execute arranges by writing every spec file into one folder first.
            Assembly.LoadFrom(Path.Combine(directory, "Hotfix.Infrastructure.dll"));
        }

        private static string GetDirectoryName(string domainAssemblyFilePath)
        {
            if (!File.Exists(domainAssemblyFilePath))
            {
                throw new ArgumentException(string.Format("{0} does not exist", domainAssemblyFilePath), "domainAssemblyFilePath");
            }

            string directory = Path.GetDirectoryName(domainAssemblyFilePath);
            if (directory == null)
            {
                throw new ArgumentException(string.Format("{0} is not a valid path", domainAssemblyFilePath), "domainAssemblyFilePath");
            }

            return directory;
        }

        public void InstallHotfixes(string[] args)
        {
            // fullName is the spec class's own type name and appears only in the error text when
            // the facade type cannot be found.
            string fullName = Spec.GetType().FullName;
            string facadeTypeName = Spec.FacadeTypeName;

            AppDomainExtensions.ExecuteInSeperateAppDomain(
                new[]
                {
                    new Tuple<string, object>("args", args), 
                    new Tuple<string, object>("assemblyFilePath", AssemblyFilePath), 
                    new Tuple<string, object>("fullName", fullName), 
                    new Tuple<string, object>("facadeTypeName", facadeTypeName), 
                }, InstallHotFixesFromOneAssembly);
        }

        /// <summary>
        /// Runs inside the child domain, so it takes no parameters and reads its inputs through
        /// GetData, using the same keys InstallHotfixes set.
        /// </summary>
        public static void InstallHotFixesFromOneAssembly()
        {
            var args = (string[])AppDomain.CurrentDomain.GetData("args");
            var domainAssemblyFilePath = (string)AppDomain.CurrentDomain.GetData("assemblyFilePath");
            var domainFullName = (string)AppDomain.CurrentDomain.GetData("fullName");
            var domainFacadeTypeName = (string)AppDomain.CurrentDomain.GetData("facadeTypeName");

            LoadInfrastructureDll(GetDirectoryName(domainAssemblyFilePath));

            dynamic instanceFacade = LoadFacadeInstance(domainAssemblyFilePath, domainFacadeTypeName, domainFullName);
            instanceFacade.InstallHotFixes(args);
        }
    }
}
