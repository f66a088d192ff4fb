using Galdalin.CommonLibrary.Infrastructure.Sync;

namespace Galdalin.Engagement.BL.Features.Sync.Binder.Package
{
    /// <summary>
    /// Class that contains the sync needed information to execute the synchronization
    /// </summary>
    public class Parameters : Binder.Parameters
    {
        #region Properties
        /// <summary>
        /// Path to package file.
        /// </summary>
        public string PackagePath { get; set; }

        /// <summary>
        /// Gets or sets a value indicating if the package created will be to create or be received later
        /// </summary>
        public bool CreateOrReceive { get; set; }

        /// <summary>
        /// Gets a value indicating if the package created will be only received later
        /// </summary>
        public bool ReceiveOnly { get; set; }

        /// <summary>
        /// Gets or sets a value indicating if the package created is from another Firm
        /// </summary>
        public bool DifferentFirm { get; set; }

        /// <summary>
        /// Gets or sets a value indicating if the package created is a sample package
        /// </summary>
        public bool SampleBinderPackage { get; set; }
        #endregion
    }
}
