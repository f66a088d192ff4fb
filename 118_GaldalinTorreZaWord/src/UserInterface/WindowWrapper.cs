/*
 * Wraps a raw window handle as IWin32Window, so it can serve as the owner of WinForms dialogs;
 * ReleaseHandle only zeroes the stored handle.
 */
using System;
using System.Windows.Forms;

namespace Galdalin.TorreZa.Word.UserInterface
{
    public class WindowWrapper : IWin32Window
    {
        IntPtr _hwnd;

        public WindowWrapper()
        {
            
        }

        public WindowWrapper(System.IntPtr handle)
        {
            _hwnd = handle;
        }

        public System.IntPtr Handle
        {
            get { return _hwnd;}
        }

        public void ReleaseHandle()
        {
            _hwnd = System.IntPtr.Zero;
        }
    }
}
