/*
 * Starts an executable without a window, with both output streams redirected, waits for it to exit
 * and turns any failure into a Win32Exception. Standard output is gathered asynchronously into the
 * static _standardOutput through StandardOutputHandler, while standard error is read
 * synchronously. A nonzero exit code, or -1 when starting or waiting threw, raises a
 * Win32Exception whose message holds the command line and any captured output.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Text;

namespace Hotfix.Infrastructure.ExternalProcesses
{
  class ExternalProcess
  {
    private static StringBuilder _standardOutput;

    /// <summary>
    /// This class helps launch an external exe process. For example, to launch
    /// gacutil.exe, regasm.exe, or regsvr32.exe.
    /// </summary>
    public static void Run(string exeFilePath, string arguments)
    {
      int exitCode;
      var standardError = string.Empty;
      try
      {
        var process = new Process
        {
          StartInfo =
          {
            CreateNoWindow = true,
            FileName = exeFilePath,
            UseShellExecute = false,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            Verb = @"runas",
            Arguments = arguments
          }
        };

        // Resets the static buffer so output from an earlier run is not reported with this one.
        _standardOutput = new StringBuilder(string.Empty);
        process.OutputDataReceived += StandardOutputHandler;

        process.Start();
        // Reading standard output asynchronously while draining standard error synchronously keeps
        // the child from blocking when both pipes fill.
        process.BeginOutputReadLine();
        standardError = process.StandardError.ReadToEnd();
        process.WaitForExit();
        exitCode = process.ExitCode;
      }
      catch (Exception)
      {
        // Start or wait failed, for example a missing executable; -1 makes the check below report
        // it.
        exitCode = -1;
      }

      if (exitCode != 0)
      {
        // The message starts with the command line, then appends standard error and standard
        // output when they are not empty.
        var errorMessage = exeFilePath + " " + arguments;
        
        if (!string.IsNullOrEmpty(standardError))
        {
          errorMessage = errorMessage + Environment.NewLine + standardError;
        }

        var standardOutput = _standardOutput.ToString();

        if (!string.IsNullOrEmpty(standardOutput))
        {
          errorMessage = errorMessage + Environment.NewLine + standardOutput;
        }

        throw new Win32Exception(exitCode, errorMessage);
      }
    }

    private static void StandardOutputHandler(object sendingProcess, DataReceivedEventArgs outLine)
    {
      if (!string.IsNullOrEmpty(outLine.Data))
      {
        // Each non-empty line is added with a leading newline; empty lines are skipped.
        _standardOutput.Append(Environment.NewLine + outLine.Data);
      }
    }
  }
}
