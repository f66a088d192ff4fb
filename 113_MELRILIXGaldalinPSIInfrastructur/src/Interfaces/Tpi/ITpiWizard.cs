using MELRILIX.Galdalin.PSI.Infrastructure.Constants.Tpi;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi
{
    /// <summary>
    /// Provides Common methods for TpiWizard
    /// </summary>
    public interface ITpiWizard : IWizard
    {
        /// <summary>
        /// Sets the title for the wizard
        /// </summary>
        /// <param name="title">The title to set.</param>
        void SetWizardTitle(string title);

        /// <summary>
        /// Sets the title for the specified page
        /// </summary>
        /// <param name="page">The page to set the title for.</param>
        /// <param name="title">The title.</param>
        void SetPageTitle(WizardPages page, string title);
    }
}
