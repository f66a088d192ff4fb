// Stand-in for IPFXProcess of the COM type library PFXPPROXYLib (the kernel server's process starter, reached
// through CLSID EF2BFEC8-F89C-4E9F-9D80-0CCA673196A1). Only the member the product calls; the real object lives
// in the kernel server, which is not here.
namespace PFXPPROXYLib
{
    public interface IPFXProcess
    {
        /// <summary>Asks the server on <paramref name="machineName"/> to start <paramref name="exeName"/> from
        /// <paramref name="folder"/> with <paramref name="commandLine"/>; answers a status text.</summary>
        object CreateGaldalinProcess(string machineName, string exeName, string folder, string commandLine);
    }
}
