/*
 * Writes timestamped messages to the console and, once Initialize has run, to a per-day log file.
 * Logger holds the shared static SimpleDatedLogFile, and GetLogFolder picks its folder from
 * registry-derived paths. SimpleExceptionFormatter turns an exception into the text that
 * WriteException logs.
 */
namespace Hotfix.Infrastructure.Messages
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Reflection;

    using Hotfix.Infrastructure.Helpers;

    public class Logger
    {
        private static SimpleDatedLogFile LogFile { get; set; }

        /// <summary>
        /// Uses &lt;application root&gt;\Common when the registry yields a root, and otherwise the
        /// directory of the executing assembly's manifest module.
        /// </summary>
        public static string GetLogFolder()
        {
            return string.IsNullOrEmpty(RegistryHelper.ApplicationRootPath)
                       ? Path.GetDirectoryName(Assembly.GetExecutingAssembly().ManifestModule.FullyQualifiedName)
                       : Path.Combine(RegistryHelper.ApplicationRootPath, "Common");
        }

        public static void Initialize(string simpleName)
        {
            LogFile = new SimpleDatedLogFile(GetLogFolder(), simpleName);
        }

        public static void LaunchInNotepad()
        {
            // Requires Initialize first, because LogFile stays null until then.
            Process.Start("notepad.exe", LogFile.FilePath);
        }

        public static void WriteLines(string[] lines)
        {
            if (lines == null)
            {
                return;
            }

            foreach (var eachLine in lines)
            {
                WriteLine(eachLine);
            }
        }

        public static void WriteLine(string message)
        {
            if (message == null)
            {
                return;
            }

            // Prefixes the local time in long time format. Before Initialize, the null-conditional
            // call skips the file and the message reaches only the console.
            message = string.Format("{0} {1}", DateTime.Now.ToLongTimeString(), message);
            Console.WriteLine(message);
            LogFile?.WriteLine(message);
        }

        public static void WriteException(Exception ex)
        {
            WriteLine(SimpleExceptionFormatter.Format(ex));
        }
    }

    public class SimpleDatedLogFile : IDisposable
    {
        public SimpleDatedLogFile(string directory, string simpleName = "")
        {
            // An empty name falls back to the current process name.
            if (string.IsNullOrEmpty(simpleName))
            {
                simpleName = Process.GetCurrentProcess().ProcessName;
            }

            FilePath = GetLogFilePath(directory, simpleName);
            // FileMode.Append creates the file or continues it, so repeated runs on one day share
            // one file, and AutoFlush writes each line to disk at once.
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
            // e.g. simpleName "Setup" gives Setup.MM-dd-yyyy.log, filled with the current local
            // month, day and year.
            var filename = string.Format("{0}.{1}.log", simpleName, DateTime.Now.ToString("MM-dd-yyyy"));
            return Path.Combine(directory, filename);
        }

        public void WriteLine(string message)
        {
            _streamWriter.WriteLine(message);
        }

        private FileStream _fileStream;

        private StreamWriter _streamWriter;
    }

    internal class SimpleExceptionFormatter
    {
        public static string Format(Exception ex)
        {
            // Produces "<type> in <declaring type>.<method>", then the message on the next line,
            // then HelpLink if present; inner exceptions and the stack trace are not included.
            string exceptionText = string.Format("{0} in {1}", ex.GetType(), Format(ex.TargetSite)) + Environment.NewLine;

            exceptionText += ex.Message + Environment.NewLine;

            if (!string.IsNullOrEmpty(ex.HelpLink))
            {
                exceptionText += ex.HelpLink;
            }

            return exceptionText;
        }

        private static string Format(MethodBase method)
        {
            if (method == null)
            {
                return string.Empty;
            }

            // When ReflectedType is null, only the bare method name is returned.
            var moduleName = method.ReflectedType != null ? method.ReflectedType.FullName : String.Empty;

            return moduleName != string.Empty ? string.Format("{0}.{1}", moduleName, method.Name) : method.Name;
        }
    }
}
