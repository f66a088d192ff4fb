/*
 * Loads a facade assembly from the install folder, creates one instance of its Excel facade class
 * by reflection, gives it the workbook, actions pane and application, and then calls its startup
 * method. The instance is created on first use and kept in a static field. The assembly resolver
 * it registers looks for dependencies in the same folder.
 */
using Microsoft.Office.Tools.Excel;
using System;
using System.IO;
using System.Reflection;

namespace Galdalin.KnowledgeCoach.Excel
{
    class Backend
    {
        private static object instance = null;

        internal static void InternalStartup()
        {
            Instance().GetType().InvokeMember(Const.MTD_InternalStartup
                , BindingFlags.Public | BindingFlags.Instance | BindingFlags.InvokeMethod
                , null, Instance(), null);
        }

        private static object Instance()
        {
            if (instance == null)
            {
                // The resolver is registered before the facade is loaded, so the facade's
                // references are looked up in the install folder.
                AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(AssemblyResolve);

                Type dllClass = Assembly.LoadFile(Path.Combine(Const.WM, Const.DLL_FACADE))
                    .GetType(Const.CLS_FacadeExcel);
                instance = Activator.CreateInstance(dllClass);
                dllClass.GetProperty(Const.PPT_ThisWorkbook).SetValue(instance, Globals.ThisWorkbook);
                dllClass.GetProperty(Const.PPT_ActionsPane).SetValue(instance, Globals.ThisWorkbook.ActionsPane);
                dllClass.GetProperty(Const.PPT_ThisApplication).SetValue(instance, Globals.ThisWorkbook.ThisApplication);
            }
            return instance;
        }

        private static Assembly AssemblyResolve(object sender, ResolveEventArgs args)
        {
            AssemblyName argsName = new AssemblyName(args.Name);
            string name = argsName.Name;
            // Culture-specific resource assemblies return null, so the runtime handles them. Any
            // other name gets ".dll" appended; for example, "Foo" is loaded as "Foo.dll" from the
            // install folder.
            if (name.EndsWith(".resources") && !argsName.CultureName.EndsWith("neutral"))
            {
                return null;
            }
            else
            {
                name = name + ".dll";
            }
            try
            {
                return Assembly.LoadFile(Path.Combine(Const.WM, name));
            }
            catch (System.Exception)
            {
                // A failed load returns null so the runtime reports the resolve failure.
                return null;
            }
        }
    }
}
