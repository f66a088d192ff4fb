/*
 * Drives service status indicators on a WinForms form. Each public Is…Running method passes one
 * fixed service or process name to ServiceCheck or IsProcessRunning. Those methods query the
 * Services helper, then set a picture box image, a shared tooltip and a restart button's
 * visibility. The Restart… methods either launch ProcessWrapper.exe for a service, or restart a
 * process directly and redraw its indicator; all but the PDF one first refuse while a
 * GaldalinEngagement process runs. The static flag properties remember which services were last
 * seen stopped, so the trace log gets one Stopped line and one Restarted line per outage instead
 * of one per poll. The buttons and picture boxes need window handles before any check runs,
 * because Invoke is called on them.
 */
using ApplicationChecker;
using ApplicationChecker.Enums;
using ApplicationChecker.Models;
using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace AppCheckerUI.ViewModels
{
    public static class ServicesViewModel
    {
        /// <summary>
        /// One ToolTip instance serves every picture box. ToolTip keeps its text per control, so
        /// each indicator keeps its own message, and a later SetToolTip on the same box replaces
        /// it.
        /// </summary>
        private static ToolTip ToolTipMessage { get; set; }

        static ServicesViewModel()
        {
            // The balloon appears after 500 ms of hover and stays for 5000 ms. It reappears after
            // 250 ms when the pointer moves to another indicator, and it shows even when the form
            // is not the active window.
            ToolTipMessage = new ToolTip
            {
                AutoPopDelay = 5000,
                InitialDelay = 500,
                ReshowDelay = 250,
                ShowAlways = true,
                IsBalloon = true
            };
        }

        public static void IsP2EWinServiceRunning(PictureBox pictureBox, Button button)
        {
            ServiceCheck("P2EWinService", pictureBox, button);
        }

        public static void IsGaldalinEngagementSocketServiceRunning(PictureBox pictureBox, Button button)
        {
            ServiceCheck("Galdalin.Engagement.SocketService", pictureBox, button);
        }

        public static void IsGaldalinEngagementWcfServicesRunning(PictureBox pictureBox, Button button)
        {
            ServiceCheck("Galdalin.Engagement.WcfServices", pictureBox, button);
        }

        public static void IsGaldalinEngDesktopServiceRunning(PictureBox pictureBox, Button button)
        {
            ServiceCheck("GALDALINEngDesktopService", pictureBox, button);
        }

        public static void IsPFXSYNPFTServiceRunning(PictureBox pictureBox, Button button)
        {
            ServiceCheck("PFXSYNPFTService", pictureBox, button);
        }

        /// <summary>
        /// ServiceCheck matches this name by exact equality, which gives it a terminal-service
        /// special case ahead of any service query.
        /// </summary>
        public static void IsMsSqlSelvaRenEngagementRunning(PictureBox pictureBox, Button button)
        {
            ServiceCheck("MSSQL$PROFXENGAGEMENT", pictureBox, button);
        }

        /// <summary>
        /// Unlike the others, this indicator checks a process rather than a service. Its button
        /// restarts the process through RestartGaldalinPdfConvertService.
        /// </summary>
        public static void IsGaldalinPdfConvertServiceRunning(PictureBox pictureBox, Button button)
        {
            IsProcessRunning("GaldalinPDFConvertService", pictureBox, button);
        }

        /// <summary>
        /// There are three outcomes. If the process is running, the image is Correct and the button
        /// is hidden. If it is not running but its .exe exists under the WM path, the
        /// image is Stop and the button is shown. Otherwise the image is Incorrect and the button
        /// is hidden. Button and tooltip changes go through Invoke so they run on the control's UI
        /// thread.
        /// </summary>
        private static void IsProcessRunning(string processName, PictureBox pictureBox, Button button)
        {
            if (Services.IsProcessRunning(processName))
            {
                pictureBox.BackgroundImage = Properties.Resources.Correct;
                button.Invoke((MethodInvoker)(() =>
                {
                    button.Visible = false;
                    SetToolTip(pictureBox, $"Running", ToolTipMessage);
                }));
            }
            else
            {
                // The executable name is rebuilt for the lookup: GaldalinPDFConvertService becomes
                // GaldalinPDFConvertService.exe. That file is looked for directly in the folder
                // returned by Paths.GetGaldalinEngagementWmPath().
                if (File.Exists(Path.Combine(Paths.GetGaldalinEngagementWmPath(), Path.ChangeExtension(processName, ".exe"))))
                {
                    pictureBox.BackgroundImage = Properties.Resources.Stop;
                    button.Invoke((MethodInvoker)(() =>
                    {
                        button.Visible = true;
                        SetToolTip(pictureBox, $"The {processName} is currently stopped. Click button to restart.", ToolTipMessage);
                    }));
                }
                else
                {
                    pictureBox.BackgroundImage = Properties.Resources.Incorrect;
                    button.Invoke((MethodInvoker)(() =>
                    {
                        button.Visible = false;
                        SetToolTip(pictureBox, $"The specified service does not exist as an installed service", ToolTipMessage);
                    }));
                }
            }
        }

        /// <summary>
        /// These are stop latches, one per service, read and written by ServiceCheck in this class.
        /// A latch is true after a Stopped status has been traced and is cleared when the service
        /// is next seen Running. Example for one service polled Stopped, Stopped, Running: the
        /// first poll writes one "has Stopped" line, the second writes nothing, and the third
        /// writes one "has Restarted" line.
        /// </summary>
        public static bool GaldalinEngagementSocketServiceFlagSet { get; set; }

        public static bool GaldalinEngagementWcfServicesFlagSet { get; set; }

        public static bool GaldalinEngDesktopServiceFlagSet { get; set; }

        public static bool GaldalinSynpftServiceFlagSet { get; set; }

        public static bool P2EWinServiceFlagSet { get; set; }

        /// <summary>
        /// Plays the same latch role for MSSQL$PROFXENGAGEMENT, although its name lacks the FlagSet
        /// suffix.
        /// </summary>
        public static bool MsSqlSelvaRenEngagement { get; set; }

        /// <summary>
        /// Sets one indicator from the service's status and keeps that service's stop latch. The
        /// terminal-service case is tested before any query. So on a terminal server,
        /// MSSQL$PROFXENGAGEMENT is never queried; it shows NA, with the SQL version text from
        /// Versions as its tooltip.
        /// </summary>
        private static void ServiceCheck(string service, PictureBox pictureBox, Button button)
        {
            if (service.Equals("MSSQL$PROFXENGAGEMENT") && Services.IsTerminalService())
            {
                pictureBox.BackgroundImage = Properties.Resources.NA;
                button.Invoke((MethodInvoker)(() =>
                {
                    button.Visible = false;
                    SetToolTip(pictureBox, Versions.GetSqlVersion(), ToolTipMessage);
                }));
            }
            else
            {
                // The returned ServiceModel's Status picks the branch below, and its Message
                // becomes the tooltip in every branch.
                ServiceModel sm = Services.IsServiceRunning(service);

                if (sm.Status == ServiceStatus.Running)
                {
                    pictureBox.BackgroundImage = Properties.Resources.Correct;
                    button.Invoke((MethodInvoker)(() =>
                    {
                        button.Visible = false;
                        SetToolTip(pictureBox, sm.Message, ToolTipMessage);
                    }));

                    // Names are matched with Contains. Every caller passes one of six fixed names,
                    // none of which contains another, so at most one of these blocks fires. A
                    // block fires only if its latch holds a traced stop, which turns that stop
                    // into a single Restarted line.
                    if (service.Contains("Galdalin.Engagement.SocketService") && GaldalinEngagementSocketServiceFlagSet)
                    {
                        Trace.WriteLine($"{service} has Restarted {DateTime.Now}");
                        GaldalinEngagementSocketServiceFlagSet = false;
                    }

                    if (service.Contains("Galdalin.Engagement.WcfServices") && (GaldalinEngagementWcfServicesFlagSet))
                    {
                        Trace.WriteLine($"{service} has Restarted {DateTime.Now}");
                        GaldalinEngagementWcfServicesFlagSet = false;
                    }

                    if (service.Contains("GALDALINEngDesktopService") && (GaldalinEngDesktopServiceFlagSet))
                    {
                        Trace.WriteLine($"{service} has Restarted {DateTime.Now}");
                        GaldalinEngDesktopServiceFlagSet = false;
                    }

                    if (service.Contains("PFXSYNPFTService") && (GaldalinSynpftServiceFlagSet))
                    {
                        Trace.WriteLine($"{service} has Restarted {DateTime.Now}");
                        GaldalinSynpftServiceFlagSet = false;
                    }

                    if (service.Contains("P2EWinService") && (P2EWinServiceFlagSet))
                    {
                        Trace.WriteLine($"{service} has Restarted {DateTime.Now}");
                        P2EWinServiceFlagSet = false;
                    }

                    if (service.Contains("MSSQL$PROFXENGAGEMENT") && (MsSqlSelvaRenEngagement))
                    {
                        Trace.WriteLine($"{service} has Restarted {DateTime.Now}");
                        MsSqlSelvaRenEngagement = false;
                    }

                    return;
                }
                else
                {
                    if (sm.Status == ServiceStatus.Stopped)
                    {
                        // A Stopped service counts as an error. The first error in the run writes
                        // the Errors banner, guarded by the ErrorLogging.ErrorFlagSet latch that
                        // ApplicationsRunning also uses.
                        if (!ErrorLogging.ErrorFlagSet)
                        {
                            Trace.WriteLine("************************************ Errors ************************************");
                            ErrorLogging.ErrorFlagSet = true;
                        }

                        pictureBox.BackgroundImage = Properties.Resources.Stop;
                        button.Invoke((MethodInvoker)(() =>
                        {
                            button.Visible = true;
                            SetToolTip(pictureBox, sm.Message, ToolTipMessage);
                        }));
                        
                        // Only the first Stopped poll of an outage writes a trace line. The set
                        // latch silences repeats until a Running poll clears it.
                        if (service.Contains("Galdalin.Engagement.SocketService") && !GaldalinEngagementSocketServiceFlagSet)
                        {
                            Trace.WriteLine($"{service} has Stopped {DateTime.Now}");
                            GaldalinEngagementSocketServiceFlagSet = true;
                        }

                        if (service.Contains("Galdalin.Engagement.WcfServices") && !GaldalinEngagementWcfServicesFlagSet)
                        {
                            Trace.WriteLine($"{service} has Stopped {DateTime.Now}");
                            GaldalinEngagementWcfServicesFlagSet = true;
                        }

                        if (service.Contains("GALDALINEngDesktopService") && !GaldalinEngDesktopServiceFlagSet)
                        {
                            Trace.WriteLine($"{service} has Stopped {DateTime.Now}");
                            GaldalinEngDesktopServiceFlagSet = true;
                        }

                        if (service.Contains("PFXSYNPFTService") && !GaldalinSynpftServiceFlagSet)
                        {
                            Trace.WriteLine($"{service} has Stopped {DateTime.Now}");
                            GaldalinSynpftServiceFlagSet = true;
                        }

                        if (service.Contains("P2EWinService") && !P2EWinServiceFlagSet)
                        {
                            Trace.WriteLine($"{service} has Stopped {DateTime.Now}");
                            P2EWinServiceFlagSet = true;
                        }

                        if (service.Contains("MSSQL$PROFXENGAGEMENT") && !MsSqlSelvaRenEngagement)
                        {
                            Trace.WriteLine($"{service} has Stopped {DateTime.Now}");
                            MsSqlSelvaRenEngagement = true;
                        }

                    }
                    else
                    {
                        // Any status other than Running or Stopped shows Incorrect without
                        // touching the button, so the button keeps whatever visibility an earlier
                        // check left. In this branch the image is also set inside Invoke, on the
                        // picture box's thread.
                        pictureBox.Invoke((MethodInvoker)(() =>
                        {
                            SetToolTip(pictureBox, sm.Message, ToolTipMessage);
                            pictureBox.BackgroundImage = Properties.Resources.Incorrect;
                        }));

                        return;
                    }
                    return;
                }
            }
        }

        public static void RestartP2EWinService(PictureBox pictureBox, Button button)
        {
            // A restart is refused while a GaldalinEngagement process runs in any session, including
            // another user's. A message box explains why unless IsSilent is set.
            if (ApplicationsRunning.IsAnyGaldalinEngagementRunning(true, false)) return;
            RestartService("P2EWinService", pictureBox, button);
        }

        public static void RestartGaldalinEngagementSocketService(PictureBox pictureBox, Button button)
        {
            // This uses the same gate as RestartP2EWinService: a GaldalinEngagement process in any
            // session blocks the restart, and a message box appears unless IsSilent is set.
            if (ApplicationsRunning.IsAnyGaldalinEngagementRunning(true, false)) return;
            RestartService("Galdalin.Engagement.SocketService", pictureBox, button);
        }

        public static void RestartGaldalinEngagementWcfServices(PictureBox pictureBox, Button button)
        {
            if (ApplicationsRunning.IsAnyGaldalinEngagementRunning(true, false)) return;
            RestartService("Galdalin.Engagement.WcfServices", pictureBox, button);
        }

        public static void RestartGaldalinEngDesktopService(PictureBox pictureBox, Button button)
        {
            if (ApplicationsRunning.IsAnyGaldalinEngagementRunning(true, false)) return;
            RestartService("GALDALINEngDesktopService", pictureBox, button);
        }

        public static void RestartGaldalinSYNPFTService(PictureBox pictureBox, Button button)
        {
            if (ApplicationsRunning.IsAnyGaldalinEngagementRunning(true, false)) return;
            RestartService("PFXSYNPFTService", pictureBox, button);
        }

        public static void RestartMsSqlSelvaRenEngagement(PictureBox pictureBox, Button button)
        {
            if (ApplicationsRunning.IsAnyGaldalinEngagementRunning(true, false)) return;
            RestartService("MSSQL$PROFXENGAGEMENT", pictureBox, button);
        }

        /// <summary>
        /// There is no running-application gate here. The name carries .exe because RestartProcess
        /// strips it again for the status check.
        /// </summary>
        public static void RestartGaldalinPdfConvertService(PictureBox pictureBox, Button button)
        {
            RestartProcess("GaldalinPDFConvertService.exe", pictureBox, button);
        }

        private static void RestartProcess(string processName, PictureBox pictureBox, Button button)
        {
            Services.RestartProcess(processName);
            // The indicator is redrawn right after the restart call, using the name without its
            // extension: GaldalinPDFConvertService.exe becomes GaldalinPDFConvertService for the
            // process lookup.
            IsProcessRunning(Path.GetFileNameWithoutExtension(processName), pictureBox, button);
        }

        /// <summary>
        /// Because this method is async void, the caller resumes at the first await and cannot
        /// observe completion or exceptions. The catch blocks below are the only handling for
        /// failures in either task.
        /// </summary>
        private static async void RestartService(string service, PictureBox pictureBox, Button button)
        {
            Task elevate = null;

            try
            {
                // The extraction and launch run on a pool thread, so the form keeps responding
                // while ProcessWrapper.exe runs. Extraction happens before the launch within the
                // same task.
                elevate = Task.Run(() =>
                {
                    ExtractEmbeddedAssemblies.Execute(ExtractEmbeddedAssemblies.AssemblyList.All);
                    string args = $"/s {service}";
                    // For P2EWinService the wrapper receives "/s P2EWinService". If Process.Start
                    // returns null, the ?. skips the wait and the task simply ends.
                    Process.Start("ProcessWrapper.exe", args)?.WaitForExit();
                    return;
                });

                // Cleanup starts only after the launch task has finished
                await elevate;

                // Task to cleanup extracted assemlies
                Task cleanup = Task.Run(() => 
                { 
                    // Extracted assemblies are removed only after the wrapper process has exited,
                    // because the launch task waits for that exit.
                    ExtractEmbeddedAssemblies.CleanupExtractedAssemblies();
                    return;
                }
                );

                // Waits for the cleanup task to finish.
                await cleanup;

            }
            catch (System.ComponentModel.Win32Exception ex)
            {
                // Note that if the user clicks No in the UAC prompt a Win32 exception with an error code of 1223 (ERROR_CANCELLED) will be thrown. If you are using the debugger and breaking on exceptions, set it to ignore these exceptions with this code.
                var errorCode = ex.NativeErrorCode;
            }
            catch (Exception ex)
            {
                // Any other failure, in extraction, launch or cleanup, redraws the indicator from
                // a fresh ServiceCheck and then replaces its tooltip with the exception text.
                // After a successful run, this method does not redraw the indicator.
                ServiceCheck(service, pictureBox, button);
                SetToolTip(pictureBox, ex.Message, ToolTipMessage);
            }
        }

        /// <summary>
        /// The ex parameter carries any tooltip text, not only error messages.
        /// </summary>
        private static void SetToolTip(PictureBox pictureBox, string ex, ToolTip toolTip)
        {
            toolTip.SetToolTip(pictureBox, ex);
        }
    }
}
