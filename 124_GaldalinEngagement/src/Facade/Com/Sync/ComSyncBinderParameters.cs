using Galdalin.Engagement.Services;
using PostSharp.Extensibility;
using System.Runtime.InteropServices;

namespace Galdalin.Engagement.Facade.Com.Sync
{
    /// <summary>
    /// Exposed to COM as a creatable class. ComDefaultInterface makes IComSyncBinderParameters the
    /// interface COM clients get by default, and the fixed Guid is the CLSID they use to create it,
    /// so changing it breaks existing registrations. Each property reads or writes one backing
    /// field with no validation or conversion.
    /// </summary>
    [ComVisible(true)]
    [ComDefaultInterface(typeof(IComSyncBinderParameters))]
    [Guid("97580419-0B39-4EFD-8594-661CA883ABF8")]
    public class ComSyncBinderParameters : IComSyncBinderParameters
    {
        /// <summary>
        /// Until a caller assigns them, string fields stay null and bool fields stay false, and the
        /// getters return those defaults unchanged.
        /// </summary>
        private string _syncGuid;
        private string _localComputerName;
        private string _remoteComputerName;
        private string _localFileRoomGuid;
        private string _remoteFileRoomGuid;
        private bool _isLocalFileRoom;
        private bool _isRemoteFileRoom;
        private string _binderGuid;
        private bool _isExpressSync;
        private bool _executedInThread;
        private bool _isAllWorkpapersSelected;
        private string _selectedWorkpapersIdList;
        private string _checkInWorkpapersInfo;
        private string _checkOutWorkpapersInfo;
        private string _lockOnlyWorkpapersInfo;
        private string _packagePath;
        private bool _isBinderProjectToSample;

        public string SyncGuid
        {
            get => _syncGuid;
            set => _syncGuid = value;
        }

        public string LocalComputerName
        {
            get => _localComputerName;
            set => _localComputerName = value;
        }

        public string RemoteComputerName
        {
            get => _remoteComputerName;
            set => _remoteComputerName = value;
        }

        public string LocalFileRoomGuid
        {
            get => _localFileRoomGuid;
            set => _localFileRoomGuid = value;
        }

        public string RemoteFileRoomGuid
        {
            get => _remoteFileRoomGuid;
            set => _remoteFileRoomGuid = value;
        }

        /// <summary>
        /// The property name differs from its field: LocalIsLocalFileRoom reads and writes
        /// _isLocalFileRoom.
        /// </summary>
        public bool LocalIsLocalFileRoom
        {
            get => _isLocalFileRoom;
            set => _isLocalFileRoom = value;
        }

        /// <summary>
        /// RemoteIsLocalFileRoom is backed by _isRemoteFileRoom, so a rename of either side must
        /// keep this pairing.
        /// </summary>
        public bool RemoteIsLocalFileRoom
        {
            get => _isRemoteFileRoom;
            set => _isRemoteFileRoom = value;
        }

        public string BinderGuid
        {
            get => _binderGuid;
            set => _binderGuid = value;
        }

        public bool IsExpressSync
        {
            get => _isExpressSync;
            set => _isExpressSync = value;
        }

        /// <summary>
        /// Only records the flag; nothing in this class starts or checks a thread.
        /// </summary>
        public bool ExecutedInThread
        {
            get => _executedInThread;
            set => _executedInThread = value;
        }

        public bool IsAllWorkpapersSelected
        {
            get => _isAllWorkpapersSelected;
            set => _isAllWorkpapersSelected = value;
        }

        /// <summary>
        /// Backed by _selectedWorkpapersIdList and kept as one string exactly as given; no
        /// splitting or parsing happens here.
        /// </summary>
        public string SelectedWorkpapers
        {
            get => _selectedWorkpapersIdList;
            set => _selectedWorkpapersIdList = value;
        }

        /// <summary>
        /// The check-in, check-out and lock-only values are stored as opaque strings in fields
        /// suffixed Info, with no format enforced by this class.
        /// </summary>
        public string CheckInWorkpapers
        {
            get => _checkInWorkpapersInfo;
            set => _checkInWorkpapersInfo = value;
        }

        public string CheckOutWorkpapers
        {
            get => _checkOutWorkpapersInfo;
            set => _checkOutWorkpapersInfo = value;
        }

        public string LockOnlyWorkpapers
        {
            get => _lockOnlyWorkpapersInfo;
            set => _lockOnlyWorkpapersInfo = value;
        }

        public string PackagePath
        {
            get => _packagePath;
            set => _packagePath = value;
        }

        /// <summary>
        /// SampleBinderPackage reads and writes _isBinderProjectToSample, another name that does
        /// not match its field.
        /// </summary>
        public bool SampleBinderPackage
        {
            get => _isBinderProjectToSample;
            set => _isBinderProjectToSample = value;
        }
    }
}
