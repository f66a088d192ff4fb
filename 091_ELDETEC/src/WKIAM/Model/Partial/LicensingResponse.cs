namespace WKIAM.Model.Partial
{
    /// <summary>
    /// Response holds either an error code from Constants or the service's code, or a success code
    /// followed by the saved path.
    /// </summary>
    public class LicensingResponse
    {
        /// <summary>
        /// Gets or sets a value indicating whether the license has been saved.
        /// </summary>
        public bool IsSuccess { get; set; }

        /// <summary>
        /// Gets or sets the additional informartion.
        /// </summary>
        public string Response { get; set; }
    }
}
