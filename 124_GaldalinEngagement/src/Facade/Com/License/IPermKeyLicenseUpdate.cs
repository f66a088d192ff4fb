/*
 * Declares a COM-visible license update contract in which one call returns an int for a task and
 * server, and the other returns a bool.
 */
namespace Galdalin.Engagement.Facade.Com.License {
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("C032C47F-2405-44B8-849F-A9212FFC5E4F")]
    public interface IPermKeyLicenseUpdate {
        int ProcessLicenseUpdate(string taskDescription, string serverName);
        bool ShouldBypassAutoLicenseUpdate(bool isCentral, string serverName);
    }
}
