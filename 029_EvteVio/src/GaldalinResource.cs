// Stand-in for the COM class GaldalinResource of the outside type library PFXPPROXYLib (the kernel server's
// version information object), whose interface IGaldalinResource GaldalinLibrary.cs declares in this part: the
// coclass must derive from that declaration, so it stands here and not in stubs/Interop.PFXPPROXYLib. The real
// object lives in the kernel server, which is not here: creating it fails as COM does for a class that is not
// registered.
using System.Runtime.InteropServices;

namespace PFXPPROXYLib
{
    [ComImport, Guid("96E27D08-5875-4878-BD9E-BD84C5633803"), CoClass(typeof(GaldalinResourceClass))]
    public interface GaldalinResource : IGaldalinResource
    {
    }

    public class GaldalinResourceClass
    {
        public GaldalinResourceClass()
        {
            throw new COMException("Retrieving the COM class factory for component GaldalinResource failed: Class not registered", unchecked((int)0x80040154));
        }
    }
}
