/*
 * Runs a facade assembly's Main inside a new application domain. The instance method packs the
 * args, the assembly path, a name for error text and the facade type name into named values.
 * AppDomainExtensions stores them on the new domain and calls the static
 * LoadAssemblyAndExecuteMain there, which reads them back by the same keys, loads the
 * infrastructure dll from the assembly's folder, then loads the facade assembly, creates the
 * facade type and calls Main(args). The keys in BuildParameters and in the GetData calls must stay
 * identical.
 */
using System;
using System.IO;
using System.Reflection;
using Galdalin.DevOps.Infrastructure.Helpers;

namespace Galdalin.DevOps.Infrastructure
{
    public class FacadeController
    {
        private readonly HotAssemblyModel _facadeAssemblyModel;

        public FacadeController(HotAssemblyModel facadeAssemblyModel)
        {
            _facadeAssemblyModel = facadeAssemblyModel;
        }

        private static object LoadFacadeInstance(string domainAssemblyFilePath, string domainFacadeTypeName, string domainFullName)
        {
            if (!File.Exists(domainAssemblyFilePath))
            {
                throw new ArgumentException($"{domainAssemblyFilePath} does not exist", "domainAssemblyFilePath");
            }
            // LoadFrom loads by full path, because the new domain probes the current working
            // directory rather than the facade folder.
            var domainAssembly = Assembly.LoadFrom(domainAssemblyFilePath);
            if (domainAssembly == null)
            {
                throw new TypeLoadException($"Unable to load {domainAssemblyFilePath}");
            }
            // GetType returns null instead of throwing when the namespace-qualified name is not
            // found, hence the check.
            Type domainFacadeType = domainAssembly.GetType(domainFacadeTypeName);
            if (domainFacadeType == null)
            {
                throw new TypeLoadException($"Unable to load {domainFullName}.domainFacadeTypeName {domainFacadeTypeName}");
            }
            // Needs a public parameterless constructor; Main is bound late through dynamic, so a
            // facade lacking a public Main that takes string[] fails only at the call.
            dynamic domainFacadeInstance = Activator.CreateInstance(domainFacadeType);
            if (domainFacadeInstance == null)
            {
                throw new TypeLoadException(domainFacadeTypeName);
            }
            return domainFacadeInstance;
        }

        private static void LoadInfrastructureDll(string directory)
        {
            // Loaded from the facade's folder before the facade itself; LoadFrom throws if this
            // dll is not there.
            var infrastructureDll = Path.Combine(directory, "Galdalin.DevOps.Infrastructure.dll");
            Assembly.LoadFrom(infrastructureDll);
        }

        private static string GetDirectoryName(string domainAssemblyFilePath)
        {
            if (!File.Exists(domainAssemblyFilePath))
            {
                throw new ArgumentException($"{domainAssemblyFilePath} does not exist", "domainAssemblyFilePath");
            }
            var domainDirectory = Path.GetDirectoryName(domainAssemblyFilePath);
            if (domainDirectory == null)
            {
                throw new ArgumentException($"{domainAssemblyFilePath} is not a valid path", "domainAssemblyFilePath");
            }
            return domainDirectory;
        }

        /// <summary>
        /// Static so the delegate carries no FacadeController instance into the new domain;
        /// everything it needs arrives through GetData.
        /// </summary>
        public static void LoadAssemblyAndExecuteMain()
        {
            var args = (string[])AppDomain.CurrentDomain.GetData("args");
            var domainAssemblyFilePath = (string)AppDomain.CurrentDomain.GetData("assemblyFilePath");
            // fullName only feeds the type-not-found message.
            var domainFullName = (string)AppDomain.CurrentDomain.GetData("fullName");
            var domainFacadeTypeName = (string)AppDomain.CurrentDomain.GetData("facadeTypeName");
            LoadInfrastructureDll(GetDirectoryName(domainAssemblyFilePath));
            dynamic domainFacadeInstance = LoadFacadeInstance(domainAssemblyFilePath, domainFacadeTypeName, domainFullName);
            domainFacadeInstance.Main(args);
        }

        internal Tuple<string, object>[] BuildParameters(string[] args, string assemblyFilePath, string fullName, string facadeTypeName)
        {
            return new[]
            {
                new Tuple<string, object>("args", args),
                new Tuple<string, object>("assemblyFilePath", assemblyFilePath),
                new Tuple<string, object>("fullName", fullName),
                new Tuple<string, object>("facadeTypeName", facadeTypeName)
            };
        }

        public void ExecuteInSeparateAppDomain(string[] args)
        {
            AppDomainExtensions.ExecuteInSeparateAppDomain(
                BuildParameters(args, _facadeAssemblyModel.AssemblyFilePath,
                    _facadeAssemblyModel.Spec.GetType().FullName,
                    _facadeAssemblyModel.Spec.FacadeTypeName),
                LoadAssemblyAndExecuteMain);
        }
    }
}
