namespace Galdalin.Engagement.BL.Features.DatabaseSettings.Enums
{
    /// <summary>
    /// Explicit values; keep them fixed.
    /// </summary>
    public enum DatabaseSettingsActionType
    {
        /// <summary>
        /// SP_TRUSTWORTHY modifies a WM 2014 database to support the use of strong-named assemblies.
        /// </summary>
        ConfigureAuthorization = 0,
        /// <summary>
        /// SP_CONFIGURE modifies a WM 2014 database to support the use of strong-named assemblies.
        /// </summary>
        ConfigureClrSecurity = 1
    }
}
