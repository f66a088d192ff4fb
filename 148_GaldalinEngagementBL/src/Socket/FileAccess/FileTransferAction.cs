namespace Galdalin.Engagement.BL.Socket.FileAccess
{
    /// <summary>
    /// File transfer action
    /// </summary>
    public enum FileTransferAction
    {
        /// <summary>
        /// Locks the bnd.
        /// </summary>
        ENUM_SYNPFTACTION_BND_LOCK = 0,

        /// <summary>
        /// Locks the file.
        /// </summary>
        ENUM_SYNPFTACTION_RESOURCE_LOCK = 1,

        /// <summary>
        /// Refresh the locks.
        /// </summary>
        ENUM_SYNPFTACTION_RESOURCE_REFRESH = 2,

        /// <summary>
        /// Gets the thread count.
        /// </summary>
        ENUM_SYNPFTACTION_GET_THREAD_COUNT = 3,

        /// <summary>
        /// Proxy call from the KC Sync.
        /// </summary>
        ENUM_SYNPFTACTION_PROXY_CALL = 4,

        /// <summary>
        /// Checks if the socket server windows service is up and running (from web to the service).
        /// </summary>
        ENUM_SYNPFTACTION_IS_SERVICE_RUNNING = 5,

        /// <summary>
        /// No action defined.
        /// </summary>
        ENUM_SYNPFTACTION_NONE = 6,

        /// <summary>
        /// Shutdown the service.
        /// </summary>
        ENUM_SYNPFTACTION_SHUTDOWN_SERVICE = 7,

        /// <summary>
        /// Sets the trial balance state from 0 to 1 and vice versa
        /// </summary>
        ENUM_SYNPFTACTION_SET_TRIALBALANCE_STATE = 8,

        /// <summary>
        /// This is the file transfer specific messages
        /// </summary>
        ENUM_SYNPFTACTION_FILEACCESS = 9,

        /// <summary>
        /// This will get requested by the remote KC Sync to get the password of the user on the remote server
        /// this will only be set by the user if the sync is being performed by the task scheduler and there is a
        /// sync on the entire application that we need to run so we won't find corresponding ATHs on the remote
        /// machine so the user can setup their password in the scheduler and we can use that when finding the
        /// correpsonding ATHs to run.
        /// </summary>
        ENUM_SYNPFTACTION_GET_REMOTE_SE_PWD = 10
    }
}
