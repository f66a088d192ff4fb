/*
 * Detects, by process name, whether given applications are running, and reports the result through
 * the trace log and optional message boxes. Two lookups exist. IsMyProcessRunning considers only
 * processes in the caller's session and matches names case-insensitively, while IsProcessRunning
 * uses Process.GetProcessesByName across all sessions. Each Is…Running wrapper picks one lookup
 * and writes a "running" trace line only on the change from not running to running, using a static
 * latch flag. It also pops up a message unless IsSilent is set or popups were not requested. The
 * AreAnyRunning… methods call the wrappers in a fixed order and return the first hit as a message
 * and caption pair, or null.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace ApplicationChecker
{
    public static class ApplicationsRunning
    {


        /// <summary>
        /// This is a global popup switch: while it is true, no wrapper shows a message box,
        /// whatever its usePopups argument says.
        /// </summary>
        public static bool IsSilent { get; set; }

        /// <summary>
        /// This is the latch for the engagement "running" trace line. It is set when a check finds
        /// the process and writes the line, and cleared by any check that finds the process absent.
        /// Example: checks that find it present, present, absent, present write two lines in total.
        /// </summary>
        public static bool EngagementFlagSet { get; set; }

        public static bool AdminFlagSet { get; set; }

        public static bool WordFlagSet { get; set; }

        public static bool ExcelFlagSet { get; set; }

        /// <summary>
        /// This check is scoped to the current session, so a GaldalinEngagement process belonging
        /// to another logged-on user is not counted. It shares EngagementFlagSet with
        /// IsAnyGaldalinEngagementRunning.
        /// </summary>
        public static bool IsGaldalinEngagementRunning(bool usePopups = false, bool enableTracing = false)
        {
            var status = IsMyProcessRunning("GaldalinEngagement", enableTracing);

            if (status)
            {
                if (!EngagementFlagSet)
                {
                    Trace.WriteLine($"Engagement is running. Time: {DateTime.Now}");
                    Trace.Flush();
                    EngagementFlagSet = true;
                }
            }
            else
            {
                EngagementFlagSet = false;
            }

            if (status && !IsSilent)
            {
                PopupMessage("Galdalin Engagement is currently runnning.", "Galdalin App Checker", usePopups);
            }

            return status;
        }

        /// <summary>
        /// Counts GaldalinEngagement processes in every session; ServicesViewModel calls this to
        /// refuse service restarts. Because the latch is shared with the session-scoped variant,
        /// whichever check runs first after a start writes the trace line.
        /// </summary>
        public static bool IsAnyGaldalinEngagementRunning(bool usePopups = false, bool enableTracing = false)
        {
            var status = IsProcessRunning("GaldalinEngagement", enableTracing);

            if (status)
            {
                if (!EngagementFlagSet)
                {
                    Trace.WriteLine($"Engagement is running. Time: {DateTime.Now}");
                    Trace.Flush();
                    EngagementFlagSet = true;
                }
            }
            else
            {
                EngagementFlagSet = false;
            }

            if (status && !IsSilent)
            {
                PopupMessage("Galdalin Engagement is currently runnning.", "Galdalin App Checker", usePopups);
            }

            return status;
        }

        /// <summary>
        /// Unlike the WINWORD and EXCEL checks, this one counts EpAdmin processes in every session.
        /// </summary>
        public static bool IsEpAdminRunning(bool usePopups = false, bool enableTracing = false)
        {
            var status = IsProcessRunning("EpAdmin", enableTracing);

            if (status)
            {
                if (!AdminFlagSet)
                {
                    Trace.WriteLine($"Admin is running. Time: {DateTime.Now}");
                    Trace.Flush();
                    AdminFlagSet = true;
                }
            }
            else
            {
                AdminFlagSet = false;
            }

            if (status && !IsSilent)
            {
                PopupMessage("Galdalin Engagement Admin is currently runnning.", "Galdalin App Checker", usePopups);
            }

            return status;
        }

        public static bool IsWinWordRunning(bool usePopups = false, bool enableTracing = false)
        {
            var status = IsMyProcessRunning("WINWORD", enableTracing);

            if (status)
            {
                if (!WordFlagSet)
                {
                    Trace.WriteLine($"Word is running. Time: {DateTime.Now}");
                    Trace.Flush();
                    WordFlagSet = true;
                }
            }
            else
            {
                WordFlagSet = false;
            }

            if (status && !IsSilent)
            {
                PopupMessage("Microsoft Office Word is currently runnning.", "Galdalin App Checker", usePopups);
            }

            return status;
        }

        public static bool IsExcelRunning(bool usePopups = false, bool enableTracing = false)
        {
            var status = IsMyProcessRunning("EXCEL", enableTracing);

            if (status)
            {
                if (!ExcelFlagSet)
                {
                    Trace.WriteLine($"Excel is running. Time: {DateTime.Now}");
                    Trace.Flush();
                    ExcelFlagSet = true;
                }
            }
            else
            {
                ExcelFlagSet = false;
            }

            if (status && !IsSilent)
            {
                PopupMessage("Microsoft Office Excel is currently runnning.", "Galdalin App Checker", usePopups);
            }

            return status;
        }

        /// <summary>
        /// This is the all-session counterpart of IsExcelRunning and shares its latch.
        /// </summary>
        public static bool IsAnyExcelRunning(bool usePopups = false, bool enableTracing = false)
        {
            var status = IsProcessRunning("EXCEL", enableTracing);

            if (status)
            {
                if (!ExcelFlagSet)
                {
                    Trace.WriteLine($"Excel is running. Time: {DateTime.Now}");
                    Trace.Flush();
                    ExcelFlagSet = true;
                }
            }
            else
            {
                ExcelFlagSet = false;
            }

            if (status && !IsSilent)
            {
                PopupMessage("Microsoft Office Excel is currently runnning.", "Galdalin App Checker", usePopups);
            }

            return status;
        }

        public static bool IsAdobeAcrobatRunning(bool usePopups = false, bool enableTracing = false)
        {
            var status = IsMyProcessRunning("Acrobat", enableTracing);

            if (status)
            {
                if (!ExcelFlagSet)
                {
                    Trace.WriteLine($"Adobe Acrobat is running. Time: {DateTime.Now}");
                    Trace.Flush();
                    ExcelFlagSet = true;
                }
            }
            else
            {
                ExcelFlagSet = false;
            }

            if (status && !IsSilent)
            {
                PopupMessage("Adobe Acrobat is currently runnning.", "Galdalin App Checker", usePopups);
            }

            return status;
        }

        /// <summary>
        /// Checks the two names in order and stops at the first one that is running. If Acrobat is
        /// absent, the latch is cleared before AcroRd32 is tried. The trace and popup text show the
        /// AcroRd32 name as Reader.
        /// </summary>
        public static bool IsAnyAdobeRunning(bool usePopups = false, bool enableTracing = false)
        {
            string[] processNames = new string[] { "Acrobat", "AcroRd32" };

            foreach (var processName in processNames)
            {
                var status = IsProcessRunning(processName, enableTracing);

                if (status)
                {
                    if (!ExcelFlagSet)
                    {
                        Trace.WriteLine($"Adobe {processName.Replace("AcroRd32", "Reader")}. Time: {DateTime.Now}");
                        Trace.Flush();
                        ExcelFlagSet = true;
                    }
                }
                else
                {
                    ExcelFlagSet = false;
                }

                if (status && !IsSilent)
                {
                    PopupMessage("Adobe " + processName.Replace("AcroRd32", "Reader") + " is currently runnning.", "Galdalin App Checker", usePopups);
                }

                if (status) return true;
            }

            return false;
        }

        /// <summary>
        /// Checks run in this order and stop at the first hit: GaldalinEngagement, EpAdmin,
        /// WINWORD, EXCEL, Acrobat, all in the current session, so at most one popup appears. The
        /// result is a two-element array of message then caption, or null when nothing is running.
        /// On an exception it is the error text with the caption "Unexpected error".
        /// </summary>
        public static string [] AreAnyRunningCurrentUser(bool usePopups = false, bool enableTracing = false)
        {
            try
            {
                if (IsGaldalinEngagementRunning(usePopups, enableTracing))
                {
                    return new string[] { "Galdalin Engagement is currently runnning.", "Galdalin App Checker" };
                }
                if (IsEpAdminRunning(usePopups, enableTracing))
                {
                    return new string[] { "Galdalin Engagement Admin is currently runnning.", "Galdalin App Checker" };
                }
                if (IsWinWordRunning(usePopups, enableTracing))
                {
                    return new string[] { "Microsoft Office Word is currently runnning.", "Galdalin App Checker" };
                }
                if (IsExcelRunning(usePopups, enableTracing))
                {
                    return new string[] { "Microsoft Office Excel is currently runnning.", "Galdalin App Checker" };
                }
                if (IsAdobeAcrobatRunning(usePopups, enableTracing))
                {
                    return new string[] { "Adobe is currently runnning.", "Galdalin App Checker" };
                }

                return null;
            }
            catch (Exception ex)
            {
                // The method name comes from MethodBase.GetCurrentMethod(), so the line reads like
                // "-Galdalin->>error in CA method: AreAnyRunningCurrentUser : <message>".
                Trace.WriteLine(DebugErrorMsg + MethodBase.GetCurrentMethod().Name + " : " + ex.Message);
                return new string[] { DebugErrorMsg + MethodBase.GetCurrentMethod().Name + " : " + ex.Message, "Unexpected error" };
            }
        }

        /// <summary>
        /// Uses the same order and return shape as AreAnyRunningCurrentUser, but with the
        /// all-session EXCEL and Adobe checks.
        /// </summary>
        public static string [] AreAnyRunningAnyUser(bool usePopups = false, bool enableTracing = false)
        {
            try
            {
                if (IsGaldalinEngagementRunning(usePopups, enableTracing))
                {
                    return new string [] { "Galdalin Engagement is currently runnning.", "Galdalin App Checker" };
                }
                if (IsEpAdminRunning(usePopups, enableTracing))
                {
                    return new string[] { "Galdalin Engagement Admin is currently runnning.", "Galdalin App Checker" };
                }
                if (IsWinWordRunning(usePopups, enableTracing))
                {
                    return new string[] { "Microsoft Office Word is currently runnning.", "Galdalin App Checker" };
                }
                if (IsAnyExcelRunning(usePopups, enableTracing))
                {
                    return new string[] { "Microsoft Office Excel is currently runnning.", "Galdalin App Checker" };
                }
                if (IsAnyAdobeRunning(usePopups, enableTracing))
                {
                    // A running Adobe process is reported only when at least one of the two plugin
                    // checks fails. When both pass, the method falls through and returns null.
                    if (!Plugins.IsAdobeAcrobatPluginValid() || !Plugins.IsAdobeReaderPluginValid())
                    {
                        return new string[] { "Adobe is currently runnning.", "Galdalin App Checker" };
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(DebugErrorMsg + MethodBase.GetCurrentMethod().Name + " : " + ex.Message);
                return new string[] { DebugErrorMsg + MethodBase.GetCurrentMethod().Name + " : " + ex.Message, "Unexpected error" };
            }
        }


        /// <summary>
        /// The name is given without its .exe extension, as Process.GetProcessesByName expects.
        /// When a process is found and enableTracing is true, the Errors banner is also written,
        /// once per run, through the shared ErrorLogging.ErrorFlagSet latch.
        /// </summary>
        public static bool IsProcessRunning(string processName, bool enableTracing = false)
        {
            if (Process.GetProcessesByName(processName).Any())
            {
                if (enableTracing && !ErrorLogging.ErrorFlagSet)
                {
                    Trace.WriteLine("************************************ Errors ************************************");
                    ErrorLogging.ErrorFlagSet = true;
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Public entry to the session-scoped lookup, with the same Errors banner behaviour when a
        /// process is found.
        /// </summary>
        public static bool IsProcessRunningForCurrentUser(string processName, bool enableTracing = false)
        {
            if (IsMyProcessRunning(processName, enableTracing))
            { 
                if (enableTracing && !ErrorLogging.ErrorFlagSet)
                {
                    Trace.WriteLine("************************************ Errors ************************************");
                    ErrorLogging.ErrorFlagSet = true;
                }

                return true;
            }

            return false;
        }

        private static bool IsMyProcessRunning(string processName, bool enableTracing = false)
        {
            Process[] processlist = Process.GetProcesses();
            var sessionId = Process.GetCurrentProcess().SessionId;
            // Process.GetProcesses lists every session, so the list is filtered to the SessionId
            // of the current process. Names are then compared in lower case, so "winword" matches
            // a WINWORD process.
            var state = processlist.Where(p => p.SessionId == sessionId).ToArray().Any(mw => mw.ProcessName.ToLower() == processName.ToLower());
            if (state)
            {
                if (enableTracing && !ErrorLogging.ErrorFlagSet)
                {
                    Trace.WriteLine("************************************ Errors ************************************");
                    ErrorLogging.ErrorFlagSet = true;
                }
            }
            return state;
        }

        private static void PopupMessage(string message, string caption, bool usePopups)
        {
            if (usePopups)
            {
                // The call blocks until the user closes the box; with usePopups false, nothing is
                // shown and the caller continues at once.
                MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        public static string DebugMethodMsg { get; } = "-Galdalin->>in CA method: ";
        /// <summary>
        /// DebugErrorMsg starts the error lines and return texts built in the catch blocks above.
        /// </summary>
        public static string DebugErrorMsg { get; } = "-Galdalin->>error in CA method: ";
    }
}
