/*
 * Polls a folder named by the product code under the Tmp directory until it holds the expected
 * number of files, and reports the percentage found through the form's background worker. If the
 * folder is absent it returns at once. Errors are written to the trace instead of being thrown.
 */
namespace RunProgressBar
{
    using System;
    using System.Diagnostics;
    using System.IO;

    internal class DoWork
    {
        internal void WatchTempFolder(Form1 f1, int numfiles, string productcode)
        {
            string tmpdir = Environment.GetEnvironmentVariable("Tmp");
            string DestPath = tmpdir + @"\" + productcode;
            // With no folder nothing is reported; the worker then completes and the form closes.
            if (!Directory.Exists(DestPath)) { return; }
            try
            {
                long filesexpected = numfiles;
                long filesfound = Directory.GetFiles(DestPath, "*.*").Length;
                int per;
                FileSystemWatcher w = new FileSystemWatcher(DestPath);
                // With numfiles of zero or fewer the loop never runs, so the division below never
                // sees zero.
                while (filesfound < filesexpected)
                {
                    // Blocks until any change occurs in the folder or a second passes; the file count
                    // is then re-read in full rather than counted from events.
                    w.WaitForChanged(WatcherChangeTypes.All, 1000);
                    filesfound = Directory.GetFiles(DestPath, "*.*").Length;
                    // For example, 10 of 40 files gives 10*100/40 = 25.
                    per = (int)((filesfound * 100) / filesexpected);
                    f1.backgroundWorker1.ReportProgress(per);
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine("error watching temp folder during extract files: " + e.Message);
            }
        }
    }
}
