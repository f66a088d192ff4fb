namespace Melrilix.Portal.UI.SDKCore.UIClasses
{
    internal partial class PortalServiceFactory
    {
        /// <summary>A factory for a signed-in user's token, with the application's own WCF settings.</summary>
        public PortalServiceFactory(string authenticationToken)
            : this(authenticationToken, false)
        {
        }
    }
}
