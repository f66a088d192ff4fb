// The WCF client proxy of IPortalCredentialService, as the service reference generates it; the portal user options
// module calls it and the tree did not hold it.
namespace Melrilix.Galdalin.Portal.Services.PortalCredentialService {
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class PortalCredentialServiceClient : System.ServiceModel.ClientBase<IPortalCredentialService>, IPortalCredentialService {
        
        public PortalCredentialServiceClient() {
        }
        
        public PortalCredentialServiceClient(string endpointConfigurationName) 
            : base(endpointConfigurationName) {
        }
        
        public PortalCredentialServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) 
            : base(binding, remoteAddress) {
        }
        
        public void UpdatePortalLoginCredential(Melrilix.Galdalin.Portal.Services.PortalCredentialService.PortalLoginCredential portalLoginCredential) {
            base.Channel.UpdatePortalLoginCredential(portalLoginCredential);
        }
        
        public Melrilix.Galdalin.Portal.Services.PortalCredentialService.PortalLoginCredential GetPortalLoginCredentialByUserIntID(long userIntID) {
            return base.Channel.GetPortalLoginCredentialByUserIntID(userIntID);
        }
        
        public Melrilix.Galdalin.Portal.Services.PortalCredentialService.PortalLoginCredential GetPortalLoginCredentialByUserGuid(System.Guid userGuid) {
            return base.Channel.GetPortalLoginCredentialByUserGuid(userGuid);
        }
    }
}
