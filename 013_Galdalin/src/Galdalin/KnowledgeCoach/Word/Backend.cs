/*
 * Loads a facade assembly from an install folder read from the registry, creates a single instance
 * of a type in it by reflection, hands it the document, actions pane and application objects, and
 * forwards the startup call to it. An AssemblyResolve handler registered before that first load
 * makes the facade's dependencies load from the same folder.
 */
using System;
using System.IO;
using System.Reflection;
using Microsoft.Win32;

namespace Galdalin.KnowledgeCoach.Word
{

    class Const
    {
        // assembly
        public static readonly string DLL_FACADE = "Galdalin.KnowledgeCoach.VstoFacade.dll";
        public static readonly string CLS_FacadeWord = "Galdalin.KnowledgeCoach.VstoFacade.FacadeWord";

        public static readonly string MTD_InternalStartup = "InternalStartup";
        public static readonly string PPT_WorkPaperDocument = "WorkPaperDocument";
        public static readonly string PPT_ActionsPane = "ActionsPane";
        public static readonly string PPT_ThisApplication = "ThisApplication";

        // -------------------------------------
        // Registry
        // -------------------------------------
        internal static string P_WM = null;
        /// <summary>
        /// Tries the WOW6432Node key first, then the native key, and throws if neither opens. The
        /// AppPath value is cached in P_WM, so the registry is read only on the first call.
        /// </summary>
        public static string WM
        {
            get
            {
                if (P_WM == null)
                {
                    RegistryKey rk = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\WOW6432Node\SelvaRenENGAGEMENT30\WM");
                    if (rk == null)
                        rk = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\SelvaRenENGAGEMENT30\WM");
                    if (rk == null)
                        throw new Exception("can not get Registry");
                    P_WM = rk.GetValue("AppPath").ToString();
                    rk.Dispose();
                }
                return P_WM;
            }
        }
    }

    class Backend
    {
        // -------------------------------------
        // Singleton Instance
        // -------------------------------------
        static object instance = null;
        /// <summary>
        /// Calls a public, parameterless instance method on the facade object. Instance() is called
        /// twice here, but after the first creation both calls return the same object.
        /// </summary>
        internal static void InternalStartup()
        {
            Instance().GetType().InvokeMember(Const.MTD_InternalStartup, BindingFlags.InvokeMethod | BindingFlags.Instance | BindingFlags.Public, null, Instance(), null);
        }

        private static object Instance()
        {
            if (instance == null)
            {
                // The handler is added before LoadFile so that references from the facade assembly
                // can be resolved from the WM folder.
                AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(AssemblyResolve);
                Type TP = Assembly.LoadFile(Path.Combine(Const.WM, Const.DLL_FACADE)).GetType(Const.CLS_FacadeWord);
                instance = Activator.CreateInstance(TP);
                // These properties are set only after construction, so the facade's constructor
                // cannot use them.
                TP.GetProperty(Const.PPT_WorkPaperDocument).SetValue(instance, Globals.WorkPaperDocument, null);
                TP.GetProperty(Const.PPT_ActionsPane).SetValue(instance, Globals.WorkPaperDocument.ActionsPane, null);
                TP.GetProperty(Const.PPT_ThisApplication).SetValue(instance, Globals.WorkPaperDocument.Application, null);
            }
            return instance;
        }

        private static Assembly AssemblyResolve(object sender, ResolveEventArgs args)
        {
            AssemblyName name = new AssemblyName(args.Name);
            string dll = name.Name;
            // Satellite resource requests whose culture name does not end in "neutral" are not
            // resolved here.
            if (dll.EndsWith(".resources") && !name.CultureName.EndsWith("neutral")) return null;
            dll = dll + ".dll";
            try
            {
                return Assembly.LoadFile(Path.Combine(Const.WM, dll));
            }
            catch (Exception)
            {
                // A failed load returns null so the runtime reports the resolve failure.
                return null;
            }
        }


    }

}
