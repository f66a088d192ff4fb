/*
 * Collects static helpers for the installer: registry readers for the engagement product settings,
 * tolerant string-to-value parsers, a shared in-memory text log, SQL Server connection string
 * builders, and a few process and file-name utilities. Every registry reader looks first under
 * SOFTWARE\WOW6432Node and falls back to SOFTWARE. Most then read a value from the
 * SelvaRenENGAGEMENT30\WM subkey. Several results are cached in private static fields after the
 * first non-empty read, so later registry changes are not seen while the process runs. Every
 * connection string builder calls GetLocalDBServerPath, so that registry value decides which SQL
 * Server instance all database code reaches.
 */
namespace Galdalin.KnowledgeCoach.TitleInstall
{
    using DBPassword;
    using Microsoft.Win32;
    using System;
    using System.Data.SqlClient;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Text;
    using System.Windows.Forms;


    public static class CommonFunctions
    {
        /// <summary>
        /// Holds the AppPath registry value cached by GetAppPath; empty means it has not been found
        /// yet.
        /// </summary>
        private static string m_LocalDBPath = string.Empty;

        /// <summary>
        /// Cached LocalDBServer value. It stays empty, and the registry is read again on every
        /// call, while the key or value is missing.
        /// </summary>
        private static string m_LocalDBServer = string.Empty;

        /// <summary>
        /// Cached KCInstallationVersion value, following the same empty-means-reread rule.
        /// </summary>
        private static string m_KCVersion = string.Empty;

        /// <summary>
        /// Cached TitleInstall folder path built by GetCommonPath.
        /// </summary>
        private static string m_CommonPath = string.Empty;

        /// <summary>
        /// Process-wide log buffer filled by AppendLog and read by GetLog until ClearLog empties
        /// it.
        /// </summary>
        private static StringBuilder m_Log = new StringBuilder();

        /// <summary>
        /// Gets the local database server path.
        /// </summary>
        public static string GetLocalDBServerPath()
        {
            // A registry value that exists but is empty becomes "(local)", while a missing key or
            // value leaves the result empty. The connection builders send both cases to the local
            // PROFXENGAGEMENT instance, and GetLfrGuidForStaffGuid treats both as the machine
            // name.
            if (string.IsNullOrEmpty(m_LocalDBServer))
            {
                // OpenSubKey returns null for a missing key, and that null is what triggers the
                // fallback to SOFTWARE.
                RegistryKey rsbWOW = Registry.LocalMachine.OpenSubKey("SOFTWARE\\WOW6432Node");
                if (rsbWOW == null)
                {
                    rsbWOW = Registry.LocalMachine.OpenSubKey("SOFTWARE");
                }

                if (rsbWOW != null)
                {
                    RegistryKey rs = rsbWOW.OpenSubKey("SelvaRenENGAGEMENT30\\WM");

                    if (rs != null)
                    {
                        Object localDBServer = rs.GetValue("LocalDBServer");
                        if (localDBServer != null)
                        {
                            m_LocalDBServer = localDBServer.ToString();
                            if (string.IsNullOrEmpty(m_LocalDBServer))
                            {
                                m_LocalDBServer = "(local)";
                            }
                        }
                    }
                }
            }

            return m_LocalDBServer;
        }

        /// <summary>
        /// Gets the kinowledge coach installation version.
        /// </summary>
        public static string GetKCInstalledVersion()
        {
            // Cached only once a non-null value is found; the cache stores the registry value's
            // string form.
            if (string.IsNullOrEmpty(m_KCVersion))
            {
                RegistryKey rsbWOW = Registry.LocalMachine.OpenSubKey("SOFTWARE\\WOW6432Node");
                if (rsbWOW == null)
                {
                    rsbWOW = Registry.LocalMachine.OpenSubKey("SOFTWARE");
                }

                if (rsbWOW != null)
                {
                    RegistryKey rs = rsbWOW.OpenSubKey("SelvaRenENGAGEMENT30\\WM");

                    if (rs != null)
                    {
                        Object value = rs.GetValue("KCInstallationVersion");
                        if (value != null)
                        {
                            m_KCVersion = value.ToString();
                        }
                    }
                }
            }

            return m_KCVersion;
        }

        /// <summary>
        /// Gets the application path.
        /// </summary>
        public static string GetAppPath()
        {
            if (string.IsNullOrEmpty(m_LocalDBPath))
            {
                RegistryKey rsbWOW = Registry.LocalMachine.OpenSubKey("SOFTWARE\\WOW6432Node");
                if (rsbWOW == null)
                {
                    rsbWOW = Registry.LocalMachine.OpenSubKey("SOFTWARE");
                }

                if (rsbWOW != null)
                {
                    RegistryKey rs = rsbWOW.OpenSubKey("SelvaRenENGAGEMENT30\\WM");

                    if (rs != null)
                    {
                        Object appPath = rs.GetValue("AppPath");
                        if (appPath != null)
                        {
                            m_LocalDBPath = appPath.ToString();
                        }
                    }
                }
            }

            return m_LocalDBPath;
        }

        /// <summary>
        /// Determines whether [is support enabled].
        /// </summary>
        /// <returns>
        ///   <c>true</c> if [is support enabled]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsSupportEnabled()
        {
            // Not cached, so each call reads the registry again; a missing key or value means
            // false.
            RegistryKey rsbWOW = Registry.LocalMachine.OpenSubKey("SOFTWARE\\WOW6432Node");
            if (rsbWOW == null)
            {
                rsbWOW = Registry.LocalMachine.OpenSubKey("SOFTWARE");
            }

            if (rsbWOW != null)
            {
                RegistryKey rs = rsbWOW.OpenSubKey("SelvaRenENGAGEMENT30\\WM");

                if (rs != null)
                {
                    Object retVal = rs.GetValue("SupportEnabled");
                    if (retVal != null)
                    {
                        return GetBoolSafely(retVal.ToString());
                    }
                }
            }

            return false;
        }
        
        /// <summary>
        /// Gets the bool safely.
        /// </summary>
        /// <param name="valueString">The value string.</param>
        /// <param name="defaultValue">if set to <c>true</c> [default value].</param>
        public static bool GetBoolSafely(this string valueString, bool defaultValue = false)
        {
            // Checks "1" and "0" first, then the Boolean.TrueString and FalseString spellings,
            // then Boolean.TryParse, which also accepts any casing and surrounding white space.
            // For example, "yes" matches none of these and yields defaultValue. Any exception also
            // falls back to defaultValue.
            try
            {
                bool copiedValue = false;
                if (valueString.IsStringEqual("1"))
                {
                    return true;
                }

                if (valueString.IsStringEqual("0"))
                {
                    return false;
                }

                if (valueString.IsStringEqual(Boolean.TrueString))
                {
                    return true;
                }

                if (valueString.IsStringEqual(Boolean.FalseString))
                {
                    return false;
                }

                if (Boolean.TryParse(valueString, out copiedValue))
                {
                    return copiedValue;
                }
            }
            catch
            {

            }

            return defaultValue;
        }

        /// <summary>
        /// Gets the int safely.
        /// </summary>
        /// <param name="valueString">The value string.</param>
        /// <param name="defaultValue">The default value.</param>
        public static int GetIntSafely(this string valueString, int defaultValue = 0)
        {
            // Int32.TryParse uses integer style with the current culture. "42" gives 42, while
            // "4.2", "" or null give defaultValue; GetRights relies on this with a default of -1.
            try
            {
                int copiedValue = 0;
                if (Int32.TryParse(valueString, out copiedValue))
                {
                    return copiedValue;
                }
            }
            catch
            {

            }

            return defaultValue;
        }

        /// <summary>
        /// Gets the date time safely.
        /// </summary>
        /// <param name="valueString">The value string.</param>
        public static DateTime GetDateTimeSafely(string valueString)
        {
            // TryParse overwrites the DateTime.Now starting value even when it fails, so a string
            // that does not parse returns DateTime.MinValue.
            try
            {
                DateTime copiedValue = DateTime.Now;
                if (DateTime.TryParse(valueString, out copiedValue))
                {
                    return copiedValue;
                }
            }
            catch
            {

            }

            return DateTime.MinValue;
        }

        /// <summary>
        /// Clears the log.
        /// </summary>
        public static void ClearLog()
        {
            m_Log.Clear();
        }

        /// <summary>
        /// Gets the log.
        /// </summary>
        public static string GetLog()
        {
            return m_Log.ToString();
        }

        /// <summary>
        /// Appends the log.
        /// </summary>
        /// <param name="logItems">The log items.</param>
        public static void AppendLog(params string[] logItems)
        {
            // Each item is followed by a space and the entry ends with Environment.NewLine. So
            // AppendLog("Error", "x") appends "Error x " plus a line break, and with no items only
            // the line break is added.
            string appendString = string.Empty;
            foreach (string log in logItems)
            {
                appendString += log + " ";
            }
            appendString += Environment.NewLine;

            m_Log.Append(appendString);
        }

        /// <summary>
        /// Gets the content version check.
        /// </summary>
        /// <param name="defaultVal">if set to <c>true</c> [default value].</param>
        public static bool GetContentVersionCheck(bool defaultVal)
        {
            // Both keys are disposed in finally. A registry exception is logged rather than
            // thrown, and every failure or missing-value case returns defaultVal.
            RegistryKey rsbWOW = null;
            RegistryKey rs = null;
            try
            {
                rsbWOW = Registry.LocalMachine.OpenSubKey(@"Software\WOW6432Node");
                if (rsbWOW == null)
                {
                    rsbWOW = Registry.LocalMachine.OpenSubKey(@"Software");
                }

                if (rsbWOW != null)
                {
                    rs = rsbWOW.OpenSubKey(@"SelvaRenENGAGEMENT30\WM");
                    if (rs != null)
                    {
                        Object cv = rs.GetValue("ContentVersionCheck");
                        if (cv == null)
                        {
                            return defaultVal;
                        }

                        // A present value goes through GetBoolSafely with the same default, so an
                        // unparseable string also gives defaultVal.
                        return CommonFunctions.GetBoolSafely(cv.ToString(), defaultVal);
                    }
                }
            }
            catch (Exception e)
            {
                CommonFunctions.AppendLog(e.Message);
            }
            finally
            {
                if (rs != null)
                {
                    rs.Close();
                    rs.Dispose();
                }
                if (rsbWOW != null)
                {
                    rsbWOW.Close();
                    rsbWOW.Dispose();
                }
            }
            return defaultVal;
        }

        /// <summary>
        /// Gets the common path.
        /// </summary>
        public static string GetCommonPath(string defaultVal = "")
        {
            if (string.IsNullOrEmpty(m_CommonPath))
            {
                RegistryKey rsbWOW = null;
                RegistryKey rs = null;
                // The temp folder is used only when the SelvaRenENGAGEMENT30 key exists but has no
                // PfxsdPath value. This method reads that parent key, not its WM subkey.
                if (string.IsNullOrEmpty(defaultVal))
                {
                    defaultVal = Path.GetTempPath();
                }

                try
                {
                    rsbWOW = Registry.LocalMachine.OpenSubKey(@"Software\WOW6432Node");
                    if (rsbWOW == null)
                    {
                        rsbWOW = Registry.LocalMachine.OpenSubKey(@"Software");
                    }

                    if (rsbWOW != null)
                    {
                        rs = rsbWOW.OpenSubKey(@"SelvaRenENGAGEMENT30");
                        if (rs != null)
                        {
                            Object commonPath = rs.GetValue("PfxsdPath");
                            if (commonPath == null)
                            {
                                m_CommonPath = defaultVal;
                            }
                            else
                            {
                                m_CommonPath = commonPath.ToString();
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    AppendLog(e.Message);
                }
                finally
                {
                    if (rs != null)
                    {
                        rs.Close();
                        rs.Dispose();
                    }
                    if (rsbWOW != null)
                    {
                        rsbWOW.Close();
                        rsbWOW.Dispose();
                    }
                }

                // create that portion of the folder if it doesn't exist
                m_CommonPath = Path.Combine(m_CommonPath, "TitleInstall");
                // Path.Combine appends TitleInstall, so PfxsdPath D:\Work gives
                // D:\Work\TitleInstall, and the folder is created when needed. Because the
                // combined path is never empty, the result stays cached after the first call and
                // defaultVal is ignored from then on.
                if (!Directory.Exists(m_CommonPath))
                {
                    Directory.CreateDirectory(m_CommonPath);
                }
            }

            return m_CommonPath;
        }

        /// <summary>
        /// Gets the progress bar user control.
        /// </summary>
        public static UserControl GetProgressBarUserControl()
        {
            UserControl userControl = null;

            // The assembly identity starts from what DBPasswordManager.GetAssemblyName returns,
            // and only its Name is replaced, so the other identity fields stay as that call
            // supplied them. Assembly.Load throws when the assembly cannot be found rather than
            // returning null.
            System.Reflection.AssemblyName assemblyName = DBPasswordManager.GetAssemblyName();
            assemblyName.Name = "Galdalin.CommonLibrary";
            System.Reflection.Assembly dbAssembly = System.Reflection.Assembly.Load(assemblyName);

            if (dbAssembly != null)
            {
                // GetType is told not to throw and to ignore case, so a missing type leaves null.
                // The as cast also leaves null for a type that is not a UserControl, so callers
                // must handle a null result.
                Type dbType = dbAssembly.GetType("Galdalin.CommonControls.ProgressBarUserControl", false, true);
                if (dbType != null)
                {
                    userControl = Activator.CreateInstance(dbType) as UserControl;
                }
            }

            return userControl;
        }

        /// <summary>
        /// Gets the kc database connection string.
        /// </summary>
        public static string GetKCConnectionString()
        {
            // MultipleActiveResultSets lets one connection keep several readers open at once. The
            // instance is <server>\PROFXENGAGEMENT, so server SRV1 gives SRV1\PROFXENGAGEMENT and
            // an empty server gives (local)\PROFXENGAGEMENT. The password is looked up with the
            // raw registry server value.
            SqlConnectionStringBuilder workpaperConnection = new SqlConnectionStringBuilder();

            workpaperConnection.MultipleActiveResultSets = true;

            string localDBServer = GetLocalDBServerPath();
            if (string.IsNullOrEmpty(localDBServer))
            {
                workpaperConnection.DataSource = @"(local)\PROFXENGAGEMENT";
            }
            else
            {
                workpaperConnection.DataSource = localDBServer + "\\PROFXENGAGEMENT";
            }
            workpaperConnection.InitialCatalog = "KC";

            workpaperConnection.Password = DBPasswordManager.GetPassword(localDBServer, "");
            workpaperConnection.UserID = "se";

            return workpaperConnection.ConnectionString.ToString();
        }

        /// <summary>
        /// Gets the local admin database connection string.
        /// </summary>
        public static string GetLocalAdminConnectionString()
        {
            // Same builder as GetKCConnectionString but with catalog LocalAdmin, the database
            // BinLibrary uses for clients, binders, staff, LFRs and rights.
            SqlConnectionStringBuilder workpaperConnection = new SqlConnectionStringBuilder();

            workpaperConnection.MultipleActiveResultSets = true;

            string localDBServer = GetLocalDBServerPath();
            if (string.IsNullOrEmpty(localDBServer))
            {
                workpaperConnection.DataSource = @"(local)\PROFXENGAGEMENT";
            }
            else
            {
                workpaperConnection.DataSource = localDBServer + "\\PROFXENGAGEMENT";
            }
            workpaperConnection.InitialCatalog = "LocalAdmin";
            workpaperConnection.Password = DBPasswordManager.GetPassword(localDBServer, "");
            workpaperConnection.UserID = "se";

            return workpaperConnection.ConnectionString.ToString();
        }

        /// <summary>
        /// Gets the kc local admin database connection string.
        /// </summary>
        public static string GetKCLocalAdminConnectionString()
        {
            // Same builder with catalog KC_LocalAdmin, which GetKCBinForBinder queries.
            SqlConnectionStringBuilder workpaperConnection = new SqlConnectionStringBuilder();

            workpaperConnection.MultipleActiveResultSets = true;

            string localDBServer = GetLocalDBServerPath();
            if (string.IsNullOrEmpty(localDBServer))
            {
                workpaperConnection.DataSource = @"(local)\PROFXENGAGEMENT";
            }
            else
            {
                workpaperConnection.DataSource = localDBServer + "\\PROFXENGAGEMENT";
            }
            workpaperConnection.InitialCatalog = "KC_LocalAdmin";
            workpaperConnection.Password = DBPasswordManager.GetPassword(localDBServer, "");
            workpaperConnection.UserID = "se";

            return workpaperConnection.ConnectionString.ToString();
        }

        /// <summary>
        /// Gets the bin database connection string.
        /// </summary>
        public static string GetBinDatabaseConnectionString(string binDBConnection)
        {
            // binDBConnection is the full database name placed in InitialCatalog, for example
            // LocalBin_abc as built by GetKCBinderGuidFromBinderGuid.
            SqlConnectionStringBuilder workpaperConnection = new SqlConnectionStringBuilder();

            workpaperConnection.MultipleActiveResultSets = true;

            string localDBServer = GetLocalDBServerPath();
            if (string.IsNullOrEmpty(localDBServer))
            {
                workpaperConnection.DataSource = @"(local)\PROFXENGAGEMENT";
            }
            else
            {
                workpaperConnection.DataSource = localDBServer + "\\PROFXENGAGEMENT";
            }
            workpaperConnection.InitialCatalog = binDBConnection;
            workpaperConnection.Password = DBPasswordManager.GetPassword(localDBServer, "");
            workpaperConnection.UserID = "se";

            return workpaperConnection.ConnectionString.ToString();
        }

        /// <summary>
        /// Cleanups the name of the file.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        public static string CleanupFileName(this string fileName)
        {
            // Replaces colon, dot, backslash and slash with underscores, so "C:\a.b" becomes
            // "C__a_b". Other characters are kept, and a null fileName throws
            // NullReferenceException.
            fileName = fileName.Replace(":", "_");
            fileName = fileName.Replace(".", "_");
            fileName = fileName.Replace(@"\", "_");
            fileName = fileName.Replace("/", "_");

            return fileName;
        }

        /// <summary>
        /// Determines whether [is engagement running].
        /// </summary>
        public static bool IsEngagementRunning()
        {
            // Scans every running process and returns true when any process name contains
            // GaldalinEngagement, as judged by IsStringContains.
            var pspfxEngNames = System.Diagnostics.Process.GetProcesses().Where(pred => pred.ProcessName.IsStringContains("GaldalinEngagement"));
            return pspfxEngNames.Count() > 0;
        }

        public static bool LoggedInFromOutside = false;
    }
}
