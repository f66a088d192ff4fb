namespace Melrilix.Portal.UI.SDKCore.Common
{
    /// <summary>
    /// Error codes
    /// </summary>
    internal enum BatchPublishErrorCodes
    {
        /// <summary>
        /// Default unknown error code.
        /// </summary>
        UnKnown = 0,

        /// <summary>
        /// Invalid login.
        /// </summary>
        InvalidLogin = 1,

        /// <summary>
        /// Missing password or user name.
        /// </summary>
        BlankPasswordOrUserName = 2,

        /// <summary>
        /// Missing source system id.
        /// </summary>
        SourceSystemIdNull = 3,

        /// <summary>
        /// Unsupported source system id.
        /// </summary>
        SourceSystemIdNotSupported = 4,

        /// <summary>
        /// User Cancelled the operation
        /// </summary>
        UserCancelledOperation = 5,

        /// <summary>
        /// Mapping not available for the batch client
        /// </summary>
        BatchClientMappingNotAvailable = 6,

        /// <summary>
        /// Failed to update the mapping for the batch client
        /// </summary>
        UpdateMappingFailed = 7,

        /// <summary>
        /// Folder contains the file with same name.
        /// </summary>
        DuplicateFile = 8,

        /// <summary>
        /// Failed to overwrite the file
        /// </summary>
        DuplicateFileOverwriteFailed = 9,

        /// <summary>
        /// Portal conversion is going on
        /// </summary>
        PortalConversionGoingOn = 10,

        /// <summary>
        /// Security exception thrown.
        /// </summary>
        SecurityException = 11,

        /// <summary>
        /// Firm has exceeded the disk space availablilty
        /// </summary>
        FirmDiskSpaceExceeded = 12,

        /// <summary>
        /// File size is zero.
        /// </summary>
        FileSizeZero = 13,

        /// <summary>
        /// Storage Area IO Error
        /// </summary>
        StorageAreaIOError = 14
    }
}
