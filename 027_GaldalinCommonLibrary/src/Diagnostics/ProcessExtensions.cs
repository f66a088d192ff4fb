/*
 * Reports whether any process in the caller's own session has the given name, compared without
 * regard to case.
 */
using System;
using System.Diagnostics;
using System.Linq;

namespace Galdalin.CommonLibrary.Diagnostics
{
    /// <summary>
    /// Provides extensions to deal with <see cref="Process" />.
    /// </summary>
    public static class ProcessExtensions
    {
        public static bool IsProcessRunning(this Process process, string processName)
        {
            bool result;
            try
            {
                var processList = Process.GetProcesses();
                var currentSessionId = Process.GetCurrentProcess().SessionId;
                // Processes of other sessions, such as other logged-on users, are excluded;
                // ProcessName lacks the .exe extension, so processName should omit it too.
                result = processList.Where(p => p.SessionId == currentSessionId)
                    .ToArray()
                    .Any(mw => mw.ProcessName.ToLower() == processName.ToLower());
            }
            catch
            {
                throw;
            }
            return result;
        }
    }
}
