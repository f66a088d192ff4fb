/*
 * Declares a COM-visible status sink extending IStatusSink with get and set methods for progress,
 * status, offline state, window title, message number and sync queue job id.
 */
namespace Galdalin.Engagement.Facade.Com.Sync {
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("67FC3F68-8B20-4C58-859C-5588D50C8642")]
    public interface IComStatusSink : Galdalin.Engagement.BL.Features.Sync.IStatusSink {
        /// <summary>
        /// Only the members declared here make up the COM interface, because inherited IStatusSink
        /// members are not exported with it.
        /// </summary>
        int GetTimeRemaining();
        int GetPercentComplete();
        void SetPercentComplete(int percentComplete);
        int GetStatus();
        string GetDescription();
        string GetBinderGuid();
        string GetCentralFileRoomName();
        bool GetConversionNeeded();
        bool GetOffline();
        void SetOffline(bool offline);
        void SetWindowTitle(string windowTitle);
        void SetWindowMessageNumber(uint windowMessageNumber);
        string GetSyncGuid();
        int GetSyncQueueJobId();
        void SetSyncQueueJobId(int jobId);
    }
}
