using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Galdalin.TorreZa.CCW
{
    /// <summary>
    /// The COM object-safety interface (KB Q241981) that OuterCCW implements so that scripts may create it without the
    /// safety warning; declared nowhere for this part (138 and 078 each declare their own copy).
    /// </summary>
    [ComImport, Guid("CB5BDC81-93C1-11CF-8F20-00805F2CD064"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IObjectSafety
    {
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetInterfaceSafetyOptions(ref Guid riid, out int pdwSupportedOptions, out int pdwEnabledOptions);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SetInterfaceSafetyOptions(ref Guid riid, int dwOptionSetMask, int dwEnabledOptions);
    }
}
