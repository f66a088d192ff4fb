/*
 * Kills every local process with a given name and logs each one.
 */
using System.Diagnostics;
using System.Threading;

namespace Hotfix.Infrastructure.Helpers
{
    public class ProcessHelper
    {
        public static void ShutdownProcessesByName(string processName)
        {
            foreach (Process p in Process.GetProcessesByName(processName, System.Environment.MachineName))
            {
                Messages.Logger.WriteLine(string.Format("Killing {0}", p.ProcessName));
                p.Kill();
                // Kill does not wait for the process to exit, so a half-second pause follows each
                // kill.
                Thread.Sleep(500);
            }
        }
    }
}
