/*
 * Registers or unregisters a native COM DLL by running RegSvr32.exe silently (/s) through
 * ExternalProcess; only the bare file name is given, so Windows resolves its location.
 */
namespace Hotfix.Infrastructure.ExternalProcesses
{
  public class RegSvr32
  {
    private readonly string _regSvr32ExeFilePath;   

    public RegSvr32()
    {
      _regSvr32ExeFilePath = @"RegSvr32.exe";
    }      

    public void Register(string comFilePath)
    {
      ExternalProcess.Run(_regSvr32ExeFilePath, $"\"{comFilePath}\" /s");      
    }

    public void Unregister(string comFilePath)
    {
      // /u unregisters instead of registering.
      ExternalProcess.Run(_regSvr32ExeFilePath, $"\"{comFilePath}\" /s /u");
    }
  }
}
