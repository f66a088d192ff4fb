/*
 * Unpacks gacutil.exe, its config file and gacutlrc.dll from embedded resources into a
 * SelfDeletingTempFolder when constructed. It then runs that copy through ExternalProcess to
 * install or uninstall assemblies. Install and Uninstall must be called before Dispose, which
 * disposes the temp folder.
 */
using System;
using System.IO;
using System.Text;
using Hotfix.Infrastructure.Helpers;
using Hotfix.Infrastructure.Resources;

namespace Hotfix.Infrastructure.ExternalProcesses
{
  public class GacUtil : IDisposable
  {
    private readonly string _gacUtilExeFilePath;

    public GacUtil()
    {
      TempFolder = new SelfDeletingTempFolder();
      _gacUtilExeFilePath = Path.Combine(TempFolder.Path, "gacutil.exe");
      Initialize();
    }

    public SelfDeletingTempFolder TempFolder { get; private set; }

    public void Dispose()
    {
      Dispose(true);
    }

    private void Initialize()
    {
      Directory.CreateDirectory(TempFolder.Path);

      FileHelper.StreamByteArrayToFile(Path.Combine(TempFolder.Path, @"gacutil.exe"), Resources.Resources.gacutil_exe);
      FileHelper.StreamByteArrayToFile(Path.Combine(TempFolder.Path, @"gacutil.exe.config"), Encoding.ASCII.GetBytes(Resources.Resources.gacutil_exe_config));
      FileHelper.StreamByteArrayToFile(Path.Combine(TempFolder.Path, @"gacutlrc.dll"), Resources.Resources.gacutlrc_dll);
    }

    public void Install(string assemblyPath)
    {
      // /i installs from the file path; /f overwrites an existing copy of the same assembly.
      ExternalProcess.Run(_gacUtilExeFilePath, $"/i \"{assemblyPath}\" /f");
    }

    public void Uninstall(string assemblyFullName)
    {
      // Takes an assembly name, such as AssemblyProperties.AssemblyFullName, not a file path.
      ExternalProcess.Run(_gacUtilExeFilePath, $"/u \"{assemblyFullName}\"");      
    }

    protected virtual void Dispose(bool disposing)
    {
      // Clearing the reference lets Dispose be called more than once.
      if (TempFolder != null)
      {
        TempFolder.Dispose();
        TempFolder = null;
      }
    }
  }
}
