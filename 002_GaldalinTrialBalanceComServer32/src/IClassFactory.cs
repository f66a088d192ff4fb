/*
 * Declares the standard COM class-factory interface so managed code can create objects and lock
 * the server using raw HRESULT results.
 */
using System;
using System.Runtime.InteropServices;

namespace Galdalin.TrialBalance.ComServer32
{
    [ComVisible(false), ComImport]
    [Guid("00000001-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IClassFactory
    {
        /// <summary>
        /// PreserveSig hands back the HRESULT as an int instead of turning failure codes into
        /// exceptions.
        /// </summary>
        [PreserveSig]
        int CreateInstance(IntPtr pUnkOuter, ref Guid riid, out IntPtr ppvObject);
        [PreserveSig]
        int LockServer(bool fLock);
    }
}
