/*
 * Appends lines to one log file per process, named from the local time at which the singleton is
 * created. Each WriteToLog call opens the file in append mode, writes one line, and closes it
 * again.
 */
using System;
using System.IO;

namespace CFRBinderCleanUp.BL.Trace
{
    public sealed class CleanUpLog
    {
        private static readonly CleanUpLog LogInstance = new CleanUpLog();

        private readonly string filePath;

        private CleanUpLog()
        {
            // The relative name places the file in the current working directory, and the time
            // format uses spaces instead of colons, which Windows does not allow in file names.
            filePath = "CFRBinderCleanUp_" + DateTime.Now.ToString("MMddyyyy HH mm ss") + ".log";
        }

        public static CleanUpLog getInstance
        {
            get { return LogInstance; }
        }

        public void WriteToLog(string logEntry)
        {
            using (StreamWriter sw = new StreamWriter(filePath, true))
            {
                sw.WriteLine(logEntry);
            }
        }
    }
}
