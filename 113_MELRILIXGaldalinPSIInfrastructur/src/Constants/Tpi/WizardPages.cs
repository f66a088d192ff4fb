namespace MELRILIX.Galdalin.PSI.Infrastructure.Constants.Tpi
{
    /// <summary>
    /// Defines an enumeration of import/export wizard pages.
    /// </summary>
    public enum WizardPages
    {
        /// <summary>
        /// Specifies Welcome page
        /// </summary>
        WelcomePage,

        /// <summary>
        /// Specifies Bind page.
        /// </summary>
        BindPage,

        /// <summary>
        /// Specifies Schema map page.
        /// </summary>
        SchemaMapPage,

        /// <summary>
        /// Specifies Link page
        /// </summary>
        LinkPage,

        /// <summary>
        /// Specifies ExportCriteria page.
        /// </summary>
        ExportCriteriaPage,

        /// <summary>
        /// Specifies ExportSelection page.
        /// </summary>
        ExportSelectionPage
    }
}
