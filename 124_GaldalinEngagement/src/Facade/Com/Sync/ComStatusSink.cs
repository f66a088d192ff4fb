/*
 * Holds sync progress and identifying values that COM clients and the sync code read and write
 * through get and set methods, and notifies a waiting window by posting it a message. String
 * getters return an empty string instead of null. UpdateStatus needs WindowTitle and
 * WindowsMessageNumber set first: it finds the window by its caption and posts the message with
 * the queue job id attached, doing nothing when no title is set or no window matches.
 */
using System;
using System.Runtime.InteropServices;
using Galdalin.Engagement.BL.Features.Sync;
using Galdalin.CommonLibrary.Win32Api;

namespace Galdalin.Engagement.Facade.Com.Sync
{
    [ComVisible(true)]
    [Guid("460F0D4A-5ED1-44D3-AB17-D0880FF41B62")]
    [ComDefaultInterface(typeof(IComStatusSink))]
    public class ComStatusSink : IComStatusSink, IStatusSink
    {
        public int PercentComplete { get; set; }
        public int TimeRemaining { get; set; }
        public int Status { get; set; }
        public string Description { get; set; }
        public string BinderGuid { get; set; }
        public string CentralFileRoomName { get; set; }
        public bool ConversionNeeded { get; set; }
        public string WindowTitle { get; set; }
        public uint WindowsMessageNumber { get; set; }
        public bool Offline { get; set; }
        public string SyncGuid { get; set; }
        public int SyncQueueJobId { get; set; }
        
        public ComStatusSink()
        {
        }

        public int GetTimeRemaining()
        {
            return TimeRemaining;
        }

        public int GetPercentComplete()
        {
            return PercentComplete;
        }

        public void SetPercentComplete(int percentComplete)
        {
            PercentComplete = percentComplete;
        }

        public int GetStatus()
        {
            return Status;
        }

        public string GetDescription()
        {
            return Description ?? string.Empty;
        }

        public bool GetConversionNeeded()
        {
            return ConversionNeeded ;
        }

        public string GetBinderGuid()
        {
            return BinderGuid ?? string.Empty;
        }
        public string GetCentralFileRoomName()
        {
            return CentralFileRoomName ?? string.Empty;
        }

        public bool GetOffline()
        {
            return Offline;
        }

        public void SetOffline(bool offline)
        {
            Offline = offline;
        }
        
        public void SetWindowTitle(string windowTitle)
        {
            WindowTitle = windowTitle;
        }

        public void SetWindowMessageNumber(uint windowMessageNumber)
        {
            WindowsMessageNumber = windowMessageNumber;
        }

        public string GetSyncGuid()
        {
            // Falls back to the all-zero GUID in braced "B" format, so callers never receive null
            // or an empty string here.
            return SyncGuid ?? Guid.Empty.ToString("B");
        }

        public int GetSyncQueueJobId()
        {
            return SyncQueueJobId;
        }
      
        public void SetSyncQueueJobId(int jobId)
        {
            SyncQueueJobId = jobId;
        }

        public void UpdateStatus()
        {
            try
            {
                if (string.IsNullOrEmpty(WindowTitle))
                    return;
                
                // Passing IntPtr.Zero as the class name matches a window of any class by caption
                // alone. A zero handle means no window was found.
                IntPtr hWnd = User32.FindWindowByCaption(IntPtr.Zero, WindowTitle);
                if (hWnd == IntPtr.Zero)
                    return;
                                
                // HandleRef needs an owner object, and a fresh empty object fills that slot.
                HandleRef hndRef = new HandleRef(new object(), hWnd);
                // PostMessage queues the message without waiting for the window to handle it. The
                // job id travels as wParam so the receiver can tell which queue job changed.
                // lParam is unused.
                User32.PostMessage(hndRef, WindowsMessageNumber, (IntPtr) SyncQueueJobId, IntPtr.Zero);
            } 
            catch (Exception e)
            {
                // Writes the exception to the console, then rethrows it unchanged, so the caller
                // still sees the failure.
                Console.WriteLine(e);
                throw;
            }
        }
    }
}
