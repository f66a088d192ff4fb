/*
 * Static logger that writes time-stamped lines to the console and, once Initialize has run, to a
 * dated log file. GetLogFolder uses the application root from RegistryHelper plus "Common", or
 * else the directory of the executing assembly. Before Initialize, lines go only to the console.
 * SimpleExceptionFormatter renders an exception as its type, throwing method, message and help
 * link for WriteException.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using Hotfix.Infrastructure.AssemblyMetadata;
using Hotfix.Infrastructure.Helpers;
using Hotfix.Infrastructure.Scenarios;

namespace Hotfix.Infrastructure.Messages
{
  public class Logger
  {
    private static SimpleDatedLogFile LogFile { get; set; }

    public static String GetLogFolder()
    {
      var applicationRootPath = RegistryHelper.ApplicationRootPath;

      // A null or empty root falls back to the folder holding this assembly.
      if (string.IsNullOrEmpty(applicationRootPath))
      {
        return Path.GetDirectoryName(Assembly.GetExecutingAssembly().ManifestModule.FullyQualifiedName);
      }
      else
      {
        return Path.Combine(applicationRootPath, "Common");
      }
    }

    public static void Initialize(string simpleName)
    {
      LogFile = new SimpleDatedLogFile(GetLogFolder(), simpleName);
    }

    public static void LaunchInNotepad()
    {
      // Initialize must have run first, since LogFile is used here without a check.
      Process.Start("notepad.exe", LogFile.FilePath);
    }

    public static void WriteLines(string[] lines)
    {
      if (lines == null) return;

      foreach (var line in lines)
      {
        WriteLine(line);
      }
    }

    public static void WriteLine(string message)
    {
      if (message == null) return;
      
      // Prefixes the local long time, for example "2:03:07 PM Copying files" under an en-US
      // culture.
      message = string.Format("{0} {1}", DateTime.Now.ToLongTimeString(), message);      
      Console.WriteLine(message);
      LogFile?.WriteLine(message);
    }

    public static void WriteException(Exception ex)
    {
      WriteLine(SimpleExceptionFormatter.Format(ex));
    }
  }

  class SimpleExceptionFormatter
  {
    public static string Format(Exception ex)
    {
      // For example "System.IO.IOException in Some.Namespace.Type.Copy" followed by a newline.
      var errorMessage = $"{ex.GetType()} in {Format(ex.TargetSite)}" + Environment.NewLine;
      errorMessage = errorMessage + ex.Message + Environment.NewLine;
      if (!string.IsNullOrEmpty(ex.HelpLink))
      {
        // The help link is appended without a trailing newline.
        errorMessage += ex.HelpLink;
      }

      return errorMessage;
    }

    private static string Format(MethodBase method)
    {
      // TargetSite is null for an exception that was never thrown (or one that crossed domains).
      if (method == null) return string.Empty;
      // ReflectedType can be null, and then only the bare method name is returned.
      var type = method.ReflectedType != null ? method.ReflectedType.FullName : string.Empty;
      if (type != string.Empty)
      {
        return $"{type}.{method.Name}";
      }

      return method.Name;
    }
  }
}
