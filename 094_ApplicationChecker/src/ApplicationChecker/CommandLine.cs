/*
 * Builds the console text and result maps for diagnosing and repairing Office templates, Adobe
 * plugins, Excel add-in files and background services. Every check and restore is handed to
 * Plugins and Services. Each repair method runs a restore and then re-runs the matching check, so
 * the reported outcome is the state after the repair, not the return of the restore call.
 * RepairAll runs one bulk restore, reports every area, and ends with a status-only listing of the
 * services. The labels and status strings are built here, and no state is kept between calls.
 */
using System.Collections.Generic;
using ApplicationChecker.Enums;
using System;
using System.Linq;
using System.Text;
using static ApplicationChecker.Plugins;

namespace ApplicationChecker
{
    public static partial class CommandLine
    {
        /// <summary>
        /// Keys are display labels and values are check results. Knowledge Coach and each Adobe
        /// product get an entry only when installed, so the set of keys varies by machine.
        /// </summary>
        public static Dictionary<string, bool?> DiagnoseAll()
        {
            Dictionary<string, bool?> results = new Dictionary<string, bool?>();
            results.Add("Checking Word:", Plugins.IsFensatiaDotValid());

            if (Plugins.IsKnowledgeCoachInstalled())
            {
                results.Add("Checking Knowledge Coach:", Plugins.IsKnowledgeCoachDotValid());
            }

            results.Add("Checking TorreZa:", Plugins.IsTorreZaDotValid());

            results.Add("Checking Ribbon(s):", Plugins.IsRibbonsPluginsValid().IsValid);

            // With both products installed, each gets its own row. With only one installed, only
            // that product's row appears. With neither installed, no Adobe row is added at all.
            if (Plugins.IsAdobeAcrobatInstalled() && Plugins.IsAdobeReaderInstalled())
            {
                if (Plugins.IsAdobeAcrobatPluginValid())
                {
                    results.Add("Checking Adobe Acrobat:", true);
                }
                else
                {
                    results.Add("Checking Adobe Acrobat:", false);
                }

                if (Plugins.IsAdobeReaderPluginValid())
                {
                    results.Add("Checking Adobe Reader:", true);
                }
                else
                {
                    results.Add("Checking Adobe Reader:", false);
                }
            }
            else if (Plugins.IsAdobeAcrobatInstalled())
            {
                results.Add("Checking Adobe Acrobat:", Plugins.IsAdobeAcrobatPluginValid());
            }
            else if (Plugins.IsAdobeReaderInstalled())
            {
                results.Add("Checking Adobe Reader:", Plugins.IsAdobeReaderPluginValid());
            }

            results.Add("Checking Excel xla:", Plugins.IsFensatiaXlaValid());
            results.Add("Repaired Excel xlb:", Plugins.MultipleExcelXlbFiles().IsValid);
            // Null marks a section heading rather than a result, which is why the map holds bool?.
            // The service rows after it are indented by three spaces, which also keeps their keys
            // distinct from the check labels, so Add does not throw on a duplicate key.
            results.Add("Services:", null);

            foreach (var service in ServicesRunning())
            {
                results.Add($"   {service.Key}", service.Value);
            }

            return results;
        }

        /// <summary>
        /// Returns true when at least one Adobe product is installed and every installed one has a
        /// valid plugin; the unqualified calls resolve to Plugins through the using static
        /// directive. Example: with both installed and the Reader plugin invalid, the first test
        /// fails, and the second and third fail because the other product is installed, so the
        /// result is false. Neither installed also gives false.
        /// </summary>
        public static bool IsAdobeAcrobatAndReaderValid()
        {
            if (IsAdobeAcrobatInstalled() && IsAdobeAcrobatPluginValid() && IsAdobeReaderInstalled() && IsAdobeReaderPluginValid())
            {
                return true;
            }

            if (IsAdobeAcrobatInstalled() && IsAdobeAcrobatPluginValid() && !IsAdobeReaderInstalled())
            {
                return true;
            }

            if (IsAdobeReaderInstalled() && IsAdobeReaderPluginValid() && !IsAdobeAcrobatInstalled())
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Maps each service name to whether it is running. The PDF convert service always gets an
        /// entry from its boolean check. Each other service gets true for Running, false for
        /// Stopped, and no entry for any other status, so callers cannot assume every name is
        /// present.
        /// </summary>
        public static Dictionary<string, bool> ServicesRunning()
        {
            Dictionary<string, bool> servicesRunning = new Dictionary<string, bool>();
            if (Services.IsGaldalinPdfConvertServiceRunning())
            {
                servicesRunning.Add("GaldalinPdfConvertService", true);
            }
            else
            {
                servicesRunning.Add("GaldalinPdfConvertService", false);
            }

            if (Services.IsMsSqlSelvaRenEngagementRunning().Status == ServiceStatus.Running)
            {
                servicesRunning.Add("MSSQL$PROFXENGAGEMENT", true);
            }
            else if (Services.IsMsSqlSelvaRenEngagementRunning().Status == ServiceStatus.Stopped)
            {
                servicesRunning.Add("MSSQL$PROFXENGAGEMENT", false);
            }

            if (Services.IsP2EWinServiceRunning().Status == ServiceStatus.Running)
            {
                servicesRunning.Add("P2EWinService", true);
            }
            else if (Services.IsP2EWinServiceRunning().Status == ServiceStatus.Stopped)
            {
                servicesRunning.Add("P2EWinService", false);
            }

            if (Services.IsPFXSYNPFTServiceRunning().Status == ServiceStatus.Running)
            {
                servicesRunning.Add("PFXSYNPFTService", true);
            }
            else if (Services.IsPFXSYNPFTServiceRunning().Status == ServiceStatus.Stopped)
            {
                servicesRunning.Add("PFXSYNPFTService", false);
            }

            if (Services.IsGaldalinEngDesktopServiceRunning().Status == ServiceStatus.Running)
            {
                servicesRunning.Add("GALDALINEngDesktopService", true);
            }
            else if (Services.IsGaldalinEngDesktopServiceRunning().Status == ServiceStatus.Stopped)
            {
                servicesRunning.Add("GALDALINEngDesktopService", false);
            }

            if (Services.IsGaldalinEngagementSocketServiceRunning().Status == ServiceStatus.Running)
            {
                servicesRunning.Add("Galdalin.Engagement.SocketService", true);
            }
            else if (Services.IsGaldalinEngagementSocketServiceRunning().Status == ServiceStatus.Stopped)
            {
                servicesRunning.Add("Galdalin.Engagement.SocketService", false);
            }

            if (Services.IsGaldalinEngagementWcfServicesRunning().Status == ServiceStatus.Running)
            {
                servicesRunning.Add("Galdalin.Engagement.WcfServices", true);
            }
            else if (Services.IsGaldalinEngagementWcfServicesRunning().Status == ServiceStatus.Stopped)
            {
                servicesRunning.Add("Galdalin.Engagement.WcfServices", false);
            }

            return servicesRunning;
        }

        /// <summary>
        /// Restores the Word template and then re-checks it, so the message reflects the file as it
        /// stands after the restore.
        /// </summary>
        public static string RepairWord()
        {
            Plugins.RestoreFensatiaDot(false);
            return "   Repaired Word: " + (Plugins.IsFensatiaDotValid() ? "Success!" : "Fail.");
        }

        /// <summary>
        /// Follows the same restore-then-recheck pattern as RepairWord, for the Knowledge Coach
        /// template.
        /// </summary>
        public static string RepairKnowledgeCoach()
        {
            Plugins.RestoreKnowledgeCoachDot(false);
            return "   Repaired Knowledge Coach: " + (Plugins.IsKnowledgeCoachDotValid() ? "Success!" : "Fail.");
        }

        /// <summary>
        /// The invalid list is captured before RestoreRibbons so that success can name what was
        /// fixed. Example: invalid files a and b beforehand and everything valid afterwards gives
        /// "Success! Repaired: a, b", while nothing invalid beforehand gives just "Success!". On
        /// failure the list is re-read after the restore and names only the files that are still
        /// invalid.
        /// </summary>
        public static string RepairRibbons()
        {
            var preRepair = Plugins.IsRibbonsPluginsValid().InvalidFiles.ToArray();
            Plugins.RestoreRibbons();

            var result = Plugins.IsRibbonsPluginsValid().IsValid
                ? "Success!" + (preRepair.Length != 0 ? " Repaired: " + string.Join(", ", preRepair) : string.Empty)
                : "Fail. Could not restore: " + string.Join(", ", Plugins.IsRibbonsPluginsValid().InvalidFiles);

            return "   Repaired Ribbon(s): " + result;
        }

        /// <summary>
        /// Returns a multi-line report with one CRLF-terminated line per area, followed by a
        /// Services heading and one line per service.
        /// </summary>
        public static string RepairAll()
        {
            StringBuilder sb = new StringBuilder();

            // RestoreAll runs first, and RepairWord and RepairRibbons below perform their own
            // restore as well. The "Repaired" list from RepairRibbons therefore names only files
            // that were still invalid after RestoreAll.
            Plugins.RestoreAll(false);
            sb.Append(RepairWord()).Append("\r\n");
            sb.Append(RepairRibbons()).Append("\r\n");
            // Each variable holds the product name only when that product is installed and its
            // plugin is invalid, and is empty otherwise. Example: both failing gives "Could not
            // repair Acrobat and Reader", and only Reader failing gives "Could not repair Reader".
            var excel64FileCheck = Plugins.IsAdobeAcrobatInstalled() ? (Plugins.IsAdobeAcrobatPluginValid() ? string.Empty : "Acrobat") : string.Empty;
            var excel32FileCheck = Plugins.IsAdobeReaderInstalled() ? (Plugins.IsAdobeReaderPluginValid() ? string.Empty : "Reader") : string.Empty;
            var errorMessage = "Could not repair " + excel64FileCheck + (!string.IsNullOrEmpty(excel64FileCheck) && !string.IsNullOrEmpty(excel32FileCheck) ? " and " : string.Empty) + excel32FileCheck;
            // Shows Success when the combined Adobe check passes. Otherwise it shows the built
            // failure message when the check reports something installed, and the check's own
            // Message when it does not.
            sb.Append("   Repaired Adobe: " + (Plugins.IsAdobeAcrobatAndReaderValid().IsValid ? "Success!" : Plugins.IsAdobeAcrobatAndReaderValid().IsInstalled ? $"Fail. {errorMessage}" : Plugins.IsAdobeAcrobatAndReaderValid().Message)).Append("\r\n");
            sb.Append("   Repaired Excel xla: " + (Plugins.IsFensatiaXlaValid() ? "Success!" : "Fail.")).Append("\r\n");
            var iIsValid = Plugins.MultipleExcelXlbFiles();
            // Any "Good" text is removed from the check's message, so only the remaining detail
            // follows the Success or Fail prefix.
            sb.Append("   Repaired Excel xlb: " + (iIsValid.IsValid ? "Success! " : "Fail - ") + iIsValid.Message.Replace("Good", string.Empty)).Append("\r\n");
            if (Plugins.IsKnowledgeCoachInstalled())
            {
                sb.Append("   Repaired Knowledge Coach: " + (Plugins.IsKnowledgeCoachDotValid() ? "Success!" : "Fail.")).Append("\r\n");
            }

            sb.Append("   Repaired TorreZa: " + (Plugins.IsTorreZaDotValid() ? "Success!" : "Fail.")).Append("\r\n");
            sb.Append("Services").Append("\r\n");
            // Nothing is restarted here; each service that Services lists as valid is only
            // reported with its current status.
            var confirmedServices = ComfirmServiceRestart(Services.AllValidServices().ToArray());
            foreach (var confirmedService in confirmedServices)
            {
                sb.Append("   " + confirmedService).Append("\r\n");
            }

            return sb.ToString();
        }

        /// <summary>
        /// Uses the same outcome rules as the Adobe line in RepairAll, but first restores only the
        /// Adobe plugins rather than running the bulk restore.
        /// </summary>
        public static string RepairAdobe()
        {
            Plugins.RestoreAdobePlugins();
            var excel64FileCheck = Plugins.IsAdobeAcrobatInstalled() ? (Plugins.IsAdobeAcrobatPluginValid() ? string.Empty : "Acrobat") : string.Empty;
            var excel32FileCheck = Plugins.IsAdobeReaderInstalled() ? (Plugins.IsAdobeReaderPluginValid() ? string.Empty : "Reader") : string.Empty;
            var errorMessage = "Could not repair " + excel64FileCheck + (!string.IsNullOrEmpty(excel64FileCheck) && !string.IsNullOrEmpty(excel32FileCheck) ? " and " : string.Empty) + excel32FileCheck;
            return "   Repaired Adobe: " + (Plugins.IsAdobeAcrobatAndReaderValid().IsValid ? "Success!" : Plugins.IsAdobeAcrobatAndReaderValid().IsInstalled ? $"Fail. {errorMessage}" : Plugins.IsAdobeAcrobatAndReaderValid().Message);
        }

        public static string RepairExcelXla()
        {
            Plugins.RestoreFensatiaXla();
            return "   Repaired Excel xla: " + (Plugins.IsFensatiaXlaValid() ? "Success!" : "Fail.");
        }

        /// <summary>
        /// Removes surplus xlb files and then reports the re-run check, dropping "Good" from its
        /// message as RepairAll does.
        /// </summary>
        public static string RepairExcelXlb()
        {
            Plugins.RemoveExtraXlbs(false);
            var iIsValid = Plugins.MultipleExcelXlbFiles();
            return "   Repaired Excel xlb: " + (iIsValid.IsValid ? "Success!" : "Fail - ") + iIsValid.Message.Replace("Good", string.Empty);
        }

        /// <summary>
        /// Any argument equal to "all", ignoring case, restarts everything, and the rest of the
        /// list is then ignored. Otherwise only names accepted by Services.IsOurProcess are acted
        /// on: names containing ".exe" are restarted as processes and the others as services.
        /// </summary>
        public static string[] RestartService(string[] services)
        {
            if (services.Any(a => a.ToLower() == "all"))
            {
                Services.RestartAllService();
            }
            else
            {
                foreach (string service in services.Where(Services.IsOurProcess))
                {
                    if (service.ToLower().Contains(".exe"))
                    {
                        Services.RestartProcess(service);
                    }
                    else
                    {
                        Services.RestartService(service);
                    }
                }
            }

            // The confirmation covers the whole input list, including names skipped by the
            // IsOurProcess filter, so a rejected name still gets a status line.
            return ComfirmServiceRestart(services).ToArray();
        }

        /// <summary>
        /// Returns one "name: status" line per name, in input order, and an "all" entry anywhere
        /// replaces the whole list with every valid service. Running reads as Started, Stopped
        /// reads as Stopped, and any other status reads as "Not found/could not start".
        /// </summary>
        private static List<string> ComfirmServiceRestart(string[] services)
        {
            List<string> confirmedServices = new List<string>();
            if (services.Any(a => string.Equals(a, "all", StringComparison.OrdinalIgnoreCase)))
            {
                services = Services.AllValidServices().ToArray();
            }

            foreach (string serviceName in services)
            {
                if (Services.IsServiceRunning(serviceName).Status == ServiceStatus.Running)
                {
                    confirmedServices.Add(serviceName + ": Started");
                }
                else if (Services.IsServiceRunning(serviceName).Status == ServiceStatus.Stopped)
                {
                    confirmedServices.Add(serviceName + ": Stopped");
                }
                else
                {
                    confirmedServices.Add(serviceName + ": Not found/could not start");
                }
            }

            return confirmedServices;
        }
    }
}
