/*
 * Sets up trace output to a file and writes a header with a system profile. StartLogging attaches
 * a listener to TraceFile.txt in the temp folder and turns on AutoFlush. It then writes a
 * timestamp block, followed by a block of version and install information gathered from Versions
 * and Plugins. ErrorFlagSet is shared state that other classes use to write the Errors banner
 * once.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace ApplicationChecker
{
    public static class ErrorLogging
    {
        /// <summary>
        /// Latch for the Errors banner. The writers in ApplicationsRunning and ServicesViewModel
        /// write the banner only while this is false, then set it, so the banner appears once
        /// however many problems follow.
        /// </summary>
        public static bool ErrorFlagSet { get; set; }

        public static void StartLogging()
        {
            // FileMode.Create empties any earlier TraceFile.txt, so each run's log starts fresh.
            // FileShare.Read lets other programs read the file while it is open. A second call
            // while this handle is open fails, because the handle permits only readers.
            TextWriterTraceListener textWriterTraceListener = new TextWriterTraceListener(new FileStream(Path.Combine(Path.GetTempPath(), "TraceFile.txt"), FileMode.Create, FileAccess.ReadWrite, FileShare.Read));
            Trace.Listeners.Add(textWriterTraceListener);
            // AutoFlush pushes each trace line to the file as soon as it is written, so the log is
            // complete up to its last line even if the process ends abruptly.
            Trace.AutoFlush = true;
            TimeStamp();
            UpdateVersions();
        }

        private static void TimeStamp()
        {
            Trace.WriteLine("********************************************************************************");
            Trace.WriteLine($"Trace started: {DateTime.Now}");
            Trace.WriteLine("********************************************************************************");
            Trace.WriteLine("");
        }

        private static void UpdateVersions()
        {
            Trace.WriteLine("******************************** System Profile ********************************");
            Trace.WriteLine($"Machine Name:\t{Versions.GetMachineName()}");
            Trace.WriteLine($"OS:\t\t{Versions.GetWindowsVersion()}");
            Trace.WriteLine($"SQL:\t{Versions.GetSqlVersion()}");
            Trace.WriteLine("");
            Trace.WriteLine($"Admin\t{Versions.GetAdminVersion()}");
            Trace.WriteLine($"WM:\t{Versions.GetWmVersion()}");
            Trace.WriteLine($"TB:\t{Versions.GetTbVersion()}");
            Trace.WriteLine($"KC:\t{Versions.GetKcVersion()}");
            Trace.WriteLine("");
            Trace.WriteLine($"Excel:\t{Versions.GetOfficeApplicationCurrentVersionFormatted(Enums.OfficeApplication.Excel)}");
            Trace.WriteLine($"Word:\t{Versions.GetOfficeApplicationCurrentVersionFormatted(Enums.OfficeApplication.Word)}");
            Trace.WriteLine($"Outlook:\t{Versions.GetOfficeApplicationCurrentVersionFormatted(Enums.OfficeApplication.Outlook)}");
            Trace.WriteLine("");
            // The Adobe entry is built from the two install checks. If neither is installed, it
            // gives the "Neither…" sentence. If one is installed, it gives that name and version.
            // If both are, it gives "Acrobat <version> and Reader <version>".
            Trace.WriteLine($"Adobe\t{(!Plugins.IsAdobeAcrobatInstalled() && !Plugins.IsAdobeReaderInstalled() ? "Neither Adobe Acrobat or Reader is installed." : (Plugins.IsAdobeAcrobatInstalled() ? $"Acrobat {Versions.GetAdobeAcrobatVersion()}" : string.Empty) + 
                                                                                                                                                           (Plugins.IsAdobeAcrobatInstalled() && Plugins.IsAdobeReaderInstalled() ? " and " : string.Empty) +
                                                                                                                                                           (Plugins.IsAdobeReaderInstalled() ? $"Reader {Versions.GetAdobeReaderVersion()}" : string.Empty))}");
            Trace.WriteLine("********************************************************************************");
            Trace.WriteLine("");
        }
    }
}
