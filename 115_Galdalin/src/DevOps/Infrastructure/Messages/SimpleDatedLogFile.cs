/*
 * Appends lines to a per-day log file named Name.MM-dd-yyyy.log in the given folder, flushing each
 * line at once.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace Galdalin.DevOps.Infrastructure.Messages
{
    public class SimpleDatedLogFile : IDisposable
    {
        private FileStream _fileStream;
        private StreamWriter _streamWriter;

        public SimpleDatedLogFile(string directory, string simpleName = "")
        {
            if (string.IsNullOrEmpty(simpleName))
            {
                // An empty name falls back to the running process's name.
                simpleName = Process.GetCurrentProcess().ProcessName;
            }
            FilePath = GetLogFilePath(directory, simpleName);
            // Append mode creates the file if absent and keeps lines from earlier runs on the same
            // day; the date is fixed at construction, so a writer kept open past midnight stays on
            // the earlier day's file.
            _fileStream = new FileStream(FilePath, FileMode.Append, FileAccess.Write);
            _streamWriter = new StreamWriter(_fileStream) { AutoFlush = true };
        }

        public string FilePath { get; }

        public void Dispose()
        {
            _streamWriter?.Dispose();
            _streamWriter = null;
            _fileStream?.Dispose();
            _fileStream = null;
        }

        private static string GetLogFilePath(string directory, string simpleName)
        {
            var fileName = $@"{simpleName}.{DateTime.Now:MM-dd-yyyy}.log";
            return Path.Combine(directory, fileName);
        }

        public void WriteLine(string message) => _streamWriter.WriteLine(message);
    }
}
