/*
 * Turns painting of a WinForms control off and on by sending WM_SETREDRAW through user32's
 * SendMessage. Call SuspendDrawing before bulk changes, then ResumeDrawing after them.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Galdalin.TrialBalance.Reports.UI.Tabs
{
    class DrawingControl
    {
        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, Int32 wMsg, bool wParam, Int32 lParam);

        private const int WM_SETREDRAW = 11;

        public static void ResumeDrawing(Control parent)
        {
            SendMessage(parent.Handle, WM_SETREDRAW, true, 0);
            // Turning redraw back on does not repaint what changed while it was off, so Refresh
            // redraws the control and its children at once.
            parent.Refresh();
        }

        public static void SuspendDrawing(Control parent)
        {
            SendMessage(parent.Handle, WM_SETREDRAW, false, 0);
        }
    }
}
