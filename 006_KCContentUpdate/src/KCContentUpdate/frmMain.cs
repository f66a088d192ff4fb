/*
 * Reads installation settings from the local-machine registry, trying the native key before the
 * Wow6432Node view, and uses the stored version to decide whether the installation is the newer or
 * older kind. That kind controls how the shared-services process is found, started and killed: for
 * the newer kind only an instance in the current Windows session counts, while for the older kind
 * any instance on the machine does. Logging appends text blocks to one file whose path is resolved
 * on first use and cached in a static field. Most helpers catch exceptions, show them in a message
 * box and return a fallback value.
 */
using KCContentUpdate.Properties;
using System;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Principal;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;

namespace KCContentUpdate
{
    /// <summary>
    /// Outcome of CheckInstalledKCVersion: KCVersionNew when the first two version parts, joined as
    /// text, parse to 18 or more; KCVersionOld otherwise or on a parse error; None when no version
    /// is recorded.
    /// </summary>
    public enum KCVersion
    {
        KCVersionNew,
        KCVersionOld,
        None
    }

    public static class CommonFunctions
    {
        /// <summary>
        /// Full log file path, cached by GetLogFileName on first use and reused for the life of the
        /// process; empty means it is not yet resolved.
        /// </summary>
        public static string logFileName = string.Empty;

        /// <summary>
        /// True when at least one process with this name runs on the local machine, in any session.
        /// </summary>
        public static bool IsEngagementRunning()
        {
            System.Diagnostics.Process[] pros = System.Diagnostics.Process.GetProcessesByName("GaldalinEngagement");
            if (pros.Length > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Launches the shared-services executable from AppPath unless an instance already counts
        /// as started under the version rule. Returns true whenever a version is recorded and
        /// nothing throws, including when AppPath is empty or missing on disk and nothing is
        /// launched. Returns false when no version is recorded or after showing an error.
        /// </summary>
        public static bool HostServiceProcess()
        {
            System.Diagnostics.Process[] pros;
            try
            {
                pros = System.Diagnostics.Process.GetProcessesByName("Galdalin.KnowledgeCoach.SharedServices", Environment.MachineName);

                bool isProcessStarted = false;

                KCVersion iSInstalledKCVersion = CheckInstalledKCVersion();
                if (iSInstalledKCVersion == KCVersion.None)
                {
                    System.Diagnostics.Debug.WriteLine("SharedService Path not found !!!.");
                    return false;
                }

                if (iSInstalledKCVersion == KCVersion.KCVersionNew)
                {
                    // Newer kind: only an instance in this process's own session suppresses a
                    // launch. For example, an instance running in session 0 while this app runs in
                    // session 1 still leads to a new start.
                    foreach (System.Diagnostics.Process PRC in pros)
                    {
                        System.Diagnostics.Debug.WriteLine("Already Hosted. Session id : " + PRC.SessionId);

                        if (PRC.SessionId == System.Diagnostics.Process.GetCurrentProcess().SessionId)
                        {
                            System.Diagnostics.Debug.WriteLine("Galdalin.KnowledgeCoach.SharedService already started.");
                            isProcessStarted = true;
                            break;
                        }
                    }
                }
                else
                {
                    // Older kind: any instance on the machine, whatever its session, counts as
                    // started.
                    if (pros.Length > 0)
                    {
                        System.Diagnostics.Debug.WriteLine("Galdalin.KnowledgeCoach.SharedService already started.");
                        isProcessStarted = true;
                    }
                }

                if (!isProcessStarted)
                {
                    string wmAppPath = GetAppPath();
                    if (!string.IsNullOrEmpty(wmAppPath) && Directory.Exists(wmAppPath))
                    {
                        System.Diagnostics.ProcessStartInfo startinfo = new System.Diagnostics.ProcessStartInfo();
                        startinfo.FileName = Path.Combine(wmAppPath, "Galdalin.KnowledgeCoach.SharedServices.exe"); ;

                        // Administrators on Windows major version 6 or later get the runas verb,
                        // which asks for elevation; Verb only takes effect with UseShellExecute
                        // set to true. If the prompt is declined, Process.Start throws and the
                        // catch below returns false.
                        if (PerformElevationCheck())
                        {
                            System.Diagnostics.Debug.WriteLine("Setting properties to run in elevated mode.");
                            startinfo.UseShellExecute = true;
                            startinfo.Verb = "runas";
                        }
                        else
                        {
                            System.Diagnostics.Debug.WriteLine("Service will be running in non elevated mode.");
                        }

                        System.Diagnostics.Process.Start(startinfo);
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("HostServiceProcess() :" + ex.Message);
            }
            return false;
        }

        /// <summary>
        /// Kills shared-services instances under the same version rule as HostServiceProcess: for
        /// the newer kind, only the first instance in this session; for the older kind, every
        /// instance. Returns true when none are found, and false when no version is recorded or a
        /// kill throws.
        /// </summary>
        public static bool ShutDownServiceProcess()
        {
            try
            {
                System.Diagnostics.Process[] pros = System.Diagnostics.Process.GetProcessesByName("Galdalin.KnowledgeCoach.SharedServices", Environment.MachineName);

                KCVersion iSInstalledKCVersion = CheckInstalledKCVersion();
                if (iSInstalledKCVersion == KCVersion.None)
                    return false;

                if (iSInstalledKCVersion == KCVersion.KCVersionNew)
                {
                    foreach (System.Diagnostics.Process PRC in pros)
                    {
                        if (PRC.SessionId == System.Diagnostics.Process.GetCurrentProcess().SessionId)
                        {
                            PRC.Kill();
                            return true;
                        }
                    }
                }
                else
                {
                    // Iterates from the last index down; if a Kill throws, the instances at lower
                    // indexes are left running and the catch returns false.
                    for (int i = pros.Count() - 1; i >= 0; i--)
                        pros[i].Kill();
                    return true;
                }
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("ShutDownServiceProcess() :" + ex.Message);
            }
            return false;

        }

        /// <summary>
        /// Returns true only on Windows major version 6 or later when the current principal is in
        /// the built-in Administrators role; returns false otherwise or on error.
        /// </summary>
        private static bool PerformElevationCheck()
        {
            try
            {
                if (Environment.OSVersion.Version.Major >= 6)
                {
                    AppDomain domain = System.Threading.Thread.GetDomain();
                    // Sets the app-domain policy so that a thread with no principal yet gets a
                    // WindowsPrincipal for the current user, which lets the cast below work. A
                    // different principal already attached makes the cast throw into the catch.
                    domain.SetPrincipalPolicy(PrincipalPolicy.WindowsPrincipal);
                    WindowsPrincipal pricipal = (WindowsPrincipal)System.Threading.Thread.CurrentPrincipal;
                    if (pricipal != null && pricipal.IsInRole(WindowsBuiltInRole.Administrator))
                    {
                        System.Diagnostics.Debug.WriteLine("Needs to run in Elevated mode.");
                        return true;
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                MessageBox.Show("PerformElevationCheck() :" + ex.Message);
            }
            return false;
        }

        /// <summary>
        /// Returns the PfxsdPath value from the parent registry key, or the application's startup
        /// folder when the key or value is missing or empty or reading throws, so the result is
        /// never null.
        /// </summary>
        private static string GetLogPath()
        {
            try
            {
                string InstallationPath = null;

                // Native registry view first; the Wow6432Node path is where a 64-bit process finds
                // values written by a 32-bit installer. The same two-step lookup repeats in the
                // readers below.
                Microsoft.Win32.RegistryKey rKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\SelvaRenENGAGEMENT30", false);

                if (rKey == null)
                    rKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\Wow6432Node\SelvaRenENGAGEMENT30", false);

                if (rKey != null)
                {
                    object val = rKey.GetValue(@"PfxsdPath");
                    if (val != null)
                        InstallationPath = val.ToString();
                }

                if (string.IsNullOrEmpty(InstallationPath))
                    InstallationPath = Application.StartupPath;

                return InstallationPath;
            }
            catch (Exception ex)
            {
                MessageBox.Show("GetLogPath() :" + ex.Message);
            }
            return Application.StartupPath;
        }

        /// <summary>
        /// Returns the AppPath value from the WM key, or empty when the key or value is absent or
        /// reading throws; HostServiceProcess tests for empty before using it.
        /// </summary>
        public static string GetAppPath()
        {
            string InstallationPath = string.Empty;
            try
            {

                Microsoft.Win32.RegistryKey rKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\SelvaRenENGAGEMENT30\WM", false);

                if (rKey == null)
                    rKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\Wow6432Node\SelvaRenENGAGEMENT30\WM", false);


                if (rKey != null)
                {
                    object val = rKey.GetValue(@"AppPath");
                    if (val != null)
                        InstallationPath = val.ToString();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("GetAppPath() :" + ex.Message);
            }

            return InstallationPath;
        }

        /// <summary>
        /// Reads KCInstallationVersion: a missing or empty value gives None. Otherwise the first
        /// two dot-separated parts are concatenated as text and parsed, so "18.1.0" gives 181 and
        /// New, and "1.7" gives 17 and Old. A value with no dot stays Old.
        /// </summary>
        private static KCVersion CheckInstalledKCVersion()
        {
            string iSInstalledKCVersion = string.Empty;
            KCVersion kcVersion = KCVersion.KCVersionOld;
            try
            {
                Microsoft.Win32.RegistryKey rKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\SelvaRenENGAGEMENT30\WM", false);

                if (rKey == null)
                    rKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\Wow6432Node\SelvaRenENGAGEMENT30\WM", false);

                if (rKey != null)
                {
                    object val = rKey.GetValue(@"KCInstallationVersion");
                    if (val != null)
                        iSInstalledKCVersion = val.ToString();
                }

                if (!string.IsNullOrEmpty(iSInstalledKCVersion))
                {
                    string[] installationVersion = iSInstalledKCVersion.Split(new char[] { '.' });
                    if (installationVersion.Length > 1)
                    {
                        string versionNumber = installationVersion[0] + installationVersion[1];
                        // Double.Parse follows the current culture; a non-numeric part throws, and
                        // the catch returns Old rather than None.
                        if (Double.Parse(versionNumber) >= 18)
                            kcVersion = KCVersion.KCVersionNew;
                    }
                }
                else
                {
                    kcVersion = KCVersion.None;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("CheckInstalledKCVersion() :" + iSInstalledKCVersion + " " + ex.Message);
                return KCVersion.KCVersionOld;
            }

            return kcVersion;
        }

        /// <summary>
        /// Returns the raw KCInstallationVersion text without classifying it; empty when absent or
        /// on error.
        /// </summary>
        public static string GetCurrentKCVersion()
        {
            string currentVersion = string.Empty;
            try
            {
                Microsoft.Win32.RegistryKey rKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\SelvaRenENGAGEMENT30\WM", false);

                if (rKey == null)
                    rKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\Wow6432Node\SelvaRenENGAGEMENT30\WM", false);

                if (rKey != null)
                {
                    object val = rKey.GetValue(@"KCInstallationVersion");
                    if (val != null)
                        currentVersion = val.ToString();
                }

                return currentVersion;
            }
            catch (Exception ex)
            {
                MessageBox.Show("CheckInstalledKCVersion() :" + currentVersion + " " + ex.Message);
            }

            return String.Empty;
        }


        /// <summary>
        /// Returns the KCDatabasePath value from the WM key, or empty when absent or on error.
        /// </summary>
        public static string GetKCDatabasePath()
        {
            string dbPath = string.Empty;
            try
            {
                Microsoft.Win32.RegistryKey rKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\SelvaRenENGAGEMENT30\WM", false);

                if (rKey == null)
                    rKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\Wow6432Node\SelvaRenENGAGEMENT30\WM", false);

                if (rKey != null)
                {
                    object val = rKey.GetValue(@"KCDatabasePath");
                    if (val != null)
                        dbPath = val.ToString();
                }

                return dbPath;
            }
            catch (Exception ex)
            {
                MessageBox.Show("CheckInstalledKCVersion() :" + dbPath + " " + ex.Message);
            }

            return String.Empty;
        }

        /// <summary>
        /// Builds ContentInstallationPatch.log inside GetLogPath's folder and stores it in
        /// logFileName, so the registry is read only until a path is cached.
        /// </summary>
        private static string GetLogFileName()
        {
            if (string.IsNullOrEmpty(logFileName))
            {
                string InstallationPath = CommonFunctions.GetLogPath();
                if (!string.IsNullOrEmpty(InstallationPath))
                {
                    string logFile = Path.Combine(InstallationPath, "ContentInstallationPatch.log");

                    logFileName = logFile;
                }
            }

            return logFileName;
        }

        /// <summary>
        /// StartLog and EndLog each write a dashed separator line plus a start or end timestamp in
        /// the current culture's format, bracketing the LogInfo entries of one run.
        /// </summary>
        public static void StartLog()
        {
            StringBuilder sB = new StringBuilder();
            sB.Append("-----------------------------------------------------------------");
            sB.Append(Environment.NewLine);
            sB.Append(@"Log Start Time : " + DateTime.Now.ToString());
            sB.Append(Environment.NewLine);
            DumpToLogFile(sB);
        }


        /// <summary>
        /// Each entry begins with a newline and the local time, and no trailing newline is written.
        /// </summary>
        public static void LogInfo(string info)
        {
            StringBuilder sB = new StringBuilder();
            sB.Append(Environment.NewLine);
            sB.Append(DateTime.Now.ToString() + " " + info);

            DumpToLogFile(sB);
        }

        public static void EndLog()
        {
            StringBuilder sB = new StringBuilder();
            sB.Append(@"Log End Time : " + DateTime.Now.ToString());
            sB.Append(Environment.NewLine);
            sB.Append(@"-----------------------------------------------------------------");
            sB.Append(Environment.NewLine);

            CommonFunctions.DumpToLogFile(sB);
        }

        /// <summary>
        /// Appends the builder's text, creating the file if absent, and returns quietly when no log
        /// path resolves. Exceptions from File.AppendAllText are not caught here and reach the
        /// caller.
        /// </summary>
        public static void DumpToLogFile(StringBuilder sB)
        {
            string fileName = GetLogFileName();
            if (string.IsNullOrEmpty(fileName))
                return;

            File.AppendAllText(fileName, sB.ToString());
        }

        /// <summary>
        /// True when the file was deleted or never existed; false only when File.Delete throws,
        /// after the message is shown.
        /// </summary>
        public static bool DeleteFile(string fileName)
        {
            if (File.Exists(fileName))
            {
                try
                {
                    File.Delete(fileName);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// A missing source copies nothing and still returns true. File.Copy without an overwrite
        /// flag throws when the destination exists, which shows the message and returns false.
        /// </summary>
        public static bool CopyFile(string fileName, string destinationFileName)
        {
            if (File.Exists(fileName))
            {
                try
                {
                    File.Copy(fileName, destinationFileName);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                    return false;
                }
            }

            return true;
        }


        /// <summary>
        /// Returns the FilePath value from the WM key. When the key or value is absent the result
        /// is null, not empty; empty is returned only when reading throws.
        /// </summary>
        public static string GetWorkpaperFilePath()
        {
            try
            {
                string workpaperPath = null;

                Microsoft.Win32.RegistryKey rKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\SelvaRenENGAGEMENT30\WM", false);

                if (rKey == null)
                    rKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\Wow6432Node\SelvaRenENGAGEMENT30\WM", false);

                if (rKey != null)
                {
                    object val = rKey.GetValue(@"FilePath");
                    if (val != null)
                        workpaperPath = val.ToString();
                }
                return workpaperPath;
            }
            catch (Exception ex)
            {
                MessageBox.Show("GetFilePath() :" + ex.Message);
            }
            return string.Empty;
        }


        /// <summary>
        /// Extension method: element.GetAttribute(name) yields the attribute text, or empty for a
        /// null element, an empty name or a missing attribute, so callers never receive null.
        /// </summary>
        public static string GetAttribute(this XElement element, string attributeName)
        {
            if (element == null || string.IsNullOrEmpty(attributeName))
                return string.Empty;
            XAttribute attribute = element.Attribute(attributeName);

            if (attribute != null)
            {
                return attribute.Value;
            }

            return string.Empty;
        }
    }
}
