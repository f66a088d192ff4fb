using Galdalin.Engagement.Common;
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Threading.Tasks;

namespace Galdalin.CommonLibrary.Tracing
{
    /// <summary>
    /// Class representing the exception log.
    /// This class is static. The first time a method within this class is called, it will run initialization code.
    /// </summary>
    public static class ExceptionLog
    {
        /// <summary>
        /// Lock for thread protection.
        /// </summary>
        private static readonly object ThreadLock;

        /// <summary>
        /// Path where all exception logs are stored.
        /// </summary>
        private static readonly string ExceptionLogsPath;

        /// <summary>
        /// True when we have checked (and possibly deleted) old logs.
        /// </summary>
        private static bool _oldLogsDeleted;

        /// <summary>
        /// Static constructor.
        /// </summary>
        static ExceptionLog()
        {
            try
            {
                ThreadLock = new object();
                // Every process and session shares this folder; file names keep their logs apart,
                // while the lock only serialises writes within one process.
                ExceptionLogsPath = Path.Combine(CommonRegistryLocalMachine.CommonPath, "Exception Logs");
                if (!Directory.Exists(ExceptionLogsPath))
                    Directory.CreateDirectory(ExceptionLogsPath);
                _oldLogsDeleted = false;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Log an exception.
        /// </summary>
        /// <param name="ex">Exception to log.</param>
        /// <param name="skipFrames">Number of stack frames to skip to record handler's name.</param>
        public static void LogException(Exception ex, int skipFrames)
        {
            try
            {
                // Create an exception log entry.
                ExceptionLogEntry entry = ExceptionLogEntryFactory.CreateExceptionLogEntry(ex, skipFrames + 1, DateTime.Now);
                // A null entry means the factory filtered the exception as expected by design;
                // nothing is written.
                if (entry != null)
                {
                    // The write runs on a separate task, so callers never wait on file I/O; the
                    // log entry, however, is built here on the calling thread so the handler stack
                    // is captured before returning.
                    Task task = new Task(() => LogException(entry));
                    // The empty faulted-only continuation observes any exception from the write,
                    // so a failed log write is dropped rather than surfacing as an unobserved task
                    // exception.
                    task.ContinueWith(x => { }, TaskContinuationOptions.OnlyOnFaulted);
                    task.Start();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Log an exception.
        /// </summary>
        /// <param name="entry">Exception entry to log.</param>
        private static void LogException(ExceptionLogEntry entry)
        {
            try
            {
                // The name is computed before taking the lock and from the current date, so an
                // entry written just after midnight goes into the next day's file.
                string fileName = LogFileName();

                // Lock until we've finished writing the log file.
                lock (ThreadLock)
                {
                    // Determine if log file is created.
                    bool isNewFile = !File.Exists(fileName);

                    // Open the existing file without truncating it, or create it.
                    using (FileStream fs = new FileStream(fileName, FileMode.OpenOrCreate))
                    {
                        // If this is a new file, write the JSON array boundaries.
                        if (isNewFile)
                        {
                            // A new file gets the opening bracket; every write ends with the
                            // closing bracket, so the file is always a complete JSON array between
                            // writes.
                            fs.WriteByte((byte)'[');
                        }
                        else
                        {
                            // Seek to right before the end of the file, and write a comma.
                            fs.Position = fs.Length - 1;
                            // This overwrites the trailing ']' left by the previous write with a
                            // comma; it assumes the last byte of an existing file is that bracket,
                            // e.g. "[{a}]" becomes "[{a}," before the next object and "]".
                            fs.WriteByte((byte)',');
                        }

                        // Now write the entry.
                        DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(ExceptionLogEntry));
                        serializer.WriteObject(fs, entry);

                        // Write the end of the array.
                        fs.WriteByte((byte)']');
                    }

                    // Delete old logs.
                    if (!_oldLogsDeleted)
                    {
                        // Pruning happens once per process, on the first successful write, and
                        // inside the lock so it cannot run alongside a write from this process.
                        DeleteOldLogs();
                        _oldLogsDeleted = true;
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Get the file name for a particular log file.
        /// Logs are organized by date. We use the following format:
        /// 
        /// ExceptionLog.Engagement.02-21-2014.S1.json 
        /// 
        /// "Engagement" is the process name of the running executable.
        /// "02-21-2014" is the date of the logged exception.
        /// "S1" is the Terminal Services session ID. We include this because if
        ///    Engagement is running on a shared environment like Citrix or Windows
        ///    Server 2008, there could be more than one Engagement instance running.
        ///    Seeing which session the log was generated from should help people
        ///    figure out who to contact for more information.
        /// Logs are stored in the "Exception Logs" folder under the common path.
        /// </summary>
        /// <returns>File name for a log file.</returns>
        private static string LogFileName()
        {
            Process p = Process.GetCurrentProcess();
            // The MM-dd-yyyy date and S-prefixed session id give one file per process name, day
            // and session, e.g. ExceptionLog.Engagement.02-21-2014.S1.json.
            string filename = string.Format("ExceptionLog.{0}.{1}.S{2}.json", p.ProcessName, DateTime.Now.ToString("MM-dd-yyyy"), p.SessionId);
            return Path.Combine(ExceptionLogsPath, filename);
        }

        /// <summary>
        /// Delete old exception log files.
        /// </summary>
        private static void DeleteOldLogs()
        {
            try
            {
                // Get a list of all the files within the folder.
                foreach (string filename in Directory.GetFiles(ExceptionLogsPath))
                {
                    // Only .json files are considered; other files in the folder are left alone.
                    if (filename.EndsWith(".json"))
                    {
                        // Get the File Last Write Time.
                        DateTime filetime = File.GetLastWriteTime(filename);

                        // Get the difference between the Current System Date/Time and the File Last Write Time.
                        TimeSpan diffdate = DateTime.Now.Subtract(filetime);

                        // If the Difference between the Current System Date/Time 
                        //  and the File Last Write Time is not within seven days
                        //  delete the file, otherwise let it exist on the system.
                        if (diffdate.Days > 6)
                        {
                            // Delete Each File that meets the above criteria.
                            File.Delete(filename);
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Any failure, such as a file locked by another process, ends the sweep and
                // propagates to the write task.
                throw;
            }
        }
    }
}
