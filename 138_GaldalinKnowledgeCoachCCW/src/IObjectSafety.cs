/*
 * Declares the COM interface IObjectSafety under its fixed IID, so that OuterCCW can implement it
 * for COM callers.
 */
using System;

using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace Galdalin.KnowledgeCoach.CCW
{
    [ComImport]
    [Guid("9F893A4C-DFF0-40b2-9D12-AF79DCB08E4E")]
     [
      InterfaceType(ComInterfaceType.InterfaceIsIUnknown)
   ]
    internal interface IObjectSafety
    {
        /// <summary>
        /// PreserveSig passes the int return through as the raw HRESULT instead of turning failures
        /// into exceptions.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetInterfaceSafetyOptions(ref Guid riid, out int pdwSupportedOptions, out int pdwEnabledOptions);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SetInterfaceSafetyOptions(ref Guid riid, int dwOptionSetMask, int dwEnabledOptions);
    }
}
