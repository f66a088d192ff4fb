/*
 * Installs Win32 hooks of the types listed in AttachTypes on the current thread. While
 * TrapMessages is true, it swallows each hooked message and raises MessageInvoked. Callers fill
 * AttachTypes, call Assign, and later call Release or Dispose to unhook. Inside, HelperProc raises
 * MessagerInvoked, whose handler (added in the constructor) forwards to MessageInvoked and traces
 * any exception a subscriber throws.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Threading;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.KnowledgeCoach.Word
{
    public class WinEventsHelperBase:IDisposable 
    {
        IntPtr attachPointer = IntPtr.Zero;

        public event EventHandler MessagerInvoked;
        protected void OnAttacherInvoked(EventArgs e)
        {
            if (MessagerInvoked != null)
                MessagerInvoked(this, e);
        }
      public   bool TrapMessages { get; set; }
        public WinEventsHelperBase()
        {
            // attach to it's own event
            MessagerInvoked += new EventHandler(MessageHook_HookInvoked);
        }
        [DllImport("user32.dll", CallingConvention = CallingConvention.Winapi)]
        private static extern IntPtr SetWindowsHookEx(MessageHelperType hook, HelperProcDelegate callback, IntPtr hMod, uint dwThreadId);

        [DllImport("user32.dll", CallingConvention = CallingConvention.Winapi)]
        static extern bool UnhookWindowsHookEx(IntPtr hhk);

        [DllImport("user32.dll", CallingConvention = CallingConvention.Winapi)]
        static extern int CallNextHookEx(IntPtr hhk, int nCode, IntPtr wParam, IntPtr lParam);

        List<IntPtr> attachpointers = new List<IntPtr>();

        // list of hook types to attach to
        public List<MessageHelperType> AttachTypes = new List<MessageHelperType>();

        public event MessageHelperEventHandler MessageInvoked;

        protected void OnKeyPressed(EventArgs e)
        {
            if (MessageInvoked != null)
                MessageInvoked(this, e);
        }

        void MessageHook_HookInvoked(object sender, EventArgs e)
        {
            try
            {
                OnKeyPressed(e);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public void Dispose()
        {
            Release();// this unhooks the OS events that this class subscribed to
        }


        public void Assign()
        {
            //Instantiate the proc 
            attacherproc = new HelperProcDelegate(HelperProc);
            foreach (var messagehelpertype in AttachTypes)
            {
                // A zero module handle together with the current thread id installs a thread-local
                // hook. A failed call yields IntPtr.Zero, which is still stored and then skipped
                // by Release.
                IntPtr ptr = SetWindowsHookEx(messagehelpertype, attacherproc, (IntPtr)0, Galdalin.CommonLibrary.Win32Api.Kernel32.GetCurrentThreadId());
                attachpointers.Add(ptr);
            }
        }

        public void Release()
        {
            foreach (var ptr in attachpointers)
            {
                if (ptr != IntPtr.Zero)
                    UnhookWindowsHookEx(ptr);
            }
        }



        // event is raised
        protected int HelperProc(int code, IntPtr wParam, IntPtr lParam)
        {
            // A negative code means the hook must pass the message on without processing it.
            if (code < 0)
            {
                return CallNextHookEx(this.attachPointer, code, wParam, lParam);
            }

            else
            {
                if (TrapMessages)
                {
                    OnAttacherInvoked(new EventArgs());
                    // Returning 1 without calling CallNextHookEx keeps later hooks from seeing the
                    // message.
                    return 1;
                }
                else
                return CallNextHookEx(this.attachPointer, code, wParam, lParam);
            }
           
        }

        /// <summary>
        /// Keeps the delegate passed to SetWindowsHookEx reachable, so the garbage collector does
        /// not reclaim it while the system still calls it.
        /// </summary>
        HelperProcDelegate attacherproc;

    }

}
