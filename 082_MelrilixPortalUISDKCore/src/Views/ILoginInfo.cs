namespace Melrilix.Portal.UI.SDKCore.Views
{
    using Melrilix.Galdalin.Portal.Services.PortalSecurityService;

    /// <summary>
    /// Login Info Interface
    /// </summary>
    interface ILoginInfo
    {
        /// <summary>
        /// The property is read-only, so an implementer decides when the response is set.
        /// </summary>
        LoginResponse LoginInfo { get; }
    }
}
