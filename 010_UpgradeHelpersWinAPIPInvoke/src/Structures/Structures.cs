using System.Runtime.InteropServices;

// Written in place of the missing structure declarations that the wrappers and bindings of this
// part pass to the Windows API; layouts are those of the Win32 headers, in the 32-bit VB6 shape
// (handles and pointers as int).
namespace UpgradeHelpers.WinAPI.PInvoke.Structures
{
	[StructLayout(LayoutKind.Sequential)]
	public struct POINTAPI
	{
		public int x;
		public int y;
	}

	/// <summary>
	/// Right and Bottom are edges, not sizes: Left 10, Right 110 gives a width of 100.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct RECT
	{
		public int Left;
		public int Top;
		public int Right;
		public int Bottom;
	}
}

namespace UpgradeHelpers.WinAPI.PInvoke.UnsafeNative.Structures
{
	[StructLayout(LayoutKind.Sequential)]
	public struct POINTAPI
	{
		public int x;
		public int y;
	}

	/// <summary>
	/// Sequential layout, so the five points must keep this order (5 × 8 = 40 bytes).
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct MINMAXINFO
	{
		public POINTAPI ptReserved;
		public POINTAPI ptMaxSize;
		public POINTAPI ptMaxPosition;
		public POINTAPI ptMinTrackSize;
		public POINTAPI ptMaxTrackSize;
	}

	/// <summary>
	/// nLength must hold the structure size, 12 bytes with these three ints, before the call.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct SECURITY_ATTRIBUTES
	{
		public int nLength;
		public int lpSecurityDescriptor;
		public int bInheritHandle;
	}

	/// <summary>
	/// dwOSVersionInfoSize must be set to Marshal.SizeOf of this type before the call. With ANSI
	/// that is 5 × 4 + 128 = 148.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
	public struct OSVERSIONINFO
	{
		public int dwOSVersionInfoSize;
		public int dwMajorVersion;
		public int dwMinorVersion;
		public int dwBuildNumber;
		public int dwPlatformId;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
		public string szCSDVersion;
	}

	/// <summary>
	/// The two halves form one 64-bit count: ((long)dwHighDateTime &lt;&lt; 32) |
	/// (uint)dwLowDateTime. Low must be read as unsigned.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct FILETIME
	{
		public int dwLowDateTime;
		public int dwHighDateTime;
	}

	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
	public struct WIN32_FIND_DATA_Renamed2
	{
		public int dwFileAttributes;
		public FILETIME ftCreationTime;
		public FILETIME ftLastAccessTime;
		public FILETIME ftLastWriteTime;
		public int nFileSizeHigh;
		public int nFileSizeLow;
		public int dwReserved0;
		public int dwReserved1;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
		public string cFileName;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
		public string cAlternate;
	}

	/// <summary>
	/// lStructSize must hold the marshalled size before the call. nFileOffset and nFileExtension
	/// are 16-bit, as the header declares.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
	public struct OPENFILENAME
	{
		public int lStructSize;
		public int hwndOwner;
		public int hInstance;
		public string lpstrFilter;
		public string lpstrCustomFilter;
		public int nMaxCustFilter;
		public int nFilterIndex;
		public string lpstrFile;
		public int nMaxFile;
		public string lpstrFileTitle;
		public int nMaxFileTitle;
		public string lpstrInitialDir;
		public string lpstrTitle;
		public int flags;
		public short nFileOffset;
		public short nFileExtension;
		public string lpstrDefExt;
		public int lCustData;
		public int lpfnHook;
		public string lpTemplateName;
	}

	// The three GUID layouts the converted modules each declared under their own name.
	[StructLayout(LayoutKind.Sequential)]
	public struct GUID_t
	{
		public int Data1;
		public short Data2;
		public short Data3;
		/// <summary>
		/// Data4 must be exactly 8 bytes, giving a 16-byte GUID.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
		public byte[] Data4;
	}

	[StructLayout(LayoutKind.Sequential)]
	public struct GUID_t_Renamed
	{
		public int Data1;
		public short Data2;
		public short Data3;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
		public byte[] Data4;
	}

	[StructLayout(LayoutKind.Sequential)]
	public struct GUID_t_Renamed2
	{
		public int Data1;
		public short Data2;
		public short Data3;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
		public byte[] Data4;
	}
}
