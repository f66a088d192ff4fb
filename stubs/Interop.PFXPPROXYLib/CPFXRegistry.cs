// Stand-in for IPFXRegistry / coclass CPFXRegistry of the COM type library PFXPPROXYLib: reads and writes the
// product's registry values on an office server through the kernel server. Only the members 125 (BinMgr) calls;
// the kernel server is not here, so creating CPFXRegistry fails as COM does for a class that is not registered.
using System.Runtime.InteropServices;

namespace PFXPPROXYLib
{
    public interface IPFXRegistry
    {
        object ReadGaldalinRegValue2(string serverName, string valueName, string section);
        void SetGaldalinRegValue(string serverName, string valueName, string section, string value, string valueType);
    }

    public class CPFXRegistry : IPFXRegistry
    {
        public CPFXRegistry()
        {
            throw new COMException("Retrieving the COM class factory for component PFXPPROXYLib.CPFXRegistry failed: Class not registered", unchecked((int)0x80040154));
        }

        public object ReadGaldalinRegValue2(string serverName, string valueName, string section) { return null; }
        public void SetGaldalinRegValue(string serverName, string valueName, string section, string value, string valueType) { }
    }
}
