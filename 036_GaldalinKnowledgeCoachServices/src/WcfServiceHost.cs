/*
 * Starts, finds and stops the Galdalin.KnowledgeCoach.SharedServices executable in two modes. The
 * parameterless methods treat it as one process per Windows session: they look it up by name,
 * start it from the application folder when absent, or kill it. The binder-ID methods run one
 * process per binder: the ID is trimmed and upper-cased, the new process ID is stored with
 * ClientServices.SetInfo under that ID, and later checks and shutdowns match only the process
 * whose ID equals the stored value. Both start paths ask PerformElevationCheck whether to launch
 * through the shell with the runas verb, then pause one second.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.ServiceModel.Description;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.Interface;
using System.IO;
using System.Threading;


namespace Galdalin.KnowledgeCoach.Services
{
    /// <summary>
    /// Starts, finds and stops processes named Galdalin.KnowledgeCoach.SharedServices. Every lookup
    /// is limited to the current Windows session, so the same executable running for other users on
    /// the same machine is never counted or killed.
    /// </summary>
    public class WcfServiceHost
    {
        #region service host functions

        /// <summary>
        /// checks whether the shared service process runs in the current session
        /// </summary>
        public static bool IsServiceExists()
        {
            try
            {
                // Returns true for the first same-named process in the caller's session; a failure
                // while listing processes is traced and reported as false.
                Process[] processList = Process.GetProcessesByName("Galdalin.KnowledgeCoach.SharedServices", Environment.MachineName);

                foreach (Process p in processList)
                {
                    if (p.SessionId == Process.GetCurrentProcess().SessionId)
                    {
                        return true;
                    }
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }

            return false;
        }
        /// <summary>
        /// create a single application as a host for all services based on WCF
        /// </summary>
        public static bool HostServiceProcess()
        {
            try
            {
                using (FunctionTimer ft = new FunctionTimer())
                {
                    Process[] processList = Process.GetProcessesByName("Galdalin.KnowledgeCoach.SharedServices", Environment.MachineName);

                    bool findout = false;
                    foreach (Process p in processList)
                    {
                        // Every process found is traced with its session ID, including ones in
                        // other sessions, before the session filter applies.
                        GaldalinTrace.WriteLine("Already Hosted. Session id : " + p.SessionId.ToString());

                        if (p.SessionId == Process.GetCurrentProcess().SessionId)
                        {
                            GaldalinTrace.WriteLine("Galdalin.KnowledgeCoach.SharedService already started.");
                            findout = true;
                            break;
                        }
                    }

                    if (!findout)
                    {
                        GaldalinTrace.WriteLine("Hosting shared service exe. Session ID : " + Process.GetCurrentProcess().SessionId.ToString());

                        ProcessStartInfo info = new ProcessStartInfo();
                        string exePath = Path.Combine(CommonFunctions.GetAppPath(), "Galdalin.KnowledgeCoach.SharedServices.exe");
                        info.FileName = exePath;

                        // For an administrator on Vista or later the exe is started through the
                        // shell with runas, which raises an elevation prompt; if the user refuses,
                        // Process.Start throws and the method returns false.
                        if (PerformElevationCheck())
                        {
                            GaldalinTrace.WriteLine("Setting properties to run in elevated mode.");
                            info.UseShellExecute = true;
                            info.Verb = "runas";
                        }
                        else
                        {
                            GaldalinTrace.WriteLine("Will be running in non elevated mode.");
                        }

                        Process.Start(info);
                        Thread.Sleep(1000);
                        // True means the process was found or started, not that it is ready; the
                        // one-second pause is the only wait.
                        return true;
                    }
                    else
                    {
                        return true;
                    }
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }

            // Reached only after an exception, including a failed start.
            return false;
        }

        /// <summary>
        /// Kills at most one process, the first same-named one in this session; any failure is
        /// traced.
        /// </summary>
        public static void ShutDownServiceProcess()
        {
            using (FunctionTimer ft = new FunctionTimer())
            {
                try
                {
                    Process[] processList = Process.GetProcessesByName("Galdalin.KnowledgeCoach.SharedServices", Environment.MachineName);

                    foreach (Process p in processList)
                    {
                        if (p.SessionId == Process.GetCurrentProcess().SessionId)
                        {
                            p.Kill();
                            break;
                        }
                    }
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }
            }
        }

        private static bool PerformElevationCheck()
        {
            using (FunctionTimer ft = new FunctionTimer())
            {
                try
                {
                    if (Environment.OSVersion.Version.Major >= 6)
                    {
                        // Makes Thread.CurrentPrincipal a WindowsPrincipal for the current user so
                        // the role check below works; major version 6 and above means Windows
                        // Vista or later.
                        Thread.GetDomain().SetPrincipalPolicy(System.Security.Principal.PrincipalPolicy.WindowsPrincipal);
                        System.Security.Principal.WindowsPrincipal p = (System.Security.Principal.WindowsPrincipal)Thread.CurrentPrincipal;

                        if (p != null)
                        {
                            // Only administrators get true; other users, older Windows and any
                            // exception fall through to false.
                            if (p.IsInRole(System.Security.Principal.WindowsBuiltInRole.Administrator))
                            {
                                GaldalinTrace.WriteLine("Needs to run in Elevated mode.");
                                return true;
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }

                GaldalinTrace.WriteLine("Needs to run in Non Elevated mode.");
                return false;
            }
        }

        /// <summary>
        /// Unlike ShutDownServiceProcess, kills every same-named process in this session, waiting
        /// half a second after each; an exception ends the loop, leaving later processes running,
        /// and is traced.
        /// </summary>
        public static void ForceKillOrphanSharedServiceOnEngagementStartUp()
        {
            using (FunctionTimer ft = new FunctionTimer())
            {
                try
                {
                    Process[] processList = Process.GetProcessesByName("Galdalin.KnowledgeCoach.SharedServices", Environment.MachineName);

                    foreach (Process p in processList)
                    {
                        if (p.SessionId == Process.GetCurrentProcess().SessionId)
                        {
                            p.Kill();
                            Thread.Sleep(500);
                        }
                    }
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }
            }
        }
        #endregion

        #region service per binder

        /// <summary>
        /// False when no process ID is recorded for the binder, when the recorded process is gone
        /// or in another session, or when binderID is null, since Trim then throws and the
        /// exception is traced. Example: " ab12 " is looked up as "AB12", and a recorded "4312"
        /// matches only a process in this session whose Id is 4312.
        /// </summary>
        public static bool IsServiceExists(string binderID)
        {
            try
            {
                Process[] processList = Process.GetProcessesByName("Galdalin.KnowledgeCoach.SharedServices", Environment.MachineName);

                //get process id from shared memory to avoid steal service host by other binders
                binderID = binderID.Trim().ToUpper();
                string processIDInShareMemory = ClientServices.GetInfo(binderID);
                if (!string.IsNullOrEmpty(processIDInShareMemory))
                {
                    foreach (Process p in processList)
                    {
                        if (p.SessionId == Process.GetCurrentProcess().SessionId)
                        {
                            if (processIDInShareMemory.IsStringEqual(p.Id.ToString()))
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }

            return false;
        }

        public static void HostServiceProcess(string binderID)
        {
            // Null or empty means no service per binder, which is what CreateClient passes for the
            // empty GUID or when the mode is off; nothing is started.
            if (string.IsNullOrEmpty(binderID))
            {
                return;
            }

            // Normalized the same way as in IsServiceExists and ShutDownServiceProcess, so all
            // three use the same shared-memory key.
            binderID = binderID.Trim().ToUpper();

            //check whether process id recorded in shared memory has been started because of another new binder coming,
            //when every binder needs start own service, need check ids which are saved in shared memory of process
            // A recorded id skips the start only while that process still runs. IsServiceExists
            // reads the id from shared memory and is false when none is recorded.
            if (IsServiceExists(binderID))
            {
                return;
            }
            try
            {
                using (FunctionTimer ft = new FunctionTimer())
                {
                    Process[] processList = Process.GetProcessesByName("Galdalin.KnowledgeCoach.SharedServices", Environment.MachineName);

                    GaldalinTrace.WriteLine("Hosting shared service exe. Session ID : " + Process.GetCurrentProcess().SessionId.ToString());

                    ProcessStartInfo info = new ProcessStartInfo();
                    string exePath = Path.Combine(CommonFunctions.GetAppPath(), "Galdalin.KnowledgeCoach.SharedServices.exe");
                    info.FileName = exePath;
                    // The service process receives the normalized binder ID as its only argument.
                    info.Arguments = binderID;

                    if (PerformElevationCheck())
                    {
                        GaldalinTrace.WriteLine("Setting properties to run in elevated mode.");
                        info.UseShellExecute = true;
                        info.Verb = "runas";
                    }
                    else
                    {
                        GaldalinTrace.WriteLine("Will be running in non elevated mode.");
                    }

                    Process p = Process.Start(info);
                    // Records the new process ID under the binder ID, the value IsServiceExists
                    // and ShutDownServiceProcess match against; if the start throws, nothing is
                    // recorded and the error is shown in a message box and traced.
                    ClientServices.SetInfo(binderID, p.Id.ToString());

                    Thread.Sleep(1000);
                }
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show("Host service failed !!!" + Environment.NewLine + e.Message);

                GaldalinTrace.WriteException(e);
            }
        }

        /// <summary>
        /// Kills only the process whose ID is recorded for this binder in this session, then clears
        /// the record; a null binderID throws at Trim and is reported in a message box.
        /// </summary>
        public static void ShutDownServiceProcess(string binderID)
        {
            using (FunctionTimer ft = new FunctionTimer())
            {
                try
                {
                    binderID = binderID.Trim().ToUpper();

                    // get id from shared memory as process id is mixed in Citrix
                    string processIDInShareMemory = ClientServices.GetInfo(binderID);

                    if (!string.IsNullOrEmpty(processIDInShareMemory))
                    {
                        Process[] processList = Process.GetProcessesByName("Galdalin.KnowledgeCoach.SharedServices", Environment.MachineName);

                        foreach (Process p in processList)
                        {
                            if (p.SessionId == Process.GetCurrentProcess().SessionId)
                            {
                                if (processIDInShareMemory.IsStringEqual(p.Id.ToString()))
                                {
                                    p.Kill();
                                    Thread.Sleep(1000);
                                    break;
                                }
                            }
                        }

                        // Cleared whether or not a matching process was found, so the binder has
                        // no recorded ID afterwards.
                        ClientServices.SetInfo(binderID, string.Empty);
                    }
                }
                catch (Exception e)
                {
                    System.Windows.Forms.MessageBox.Show("Shutdown service failed !!!" + Environment.NewLine + e.Message);
                    GaldalinTrace.WriteException(e);
                }
            }
        }
        #endregion
    }
}
