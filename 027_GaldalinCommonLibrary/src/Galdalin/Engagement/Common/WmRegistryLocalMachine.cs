/*
 * Reads the application's settings once from a subkey of HKEY_LOCAL_MACHINE and exposes them as
 * static read-only properties. The static constructor calls Read, which fills the backing fields
 * through the private setters. Read also derives a SQL machine name from the local server value,
 * and derives the parent install folder and its Common folder from the application path. The
 * setters are private and Read runs only from the static constructor, so the values stay fixed for
 * the life of the application domain, and later registry changes are not seen. Most of the values
 * are written to the trace at startup, even when reading fails.
 */
#region Using Directives

using System;
using System.IO;
using Microsoft.Win32;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;

#endregion

namespace Galdalin.Engagement.Common
{
    [BugHandle]
    public static class WmRegistryLocalMachine
    {
        #region Constants

        /// <summary>
        /// Names of values read under the subkey. Several are also used as labels in the startup
        /// trace, so those labels match the value names exactly.
        /// </summary>
        private const string REGVALUE_APP_PATH = "AppPath";
        private const string REGVALUE_INSTALLATION_VERSION = "InstallationVersion";
        private const string REGVALUE_KC_INSTALLATION_VERSION = "KCInstallationVersion";
        private const string REGVALUE_DATABASE_PATH = "DatabasePath";
        private const string REGVALUE_FILE_PATH = "FilePath";
        private const string REGVALUE_LOCAL_DB_SERVER = "LocalDBServer";
        private const string REGVALUE_KT_TEMPLATES_PATH = "TorreZaWPTemplatesPath";
        private const string REGVALUE_WM_INSTALLED = "WMInstalled";
        private const string REGVALUE_WM_IS_CITRIX_SERVER = "WMCitrixInstalled";
        private const string REGVALUE_WM_LOCALE = "Locale";
        private const string REGVALUE_WM_PAUSE_EXCEL_ON_STARTUP = "PauseExcelOnStartup";
        private const string REGVALUE_WM_PAUSE_WORD_ON_STARTUP = "PauseWordOnStartup";

        /// <summary>
        /// Trace level passed with every startup trace line that Read writes.
        /// </summary>
        private const uint TRACE_LEVEL_STARTUP = 5;

        #endregion 

        #region Private Static Data

        private static string s_installationVersion;
        private static string s_installationVersionKc;
        private static string s_applicationPath;
        private static string s_databasePath;
        private static string s_workpapersPath;
        private static string s_localDBServer;
        /// <summary>
        /// Not read from the registry. It is derived from the local server value in Read.
        /// </summary>
        private static string s_SQLMachineName;
        private static string s_wmTemplatePath;
        /// <summary>
        /// The flags start false and keep that value when the subkey is absent, because Read then
        /// assigns nothing to them.
        /// </summary>
        private static bool s_wmInstalled = false;
        private static bool s_wmIsCitrixServer = false;
        private static string s_locale;
        private static bool s_pauseExcelOnStartup = false;
        private static bool s_pauseWordOnStartup = false;
        /// <summary>
        /// Set from the parent of the application path, not from a registry value.
        /// </summary>
        private static string s_commonPath;

        private static string s_knowledgeCoachPath;
        #endregion

        #region Static Constructor

        /// <summary>
        /// Runs once, before the first access to any member. An exception that escaped a static
        /// constructor would make every later access throw TypeInitializationException. Catching
        /// and tracing it here means a registry failure leaves the properties at their defaults
        /// instead.
        /// </summary>
        static WmRegistryLocalMachine()
        {
            try
            {
                Read();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        #endregion

        #region Public Properties

        public static string InstallationVersion
        {
            get => s_installationVersion;
            private set => s_installationVersion = value;
        }

        public static string KcInstallationVersion
        {
            get => s_installationVersionKc;
            private set => s_installationVersionKc = value;
        }
        public static string ApplicationPath
        {
            get => s_applicationPath;
            private set => s_applicationPath = value;
        }

        public static string DatabasePath
        {
            get => s_databasePath;
            private set => s_databasePath = value;
        }

        public static string WorkpapersPath
        {
            get => s_workpapersPath;
            private set => s_workpapersPath = value;
        }

        public static string LocalDBServer
        {
            get => s_localDBServer;
            private set => s_localDBServer = value;
        }
        public static string SqlMachineName
        {
            get => s_SQLMachineName;
            private set => s_SQLMachineName = value;
        }
        public static string KTTemplatesPath
        {
            get => s_wmTemplatePath;
            private set => s_wmTemplatePath = value;
        }

        public static bool IsWMInstalled
        {
            get => s_wmInstalled;
            private set => s_wmInstalled = value;
        }

        public static bool IsCitrixServer
        {
            get => s_wmIsCitrixServer;
            private set => s_wmIsCitrixServer = value;
        }

        public static string Locale
        {
            get => s_locale;
            private set => s_locale = value;
        }

        public static bool PauseExcelOnStartup
        {
            get => s_pauseExcelOnStartup;
            private set => s_pauseExcelOnStartup = value;
        }

        public static bool PauseWordOnStartup
        {
            get => s_pauseWordOnStartup;
            private set => s_pauseWordOnStartup = value;
        }

        /// <summary>
        /// Not cached here: each access reads the other class's value.
        /// </summary>
        public static string AdminApplicationPath => AdminRegistryLocalMachine.AppPath;

        public static string CommonPath
        {
            get => s_commonPath;
            private set => s_commonPath = value;
        }

        public static string GaldalinEngagementPath
        {
            get => s_knowledgeCoachPath;
            private set => s_knowledgeCoachPath = value;
        }
        #endregion

        #region Private Members

        [ExcludeFromCoverage("Windows registry calls")]
        [CatchAndLog("Problem reading wmregistrylocalmachine.")]
        private static void Read()
        {
            try
            {
                // OpenSubKey returns null when the subkey does not exist, which the null check
                // below handles. The using block disposes the key on every path.
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(RegKeys.WM))
                {
                    if (key != null)
                    {
                        InstallationVersion = key.GetStringSafely(REGVALUE_INSTALLATION_VERSION);
                        KcInstallationVersion = key.GetStringSafely(REGVALUE_KC_INSTALLATION_VERSION);
                        // Unlike the other path reads, this one is given the application domain's
                        // base directory as its second argument.
                        ApplicationPath = key.GetPathSafely(REGVALUE_APP_PATH, AppDomain.CurrentDomain.BaseDirectory);
                        DatabasePath = key.GetPathSafely(REGVALUE_DATABASE_PATH);
                        WorkpapersPath = key.GetPathSafely(REGVALUE_FILE_PATH);
                        LocalDBServer = key.GetStringSafely(REGVALUE_LOCAL_DB_SERVER);
                        // An empty or null server, or "(local)" in any letter case, maps to this
                        // computer's name. Any other value, for example SRV01\SQL, is kept
                        // unchanged. ToUpper makes "(Local)" and "(LOCAL)" compare equal.
                        SqlMachineName = String.IsNullOrEmpty(LocalDBServer) || LocalDBServer.ToUpper().Equals("(LOCAL)") ? System.Environment.MachineName : LocalDBServer; 
                        KTTemplatesPath = key.GetPathSafely(REGVALUE_KT_TEMPLATES_PATH);
                        IsWMInstalled = key.GetBoolSafely(REGVALUE_WM_INSTALLED);
                        IsCitrixServer = key.GetBoolSafely(REGVALUE_WM_IS_CITRIX_SERVER);
                        Locale = key.GetStringSafely(REGVALUE_WM_LOCALE);
                        PauseExcelOnStartup = key.GetBoolSafely(REGVALUE_WM_PAUSE_EXCEL_ON_STARTUP);
                        PauseWordOnStartup = key.GetBoolSafely(REGVALUE_WM_PAUSE_WORD_ON_STARTUP);

                        key.Close();
                    }
                }
                // This runs even when the key is missing; ApplicationPath is then null and the
                // DirectoryInfo constructor throws, leaving CommonPath and GaldalinEngagementPath
                // null.
                DirectoryInfo di = new DirectoryInfo(ApplicationPath);
                // Parent is null when ApplicationPath is a drive root such as C:\, and both
                // derived paths then stay null. For C:\Apps\Galdalin\WM, the install folder
                // becomes C:\Apps\Galdalin and CommonPath becomes C:\Apps\Galdalin\Common.
                if(di.Parent!=null)
                {
                    GaldalinEngagementPath = di.Parent.FullName;
                    CommonPath = Path.Combine(GaldalinEngagementPath, "Common");
                }
            }
            finally
            {
                // Runs whether or not the block above threw, so a failed read still traces
                // whatever was set before the failure. Null strings concatenate as empty text, and
                // flags never assigned show False. Any exception still propagates afterward to the
                // static constructor.
                GaldalinTrace.WriteLine(TRACE_LEVEL_STARTUP, "InstallationVersion: " + InstallationVersion);
                GaldalinTrace.WriteLine(TRACE_LEVEL_STARTUP, "AppPath: " + ApplicationPath);
                GaldalinTrace.WriteLine(TRACE_LEVEL_STARTUP, "DatabasePath: " + DatabasePath);
                GaldalinTrace.WriteLine(TRACE_LEVEL_STARTUP, "FilePath: " + WorkpapersPath);
                GaldalinTrace.WriteLine(TRACE_LEVEL_STARTUP, "LocalDBServer: " + LocalDBServer);
                GaldalinTrace.WriteLine(TRACE_LEVEL_STARTUP, "TorreZaWPTemplatesPath: " + KTTemplatesPath);
                GaldalinTrace.WriteLine(TRACE_LEVEL_STARTUP, $"{REGVALUE_WM_INSTALLED}: {IsWMInstalled}");
                GaldalinTrace.WriteLine(TRACE_LEVEL_STARTUP, $"{REGVALUE_WM_IS_CITRIX_SERVER}: {IsCitrixServer}");
                GaldalinTrace.WriteLine(TRACE_LEVEL_STARTUP, "Locale: " + Locale);
                GaldalinTrace.WriteLine(TRACE_LEVEL_STARTUP, $"{REGVALUE_WM_PAUSE_EXCEL_ON_STARTUP}: {PauseExcelOnStartup}");
                GaldalinTrace.WriteLine(TRACE_LEVEL_STARTUP, $"{REGVALUE_WM_PAUSE_WORD_ON_STARTUP}: {PauseWordOnStartup}");
            }
        }

        #endregion 
    }
}
