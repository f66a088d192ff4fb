using MELRILIX.Galdalin.PSI.Infrastructure.Constants.Tpi;
using MELRILIX.Galdalin.TPI.SDK.Client;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi
{
    /// <summary>
    /// Wizard page whose controls change with the import type.
    /// </summary>
    public interface IClientWizardPage : IWizardPage
    {
        /// <summary>
        /// Depending upon client import state visibility of controls changes
        /// </summary>
        /// <param name="clientImport">Client Import State is variable</param>
        void SetVisibility(ClientImportType clientImport);
    }
}
