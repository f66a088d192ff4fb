/*
 * Fetches a password by calling a proxy object by method name; the proxy is created by reflection
 * and cached in static fields. GetPassword loads the proxy and builds the shared argument array on
 * first use. It then puts the computer name into that array and invokes the proxy, returning
 * defaultValue on any exception. GetCommonAppPath finds a Common folder from the registry, and
 * GetAssemblyName reads a DLL identity there. LoadProxyDynamically loads the proxy assembly under
 * that identity with only its simple name changed.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Reflection;

namespace DBPassword
{
    public class DBPasswordManager
    {
        private const string LocalProxyAssemblyName = "Galdalin.Engagement.WcfServices.LocalProxy";
        private const string LocalProxyClassName = "WcfPwdMgrLocalProxy";
        private static string _handShake = "<HANDSHAKE_PLACEHOLDER>";
        /// <summary>
        /// Built by Initialize only after the proxy loads; slot 0 keeps _handShake and slot 1 is
        /// rewritten with the computer name on every GetPassword call.
        /// </summary>
        private static object[] _parameters;
        /// <summary>
        /// Stays null until a load succeeds, so each GetPassword call retries Initialize while it
        /// is null.
        /// </summary>
        private static object _localProxy;

        public static string GetPassword(string computerName = null, string defaultValue = "")
        {
            try
            {
                object ret = string.Empty;
                if (_localProxy == null)
                {
                    Initialize(ref _localProxy);
                }
                // If the first load failed, _parameters was never built and this assignment
                // throws, which the catch turns into defaultValue.
                _parameters[1] = string.IsNullOrEmpty(computerName) ? string.Empty : computerName;
                if (_localProxy != null)
                {
                    ret = _localProxy.GetType().InvokeMember("GetPassword", BindingFlags.InvokeMethod, null, _localProxy, _parameters);
                }
                // A null result from the proxy throws on ToString and so also ends in
                // defaultValue.
                return ret.ToString();
            }
            catch 
            {

            }
            return defaultValue;
        }

        private static void Initialize(ref object localProxy)
        {
            // Create Dynamic Instance
            LoadProxyDynamically(ref localProxy);
            _parameters = new object[2];
            _parameters[0] = _handShake;
            _parameters[1] = null;
        }

        private static void LoadProxyDynamically(ref object localProxy)
        {
            object instance = null;
            try
            {
                // Keeps the version, culture and public key token of the password-manager DLL and
                // swaps only the simple name, so the proxy is requested with that same identity; a
                // null from GetAssemblyName throws on the next line and is rethrown.
                AssemblyName assemblyName = GetAssemblyName();
                assemblyName.Name = LocalProxyAssemblyName;
                Assembly myAssembly = Assembly.Load(assemblyName);
                if (myAssembly != null)
                {
                    foreach (Type type in myAssembly.GetTypes())
                    {
                        if (type.Name.Trim().ToUpper() == LocalProxyClassName.ToUpper())
                        {
                            instance = Activator.CreateInstance(type);
                            if (instance != null)
                            {
                                localProxy = instance;
                                break;
                            }
                        }
                    }

                    if (instance == null)
                    {
                        throw new Exception("ERROR : Class not found in Assembly : WcfPwdMgrLocalProxy");
                    }
                }
                else
                {
                    throw new Exception("ERROR : Assembly not loaded : " + assemblyName);
                }
            }
            catch (Exception ex)
            {
                // Exceptions are swallowed only if a proxy was already assigned; otherwise they
                // reach Initialize and then GetPassword.
                if (localProxy == null)
                {
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Any error is shown in a message box and null is returned, and callers that set Name on
        /// the result then fail. An empty common path leaves only the file name, resolved against
        /// the current directory.
        /// </summary>
        public static AssemblyName GetAssemblyName()
        {
            try
            {
                string commonAppPath = GetCommonAppPath();
                string assemblyName = "Galdalin.Engagement.WcfServices.WcfPasswordManager.dll";
                return AssemblyName.GetAssemblyName(Path.Combine(commonAppPath, assemblyName));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Tries four keys in order and uses the first that opens, even if it lacks AppPath. It
        /// returns the sibling Common folder of AppPath, e.g. C:\Apps\Prod\WM gives
        /// C:\Apps\Prod\Common. It returns an empty string when no key opens or the folder is
        /// missing.
        /// </summary>
        public static string GetCommonAppPath()
        {
            string commonAppPath = string.Empty;
            RegistryKey subKey = Registry.LocalMachine.OpenSubKey(@"Software\SelvaRenENGAGEMENT30\WM");
            if (subKey == null)
            {
                // Check 64-Bit System
                subKey = Registry.LocalMachine.OpenSubKey(@"Software\Wow6432Node\SelvaRenENGAGEMENT30\WM");
            }
            if (subKey == null)
            {
                // Check Admin App on 32-Bit System
                subKey = Registry.LocalMachine.OpenSubKey(@"Software\SelvaRenENGAGEMENT30\Admin");
            }
            if (subKey == null)
            {
                // Check Admin App on 64-Bit System
                subKey = Registry.LocalMachine.OpenSubKey(@"Software\Wow6432Node\SelvaRenENGAGEMENT30\Admin");
            }
            if (subKey != null)
            {
                string appPath = subKey.GetValue("AppPath", string.Empty).ToString();
                if (Directory.Exists(appPath))
                {
                    commonAppPath = Directory.GetParent(appPath).FullName;
                    commonAppPath = Path.Combine(commonAppPath, "Common");
                }
            }
            return commonAppPath;
        }
    }
}
