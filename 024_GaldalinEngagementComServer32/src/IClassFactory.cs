/*
 * Declares the standard COM class factory interface for managed use, with its two methods in the
 * vtable order that follows IUnknown's.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Galdalin.Engagement.ComServer32
{

    [ComVisible(false)]
    [ComImport, Guid("00000001-0000-0000-C000-000000000046"),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    interface IClassFactory
    {
        /// <summary>
        /// PreserveSig returns the HRESULT as an int instead of turning failures into exceptions.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int CreateInstance(IntPtr pUnkOuter, ref Guid riid, out IntPtr ppvObject);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int LockServer(bool fLock);
    }
}
