using MELRILIX.Galdalin.TPI.SDK.Staff;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi
{
    /// <summary>
    /// Wizard data for the staff wizard
    /// </summary>
    public interface IStaffWizardData : IWizardData
    {
        /// <summary>
        /// Gets or sets the staff export criteria
        /// </summary>
        IStaffExportCriteria ExportCriteria
        {
            // Staff export criteria live on the wizard data so later pages read what earlier pages
            // chose.
            get;
            set;
        }
    }

    /// <summary>
    /// Wizard page for the staff wizard
    /// </summary>
    public interface IStaffWizardPage : IWizardPage
    {
        /// <summary>
        /// Sets the page visibility for the specified import type
        /// </summary>
        /// <param name="clientImport">Staff import type</param>
        void SetVisibility(StaffImportType clientImport);
    }
}
