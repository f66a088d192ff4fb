/*
 * Exposes the Win32 StgOpenStorage call, which opens a compound storage file by name, returns an
 * HRESULT and hands back the root storage through the out parameter.
 */
using System;
using System.Runtime.InteropServices;
using Interop.DSOFile;

namespace Galdalin.CommonLibrary.Win32Api
{
    public partial class Ole32
    {
        [DllImport("Ole32.dll")]
        public static extern int StgOpenStorage(
        [MarshalAs(UnmanagedType.LPWStr)]
        String wcsName,
        IStorageInterface pstgPriority,
        int grfMode,
        IntPtr snbExclude,
        int reserved,
        out IStorageInterface storage);
    }
}
