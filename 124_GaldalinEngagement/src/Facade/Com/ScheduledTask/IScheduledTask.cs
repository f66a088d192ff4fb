/*
 * Declares a COM-visible job status query that returns an IComScheduledTaskResult for a server
 * name and isCentral flag.
 */
namespace Galdalin.Engagement.Facade.Com.ScheduledTask {
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("67A9DEC8-8631-4273-B6B1-3D818AB166BB")]
    public interface IScheduledTask {
        Galdalin.Engagement.Facade.Com.Sync.IComScheduledTaskResult GetLicenseUpdateJobStatus(string strServerName, bool isCentral);
    }

}
