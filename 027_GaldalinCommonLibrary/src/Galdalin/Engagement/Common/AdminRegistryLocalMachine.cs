using System;
using System.IO;
using Microsoft.Win32;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.Engagement.Common;

namespace Galdalin.Engagement.Common
{
    /// <summary>
    /// Values are read once, by the static constructor, so registry changes made later in the
    /// process are not seen.
    /// </summary>
    public static class AdminRegistryLocalMachine
    {
        private const string NameAppPath = "AppPath";
        private const string NameSqlCxnName = "SqlCxnName";

        public static string AppPath { get; private set; }
        public static string SqlCxnName { get; private set; }
        public static string LocalDbServer { get; private set; }
        public static string SqlMachineName { get; private set; }
        public static string CommonPath  { get; private set; }
        public static string GaldalinEngagementPath { get; private set; }
        public static string GetAdminVersion { get; private set; }
        public static bool IsAdminWorkstationInstallation { get; private set; }
        public static bool IsFullAdminInstallation { get; private set; }

        /// <summary>
        /// Any failure in Read is traced and swallowed, so properties not yet assigned keep their
        /// defaults (null or false) instead of failing type initialization.
        /// </summary>
        static AdminRegistryLocalMachine ()
        {
            try
            {
                Read ();
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException (exception);
            }
        }

        private static void Read ()
        {
            DirectoryInfo adminPathInfo;

            try
            {
                using (RegistryKey registryKey = Registry.LocalMachine.OpenSubKey (RegKeys.ADMIN, false))
                {
                    if (registryKey != null)
                    {
                        // Determine where the Admin WorkstationInstallation is installed
                        AppPath = RegistryHelper.GetPathSafely(registryKey, NameAppPath, AppDomain.CurrentDomain.BaseDirectory);

                        SqlCxnName = RegistryHelper.GetStringSafely(registryKey, NameSqlCxnName, string.Empty);

                        // Gets the current installed Admin version number.
                        GetAdminVersion = registryKey.GetValue("InstallationVersion") != null
                            ? registryKey.GetValue("InstallationVersion").ToString()
                            : "Not installed";

                        // Is Admin WS installed?
                        IsAdminWorkstationInstallation = RegistryHelper.GetBoolSafely(registryKey, "WSInstalled", false);

                        // Is the full Admin product installed even a Server?
                        IsFullAdminInstallation = RegistryHelper.GetBoolSafely(registryKey, "FULLInstalled", false);
                        
                        registryKey.Close ();
                    }
                }

                // An empty SqlCxnName, including a missing key, falls back to this machine's name.
                LocalDbServer = !string.IsNullOrEmpty (SqlCxnName) ? SqlCxnName : Environment.MachineName;
                // "(local)" is compared case-insensitively through ToUpper and resolved to the
                // machine name, so SqlMachineName never holds that alias.
                SqlMachineName = string.IsNullOrEmpty(LocalDbServer) || LocalDbServer.ToUpper().Equals("(LOCAL)") ? Environment.MachineName : LocalDbServer;

                // If the key is missing, AppPath is still null here and this constructor throws;
                // the exception is traced and GaldalinEngagementPath and CommonPath stay null.
                adminPathInfo = new DirectoryInfo (AppPath);

                // A root AppPath such as "C:\" has no parent, so both paths stay null. Otherwise
                // "C:\Galdalin\Admin" gives "C:\Galdalin" and "C:\Galdalin\Common".
                if (adminPathInfo.Parent != null)
                {
                    GaldalinEngagementPath = adminPathInfo.Parent.FullName;

                    // Set the CommonPath below the Engagement folder root.
                    CommonPath = Path.Combine(GaldalinEngagementPath, "Common");
                }
            }
            finally
            {
                // Trace the values.
                GaldalinTrace.WriteLine (TraceLevel.MinimumDebug, "SqlCxnName: " + SqlCxnName);
                // Runs even after an exception, so the trace shows how far the read got.
                GaldalinTrace.WriteLine (TraceLevel.MinimumDebug, "AppPath: " + AppPath);               
            }
        }
    }
}
