/*
 * Entry point that runs one dacpac publish, either silently or behind a window. Main exits with
 * code 1 if another copy of itself or a runsqlpackage process is running. It then requires exactly
 * five arguments: upgrade folder, SQL server, target database, dacpac name and UI level. The UI
 * level decides between calling DoWork.RunExeWithParameters directly and starting Form1 with the
 * same values.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace RunSQLPackage_Form
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            //make sure an instance of this app is not already running
            string procMe = Process.GetCurrentProcess().ProcessName;
            // The list includes the current process, so a count above one means another instance
            // is running.
            var procs = Process.GetProcessesByName(procMe);

            if (procs.Length > 1)
            {
                Trace.WriteLine("another " + procMe + "process is already running. Exiting...");
                Environment.Exit(1);
            }

            //make sure runsqlpackage.exe is not already running
            procs = Process.GetProcessesByName("runsqlpackage");
            // Process names are looked up without the ".exe" extension. This program's own process
            // has another name, so any match is a separate runsqlpackage process.
            if (procs.Length > 0)
            {
                Trace.WriteLine("runsqlpackage.exe is already running. Exiting...");
                Environment.Exit(1);
            }

            string strKCTBUpgradeDir = "";
            string strSqlServer = "";
            string strTargetDB = "";
            string strDacPac = "";
            string strUILevel = "";

            Trace.WriteLine("args.Length: " + args.Length);
            try
            {
                // Any other argument count exits with code 1, so the second block never runs with
                // empty values.
                if (args.Length == 5)
                {
                    strKCTBUpgradeDir = args[0];
                    strSqlServer = args[1];
                    strTargetDB = args[2];
                    strDacPac = args[3];
                    strUILevel = args[4];
                    Trace.WriteLine("strKCTBUpgradeDir: " + strKCTBUpgradeDir);
                    Trace.WriteLine("strSqlServer: " + strSqlServer);
                    Trace.WriteLine("strTargetDB: " + strTargetDB);
                    Trace.WriteLine("strDacPac: " + strDacPac);
                    Trace.WriteLine("strUILevel: " + strUILevel);

                }
                else
                {
                    Environment.Exit(1);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("error in Main():" + ex.Message);
            }
            try
            {
                DoWork dw = new DoWork();
                // A non-numeric or out-of-range level makes ToInt16 throw; the catch below only
                // traces it and nothing is published.
                int iLevel = System.Convert.ToInt16(strUILevel);

                // Example: level 3 publishes at once with no window; level 5 or higher shows the
                // form.
                if (iLevel < 5)   //Low - just run, no screens
                {
                    dw.RunExeWithParameters(strKCTBUpgradeDir, strDacPac, strSqlServer, strTargetDB); 
                }
                else
                {
                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);
                    Form1 form = new Form1(strKCTBUpgradeDir, strDacPac, strSqlServer, strTargetDB);
                    // The form's background work starts before Application.Run begins the message
                    // loop, which returns when the form closes.
                    form.StartBackgroundThread();
                    Application.Run(form);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("error in Program.cs: " + ex.Message);
            }

        }



    }



}
