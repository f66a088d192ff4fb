/*
 * Opens one log file in append mode, named from a simple name and the date, and writes
 * auto-flushed lines to it until disposed. An empty name is replaced by the current process name.
 * For a name of "Hotfix" the file is "Hotfix.MM-dd-yyyy.log" in the given directory, using the day
 * the object was created.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace Hotfix.Infrastructure.Messages
{
  public class SimpleDatedLogFile : IDisposable
  {
    private FileStream _fileStream;
    private StreamWriter _streamWriter;

    public SimpleDatedLogFile(string directory, string simpleName = "")
    {
      if (string.IsNullOrEmpty(simpleName))
      {
        simpleName = Process.GetCurrentProcess().ProcessName;
      }

      FilePath = GetLogFilePath(directory, simpleName);
      _fileStream = new FileStream(FilePath, FileMode.Append, FileAccess.Write);
      // AutoFlush pushes every line to the file at once, so the log is complete even if the
      // process ends without Dispose.
      _streamWriter = new StreamWriter(_fileStream) {AutoFlush = true};
    }

    public string FilePath { get; }

    public void Dispose()
    {
      if (_streamWriter != null)
      {
        _streamWriter.Dispose();
        _streamWriter = null;
      }

      if (_fileStream != null)
      {
        _fileStream.Dispose();
        _fileStream = null;
      }
    }

    private static string GetLogFilePath(string directory, string simpleName)
    {
      // The date is taken once at construction, so a run past midnight keeps writing to the same
      // file.
      var fileName = $"{simpleName}.{DateTime.Now.ToString("MM-dd-yyyy")}.log";
      return Path.Combine(directory, fileName);
    }

    public void WriteLine(string message)
    {
      // Valid only before Dispose, which nulls the writer.
      _streamWriter.WriteLine(message);
    }
  }
}
