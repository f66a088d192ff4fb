using System;
using System.Linq;
using System.Windows.Forms;
using ApplicationChecker;

namespace AppCheckerUI
{
    /// <summary>
    /// With no arguments the checker window opens; with a command the CommandLine checks and repairs run and
    /// their report is written to the console.
    /// </summary>
    internal static class Program
    {
        internal const string Usage =
            "ApplicationChecker                        opens the checker window\r\n" +
            "ApplicationChecker diagnose               checks plug-ins and services\r\n" +
            "ApplicationChecker repair [all|word|knowledgecoach|ribbons|adobe|xla|xlb]\r\n" +
            "ApplicationChecker restart all|<service> [<service> ...]";

        [STAThread]
        private static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new FrmMain());
                return 0;
            }

            string[] output = Run(args);
            Console.WriteLine(string.Join(Environment.NewLine, output ?? new[] { Usage }));
            return output == null ? 1 : 0;
        }

        /// <summary>
        /// The report lines of one command, or null when the command is not known. Repairs and restarts are
        /// refused, as in the window, while an application that holds the plug-ins is running.
        /// </summary>
        internal static string[] Run(string[] args)
        {
            string command = args[0].TrimStart('/', '-').ToLowerInvariant();
            if (command == "diagnose")
            {
                return CommandLine.DiagnoseAll()
                    .Select(r => r.Value == null ? r.Key : $"{r.Key} {(r.Value.Value ? "Pass" : "Fail")}")
                    .ToArray();
            }

            if (command != "repair" && command != "restart")
                return null;

            string[] running = ApplicationsRunning.AreAnyRunningCurrentUser(false, true);
            if (running != null)
                return new[] { running[0] + " Please close app." };

            if (command == "restart")
                return args.Length > 1 ? CommandLine.RestartService(args.Skip(1).ToArray()) : null;

            switch (args.Length > 1 ? args[1].ToLowerInvariant() : "all")
            {
                case "all": return new[] { CommandLine.RepairAll() };
                case "word": return new[] { CommandLine.RepairWord() };
                case "knowledgecoach": return new[] { CommandLine.RepairKnowledgeCoach() };
                case "ribbons": return new[] { CommandLine.RepairRibbons() };
                case "adobe": return new[] { CommandLine.RepairAdobe() };
                case "xla": return new[] { CommandLine.RepairExcelXla() };
                case "xlb": return new[] { CommandLine.RepairExcelXlb() };
                default: return null;
            }
        }
    }
}
