/*
 * Declares the COM-visible sync contract, which covers server-to-server sync calls, admin and
 * binder package calls, and control of binder syncs already running. Most calls return bool, and
 * several take an IComStatusSink.
 */
namespace Galdalin.Engagement.Facade.Com.Sync {
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("4450FEF6-BBA3-45BF-94BE-D585A4B68A2E")]
    public interface ISync {
        /// <summary>
        /// Only LoginSync takes the three behaviour flags. Like the other server-pair calls, it
        /// names both the local and the remote computer.
        /// </summary>
        bool LoginSync(string localComputerName, string remoteComputerName, bool skipKcContentLibrary, bool shortConnectionTimeout, bool ignoreError);

        bool ClientSync(string localComputerName, string remoteComputerName, string clientGuid);

        bool FirmSyncOfficeServerToUser(string localComputerName, string remoteComputerName, string localFileRoomGuid);

        bool FirmSyncOfficeServerToOfficeServer(string localComputerName, string remoteComputerName);

        bool AdminSyncOfficeServerToOfficeServer(string localComputerName, string remoteComputerName, IComStatusSink statusSink, bool scheduled);

        /// <summary>
        /// The admin package calls take a local computer name and a package path in place of a
        /// remote computer.
        /// </summary>
        bool CreateAdminPackage(string localComputerName, string packagePath, IComStatusSink statusSink);

        bool ReceiveAdminPackage(string localComputerName, string packagePath, IComStatusSink statusSink);

        /// <summary>
        /// The binder operations from here through UnarchiveBinder all take their inputs as one
        /// IComSyncBinderParameters object plus a status sink.
        /// </summary>
        bool BinderSync(IComSyncBinderParameters parameters, IComStatusSink statusSink);

        bool CreateBinderPackage(IComSyncBinderParameters parameters, IComStatusSink statusSink);

        bool ReceiveBinderPackage(IComSyncBinderParameters parameters, IComStatusSink statusSink);

        bool BackupBinderToFile(IComSyncBinderParameters parameters, IComStatusSink statusSink);

        bool RestoreBinderFromFile(IComSyncBinderParameters parameters, IComStatusSink statusSink);

        bool MoveBinder(IComSyncBinderParameters parameters, IComStatusSink statusSink);

        bool CreateMoveBinderPackage(IComSyncBinderParameters parameters, IComStatusSink statusSink);

        bool ReceiveMoveBinderPackage(IComSyncBinderParameters parameters, IComStatusSink statusSink);

        bool ArchiveBinder(IComSyncBinderParameters comParameters, IComStatusSink statusSink);

        bool UnarchiveBinder(IComSyncBinderParameters comParameters, IComStatusSink statusSink);

        bool IsAnyBinderSyncRunning();

        /// <summary>
        /// These calls identify a binder by GUID string, and also a workpaper where one is
        /// involved. Workpaper progress comes back as an int.
        /// </summary>
        bool IsBinderSyncRunning(string binderGuid);

        void StopBinderSync(string binderGuid);

        void PrioritizeWorkpaper(string binderGuid, string workpaperGuid);

        int GetWorkpaperProgress(string binderGuid, string workpaperGuid);

        /// <summary>
        /// Dispose is declared directly rather than inherited from IDisposable, so COM clients call
        /// it as an ordinary method.
        /// </summary>
        void Dispose();
    }
}
