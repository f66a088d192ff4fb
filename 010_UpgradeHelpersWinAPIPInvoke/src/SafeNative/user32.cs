// SafeNative.user32: the upgrade's pass-throughs to UnsafeNative.user32, named by 117 (GlobalFunctions) and by 019,
// 037, 103 and 129 through "using UpgradeHelpers.WinAPI.PInvoke.SafeNative;"; the file was not in the tree. Written
// by the 084/106/117 helper in the shape of the other SafeNative classes, with the members 117 calls; partial so that
// other parts add theirs in files of their own.
using System;

namespace UpgradeHelpers.WinAPI.PInvoke.SafeNative
{
	public static partial class user32
	{
		public static int AttachThreadInput(int idAttach, int idAttachTo, int fAttach)
		{
			return (UnsafeNative.user32.AttachThreadInput(idAttach, idAttachTo, fAttach));
		}
		public static int FindWindow(ref string lpClassName, string lpWindowName)
		{
			return (UnsafeNative.user32.FindWindow(ref lpClassName, lpWindowName));
		}
		public static int FindWindowA(int lpClassName, ref string lpWindowName)
		{
			return (UnsafeNative.user32.FindWindowA(lpClassName, ref lpWindowName));
		}
		public static int GetClassName(int hwnd, ref string lpClassName, int nMaxCount)
		{
			return (UnsafeNative.user32.GetClassName(hwnd, ref lpClassName, nMaxCount));
		}
		public static int GetDesktopWindow()
		{
			return (UnsafeNative.user32.GetDesktopWindow());
		}
		public static int GetForegroundWindow()
		{
			return (UnsafeNative.user32.GetForegroundWindow());
		}
		public static int GetWindow(int hwnd, int wCmd)
		{
			return (UnsafeNative.user32.GetWindow(hwnd, wCmd));
		}
		public static int GetWindowText(int hwnd, ref string lpString, int cch)
		{
			return (UnsafeNative.user32.GetWindowText(hwnd, ref lpString, cch));
		}
		public static int GetWindowThreadProcessId(int hwnd, ref int lpdwProcessId)
		{
			return (UnsafeNative.user32.GetWindowThreadProcessId(hwnd, ref lpdwProcessId));
		}
		public static int IsIconic(int hwnd)
		{
			return (UnsafeNative.user32.IsIconic(hwnd));
		}
		public static int IsWindow(int hwnd)
		{
			return (UnsafeNative.user32.IsWindow(hwnd));
		}
		public static int SendMessage(int hwnd, int wMsg, int wParam, int lParam)
		{
			return (UnsafeNative.user32.SendMessageLong(hwnd, wMsg, wParam, lParam));
		}
		public static int SetForegroundWindow(int hwnd)
		{
			return (UnsafeNative.user32.SetForegroundWindow(hwnd));
		}
		public static int SetWindowPos(int hwnd, int hWndInsertAfter, int x, int Y, int cx, int cy, int wFlags)
		{
			return (UnsafeNative.user32.SetWindowPos(hwnd, hWndInsertAfter, x, Y, cx, cy, wFlags));
		}
		public static int ShowWindow(int hwnd, int nCmdShow)
		{
			return (UnsafeNative.user32.ShowWindow(hwnd, nCmdShow));
		}
	}
}
