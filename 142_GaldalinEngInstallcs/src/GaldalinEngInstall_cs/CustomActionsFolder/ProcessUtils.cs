/*
 * Looks through the process IDs the system reports and terminates those whose executable name
 * matches a given name, using Win32 process-status and kernel calls through P/Invoke. StopProcess
 * lists the process IDs and opens each one with full access. It then reads the first module
 * handle, compares that module's base name case-insensitively and calls TerminateProcess on a
 * match, closing the opened handle after the check. Processes that cannot be opened or queried are
 * skipped without error.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Text;

namespace GaldalinEngInstall_cs.CustomActionsFolder
{
    public static class ProcessUtils
    {
        /// <summary>
        /// Access mask passed to OpenProcess; when the caller lacks these rights, OpenProcess
        /// returns a zero handle and that process is skipped.
        /// </summary>
        const uint PROCESS_ALL_ACCESS = 0x001F0FFF;
        [DllImport("psapi.dll")]
        static extern bool EnumProcesses([Out] uint[] lpidProcess,
           uint cb, out uint lpcbNeeded);
        [DllImport("kernel32.dll")]
        static extern IntPtr OpenProcess(uint dwDesiredAccess,
           bool bInheritHandle, uint dwProcessId);
        [DllImport("psapi.dll")]
        static extern bool EnumProcessModules(IntPtr hProcess,
           [Out] IntPtr[] lphModule, uint cb, out uint lpcbNeeded);
        [DllImport("psapi.dll", CharSet = CharSet.Unicode)]
        static extern uint GetModuleBaseName(IntPtr hProcess, IntPtr hModule,
           [Out] StringBuilder lpBaseName, uint nSize);
        [DllImport("kernel32.dll")]
        static extern bool TerminateProcess(IntPtr hProcess, int uExitCode);
        [DllImport("kernel32.dll")]
        static extern bool CloseHandle(IntPtr hObject);

        /// <summary>
        /// Returns false only when listing the processes fails. Otherwise it returns the result of
        /// the last TerminateProcess call, or true if no process matched. An exception is swallowed
        /// and leaves result at its last value.
        /// </summary>
        public static bool StopProcess(string processName)
        {
            bool result = true;
            try
            {
                // Fixed buffer of 1024 IDs; EnumProcesses fills at most this many, so processes
                // beyond that count are not examined.
                uint[] processIds = new uint[1024];
                uint numberOfBytesWritten;
                if (!EnumProcesses(processIds,
                   (uint)(processIds.Length * 4), out numberOfBytesWritten))
                {
                    return false;
                }

                // EnumProcesses reports bytes, not entries, and each ID is a 4-byte uint: 480
                // bytes written means 120 processes to check.
                uint numberOfProcesses = numberOfBytesWritten / 4;

                for (int i = 0; i < numberOfProcesses; i++)
                {
                    uint currentProcessId = processIds[i];
                    // Entries with ID 0 are never opened.
                    if (currentProcessId != 0)
                    {
                        IntPtr processHandle = OpenProcess(PROCESS_ALL_ACCESS,
                           false, currentProcessId);
                        if (processHandle != IntPtr.Zero)
                        {
                            // A one-handle buffer is enough because only the first module, the
                            // process's executable, is needed for the name comparison.
                            IntPtr[] hModules = new IntPtr[1];

                            // numberOfBytesWritten is reused for the module byte count; its
                            // earlier value was already turned into numberOfProcesses, so the loop
                            // bound does not change.
                            if (EnumProcessModules(processHandle, hModules,
                               (uint)IntPtr.Size, out numberOfBytesWritten))
                            {
                                StringBuilder mName = new StringBuilder(1024);
                                // A return of 0 means no name could be read, and the process is
                                // left running.
                                if (GetModuleBaseName(processHandle, hModules[0],
                                   mName, (uint)mName.Capacity) > 0)
                                {
                                    // The base name includes its extension, so a caller matching a
                                    // program must pass a name such as "setup.exe", in any letter
                                    // case.
                                    if (string.Equals(mName.ToString(),
                                       processName, StringComparison.OrdinalIgnoreCase))
                                    {
                                        // stop the process. exitcode: -2147467259(0x80004005)
                                        result = TerminateProcess(processHandle, -2147467259);
                                    }
                                }
                            }
                            // The handle is closed whether or not the process matched or was
                            // terminated.
                            CloseHandle(processHandle);
                        }
                    }
                }
            }

            catch { }

            return result;
        }
    }
}
