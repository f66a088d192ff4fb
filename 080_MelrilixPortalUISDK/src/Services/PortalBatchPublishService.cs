namespace Melrilix.Portal.UI.SDK.Services
{
    using System;
    using Microsoft.Practices.ObjectBuilder;
    using Microsoft.Practices.CompositeUI;

    using MELRILIX.CommonUIFramework.Infrastructure.Interface;
    using MELRILIX.CommonUIFramework.Infrastructure.Interface.Services;
    using MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Publishing.Provider;
    using MELRILIX.Galdalin.PSI.Infrastructure.Provider.Publishing;

    /// <summary>
    /// Portal Publish Service
    /// </summary>
    public class PortalBatchPublishService : IPSIPublishtoPortalBatchService
    {
        /// <summary>
        /// Portal Publish Service
        /// </summary>
        SDKCore.Services.PortalBatchPublishManagedService portalPublishService;

        /// <summary>
        /// Current Work Item
        /// </summary>
        WorkItem _currentWorkItem;

        /// <summary>
        /// constructor for services to be attached
        /// </summary>
        [InjectionConstructor]
        public PortalBatchPublishService([ServiceDependency] WorkItem workItem)
        {
            _currentWorkItem = workItem;
            // One managed service instance is created per registered service object and reused for
            // every batch and login call.
            portalPublishService = new SDKCore.Services.PortalBatchPublishManagedService();
        }

        /// <summary>
        /// Returns the portal publish data allows the user to perform a portal publish.
        /// </summary>
        /// <param name="Batch">All the portal files to be published with password and user ids</param>
        /// <returns>publish data</returns>
        public PortalOutBatchPublishDC BatchPublishToPortal(PortalInBatchPublishDC Batch)
        {
            // Resolved on each call rather than in the constructor, so an authentication service
            // registered after this one is still found.
            IAuthenticationService authService = _currentWorkItem.Services.Get<IAuthenticationService>();

            // Without an authentication service the batch is published under the empty GUID.
            Guid userGUID = Guid.Empty;

            if (authService != null)
            {
                // UserGUID must be a parseable GUID string; a malformed value makes the Guid
                // constructor throw here, before anything is published.
                userGUID = new Guid(authService.UserGUID);
            }

            return portalPublishService.PublishToPortal(Batch, userGUID);


        }

        /// <summary>
        /// Calls the Login service on the portal.
        /// </summary>
        /// <param name="userID">User id</param>
        /// <param name="password">Password</param>
        /// <returns>Result of the authentication with login id's</returns>
        public PortalLoginResponse CheckLoginUser(string userID, string password)
        {
            // Login checking goes straight to the managed service and does not use the
            // authentication service or the current user.
            return portalPublishService.AuthenticateUser(userID, password);

        }

    }
}
