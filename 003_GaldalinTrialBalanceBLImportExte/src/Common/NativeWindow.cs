/*
 * Wraps a raw window handle, passed as a long, in an IWin32Window so Windows Forms calls that take
 * an owner window can use it.
 */
using System;
using System.Windows.Forms;

namespace Galdalin.TrialBalance.BL.ImportExternal.Common
{
    public class NativeWindow : IWin32Window
    {
        readonly IntPtr _parentHandle;

        public NativeWindow(long handle)
        {
            _parentHandle = new IntPtr(handle);
        }

        public IntPtr Handle
        {
            get { return _parentHandle; }
        }
    }

}
