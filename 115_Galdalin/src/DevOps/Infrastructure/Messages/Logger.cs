/*
 * Static logger that stamps each line with the local time and writes it to the console and, once
 * Initialize has created the dated log file, to that file too; before Initialize, lines reach only
 * the console.
 */
using System;
using System.IO;
using System.Reflection;
using Galdalin.DevOps.Infrastructure.Helpers;

namespace Galdalin.DevOps.Infrastructure.Messages
{
    public class Logger
    {
        private static SimpleDatedLogFile LogFile { get; set; }

        /// <summary>
        /// The folder is Common under the registry-derived root, else the folder of this
        /// infrastructure assembly.
        /// </summary>
        public static string GetLogFolder() =>
            string.IsNullOrEmpty(RegistryHelper.ApplicationRootPath)
                ? Path.GetDirectoryName(Assembly.GetExecutingAssembly().ManifestModule.FullyQualifiedName)
                : Path.Combine(RegistryHelper.ApplicationRootPath, @"Common");

        public static void Initialize(string simpleName) =>
            LogFile = new SimpleDatedLogFile(GetLogFolder(), simpleName);

        /// <summary>
        /// Throws if Initialize has not run, since LogFile is then null.
        /// </summary>
        public static void LaunchInNotepad() =>
            System.Diagnostics.Process.Start("notepad.exe", LogFile.FilePath);

        public static void WriteLines(string[] lines)
        {
            if (lines == null)
            {
                return;
            }
            foreach (var line in lines)
            {
                WriteLine(line);
            }
        }

        public static void WriteLine(string message)
        {
            if (message == null)
            {
                return;
            }
            message =  $@"{DateTime.Now.ToLongTimeString()} {message}";
            Console.WriteLine(message);
            LogFile?.WriteLine(message);
        }

        public static void WriteException(Exception ex) => WriteLine(SimpleExceptionFormatter.Format(ex));
    }
}
