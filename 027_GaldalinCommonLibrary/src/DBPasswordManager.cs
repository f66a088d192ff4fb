/*
 * Fetches a database password by loading a proxy class through reflection from a sibling assembly
 * and invoking its GetPassword member by name. The first call runs Initialize, which stores a
 * handshake string, the proxy instance and a two-slot argument array in static fields that every
 * later call reuses. Each call writes the computer name into the second slot before invoking. All
 * exceptions are swallowed: the caller gets an empty string when no proxy exists and null when
 * something throws.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.CommonLibrary
{
    [Guid("409B1AFE-2F7D-4D5C-A853-151D5E6DBF8F")]
    public class DBPasswordManager
    {
        private const string LocalProxyAssemblyName = "Galdalin.Engagement.WcfServices.LocalProxy";
        private const string LocalProxyClassName = "WcfPwdMgrLocalProxy";
        private static string _handShake;
        private static object[] _parameters;
        private static object _localProxy;

        /// <summary>
        ///     Gets the password.
        /// </summary>
        /// <param name="computerName">Name of the computer.</param>
        public static string GetPassword(string computerName = null)
        {
            string password = null;
            try
            {
                // Starts as an empty string, so the method returns "" rather than null when no
                // proxy could be created.
                object dbPassword = string.Empty;

                // Loading is retried on every call for as long as the proxy is still null, not
                // only on the first call.
                if (_localProxy == null)
                {
                    Initialize(ref _localProxy);
                }

                // Slot 0 holds the handshake set in Initialize. If loading threw on the first
                // attempt, the array was never created, so this line throws and the method returns
                // null.
                _parameters[1] = string.IsNullOrEmpty(computerName) ? string.Empty : computerName;

                if (_localProxy != null)
                {
                    dbPassword = _localProxy.GetType().InvokeMember
                        (
                            "GetPassword", BindingFlags.InvokeMethod, null, _localProxy, _parameters
                            );
                }

                // A null result from the proxy makes ToString throw, and the empty catch turns
                // that into a null return.
                password = dbPassword.ToString();
            }

            catch (Exception)
            {
            }
            return password;
        }

        /// <summary>
        /// The handshake is computed before the proxy load, but the argument array is built only
        /// after the load returns. A throw during the load therefore leaves _parameters as it was
        /// before.
        /// </summary>
        private static void Initialize(ref object localProxy)
        {
            try
            {
                _handShake = new StringObfuscator().GetHandshake();
                LoadProxyDynamically(ref localProxy);
                _parameters = new object[2];
                _parameters[0] = _handShake;
                _parameters[1] = null;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The assembly name copies this library's full name and replaces only the simple name, so
        /// version, culture and public key token must match this assembly's.
        /// </summary>
        private static void LoadProxyDynamically(ref object localProxy)
        {
            using (var timer = new FunctionTimer(5u, null))
            {
                object proxyAssembly = null;
                try
                {
                    var asmName = new AssemblyName(Assembly.GetExecutingAssembly().FullName)
                    {
                        Name = LocalProxyAssemblyName
                    };

                    Assembly galdalinCommonLibrary = Assembly.Load(asmName);
                    GaldalinTrace.WriteLine(5u,
                        "===< Loaded Assembly: " +
                        (galdalinCommonLibrary != null ? galdalinCommonLibrary.FullName : "assembly was null") +
                        " >===");

                    if (galdalinCommonLibrary != null)
                    {
                        Type[] refTypes = galdalinCommonLibrary.GetTypes();
                        foreach (Type type in refTypes)
                        {
                            // Matches the type's trimmed name against the class name, ignoring
                            // case, and creates the first match through its parameterless
                            // constructor.
                            if (type.Name.Trim().ToUpper() != LocalProxyClassName.ToUpper()) continue;

                            proxyAssembly = Activator.CreateInstance(type);
                            if (proxyAssembly == null) continue;

                            localProxy = proxyAssembly;
                            break;
                        }

                        if (proxyAssembly == null)
                        {
                            GaldalinTrace.WriteLine("ERROR : Class not found in Assembly : " + LocalProxyClassName);
                        }
                    }
                    else
                    {
                        GaldalinTrace.WriteLine("ERROR : Assembly not loaded : " + asmName);
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);

                    // Rethrows only when no proxy was obtained. Initialize then swallows the
                    // rethrown exception.
                    if (localProxy == null)
                        throw;
                }
            }
        }
    }
}
