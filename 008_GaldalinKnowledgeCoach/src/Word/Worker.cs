/*
 * Thread body that waits half a second, looks for a top-level window titled with _caption plus a
 * fixed suffix, and posts WM_CLOSE to it. Set _caption before starting the thread; RequestStop can
 * be called from another thread.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Threading;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.KnowledgeCoach.Word
{
    public class Worker
    {
        public delegate void WorkAction();

        [DllImport("user32.dll", EntryPoint = "FindWindow", SetLastError = true)]
        private static extern IntPtr FindWindowByCaption(IntPtr ZeroOnly, string lpWindowName);

        [DllImport("user32.Dll")]
        private static extern int PostMessage(IntPtr hWnd, UInt32 msg, int wParam, int lParam);

        private const uint WM_CLOSE = 0x0010;
        private volatile bool _shouldStop;
        public WorkAction _doAction;
        public string _caption = String.Empty;

        // This method will be called when the thread is started.
        public void DoWork()
        {
            while (!_shouldStop)
            {
                Thread.Sleep(500);

                // Setting the flag at the top of the body makes the loop run at most once. A
                // RequestStop before the thread starts skips it entirely.
                _shouldStop = true;

                string window_caption = _caption + " - Microsoft Word";
                IntPtr ptr = FindWindowByCaption(IntPtr.Zero, window_caption);
                if (ptr.ToInt32() == 0)
                {
                    // Falls back to the second, shorter title suffix when no window carries the
                    // first.
                    window_caption = _caption + " - Word";
                    ptr = FindWindowByCaption(IntPtr.Zero, window_caption);
                }

                if (ptr.ToInt32() != 0)
                {
                    // PostMessage queues the close and returns without waiting for the window to
                    // act.
                    PostMessage(ptr, WM_CLOSE, 0, 0);
                }
            }
         }

        public void RequestStop()
        {
            _shouldStop = true;
        }
    }

}
