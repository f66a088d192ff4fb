/*
 * Registers or unregisters .NET assemblies for COM by running the 32-bit or 64-bit .NET 4
 * RegAsm.exe through ExternalProcess. Each command line is logged first. When the chosen
 * RegAsm.exe does not exist the call does nothing and raises no error, and when SuppressRegasm is
 * set it stops after logging.
 */
using System.IO;
using System.Runtime.InteropServices;
using Hotfix.Infrastructure.Messages;

namespace Hotfix.Infrastructure.ExternalProcesses
{
  public class RegAsm
  {
    private readonly string _regAsm32ExeFilePath;
    private readonly string _regAsm64ExeFilePath;

    public RegAsm()
    {
      // Goes up two levels from the runtime directory and into the named framework folder. For
      // example, C:\Windows\Microsoft.NET\Framework64\v4.0.30319\ resolves to
      // C:\Windows\Microsoft.NET\Framework\v4.0.30319\RegAsm.exe; the next line gives the
      // Framework64 copy.
      _regAsm32ExeFilePath = Path.GetFullPath(Path.Combine(RuntimeEnvironment.GetRuntimeDirectory(), ".." + '\\' + ".." + '\\' + @"Framework\v4.0.30319", @"RegAsm.exe"));
      _regAsm64ExeFilePath = Path.GetFullPath(Path.Combine(RuntimeEnvironment.GetRuntimeDirectory(), ".." + '\\' + ".." + '\\' + @"Framework64\v4.0.30319", @"RegAsm.exe"));
    }

    /// <summary>
    /// For unit testing
    /// </summary>
    public static bool SuppressRegasm { get; set; }

    public void Register32(string assemblyPath, bool codebase, bool tlb)
    {
      Register(_regAsm32ExeFilePath, assemblyPath, codebase, tlb);
    }

    public void Register64(string assemblyPath, bool codebase, bool tlb)
    {
      Register(_regAsm64ExeFilePath, assemblyPath, codebase, tlb);
    }

    public void Unregister32(string assemblyPath)
    {
      Unregister(_regAsm32ExeFilePath, assemblyPath);
    }

    public void Unregister64(string assemblyPath)
    {
      Unregister(_regAsm64ExeFilePath, assemblyPath);
    }

    private void Register(string regAsmExeFilePath, string assemblyPath, bool codebase, bool tlb)
    {
      if (File.Exists(regAsmExeFilePath))
      {
        // /codebase records the file path in the registry and /tlb also exports a type library; an
        // unset option leaves only blank space in the arguments.
        var arguments = $"\"{assemblyPath}\" /register /nologo {(codebase ? "/codebase" : string.Empty)} {(tlb ? " /tlb" : string.Empty)}";

        Logger.WriteLine(regAsmExeFilePath + ' ' + arguments);
        // The command is logged even when suppressed, so tests can still see what would have run.
        if (!SuppressRegasm)
        {
          ExternalProcess.Run(regAsmExeFilePath, arguments);
        }
      }
    }

    private void Unregister(string regAsmExeFilePath, string assemblyPath)
    {
      if (File.Exists(regAsmExeFilePath))
      {
        var arguments = $"\"{assemblyPath}\" /unregister /nologo";

        Logger.WriteLine(regAsmExeFilePath + ' ' + arguments);
        if (!SuppressRegasm)
        {
          ExternalProcess.Run(regAsmExeFilePath, arguments);
        }
      }      
    }
  }
}
