using System;
using System.IO;
using System.Reflection;

namespace Galdalin.KnowledgeCoach.WordAddin
{
    /// <summary>
    /// Hold a number of constants.
    /// </summary>
    class Const
    {
        /// <summary>
        /// The file name of the backend DLL.
        /// </summary>
        public static readonly string DLL_FACADE = "Galdalin.KnowledgeCoach.VstoFacade.dll";
        /// <summary>
        /// The name (including namespace) of the entry class for assembly loading.
        /// </summary>
        public static readonly string CLS_FacadeWordAddin = "Galdalin.KnowledgeCoach.VstoFacade.FacadeWordAddin";
        /// <summary>
        /// Various method names.
        /// </summary>
        public static readonly string MTD_RequestComAddInAutomationService = "RequestComAddInAutomationService";
        /// <summary>
        /// These member names must match the public members of the entry class exactly, because
        /// they are bound by name at run time and are not checked at compile time.
        /// </summary>
        public static readonly string MTD_InternalStartup = "InternalStartup";
        /// <summary>
        /// Various property names.
        /// </summary>
        public static readonly string PPT_ThisAddin = "ThisAddin";
        public static readonly string PPT_CustomTaskPanes = "CustomTaskPanes";
        public static readonly string PPT_VstoSmartTags = "VstoSmartTags";
        public static readonly string PPT_Application = "Application";
        /// <summary>
        /// Path to Word add-in modules. To be retrieved from Registry.
        /// Cached in P_WM.
        /// </summary>
        public static string WM
        {
            get
            {
                // The registry is read only on the first call. The path is then kept in P_WM for
                // the rest of the process.
                if (P_WM == null)
                {
                    // Check the WOW6432Node key first.
                    var r = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\WOW6432Node\SelvaRenENGAGEMENT30\WM");
                    // A 32-bit product install on 64-bit Windows writes under WOW6432Node, so that
                    // key is tried first and the native key is the fallback.
                    if (r == null)
                        r = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\SelvaRenENGAGEMENT30\WM");
                    // Without either key the back-end path cannot be built, so startup stops here
                    // with an exception.
                    if (r == null)
                        throw new Exception("can not get Registry");
                    P_WM = r.GetValue("AppPath").ToString();
                    r.Dispose();
                }
                return P_WM;
            }
        }
        /// <summary>
        /// The actual cached value of the above property.
        /// The property can do the initialisation upon demand.
        /// </summary>
        internal static string P_WM = null;
    }

    /// <summary>
    /// Singleton to handle exclusively the loading and calling of the backend DLL.
    /// </summary>
    class Backend
    {
        /// <summary>
        /// An object instance of the backend DLL entry class.
        /// </summary>
        private static object instance;

        /// <summary>
        /// Call the method RequestComAddInAutomationService() of the backend DLL entry class.
        /// </summary>
        /// <returns> value of the method call </returns>
        internal static object RequestComAddInAutomationService()
        {
            // Instance() loads and wires the back-end on first use, so this call can also be the
            // one that reads the registry and loads the DLL.
            return Instance().GetType().InvokeMember(Const.MTD_RequestComAddInAutomationService,
              BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod,
              null, Instance(), null);
        }

        /// <summary>
        /// Call the method InternalStartup() of the backend DLL entry class.
        /// </summary>
        internal static void InternalStartup()
        {
            // Calls made before the host add-in is ready would hand the back-end incomplete
            // objects, since Instance() copies them from Globals.KCAddIn.
            Instance().GetType().InvokeMember(Const.MTD_InternalStartup,
              BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod,
              null, Instance(), null);
        }

        /// <summary>
        /// Perform the DLL loading and also complete the initialisation.
        /// </summary>
        /// <returns> the backend entry class instance </returns>
        private static object Instance()
        {
            // The instance is created once and reused, so the back-end assembly is loaded only
            // once per process.
            if (instance == null)
            {
                // The DLL is taken from the registered product folder, so the loader must be able
                // to read the registry before anything else happens.
                var path = Path.Combine(Const.WM, Const.DLL_FACADE);
                // Load the assembly at run-time.
                var assembly = Assembly.LoadFile(path);
                // Get the required class.
                var type = assembly.GetType(Const.CLS_FacadeWordAddin);
                // Create an instance of the entry class.
                instance = Activator.CreateInstance(type);
                // Initialize the ThisAddin property of the instance.
                // Wire-up a few other properties.
                type.GetProperty(Const.PPT_ThisAddin).SetValue(instance, Galdalin.KnowledgeCoach.WordAddIn.Globals.KCAddIn);
                // The task panes, smart tags and application are passed as separate properties
                // taken from the same host add-in that was set as ThisAddin.
                type.GetProperty(Const.PPT_CustomTaskPanes).SetValue(instance, Galdalin.KnowledgeCoach.WordAddIn.Globals.KCAddIn.CustomTaskPanes);
                type.GetProperty(Const.PPT_VstoSmartTags).SetValue(instance, Galdalin.KnowledgeCoach.WordAddIn.Globals.KCAddIn.VstoSmartTags);
                type.GetProperty(Const.PPT_Application).SetValue(instance, Galdalin.KnowledgeCoach.WordAddIn.Globals.KCAddIn.Application);
            }

            return instance;
        }
    }
}
