// Structured storage (compound file / CHM "ITS" storage) COM interfaces and flags named by BaseStorageWrapper,
// IStorageWrapper, ITStorageWrapper, Ole32 and ChmLibrary; declared nowhere in the tree. Member order follows the
// COM vtables of IStorage and IITStorage.
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using FILETIME = System.Runtime.InteropServices.ComTypes.FILETIME;
using STATSTG = System.Runtime.InteropServices.ComTypes.STATSTG;

namespace Interop.DSOFile
{
    // Imported by Ole32.cs and DsoFileWrapperfor2007.cs; none of its types are called.
}

namespace Galdalin.CommonLibrary
{
    /// <summary>IStorage.</summary>
    [ComImport, Guid("0000000B-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IStorageInterface
    {
        IStream CreateStream([MarshalAs(UnmanagedType.LPWStr)] string pwcsName, int grfMode, int reserved1, int reserved2);
        IStream OpenStream([MarshalAs(UnmanagedType.LPWStr)] string pwcsName, IntPtr reserved1, int grfMode, int reserved2);
        IStorageInterface CreateStorage([MarshalAs(UnmanagedType.LPWStr)] string pwcsName, int grfMode, int reserved1, int reserved2);
        IStorageInterface OpenStorage([MarshalAs(UnmanagedType.LPWStr)] string pwcsName, IntPtr pstgPriority, int grfMode, IntPtr snbExclude, int reserved);
        void CopyTo(int ciidExclude, [MarshalAs(UnmanagedType.LPArray)] Guid[] rgiidExclude, IntPtr snbExclude, IStorageInterface pstgDest);
        void MoveElementTo([MarshalAs(UnmanagedType.LPWStr)] string pwcsName, IStorageInterface pstgDest, [MarshalAs(UnmanagedType.LPWStr)] string pwcsNewName, int grfFlags);
        void Commit(int grfCommitFlags);
        void Revert();
        void EnumElements(int reserved1, IntPtr reserved2, int reserved3, out IEnumSTATSTG ppEnum);
        void DestroyElement([MarshalAs(UnmanagedType.LPWStr)] string pwcsName);
        void RenameElement([MarshalAs(UnmanagedType.LPWStr)] string pwcsOldName, [MarshalAs(UnmanagedType.LPWStr)] string pwcsNewName);
        void SetElementTimes([MarshalAs(UnmanagedType.LPWStr)] string pwcsName, ref FILETIME pctime, ref FILETIME patime, ref FILETIME pmtime);
        void SetClass(ref Guid clsid);
        void SetStateBits(int grfStateBits, int grfMask);
        void Stat(out STATSTG pstatstg, int grfStatFlag);
    }

    /// <summary>IITStorage: opens the storage inside a compiled help (.chm) file.</summary>
    [ComImport, Guid("88CC31DE-27AB-11D0-9DF9-00A0C922E6EC"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ITStorageInterface
    {
        IStorageInterface StgCreateDocfile([MarshalAs(UnmanagedType.LPWStr)] string pwcsName, int grfMode, int reserved);
        IStorageInterface StgCreateDocfileOnILockBytes(IntPtr plkbyt, int grfMode, int reserved);
        int StgIsStorageFile([MarshalAs(UnmanagedType.LPWStr)] string pwcsName);
        int StgIsStorageILockBytes(IntPtr plkbyt);
        IStorageInterface StgOpenStorage([MarshalAs(UnmanagedType.LPWStr)] string pwcsName, IntPtr pstgPriority, int grfMode, IntPtr snbExclude, int reserved);
        IStorageInterface StgOpenStorageOnILockBytes(IntPtr plkbyt, IntPtr pStgPriority, int grfMode, IntPtr snbExclude, int reserved);
        void StgSetTimes([MarshalAs(UnmanagedType.LPWStr)] string lpszName, ref FILETIME pctime, ref FILETIME patime, ref FILETIME pmtime);
        void SetControlData(ref ITS_Control_Data pControlData);
        void DefaultControlData(out IntPtr ppControlData);
        void Compact([MarshalAs(UnmanagedType.LPWStr)] string pwcsName, int iLev);
    }

    /// <summary>The ITStorage coclass (itss.dll).</summary>
    [ComImport, Guid("5D02926A-212E-11D0-9DF9-00A0C922E6EC")]
    public class ITStorageInternal
    {
    }

    [Flags]
    public enum STGM
    {
        STGM_READ = 0x00000000,
        STGM_WRITE = 0x00000001,
        STGM_READWRITE = 0x00000002,
        STGM_SHARE_DENY_NONE = 0x00000040,
        STGM_SHARE_DENY_READ = 0x00000030,
        STGM_SHARE_DENY_WRITE = 0x00000020,
        STGM_SHARE_EXCLUSIVE = 0x00000010
    }

    [Flags]
    public enum STGMODE
    {
        STGM_READ = 0x00000000,
        STGM_SHARE_EXCLUSIVE = 0x00000010
    }

    /// <summary>Mode flags passed to StgOpenStorage.</summary>
    public static class StorageAccess
    {
        public static class Mode
        {
            public enum STGM
            {
                Read = 0x00000000,
                ShareExclusive = 0x00000010
            }

            public enum IStorage
            {
                SNB_Reserved = 0
            }
        }
    }

    /// <summary>One storage or stream found in a structured storage file.</summary>
    public class FileObject
    {
        public StgType FileType;
        public IStorageInterface FileStorage;
        public IStream FileStream;
        public string FilePath = string.Empty;
        public string FileUrl = string.Empty;
        public string FileName = string.Empty;

        /// <summary>A stream entry can be read; a storage entry cannot.</summary>
        public bool CanRead
        {
            get { return FileStream != null; }
        }
    }
}

namespace Galdalin.CommonLibrary.Win32Api
{
    public partial class Ole32
    {
        [DllImport("ole32.dll")]
        public static extern int GetRunningObjectTable(int reserved, out IRunningObjectTable prot);

        [DllImport("ole32.dll")]
        public static extern int CreateBindCtx(int reserved, out IBindCtx ppbc);
    }

    public static class Shell32
    {
        public const uint SHGFI_ICON = 0x000000100;
        public const uint SHGFI_LARGEICON = 0x000000000;
        public const uint SHGFI_SMALLICON = 0x000000001;

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct Shfileinfo
        {
            public IntPtr hIcon;
            public int iIcon;
            public uint dwAttributes;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szDisplayName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
            public string szTypeName;
        }

        [DllImport("shell32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes, ref Shfileinfo psfi, uint cbFileInfo, uint uFlags);
    }

    public static partial class User32
    {
        /// <summary>Destroys an icon handle, such as the one SHGetFileInfo returns.</summary>
        [DllImport("user32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool DestroyIcon(IntPtr hIcon);
    }
}
