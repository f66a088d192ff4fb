/*
 * Declares a COM-visible result record of read-write properties: an integer run status, a message,
 * the last run time as UTC and local strings, flags for empty history, enabled and deleted, and
 * SchTimeUTC.
 */
namespace Galdalin.Engagement.Facade.Com.Sync {

    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("81ECA099-B81E-43B6-B1D1-6BEBA34EB4D5")]
    public interface IComScheduledTaskResult
    {
        int iLicenseUpdateRunStatus {get; set;}
        string strLicenseUpdateJobMessage { get; set; }
        string strLicenseUpdateJobLastRunDateTimeUTC { get; set; }
        string strLicenseUpdateJobLastRunDateTimeLocal { get; set; }
        bool bLicenseUpdateHistoryEmpty { get; set; }
        bool bJobEnabled { get; set; }
        bool bJobDeleted { get; set; }
        string SchTimeUTC { get; set; }
    }

}
