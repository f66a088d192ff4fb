// ComHelper: named by the COM classes of 024 (and 002) in Galdalin.CommonLibrary.ComServer; declared nowhere in the
// tree. Registers a class as served by a local (out-of-process) server instead of the in-process one regasm
// writes. Added for 024.
using System;
using Microsoft.Win32;

namespace Galdalin.CommonLibrary.ComServer
{
    public static class ComHelper
    {
        public static void RegasmRegisterLocalServer(Type t, string serverPath)
        {
            using (var keyClsid = Registry.ClassesRoot.OpenSubKey(@"CLSID\" + t.GUID.ToString("B"), true))
            {
                keyClsid.DeleteSubKeyTree("InprocServer32", false);
                using (var subKey = keyClsid.CreateSubKey("LocalServer32"))
                    subKey.SetValue("", serverPath, RegistryValueKind.String);
            }
        }

        public static void RegasmUnregisterLocalServer(Type t)
        {
            Registry.ClassesRoot.DeleteSubKeyTree(@"CLSID\" + t.GUID.ToString("B"), false);
        }
    }
}
