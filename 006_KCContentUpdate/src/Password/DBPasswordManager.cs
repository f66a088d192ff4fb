/*
 * Fetches a database password through a proxy object created by reflection from an assembly
 * resolved via a Common folder beside the installation's AppPath. On its first call, GetPassword
 * runs Initialize, which loads the assembly, instantiates the first type whose name matches the
 * proxy class name, and builds a two-slot argument array. Later calls reuse the cached proxy and
 * array, overwriting only the computer-name slot. Any failure during loading or invocation makes
 * GetPassword return the caller's default value.
 */
using Microsoft.Win32;
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace Password
{
    public class DBPasswordManager
    {
        private const string LocalProxyAssemblyName = "Galdalin.Engagement.WcfServices.LocalProxy";
        private const string LocalProxyClassName = "WcfPwdMgrLocalProxy";
        static private string _handShake;
        static private object[] _parameters ;
        /// <summary>
        /// Cached proxy; it stays null after a failed load, so the next GetPassword call attempts
        /// the load again.
        /// </summary>
        static private object _localProxy = null;

        public static string GetPassword(string computerName = null, string defaultValue = "")
        {
            try
            {
                object password = string.Empty;

                if (_localProxy == null)
                {
                    Initialize(ref _localProxy);
                }

                // Slot 1 carries the computer name, with null or empty mapped to an empty string;
                // slot 0 keeps whatever Initialize stored there.
                _parameters[1] = string.IsNullOrEmpty(computerName) ? string.Empty : computerName;

                if (_localProxy != null)
                {
                    password = _localProxy.GetType().InvokeMember("GetPassword", BindingFlags.InvokeMethod, null, _localProxy, _parameters);
                }

                // If no proxy was loaded, the initial empty string is returned. A null result from
                // the proxy makes ToString throw, and the catch then returns defaultValue.
                return password.ToString();
            }
            catch (Exception exp)
            {
                return defaultValue;
            }

        }


        private static void Initialize(ref object localProxy)
        {
            LoadProxyDynamically(ref localProxy);
            _parameters = new object[2];
            _parameters[0] = _handShake;
            _parameters[1] = null;
        }

        private static void LoadProxyDynamically(ref object localProxy)
        {
            object newLocalProxy = null;
            try
            {
                AssemblyName assemblyName = GetAssemblyName();

                // Keeps the version, culture and public key token read from the password-manager
                // DLL's manifest but replaces the name. Assembly.Load then resolves the proxy
                // assembly by that full identity rather than by file path.
                assemblyName.Name = LocalProxyAssemblyName;

                Assembly dbPasswordManager = Assembly.Load(assemblyName);

                if (dbPasswordManager != (Assembly)null)
                {
                    Type[] types = dbPasswordManager.GetTypes();

                    foreach (Type type in types)
                    {
                        // The name match ignores case and surrounding whitespace; the first
                        // matching type that yields an instance is used.
                        if (type.Name.Trim().ToUpper() == LocalProxyClassName.ToUpper())
                        {
                            newLocalProxy = Activator.CreateInstance(type);

                            if (newLocalProxy != null)
                            {
                                localProxy = newLocalProxy;
                                break;
                            }
                        }
                    }


                    if (newLocalProxy == null)
                    {
                        Exception exception = new Exception("ERROR : Class not found in Assembly : WcfPwdMgrLocalProxy");
                        throw exception;
                    }
                }
                else
                {
                    Exception exception = new Exception(@"ERROR : Assembly not loaded : " + assemblyName);
                    throw exception;
                }
            }
            catch (Exception exp)
            {
                // Errors are rethrown only when no proxy was assigned through the ref argument;
                // GetPassword catches them and returns its default value.
                if (localProxy == null)
                {
                    throw exp;
                }
            }
        }

        private static AssemblyName GetAssemblyName()
        {
            string commonAppPath = GetCommonAppPath();
            string pwdMgrDll = "Galdalin.Engagement.WcfServices.WcfPasswordManager.dll";
            commonAppPath = Path.Combine(commonAppPath, pwdMgrDll);
            return AssemblyName.GetAssemblyName(commonAppPath);

        }

        /// <summary>
        /// Looks up AppPath under the WM key, then the Admin key, each in the native view before
        /// Wow6432Node, and returns the Common folder beside AppPath's directory; for example,
        /// AppPath C:\X\App gives C:\X\Common. Returns empty when no key is found or the folder
        /// does not exist. GetAssemblyName then combines an empty path with the DLL name, which
        /// resolves it against the current directory.
        /// </summary>
        private static string GetCommonAppPath()
        {
            string appPath = string.Empty;
            RegistryKey registryKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\SelvaRenENGAGEMENT30\WM");

            if (registryKey == null)
                registryKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\Wow6432Node\SelvaRenENGAGEMENT30\WM");

            if (registryKey == null)
                registryKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\SelvaRenENGAGEMENT30\Admin");

            if (registryKey == null)
                registryKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\Wow6432Node\SelvaRenENGAGEMENT30\Admin");

            if (registryKey != null)
            {
                string wmAppPath = registryKey.GetValue(@"AppPath", string.Empty).ToString();

                if (System.IO.Directory.Exists(wmAppPath))
                {
                    appPath = System.IO.Directory.GetParent(wmAppPath).FullName;
                    appPath = Path.Combine(appPath, @"Common");
                }
            }

            return appPath;
        }
    }
}
