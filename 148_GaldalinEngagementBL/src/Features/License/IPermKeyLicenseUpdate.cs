namespace Galdalin.Engagement.BL.Features.License
{
    /// <summary>
    /// Updates licences from perm keys.
    /// </summary>
    public interface IPermKeyLicenseUpdate
    {
        /// <summary>
        /// Set License Data and download license from license server
        /// </summary>
        /// <returns>Return Api int</returns>
        int ProcessLicenseUpdate();

        /// <summary>
        /// Install downloaded license by Perm Key 
        /// </summary>
        int InstallLicenses(string permKeyPath, bool bFirstTimeInstallation = true);

        /// <summary>
        /// Download PermKey from DotNet Service
        /// </summary>
        void DownloadPermKey(out DownloadPermKeyRequest request);
    }
}
