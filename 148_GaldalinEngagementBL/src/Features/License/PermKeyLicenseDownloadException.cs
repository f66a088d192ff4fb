using System;

namespace Galdalin.Engagement.BL.Features.License
{
    /// <summary>
    /// Generic Exception
    /// </summary>
    public class PermKeyLicenseDownloadException : Exception
    {
        /// <summary>
        /// The fixed prefix is always prepended, so msg should carry only the specific detail.
        /// </summary>
        public PermKeyLicenseDownloadException(string msg) : base($"An error occurred while downloading the permanent key. Please check the logs for details. {msg}")
        {
            // This is a unique HResult for this exception
            HResult = unchecked((int)0x80040101);
        }
    }
}
