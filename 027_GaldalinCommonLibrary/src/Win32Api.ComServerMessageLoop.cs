// Win32 calls of an out-of-process COM server, named by 002's ExeComServer and class factories (class-object
// registration, the thread's message loop, the COM interface ids and HRESULTs); declared nowhere in the tree.
// Only what 002 calls. Added for 002.
using System;
using System.Runtime.InteropServices;

namespace Galdalin.CommonLibrary.Win32Api
{
    public partial class Ole32
    {
        public const string IID_IUnknown = "00000000-0000-0000-C000-000000000046";
        public const string IID_IDispatch = "00020400-0000-0000-C000-000000000046";

        /// <summary>002 passes the registration cookie by ref; the native call fills it.</summary>
        public static int CoRegisterClassObject<T>(ref Guid rclsid, T pUnk, CLSCTX dwClsContext, REGCLS flags, ref uint lpdwRegister) where T : class
        {
            return CoRegisterClassObject(ref rclsid, pUnk, dwClsContext, flags, out lpdwRegister);
        }

        [DllImport("ole32.dll")]
        public static extern int CoRevokeClassObject(uint dwRegister);

        [DllImport("ole32.dll")]
        public static extern int CoResumeClassObjects();
    }

    public static partial class Kernel32
    {
        [DllImport("kernel32.dll")]
        public static extern uint GetCurrentThreadId();
    }

    public static partial class User32
    {
        public enum WindowMessage
        {
            WM_QUIT = 0x0012
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct MSG
        {
            public IntPtr hwnd;
            public uint message;
            public UIntPtr wParam;
            public IntPtr lParam;
            public uint time;
            public int pt_x;
            public int pt_y;
        }

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool GetMessage(ref MSG lpMsg, IntPtr hWnd, uint wMsgFilterMin, uint wMsgFilterMax);

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool TranslateMessage(ref MSG lpMsg);

        [DllImport("user32.dll")]
        public static extern IntPtr DispatchMessage(ref MSG lpMsg);

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool PostThreadMessage(uint idThread, int msg, UIntPtr wParam, IntPtr lParam);
    }

    /// <summary>HRESULTs returned by 002's class factories.</summary>
    public static class Constants
    {
        public const int S_OK = 0;
        public const int E_NOINTERFACE = unchecked((int)0x80004002);
    }
}
