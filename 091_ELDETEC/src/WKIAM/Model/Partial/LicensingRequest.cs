namespace WKIAM.Model.Partial
{
    /// <summary>
    /// Represents the request data for fetching or saving a license.
    /// </summary>
    public class LicensingRequest
    {
        /// <summary>
        /// Gets or sets the program name.
        /// </summary>
        public string ProgramName { get; set; }

        /// <summary>
        /// Gets or sets the account id.
        /// </summary>
        public string AccountId { get; set; }

        /// <summary>
        /// Gets or sets the API key.
        /// </summary>
        public string ApiKey { get; set; }

        /// <summary>
        /// Gets or sets the file name to be saved as.
        /// </summary>
        public string FileNameWithPath { get; set; }

        /// <summary>
        /// Gets or sets the AllowOverwrite.
        /// </summary>
        public bool AllowOverwrite { get; set; }

        /// <summary>
        /// Gets or sets the web service address.
        /// </summary>
        public string WSAddress { get; set; }

    }
}
