using System;
using System.Reflection;
using System.Reflection.Emit;

// WPF's Window, which Mono lacks: a bare Window in a made-up PresentationFramework lets a class that holds a WPF window
// load (nothing opens the window). The VstoFacade tests compile this file too.
internal static class BareWpfWindow
{
    public static void Supply()
    {
        AppDomain.CurrentDomain.AssemblyResolve += (s, e) =>
        {
            if (!e.Name.StartsWith("PresentationFramework,"))
                return null;
            var wpf = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName(e.Name), AssemblyBuilderAccess.Run);
            wpf.DefineDynamicModule("PresentationFramework").DefineType("System.Windows.Window", TypeAttributes.Public).CreateType();
            return wpf;
        };
    }
}
