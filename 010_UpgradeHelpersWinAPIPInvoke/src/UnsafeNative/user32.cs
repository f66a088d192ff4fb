/*
 * Declares P/Invoke bindings to user32.dll for windows, menus, the clipboard, device contexts,
 * icons and window messages, with every handle carried as a 32-bit int. Every import sets
 * ExactSpelling, CharSet.Ansi and SetLastError, so each binds the named export (the A-suffixed
 * ANSI form where one exists), and a caller can read Marshal.GetLastWin32Error right after a
 * failing call. Several exports get more than one managed signature so a parameter can be passed
 * as a string, IntPtr, int or struct. A few object-typed wrappers turn boxed handles into int with
 * Convert.ToInt32, forward them to the int imports, and return the int result boxed.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using UpgradeHelpers.WinAPI.PInvoke.Structures;

namespace UpgradeHelpers.WinAPI.PInvoke.UnsafeNative
{
	/// <summary>
	/// SuppressUnmanagedCodeSecurity skips the per-call unmanaged-code permission demand of code
	/// access security; the class is internal and static, so only this assembly calls these imports
	/// directly.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	static class user32
	{
		/// <summary>
		/// VBByRefStr passes the string as an ANSI buffer by reference and copies any change back
		/// into lpNewItem after the call; this Visual Basic string style recurs throughout the
		/// class.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "AppendMenuA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int AppendMenu(int hMenu, int wFlags, int wIDNewItem, [MarshalAs(UnmanagedType.VBByRefStr)]ref string lpNewItem);
	
		/// <summary>
		/// Binds the same export, but lpNewItem is a raw pointer-sized value, for wFlags settings
		/// where the item data is not text.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "AppendMenuA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int AppendMenu(int hMenu, int wFlags, int wIDNewItem, IntPtr lpNewItem);
	
		/// <summary>
		/// The thread ids usually come from GetWindowThreadProcessId; a nonzero fAttach joins the
		/// two threads' input states and zero separates them, so each attach call needs a later
		/// detach call.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "AttachThreadInput", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int AttachThreadInput(int idAttach, int idAttachTo, int fAttach);
	
		[DllImport("user32.dll", EntryPoint = "BringWindowToTop", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int BringWindowToTop(int hwnd);
	
		/// <summary>
		/// lpPrevWndFunc is the procedure value that SetWindowLong returned when the window was
		/// subclassed; forwarding unhandled messages through it keeps the replaced procedure
		/// working.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "CallWindowProcA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int CallWindowProc(int lpPrevWndFunc, int hwnd, int Msg, int wParam, int lParam);
	
		[DllImport("user32.dll", EntryPoint = "CheckMenuItem", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int CheckMenuItem(int hMenu, int wIDCheckItem, int wCheck);
	
		/// <summary>
		/// POINTAPI is passed by ref because the native call overwrites its coordinates in place;
		/// ScreenToClient converts the other way.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "ClientToScreen", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int ClientToScreen(int hwnd, ref POINTAPI P);
	
		/// <summary>
		/// Pairs with OpenClipboard; EmptyClipboard, SetClipboardData and GetClipboardData only
		/// work between the open call and this call.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "CloseClipboard", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int CloseClipboard();
	
		/// <summary>
		/// Returns the new menu handle as an int, or zero on failure; a menu never attached to a
		/// window has to be freed with DestroyMenu.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "CreateMenu", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int CreateMenu();
	
		[DllImport("user32.dll", EntryPoint = "CreatePopupMenu", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int CreatePopupMenu();
	
		[DllImport("user32.dll", EntryPoint = "DefWindowProcA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int DefWindowProc(int hwnd, int wMsg, int wParam, int lParam);
	
		[DllImport("user32.dll", EntryPoint = "DeleteMenu", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int DeleteMenu(int hMenu, int nPosition, int wFlags);
	
		/// <summary>
		/// The module name differs only in case from the other imports, and Windows file names
		/// ignore case, so it loads the same user32.dll.
		/// </summary>
		[DllImport("User32.dll", EntryPoint = "DestroyIcon", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int DestroyIcon(int hIcon);
	
		[DllImport("user32.dll", EntryPoint = "DestroyMenu", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int DestroyMenu(int hMenu);
	
		[DllImport("user32.dll", EntryPoint = "DrawIconEx", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int DrawIconEx(int hdc, int xLeft, int yTop, int hIcon, int cxWidth, int cyWidth, int istepIfAniCur, int hbrFlickerFreeDraw, int diFlags);
	
		/// <summary>
		/// Needed after SetMenu, AppendMenu or DeleteMenu change a window's menu bar, because the
		/// bar is not repainted by those calls.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "DrawMenuBar", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int DrawMenuBar(int hwnd);
	
		[DllImport("user32.dll", EntryPoint = "EmptyClipboard", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int EmptyClipboard();
	
		[DllImport("user32.dll", EntryPoint = "EnableMenuItem", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int EnableMenuItem(int hMenu, int wIDEnableItem, int wEnable);
	
		/// <summary>
		/// FindWindowA has four managed signatures: both names as VBByRefStr, a by-ref class name
		/// with a plain in-only window name, and an int class name so zero can stand for any class.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "FindWindowA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int FindWindow([MarshalAs(UnmanagedType.VBByRefStr)]ref string lpClassName, [MarshalAs(UnmanagedType.VBByRefStr)]ref string lpWindowName);
	
		[DllImport("user32.dll", EntryPoint = "FindWindowA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int FindWindow([MarshalAs(UnmanagedType.VBByRefStr)]ref string lpClassName, string lpWindowName = "");
	
		[DllImport("user32.dll", EntryPoint = "FindWindowA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int FindWindowA([MarshalAs(UnmanagedType.VBByRefStr)]ref string lpClassName, [MarshalAs(UnmanagedType.VBByRefStr)]ref string lpWindowName);
	
		[DllImport("user32.dll", EntryPoint = "FindWindowA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int FindWindowA(int lpClassName, [MarshalAs(UnmanagedType.VBByRefStr)]ref string lpWindowName);
	
		[DllImport("user32.dll", EntryPoint = "FindWindowExA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int FindWindowEx(int hWnd1, int hWnd2, [MarshalAs(UnmanagedType.VBByRefStr)]ref string lpsz1, [MarshalAs(UnmanagedType.VBByRefStr)]ref string lpsz2);
	
		[DllImport("user32.dll", EntryPoint = "GetActiveWindow", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int GetActiveWindow();
	
		/// <summary>
		/// The result is a short, and the key is down when its top bit is set, so a pressed key
		/// reads as negative, e.g. bit 15 alone gives -32768.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "GetAsyncKeyState", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern short GetAsyncKeyState(short vKey);
	
		/// <summary>
		/// The VBByRefStr string must already hold at least nMaxCount characters, e.g. new string('
		/// ', 256) with nMaxCount 256; the return is the count of characters written, which the
		/// caller uses to cut the padding off.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "GetClassNameA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int GetClassName(int hwnd, [MarshalAs(UnmanagedType.VBByRefStr)]ref string lpClassName, int nMaxCount);
	
		/// <summary>
		/// The buffer form: lpClassName must have a capacity of at least nMaxCount characters.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "GetClassNameA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int GetClassName(int hwnd, System.Text.StringBuilder lpClassName, int nMaxCount);
	
		[DllImport("user32.dll", EntryPoint = "GetClipboardData", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int GetClipboardData(int uFormat);
	
		/// <summary>
		/// The point is filled in screen coordinates; pass it through ScreenToClient to get
		/// window-relative values.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "GetCursorPos", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int GetCursorPos(ref POINTAPI lpPoint);
	
		/// <summary>
		/// The object-typed GetDC, GetWindowDC and ReleaseDC overloads take and return the handle
		/// values boxed as object; the int overloads carry the handle value directly.
		/// </summary>
		public static object GetDC(object hwnd)
		{
			// Convert.ToInt32 maps a null hwnd to 0, and GetDC(0) returns the DC of the whole
			// screen; a value that cannot be converted throws before any native call is made.
			return GetDC(Convert.ToInt32(hwnd));
		}
	
		/// <summary>
		/// A DC obtained here must be returned with ReleaseDC, passing the same hwnd.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "GetDC", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int GetDC(int hwnd);
	
		[DllImport("user32.dll", EntryPoint = "GetDesktopWindow", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int GetDesktopWindow();
	
		[DllImport("user32.dll", EntryPoint = "GetFocus", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int GetFocus();
	
		[DllImport("user32.dll", EntryPoint = "GetForegroundWindow", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int GetForegroundWindow();
	
		[DllImport("user32.dll", EntryPoint = "GetParent", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int GetParent(int hwnd);
	
		/// <summary>
		/// A zero bRevert returns the window menu so it can be edited; a nonzero one resets the
		/// menu to its default.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "GetSystemMenu", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int GetSystemMenu(int hwnd, int bRevert);
	
		[DllImport("user32.dll", EntryPoint = "GetSystemMetrics", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int GetSystemMetrics(int nIndex);
	
		[DllImport("user32.dll", EntryPoint = "GetWindow", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int GetWindow(int hwnd, int wCmd);
	
		/// <summary>
		/// Private, so callers reach this export only through the object-typed GetWindowDC wrapper
		/// below.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "GetWindowDC", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		private static extern int GetWindowDCNative(int hwnd);
	
		public static object GetWindowDC(object hwnd)
		{
			// Same null-to-zero conversion as GetDC; the resulting DC covers the whole window
			// including its frame and must be freed with ReleaseDC.
			return GetWindowDCNative(Convert.ToInt32(hwnd));
		}
	
		/// <summary>
		/// Used with SetWindowLong for read-modify-write of a window value, for example reading the
		/// style bits, setting or clearing one, and writing the result back.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "GetWindowLongA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int GetWindowLong(int hwnd, int nIndex);
	
		/// <summary>
		/// Size the buffer from GetWindowTextLength plus one, for the terminating null, and pass
		/// that size as melrilix; the return is the number of characters copied.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "GetWindowTextA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int GetWindowText(int hwnd, [MarshalAs(UnmanagedType.VBByRefStr)]ref string lpString, int melrilix);
	
		[DllImport("user32.dll", EntryPoint = "GetWindowTextLengthA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int GetWindowTextLength(int hwnd);
	
		/// <summary>
		/// Returns the thread id and writes the process id into lpdwProcessId; the thread id is the
		/// value AttachThreadInput expects.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "GetWindowThreadProcessId", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int GetWindowThreadProcessId(int hwnd, ref int lpdwProcessId);
	
		/// <summary>
		/// Because lpRect is a ref struct, a rectangle is always passed; SetRect can fill it, and
		/// bErase nonzero asks for the background to be erased as well.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "InvalidateRect", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int InvalidateRect(int hwnd, ref RECT lpRect, int bErase);
	
		[DllImport("user32.dll", EntryPoint = "IsClipboardFormatAvailable", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int IsClipboardFormatAvailable(int uFormat);
	
		[DllImport("user32.dll", EntryPoint = "IsIconic", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int IsIconic(int hwnd);
	
		[DllImport("user32.dll", EntryPoint = "IsWindow", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int IsWindow(int hwnd);
	
		[DllImport("user32.dll", EntryPoint = "LoadBitmapA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int LoadBitmap(int hInstance, [MarshalAs(UnmanagedType.VBByRefStr)]ref string lpBitmapName);
	
		[DllImport("user32.dll", EntryPoint = "LoadIconA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int LoadIcon(int hInstance, [MarshalAs(UnmanagedType.VBByRefStr)]ref string lpIconName);
	
		[DllImport("user32.dll", EntryPoint = "LoadImageA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int LoadImage(int hInst, [MarshalAs(UnmanagedType.VBByRefStr)]ref string lpsz, int un1, int n1, int n2, int un2);
	
		/// <summary>
		/// Passing zero releases the lock; only one window can be locked at a time.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "LockWindowUpdate", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int LockWindowUpdate(int hwndLock);
	
		[DllImport("user32.dll", EntryPoint = "OpenClipboard", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int OpenClipboard(int hwnd);
	
		/// <summary>
		/// Queues the message and returns without waiting, unlike the SendMessage variants, which
		/// run the handler before returning.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "PostMessageA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int PostMessage(int hWnd, int wMsg, int wParam, int lParam);
	
		[DllImport("user32.dll", EntryPoint = "RegisterClipboardFormatA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int RegisterClipboardFormat([MarshalAs(UnmanagedType.VBByRefStr)]ref string lpString);
	
		/// <summary>
		/// A null hwnd becomes 0, which matches a DC taken with GetDC(null), so the pair stays
		/// consistent through the object-typed path.
		/// </summary>
		public static object ReleaseDC(object hwnd, object hDC)
		{
			return ReleaseDC(Convert.ToInt32(hwnd), Convert.ToInt32(hDC));
		}
	
		[DllImport("user32.dll", EntryPoint = "ReleaseDC", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int ReleaseDC(int hw, int hDC);
	
		[DllImport("user32.dll", EntryPoint = "ScreenToClient", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int ScreenToClient(int hwnd, ref POINTAPI lpPoint);
	
		/// <summary>
		/// Three managed names share SendMessageA: the two IntPtr forms carry pointer-sized lParam
		/// data, and SendMessageLong carries lParam as a plain int.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "SendMessageA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int SendMessage(int hwnd, int wMsg, int wParam, IntPtr lParam);
	
		[DllImport("user32.dll", EntryPoint = "SendMessageA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int SendMessageAny(int hwnd, int Msg, int wParam, IntPtr lParam);
	
		[DllImport("user32.dll", EntryPoint = "SendMessageA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int SendMessageLong(int hwnd, int wMsg, int wParam, int lParam);
	
		[DllImport("user32.dll", EntryPoint = "SetClassLongA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int SetClassLong(int hwnd, int nIndex, int dwNewLong);
	
		[DllImport("user32.dll", EntryPoint = "SetClipboardData", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int SetClipboardData(int uFormat, int hData);
	
		[DllImport("user32.dll", EntryPoint = "SetForegroundWindow", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int SetForegroundWindow(int hwnd);
	
		[DllImport("user32.dll", EntryPoint = "SetMenu", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int SetMenu(int hwnd, int hMenu);
	
		[DllImport("user32.dll", EntryPoint = "SetMenuDefaultItem", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		private static extern int SetMenuDefaultItemNative(int hMenu, int uItem, int fByPos);
	
		/// <summary>
		/// Returns the native int result boxed, matching the object-typed wrappers above.
		/// </summary>
		public static object SetMenuDefaultItem(int hMenu, int uItem, int fByPos)
		{
			return SetMenuDefaultItemNative(hMenu, uItem, fByPos);
		}
	
		[DllImport("user32.dll", EntryPoint = "SetParent", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int SetParent(int hWndChild, int hWndNewParent);
	
		[DllImport("user32.dll", EntryPoint = "SetRect", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int SetRect(ref RECT lpRect, int x1, int y1, int X2, int Y2);
	
		/// <summary>
		/// The return is the previous value, which must be kept when replacing the window
		/// procedure, both to pass to CallWindowProc and to restore it later.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "SetWindowLongA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int SetWindowLong(int hwnd, int nIndex, int dwNewLong);
	
		[DllImport("user32.dll", EntryPoint = "SetWindowPos", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int SetWindowPos(int hwnd, int hWndInsertAfter, int x, int Y, int cx, int cy, int wFlags);
	
		[DllImport("user32.dll", EntryPoint = "SetWindowWord", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int SetWindowWord(int hwnd, int nIndex, int wNewWord);
	
		[DllImport("user32.dll", EntryPoint = "ShowWindow", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int ShowWindow(int hwnd, int nCmdShow);
	
		/// <summary>
		/// lprc is reserved by the native call; this overload and the next differ only in the
		/// managed type passed by reference for it.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "TrackPopupMenu", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int TrackPopupMenu(int hMenu, int wFlags, int X, int Y, int nReserved, int hWnd, ref int lprc);
	
		[DllImport("user32.dll", EntryPoint = "TrackPopupMenu", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int TrackPopupMenu(int hMenu, int wFlags, int X, int Y, int nReserved, int hwnd, ref RECT lprc);
	
		[DllImport("user32.dll", EntryPoint = "WinHelpA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int WinHelp(int hwnd, [MarshalAs(UnmanagedType.VBByRefStr)]ref string lpHelpFile, int wCommand, int dwData);
	
		/// <summary>
		/// A second managed name bound to WinHelpA with the same signature as WinHelp.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "WinHelpA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int WinHelpAnsi(int hwnd, [MarshalAs(UnmanagedType.VBByRefStr)]ref string lpHelpFile, int wCommand, int dwData);
	}
}
