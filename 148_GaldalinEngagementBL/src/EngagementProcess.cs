/*
 * Looks for a process in the caller's session whose name or main module file matches the
 * Engagement executable. It traces the process id or "(not found)" and returns the process, or
 * null when none matches.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.Engagement.BL
{
    public class EngagementProcess
    {
        /// <summary>
        /// Attempts to find the running Engagement process in the current session.
        /// </summary>
        public static Process GetEngagementProcess()
        {
            var currentProcess = Process.GetCurrentProcess();
            var engProcess = Process.GetProcesses().FirstOrDefault(p =>
            {
                // Processes in other sessions never match.
                if (p.SessionId != currentProcess.SessionId)
                {
                    return false;
                }

                // Upper-casing both sides makes the name comparisons case-insensitive.
                if (p.ProcessName.ToUpper() == "PFXENGAGEMENT") return true; // Prevent running this code when unnecessary.
                // Reading MainModule can throw for processes the caller cannot inspect; such
                // processes count as no match instead of ending the search.
                try
                {
                    return Path.GetFileName(new FileInfo(p.MainModule.FileName).FullName).ToUpper() == "PFXENGAGEMENT.EXE";
                }
                catch
                {
                    return false;
                }
            });

            GaldalinTrace.WriteLineWithContext(engProcess == null ? "(not found)" : (engProcess.Id.ToString()));

            return engProcess;
        }
    }
}
