using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Features.License
{
    /// <summary>
    /// Represents a request to download a permanent API key .
    /// </summary>
    public class DownloadPermKeyRequest
    {
        /// <summary>
        /// Gets or sets the logged-in staff's identifier.
        /// </summary>
        public StaffGuid LoggedInStaffGuid { get; set; }

        /// <summary>
        /// Gets or sets the API key used for authentication.
        /// </summary>
        public string ApiKey { get; set; }

        /// <summary>
        /// Gets or sets the account number associated with the key.
        /// </summary>
        public string AccountNo { get; set; }

        /// <summary>
        /// Gets or sets the file path for downloading the key.
        /// </summary>
        public string DownloadFilePath { get; set; }

        /// <summary>
        /// Gets or sets the web URL for the API endpoint.
        /// </summary>
        public string WebUrl { get; set; }

        /// <summary>
        /// Gets the result of the permanent key download request.
        /// </summary>
        public DownloadPermKeyRequestResult Result { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="DownloadPermKeyRequest"/> class.
        /// </summary>
        public DownloadPermKeyRequest()
        {
            // Result is get-only and created here, so it is never null. A new request starts with
            // IsSuccessful false and Status at its default first member, Succeeded, until the
            // handler sets them.
            Result = new DownloadPermKeyRequestResult();
        }

        /// <summary>
        /// Represents the result of a permanent key download request .
        /// </summary>
        public class DownloadPermKeyRequestResult
        {
            /// <summary>
            /// Gets or sets a value indicating whether the request was successful.
            /// </summary>
            public bool IsSuccessful { get; set; }

            /// <summary>
            /// Gets or sets the file path where the key was downloaded.
            /// </summary>
            public string DownloadedFilePath { get; set; }

            /// <summary>
            /// Gets or sets the status code of the request.
            /// </summary>
            public DownloadPermKeyStatusCode Status { get; set; }

            /// <summary>
            /// Gets or sets the raw API response.
            /// </summary>
            public string ApiCallResponse { get; set; }

            /// <summary>
            /// Gets or sets the result message.
            /// </summary>
            public string Message { get; set; }

            /// <summary>
            /// Initializes a new instance of the <see cref="DownloadPermKeyRequestResult"/> class.
            /// </summary>
            public DownloadPermKeyRequestResult()
            {
                // Path and message start empty rather than null, so readers can use them without
                // null checks. ApiCallResponse is not initialised and stays null until set.
                DownloadedFilePath = string.Empty;
                Message = string.Empty;
            }
        }

        /// <summary>
        /// Defines the possible result codes for a license download operation.
        /// </summary>
        public enum DownloadPermKeyStatusCode
        {
            /// <summary>
            /// The operation succeeded.
            /// </summary>
            Succeeded,

            /// <summary>
            /// The API key was not provided .
            /// </summary>
            ApiKeyNotProvided,

            /// <summary>
            /// The account number was not found .
            /// </summary>
            AccountNumberNotFound,

            /// <summary>
            /// The API key has expired.
            /// </summary>
            ApiKeyExpired,

            /// <summary>
            /// An error occurred while calling the API.
            /// </summary>
            ApiCallError,

            /// <summary>
            /// The specified download directory does not exist.
            /// </summary>
            DownloadDirectoryNotExist,

            /// <summary>
            /// Failed to retrieve or create global option data.
            /// </summary>
            FailedToRetrieveOrCreateGlobalOptionData,

            /// <summary>
            /// Failed to locate the API key file in the downloaded data.
            /// </summary>
            FailedToLocateTheApiKeyFileFromDownload,

            /// <summary>
            /// Failed to save the API key .
            /// </summary>
            FailedToSaveApiKey,

            /// <summary>
            /// An unknown error occurred.
            /// </summary>
            UnknownError
        }
    }
}
