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
    public class StandAlonePortalPublishService : IPSIPortalService
    {
        /// <summary>
        /// Portal Publish Service
        /// </summary>
        SDKCore.Services.StandAlonePortalManagedPublishService portalPublishService;

        /// <summary>
        /// Current Work Item
        /// </summary>
        WorkItem _currentWorkItem;

        /// <summary>
        /// constructor for services to be attached
        /// </summary>
        [InjectionConstructor]
        public StandAlonePortalPublishService([ServiceDependency] WorkItem workItem)
        {
            _currentWorkItem = workItem;
            // A single managed publish service backs every call made through this instance.
            portalPublishService = new SDKCore.Services.StandAlonePortalManagedPublishService();
        }

        /// <summary>
        /// Returns the portal publish data allows the user to perform a portal publish.
        /// </summary>
        /// <param name="fileListToPublish">Selected Publish Information</param>
        /// <returns>publish data</returns>
        public PortalOutPublishDC PublishToPortal(PortalInPublishDC fileListToPublish)
        {
            // Looked up per call, so the current user's identity reflects whatever authentication
            // service is registered at that time.
            IAuthenticationService authService = _currentWorkItem.Services.Get<IAuthenticationService>();

            Guid userGUID = Guid.Empty;

            if(authService != null)
            {
               // The string must parse as a GUID or the constructor throws; with no authentication
               // service the empty GUID is used.
               userGUID = new Guid(authService.UserGUID);
            }

            // The third argument is always false for calls made through this service.
            return portalPublishService.PublishToPortal(fileListToPublish, userGUID, false);


        }



    }
}
