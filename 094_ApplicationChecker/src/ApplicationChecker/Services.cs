/*
 * Queries and restarts the Windows services and the one plain process the product relies on.
 * Status comes from ServiceController and is reduced to a ServiceModel holding Stopped, Running or
 * Error plus a message; the PDF service is checked only by process name. Restarts use the same
 * ProcessWrapper.exe sequence as the plugin repairs: extract embedded assemblies, start the
 * wrapper with an /s switch, wait, then clean up. IsTerminalService reads the registry to decide
 * whether the SQL instance is on this machine, and AllValidServices uses that answer to leave the
 * instance out.
 */
using ApplicationChecker.Enums;
using ApplicationChecker.Models;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ServiceProcess;
using System.Windows.Forms;

namespace ApplicationChecker
{
    public static class Services
    {
        /// <summary>
        /// True only when LocalDBServer names a server other than this machine; a missing key, a
        /// missing or blank value, or an exact match with MachineName gives false. The match is
        /// case-sensitive, so a value of "pc1" on machine "PC1" returns true.
        /// </summary>
        public static bool IsTerminalService()
        {
            using (var key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\WOW6432Node\SelvaRenENGAGEMENT30\WM"))
            {
                var sqlserver = key?.GetValue("LocalDBServer")?.ToString() ?? string.Empty;

                if (string.IsNullOrWhiteSpace(sqlserver) || Equals(Environment.MachineName, sqlserver))
                {
                    return false;
                }

                return true;
            }
        }

        public static ServiceModel IsP2EWinServiceRunning()
        {
            return IsServiceRunning("P2EWinService");
        }

        public static ServiceModel IsGaldalinEngagementSocketServiceRunning()
        {
            return IsServiceRunning("Galdalin.Engagement.SocketService");
        }

        public static ServiceModel IsGaldalinEngagementWcfServicesRunning()
        {
            return IsServiceRunning("Galdalin.Engagement.WcfServices");
        }

        public static ServiceModel IsGaldalinEngDesktopServiceRunning()
        {
            return IsServiceRunning("GALDALINEngDesktopService");
        }

        public static ServiceModel IsPFXSYNPFTServiceRunning()
        {
            return IsServiceRunning("PFXSYNPFTService");
        }

        public static ServiceModel IsMsSqlSelvaRenEngagementRunning()
        {
            return IsServiceRunning("MSSQL$PROFXENGAGEMENT");
        }

        public static bool IsGaldalinPdfConvertServiceRunning()
        {
            return IsProcessRunning("GaldalinPdfConvertService");
        }

        /// <summary>
        /// GetProcessesByName expects the name without the .exe extension; the result is true when
        /// at least one matching process exists.
        /// </summary>
        public static bool IsProcessRunning(string processName)
        {
            return Process.GetProcessesByName(processName).Any();
        }

        /// <summary>
        /// Stopped and StopPending map to Stopped; every other status, including StartPending and
        /// Paused, is reported as Running.
        /// </summary>
        public static ServiceModel IsServiceRunning(string service)
        {
            ServiceModel model = new ServiceModel();
            try
            {
                ServiceController sc = new ServiceController(service);

                if (sc.Status.Equals(ServiceControllerStatus.Stopped) || sc.Status.Equals(ServiceControllerStatus.StopPending))
                {
                    model.Status = ServiceStatus.Stopped;
                    model.Message = $"The {service} is currently stopped. Click button to restart.";
                    return model;
                }

                model.Status = ServiceStatus.Running;
                model.Message = "Running";
                return model;
            }
            catch (Exception e)
            {
                // Failures while reading the status land here. Only an inner exception's message
                // is kept, so an exception without one produces just "Error: ".
                model.Status = ServiceStatus.Error;
                model.Message = $"Error: {(e.InnerException != null ? e.InnerException.Message : string.Empty)}";
                return model;
            }
        }

        public static void RestartP2EWinService()
        {
            RestartService("P2EWinService");
        }

        public static void RestartGaldalinEngagementSocketService()
        {
            RestartService("Galdalin.Engagement.SocketService");
        }

        public static void RestartGaldalinEngagementWcfServices()
        {
            RestartService("Galdalin.Engagement.WcfServices");
        }

        public static void RestartGaldalinEngDesktopService()
        {
            RestartService("GALDALINEngDesktopService");
        }

        public static void RestartGaldalinSYNPFTService()
        {
            RestartService("PFXSYNPFTService");
        }

        public static void RestartMsSqlSelvaRenEngagement()
        {
            RestartService("MSSQL$PROFXENGAGEMENT");
        }

        public static void RestartGaldalinPdfConvertService()
        {
            RestartProcess("GaldalinPDFConvertService.exe");
        }

        /// <summary>
        /// Case-insensitive match against the six service names, including the SQL instance that
        /// AllValidServices may omit.
        /// </summary>
        public static bool IsOurProcess(string process)
        {
            return new string[] { "P2EWinService", "Galdalin.Engagement.SocketService", "Galdalin.Engagement.WcfServices", "GALDALINEngDesktopService", "PFXSYNPFTService", "MSSQL$PROFXENGAGEMENT" }.Any(p => p.ToLower() == process.ToLower());
        }

        /// <summary>
        /// The SQL instance is listed only when IsTerminalService is false, that is, when
        /// LocalDBServer is blank, missing or equal to this machine's name.
        /// </summary>
        public static List<string> AllValidServices()
        {
            List<string> allvalidservices = new List<string>() { "P2EWinService", "Galdalin.Engagement.SocketService", "Galdalin.Engagement.WcfServices", "GALDALINEngDesktopService", "PFXSYNPFTService" };

            if (!Services.IsTerminalService())
            {
                allvalidservices.Add("MSSQL$PROFXENGAGEMENT");
            }

            return allvalidservices;
        }

        /// <summary>
        /// Starts the executable from the engagement WM folder if it exists and returns without
        /// waiting; otherwise it shows a warning dialog.
        /// </summary>
        public static void RestartProcess(string processName)
        {
            if (File.Exists(Path.Combine(Paths.GetGaldalinEngagementWmPath(), processName)))
            {
                Process.Start(Path.Combine(Paths.GetGaldalinEngagementWmPath(), processName));
                return;
            }

            MessageBox.Show("File not found", "Missing file", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Blocks until ProcessWrapper.exe exits. A Win32Exception from starting it is caught and
        /// the method returns without reporting it.
        /// </summary>
        public static void RestartService(string service)
        {
            try
            {
                ExtractEmbeddedAssemblies.Execute(ExtractEmbeddedAssemblies.AssemblyList.All);
                // Double quotes are stripped so the name stays one quoted argument. For example,
                // Galdalin.Engagement.SocketService becomes /s "Galdalin.Engagement.SocketService".
                var arguments = $"/s \"{service?.Replace("\"", string.Empty)}\"";

                Process restart = new Process();
                restart.StartInfo = new ProcessStartInfo
                {
                    FileName = "ProcessWrapper.exe",
                    Arguments = arguments,
                };

                restart.Start();
                restart.WaitForExit();
                ExtractEmbeddedAssemblies.CleanupExtractedAssemblies();
            }
            catch (Win32Exception e)
            {
                var errorCode = e.NativeErrorCode;
            }
        }

        /// <summary>
        /// Same sequence as RestartService, with the fixed argument "/s all" instead of one quoted
        /// service name.
        /// </summary>
        public static void RestartAllService()
        {
            try
            {
                ExtractEmbeddedAssemblies.Execute(ExtractEmbeddedAssemblies.AssemblyList.All);
                var arguments = "/s all";

                Process restart = new Process();

                restart.StartInfo = new ProcessStartInfo
                {
                    FileName = "ProcessWrapper.exe",
                    Arguments = arguments,
                };

                restart.Start();
                restart.WaitForExit();
                ExtractEmbeddedAssemblies.CleanupExtractedAssemblies();
            }
            catch (Win32Exception e)
            {
                var errorCode = e.NativeErrorCode;
            }
        }
    }
}
