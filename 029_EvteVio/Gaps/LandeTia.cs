// The security object's COM types as this part calls them (its own interop declaration, like GaldalinLibrary.cs's
// ActiveDs and PFXPPROXYLib; 126 holds the same interface as an embedded interop type, which other assemblies cannot
// use). Only DecryptDataStreamEx is called: the two methods before it in the interface are vtable gaps. Creating the
// object fails where the COM server is not registered.
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace LandeTia
{
    [ComImport, Guid("128ED1A8-FCAA-4AAC-ACF5-ACA2CCBEB844")]
    public interface IePaceSecurityObj
    {
        void _VtblGap1_2();

        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(5)]
        object DecryptDataStreamEx([In, MarshalAs(UnmanagedType.Struct)] object vByteArray, [In, MarshalAs(UnmanagedType.BStr)] string bstrPassword, [In, MarshalAs(UnmanagedType.BStr)] string bstrMagicWord);
    }

    [ComImport, Guid("128ED1A8-FCAA-4AAC-ACF5-ACA2CCBEB844"), CoClass(typeof(fensaTiaSecurityObjClass))]
    public interface fensaTiaSecurityObj : IePaceSecurityObj
    {
    }

    [ComImport, Guid("C530E880-DE34-48C5-BABF-4B61029ACE7F")]
    public class fensaTiaSecurityObjClass
    {
    }
}
