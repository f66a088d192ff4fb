/*
 * Publishes a dacpac to a SQL Server database by running SqlPackage.exe from the given folder,
 * then writes what it printed to a log file. RunExeWithParameters builds the command line, using
 * StripQuotes to keep each value inside its quotes. It collects standard output line by line
 * through AddToOutputLog into the shared strOut builder and reads standard error to its end. Both
 * texts then go to CreateLogFile, which also records exceptions from starting or reading the
 * process.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.IO;
using System.Text;
using GaldalinEngInstall_cs.CustomActionsFolder;

namespace RunSQLPackage_Form
{
    partial class DoWork
    {
        internal void RunExeWithParameters(string location, string dacpac, string sqlserver, string targetdb)
        {
            SsdtQuery.CompileAndCacheLargeSSDTQuery(sqlserver, targetdb);

            Trace.WriteLine("in RunExeWithParameters()");
            DateTime start;
            string strError = string.Empty;
            string strArgs = string.Empty;

            // A target database named exactly KC (case-sensitive comparison) also gets the publish
            // property DropIndexesNotInSource=False; any other name gets the same command without
            // it.
            if (string.Compare(targetdb, "KC") == 0)
            {
                // Example: location C:\Up, dacpac Db and server SRV give
                // /SourceFile:"C:\Up\Db.dacpac" and /TargetServerName:"SRV\PROFXENGAGEMENT".
                strArgs = "/Action:Publish /SourceFile:\"" + StripQuotes(location) + "\\" + StripQuotes(dacpac) +
                        ".dacpac\" /TargetServerName:\"" + StripQuotes(sqlserver) + "\\PROFXENGAGEMENT\" /TargetDatabaseName:\"" + StripQuotes(targetdb) +
                        "\" /p:DropIndexesNotInSource=False";
            }
            else
            {
                strArgs = "/Action:Publish /SourceFile:\"" + StripQuotes(location) + "\\" + StripQuotes(dacpac) +
                        ".dacpac\" /TargetServerName:\"" + StripQuotes(sqlserver) + "\\PROFXENGAGEMENT\" /TargetDatabaseName:\"" + StripQuotes(targetdb) + "\"";
            }

            Trace.WriteLine("strArgs: " + strArgs);

            //start sqlpackage.exe as a process
            try
            {
                start = DateTime.Now;
                ProcessStartInfo processInfo = new ProcessStartInfo(location + "\\SqlPackage.exe");
                processInfo.UseShellExecute = false;
                processInfo.ErrorDialog = false;
                processInfo.CreateNoWindow = true;

                processInfo.RedirectStandardOutput = true;
                processInfo.RedirectStandardError = true;
                processInfo.Arguments = strArgs;
                Process proc = Process.Start(processInfo);
                StreamReader streamReader = proc.StandardError;
                proc.OutputDataReceived += new DataReceivedEventHandler(AddToOutputLog);

                // strOut is reset before BeginOutputReadLine so the handler appends only this
                // run's lines.
                strOut = new StringBuilder("");

                proc.BeginOutputReadLine();

                // Standard error is drained here while standard output arrives on event threads,
                // so neither pipe fills up and stalls the child before it exits.
                strError = streamReader.ReadToEnd();

                streamReader.Close();

                // The parameterless WaitForExit also waits for the asynchronous output handlers to
                // finish, so strOut is complete when the log is built.
                proc.WaitForExit();

                //create a log file from the output
                CreateLogFile( strOut.ToString() + Environment.NewLine +
                    Environment.NewLine + "StandardError output from SqlPackage.exe: " + Environment.NewLine + strError,
                                location, targetdb, start, false);

            }
            catch (Exception ex)
            {
                // A failure to start or read the process is traced and recorded in the log file.
                Trace.WriteLine("error starting process: " + ex.Message);
                CreateLogFile("Error starting or reading SqlPackage.exe: " + ex.Message, location, targetdb, DateTime.Now, false);
            }

        }


        private static string StripQuotes(string value)
        {
            // Example: a"b becomes ab; null is returned unchanged.
            return value == null ? value : value.Replace("\"", "");
        }


        private void AddToOutputLog(object sendingProcess, DataReceivedEventArgs stdoutput)
        {
            if (!String.IsNullOrEmpty(stdoutput.Data))
            {
                // Empty lines and the end-of-stream null are skipped; each kept line gets a
                // leading newline and dash.
                strOut.Append(Environment.NewLine + " - " + stdoutput.Data);
            }
        }


        internal void CreateLogFile(string data, string location, string dbname, DateTime start, Boolean append)
        {
            Trace.WriteLine("in CreateLogFile()");
            StreamWriter sw = null;

            try
            {
                // Opened in overwrite mode, so each call replaces the earlier log for the same
                // database name.
                sw = new StreamWriter(location + "\\KCTB_DBUpgrade_" + dbname + ".log", false);
                sw.WriteLine("KCTB_DBUpgrade_" + dbname + ".log created: " + DateTime.Now);
                sw.WriteLine("----------------------------------------------------------");
                sw.WriteLine("");
                sw.WriteLine("Upgrade started: " + start);
                sw.WriteLine(data);
                sw.WriteLine("");
                sw.WriteLine("Upgrade finished: " + DateTime.Now);
                sw.Close();
            }
            catch (Exception ex)
            {
                // Failures are only traced, so an unwritable log never stops the caller.
                Trace.WriteLine("error creating log file for " + dbname + ": " + ex.Message);
            }
        }

    }

}
