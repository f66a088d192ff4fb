// The knowledge-coach object factory: callers (041, 036, 073, 086, 104, 143, 154, ...) ask
// Galdalin.KnowledgeCoach.Interface.Factory for the configuration and for the implementations of this part's
// interfaces; declared nowhere in the tree. Implementations are named by the configuration's <assembly> entries
// (KCAssemblyInfo: key, dllname, classname, issingleton, read by IConfiguration.ReadConfig) or, for the panes and
// title extensions, by the title version data; they are loaded from the application folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.KnowledgeCoach.Interface
{
    public static partial class Factory
    {
        /// <summary>The configuration implementation (part 149), the one class not named by the configuration.</summary>
        private const string ConfigurationAssemblyName = "Galdalin.KnowledgeCoach.Configuration.dll";
        private const string ConfigurationClassName = "Galdalin.KnowledgeCoach.Configuration.AppConfig";

        private static readonly object m_Lock = new object();
        private static IConfiguration m_Configuration;
        private static readonly Dictionary<string, object> m_Singletons = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// The configuration, created and read once.
        /// </summary>
        public static IConfiguration GetConfiguration()
        {
            lock (m_Lock)
            {
                if (m_Configuration == null)
                {
                    IConfiguration configuration = (IConfiguration)CreateObject(ConfigurationAssemblyName, ConfigurationClassName);
                    configuration.ReadConfig();
                    m_Configuration = configuration;
                }
                return m_Configuration;
            }
        }

        public static IResouceHelper GetResourceHelper()
        {
            return (IResouceHelper)GetConfiguredObject("ResourceHelper");
        }

        public static ILicenceCheck GetLicenceCheck()
        {
            return (ILicenceCheck)GetConfiguredObject("LicenceCheck");
        }

        public static IContentLibrary GetContentLibary()
        {
            return (IContentLibrary)GetConfiguredObject("ContentLibrary");
        }

        public static IPersistentBinderDataStore GetPersistentBinderDataStore()
        {
            return (IPersistentBinderDataStore)GetConfiguredObject("PersistentBinderDataStore");
        }

        public static IDLLCompiler GetDLLCompiler()
        {
            return (IDLLCompiler)GetConfiguredObject("DLLCompiler");
        }

        /// <summary>
        /// The workpaper manager of one render type; the key is the render type's name (Word, Excel).
        /// </summary>
        public static IWorkpaperManager GetEditorManager(string workpaperRenderType)
        {
            return (IWorkpaperManager)GetConfiguredObject(workpaperRenderType);
        }

        public static IProgramStepPaneHelper GetProgramStepPaneObject(string assemblyName, string className)
        {
            return (IProgramStepPaneHelper)CreateObject(assemblyName, className);
        }

        public static IRiskPaneHelper GetRiskPaneObject(string assemblyName, string className)
        {
            return (IRiskPaneHelper)CreateObject(assemblyName, className);
        }

        public static ITipPaneHelper GetTipPaneObject(string assemblyName, string className)
        {
            return (ITipPaneHelper)CreateObject(assemblyName, className);
        }

        public static IDiagnosticPaneHelper GetDiagnosticPaneObject(string assemblyName, string className)
        {
            return (IDiagnosticPaneHelper)CreateObject(assemblyName, className);
        }

        public static ICustomPSLPaneHelper GetCustomPSLPaneObject(string assemblyName, string className)
        {
            return (ICustomPSLPaneHelper)CreateObject(assemblyName, className);
        }

        /// <summary>
        /// The title extension in the given extension DLL: its first public class that implements
        /// IKnowledgeCoachTitleExtension.
        /// </summary>
        public static IKnowledgeCoachTitleExtension GetExtensionObject(string extensionDLL)
        {
            Assembly assembly = LoadAssembly(extensionDLL);
            Type type = assembly.GetExportedTypes().FirstOrDefault(t => t.IsClass && !t.IsAbstract && typeof(IKnowledgeCoachTitleExtension).IsAssignableFrom(t));
            return type == null ? null : (IKnowledgeCoachTitleExtension)Activator.CreateInstance(type);
        }

        /// <summary>
        /// The object the configuration names under the key, or null when it names none. A singleton entry is
        /// created once and then handed out again.
        /// </summary>
        private static object GetConfiguredObject(string key)
        {
            KCAssemblyInfo assemblyInfo = GetConfiguration().GetAssemblyInfo(key);
            if (assemblyInfo == null)
            {
                GaldalinTrace.WriteLine("Factory: no assembly configured for key " + key);
                return null;
            }

            if (!assemblyInfo.Singleton)
            {
                return CreateObject(assemblyInfo.AssemblyName, assemblyInfo.ClassName);
            }

            lock (m_Lock)
            {
                object instance;
                if (!m_Singletons.TryGetValue(key, out instance))
                {
                    instance = CreateObject(assemblyInfo.AssemblyName, assemblyInfo.ClassName);
                    m_Singletons[key] = instance;
                }
                return instance;
            }
        }

        /// <summary>
        /// The class is named in full or, as the title version data's pane defaults do (e.g. "TipControl"), by its
        /// name alone: then the assembly's public class of that name.
        /// </summary>
        private static object CreateObject(string assemblyName, string className)
        {
            Assembly assembly = LoadAssembly(assemblyName);
            Type type = assembly.GetType(className, false, true)
                ?? assembly.GetExportedTypes().FirstOrDefault(t => t.Name.Equals(className, StringComparison.OrdinalIgnoreCase))
                ?? assembly.GetType(className, true, true);
            return Activator.CreateInstance(type);
        }

        /// <summary>
        /// Loads an assembly by file name (".dll" added when the name has no extension) from the application
        /// folder, or from the given path when it is rooted.
        /// </summary>
        private static Assembly LoadAssembly(string assemblyName)
        {
            string fileName = assemblyName.Trim();
            string extension = Path.GetExtension(fileName);
            if (!extension.Equals(".dll", StringComparison.OrdinalIgnoreCase) && !extension.Equals(".exe", StringComparison.OrdinalIgnoreCase))
            {
                fileName += ".dll";
            }
            string path = Path.IsPathRooted(fileName) ? fileName : Path.Combine(GetAssemblyFolder(), fileName);
            return Assembly.LoadFrom(path);
        }

        /// <summary>
        /// The application folder (CommonFunctions.GetAppPath); the folder of this assembly when that is empty.
        /// </summary>
        private static string GetAssemblyFolder()
        {
            string appPath = CommonFunctions.GetAppPath();
            if (string.IsNullOrEmpty(appPath) || !Directory.Exists(appPath))
            {
                appPath = Path.GetDirectoryName(typeof(Factory).Assembly.Location);
            }
            return appPath;
        }
    }
}
