/*
 * Declares a COM-visible bag of read-write properties that carries one binder sync request as a
 * single object. It holds the sync and binder GUIDs, the computer and file room for each side,
 * mode flags, the workpaper selections and a package path.
 */
namespace Galdalin.Engagement.Facade.Com.Sync {
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("853D480B-759A-451B-A9BA-E92CC253C669")]
    public interface IComSyncBinderParameters {
        string SyncGuid { get; set; }

        string LocalComputerName { get; set; }

        string RemoteComputerName { get; set; }

        string LocalFileRoomGuid { get; set; }

        string RemoteFileRoomGuid { get; set; }

        bool LocalIsLocalFileRoom { get; set; }

        bool RemoteIsLocalFileRoom { get; set; }

        string BinderGuid { get; set; }

        bool IsExpressSync { get; set; }

        bool ExecutedInThread { get; set; }

        bool IsAllWorkpapersSelected { get; set; }

        /// <summary>
        /// Workpaper selections are single strings rather than arrays, so whoever fills and reads
        /// them must agree on the layout.
        /// </summary>
        string SelectedWorkpapers { get; set; }

        string CheckInWorkpapers { get; set; }

        string CheckOutWorkpapers { get; set; }

        string LockOnlyWorkpapers { get; set; }

        string PackagePath { get; set; }

        bool SampleBinderPackage { get; set; }
    }
}
