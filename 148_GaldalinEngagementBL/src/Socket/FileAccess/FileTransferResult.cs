namespace Galdalin.Engagement.BL.Socket.FileAccess
{
    /// <summary>
    /// Return values for file transfer operations.
    /// </summary>
    public enum FileTransferResult
    {
        /// <summary>
        /// Success
        /// </summary>
        ENUM_SYNPFTRESULT_SUCCESS = 100,

        /// <summary>
        /// Failed
        /// </summary>
        ENUM_SYNPFTRESULT_FAILED,

        /// <summary>
        /// Insufficeint data for the operation
        /// </summary>
        ENUM_SYNPFTRESULT_INSUFFICIENT_DATA,

        /// <summary>
        /// Critical error occurred.
        /// </summary>
        ENUM_SYNPFTRESULT_CRITICALERROR,

        /// <summary>
        /// The Windows service or the executable is shutting down as a result of a Shutdown request.
        /// </summary>
        ENUM_SYNPFTRESULT_SERVERSHUTDOWN,

        /// <summary>
        /// Invalid FrType.
        /// </summary>
        ENUM_SYNPFTRESULT_INVALID_FRTYPE,

        /// <summary>
        /// File does not exist.
        /// </summary>
        ENUM_SYNPFTRESULT_FILE_NOTEXIST,

        /// <summary>
        /// File is locked.
        /// </summary>
        ENUM_SYNPFTRESULT_FILE_LOCKED,

        /// <summary>
        /// File delete failed.
        /// </summary>
        ENUM_SYNPFTRESULT_FILE_DELETE_FAILED,

        /// <summary>
        /// Buffer overflow
        /// </summary>
        ENUM_SYNPFTRESULT_BUFFER_OVERFLOW,

        /// <summary>
        /// Invalid Request.
        /// </summary>
        ENUM_SYNPFTRESULT_INVALID_REQUEST,

        /// <summary>
        /// System Error -  error in calling system's functions.
        /// </summary>
        ENUM_SYNPFTRESULT_SYSTEM_ERROR,

        /// <summary>
        /// Not found.
        /// </summary>
        ENUM_SYNPFTRESULT_NOTFOUND,

        /// <summary>
        /// Customizable message.
        /// </summary>
        ENUM_SYNPFTRESULT_COUSTOM,

        /// <summary>
        /// Doubl operation
        /// </summary>
        ENUM_SYNPFTRESULT_DOUBLE,

        /// <summary>
        /// A critical exception was thrown while trying to connect to the remote end.
        /// </summary>
        ENUM_SYNPFTRESULT_SOCKET_ERROR
    }
}
